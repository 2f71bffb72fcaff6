/*
 * Publishes the current forecast for use outside the app and drives the main form's panel and page
 * navigation. The two registry writers take the current period and the next three from DataMgr,
 * pick icon files with the cloud-cover and precipitation rules of the icon pickers, and write
 * formatted strings under HKCU keys numbered 1 to 4. The navigation handlers share activePanel,
 * which is 1-based and indexes panels[activePanel-1], and activeSubPanel. Page buttons are routed
 * to forecast subpages, radar frames or the city list. timerRefresh_Tick polls flags every 30
 * seconds and runs the flagged work on the UI thread, and CheckRadData asks the server for the
 * latest radar stamp.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Globalization;
using System.IO;
using System.Net;
using Microsoft.Win32;   //pro registry


namespace Jaltatra
{
	public partial class Page1 : System.Windows.Forms.Form
	{
		//////////////////////
		// EXTERN DATA //
		//////////////////////

		public void DoWriteForecastForExternals()
		{
			// Every failure in here, including a null or short next-periods array, is swallowed by
			// the empty catch, so a partial set of files and keys may remain.
			try
			{
				// Nothing is written until a forecast has been shown on screen.
				if (lastShownInfo != null)
				{
					// Blocks the calling thread for half a second before the forecast is read.
					System.Threading.Thread.Sleep(500);

					WeatherInfo pNow = DataMgr.GetCurrentForecast();
					WeatherInfo[] pNext4 = DataMgr.GetNext4Forecasts(pNow);

					WeatherInfo[] info = new WeatherInfo[4];
					info[0] = pNow;
					info[1] = pNext4[0];
					info[2] = pNext4[1];
					info[3] = pNext4[2];

					if (info != null)
					{
						// Each period gets a subkey Extern\1 to Extern\4, and the Updated,
						// UpdatedRad and City values go on Extern itself.
						string path = "Software\\SelvaTec\\Jaltatra\\Extern\\";

						//tohle je pro SPB Mini Cal
						for (int i = 0; i < 4; i++)
						{
							WeatherInfo wi = info[i];
							string wid = "";
							string s;

							int n = i + 1;

							//kody pocasi pro malou ikonku
							wid = GetWeatherIconFile(wi);
							s = picsDir + wid;
							string ss = externDir + "Icon" + n.ToString() + ".png";
							CopyFileSafe(s, ss);

							//kody pocasi pro velkou ikonku
							wid = wid.Replace('b', 'e');
							s = picsDir + wid;
							ss = externDir + "IconBig" + n.ToString() + ".png";
							CopyFileSafe(s, ss);

							// Only the current period gets a warning icon, saved as WarnIcon1.png.
							if (n == 1)
							{
								wid = GetWarningForExternal(wi);
								s = picsDir + wid;
								ss = externDir + "WarnIcon" + n.ToString() + ".png";
								CopyFileSafe(s, ss);
							}

							//tohle je budouci cas
							CultureInfo ci = CultureInfo.CurrentCulture;
							DateTimeFormatInfo dtfi = ci.DateTimeFormat;
							// ToTitleCase capitalises the culture's abbreviated day name. The
							// result looks like the day abbreviation, two spaces and the whole
							// hour, for example "Mon  14:00".
							string day = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dtfi.AbbreviatedDayNames[(int)wi.time.DayOfWeek]);
							string time = day + "  " + wi.time.Hour.ToString() + ":00";
							RegistryKey rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("Time", time, RegistryValueKind.String);
							rk.Close();

							//tohle je teplota
							int t1 = wi.temp - 1;
							int t2 = wi.temp + 1;
							string wt = t1.ToString() + @"/" + t2.ToString() + " °C";
							rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("Temp", wt, RegistryValueKind.String);
							rk.SetValue("Temp1", wi.temp.ToString() + " °C", RegistryValueKind.String);
							rk.Close();

							//tohle je windChill
							int wChill = CalculateWindChill(wi);
							wt = wChill.ToString() + " °C";
							rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("WTemp", wt, RegistryValueKind.String);
							rk.Close();

							//tohle je srazky
							double p = wi.precip / 100.0;
							wt = p.ToString() + " mm";
							rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("Precip", wt, RegistryValueKind.String);
							rk.Close();

							//tohle je vitr
							if (wi.windSpeed != 0)
							{
								if (cfgDisplayWindInMS == 1)
								{
									wt = wi.windDir + "   " + ConvertWindSpeed(wi.windSpeed).ToString() + " m/s";
								}
								else
								{
									wt = wi.windDir + "   " + wi.windSpeed.ToString() + " km/h";
								}
							}
							else
							{
								wt = "bezvětří";
							}

							rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("Wind", wt, RegistryValueKind.String);
							rk.Close();

							//tohle je tlak
							string pt = "";

							// Only the sign of the trend is used. Negative gives "[-]", positive
							// gives "[+]", and zero gives nothing, so the value is for example
							// "1013 hPa  [+]".
							int tPresure = DataMgr.GetPresureTrend(wi);
							if (tPresure < 0)
							{
								pt = "[-]";
							}
							else if (tPresure > 0)
							{
								pt = "[+]";
							}

							wt = wi.presure.ToString() + " hPa  " + pt;
							rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
							rk.SetValue("Presure", wt, RegistryValueKind.String);
							rk.Close();
						}

						//tohle je syncTime
						CultureInfo ci1 = CultureInfo.CurrentCulture;
						DateTimeFormatInfo dtfi1 = ci1.DateTimeFormat;
						string day1 = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dtfi1.AbbreviatedDayNames[(int)DataMgr.dataLastSync.DayOfWeek]);
						// Format: title-cased day abbreviation, day.month., two spaces, then
						// 24-hour hour:minute of the last data sync.
						string s1 = string.Format("{0} {1}.{2}.  {3:HH}:{4:mm}", day1, DataMgr.dataLastSync.Day, DataMgr.dataLastSync.Month, DataMgr.dataLastSync, DataMgr.dataLastSync);
						RegistryKey rk1 = Registry.CurrentUser.CreateSubKey(path);
						rk1.SetValue("Updated", s1, RegistryValueKind.String);
						rk1.Close();

						//tohle je syncTime pro Radar
						CheckRadImageTimeEx();

						day1 = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dtfi1.AbbreviatedDayNames[(int)lastRadSync.DayOfWeek]);
						s1 = string.Format("{0} {1}.{2}.  {3:HH}:{4:mm}", day1, lastRadSync.Day, lastRadSync.Month, lastRadSync, lastRadSync);
						rk1 = Registry.CurrentUser.CreateSubKey(path);
						rk1.SetValue("UpdatedRad", s1, RegistryValueKind.String);
						rk1.Close();

						//tohle je mesto
						s1 = (string)DataMgr.cities[DataMgr.currentCity];
						rk1 = Registry.CurrentUser.CreateSubKey(path);
						rk1.SetValue("City", s1, RegistryValueKind.String);
						rk1.Close();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes the small icon path, time and temperature range of the current forecast and the
		/// next three under the Today registry key, and returns true only when the forecast was
		/// shown on screen before and has those four periods. Unlike DoWriteForecastForExternals
		/// it does not catch exceptions.
		/// </summary>
		public bool WriteForecastToRegistry()
		{
			bool ret = false;

			if (lastShownInfo != null)
			{
				WeatherInfo pNow = DataMgr.GetCurrentForecast();
				WeatherInfo[] pNext4 = DataMgr.GetNext4Forecasts(pNow);
				// fewer than four periods left: the Today slots keep what they had
				if (pNext4 == null) return ret;

				WeatherInfo[] info = new WeatherInfo[4];
				info[0] = pNow;
				info[1] = pNext4[0];
				info[2] = pNext4[1];
				info[3] = pNext4[2];

				if (info != null)
				{
					string path = "Software\\SelvaTec\\Jaltatra\\Today\\";

					for (int i = 0; i < 4; i++)
					{
						WeatherInfo wi = info[i];

						// Unlike the external writer, this stores the full path of the small icon
						// and copies no file.
						string s = GetSmWeatherIconFile(wi);
						s = picsDir + s;
						int n = i + 1;
						RegistryKey rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
						rk.SetValue("Pic", s, RegistryValueKind.String);
						rk.Close();

						//tohle je budouci cas
						CultureInfo ci = CultureInfo.CurrentCulture;
						DateTimeFormatInfo dtfi = ci.DateTimeFormat;
						string day = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dtfi.AbbreviatedDayNames[(int)wi.time.DayOfWeek]);
						string time = day + "  " + wi.time.Hour.ToString() + ":00";
						rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
						rk.SetValue("Time", time, RegistryValueKind.String);
						rk.Close();

						//tohle je teplota
						int t1 = wi.temp - 1;
						int t2 = wi.temp + 1;
						string wt = t1.ToString() + @"/" + t2.ToString() + " °C";
						rk = Registry.CurrentUser.CreateSubKey(path + n.ToString());
						rk.SetValue("Temp", wt, RegistryValueKind.String);
						rk.Close();

						//tohle je syncTime
						rk = Registry.CurrentUser.CreateSubKey(path);
						rk.SetValue("Updated", 1, RegistryValueKind.DWord);
						rk.Close();
					}

					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// Picks the big-icon file name. With no precipitation the name follows cloud cover only:
		/// up to 12 gives b1, 13 to 25 gives b2, 26 to 50 gives b3, 51 to 87 gives b4, and 88 or
		/// more gives b5. A null info returns an empty string.
		/// </summary>
		private string GetWeatherIconFile(WeatherInfo info)
		{
			string s = "";

			if (info != null)
			{
				if (info.precip == 0)
				{
					int cc = info.cloudsCover;
					//jasno
					if (cc <= 12)
					{
						s = "b1.png";
					}
					else if (cc > 12 && cc <= 25)
					{
						s = "b2.png";
					}
					else if (cc > 25 && cc <= 50)
					{
						s = "b3.png";
					}
					else if (cc > 50 && cc < 88)
					{
						s = "b4.png";
					}
					else if (cc >= 88)
					{
						s = "b5.png";
					}
				}
				else
				{
					// With precipitation, cover up to 50 maps to the b3 drop or snow icon, and 51
					// to 87 maps to b4. Only overcast skies (88 or more) also grade by amount.
					int cc = info.cloudsCover;
					if (cc <= 50)
					{
						if (PrecipAsSnow(info))
						{
							s = "b3s1.png";
						}
						else
						{
							s = "b3d1.png";
						}
					}
					else if (cc > 50 && cc < 88)
					{
						if (PrecipAsSnow(info))
						{
							s = "b4s1.png";
						}
						else
						{
							s = "b4d1.png";
						}
					}
					else if (cc >= 88)
					{
						//preci zataze (tohle je spolecne pro snih i ostatni)
						double p = info.precip / 100.0;
						if (PrecipAsSnow(info))
						{
							if (p <= 2.0)
							{
								s = "b5s1.png";
							}
							else
							{
								s = "b5s2.png";
							}
						}
						else if (p <= 2.0)
						{
							s = "b5d1.png";
						}
						else if (p > 2.0 && p <= 10.0)
						{
							s = "b5d2.png";
						}
						else if (p > 10.0)
						{
							s = "b5d3.png";
						}
					}
				}
			}

			return s;
		}

		/// <summary>
		/// Treats precipitation as snow only when the ground temperature is at most 2 and temp850
		/// is at most 0. For example, temp 1 with temp850 -2 counts as snow, but temp 1 with
		/// temp850 1 counts as rain.
		/// </summary>
		private bool PrecipAsSnow(WeatherInfo info)
		{
			bool ret = false;

			if ((info.temp <= 2) && (info.temp850 <= 0)) //platí jen pro napadaný sníh 
			{
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Same thresholds and branches as GetWeatherIconFile, but it returns the "s" small-icon
		/// names used for the Today registry entries.
		/// </summary>
		private string GetSmWeatherIconFile(WeatherInfo info)
		{
			string s = "";

			if (info != null)
			{
				if (info.precip == 0)
				{
					int cc = info.cloudsCover;
					//jasno
					if (cc <= 12)
					{
						s = "s1.png";
					}
					else if (cc > 12 && cc <= 25)
					{
						s = "s2.png";
					}
					else if (cc > 25 && cc <= 50)
					{
						s = "s3.png";
					}
					else if (cc > 50 && cc < 88)
					{
						s = "s4.png";
					}
					else if (cc >= 88)
					{
						s = "s5.png";
					}
				}
				else
				{
					int cc = info.cloudsCover;
					if (cc <= 50)
					{
						if (PrecipAsSnow(info))
						{
							s = "s3s1.png";
						}
						else
						{
							s = "s3d1.png";
						}
					}
					else if (cc > 50 && cc < 88)
					{
						if (PrecipAsSnow(info))
						{
							s = "s4s1.png";
						}
						else
						{
							s = "s4d1.png";
						}
					}
					else if (cc >= 88)
					{
						//preci zataze (tohle je spolecne pro snih i ostatni)
						double p = info.precip / 100.0;
						if (PrecipAsSnow(info))
						{
							if (p <= 2.0)
							{
								s = "s5s1.png";
							}
							else
							{
								s = "s5s2.png";
							}
						}
						else if (p <= 2.0)
						{
							s = "s5d1.png";
						}
						else if (p > 2.0 && p <= 10.0)
						{
							s = "s5d2.png";
						}
						else if (p > 10.0)
						{
							s = "s5d3.png";
						}
					}
				}
			}

			return s;
		}
        
		//////////////////
		// USER NOTIFY //
		//////////////////

		private void NotifyUser(string text, bool error)
		{
			// Resets any wait cursor first so the message box is not shown under a busy cursor.
			Cursor.Current = Cursors.Default;
			MessageBox.Show(text, "Jaltatra", MessageBoxButtons.OK, error == true ? MessageBoxIcon.Error : MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
		}

		//////////////////
		//    MENU      //
		//////////////////

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			// Both confirmations default to No (Button2), so pressing Enter does not quit.
			if (MessageBox.Show ("Tato volba zcela ukončí aplikaci Jaltatra. Veškeré automatické a naplánované aktualizace dat nebudou dále probíhat.\n\n" +
								"Chcete opravdu aplikaci ukončit?", "Jaltatra", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// The settings form is created only to query state. Calling its Load handler
				// directly fills todayActive without showing the form.
				SystemSettingsForm form = new SystemSettingsForm (this);
				form.SystemSettingsForm_Load (null, null);
				if (form.todayActive)
				{
					if (MessageBox.Show ("Jaltatra je aktivní i jako položka obrazovky Dnes (Today). Ukončením aplikace Jaltatra dojde rovněž k její automatické deaktivaci.\n\n" +
						"Chcete opravdu aplikaci ukončit?", "Jaltatra na Dnes", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						// Deactivates the Today item before closing, and only after the second
						// confirmation. Answering No there keeps the app running.
						form.DeactivateToday ();
						Close();
					}
				}
				else
				{
					Close();
				}
			}
		}

		private void menuItemMinimize_Click(object sender, System.EventArgs e)
		{
			// Minimises rather than closes, so the app and its background updates keep running.
			Page1.ShowWindow(this.Handle, SW_MINIMIZED);
		}

		private void Page1_Activated(object sender, System.EventArgs e)
		{
			// invisibleForm skips hiding the taskbar, freeing cached images and pumping messages,
			// but the form is still maximised.
			if (!invisibleForm)
			{
				HideTaskbar();
				AlphaImageContainer.ReclaimMemory();
			}

			WindowState = FormWindowState.Maximized;
			// Value 3 asks the Win32 ShowWindow call to maximise, matching the WindowState set
			// just above.
			Page1.ShowWindow(this.Handle, 3);
			if (!invisibleForm)
			{
				Application.DoEvents();
			}
		}

		private void CheckVersionValidity()
		{
			DateTime dTest = new DateTime(2009, 2, 28);
			DateTime dNow = DateTime.Now;
			// Compares only the day of the month, so the check runs at most once per distinct day
			// number. lastValidCheck is updated only when the build has expired.
			if (lastValidCheck.Day != dNow.Day)
			{
				// After the fixed expiry the user gets a warning and the About dialog every time
				// the check fires.
				if (dNow > dTest)
				{
					lastValidCheck = dNow;
					string s;

					s = "Platnost této verze vypršela dne " + dTest.Day.ToString() + "." + dTest.Month.ToString() + "." + dTest.Year.ToString() + ".\n";
					MessageBox.Show(s + "Stáhněte si a nainstalujte novou verzi Jaltatrau.", "Jaltatra", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

					AboutDialog dlg = new AboutDialog();
					dlg.ShowDialog();
				}
			}
		}
        
		private void imageClose_Click(object sender, System.EventArgs e)
		{
			Page1.ShowWindow(this.Handle, SW_MINIMIZED);
		}

		private void buttonPrev_Click(object sender, System.EventArgs e)
		{
			// activePanel is 1-based, so decrementing from 1 reaches 0. That case is clamped back
			// to 1 and nothing is redrawn.
			this.activePanel--;
			
			if (this.activePanel <= 0)
			{
				this.activePanel = 1;
			}
			else
			{
				int i;
				
				// All panels are hidden and messages pumped before the target is shown, so two
				// panels are never visible together.
				for(i = 0; i < numPanels; i++)
					panels[i].Visible = false;
				Application.DoEvents();
				panels[this.activePanel-1].Visible = true;
			}

			buttonNext.Enabled = true;
			OnPanelChanged();
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			this.activePanel++;

			// Going past the last panel undoes the increment and leaves the display as it is.
			if (activePanel > numPanels)
			{
				this.activePanel--;
			}
			else
			{
				int i;

				for (i = 0; i < numPanels; i++)
					panels[i].Visible = false;
				Application.DoEvents();
				panels[this.activePanel-1].Visible = true;
			}

			buttonPrev.Enabled = true;
			// Next is disabled on the last panel. Prev is disabled on panel 1 by OnPanelChanged.
			if (activePanel == numPanels)
				buttonNext.Enabled = false;

			OnPanelChanged();
		}

		/// <summary>
		/// Sets controls for the active panel. Panel 1 is the forecast with its subpages, panel 2
		/// is the radar image viewer, and panel 3 is the city list, which alone enables the list
		/// view and city combo. Every call ends with the expiry check.
		/// </summary>
		private void OnPanelChanged()
		{
			Focus();
			if (this.activePanel == 1)
			{
				listView.Enabled = false;
				comboBoxCity.Enabled = false;
				buttonPrev.Enabled = false;
				labelCity.Text = mainHeaderText;

				if(this.activeSubPanel == 0)
					labelTopLine.Visible = true;

				// The page buttons on panel 1 are enabled only when a main header has been filled
				// in, meaning forecast data is present.
				if (labelMainHdr.Text.Length > 0)
				{
					buttonPageNext.Enabled = true;
					buttonPagePrev.Enabled = true;
				}
			}
			else
			{
				labelCity.Text = "";
			}

			if (this.activePanel == 2)
			{
				listView.Enabled = false;
				comboBoxCity.Enabled = false;
				labelTopLine.Visible = true;

				labelCity.Text = "";

				InitImagePanel();
			}

			if (this.activePanel == 3)
			{
				listView.Enabled = true;
				comboBoxCity.Enabled = true;
				labelTopLine.Visible = true;
				buttonPageNext.Enabled = false;
				buttonPagePrev.Enabled = false;

				labelCity.Text = "";
			}

			CheckVersionValidity();
		}

		private void buttonPageNext_Click(object sender, System.EventArgs e)
		{
			OnPageChanged(true);
			CheckVersionValidity();
		}

		private void buttonPagePrev_Click(object sender, System.EventArgs e)
		{
			OnPageChanged(false);
		}

		/// <summary>
		/// A double click on the back page button jumps straight from any subpage to the main
		/// forecast and redraws it.
		/// </summary>
		private void buttonPagePrev_DoubleClickEx(object sender, System.EventArgs e)
		{
			if (this.activePanel == 1)
			{
				CloseSubPages(false);
				UpdateMainScreen(false);
			}
		}

		/// <summary>
		/// The page buttons move between forecast subpages on panel 1 and between radar frames on
		/// panel 2. On panel 3 they only clear the city label.
		/// </summary>
		private void OnPageChanged(bool forward)
		{
			if (this.activePanel == 1)
			{
				if (forward == true)
				{
					if (this.activeSubPanel == 0)
					{
						panelMain.Visible = false;

						// Swapping panels[0] makes the subpage the panel that Prev/Next navigation
						// shows for panel 1. ShowNextForecast then advances the subpage.
						panels[0] = panelMainSub;
						Application.DoEvents();

						panelMainSub.Visible = true;
					}

					buttonPagePrev.Enabled = true;
					ShowNextForecast();
				}
				else
				{
					// Going back from the first subpage restores the main panel in panels[0] and
					// resets activeSubPanel to 0. From deeper subpages it only steps back one
					// forecast.
					if (this.activeSubPanel == 1)
					{
						panelMainSub.Visible = false;

						panels[0] = panelMain;
						Application.DoEvents();

						panelMain.Visible = true;
						labelTopLine.Visible = true;

						this.activeSubPanel = 0;

						UpdateMainScreen(false);
					}
					else
						if (this.activeSubPanel > 1)
					{
						buttonPagePrev.Enabled = true;
						ShowPrevForecast();
					}
				}
			}

			if (this.activePanel == 2)
			{
				// Forward moves to a lower-numbered radar file and back moves to a higher one. See
				// ImageNextClick and ImagePrevClick.
				if (forward == true)
					ImageNextClick();
				else
					ImagePrevClick();
			}
			if (this.activePanel == 3)
			{
				labelCity.Text = "";
			}
		}

		/// <summary>
		/// Leaves any forecast subpage for the main panel. With doSwitch it also makes panel 1 the
		/// only visible panel and resets the Prev/Next buttons.
		/// </summary>
		private void CloseSubPages(bool doSwitch)
		{
			if (this.activeSubPanel > 0)
			{
				panelMainSub.Visible = false;

				panels[0] = panelMain;
				panelMain.Visible = true;
				labelTopLine.Visible = true;

				this.activeSubPanel = 0;

				buttonPageNext.Enabled = true;
				buttonPagePrev.Enabled = false;
			}

			if (doSwitch)
			{
				this.activePanel = 1;
				int i;

				for (i = 0; i < numPanels; i++)
					panels[i].Visible = i + 1 == this.activePanel;

				buttonNext.Enabled = true;
				buttonPrev.Enabled = false;
				labelCity.Text = mainHeaderText;
			}
		}

		private void Page1_Closed(object sender, System.EventArgs e)
		{
			// The flag is set before the native events are signalled, so code woken by those
			// events already sees it true. A zero handle means the event was never created and is
			// skipped.
			stopThreads = true;
		
			if (hRefreshEvent != (IntPtr)0)
				SetEvent(hRefreshEvent);
			if (hASUpdateEvent != (IntPtr)0)
				SetEvent(hASUpdateEvent);
			if (hAutoMainUpdateEvent != (IntPtr)0)
				SetEvent(hAutoMainUpdateEvent);

			// Restores the taskbar that Page1_Activated hides.
			ShowTaskbar();
		}

		/// <summary>
		/// Runs on the UI thread the work requested through doRefresh, doMainUpdate and
		/// doRadUpdate. Each flag is cleared before its work runs, so a request made during that
		/// work is picked up on a later tick.
		/// </summary>
		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			bool doAnything = false;
			if (doRefresh)
			{
				doRefresh = false;
				CloseSubPages(true);
				UpdateMainScreen(false);
				UpdateMainSyncTime(false);
				doAnything = true;
			}

			if (doMainUpdate)
			{
				doMainUpdate = false;
				DoAutomaticMainUpdate();
				doAnything = true;
			}

			if (doRadUpdate)
			{
				doRadUpdate = false;
				PrepareRadRefresh(1);
				DoAutomaticRadUpdate();
				InitImagePanel();
				doAnything = true;
			}

			// After any work the cached radaract.gif image is dropped and image memory is
			// reclaimed.
			if (doAnything)
			{
				AlphaImageContainer.RemoveItem(picsDir + "radaract.gif");
				AlphaImageContainer.ReclaimMemory();
			}

			// Re-arms the timer for 30 seconds, whether or not anything ran.
			timerRefresh.Interval = 30000;
			timerRefresh.Enabled = true;
		}

		//////////////////////
		// ANIMOVANY RADAR //
		/////////////////////

		private void imageRadar_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Frame 0 is the first frame shown. When 0.gif is missing the bundled radar.gif
		/// placeholder is shown. Next is disabled because 0 is the lowest index, and Prev is
		/// enabled only if 1.gif exists.
		/// </summary>
		private void InitImagePanel()
		{
			actualImage = 0;

			string file = radarFile + "0.gif";
			if (File.Exists(file))
			{
				imageRadar.Image = AlphaImageContainer.CreateFromFile (radarFile + "0.gif");
			}
			else
			{
				imageRadar.Image = AlphaImageContainer.CreateFromFile (picsDir + "radar.gif");
			}
			buttonPageNext.Enabled = false;

			file = radarFile + "1.gif";
			if (File.Exists(file))
				buttonPagePrev.Enabled = true;
			else
				buttonPagePrev.Enabled = false;
			panelRadar.Refresh();
			
			UpdateSyncButtons();
		}

		/// <summary>
		/// Loads actualImage+1 without checking that it exists, relying on Prev having been enabled
		/// only when that file was seen. Example: at frame 2 it shows 3.gif, enables Prev only if
		/// 4.gif exists, and sets actualImage to 3.
		/// </summary>
		private void ImagePrevClick()
		{
			int i1 = actualImage + 1;
			int i2 = i1 + 1;

			string s = radarFile + i1.ToString() + ".gif";
			imageRadar.Image = AlphaImageContainer.CreateFromFile (s);
			panelRadar.Refresh ();
			s = radarFile + i2.ToString() + ".gif";
			if (File.Exists(s))
				buttonPagePrev.Enabled = true;
			else
				buttonPagePrev.Enabled = false;
			buttonPageNext.Enabled = true;

			actualImage++;
		}

		/// <summary>
		/// Example: at frame 1 it shows 0.gif and checks for -1.gif. That file does not exist, so
		/// Next is disabled at frame 0.
		/// </summary>
		private void ImageNextClick()
		{
			int i1 = actualImage - 1;
			int i2 = i1 - 1;
			string s;
			s = radarFile + i1.ToString() + ".gif";
			imageRadar.Image = AlphaImageContainer.CreateFromFile (s);
			panelRadar.Refresh ();
			s = radarFile + i2.ToString() + ".gif";
			if (File.Exists(s))
				buttonPageNext.Enabled = true;
			else
				buttonPageNext.Enabled = false;
			buttonPagePrev.Enabled = true;

			actualImage--;
		}

		//////////////////////////
		// RAD AKTUALIZACE DAT //
		//////////////////////////

		private void UpdateTimestampFile()
		{
			// The file is rewritten from scratch as two ASCII lines: the current time in ticks,
			// then actRadStamp.
			File.Delete(radarFileTimestamp);
			FileStream fs = new FileStream(radarFileTimestamp, FileMode.Create);
			fs.Position = 0;
			StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.ASCII);
			string s = DateTime.Now.Ticks.ToString();
			sw.WriteLine (s);
			sw.WriteLine (actRadStamp);
			sw.Close();
			fs.Close();
		}

		/// <summary>
		/// Only the second line (the radar stamp) is read back, and the tick line is skipped. A
		/// missing file yields "0".
		/// </summary>
		private void ReadTimestampFile()
		{
			if (File.Exists(radarFileTimestamp))
			{
				FileStream fs = new FileStream(radarFileTimestamp, FileMode.Open);
				fs.Position = 0;
				StreamReader sr = new StreamReader(fs, System.Text.Encoding.ASCII);
				sr.ReadLine();
				actRadStamp = sr.ReadLine();
				sr.Close();
				fs.Close();
			}
			else
			{
				actRadStamp = "0";
			}
		}

		/// <summary>
		/// Asks the server for the latest radar stamp and returns it trimmed in stamp, returning
		/// true on success. stamp stays "0" on any failure. silent suppresses the wait cursor and
		/// all error messages.
		/// </summary>
		private bool CheckRadData(ref string stamp, bool silent)
		{
			bool ret = false;
			stamp = "0";

			// CreateRequest
			string postString = urlBase + "radar.php?req=checknew";
						
			HttpWebRequest httpRequest = null;
			HttpWebResponse httpResponse = null;
			StreamReader sr = null;

			try
			{
				if (!silent)
				{
					Cursor.Current = Cursors.WaitCursor;
				}

				httpRequest = (HttpWebRequest)WebRequest.Create(postString);
				httpRequest.Timeout = (60000);
				httpRequest.Method = "GET"; 

				// Getting Response
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
				System.IO.Stream responseStream = httpResponse.GetResponseStream();
				sr = new System.IO.StreamReader(responseStream);
				// Only the first line of the response is used. An empty response gives null, so
				// Trim throws and the general catch returns false.
				string retString = sr.ReadLine();
				sr.Close();
				// Each object is nulled right after closing, so the cleanup after the try only
				// touches objects left open by an exception.
				sr = null;
				httpResponse.Close();
				httpResponse = null;
				httpRequest.Abort();
				httpRequest = null;
                
				if (!silent)
				{
					Cursor.Current = Cursors.Default;
				}

				stamp = retString.Trim();
				ret = true;

				// The counter request runs only after a successful check, and it also triggers the
				// expiry check.
				AccessCounter();
			}
			catch(WebException wex) 
			{
				if (!silent)
				{
					string s = "";
					s += "\nStatus: " + wex.Status;
					if (wex.Response != null)
					{
						s += " (" + ((HttpWebResponse)wex.Response).StatusDescription + ").";
					}

					Cursor.Current = Cursors.Default;
					NotifyUser("Aktualizace dat se nezdařila. Nepodařilo se navázat spojení se serverem. " + s + "\n\n" + 
								"Zkontrolujte připojení k Internetu a/nebo opakujte akci později.", true);
				}
				// Closes the error response so its connection is released even when nothing is
				// shown.
				if (wex.Response != null) wex.Response.Close();
			}
			catch(Exception ex)
			{
				if (!silent)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Chyba při aktualizaci dat.\n" + ex.Message);
				}
			}

			if (sr != null)
			{
				sr.Close();
			}
			if (httpResponse != null)
			{
				httpResponse.Close();
			}
			if (httpRequest != null)
			{
				httpRequest.Abort();
			}

			if (!silent)
			{
				Cursor.Current = Cursors.Default;
			}

			return ret;
		}

		private void AccessCounter()
		{
			// The Referer sent to the counter is built from the platform name, OEM info and user
			// name, joined by hyphens.
			string referer = OpenNETCF.EnvironmentEx.PlatformName + @"-" + OpenNETCF.EnvironmentEx.OemInfo + @"-" + OpenNETCF.EnvironmentEx.UserName;
			string reqString = "http://toplist.cz/dot.asp?id=TOPLIST_COUNTER_ID";

			HttpWebRequest httpRequest = null;
			HttpWebResponse httpResponse = null;
			StreamReader sr = null;
			
			// The response body is never read and every error is ignored, so a failed or slow
			// counter request (20-second timeout) does not affect the caller's result.
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				httpRequest = (HttpWebRequest)WebRequest.Create(reqString);
				httpRequest.Timeout = (20000);
				httpRequest.Method = "GET";
				httpRequest.Referer = referer;

				// Getting Response
				httpResponse = (HttpWebResponse)httpRequest.GetResponse();
				System.IO.Stream responseStream = httpResponse.GetResponseStream();
				sr = new System.IO.StreamReader(responseStream);
				sr.Close();
				sr = null;
				httpResponse.Close();
				httpResponse = null;
				httpRequest.Abort();
				httpRequest = null;

				Cursor.Current = Cursors.Default;
			}
			catch(Exception)
			{
			}

			if (sr != null)
			{
				sr.Close();
			}
			if (httpResponse != null)
			{
				httpResponse.Close();
			}
			if (httpRequest != null)
			{
				httpRequest.Abort();
			}

			Cursor.Current = Cursors.Default;

			CheckVersionValidity();
		}
	}
}
