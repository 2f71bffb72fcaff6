/*
 * Downloads the current city's forecast and the newest radar image, caches them on disk, and fills
 * the main screen and its paged sub-panels from the forecast data. The automatic updates return at
 * once until their next-sync times pass. The forecast path writes a cache file, reloads it through
 * DataMgr, and only then redraws the screen, so the screen always shows what DataMgr parsed from
 * that file. Radar images are kept as a numbered file ring whose file 0 is the newest. The paging
 * methods share lastShownInfo as the cursor: each one reads it as a start point and leaves it on
 * the last forecast shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Media;
using Microsoft.WindowsCE.Forms;

namespace Jaltatra 
{
	/// <summary>
	/// Main page
	/// </summary>
	public partial class Page1 : Form
	{
		/// <summary>
		/// Fetches the forecast for DataMgr.currentCity and replaces its cache file. The file holds
		/// a UTC stamp line followed by the raw response. Then DataMgr is re-initialised from that
		/// file and the screen is redrawn.
		/// </summary>
		private void DoAutomaticMainUpdate()
		{
            // Nothing is done before the scheduled time; UpdateMainSyncTime, called after a
            // successful parse, moves this time forward.
            if (nextMainSync > DateTime.Now) return;

            bool ok = false;
			string url = this.urlBase + "weather.php?pos="+DataMgr.currentCity;
            
            HttpWebRequest req = null;
            HttpWebResponse response = null;
            StreamReader sr = null;

            try
            {
                //HTTP Request
                req = (HttpWebRequest)WebRequest.Create(url);
                req.Timeout = 60000;

                response = (HttpWebResponse)req.GetResponse();
                Stream resStream = response.GetResponseStream();
                sr = new StreamReader(resStream);

                // The list is emptied once the response has arrived, before the body is read, so a
                // failed connection leaves it untouched.
                this.listView.Items.Clear();
                String result = sr.ReadToEnd();

                // Each object is closed and set to null so that the cleanup after the catch blocks
                // only acts on objects an exception left open.
                sr.Close();
                sr = null;
                response.Close();
                response = null;
                req.Abort();
                req = null;

                //Cache
                File.Delete(cacheFile + DataMgr.currentCity);
                FileStream stream = new FileStream(cacheFile + DataMgr.currentCity, FileMode.Create);
                stream.Position = 0;
				StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.ASCII);
				
				DateTime today = DateTime.UtcNow;
                // Fields are not zero-padded, so a time of 9:05 is written as "9:5" after the date
                // part.
                String stamp = String.Format("{0}.{1}.{2},{3}:{4}\r\n",
					today.Day, today.Month, today.Year, today.Hour, today.Minute);
                writer.Write(stamp);
				writer.Write(result);

				writer.Close();
				stream.Close();

                //Update data
                DataMgr.Init(this.cacheFile + DataMgr.currentCity);
                // Sync time, redraw and sub-page reset only happen when DataMgr accepted the new
                // file. Otherwise the cache has still been replaced, but the displayed data stays
                // as it was.
                if (DataMgr.dataOK == true)
                {
                    DataMgr.dataSize = result.Length;
					
					LoadFromCache(true);

                    CloseSubPages(true);
                    UpdateMainScreen(false);

                    UpdateMainSyncTime(false);
                }

				// Set once the download and cache write succeed, even if parsing failed, so the
				// counter and sound below still run.
				ok = true;
            }
            catch (System.Net.WebException wex)
            {
                String error = "";
                error += "\nStatus: " + wex.Status;
                if (wex.Response != null)
                {
                    error += " (" + ((HttpWebResponse)wex.Response).StatusDescription + ").";
                    // The error response is closed here because the cleanup below only covers the
                    // main response object.
                    wex.Response.Close();
                }
            }
			catch (Exception ex)
			{
				Protocol.WriteLine("MainPage [3]:" + ex.Message + "\n" + ex.StackTrace);
			}

			// Only objects still non-null are released; on the success path they were already
			// closed and nulled.
			if (sr != null) sr.Close();
            if (response != null) response.Close();
            if (req != null) req.Abort();

			if (ok == true)
			{
				AccessCounter();
				if (cfgUpdatePlaySound == 1) PlaySyncSound();
			}
		}

		/// <summary>
		/// Downloads a new radar GIF only when the server's stamp differs from the cached one, and
		/// shifts older images one slot up before saving it as file 0.
		/// </summary>
		private void DoAutomaticRadUpdate()
		{
			if (nextRadSync > DateTime.Now) return;
			
			bool ok = false;
			string url = this.urlBase + "radar.php";

			string curStamp = "";
			// CheckRadData fills curStamp. A false result means no stamp is available and the
			// update stops here.
			bool res = CheckRadData(ref curStamp, true);
			if (res == false) return;

			// fix for iPAQ
			string stamp = curStamp.Trim();
			string nulls = "0";
			// Leading and trailing '0' characters are stripped before the length test. An all-zero
			// stamp such as "000000" becomes empty and is rejected, and so is "1230", which
			// becomes "123".
			stamp = stamp.Trim(nulls.ToCharArray());
			if (stamp.Length < 4) return;
			
			// Read actRadStamp from cache
			ReadTimestampFile();

			// The untrimmed stamp is compared. When it matches, only the timestamp file is
			// refreshed and no image is downloaded.
			if (curStamp == actRadStamp) 
			{
				UpdateTimestampFile();
				return;
			}
			
			HttpWebRequest req = null;
			HttpWebResponse response = null;
			BinaryReader br = null;

			try
			{
				//HTTP Request
				req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = 60000;
				req.Method = "GET";
				response = (HttpWebResponse)req.GetResponse();
				Stream resStream = response.GetResponseStream();
				br = new BinaryReader(resStream);
				
				// The buffer starts at 8000 bytes. For example, at totalRead 7800 the next chunk
				// would end at 8056, so the buffer grows to 16000 before reading.
				byte[] dataBuf = new byte[8000];
				
				bool readed = false;
				int totalRead = 0;
				while (readed == false)
				{
					// Reads in 256-byte chunks, each appended at totalRead, until Read returns 0 at
					// the end of the stream. The buffer doubles when the next chunk would not fit.
					if (totalRead + 256 > dataBuf.Length) Array.Resize(ref dataBuf, dataBuf.Length * 2);
					int read = br.Read(dataBuf, totalRead, 256);
					totalRead += read;
					if (read == 0) readed = true;
				}

				br.Close();
				br = null;
				response.Close();
				response = null;
				req.Abort();
				req = null;

				string lastFile = radarFile + "0.gif";
				// Responses under 1024 bytes are rejected before the ring is touched, so existing
				// images survive a bad download.
				if (totalRead < 1024)
				{
					throw new Exception("Invalid data");
				}

				{
					// The loop runs from the highest source index down, so each file moves before
					// its target slot is reused. With maxImages 5 it moves 3→4, 2→3, 1→2 and 0→1.
					// The old file 4 is overwritten, leaving slot 0 free for the new image.
					for (int i = maxImages-2; i >= 0; i--)
					{
						string fileName = radarFile + i.ToString() + ".gif";
						if (File.Exists(fileName))
						{
							int fileNum = i+1;
							string newFileName = radarFile + fileNum.ToString() + ".gif";
							if (File.Exists(newFileName)) 
							{
								File.Delete(newFileName);
							}
							File.Move(fileName, newFileName);
						}
					}
				}

                {
                    // Only the first totalRead bytes are written; the rest of the enlarged buffer
                    // is ignored.
                    FileStream stream = new FileStream(lastFile, FileMode.Create);
                    stream.Position = 0;
                    BinaryWriter bw = new BinaryWriter(stream);
                    bw.Write(dataBuf, 0, totalRead);
                    bw.Close();
                    stream.Close();
                }
				ok = true;
				// The stamp is recorded only after the image is saved, so a failed save lets the
				// next call try again.
				actRadStamp = curStamp;
                UpdateTimestampFile();
			}
			catch (WebException wex)
			{
				if (wex.Response != null) wex.Response.Close();
			}
			catch (Exception ex)
			{
				Protocol.WriteLine("MainPage [4]:" + ex.Message + "\n" + ex.StackTrace);
			}

			if (br != null) br.Close();
			if (response != null) response.Close();
			if (req != null) req.Abort();

			if (ok == true)
			{
                // Unlike the forecast update, this path does not call AccessCounter.
                WriteForecastForExternals();
				if (cfgUpdatePlaySound == 1) PlaySyncSound();
			}
		}

		/// <summary>
		/// Shows the current forecast in the big panel and the next two periods in the small
		/// panels. It leaves lastShownInfo on the last period shown, which is where paging starts.
		/// The value of dataAvailable is true only once all of this succeeded.
		/// </summary>
		private void UpdateMainScreen(bool hidden)
		{
			this.dataAvailable = false;
			WeatherInfo info = DataMgr.GetCurrentForecast();

			if (info != null)
			{
				string picFile = GetWeatherIconFile(info);
				picFile = picsDir + picFile;
				this.imageMain.Image = AlphaImageContainer.CreateFromFile(picFile);

				System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
				System.Globalization.DateTimeFormatInfo dtfi = culture.DateTimeFormat;
				String day = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
					dtfi.DayNames[(int)(info.time.DayOfWeek)]);

                // The city header is stored in all cases, but it is copied to labelCity only while
                // panel 1 is active.
                String cityName = (String)DataMgr.cities[DataMgr.currentCity];
                this.mainHeaderText = cityName;
                if (this.activePanel == 1) this.labelCity.Text = cityName;

                // Only the hour is shown, always followed by ":00".
                this.labelMainHdr.Text = day + "  " + info.time.Hour + ":00";

				// Temperature is shown as a range of plus or minus one degree: temp 20 gives "19°C
				// / 21°C".
				int tempFrom = info.temp - 1;
				int tempTo = info.temp + 1;
				this.labelMainTemp.Text = "Teplota: " + tempFrom + "°C / " + tempTo + "°C";

                int wc = CalculateWindChill(info);
                this.labelMainWC.Text = "Pociťovaná: " + wc + "°C";

                // precip is in hundredths of a millimetre: 250 becomes 2.5 mm.
                double curPrecip = ((double)(info.precip)) / 100;
                this.labelMainPrecip.Text = "Srážky: " + curPrecip + " mm";
				
				if (info.windSpeed != 0)
				{
                    if (cfgDisplayWindInMS == 1)
                    {
                        this.labelMainWind.Text = "Vítr: " + info.windDir + "   " + ConvertWindSpeed(info.windSpeed) + " m/s";
                    }
                    else
                    {
                        this.labelMainWind.Text = "Vítr: " + info.windDir + "   " + info.windSpeed + " km/h";
                    }
				}
				else
				{
					this.labelMainWind.Text = "Vítr: bezvětří";
				}

				string trend = "";
				int presureTrend = DataMgr.GetPresureTrend(info);
				// Only the sign of the trend is used; zero shows no marker.
				if (presureTrend < 0) trend = "[-]";
				else if (presureTrend > 0) trend = "[+]";
				this.labelMainPresure.Text = "Tlak: " + info.presure + " hPa  " + trend;

				AlphaPictureBox[] smallBoxes = new AlphaPictureBox[4];
				smallBoxes[0] = this.imageMainV1;
				smallBoxes[1] = this.imageMainV2;
				smallBoxes[2] = this.imageMainV3;
				smallBoxes[3] = this.imageMainV4;
                ShowWeatherWarnings(smallBoxes, info);

				this.lastShownInfo = info;

				// Subpages; near the end of the data a missing period is shown empty

				WeatherInfo sub1 = DataMgr.GetNextForecast(this.lastShownInfo);
				// When a period is missing, an empty WeatherInfo is drawn and lastShownInfo is not
				// moved past the end of the data.
				UpdateMainScreenSub1(sub1 != null ? sub1 : new WeatherInfo());
				if (sub1 != null) this.lastShownInfo = sub1;
				
				WeatherInfo sub2 = DataMgr.GetNextForecast(this.lastShownInfo);
				UpdateMainScreenSub2(sub2 != null ? sub2 : new WeatherInfo());
				if (sub2 != null) this.lastShownInfo = sub2;

				this.panelMainSub.Refresh();

				this.dataAvailable = true;

                // Update data in registry
                WriteForecastToRegistry();
                WriteForecastForExternals();
			}
			else
			{
				// Without a current forecast every label is cleared and paging is disabled,
				// because paging needs lastShownInfo, which is set to null here.
				this.imageMain.Image = null;

                String cityName = (String)DataMgr.cities[DataMgr.currentCity];
                this.mainHeaderText = cityName;
                if (this.activePanel == 1) this.labelCity.Text = cityName;

				this.labelMainHdr.Text = "";
                this.labelMainTemp.Text = "Žádná data!";
				this.labelMainWC.Text = "";
				this.labelMainPrecip.Text = "";
				this.labelMainWind.Text = "";
				this.labelMainPresure.Text = "";

				this.lastShownInfo = null;

				WeatherInfo emptyInfo = new WeatherInfo();
				UpdateMainScreenSub1(emptyInfo);
				UpdateMainScreenSub2(emptyInfo);
				this.panelMainSub.Refresh();

				this.buttonPageNext.Enabled = false;
				this.buttonPagePrev.Enabled = false;
			}
		}

		/// <summary>
		/// Converts km/h to m/s and rounds up: 20 km/h is 5.56 and shows as 6, while 36 km/h shows
		/// exactly 10.
		/// </summary>
		private int ConvertWindSpeed(int speedKmh)
		{
			int speedMs = 0;
			speedMs = (int)Math.Ceiling(((double)speedKmh/3.6));
			return speedMs;
		}

		/// <summary>
		/// Returns the felt temperature, rounded up. At 15 °C or below it uses the wind-chill
		/// formula above with wind in km/h and caps the result at the real temperature. For
		/// example, T 0 and V 10 gives 13.12 − 11.37·1.445 = −3.31, shown as −3. Above 15 °C the
		/// speed is at least 5, the last term uses 0.5965·T without the V^0.16 factor, and the cap
		/// is skipped when cloud cover is 40 or less. For example, T 20 and V 3 gives 25.55 − 14.71
		/// + 11.93 = 22.77. That shows 23 when sunny and is capped to 20 when cloudy.
		/// </summary>
		private int CalculateWindChill(WeatherInfo info)
		{
			//http://www.hpc.ncep.noaa.gov/html/windchill.shtml
			// WC = 13.12 + 0.6215 * T - 11.37 * V0.16 + 0.3965 * T * V0.16

			int windChill = 0;

			double fTemp = info.temp;
			double fSpeed = info.windSpeed;

			bool sunny = false;
			if (info.cloudsCover <= 40) sunny = true;

			bool warm = fTemp > 15;

			double fClFactor = 0.3965;
			if (warm) fClFactor = 0.5965;

			if (warm && fSpeed < 5) fSpeed = 5;
			if (warm)
			{
				if (sunny) fSpeed *= 1.0;
			}

			double fTemp1 = Math.Pow(fSpeed, 0.16);
			double fTemp2 = fTemp1;
			if (warm) fTemp2 = 1;

			double fFactor1 = 13.12 + 0.6215 * fTemp;
			double fFactor2 = -11.37 * fTemp1;
			double fFactorClean = fClFactor * fTemp;
			double fAddFactor3 = fFactorClean * fTemp2;

			double fWindChill = fFactor1 + fFactor2 + fAddFactor3;

			if (!(warm && sunny))
			{
				if (fWindChill > fTemp) 
					fWindChill = fTemp;	// Feels like shouldn't be large than measued temperature
			}

			windChill = (int)Math.Ceiling(fWindChill);
			return windChill;
		}

		/// <summary>
		/// Fills the four boxes left to right, one per warning that applies, and puts v0.gif in the
		/// rest. The temp ≤ −10 and temp ≥ 29 tests cannot both hold, so at most four warnings
		/// match and curFree stays within the array. The caller must pass four boxes.
		/// </summary>
		private void ShowWeatherWarnings(AlphaPictureBox[] images, WeatherInfo info)
		{
			int curFree = 0;
			string file = "";

			if (info.windSpeed >= 25)
			{
				file = picsDir + "v1.gif";
				images[curFree].Image = AlphaImageContainer.CreateFromFile(file);
				curFree++;
			}
			if (info.temp850 > info.temp)
			{
				file = picsDir + "v2.png";
				images[curFree].Image = AlphaImageContainer.CreateFromFile(file);
				curFree++;
			}
			if (info.temp <= -10)
			{
				file = picsDir + "v3.gif";
				images[curFree].Image = AlphaImageContainer.CreateFromFile(file);
				curFree++;
			}
			if (info.temp >= 29)
			{
				file = picsDir + "v4.gif";
				images[curFree].Image = AlphaImageContainer.CreateFromFile(file);
				curFree++;
			}
			// Integer division truncates each value to whole millimetres. For example, current 650
			// and previous 420 give 6 + 4 = 10, which passes both limits. A missing previous
			// period adds 0.
			int cur_precip = info.precip/100;
			int pre_precip = 0;
			int tot_precip = cur_precip;
			WeatherInfo prev_info = DataMgr.GetPrevForecast(info);
			if (prev_info != null)
			{
				pre_precip = prev_info.precip/100;
				tot_precip += pre_precip;
			}

			if((tot_precip >= 10) && (cur_precip >= 5))
			{
				file = picsDir + "v5.png";
				images[curFree].Image = AlphaImageContainer.CreateFromFile(file);
				curFree++;
			}
			for (int i = curFree; i < 4; i++)
			{
				file = picsDir + "v0.gif";
				images[i].Image = AlphaImageContainer.CreateFromFile(file);
			}
		}

		/// <summary>
		/// Fills the first small panel the same way as the main panel, using the small icon and the
		/// shorter "from/to °C" format. It may be given an empty WeatherInfo when the data has run
		/// out.
		/// </summary>
		private void UpdateMainScreenSub1(WeatherInfo info)
		{
			string picFile = GetSmWeatherIconFile(info);
			picFile = picsDir + picFile;
			this.imageMainS1.Image = AlphaImageContainer.CreateFromFile(picFile);

			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.DateTimeFormatInfo dtfi = culture.DateTimeFormat;
			String day = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
				dtfi.DayNames[(int)(info.time.DayOfWeek)]);

			this.labelMainS1Hdr.Text =" " + day + "  " + info.time.Hour + ":00";
			// Temp
			int tempFrom = info.temp - 1;
			int tempTo = info.temp + 1;
			this.labelMainS1Temp.Text = "Teplota: " + tempFrom + "/" + tempTo + " °C";

            int wc = CalculateWindChill(info);
            this.labelMainS1WC.Text = "Pociťovaná: " + wc + " °C";

			double curPrecip = ((double)(info.precip))/100;
			this.labelMainS1Precip.Text = "Srážky: " + curPrecip + " mm";

			if (info.windSpeed != 0)
			{
                if (cfgDisplayWindInMS == 1)
                {
                    this.labelMainS1Wind.Text = "Vítr: " + info.windDir + "   " + ConvertWindSpeed(info.windSpeed) + " m/s";
                }
                else
                {
                    this.labelMainS1Wind.Text = "Vítr: " + info.windDir + "   " + info.windSpeed + " km/h";
                }
			}
			else
			{
				this.labelMainS1Wind.Text = "Vítr: bezvětří";
			}

			string trend = "";
			int presureTrend = DataMgr.GetPresureTrend(info);
			if (presureTrend < 0) trend = "[-]";
			else if (presureTrend > 0) trend = "[+]";
			this.labelMainS1Presure.Text = "Tlak: " + info.presure + " hPa  " + trend;

			AlphaPictureBox[] smallBoxes = new AlphaPictureBox[4];
			smallBoxes[0] = this.imageMainS1V1;
			smallBoxes[1] = this.imageMainS1V2;
			smallBoxes[2] = this.imageMainS1V3;
			smallBoxes[3] = this.imageMainS1V4;
			ShowWeatherWarnings(smallBoxes, info);
		}

		/// <summary>
		/// Same layout as UpdateMainScreenSub1, but for the second small panel and its own four
		/// warning boxes.
		/// </summary>
		private void UpdateMainScreenSub2(WeatherInfo info)
		{
			string picFile = GetSmWeatherIconFile(info);
			picFile = picsDir + picFile;
			this.imageMainS2.Image = AlphaImageContainer.CreateFromFile(picFile);

			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.DateTimeFormatInfo dtfi = culture.DateTimeFormat;
			String day = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
				dtfi.DayNames[(int)(info.time.DayOfWeek)]);

			this.labelMainS2Hdr.Text = " " + day + "  " + info.time.Hour + ":00";
			// Temp
			int tempFrom = info.temp - 1;
			int tempTo = info.temp + 1;
			this.labelMainS2Temp.Text = "Teplota: " + tempFrom + "/" + tempTo + " °C";

            int wc = CalculateWindChill(info);
            this.labelMainS2WC.Text = "Pociťovaná: " + wc + " °C";

			double curPrecip = ((double)(info.precip))/100;
			this.labelMainS2Precip.Text = "Srážky: " + curPrecip + " mm";

			if (info.windSpeed != 0)
			{
                if (cfgDisplayWindInMS == 1)
                {
                    this.labelMainS2Wind.Text = "Vítr: " + info.windDir + "   " + ConvertWindSpeed(info.windSpeed) + " m/s";
                }
                else
                {
                    this.labelMainS2Wind.Text = "Vítr: " + info.windDir + "   " + info.windSpeed + " km/h";
                }
			}
			else
			{
				this.labelMainS2Wind.Text = "Vítr: bezvětří";
			}

			string trend = "";
			int presureTrend = DataMgr.GetPresureTrend(info);
			if (presureTrend < 0) trend = "[-]";
			else if (presureTrend > 0) trend = "[+]";
			this.labelMainS2Presure.Text = "Tlak: " + info.presure + " hPa  " + trend;

			AlphaPictureBox[] smallBoxes = new AlphaPictureBox[4];
			smallBoxes[0] = this.imageMainS2V1;
			smallBoxes[1] = this.imageMainS2V2;
			smallBoxes[2] = this.imageMainS2V3;
			smallBoxes[3] = this.imageMainS2V4;
			ShowWeatherWarnings(smallBoxes, info);
		}

		/// <summary>
		/// Pages forward by four periods after lastShownInfo into the four sub-panels, then moves
		/// lastShownInfo to the fourth one. It returns false and changes nothing when there is no
		/// cursor or GetNext4Forecasts returns null.
		/// </summary>
		private bool ShowNextForecast()
		{
			bool result = false;

			if (this.lastShownInfo != null)
			{
				AlphaLabel[] labelsHdr = new AlphaLabel[4];
				AlphaPictureBox[] images = new AlphaPictureBox[4];
				AlphaLabel[] labelsT = new AlphaLabel[4];
				AlphaLabel[] labelsP = new AlphaLabel[4];
				AlphaLabel[] labelsW = new AlphaLabel[4];
				AlphaLabel[] labelsS = new AlphaLabel[4];
				
				labelsHdr[0] = this.labelSub1Hdr; labelsHdr[1] = this.labelSub2Hdr; 
				labelsHdr[2] = this.labelSub3Hdr; labelsHdr[3] = this.labelSub4Hdr; 
				
				images[0] = this.imageSub1; images[1] = this.imageSub2; 
				images[2] = this.imageSub3; images[3] = this.imageSub4;

				labelsT[0] = this.labelSub1Temp; labelsT[1] = this.labelSub2Temp; 
				labelsT[2] = this.labelSub3Temp; labelsT[3] = this.labelSub4Temp; 

				labelsP[0] = this.labelSub1Precip; labelsP[1] = this.labelSub2Precip; 
				labelsP[2] = this.labelSub3Precip; labelsP[3] = this.labelSub4Precip; 

				labelsW[0] = this.labelSub1Wind; labelsW[1] = this.labelSub2Wind; 
				labelsW[2] = this.labelSub3Wind; labelsW[3] = this.labelSub4Wind; 

				labelsS[0] = this.labelSub1Presure; labelsS[1] = this.labelSub2Presure; 
				labelsS[2] = this.labelSub3Presure; labelsS[3] = this.labelSub4Presure; 

				WeatherInfo[] next4 = DataMgr.GetNext4Forecasts(this.lastShownInfo);
				if (next4 != null)
				{
					// Layout is suspended while all sixteen text labels, four icons and sixteen
					// warning boxes change.
					this.panelMainSub.SuspendLayout();
					for (int i = 0; i < 4; i++)
					{
						WeatherInfo curInfo = next4[i];

						string shortIconFile = GetSmWeatherIconFile(curInfo);
						images[i].Image = AlphaImageContainer.CreateFromFile(picsDir + shortIconFile);

						System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
						System.Globalization.DateTimeFormatInfo dtfi = culture.DateTimeFormat;
						String day = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
							dtfi.DayNames[(int)(curInfo.time.DayOfWeek)]);
				
						// Only the first header lacks the leading space used by the other three.
						if (i == 0)	labelsHdr[i].Text = day + "  " + curInfo.time.Hour + ":00";
						else labelsHdr[i].Text = " " + day + "  " + curInfo.time.Hour + ":00";
				
						int tempFrom = curInfo.temp - 1;
						int tempTo = curInfo.temp + 1;
						labelsT[i].Text = "Teplota: " + tempFrom + "/" + tempTo + " °C";
				
						double curPrecip = ((double)(curInfo.precip))/100;
						labelsP[i].Text = "Srážky: " + curPrecip + " mm";
				
						if (curInfo.windSpeed != 0)
						{
                            if (cfgDisplayWindInMS == 1)
                            {
                                labelsW[i].Text = "Vítr: " + curInfo.windDir + "   " + ConvertWindSpeed(curInfo.windSpeed) + " m/s";
                            }
                            else
                            {
                                labelsW[i].Text = "Vítr: " + curInfo.windDir + "   " + curInfo.windSpeed + " km/h";
                            }
						}
						else
						{
							labelsW[i].Text = "Vítr: bezvětří";
						}
				
						string trend = "";
						int presureTrend = DataMgr.GetPresureTrend(curInfo);
						if (presureTrend < 0) trend = "[-]";
						else if (presureTrend > 0) trend = "[+]";
						labelsS[i].Text = "Tlak: " + curInfo.presure + " hPa  " + trend;

						string prefix = "imageSub";
						AlphaPictureBox[] picWs = new AlphaPictureBox[4];
						for (int imgNo = 1; imgNo <= 4; imgNo++)
						{
							int pN = i+1;
							// Warning boxes are found by name. For example, panel 3 and box 2 give
							// "imageSub3V2", and a name not found in panelMainSub yields null.
							string full = prefix + pN + "V" + imgNo;
							picWs[imgNo-1] = GetPictureBoxByName(panelMainSub.Controls, full);
						}
						this.ShowWeatherWarnings(picWs, curInfo);
					}

					this.lastShownInfo = next4[3];
					this.panelMainSub.Refresh();
					this.panelMainSub.ResumeLayout();

					// activeSubPanel counts pages moved forward; ShowPrevForecast decrements it.
					this.activeSubPanel++;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the first AlphaPictureBox with the given name in the collection, or null. Only
		/// direct children are searched, not nested controls.
		/// </summary>
		private AlphaPictureBox GetPictureBoxByName(System.Windows.Forms.Control.ControlCollection array, string name)
		{
			AlphaPictureBox res = null;
			foreach (System.Windows.Forms.Control c in array)
			{
				if ((c is AlphaPictureBox) && (c.Name == name)) 
				{
					res = (AlphaPictureBox)c;
					break;
				}
			}
			return res;
		}

		/// <summary>
		/// Pages back by one page of four. It uses the same filling code as ShowNextForecast, so
		/// lastShownInfo again ends on the last period drawn.
		/// </summary>
		private bool ShowPrevForecast()
		{
			bool result = false;

			if (this.lastShownInfo != null)
			{
				AlphaLabel[] labelsHdr = new AlphaLabel[4];
				AlphaPictureBox[] images = new AlphaPictureBox[4];
				AlphaLabel[] labelsT = new AlphaLabel[4];
				AlphaLabel[] labelsP = new AlphaLabel[4];
				AlphaLabel[] labelsW = new AlphaLabel[4];
				AlphaLabel[] labelsS = new AlphaLabel[4];
				
				labelsHdr[0] = this.labelSub1Hdr; labelsHdr[1] = this.labelSub2Hdr; 
				labelsHdr[2] = this.labelSub3Hdr; labelsHdr[3] = this.labelSub4Hdr; 
				
				images[0] = this.imageSub1; images[1] = this.imageSub2; 
				images[2] = this.imageSub3; images[3] = this.imageSub4;

				labelsT[0] = this.labelSub1Temp; labelsT[1] = this.labelSub2Temp; 
				labelsT[2] = this.labelSub3Temp; labelsT[3] = this.labelSub4Temp; 

				labelsP[0] = this.labelSub1Precip; labelsP[1] = this.labelSub2Precip; 
				labelsP[2] = this.labelSub3Precip; labelsP[3] = this.labelSub4Precip; 

				labelsW[0] = this.labelSub1Wind; labelsW[1] = this.labelSub2Wind; 
				labelsW[2] = this.labelSub3Wind; labelsW[3] = this.labelSub4Wind; 

				labelsS[0] = this.labelSub1Presure; labelsS[1] = this.labelSub2Presure; 
				labelsS[2] = this.labelSub3Presure; labelsS[3] = this.labelSub4Presure; 

				WeatherInfo prevInfo = null;
				// The current page ends at lastShownInfo, so stepping back 8 reaches the entry
				// just before the previous page. With the page ending at index 12, index 4 is
				// passed and its following four, 5 to 8, are drawn.
				int index = DataMgr.GetInfoIndex(this.lastShownInfo);
				index -= 8;
				// For an index of 0 or less, prevInfo stays null and null is passed to
				// GetNext4Forecasts.
				if (index > 0) prevInfo = DataMgr.GetInfoAt(index);

				WeatherInfo[] next4 = DataMgr.GetNext4Forecasts(prevInfo);
				if (next4 != null)
				{
					this.panelMainSub.SuspendLayout();
					for (int i = 0; i < 4; i++)
					{
						WeatherInfo curInfo = next4[i];

						string shortIconFile = GetSmWeatherIconFile(curInfo);
						images[i].Image = AlphaImageContainer.CreateFromFile(picsDir + shortIconFile);

						System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
						System.Globalization.DateTimeFormatInfo dtfi = culture.DateTimeFormat;
						String day = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
							dtfi.DayNames[(int)(curInfo.time.DayOfWeek)]);

						if (i == 0) labelsHdr[i].Text = day + "  " + curInfo.time.Hour + ":00";
						else labelsHdr[i].Text = " " + day + "  " + curInfo.time.Hour + ":00";
				
						int tempFrom = curInfo.temp - 1;
						int tempTo = curInfo.temp + 1;
						labelsT[i].Text = "Teplota: " + tempFrom + "/" + tempTo + " °C";
				
						double curPrecip = ((double)(curInfo.precip))/100;
						labelsP[i].Text = "Srážky: " + curPrecip + " mm";
				
						if (curInfo.windSpeed != 0)
						{
                            if (cfgDisplayWindInMS == 1)
                            {
                                labelsW[i].Text = "Vítr: " + curInfo.windDir + "   " + ConvertWindSpeed(curInfo.windSpeed) + " m/s";
                            }
                            else
                            {
                                labelsW[i].Text = "Vítr: " + curInfo.windDir + "   " + curInfo.windSpeed + " km/h";
                            }
						}
						else
						{
							labelsW[i].Text = "Vítr: bezvětří";
						}
				
						string trend = "";
						int presureTrend = DataMgr.GetPresureTrend(curInfo);
						if (presureTrend < 0) trend = "[-]";
						else if (presureTrend > 0) trend = "[+]";
						labelsS[i].Text = "Tlak: " + curInfo.presure + " hPa  " + trend;

						string prefix = "imageSub";
						AlphaPictureBox[] picWs = new AlphaPictureBox[4];
						for (int imgNo = 1; imgNo <= 4; imgNo++)
						{
							int pN = i+1;
							string full = prefix + pN + "V" + imgNo;
							picWs[imgNo-1] = GetPictureBoxByName(panelMainSub.Controls, full);
						}
						this.ShowWeatherWarnings(picWs, curInfo);
					}

					this.lastShownInfo = next4[3];
					this.panelMainSub.Refresh();
					this.panelMainSub.ResumeLayout();

					this.activeSubPanel--;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Copies with overwrite, trying up to 10 times one second apart. After the last failure it
		/// returns without raising an error, so callers cannot tell whether the copy happened. At
		/// worst it blocks the caller for about 10 seconds.
		/// </summary>
		public void CopyFileSafe(string srcfile, string dstfile)
		{
			bool done = false;
			int retryCount = 1, maxRetries = 10, waitInterval = 1000;
			while ((done == false) && (retryCount <= maxRetries))
			{
				try
				{
					File.Copy(srcfile, dstfile, true);
					done = true;
				}
				catch (Exception)
				{
					retryCount++;
					done = false;
					System.Threading.Thread.Sleep(waitInterval);
				}
			}
		}

		/// <summary>
		/// Picks a single image; later tests override earlier ones. Wind ≥ 25 beats everything, and
		/// temp850 &gt; temp beats both temperature checks. For example, temp −12 with wind 30
		/// gives "w1.png".
		/// </summary>
		private string GetWarningForExternal(WeatherInfo info)
		{
			String img = "w0.png";
			if (info.temp <= -10) img = "w3.png";
			if (info.temp >= 29) img = "w1.png";
			if (info.temp850 > info.temp) img = "w2.png";
			if (info.windSpeed >= 25) img = "w1.png";

			return img;
		}

		/// <summary>
		/// Each call starts a new thread running DoWriteForecastForExternals and returns
		/// immediately without waiting for it. Both UpdateMainScreen and a successful radar update
		/// call it, so two writers can run at once.
		/// </summary>
		public void WriteForecastForExternals()
		{
			System.Threading.Thread updateThread = new System.Threading.Thread(this.DoWriteForecastForExternals);
			updateThread.Start();
		}
	}
}
