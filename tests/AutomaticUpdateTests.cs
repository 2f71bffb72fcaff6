using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Jaltatra;
using Microsoft.Win32;
using Xunit;

namespace Jaltatra.Tests
{
    /// <summary>
    /// Jaltatra.exe runs on its own under faketime, its clock started a few seconds before a
    /// sync slot, so its threads and the stand-in's timed notifications reach the slot at once.
    /// </summary>
    public class AutomaticUpdateTests
    {
        public AutomaticUpdateTests()
        {
            Device.Reset();
        }

        private static bool RunFrom(int hour, int minute, Server server, Func<bool> until, int seconds = 25)
        {
            DateTime now = DateTime.Now;
            string start = new DateTime(now.Year, now.Month, now.Day, hour, minute, 55).ToString("yyyy-MM-dd HH:mm:ss");
            ProcessStartInfo info = new ProcessStartInfo("faketime", "-f \"@" + start + "\" mono Jaltatra.exe");
            info.WorkingDirectory = Device.Folder;
            info.UseShellExecute = false;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["http_proxy"] = server.Proxy;
            using (Process jaltatra = Process.Start(info))
            {
                bool done = App.Wait(until, seconds);
                // faketime waits for the mono process it started: that one is stopped, and
                // faketime ends with it
                using (Process kill = Process.Start("pkill", "-P " + jaltatra.Id))
                    kill.WaitForExit();
                jaltatra.WaitForExit();
                return done;
            }
        }

        private static void Set(string name, int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Device.Key))
                key.SetValue(name, value, RegistryValueKind.DWord);
        }

        [Fact]
        public void AtTenPastTheForecastIsFetchedWithoutAClick()
        {
            using (Server server = new Server())
            {
                Assert.True(RunFrom(DateTime.Now.Hour, 9, server, () => server.Hits > 0));
                string[] cache = File.ReadAllLines(Device.Data("jaltatra.LKMT"));
                Assert.EndsWith(":10", cache[0]);
                Assert.Equal(35, cache.Length);
            }
        }

        [Fact]
        public void RadarUpdatesOfTheirOwnComeAtTwentyToTheHour()
        {
            Set("UpdateRadAutomatic", 1);
            Set("UpdateAutomatic", 0);
            using (Server server = new Server())
            {
                // The radar's stamp is asked first; the image itself follows once the expiry
                // notice that the counter brings up is closed.
                Assert.True(RunFrom(DateTime.Now.Hour, 39, server, () => server.Requests("radar.php?req=checknew") > 0));
                Assert.Equal(0, server.Requests("weather.php"));
            }
        }

        [Fact]
        public void OnceADayNothingIsFetchedOutsideTheMorning()
        {
            Set("UpdateOncePerDay", 1);
            using (Server server = new Server())
            {
                // the slot comes five seconds after the start
                Assert.False(RunFrom(13, 9, server, () => server.Hits > 0, 15));
                Assert.False(File.Exists(Device.Data("jaltatra.LKMT")));
            }
        }

        [Fact]
        public void TheSlotsAreTenPastAndForTheRadarTwentyTo()
        {
            using (App app = new App())
            {
                DateTime now = DateTime.Now;
                DateTime main = (DateTime)Device.Call(app.Page, "GetNextSyncTime");
                Assert.Equal(10, main.Minute);
                Assert.InRange(main - now, TimeSpan.Zero, TimeSpan.FromHours(1));

                app.Page.cfgUpdateRadAuto = 1;
                DateTime radar = (DateTime)Device.Call(app.Page, "GetNextSyncTime");
                Assert.Contains(radar.Minute, new[] { 10, 40 });
                Assert.InRange(radar - now, TimeSpan.Zero, TimeSpan.FromMinutes(40));

                // "once per hour" keeps the radar at ten past
                app.Page.cfgUpdateRadOncePerHour = 1;
                Assert.Equal(main, (DateTime)Device.Call(app.Page, "GetNextSyncTime"));
            }
        }
    }
}
