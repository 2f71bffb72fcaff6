/*
 * Checks how DataManager reads a forecast cache. Each test writes the cache through
 * Device.WriteCache with a run time and comma-separated periods, sets currentCity and calls Init.
 * It then reads dataOK, runTime, the forecast list and the lookups. From the first test's
 * assertions, a line holds day.month, UTC hour, temperature, temp850, wind, precipitation,
 * pressure and cloud cover.
 */
using System;
using System.IO;
using System.Linq;
using Jaltatra;
using Xunit;

namespace Jaltatra.Tests
{
    public class DataManagerTests
    {
        private readonly string cache = Path.Combine(Path.GetTempPath(), "jaltatra.test");

        private DataManager Load(string city, params string[] lines)
        {
            return Load(new DateTime(2026, 12, 14, 6, 0, 0), city, lines);
        }

        private DataManager Load(DateTime run, string city, params string[] lines)
        {
            Device.WriteCache(cache, run, lines);
            DataManager data = new DataManager();
            data.currentCity = city;
            data.Init(cache);
            return data;
        }

        [Fact]
        public void InitReadsTheCacheInCelsiusWithTheCitysCompensation()
        {
            // LKTB: compensation +1
            DataManager data = Load("LKTB",
                "14.12,06:00,50,-2,CALM,0.00,1015,10",
                "14.12,09:00,33,1,N 12,0.03,1013,50",
                "14.12,12:00,-4,3,NE 30,1.25,1010,90",
                "14.12,15:00,32,0,SSW 5,0,1012,100");

            Assert.True(data.dataOK);
            // Times in the cache are UTC and come out in local time.
            Assert.Equal(new DateTime(2026, 12, 14, 6, 0, 0, DateTimeKind.Utc).ToLocalTime(), data.runTime);
            WeatherInfo[] w = data.forecast.Cast<WeatherInfo>().ToArray();
            Assert.Equal(new DateTime(2026, 12, 14, 9, 0, 0, DateTimeKind.Utc).ToLocalTime(), w[1].time);
            // Temperatures are read as Fahrenheit, and LKTB's +1 is then added: 50 gives 10 + 1 =
            // 11, -4 gives -20 + 1 = -19, and 32 gives 0 + 1 = 1.
            Assert.Equal(new[] { 11, 2, -19, 1 }, w.Select(i => i.temp));
            // tempF follows from the compensated Celsius, not from the raw value: 2 × 9/5 + 32 =
            // 35.6 is shown as 36, where the raw 33 plus 1.8 would round to 35.
            Assert.Equal(new[] { 52, 36, -2, 34 }, w.Select(i => i.tempF));
            Assert.Equal(new[] { -2, 1, 3, 0 }, w.Select(i => i.temp850));
            // Directions become Czech abbreviations, and CALM gives Bezv with speed 0.
            Assert.Equal(new[] { "Bezv", "S", "SV", "J-JZ" }, w.Select(i => i.windDir));
            Assert.Equal(new[] { 0, 12, 30, 5 }, w.Select(i => i.windSpeed));
            // Precipitation is kept in hundredths: 1.25 gives 125 and 0.03 gives 3.
            Assert.Equal(new[] { 0, 3, 125, 0 }, w.Select(i => i.precip));
            Assert.Equal(new[] { 1015, 1013, 1010, 1012 }, w.Select(i => i.presure));
            Assert.Equal(new[] { 10, 50, 90, 100 }, w.Select(i => i.cloudsCover));
        }

        [Fact]
        public void ForecastsPastNewYearFallInTheNextYear()
        {
            // The lines carry only day and month, so the year comes from the run time; 01.01 after
            // a 31.12 run is placed in the following year.
            DataManager data = Load(new DateTime(2026, 12, 31, 18, 0, 0), "LKMT",
                "31.12,21:00,50,-2,CALM,0.00,1015,10",
                "01.01,00:00,50,-2,CALM,0.00,1015,10");

            WeatherInfo[] w = data.forecast.Cast<WeatherInfo>().ToArray();
            Assert.Equal(new DateTime(2026, 12, 31, 21, 0, 0, DateTimeKind.Utc).ToLocalTime(), w[0].time);
            Assert.Equal(new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), w[1].time);
        }

