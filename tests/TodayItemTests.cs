/*
 * These xUnit tests check the Today-screen panel form against forecast values that the Device
 * helper keeps under a registry key, using Device.Field and Device.Call to reach its private
 * labels, timer and handlers. They cover four things: the label text on show, the timer's refresh,
 * the host window handle read from the registry (and logged when absent), and a tap launching
 * Jaltatra.exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jaltatra;
using JaltatraTodayItem;
using Microsoft.Win32;
using Xunit;

namespace Jaltatra.Tests
{
    public class TodayItemTests
    {
        public TodayItemTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each one.
            Device.Reset();
        }

        private static string[] Slots(Form panel)
        {
            // Joins each slot's header and temperature label text with a space, for slots 1 to 4.
            return Enumerable.Range(1, 4).Select(n => ((Control)Device.Field(panel, "labelHdr" + n)).Text + " " + ((Control)Device.Field(panel, "labelTemp" + n)).Text).ToArray();
        }

        private static string[] Expected()
        {
            // Builds the same strings from the registry's Time and Temp values under Today\1 to
            // Today\4, so the two arrays compare slot by slot.
            return Enumerable.Range(1, 4).Select(n => Device.Value("Today\\" + n, "Time") + " " + Device.Value("Today\\" + n, "Temp")).ToArray();
        }

        [Fact]
        public void ThePanelShowsTheFourPeriodsJaltatraWroteAndFollowsItsRefresh()
        {
            Device.WriteForecast("LKMT");
            Device.WriteForecast("LKTB");
            using (App app = new App())
            using (TodayScreenPluginForm panel = new TodayScreenPluginForm())
            {
                string[] lkmt = Expected();
                panel.Show();
                Application.DoEvents();
                Assert.Equal(lkmt, Slots(panel));
                Assert.Equal("9/11 °C", ((Control)Device.Field(panel, "labelTemp1")).Text);
                // Updated reads 0 after the panel has loaded the values.
                Assert.Equal(0, Device.Value("Today", "Updated"));
                Assert.Equal(60000, ((Timer)Device.Field(panel, "timerRefresh")).Interval);

                // Brno is one degree warmer; the minute's tick takes it over.
                ((ComboBox)app["comboBoxCity"]).SelectedItem = "Brno, LKTB";
                // Changing the city sets the Updated flag before the panel has refreshed.
                Assert.Equal(1, Device.Value("Today", "Updated"));
                // The tick handler is called directly instead of waiting out the 60000 ms
                // interval.
                Device.Call(panel, "timerRefresh_Tick", null, EventArgs.Empty);
                Assert.Equal("10/12 °C", ((Control)Device.Field(panel, "labelTemp1")).Text);
                Assert.Equal(Expected(), Slots(panel));
                Assert.Equal(0, Device.Value("Today", "Updated"));
            }
        }

        [Fact]
        public void TheHostWindowIsTakenFromTheRegistryAndItsAbsenceLogged()
        {
            string log = Path.Combine(Device.Folder, "Jaltatra.log");
            // The log is deleted first, so the assertion below sees only this panel's entries.
            File.Delete(log);
            using (TodayScreenPluginForm panel = new TodayScreenPluginForm())
            {
                panel.Show();
                Application.DoEvents();
                Assert.Contains("TodayItem [1]", File.ReadAllText(log));
                // No NativeHandle value exists yet, so the handle stays zero.
                Assert.Equal(IntPtr.Zero, Device.Field(panel, "hWndNative"));

                using (RegistryKey today = Registry.CurrentUser.CreateSubKey(Device.Key + "\\Today"))
                    today.SetValue("NativeHandle", 1234, RegistryValueKind.DWord);
                // Once the DWORD 1234 is written, Refresh picks up the new handle.
                panel.Refresh();
                Assert.Equal(new IntPtr(1234), Device.Field(panel, "hWndNative"));
            }
        }

        [Fact]
        public void ATapStartsJaltatra()
        {
            string exe = Path.Combine(Device.Folder, "Jaltatra.exe");
            using (TodayScreenPluginForm panel = new TodayScreenPluginForm())
            {
                panel.Show();
                Device.Call(panel, "OnClick", EventArgs.Empty);
            }
            try
            {
                // pgrep exits with 0 only when a process matches the executable path.
                Assert.True(App.Wait(() => Run("pgrep", "-f " + exe) == 0));
            }
            finally
            {
                // Killing the process in finally keeps a launched Jaltatra from outliving the
                // test.
                Run("pkill", "-f " + exe);
            }
        }

        /// <summary>
        /// Waits for the process to exit and returns its exit code.
        /// </summary>
        private static int Run(string command, string arguments)
        {
            using (Process p = Process.Start(command, arguments))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
