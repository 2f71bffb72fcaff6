/*
 * Drives the settings, About, quick bar and exit dialogs of a running Page1 through App. Each test
 * sets app.Dialogs.Answer to a callback that receives every form the app opens and returns false
 * for forms it does not handle. The callback works the form through its controls, then closes it
 * with the menu's first item to save or its second to cancel. Results are read from Page1's fields
 * and labels, from the program's registry values through Device.Value, and from the machine keys
 * of the Today item and the connection planner.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jaltatra;
using Microsoft.Win32;
using Xunit;

namespace Jaltatra.Tests
{
    public class DialogTests
    {
        private const string TodayItem = "Software\\Microsoft\\Today\\Items\\Jaltatra";
        private const string Planner = "Comm\\ConnMgr\\Planner\\Settings";

        public DialogTests()
        {
            // Every test starts from reset device data and with no Today item key; false keeps the
            // delete from throwing when the key is absent.
            Device.Reset();
            Registry.LocalMachine.DeleteSubKeyTree(TodayItem, false);
        }

        private static CheckBox Box(Form form, string name)
        {
            return (CheckBox)form.Controls[name];
        }

        // a tap on the box, when it is not as wanted
        private static bool Set(Form form, string box, bool value)
        {
            // Calling OnClick toggles the box as a tap does and raises its Click event, which
            // setting Checked would not.
            if (Box(form, box).Checked != value)
                Device.Call(Box(form, box), "OnClick", EventArgs.Empty);
            return true;
        }

        // the dialogs' menus: Uložit, Zrušit
        private static bool Save(Form form)
        {
            form.Menu.MenuItems[0].PerformClick();
            return true;
        }

        private static bool Cancel(Form form)
        {
            form.Menu.MenuItems[1].PerformClick();
            return true;
        }

        private static object Machine(string key, string name)
        {
            // A missing key gives null rather than throwing.
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        [Fact]
        public void SyncSettingsAreSavedAndRestartTheSyncThread()
        {
            using (App app = new App())
            {
                // Cancelling after the untick must leave both the page's setting and the registry
                // untouched.
                app.Dialogs.Answer = form => form is SyncSettingsForm && Set(form, "checkBoxMainAuto", false) && Cancel(form);
                app.Menu("menuItemSettingsSync");
                Assert.Equal(1, app.Page.cfgUpdateAuto);
                Assert.Null(Device.Value("", "UpdateAutomatic"));

                // This is the handle of the main update notification before saving; App.Wait later
                // polls until a larger handle shows that the sync thread set a new notification.
                int notification = (int)Device.Field(app.Page, "hAutoMainUpdateNotification");
                bool[] enabled = null;
                app.Dialogs.Answer = form =>
                {
                    if (!(form is SyncSettingsForm))
                        return false;
                    Assert.True(Box(form, "checkBoxMainAuto").Checked);
                    Assert.False(Box(form, "checkBoxRadAuto").Checked);
                    Set(form, "checkBoxMainAuto", false);
                    Set(form, "checkBoxRadAuto", true);
                    // Read after the taps: with main updates off their dependent boxes are
                    // disabled, and with radar updates on the radar's boxes are enabled.
                    enabled = new[] { "checkBoxMainActive", "checkBoxMainOnce", "checkBoxRadActive", "checkBoxRadLimit1" }.Select(b => Box(form, b).Enabled).ToArray();
                    return Save(form);
                };
                // This time the sync settings are opened from the page's buttons, the next page
                // and then the settings image, not from the menu.
                app.Click("buttonNext");
                app.Click("buttonImageSettings");
                Assert.Equal(new[] { false, false, true, true }, enabled);
                Assert.Equal(0, Device.Value("", "UpdateAutomatic"));
                Assert.Equal(1, Device.Value("", "UpdateRadAutomatic"));
                Assert.Equal(1, app.Page.cfgUpdateRadAuto);
                Assert.True(App.Wait(() => (int)Device.Field(app.Page, "hAutoMainUpdateNotification") > notification));
            }
        }

        [Fact]
        public void DisplaySettingsShowTheWindInMetresPerSecond()
        {
            Device.WriteForecast("LKMT", "N 30,0,10");
            using (App app = new App())
            {
                // Wind is shown in km/h until DisplayWindInMS is saved; after that the same 30
                // shows as 9 m/s and the setting is stored as 1.
                Assert.Equal("Vítr: S   30 km/h", app.Text("labelMainWind"));
                app.Dialogs.Answer = form => form is DisplaySettingsForm && Set(form, "checkBoxUseMS", true) && Save(form);
                app.Menu("menuItemSettingsDisplay");
                Assert.Equal("Vítr: S   9 m/s", app.Text("labelMainWind"));
                Assert.Equal(1, Device.Value("", "DisplayWindInMS"));
            }
        }

        [Fact]
        public void SystemSettingsSetTheAutostartTheTodayItemAndTheGprsDisconnection()
        {
            string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\Jaltatra.lnk";
            Device.WriteForecast("LKMT");
            using (RegistryKey planner = Registry.LocalMachine.CreateSubKey(Planner))
            {
                // These planner values make the dialog open with GPRS disconnection checked and
                // the track bar at 200.
                planner.SetValue("SuspendResume", new[] { "GPRS_bye_if_device_off" }, RegistryValueKind.MultiString);
                planner.SetValue("CacheTime", 200, RegistryValueKind.DWord);
            }
            try
            {
                using (App app = new App())
                {
                    // activating the Today item installs it and the autostart with it
                    int delay = 0;
                    app.Dialogs.Answer = form =>
                    {
                        if (!(form is SystemSettingsForm))
                            return false;
                        Assert.False(Box(form, "checkBoxAutostart").Checked);
                        Assert.True(Box(form, "checkBoxGprs").Checked);
                        delay = ((TrackBar)form.Controls["trackBarGprs"]).Value;
                        // Only Activate Today is tapped; the Today install and the autostart
                        // shortcut follow from it.
                        return Set(form, "checkBoxActivateToday", true) && Set(form, "checkBoxGprs", false) && Save(form);
                    };
                    app.Menu("menuItemSettingsSys");
                    Assert.Equal(200, delay);
                    Assert.Equal("57#\"" + Device.Folder + "\\Jaltatra.exe\" -startup", File.ReadAllText(shortcut).Trim());
                    Assert.Equal(Device.Folder + "\\JaltatraTodayItem.exe", Device.Value("Today", "Exe"));
                    // The Today item is 120 high on screens taller than 600 pixels and 60 high
                    // otherwise.
                    Assert.Equal(Screen.PrimaryScreen.Bounds.Height > 600 ? 120 : 60, Device.Value("Today", "Height"));
                    Assert.Equal(1, Machine(TodayItem, "Enabled"));
                    // Turning GPRS disconnection off rewrites SuspendResume but keeps CacheTime at
                    // 200.
                    Assert.Equal(new[] { "~GPRS!" }, Machine(Planner, "SuspendResume"));
                    Assert.Equal(200, Machine(Planner, "CacheTime"));

                    // shown as saved; deactivated, then removed with the autostart
                    bool[] shown = null;
                    app.Dialogs.Answer = form =>
                    {
                        if (!(form is SystemSettingsForm))
                            return false;
                        shown = new[] { "checkBoxAutostart", "checkBoxInstallToday", "checkBoxActivateToday", "checkBoxGprs" }.Select(b => Box(form, b).Checked).ToArray();
                        return Set(form, "checkBoxActivateToday", false) && Save(form);
                    };
                    app.Menu("menuItemSettingsSys");
                    // The second opening reads all four boxes back from the saved state;
                    // deactivating keeps the Today key and only sets Enabled to 0.
                    Assert.Equal(new[] { true, true, true, false }, shown);
                    Assert.Equal(0, Machine(TodayItem, "Enabled"));

                    // Unchecking autostart removes the shortcut, the Today item key and its Exe
                    // value together.
                    app.Dialogs.Answer = form => form is SystemSettingsForm && Set(form, "checkBoxAutostart", false) && Save(form);
                    app.Menu("menuItemSettingsSys");
                    Assert.False(File.Exists(shortcut));
                    Assert.Null(Registry.LocalMachine.OpenSubKey(TodayItem));
                    Assert.Null(Device.Value("Today", "Exe"));
                }
            }
            finally
            {
                // Removes the planner values and the shortcut even when an assert fails.
                Registry.LocalMachine.DeleteSubKeyTree("Comm", false);
                File.Delete(shortcut);
            }
        }

        [Fact]
        public void CitySettingsChangeTheCity()
        {
            Device.WriteForecast("LKTB");
            using (App app = new App())
            {
                string[] cities = null;
                app.Dialogs.Answer = form =>
                {
                    if (!(form is CitySettingsForm))
                        return false;
                    ListBox list = (ListBox)form.Controls["listBoxCities"];
                    cities = list.Items.Cast<string>().ToArray();
                    // LKMT is preselected although the forecast was written for LKTB, and choosing
                    // Brno then cancelling keeps LKMT.
                    Assert.Equal("Mnichovo Hradiště, LKMT", list.SelectedItem);
                    list.SelectedItem = "Brno, LKTB";
                    return Cancel(form);
                };
                app.Menu("menuItemSettingsCity");
                Assert.Equal(new[] { "Mnichovo Hradiště, LKMT", "Praha, LKPR", "Brno, LKTB", "Karlovy Vary, LKKV", "České Budějovice, LKCS" }, cities);
                Assert.Equal("LKMT", app.Page.DataMgr.currentCity);

                app.Dialogs.Answer = form => form is CitySettingsForm && Select(form, "Brno, LKTB") && Save(form);
                app.Menu("menuItemSettingsCity");
                // Saving a city updates the page's data manager, its labels, the city combo box,
                // the shown compensation of +1 °C and the CurrentCity registry value.
                Assert.Equal("LKTB", app.Page.DataMgr.currentCity);
                Assert.Equal("Brno", app.Text("labelCity"));
                Assert.Equal("Teplota: 10°C / 12°C", app.Text("labelMainTemp"));
                Assert.Equal("Brno, LKTB", ((ComboBox)app["comboBoxCity"]).SelectedItem);
                Assert.Equal("+1 °C", app.Text("labelCalibration"));
                Assert.Equal("LKTB", Device.Value("", "CurrentCity"));
            }
        }

        private static bool Select(Form form, string city)
        {
            ((ListBox)form.Controls["listBoxCities"]).SelectedItem = city;
            return true;
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            using (App app = new App())
            {
                string version = null;
                // The assignment inside the condition captures the label text, and a non-null text
                // lets the chain go on to close the dialog.
                app.Dialogs.Answer = form => form is AboutDialog && (version = form.Controls["labelVersion"].Text) != null && Dialogs.Close(form);
                app.Menu("menuItemAbout");
                Version v = typeof(Page1).Assembly.GetName().Version;
                // Minor and Build are joined with no dot between them, so version 1.2.3 reads
                // "Verze  1.23 (PPC)".
                Assert.Equal("Verze  " + v.Major + "." + v.Minor + v.Build + " (PPC)", version);
            }
        }

        [Fact]
        public void TheQuickBarOpensCentredAndCancelsOnZrusitOrLosingFocus()
        {
            using (Server server = new Server())
            using (App app = new App())
            {
                app.Key(Keys.Right);
                Point centre = Point.Empty;
                app.Dialogs.Answer = form =>
                {
                    if (!(form is QuickBar))
                        return false;
                    // The centre is taken while the bar is shown, and Zrušit then cancels it; the
                    // bar must sit within 2 pixels of the screen's centre across and within 20 up
                    // or down.
                    centre = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
                    ((Button)form.Controls["buttonCancel"]).PerformClick();
                    return true;
                };
                app.Click("buttonImageSync");
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                Assert.InRange(centre.X, screen.Width / 2 - 2, screen.Width / 2 + 2);
                Assert.InRange(centre.Y, screen.Height / 2 - 20, screen.Height / 2 + 20);

                QuickBar bar = null;
                // This time the bar loses focus instead of getting a Zrušit tap, and bar keeps the
                // form for the timer check below.
                app.Dialogs.Answer = form => (bar = form as QuickBar) != null && Device.Call(form, "OnDeactivate", EventArgs.Empty) == null;
                app.Click("buttonImageSync");
                // the timer that closed it stops with it
                Assert.False(((Timer)Device.Field(bar, "timer")).Enabled);
                // Neither way of closing fetched anything: no radar request reached the server and
                // no radar image was written.
                Assert.Equal(0, server.Requests("radar.php"));
                Assert.False(File.Exists(Path.Combine(Device.Folder, "Img", "radar0.gif")));
            }
        }

        [Fact]
        public void ExitDeactivatesAnActiveTodayItemAfterASecondQuestion()
        {
            using (RegistryKey item = Registry.LocalMachine.CreateSubKey(TodayItem))
                item.SetValue("Enabled", 1, RegistryValueKind.DWord);
            using (App app = new App())
            {
                // Zavřít and the logo minimize the window, which stays open
                app.Menu("menuItemMinimize");
                app.Click("imageClose");
                // Minimizing and the close image only hide the page; it is not disposed.
                Assert.False(app.Page.IsDisposed);

                app.Menu("menuItemExit");
                // With the Today item enabled, Exit asks twice, the second time about the active
                // Today item; after that the page closes and Enabled is set to 0.
                Assert.Equal(2, app.Dialogs.Texts.Count);
                Assert.StartsWith("Jaltatra je aktivní i jako položka obrazovky Dnes", app.Dialogs.Texts[1]);
                Assert.True(app.Page.IsDisposed);
                Assert.Equal(0, Machine(TodayItem, "Enabled"));
            }
        }
    }
}