        [Fact]
        public void ABrokenLineLeavesTheDataInvalidAndSaysWhy()
        {
            using (Dialogs dialogs = new Dialogs(System.Windows.Forms.DialogResult.OK))
            {
                DataManager data = Load("LKMT",
                    "14.12,06:00,50,-2,CALM,0.00,1015,10",
                    "14.12,09:00,33,1,N 12");

                // The second line ends after the wind field, so the data is marked invalid and
                // exactly one message is shown.
                Assert.False(data.dataOK);
                Assert.Single(dialogs.Texts);
            }
        }

        [Fact]
        public void TheCityFileIsRequiredAndAPendingOneTakesItsPlace()
        {
            string dat = Path.Combine(Device.Folder, "jaltatra.dat");
            string kept = dat + ".kept";
            // The copy lets finally restore the city file whatever the asserts do, since the test
            // renames and deletes it.
            File.Copy(dat, kept, true);
            try
            {
                // jaltatra.dat_ stands in for a missing jaltatra.dat ...
                File.Move(dat, dat + "_");
                // Init takes up jaltatra.dat_, after which jaltatra.dat exists again; LKKV's -1
                // turns 50 into 10 - 1 = 9.
                DataManager data = Load("LKKV", "14.12,06:00,50,-2,CALM,0.00,1015,10");
                Assert.True(File.Exists(dat));
                Assert.Equal(-1, (int)data.compensations["LKKV"]);
                Assert.Equal(9, data.forecast.Cast<WeatherInfo>().Single().temp);

                // ... and without either the start ends with the message.
                File.Delete(dat);
                using (Dialogs dialogs = new Dialogs(System.Windows.Forms.DialogResult.OK))
                {
                    // With neither file, Init shows the message and the load then throws.
                    Assert.ThrowsAny<Exception>(() => Load("LKMT"));
                    Assert.Contains("Soubor jaltatra.dat chybí", dialogs.Texts.Single());
                }
            }
            finally
            {
                File.Copy(kept, dat, true);
                File.Delete(kept);
            }
        }

        [Fact]
        public void LookupsFindTheCurrentPeriodAndItsNeighbours()
        {
            // minutes from now and pressure of each period
            int[] minutes = { -120, -40, -20, 40, 100, 160, 220 };
            int[] pressure = { 1000, 1005, 1005, 1003, 1003, 1003, 1003 };
            DateTime now = DateTime.UtcNow;
            DataManager data = Load("LKMT", minutes.Select((m, i) => Device.Period(now.AddMinutes(m), "50,0,CALM,0,"+ pressure[i] + ",10")).ToArray());
            WeatherInfo[] w = data.forecast.Cast<WeatherInfo>().ToArray();

            // The period that began less than 29 minutes ago is the current one.
            Assert.Same(w[2], data.GetCurrentForecast());
            // GetNext4Forecasts gives exactly the four periods after w[2]; it gives null for w[3],
            // which has only three after it, and null for null.
            Assert.Equal(w.Skip(3), data.GetNext4Forecasts(w[2]));
            Assert.Null(data.GetNext4Forecasts(w[3]));
            Assert.Null(data.GetNext4Forecasts(null));
            Assert.Same(w[1], data.GetPrevForecast(w[2]));
            Assert.Null(data.GetPrevForecast(w[0]));

            // The trend compares each period with the one before it: 1005 after 1000 gives 1,
            // equal values give 0, 1003 after 1005 gives -1, and the first period, having none
            // before it, gives 0.
            Assert.Equal(1, data.GetPresureTrend(w[1]));
            Assert.Equal(0, data.GetPresureTrend(w[2]));
            Assert.Equal(-1, data.GetPresureTrend(w[3]));
            Assert.Equal(0, data.GetPresureTrend(w[0]));
        }
    }
}
