/*
 * Builds and runs the main weather form: it loads settings, skin images and the cached forecast
 * for the current city, fills the city list, and can download a fresh forecast over HTTP into that
 * cache. DoOnLoad sets up the UI and then starts three background threads. Each thread registers a
 * Windows Mobile user notification tied to a named event and blocks until that event fires. The
 * threads never touch the forecast data. They only set the doRefresh, doMainUpdate and doRadUpdate
 * flags and shorten timerRefresh's interval, so the UI-thread timer acts on them soon after. The
 * stopThreads and stopSyncThread flags end the thread loops, and RestartMainSyncThread replaces
 * the scheduled-sync thread when its timing must change.
 */
using System;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using System.Net;
using System.IO;

using System.Text;
using System.Media;
using System.Resources;
using System.Reflection;
using System.Threading;
using Notify = OpenNETCF.Win32.Notify;

namespace Jaltatra 
{
	public partial class Page1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Creates the data, phone-state and skin helpers before any controls exist. If
		/// skin.Initialize succeeds, the skinned layout is built; otherwise the default layout is
		/// used. The list and city box stay disabled and the form hidden until loading is finished.
		/// </summary>
		public Page1()
		{
			DataMgr = new DataManager();
			phoneState = new PhoneState();
			skin = new SkinManager();
			if (skin.Initialize())
				InitializeComponentAsSkin();
			else
				InitializeComponent();

			listView.Enabled = false;
			comboBoxCity.Enabled = false;
			this.Visible = false;

			Application.DoEvents();
		}

		/// <summary>
		/// cacheFile is a prefix, not a full name: a city code is appended to it to get that city's
		/// cache file. These paths stay empty until AssignPaths runs.
		/// </summary>
		private string cacheFile = "", externDir = "", radarFile = "", radarFileTimestamp = "";
		private string imageDir = "", picsDir = "";
		private string urlBase = "";
		private int activePanel = 1, numPanels = 3;
		private string mainHeaderText = "";
		private int maxImages = 8;
		private string actRadStamp = "0";

		/// <summary>
		/// nextMainSync is set from the cached run time in UpdateMainSyncTime. The manual refresh
		/// uses it to warn that newer data is not yet expected.
		/// </summary>
		private DateTime nextMainSync = DateTime.Now;
		private DateTime nextRadSync = DateTime.Now;
		private DateTime lastRadSync = DateTime.Now;
		private DateTime lastValidCheck = DateTime.MinValue;

		/// <summary>
		/// Every path is built under the folder of the executing assembly's first module. picsDir
		/// and externDir end with a backslash, so file names can be appended to them directly.
		/// </summary>
		private void AssignPaths()
		{
			Module[] moduleList = System.Reflection.Assembly.GetExecutingAssembly().GetModules();
			string assemblyDir = System.IO.Path.GetDirectoryName(moduleList[0].FullyQualifiedName);

			cacheFile = assemblyDir + "\\Data\\jaltatra.";
			radarFile = assemblyDir + "\\Img\\radar";
			radarFileTimestamp = assemblyDir + "\\Img\\radar.tm";
			imageDir = assemblyDir + "\\Img";
			picsDir = assemblyDir + "\\Skin\\";
			externDir = assemblyDir + "\\Data\\";
			urlBase = "http://forecast.example/weather/";
		}

		/// <summary>
		/// A first argument that ends in "startup" (after trimming and lowercasing) keeps the form
		/// hidden. timerHide then runs DoOnLoad one second later and minimises the window. Any
		/// other start loads at once.
		/// </summary>
		private void Page1_Load(object sender, System.EventArgs e)
		{
			invisibleForm = false;
			if (commandLineArgs.Length > 0)
			{
				string cmd = commandLineArgs[0];
				cmd = cmd.Trim().ToLower();
				if (cmd.EndsWith("startup"))
				{
					invisibleForm = true;		// na dobu nacitani okno schovat
				}
			}
			if (invisibleForm)
			{
				Visible = false;
				timerHide.Interval = 1000;
				timerHide.Enabled = true;
			}
			else
				DoOnLoad();
		}

