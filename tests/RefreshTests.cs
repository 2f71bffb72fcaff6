/*
 * Tests the downloads against the stub forecast server that Server starts as the HTTP proxy: the
 * forecast for a city, a failed connection, and radar images. Each test starts the server before
 * the window so that the window's requests go through it, and reads the server's log, through Hits
 * and Requests, to count what was fetched. Radar images are compared byte for byte with the stub's
 * files, and tests that add files to the stub's radar folder delete them again in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jaltatra;
using Xunit;

namespace Jaltatra.Tests
{
    public class RefreshTests
    {
        /// <summary>
        /// Run before each test, as xUnit builds a fresh instance per test.
        /// </summary>
        public RefreshTests()
        {
            Device.Reset();
        }

        private static string[] Radar()
        {
            // Sorted by name, descending; the tests take the first as the newest image and name
            // added files with larger digits so that they come first.
            return Directory.GetFiles(Path.Combine(Device.Folder, "forecast", "radar"), "*.gif").OrderByDescending(f => f).ToArray();
        }

        /// <summary>
        /// The n-th image saved by the program; radar0 is the newest.
        /// </summary>
        private static byte[] Image(int n)
        {
            return File.ReadAllBytes(Path.Combine(Device.Folder, "Img", "radar" + n + ".gif"));
        }

        [Fact]
        public void TheForecastIsDownloadedForTheChosenCity()
        {
            using (Server server = new Server())
            using (App app = new App())
            {
                // Declining the download prompt must leave the panel without data and send nothing
                // to the server.
                app.Dialogs.Result = DialogResult.No;
                app.Menu("menuItemRefresh");
                Assert.Equal("Žádná data!", app.Text("labelMainTemp"));
                Assert.Equal(0, server.Hits);

                app.Dialogs.Result = DialogResult.Yes;
                app.Dialogs.Texts.Clear();
                app.Menu("menuItemRefresh");
                Assert.Contains(app.Dialogs.Texts, t => t.StartsWith("Aplikace nyní stáhne"));
                Assert.StartsWith("Teplota: ", app.Text("labelMainTemp"));
                string[] cache = File.ReadAllLines(Device.Data("jaltatra.LKMT"));
                DateTime now = DateTime.UtcNow;
                // The first line is the sync stamp, written day.month.year with no leading zeros,
                // as in WriteCache.
                Assert.StartsWith(now.Day + "." + now.Month + "." + now.Year + ",", cache[0]);
                // Two stamp lines and 33 periods: 35 lines, and 33 rows in the list.
                Assert.Equal(35, cache.Length);
                Assert.Equal(33, ((ListView)app["listView"]).Items.Count);
                Assert.Equal(1, server.Hits);

                // A second refresh while the data is current says so first.
                app.Dialogs.Texts.Clear();
                app.Menu("menuItemRefresh");
                Assert.StartsWith("Hlavní meteorologická data jsou aktuální", app.Dialogs.Texts[0]);

                // Main to radar, radar to city list.
                app.Key(Keys.Right);
                app.Key(Keys.Right);
                ((ComboBox)app["comboBoxCity"]).SelectedItem = "Brno, LKTB";
                Assert.Empty(((ListView)app["listView"]).Items);
                app.Click("buttonMainSync");
                Assert.True(File.Exists(Device.Data("jaltatra.LKTB")));
                Assert.Equal(33, ((ListView)app["listView"]).Items.Count);
                Assert.True(app["panelCity"].Visible);
                Assert.Equal("+1 °C", app.Text("labelCalibration"));
                // Hits went from 1 to 3 over the repeated refresh and this sync.
                Assert.Equal(3, server.Hits);
            }
        }

        [Fact]
        public void WithTheServerUnreachableTheRefreshSaysSo()
        {
            Device.WriteForecast("LKMT");
            string cache = File.ReadAllText(Device.Data("jaltatra.LKMT"));
            using (Server server = new Server())
            using (App app = new App())
            {
                // The stub is stopped inside the block, so the refresh finds no server.
                server.Dispose();
                app.Dialogs.Texts.Clear();
                app.Menu("menuItemRefresh");
                Assert.Contains(app.Dialogs.Texts, t => t.StartsWith("Aktualizace dat se nezdařila. Nepodařilo se navázat spojení se serverem."));
                // A failed refresh must leave the cache file as it was and the panel showing its
                // data.
                Assert.Equal(cache, File.ReadAllText(Device.Data("jaltatra.LKMT")));
                Assert.Equal("Teplota: 9°C / 11°C", app.Text("labelMainTemp"));
            }
        }

        [Fact]
        public void RadarImagesArriveAndThePanelPagesThroughThem()
        {
            // Read before the window starts, so it lists only the stub's own images.
            string[] radar = Radar();
            using (Server server = new Server())
            using (App app = new App())
            {
                app.Key(Keys.Right);
                app.Menu("menuItemRefreshRad");
                Assert.Equal(File.ReadAllBytes(radar[0]), Image(0));
                // The second line of radar.tm holds the file name, without extension, of the
                // newest image.
                Assert.Equal(Path.GetFileNameWithoutExtension(radar[0]), File.ReadAllLines(Path.Combine(Device.Folder, "Img", "radar.tm"))[1]);
                // This refresh fetches a single image.
                Assert.False(File.Exists(Path.Combine(Device.Folder, "Img", "radar1.gif")));

                app.Menu("menuItemRefreshRad4");
                Assert.Equal(File.ReadAllBytes(radar[3]), Image(3));
                // This menu fetches four: radar0 to radar3.
                Assert.False(File.Exists(Path.Combine(Device.Folder, "Img", "radar4.gif")));

                // the radar panel's own button, with the choice of the QuickBar
                app.Dialogs.Answer = form => form is QuickBar && Press(form, "buttonLast8");
                app.Click("buttonImageSync");
                Assert.Equal(File.ReadAllBytes(radar[7]), Image(7));
                // As many saved images as the stub holds, so radar0 to radar7 needs at least eight
                // of them.
                Assert.Equal(radar.Length + 0, Directory.GetFiles(Path.Combine(Device.Folder, "Img"), "radar*.gif").Length);
                int hits = server.Hits;

                AlphaPictureBox image = (AlphaPictureBox)app["imageRadar"];
                Assert.Same(AlphaImageContainer.CreateFromFile(Device.Folder + "\\Img\\radar0.gif"), image.Image);
                // green while the next sync (the next :05 or :35) is ahead, red when due
                bool ahead = (DateTime)Device.Field(app.Page, "nextRadSync") > DateTime.Now;
                Assert.Equal(ahead ? System.Drawing.Color.Green : System.Drawing.Color.LightCoral, app["labelImageSyncNextText"].ForeColor);
                Assert.NotEqual("", app.Text("labelImageSync"));
                // Up steps to older images: seven presses go from radar0 to radar7, the oldest,
                // where Prev is disabled.
                for (int n = 1; n < 8; n++)
                    app.Key(Keys.Up);
                Assert.Same(AlphaImageContainer.CreateFromFile(Device.Folder + "\\Img\\radar7.gif"), image.Image);
                Assert.False(app["buttonPagePrev"].Enabled);
                app.Key(Keys.Down);
                Assert.Same(AlphaImageContainer.CreateFromFile(Device.Folder + "\\Img\\radar6.gif"), image.Image);

                // Nothing newer on the server: the newest image is not fetched again.
                app.Dialogs.Texts.Clear();
                app.Menu("menuItemRefreshRad");
                Assert.Contains("Žádná nová radarová data zatím nejsou k dispozici. Zkuste to později.", app.Dialogs.Texts);
                // Only the check for a newer image reaches the server: one hit.
                Assert.Equal(hits + 1, server.Hits);

                // A reply under 1024 bytes is no image.
                string small = Path.Combine(Device.Folder, "forecast", "radar", "209912312350.gif");
                // Its name sorts before every stub image, so it is the one offered as newest.
                File.WriteAllBytes(small, new byte[1000]);
                try
                {
                    app.Dialogs.Texts.Clear();
                    app.Menu("menuItemRefreshRad");
                    Assert.Contains(app.Dialogs.Texts, t => t.StartsWith("Chyba při aktualizaci dat: Invalid data"));
                    // The bad reply must not replace the saved newest image.
                    Assert.Equal(File.ReadAllBytes(radar[0]), Image(0));
                }
                finally
                {
                    File.Delete(small);
                }
            }
        }

        // random pixels, so the GIF is far larger than the 8000 bytes read at first
        private static byte[] LargeImage(int seed)
        {
            // Seeded, so each call gives the same image; the high byte is set so every pixel is
            // opaque.
            Random random = new Random(seed);
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(200, 200))
            using (MemoryStream gif = new MemoryStream())
            {
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 200; y++)
                        bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(random.Next(0x1000000) | unchecked((int)0xff000000)));
                // Saved as GIF, as the stub serves radar images with that extension.
                bitmap.Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
                return gif.ToArray();
            }
        }

        [Fact]
        public void LargeRadarImagesAreSavedWholeOnTheirOwnAndByHand()
        {
            string radar = Path.Combine(Device.Folder, "forecast", "radar");
            // Names that sort before the stub's images, so each is the newest when added.
            string[] newer = { Path.Combine(radar, "209912312355.gif"), Path.Combine(radar, "209912312358.gif") };
            using (Server server = new Server())
            using (App app = new App())
            {
                try
                {
                    File.WriteAllBytes(newer[0], LargeImage(1));
                    // Checked first, as the test only holds for a file larger than 8000 bytes.
                    Assert.InRange(new FileInfo(newer[0]).Length, 8001, int.MaxValue);
                    // The automatic update, called by reflection, must save the whole file as
                    // radar0.
                    Device.Call(app.Page, "DoAutomaticRadUpdate");
                    Assert.Equal(File.ReadAllBytes(newer[0]), Image(0));

                    File.WriteAllBytes(newer[1], LargeImage(2));
                    app.Menu("menuItemRefreshRad");
                    Assert.Equal(File.ReadAllBytes(newer[1]), Image(0));
                    // The manual refresh saves the next file as radar0 and moves the one before to
                    // radar1.
                    Assert.Equal(File.ReadAllBytes(newer[0]), Image(1));
                }
                finally
                {
                    File.Delete(newer[0]);
                    File.Delete(newer[1]);
                }
            }
        }

        /// <summary>
        /// Returns true so Dialogs records the form's text as answered.
        /// </summary>
        private static bool Press(Form form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
            return true;
        }
    }
}
