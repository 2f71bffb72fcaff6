/*
 * Drives the main window through its keys, buttons and menus and checks what each panel shows for
 * forecasts written straight into the cache beforehand. Each test builds its data with
 * Device.WriteForecast or WriteCache, starts the window through App, and reads labels, list items
 * or registry values back. The constructor clears the registry and the data folders first, so
 * every test starts from defaults. Period times are compared by hour only, through Hour, as the
 * written periods carry the current minute less ten.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jaltatra;
using Xunit;

namespace Jaltatra.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public MainWindowTests()
        {
            Device.Reset();
        }

        private static string Hour(DateTime t)
        {
            // Matches the end of a header: two spaces, the local hour and ":00", so the period's
            // minutes do not matter.
            return "  " + t.Hour + ":00";
        }

        [Fact]
        public void WithoutACacheTheMainPanelSaysThereIsNoData()
        {
            using (App app = new App())
            {
                Assert.Equal("Mnichovo Hradiště", app.Text("labelCity"));
                Assert.Equal("Žádná data!", app.Text("labelMainTemp"));
                // Without a cache there is nothing to page to.
                Assert.False(app["buttonPageNext"].Enabled);
            }
        }

        [Fact]
        public void TheMainPanelShowsTheCurrentPeriodAndTheTwoFollowing()
        {
            // Index 3 is the current period, so the pressure expected below is 1000 + 3 = 1003.
            DateTime[] t = Device.WriteForecast("LKMT", "CALM,0,10");
            using (App app = new App())
            {
                Assert.True(app["panelMain"].Visible);
                Assert.Equal("Mnichovo Hradiště", app.Text("labelCity"));
                Assert.EndsWith(Hour(t[3]), app.Text("labelMainHdr"));
                Assert.Equal("Teplota: 9°C / 11°C", app.Text("labelMainTemp"));
                Assert.Equal("Pociťovaná: 10°C", app.Text("labelMainWC"));
                Assert.Equal("Srážky: 0 mm", app.Text("labelMainPrecip"));
                Assert.Equal("Vítr: bezvětří", app.Text("labelMainWind"));
                Assert.Equal("Tlak: 1003 hPa  [+]", app.Text("labelMainPresure"));
                Assert.EndsWith(Hour(t[4]), app.Text("labelMainS1Hdr"));
                Assert.EndsWith(Hour(t[5]), app.Text("labelMainS2Hdr"));
                Assert.Equal("Teplota: 9/11 °C", app.Text("labelMainS2Temp"));
            }
        }

        [Fact]
        public void ACacheNearItsEndShowsWhatIsLeft()
        {
            // about four days old: the current period and one more
            DateTime now = DateTime.UtcNow.AddMinutes(-10);
            // Three periods at -3, 0 and +3 hours, with a model run 90 hours back: the current one
            // and the next must still show, and the window must not close.
            Device.WriteCache(Device.Data("jaltatra.LKMT"), now.AddHours(-90), new[] { -3, 0, 3 }.Select(h => Device.Period(now.AddHours(h), "50,0,CALM,0,1000,10")));
            using (App app = new App())
            {
                Assert.Equal("Teplota: 9°C / 11°C", app.Text("labelMainTemp"));
                Assert.EndsWith(Hour(now.AddHours(3).ToLocalTime()), app.Text("labelMainS1Hdr"));
                Assert.False(app.Page.IsDisposed);
            }
        }

        [Fact]
        public void PagesShowFourPeriodsEachAndADoubleTapReturnsToTheMainView()
        {
            // The default weather gives the wind and 0.03 mm that the sub panel's first period
            // repeats.
            DateTime[] t = Device.WriteForecast("LKMT");
            using (App app = new App())
            {
                // The main view holds t[3] to t[5], so the first page begins at t[6] and ends four
                // periods later at t[9].
                app.Key(Keys.Down);
                Assert.True(app["panelMainSub"].Visible);
                Assert.False(app["panelMain"].Visible);
                Assert.EndsWith(Hour(t[6]), app.Text("labelSub1Hdr"));
                Assert.EndsWith(Hour(t[9]), app.Text("labelSub4Hdr"));
                Assert.Equal("Vítr: S   12 km/h", app.Text("labelSub1Wind"));
                // The decimal mark depends on the culture, so it is made a comma before comparing.
                Assert.Equal("Srážky: 0,03 mm", app.Text("labelSub1Precip").Replace('.', ','));

                // The next page starts four periods on, at t[10]; Up goes back one page.
                app.Click("buttonPageNext");
                Assert.EndsWith(Hour(t[10]), app.Text("labelSub1Hdr"));
                app.Key(Keys.Up);
                Assert.EndsWith(Hour(t[6]), app.Text("labelSub1Hdr"));

                app.Key(Keys.Down);
                // Called by reflection, as the button has no public way to raise a double click.
                Device.Call(app["buttonPagePrev"], "OnDoubleClick", EventArgs.Empty);
                Assert.True(app["panelMain"].Visible);
                Assert.False(app["panelMainSub"].Visible);
                Assert.EndsWith(Hour(t[3]), app.Text("labelMainHdr"));
            }
        }

        [Fact]
        public void PanelsGoFromTheMainViewToTheRadarAndTheCityList()
        {
            Device.WriteForecast("LKMT");
            // A second city with a cache of its own, so the city list has something to switch to.
            Device.WriteForecast("LKTB", "CALM,0,90");
            using (App app = new App())
            {
                app.Key(Keys.Right);
                Assert.True(app["panelRadar"].Visible);
                // Without radar images the panel shows the skin's placeholder; Assert.Same expects
                // CreateFromFile to return the very instance the picture box holds.
                Assert.Same(AlphaImageContainer.CreateFromFile(Device.Folder + "\\Skin\\radar.gif"), ((AlphaPictureBox)app["imageRadar"]).Image);
                Assert.Equal("", app.Text("labelCity"));

                app.Click("buttonNext");
                Assert.True(app["panelCity"].Visible);
                Assert.False(app["buttonNext"].Enabled);
                ListView list = (ListView)app["listView"];
                // One row a period: the 20 written by WriteForecast.
                Assert.Equal(20, list.Items.Count);
                // Row 3 is the current period; the first subitem, the time, is skipped and commas
                // become points for the culture.
                Assert.Equal(new[] { "10 /0", "S 12", "0.03", "1003", "50" }, list.Items[3].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text.Replace(',', '.')));
                Assert.Equal("0 °C", app.Text("labelCalibration"));
                Assert.NotEqual("", app.Text("labelRuntime"));
                Assert.NotEqual("", app.Text("labelSyncTime"));
                // the next sync, twelve hours after the model run, is still ahead
                Assert.Equal(Color.Green, app["labelNextSyncText"].ForeColor);

                ComboBox city = (ComboBox)app["comboBoxCity"];
                Assert.Equal(new[] { "Mnichovo Hradiště, LKMT", "Praha, LKPR", "Brno, LKTB", "Karlovy Vary, LKKV", "České Budějovice, LKCS" }, city.Items.Cast<string>());
                city.SelectedItem = "Brno, LKTB";
                // The +1 °C calibration of this city turns the written 10 into "11 /0" in the
                // first row.
                Assert.Equal("+1 °C", app.Text("labelCalibration"));
                Assert.Equal("11 /0", list.Items[0].SubItems[1].Text);
                Assert.Equal("Bezv", list.Items[0].SubItems[2].Text);
                city.SelectedItem = "Praha, LKPR";
                // This city has no cache, so its list is empty.
                Assert.Empty(list.Items);

                // Two steps left: city list to radar, radar to main, which now shows the city
                // chosen here.
                app.Key(Keys.Left);
                app.Key(Keys.Left);
                Assert.True(app["panelMain"].Visible);
                Assert.Equal("Praha", app.Text("labelCity"));
                Assert.Equal("Žádná data!", app.Text("labelMainTemp"));
            }
        }

        [Fact]
        public void TheForecastIsWrittenForTheTodayPanelAndOtherPrograms()
        {
            // The values shown for other programs: wind N 30, 0.5 mm, clouds 95.
            DateTime[] t = Device.WriteForecast("LKMT", "N 30,0.5,95");
            using (App app = new App())
            {
                // Written while the window loads, so it is read without waiting.
                Assert.Equal(1, Device.Value("Today", "Updated"));
                for (int n = 1; n <= 4; n++)
                {
                    // Today\1 to Today\4 take the current period and the three after it: t[3] to
                    // t[6].
                    Assert.EndsWith(Hour(t[2 + n]), (string)Device.Value("Today\\" + n, "Time"));
                    Assert.Equal("9/11 °C", Device.Value("Today\\" + n, "Temp"));
                    Assert.Equal(Device.Folder + "\\Skin\\s5d1.png", Device.Value("Today\\" + n, "Pic"));
                }

                // written by a thread of its own, the city last
                Assert.True(App.Wait(() => Device.Value("Extern", "City") != null));
                // The city is written last, so once it is there the wind, pressure and icons below
                // are too.
                Assert.Equal("Mnichovo Hradiště", Device.Value("Extern", "City"));
                Assert.Equal("S   30 km/h", Device.Value("Extern\\1", "Wind"));
                Assert.Equal("1003 hPa  [+]", Device.Value("Extern\\1", "Presure"));
                foreach (string icon in new[] { "Icon1.png", "Icon4.png", "IconBig4.png", "WarnIcon1.png" })
                    Assert.True(File.Exists(Device.Data(icon)), icon);
            }
        }

        [Fact]
        public void ASkinForTheScreenSizeLaysTheWindowOut()
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // The file name must be the primary screen's width by height for the window to pick it
            // up.
            string skin = Path.Combine(Device.Folder, "Skin", screen.Width + "x" + screen.Height + ".skin");
            // The skin sets a 200-pixel width and turns automatic scaling off, which the asserts
            // check.
            File.WriteAllText(skin, "Screen@Width=200\nScreen@Height=330\nScreen@DPI@W=96\nScreen@DPI@H=96\nScreen@AutoScale=0\n");
            try
            {
                using (App app = new App())
                {
                    Assert.Equal(200, app.Page.ClientSize.Width);
                    Assert.Equal(AutoScaleMode.None, app.Page.AutoScaleMode);
                }
            }
            finally
            {
                // Deleted in finally, so the tests after this one get the default layout even when
                // an assert fails.
                File.Delete(skin);
            }
        }

        [Fact]
        public void StartedWithStartupTheWindowLoadsFromTheHideTimer()
        {
            Device.WriteForecast("LKMT");
            // Built by hand instead of through App, to pass "-startup" and catch the state before
            // the hide timer runs.
            Page1 page = new Page1();
            page.commandLineArgs = new[] { "-startup" };
            page.Show();
            // Right after Show the window is still hidden and not loaded; loading is left to the
            // timer.
            Assert.False((bool)Device.Field(page, "bLoaded"));
            Assert.True((bool)Device.Field(page, "invisibleForm"));

            Assert.True(App.Wait(() => (bool)Device.Field(page, "bLoaded")));
            Assert.Equal("Teplota: 9°C / 11°C", ((Control)Device.Field(page, "labelMainTemp")).Text);
            Assert.True(page.Visible);
            // The update thread's handle is set once it runs and dropped to zero when it ends
            // after Close.
            Assert.True(App.Wait(() => (IntPtr)Device.Field(page, "hAutoMainUpdateEvent") != IntPtr.Zero));
            page.Close();
            Assert.True(App.Wait(() => (IntPtr)Device.Field(page, "hAutoMainUpdateEvent") == IntPtr.Zero));
            // as App.Dispose: the data for other programs is written before the next test
            System.Threading.Thread.Sleep(1000);
        }

        [Fact]
        public void ExitAsksFirstAndThenStopsEveryThread()
        {
            using (App app = new App())
            {
                // No answers the exit question, so the window must stay open and exactly one box
                // must have been shown.
                app.Dialogs.Result = DialogResult.No;
                app.Menu("menuItemExit");
                Assert.False(app.Page.IsDisposed);
                Assert.Contains("Chcete opravdu aplikaci ukončit?", app.Dialogs.Texts.Single());

                app.Dialogs.Result = DialogResult.Yes;
                app.Menu("menuItemExit");
                Assert.True(app.Page.IsDisposed);
                // Five seconds for all three threads to drop their handles.
                Assert.True(App.Wait(() => app.Threads.All(h => h == IntPtr.Zero), 5));
            }
        }
    }
}