		/// <summary>
		/// The order matters here. Paths must be assigned before settings, skin images or the cache
		/// file are read. DataMgr must be initialised before LoadFromCache and FillCities read it.
		/// Old notifications are cleared before the threads register new ones.
		/// </summary>
		private void DoOnLoad()
		{
			Cursor.Current = Cursors.WaitCursor;

			this.SuspendLayout();



			Visible = false;
			AssignPaths();
			ReadSyncSettings();
			ReadDisplaySettings();
			buttonPrev.Enabled = false;
			activePanel = 1;
			panelMain.Visible = false;
			panelCity.Visible = false;
			panelRadar.Visible = false;
			panelMainSub.Visible = false;
			// Button images come from picsDir, so AssignPaths must already have run.
			buttonPageNext.Image = AlphaImageContainer.CreateFromFile(picsDir + "plus.png");
			buttonPagePrev.Image = AlphaImageContainer.CreateFromFile(picsDir + "minus.png");
			buttonNext.Image = AlphaImageContainer.CreateFromFile(picsDir + "next.png");
			buttonPrev.Image = AlphaImageContainer.CreateFromFile(picsDir + "prev.png");
			buttonOptions.Image = AlphaImageContainer.CreateFromFile(picsDir + "menu.png");
			buttonImageSync.Image = AlphaImageContainer.CreateFromFile(picsDir + "refresh.png");
			buttonImageSettings.Image = AlphaImageContainer.CreateFromFile(picsDir + "settings.png");
			buttonMainSync.Image = AlphaImageContainer.CreateFromFile(picsDir + "refresh.png");
			buttonCitySettings.Image = AlphaImageContainer.CreateFromFile(picsDir + "settings.png");

			panels = new Panel[numPanels];
			panels[0] = panelMain;
			panels[1] = panelRadar;
			panels[2] = panelCity;

			// A column width of -2 asks the list view to fit each column to its header and its
			// contents.
			Date.Width = -2;
			Temp.Width = -2;
			Wind.Width = -2;
			Precip.Width = -2;
			Press.Width = -2;
			Clouds.Width = -2;

			InitDataManager();
			Cursor.Current = Cursors.Default;
			LoadFromCache(false);
			Cursor.Current = Cursors.WaitCursor;
			FillCities();
			UpdateMainScreen(false);

			CleanUpNotifications();

			// The image folder and the Data folder are created if they are missing, so later
			// downloads and cache writes have a place to go.
			if (!Directory.Exists(imageDir))
				Directory.CreateDirectory(imageDir);
			Module[] moduleList = System.Reflection.Assembly.GetExecutingAssembly().GetModules();
			string assemblyDir = System.IO.Path.GetDirectoryName(moduleList[0].FullyQualifiedName);
			string dataDir = assemblyDir + "\\Data";
			if (!Directory.Exists(dataDir))
				Directory.CreateDirectory(dataDir);

			imageClose.Image = AlphaImageContainer.CreateFromFile(picsDir + "Logo.gif");
			// Only the scheduled-sync thread is kept in a field. RestartMainSyncThread needs it to
			// wait for that thread to end. The other two threads run until stopThreads is set.
			System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(RefreshProc));
			th.Start();
			System.Threading.Thread th3 = new System.Threading.Thread(new System.Threading.ThreadStart(ASUpdateProc));
			th3.Start();
			syncThread = new System.Threading.Thread(new System.Threading.ThreadStart(AutoMainUpdateProc));
			syncThread.Start();
			// Every 30 seconds by default. The worker threads cut this to one second when they
			// request an update.
			timerRefresh.Interval = 30000;
			timerRefresh.Enabled = true;

			this.ResumeLayout();


			timerHide.Interval = 1000;
			// timerHide is disabled again so a pending startup tick cannot run DoOnLoad a second
			// time.
			timerHide.Enabled = false;
			
			Application.DoEvents();
			Visible = true;
			panelMain.Visible = true;
			// bLoaded lets comboBoxCity_SelectedIndexChanged respond only after loading. Until
			// then, changes made by FillCities are ignored.
			bLoaded = true;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// The timer is disabled first so the tick fires only once. DoOnLoad makes the form
		/// visible, so it is minimised right afterwards.
		/// </summary>
		private void timerHide_Tick(object sender, System.EventArgs e)
		{	
			timerHide.Enabled = false;
			DoOnLoad();
			ShowWindow(Handle, SW_MINIMIZED);
			invisibleForm = false;
			Application.DoEvents();
		}

		/// <summary>
		/// Returns the index of the second byte of the first pair of zero bytes at or after start.
		/// This marks the end of a UTF-16 string. Example: bytes 41 00 00 00 at start 68 give 70,
		/// so decoding 68..69 yields one character. If no pair is found it returns the last index.
		/// </summary>
		private int TerminationIndex(byte[] buf, int start)
		{
			for (int i=start; i < buf.Length; i++)
			{
				if (buf[i]==0 && buf[i+1]==0) return i+1;
			}
			return buf.Length-1;
		}

		/// <summary>
		/// Each Windows CE call is made twice: first with an empty buffer to learn the count or
		/// size, then with a buffer of that size. Any notification whose application string, read
		/// from byte 68 on, starts with the Jaltatra named-event path is cleared. This lets the
		/// threads start with a clean set.
		/// </summary>
		private void CleanUpNotifications()
		{
			int nHandles;
			CeGetUserNotificationHandles(null, 0, out nHandles);
			IntPtr[] handles=new IntPtr[nHandles];
			CeGetUserNotificationHandles(handles, nHandles, out nHandles);

			foreach(IntPtr handle in handles)
			{			
				int size;
				CeGetUserNotification(handle, 0, out size, null);
				byte[] blob=new byte[size];
				if (CeGetUserNotification(handle, size, out size, blob))
				{
					if (blob!=null && blob.Length>=68)
					{
						int end = TerminationIndex(blob, 68);
						string szApplication = System.Text.Encoding.Unicode.GetString(blob, 68, end-68);
						// Strings of 20 characters or fewer cannot hold the prefix, so they are
						// skipped before the prefix test.
						if (szApplication!=null && szApplication.Length>20)
						{
							string checkApp = "\\\\.\\Notifications\\NamedEvents\\Jaltatra";
							if (szApplication.StartsWith(checkApp))
							{
								Notify.Notify.ClearUserNotification((int) handle);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Wakes the app 30 minutes after the current forecast's time, truncated to the minute. For
		/// example, a forecast time of 14:07:42 schedules 14:37. Without a forecast it wakes five
		/// minutes from now. Each pass creates a new auto-reset named event and one time
		/// notification. After the event fires, both are released, and the next pass schedules
		/// again.
		/// </summary>
		public void RefreshProc()
		{
			stopThreads = false;
			doRefresh = false;
			doMainUpdate = false;
			doRadUpdate = false;

			while (stopThreads == false)
			{


				string appName = @"\\.\Notifications\NamedEvents\JaltatraRefresh\0";

				OpenNETCF.Win32.Notify.UserNotificationTrigger userNoticication = new OpenNETCF.Win32.Notify.UserNotificationTrigger();
				userNoticication.Type = OpenNETCF.Win32.Notify.NotificationType.Time;
				userNoticication.Application = appName;

				WeatherInfo info = DataMgr.GetCurrentForecast();
				DateTime t;
				if (info != null) 
				{
					t = new DateTime(info.time.Year, info.time.Month, info.time.Day, info.time.Hour, info.time.Minute, 0).AddMinutes(30);
					userNoticication.StartTime = t;
					userNoticication.EndTime = t;
				}
				else
				{
					userNoticication.StartTime = System.DateTime.Now.AddMinutes(5);
					userNoticication.EndTime = System.DateTime.Now.AddMinutes(5);
				}

				hRefreshEvent = CreateEvent(0, false, false, "JaltatraRefresh");
				hRefreshNotification = Notify.Notify.SetUserNotification(userNoticication, null);
				// The wait has no timeout. The thread only moves on when the notification, or
				// SetEvent, signals the named event.
				if (WaitForSingleObject(hRefreshEvent, -1)
 == WAIT_OBJECT_0)
				{
 
					// Sleep is held off for half a second so the device finishes waking before the
					// handles are released.
					phoneState.UnattendedMode(true);
					phoneState.DisableDeviceSleep();
					Thread.Sleep(500);
					phoneState.EnableDeviceSleep();
 
					Notify.Notify.ClearUserNotification(hRefreshNotification);
					hRefreshNotification = 0;
					CloseHandle(hRefreshEvent);
					hRefreshEvent = (IntPtr) 0;

					if (stopThreads == false)
					{
						string s = phoneState.DeviceState().ToLower();
						// The screen is turned off only when the device reports a state other than
						// on, backlight-off or screen-off. This covers a device woken only by the
						// notification.
						if (s != "on" && s != "backlightoff" && s != "screenoff")
						{
							phoneState.ScreenOff();
							Thread.Sleep(500);
						}
						doRefresh = true;
					}					
				}
			}

			if (hRefreshNotification != 0)
			{
				Notify.Notify.ClearUserNotification(hRefreshNotification);
				hRefreshNotification = 0;
			}
			if (hRefreshEvent != (IntPtr) 0)
			{
				CloseHandle(hRefreshEvent);
				hRefreshEvent = (IntPtr) 0;
			}
		}

		/// <summary>
		/// Waits for a network-connect event notification, valid for one year, then keeps the
		/// device awake for up to 30 seconds. The wait is checked each second so stopThreads can
		/// cut it short. If a desktop link is present, it waits 15 more seconds. It then requires
		/// the device to still be cradled and the desktop link to still be present. Only then does
		/// it request a main and/or radar update, according to the two desktop-sync settings.
		/// </summary>
		public void ASUpdateProc()
		{
			stopThreads = false;
			doRefresh = false;
			doMainUpdate = false;
			doRadUpdate = false;

			while (stopThreads == false)
			{


				string appName = @"\\.\Notifications\NamedEvents\JaltatraASUpdate\0";

				OpenNETCF.Win32.Notify.UserNotificationTrigger userNoticication = new OpenNETCF.Win32.Notify.UserNotificationTrigger();
				userNoticication.Type = OpenNETCF.Win32.Notify.NotificationType.Event;
				userNoticication.Event =
					OpenNETCF.Win32.Notify.NotificationEvent.NetConnect;
				userNoticication.Application = appName;
				userNoticication.Arguments = null;

				userNoticication.StartTime = System.DateTime.Now;
				userNoticication.EndTime = System.DateTime.Now.AddYears(1);

				hASUpdateEvent = CreateEvent(0, false, false, "JaltatraASUpdate");
				hASUpdateNotification = Notify.Notify.SetUserNotification(userNoticication, null);
				if (WaitForSingleObject(hASUpdateEvent, -1)
 == WAIT_OBJECT_0)
				{
 
					phoneState.UnattendedMode(true);
					phoneState.DisableDeviceSleep();

					Notify.Notify.ClearUserNotification(hASUpdateNotification);
					hASUpdateNotification = 0;
					CloseHandle(hASUpdateEvent);
					hASUpdateEvent = (IntPtr) 0;
					if (stopThreads == false)
					{
						for (int i = 0; i < 30; i++)
						{
							Thread.Sleep(1000);
							if (stopThreads == true)
							{
								break;
							}
						}
					}
					phoneState.EnableDeviceSleep();

 

					if (stopThreads == false)
					{
						string s = phoneState.DeviceState().ToLower();
						if (s != "on" && s != "backlightoff" && s != "screenoff")
						{
							phoneState.ScreenOff();
							Thread.Sleep(500);
						}
						if (IsDesktopConnected() == true && stopThreads == false)
						{
							for (int i = 0; i < 15; i++)
							{
								Thread.Sleep(1000);
								if (stopThreads == true)
								{
									break;
								}
							}
							// Checking cradle and desktop link again after the delays drops short
							// connections that ended during the wait.
							if (stopThreads == false && phoneState.IsCradled() == true && IsDesktopConnected() == true)
							{
								bool update_main = false;
								bool update_rad = false;

								if (cfgUpdateWhenAS == 1)
								{
									update_main = true;
								}
								if (cfgUpdateRadWhenAS == 1)
								{
									update_rad = true;
								}
								if (update_main == true || update_rad == true)
								{
									doMainUpdate = update_main;
									doRadUpdate = update_rad;
									timerRefresh.Interval = 1000; 									
								}
							}
						}
					}
				}
			}
			if (hASUpdateNotification != 0)
			{
				Notify.Notify.ClearUserNotification(hASUpdateNotification);
				hASUpdateNotification = 0;
			}
			if (hASUpdateEvent != (IntPtr) 0)
			{
				CloseHandle(hASUpdateEvent);
				hASUpdateEvent = (IntPtr) 0;
			}
		}

		// dodatecne jsme omezili 'once per hour' na max jedno okno,
		// tedy to bude vypadat, jako hlavni update v 10,
		// a radar updatoval ve 40
		// pokud je hlavni update vypnut, nebude se syncovat puvodni 10
		// jen 40 ... pokud je v druhem kroku 
		// no a samozrejme to vsechno je pokud je auto sync zapnuty :)

		private IntPtr hRefreshEvent = (IntPtr) 0, hASUpdateEvent = (IntPtr) 0, hAutoMainUpdateEvent = (IntPtr) 0;

		/// <summary>
		/// Signals the event through EventModify. A zero handle means no waiter exists, so nothing
		/// is done.
		/// </summary>
		private void SetEvent(IntPtr hEvent)
		{
			if (hEvent != IntPtr.Zero)
				EventModify(hEvent, EventFlags.SET);
		}

		/// <summary>
		/// Old and new waiters must not share the named event, so this waits until the old thread
		/// has closed its handle and ended before starting another. The event is set again while
		/// the old thread lives, in case it created it after the first look.
		/// </summary>
		private void RestartMainSyncThread()
		{
			// The flag is set before the event is signalled. That way the woken thread sees it at
			// its next check and leaves its loop instead of scheduling again.
			stopSyncThread = true;
			if (hAutoMainUpdateEvent != (IntPtr) 0)
				SetEvent(hAutoMainUpdateEvent);
			while (hAutoMainUpdateEvent != (IntPtr) 0 || syncThread.IsAlive)
			{
				if (hAutoMainUpdateEvent != (IntPtr) 0)
					SetEvent(hAutoMainUpdateEvent);
				Thread.Sleep(100);
			}
			// The new thread resets stopSyncThread to false itself. That is only safe because the
			// loop above has waited for the old thread to end.
			syncThread = new System.Threading.Thread(new System.Threading.ThreadStart(AutoMainUpdateProc));
			syncThread.Start();
		}


		/// <summary>
		/// The main slot is minute 10 of this hour, or of the next hour once minute 10 has been
		/// reached. In radar mode (auto radar on and not limited to once per hour) minute 40 is
		/// used. From minute 40 on, half an hour is added. Example: at 13:20 radar mode gives
		/// 13:40, and at 13:45 it gives 14:10, so slots alternate every 30 minutes. Otherwise 13:20
		/// gives 14:10, hourly.
		/// </summary>
		private DateTime GetNextSyncTime()
		{
			DateTime nextSync = DateTime.Now;
			DateTime currTime = DateTime.Now;

			DateTime hourMain = new DateTime(currTime.Year, currTime.Month, currTime.Day, currTime.Hour, 10, 0);
			if (currTime.Minute >= 10)
			{
				hourMain = hourMain.AddHours(1);
			}
			DateTime hourRad = new DateTime(currTime.Year, currTime.Month, currTime.Day, currTime.Hour, 40, 0);
			if (currTime.Minute >= 40)
			{
				hourRad = hourRad.AddMinutes(30);
			}
			if (cfgUpdateRadAuto == 1 && cfgUpdateRadOncePerHour == 0)
			{
				nextSync = hourRad;
			}
			else
			{
				nextSync = hourMain;
			}
			return nextSync;
		}

		/// <summary>
		/// Schedules a time notification at nextSync and blocks on the JaltatraMainUpdate event.
		/// When woken from a sleeping state, it turns the screen off and keeps the device awake for
		/// up to 29 seconds. It then decides which updates to request. Both stop flags end the
		/// loop, and stopSyncThread is cleared at start so a restarted thread can run.
		/// </summary>
		public void AutoMainUpdateProc()
		{
			stopThreads = false;
			doRefresh = false;
			doMainUpdate = false;
			doRadUpdate = false;
			stopSyncThread = false;

			DateTime nextSync = GetNextSyncTime();

			while (stopThreads == false && stopSyncThread == false)
			{
				string appName = @"\\.\Notifications\NamedEvents\JaltatraMainUpdate\0";

				OpenNETCF.Win32.Notify.UserNotificationTrigger userNoticication = new OpenNETCF.Win32.Notify.UserNotificationTrigger();
				userNoticication.Type = OpenNETCF.Win32.Notify.NotificationType.Time;
				userNoticication.Application = appName;

				userNoticication.StartTime = nextSync;
				userNoticication.EndTime = nextSync;

				hAutoMainUpdateEvent = CreateEvent(0, false, false, "JaltatraMainUpdate");
				hAutoMainUpdateNotification = Notify.Notify.SetUserNotification(userNoticication, null);
				if (WaitForSingleObject(hAutoMainUpdateEvent, -1)
 == WAIT_OBJECT_0)
				{
 
					phoneState.UnattendedMode(true);
					phoneState.DisableDeviceSleep();

					Notify.Notify.ClearUserNotification(hAutoMainUpdateNotification);
					hAutoMainUpdateNotification = 0;
					CloseHandle(hAutoMainUpdateEvent);
					hAutoMainUpdateEvent = (IntPtr) 0;

					phoneState.EnableDeviceSleep();

					if (stopThreads == false && stopSyncThread == false)
					{
						string s = phoneState.DeviceState().ToLower();
						if (s != "on" && s != "backlightoff" && s != "screenoff")
						{
							phoneState.ScreenOff();
							phoneState.DisableDeviceSleep();

							if (stopThreads == false && stopSyncThread == false)
							{
								for (int i = 0; i < 29; i++)
								{
									Thread.Sleep(1000);
									if (stopThreads == true || stopSyncThread == true)
									{
										break;
									}
								}
							}

							phoneState.EnableDeviceSleep();

						}

						if (stopThreads == false && stopSyncThread == false)
						{
							// otestujeme jestli neni aktivni hovor a pripadne

							if (phoneState.IsActiveCall())
							{
								nextSync = nextSync.AddMinutes(5);
								continue;
							}

							bool update_main = false;
							bool update_rad = false;

							if (cfgUpdateAuto == 1)
							{
								update_main = true;
								if (cfgUpdateWhenActiveOnly == 1)
								{
									if (!IsActiveConnection())	// pokud zanetne neni online, updatovat nebudem
										update_main = false;
								}
								// With once-per-day on, the main update runs only when the hour is
								// 6 to 10 inclusive. For example, 10:40 passes but 11:10 does not.
								if (cfgUpdateOncePerDay == 1)
								{
									DateTime currTime = System.DateTime.Now;
									if (currTime.Hour < 6 || currTime.Hour > 10)
									{
										update_main = false;
									}
								}
							}
							if (cfgUpdateRadAuto == 1)
							{
								update_rad = true;
								if (cfgUpdateRadWhenActiveOnly == 1)
								{
									if (!IsActiveConnection())	// pokud zanetne neni online, updatovat nebudem
										update_rad = false;
								}
							}
							// Roaming cancels both updates only when there is no active connection
							// or a cellular link is present.
							if (cfgUpdateNoUpdateInRoaming == 1)
							{
								// pokud je zarizeni v roamingu, nebo data nejsou z Internetu, nic se nebude updatovat
								if (!IsActiveConnection() || IsGprsConnected())
								{
									if (IsRoaming())
									{
										update_main = false;
										update_rad = false;
									}
								}
							}
							if (update_main == true || update_rad == true)
							{
								doMainUpdate = update_main;
								doRadUpdate = update_rad;
								// The flags are set before the timer is shortened, so the next
								// tick already sees them.
								timerRefresh.Interval = 1000; 
							}
						}
					}
					// The next slot is computed after the work, from the current time. A slow pass
					// therefore cannot schedule a slot that is already past.
					nextSync = GetNextSyncTime();				
				}
			}
			if (hAutoMainUpdateNotification != 0)
			{
				Notify.Notify.ClearUserNotification(hAutoMainUpdateNotification);
				hAutoMainUpdateNotification = 0;
			}
			if (hAutoMainUpdateEvent != (IntPtr) 0)
			{
				CloseHandle(hAutoMainUpdateEvent);
				hAutoMainUpdateEvent = (IntPtr) 0;
			}
		}

		/// <summary>
		/// These four helpers read live connection counts and roaming state from SystemState each
		/// time they are called. Nothing is cached.
		/// </summary>
		private bool IsDesktopConnected()
		{
			return Microsoft.WindowsMobile.Status.SystemState.ConnectionsDesktopCount > 0;
		}

		private bool IsGprsConnected()
		{
			return Microsoft.WindowsMobile.Status.SystemState.ConnectionsCellularCount > 0;
		}

		private bool IsActiveConnection()
		{
			return Microsoft.WindowsMobile.Status.SystemState.ConnectionsCount > 0;
		}

		private bool IsRoaming()
		{
			return Microsoft.WindowsMobile.Status.SystemState.PhoneRoaming;
		}
		private void InitDataManager()
		{
			// Points the data manager at the cache file of the current city, e.g. the cacheFile
			// prefix followed by that city's code.
			DataMgr.Init(cacheFile + DataMgr.currentCity);
		}

		/// <summary>
		/// The next expected data is shown as the cached run time plus 12 hours, e.g. 06:00 gives
		/// 18:00. This value is also stored in nextMainSync. The label turns light coral once that
		/// time has passed and stays green before it. Times use the short date plus 24-hour HH:mm.
		/// </summary>
		private void UpdateMainSyncTime(bool afterSync)
		{
			DateTime t = new DateTime(DataMgr.runTime.Ticks);
			t = t.AddHours(12);
			string s = String.Format("{0} {1:HH}:{2:mm}", t.ToShortDateString(), t, t);
			labelNextSyncTime.Text = s;
			nextMainSync = t;
			s = String.Format("{0} {1:HH}:{2:mm}", DataMgr.dataLastSync.ToShortDateString(), DataMgr.dataLastSync, DataMgr.dataLastSync);
			labelSyncTime.Text = s;
			if (DateTime.Now > t)
				labelNextSyncText.ForeColor = System.Drawing.Color.LightCoral;
			else
				labelNextSyncText.ForeColor = System.Drawing.Color.Green;
			s = String.Format("{0} {1:HH}:{2:mm}", DataMgr.runTime.ToShortDateString(), DataMgr.runTime, DataMgr.runTime);
			labelRuntime.Text = s;
		}

		/// <summary>
		/// Each entry is "name, code", with names taken from DataMgr.cities in the order of
		/// citiesOrdinal. The selected item is built in the same form so it matches a list entry.
		/// The calibration gets a plus sign only when positive: 2 gives "+2 °C", -1 gives "-1 °C",
		/// 0 gives "0 °C".
		/// </summary>
		private void FillCities()
		{
			comboBoxCity.Items.Clear();
			foreach(string s in DataMgr.citiesOrdinal)
			{
				string city = (string) DataMgr.cities[s];
				string t = city + ", " + s;
				comboBoxCity.Items.Add(t);
			}
			comboBoxCity.SelectedItem = (string) DataMgr.cities[DataMgr.currentCity] + ", " + DataMgr.currentCity;

			int comp = (int) DataMgr.compensations[DataMgr.currentCity];
			string strComp = String.Format("{0}", comp);
			if (comp > 0)
				strComp = "+" + strComp;
			strComp = strComp + " °C";
			labelCalibration.Text = strComp;
		}

		/// <summary>
		/// The city code is the text after the comma, trimmed, so "Name, ABC" gives "ABC".
		/// nextMainSync is reset to now, so refreshing right after a switch raises no "data is
		/// current" warning. Both branches redraw the pages. The second first clears labels and
		/// rows, because the new city has no valid cache.
		/// </summary>
		private void comboBoxCity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!bLoaded)
				return;
			string city = "";
			string c = (string) comboBoxCity.SelectedItem;
			string[] s = c.Split(new char [] {','});
			city = s[1];
			city = city.Trim();
			nextMainSync = System.DateTime.Now;
			DataMgr.currentCity = city;

			int comp = (int) DataMgr.compensations[DataMgr.currentCity];
			string strComp = String.Format("{0}", comp);
			if (comp > 0)
				strComp = "+" + strComp;
			strComp = strComp + " °C";
			labelCalibration.Text = strComp;
			
			DataMgr.Init(cacheFile + DataMgr.currentCity);
			if (DataMgr.dataOK)
			{
				LoadFromCache(true);
				CloseSubPages(false);
				OnPageChanged(false);
				UpdateMainScreen(true);
				UpdateMainSyncTime(false);
			}
			else
			{
				labelNextSyncTime.Text = "";
				labelSyncTime.Text = "";
				labelRuntime.Text = "";
				listView.Items.Clear();
				CloseSubPages(false);
				OnPageChanged(false);
				UpdateMainScreen(true);
				UpdateMainSyncTime(false);
			}
		}

		/// <summary>
		/// Works like a city switch without changing the city, and then rebuilds the city list.
		/// Because bLoaded is true by now, FillCities setting SelectedItem can raise
		/// comboBoxCity_SelectedIndexChanged and load the cache again.
		/// </summary>
		public void RefreshCities()
		{
			DataMgr.Init(cacheFile + DataMgr.currentCity);
			if (DataMgr.dataOK)
			{
				LoadFromCache(true);
				Cursor.Current = Cursors.WaitCursor;
				CloseSubPages(false);
				OnPageChanged(false);
				UpdateMainScreen(true);
				UpdateMainSyncTime(false);
				FillCities();
				Cursor.Current = Cursors.Default;
			}
			else
			{
				labelNextSyncTime.Text = "";
				labelSyncTime.Text = "";
				labelRuntime.Text = "";
				listView.Items.Clear();
				Cursor.Current = Cursors.WaitCursor;
				CloseSubPages(false);
				OnPageChanged(false);
				UpdateMainScreen(true);
				UpdateMainSyncTime(false);
				FillCities();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Does nothing unless the data manager holds valid data. Each row shows an abbreviated day
		/// name and "dd.MM HH:mm", both temperatures, the wind direction with speed only when above
		/// zero, precipitation, pressure and cloud cover. Errors are logged under the "MainPage
		/// [1]" tag and shown to the user.
		/// </summary>
		private void LoadFromCache(bool afterSync)
		{
			if (DataMgr.dataOK == true)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					listView.BeginUpdate();
					listView.Items.Clear();
					foreach(WeatherInfo w in DataMgr.forecast)
					{
						string d;
						System.Globalization.CultureInfo ci;
						System.Globalization.DateTimeFormatInfo dtfi;
						ci = System.Globalization.CultureInfo.CurrentCulture;
						dtfi = ci.DateTimeFormat;
						d = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(dtfi.AbbreviatedDayNames[(int) w.time.DayOfWeek]); 


						string s = String.Format("{0} {1:dd}.{2:MM} {3:HH}:{4:mm}", d, w.time, w.time, w.time, w.time);
						ListViewItem l = new ListViewItem(s);
						l.SubItems.Add(w.temp.ToString() + " /" + w.temp850.ToString());
						if (w.windSpeed > 0)
							l.SubItems.Add(w.windDir + " " + w.windSpeed.ToString());
						else
							l.SubItems.Add(w.windDir);
						// Precipitation is held in hundredths, so 250 is shown as "2.50", with the
						// culture's decimal separator.
						double tmpPr = w.precip / 100.0;
						s = String.Format("{0:F}", tmpPr);
						l.SubItems.Add(s);
						l.SubItems.Add(w.presure.ToString());
						l.SubItems.Add(w.cloudsCover.ToString());
						listView.Items.Add(l);
					}
					UpdateMainSyncTime(afterSync);
					Date.Width = -2;
					Temp.Width = -2;
					Wind.Width = -2;
					Precip.Width = -2;
					Press.Width = -2;
					Clouds.Width = -2;
					listView.Refresh();
					listView.EndUpdate();
					Cursor.Current = Cursors.Default;
				}
				catch (Exception e)
				{
					Protocol.WriteLine("MainPage [1]:" + e.Message + "\n" + e.StackTrace);

					MessageBox.Show(e.Message);
				}

			}
		}

		private void buttonOptions_Click(object sender, System.EventArgs e)
		{
			// Opens the menu at the bottom-right corner of the client area.
			Rectangle r = this.ClientRectangle;
			contextMenu.Show(this, new Point(r.Right, r.Bottom));
		}

		private void PlaySyncSound()
		{
			Module[] moduleList = System.Reflection.Assembly.GetExecutingAssembly().GetModules();
			string assemblyDir = System.IO.Path.GetDirectoryName(moduleList[0].FullyQualifiedName);
			// The sound is played only if sync.wav sits next to the executable, at the volume held
			// in Player.SndVolume.
			string soundFile = assemblyDir + "\\sync.wav";
			if (File.Exists(soundFile) == true)
			{
				Jaltatra.Player p = new Player();
				p.Volume = (long) Jaltatra.Player.SndVolume;
				p.Sound = soundFile;
				p.PlaySound();
			}
		}

		/// <summary>
		/// Optionally warns that the data is still current, then optionally asks for confirmation.
		/// Declining only redraws the screen. The download requests weather.php with pos set to the
		/// city code and has a 60-second timeout. It deletes the city's cache file and writes a new
		/// one: an ASCII UTC timestamp line, then the raw response. The data manager then re-reads
		/// that file.
		/// </summary>
		private void menuItemRefresh_Click(object sender, System.EventArgs e)
		{
			if (cfgDisplayNotifyValid == 1 && nextMainSync > System.DateTime.Now)
			{
				MessageBox.Show("Hlavní meteorologická data jsou aktuální. Nová data zřejmě ještě nebudou k dispozici. Aktualizace není nutná. Zrušit aktualizaci můžete volbou 'Ne' v dalším kroku.",
					"Aktualizace dat", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}

			if (cfgDisplayNotifyConnect == 1)
			{
				if (MessageBox.Show("Aplikace nyní stáhne nejnovější meteorologická data. K tomu je potřeba přístup k Internetu (např. GPRS, Wi-Fi nebo ActiveSync).\nZvolte 'Ano' pro zahájení aktualizace nebo 'Ne' nepřejete-li si aktualizaci nyní provést.",
					"Aktualizace dat", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					UpdateMainScreen(false);
					UpdateMainSyncTime(false);
					return;
				}
			}
			Application.DoEvents();
			bool bSendNotifyOK = false;
			string addr = urlBase + "weather.php?pos=" + DataMgr.currentCity;
			HttpWebRequest myHttpWebRequest=null;
			HttpWebResponse myHttpWebResponse=null;
			Stream myStream=null;
			StreamReader Reader = null;
			StreamWriter Writer = null;


			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Create a new 'HttpWebRequest' object.

				// do severu prosim pramatere POS,
				string httpRequest = addr;
				// PHP duvodu je blokovano spojeni bez parametru POS

				myHttpWebRequest = (HttpWebRequest) HttpWebRequest.Create (httpRequest);

				myHttpWebRequest.Timeout = 60000;

				// Assign the response object of 'HttpWebRequest' to a 'HttpWebResponse' variable.
				myHttpWebResponse =(HttpWebResponse) myHttpWebRequest.GetResponse();
 
				myStream = myHttpWebResponse.GetResponseStream ();

				Reader = new StreamReader( myStream );
				// The rows are cleared as soon as the response arrives. They are refilled only if
				// the new cache parses.
				listView.Items.Clear();
				String tmpData = Reader.ReadToEnd();
				Reader.Close();
				Reader = null;
				myHttpWebResponse.Close();
				myHttpWebResponse = null;
				myHttpWebRequest.Abort();
				myHttpWebRequest = null;
				Cursor.Current = Cursors.Default;
				File.Delete(cacheFile + DataMgr.currentCity);
				FileStream target = new FileStream(cacheFile + DataMgr.currentCity, FileMode.Create);
				target.Position = 0;
				Writer = new StreamWriter(target, System.Text.Encoding.ASCII);

				DateTime t = System.DateTime.Now;
				t = t.ToUniversalTime();
				// The first line holds unpadded day.month.year,hour:minute in UTC, so 14:05 is
				// written as "14:5", ending in CRLF.
				String tstmp = String.Format("{0}.{1}.{2},{3}:{4}\r\n", t.Day,t.Month, t.Year, t.Hour, t.Minute);
				Writer.Write(tstmp);
				Writer.Write(tmpData);
				Writer.Close();
				target.Close();
				
				// The old cache has already been replaced by this point. If parsing fails, the
				// list stays empty until another download.
				DataMgr.Init(cacheFile + DataMgr.currentCity);
				if (DataMgr.dataOK)
				{
					DataMgr.dataSize = tmpData.Length;

					LoadFromCache(true);
					bool steVracet = true;
					// A null sender marks a call from code rather than from the menu, and
					// CloseSubPages then receives false.
					if (sender == null)
						steVracet = false;
					CloseSubPages(steVracet);
					UpdateMainScreen(false);
					UpdateMainSyncTime(false);
				}

				// Success here means the download and write completed. It is set even if the new
				// data did not parse.
				bSendNotifyOK = true;
			}
			catch(WebException wex)
			{
				string msg = "";
				msg = msg + "\nStatus: " + wex.Status;
				if (wex.Response != null)
				{
					msg = msg + " (" + ((HttpWebResponse) wex.Response).StatusDescription + ").";
					wex.Response.Close();
				}

				Cursor.Current = Cursors.Default;
				NotifyUser("Aktualizace dat se nezdařila. Nepodařilo se navázat spojení se serverem. " + msg + "\n\nZkontrolujte připojení k Internetu a/nebo opakujte akci později.",
					true);
			}
			catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;

				Protocol.WriteLine("MainPage [2]:" + ex.Message + "\n" + ex.StackTrace);

				MessageBox.Show("Chyba při aktualizaci dat.\n" + ex.Message);
			}
 
			// These closes only act when an exception left a stream or request open. On success
			// each variable was already set to null.
			if (Reader != null)
				Reader.Close();
			if (myHttpWebResponse != null)
				myHttpWebResponse.Close();
			if (myHttpWebRequest != null)
				myHttpWebRequest.Abort();
			Cursor.Current = Cursors.Default;

			// The access counter and sync sound run only after a completed download.
			if (bSendNotifyOK)
			{
				AccessCounter();
				PlaySyncSound();
			}
		}
	}
}
