/*
 * Downloads radar images over HTTP, decides when new radar data is due, and loads and saves the
 * user's settings in the registry. Refresh handlers clear the cached images with
 * PrepareRadRefresh, call DoManualRadUpdate once per image (index -1 for a single shifting
 * refresh, or 0 upward for a batch), and then rebuild the panel with InitImagePanel.
 * DoManualRadUpdate compares the server stamp from CheckRadData with actRadStamp, and
 * CheckRadImageTime and CheckRadImageTimeEx read the last sync time from radarFileTimestamp to
 * work out when the next one is due. The rest wires keys, dialogs and the device taskbar into the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Media;

namespace Jaltatra
{
	public partial class Page1 : System.Windows.Forms.Form
	{
        // actions of EventModify
        public enum EventFlags
        {
            /// <summary>
            /// These values are native constants, so they are written out explicitly rather than
            /// left to automatic numbering.
            /// </summary>
            PULSE = 0x00000001,
            RESET = 0x00000002,
            SET = 0x00000003
        }

		/// <summary>
		/// Swaps the radar view to an activity picture, repaints it at once, and drops every cached
		/// radar image slot from AlphaImageContainer. This way the panel holds no old copies when
		/// the files on disk are replaced.
		/// </summary>
		private void PrepareRadRefresh(int pics)
		{
            imageRadar.Image = AlphaImageContainer.CreateFromFile(picsDir + "radaract.gif");
            panelRadar.Refresh();
            // Clears all maxImages slots whatever the requested count is, because a refresh can
            // shift or rewrite any of the files.
            for(int i = 0; i<maxImages; i++) 
            {   
                string fileName = radarFile + i.ToString() + ".gif";
                AlphaImageContainer.RemoveItem(fileName);
            }
            AlphaImageContainer.ReclaimMemory();
		}

        /// <summary>
        /// Fetches one radar image. imageNo -1 fetches the newest image into slot 0 and shifts the
        /// older files up one slot. imageNo 0 or more fetches that server index into its own slot.
        /// firstInBatch controls the confirmation prompt and the wait cursor; lastInBatch controls
        /// the cursor reset, the sound and the external forecast. Returns false if the user
        /// declines, the stamp check fails, or the download or save throws. Returns true if data
        /// was saved or the server stamp matched the stored one.
        /// </summary>
        private bool DoManualRadUpdate(int imageNo, bool firstInBatch, bool lastInBatch)
        {
            // go download the radar data!
            bool res = true;
            // notify the user (only notify on "refresh now" radar update)
            if (imageNo == -1 && cfgDisplayNotifyValid == 1 && nextRadSync > System.DateTime.Now)
            {
                // This box only informs the user; cancelling happens at the Yes/No prompt below,
                // and only when cfgDisplayNotifyConnect is 1.
                MessageBox.Show("Nová radarová data nebudou zřejmě k dispozici. Zrušit aktualizaci můžete volbou 'Ne' v dalším kroku.", "Aktualizace dat", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            if (cfgDisplayNotifyConnect == 1)
            {
                // In a batch only the first call asks, so declining once skips the whole batch,
                // because callers fetch the later images only when this call returns true.
                if (firstInBatch)
                {
                    if(MessageBox.Show("Aplikace nyní stáhne nejnovější radarová data. K tomu je potřeba přístup k Internetu (např. GPRS, Wi-Fi nebo ActiveSync).\n" +
                        "Zvolte 'Ano' pro zahájení aktualizace nebo 'Ne' nepřejete-li si aktualizaci nyní provést.", "Aktualizace dat", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                        MessageBoxDefaultButton.Button2)!=DialogResult.Yes)
                    {
                        return false;
                    }
                }
            }
            
            if(firstInBatch)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            // Lets pending messages run so the wait cursor and repaints appear before the blocking
            // HTTP request.
            Application.DoEvents();
            bool didGetFile = false;

            string src = urlBase + "radar.php";
            // For example, imageNo 3 requests radar.php?image=3, while -1 requests radar.php with
            // no query.
            if (imageNo >= 0)
            {
                src = urlBase + "radar.php?image=" + imageNo;
            }
            string actStamp = "";
            // current timestamp
            if (imageNo <= 0)
            {
                // Only the calls for -1 and 0 check the server stamp, so in a batch only the first
                // call does; later indices download without any check.
                bool success = CheckRadData(ref actStamp, false);
                if (success==false)
                {
                    // something must be wrong (no connection, etc...)
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            if (imageNo <= 0)
            {
                string actStamp2 = actStamp.Trim();
                actStamp2 = actStamp2.Trim(new char[] { '0' });
                // Trim with a char array strips zeros from both ends, so "0012300" becomes "123",
                // which is shorter than 4 and is treated as no usable answer; an all-zero stamp
                // trims to empty.
                if (actStamp2.Length < 4)
                {
                    Cursor.Current = Cursors.Default;
                    NotifyUser("Aktualizace dat se nezdařila. Nepodařilo se navázat spojení se serverem. Server není dostupný nebo je přetížen. Zkuste to později.", true);
                    return false;
                }
                // compare timestamps
                ReadTimestampFile();
                // With an unchanged stamp nothing is downloaded, but the call still returns true,
                // so a batch that starts at 0 goes on to fetch images 1 and up.
                if (actStamp == actRadStamp)
                {
                    if (imageNo == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        NotifyUser("Žádná nová radarová data zatím nejsou k dispozici. Zkuste to později.", false);
                        UpdateTimestampFile();
                    }
                    else
                    {
                        UpdateTimestampFile();
                    }
                    return true;
                }      
            }
            
            System.Net.HttpWebRequest webRequest = null;
            System.Net.HttpWebResponse webResponse = null;
            System.IO.BinaryReader webStreamReader = null;
            try
            {
                webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(src);
                // The timeout is in milliseconds, so a request may block for up to 60 seconds.
                webRequest.Timeout = 60000;
                webRequest.Method = "GET";
                webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();
                System.IO.Stream respStream = webResponse.GetResponseStream();
                webStreamReader = new System.IO.BinaryReader(respStream);
                byte[] buffer = new byte[8000];
                bool dataIn = false;
                int totalRead = 0;
                // Keep reading until the stream returns 0, which means the response has ended.
                // The buffer doubles when the next 256 bytes would not fit.
                while (dataIn == false)
                {
                    // Each read asks for at most 256 bytes, so the buffer doubles before a read
                    // could overrun it. For example, after 7,800 bytes, 7,800 + 256 > 8,000, so
                    // the buffer grows to 16,000.
                    if (totalRead + 256 > buffer.Length) System.Array.Resize(ref buffer, buffer.Length * 2);
                    int read = webStreamReader.Read(buffer, totalRead, 256);
                    totalRead += read;
                    if (read == 0) dataIn = true;
                }
                webStreamReader.Close();
                // Setting these to null after an explicit close keeps the cleanup after the catch
                // blocks from closing them a second time.
                webStreamReader = null;
                webResponse.Close();
                webResponse = null;
                webRequest.Abort();
                webRequest = null;
                // ok, now check whether the data is valid
                int iNo = 0;
                // rename stuff
                if (imageNo >= 0)
                {
                    iNo = imageNo;
                }
                // Index -1 writes to slot 0, the same file as index 0.
                string actualFile = radarFile + iNo.ToString() + ".gif";
                // A response under 1,024 bytes is rejected as an image; the exception goes to the
                // general catch below, which tells the user and returns false.
                if (totalRead < 1024)
                {
                    // throw error
                    throw new Exception("Invalid data");
                }
                else
                {
                    // ok do it
                    if (imageNo == -1)
                    {
                        // Moves run from the highest slot down so each file lands on a slot that
                        // has already been emptied. With 8 slots, 6 goes to 7 (replacing it), then
                        // 5 to 6, and so on down to 0 to 1, which frees slot 0 for the new image.
                        for (int i = maxImages - 2; i >= 0; i--)
                        {
                            string sfile = radarFile + i.ToString() + ".gif";
                            if (System.IO.File.Exists(sfile))
                            {
                                int si = i + 1;
                                string dfile = radarFile + si.ToString() + ".gif";
                                if(System.IO.File.Exists(dfile))
                                {
                                    System.IO.File.Delete(dfile);
                                }
                                System.IO.File.Move(sfile, dfile);
                            }
                        }
                    }
                    else
                    {
                        // A batch index overwrites only its own slot, with no shifting.
                        System.IO.File.Delete(actualFile);
                    }
                    // write the data into the file
                    System.IO.FileStream fstreamSaveFile = new System.IO.FileStream(actualFile, System.IO.FileMode.Create);
                    fstreamSaveFile.Position = 0;
                    System.IO.BinaryWriter writeFile = new System.IO.BinaryWriter(fstreamSaveFile);
                    writeFile.Write(buffer, 0, totalRead);
                    writeFile.Close();
                    fstreamSaveFile.Close();

                    // Only -1 and 0 store the stamp. For higher indices actStamp is still empty
                    // because no stamp check ran, so storing it would erase the real value.
                    if (imageNo == -1)
                    {
                        actRadStamp = actStamp;
                        UpdateTimestampFile();
                    }
                    else
                    {
                        if(imageNo == 0)
                        {
                            actRadStamp = actStamp;
                            UpdateTimestampFile();
                        }
                    }
                    didGetFile = true;
                }
            }
            catch (System.Net.WebException e)
            {
                // The message carries the WebException status, plus the HTTP status text when the
                // server did respond. Closing that response releases its connection.
                string detail="";
                detail += "\nStatus: " + e.Status;
                if (e.Response != null)
                {
                    detail+=" (" + ((System.Net.HttpWebResponse)e.Response).StatusDescription + ").";
                    e.Response.Close();
                }
                Cursor.Current = Cursors.Default;
                NotifyUser("Aktualizace dat se nezdařila. Nepodařilo se navázat spojení se serverem. " + detail + "\n\nZkontrolujte připojení k Internetu a/nebo opakujte akci později.", true);
                res = false;
            }
            catch (Exception e)
            {
                Cursor.Current = Cursors.Default;
                NotifyUser("Chyba při aktualizaci dat: " + e.Message + "\n\nZkontrolujte připojení k Internetu a/nebo opakujte akci později.", true);
                res = false;
            }
            // Releases whatever a thrown exception left open; on success all three are already
            // null.
            if (webStreamReader != null) webStreamReader.Close();
            if (webResponse != null) webResponse.Close();
            if (webRequest != null) webRequest.Abort();
            // The cursor is reset only at the end of a batch. Callers reset it again because the
            // call marked last never runs when the first one fails.
            if (lastInBatch)
            {
                Cursor.Current = Cursors.Default;
            }
            // play a sound!
            if (didGetFile)
            {
                // The sound and the external forecast run once per batch, and only when the final
                // call itself saved a file.
                if (lastInBatch==true)
                {
                    PlaySyncSound();

                    // write forecast for externals
                    WriteForecastForExternals();
                }
            }
            return res;
        }

		/// <summary>
		/// Performs the same single-image refresh as choice 1 of the quick bar.
		/// </summary>
		private void menuItemRefreshRad_Click(object sender, System.EventArgs e)
		{
            PrepareRadRefresh(1);
            DoManualRadUpdate(-1, true, true);
            InitImagePanel();
		}

        /// <summary>
        /// Finds the shell taskbar by its window class, disables its input and hides it (0 is
        /// SW_HIDE). ShowTaskbar reverses both steps, using 1, SW_SHOWNORMAL.
        /// </summary>
        public void HideTaskbar()
        {
            IntPtr hwnd = FindWindow("HHTaskBar", null);
            EnableWindow(hwnd, false);
            ShowWindow(hwnd, 0); // hide
        }

        public void ShowTaskbar()
        {
            IntPtr hwnd = FindWindow("HHTaskBar", null); //find the window
            EnableWindow(hwnd, true);
            ShowWindow(hwnd, 1); // show
        }

        /// <summary>
        /// Opens the quick bar and runs the refresh it returns: 1 is a single shifting refresh, and
        /// 2, 4 or 8 fetch that many images starting at index 0. Any other value does nothing.
        /// </summary>
        private void buttonImageSync_Click(object sender, System.EventArgs e)
        {
            QuickBar q = new QuickBar(this);
            try
            {
                // Raised so the Deactivate event caused by the modal quick bar does not restore
                // the window and the taskbar; Page1_Deactivate clears the flag again.
                doNotDeactivateStuff = true;
                q.ShowDialog();
            }
            catch (Exception)
            {
            }
            // decide now what to do...
            int choice = q.Choice;
            // The choice is read even if ShowDialog threw, because that exception is swallowed
            // above.
            if (choice == 1)
            {
                // refresh now
                PrepareRadRefresh(1);
                DoManualRadUpdate(-1, true, true);
                InitImagePanel();
            }
            if (choice == 2)
            {
                // 2h
                PrepareRadRefresh(choice);
                // Index 0 runs the stamp check and the prompt. If it fails or the user declines,
                // the remaining indices are skipped.
                if(DoManualRadUpdate(0, true, false))
                {
                    DoManualRadUpdate(1, false, true);
                }
                // Reset here because the call that would reset the cursor never runs when the
                // first one fails.
                Cursor.Current = Cursors.Default;
                InitImagePanel();
            }
            if (choice == 4)
            {
                // 4h
                PrepareRadRefresh(choice);
                if (DoManualRadUpdate(0, true, false))
                {
                    DoManualRadUpdate(1, false, false);
                    DoManualRadUpdate(2, false, false);
                    DoManualRadUpdate(3, false, true);
                }
                Cursor.Current = Cursors.Default;
                InitImagePanel();
            }
            if (choice == 8)
            {
                // 8h
                PrepareRadRefresh(choice);
                if (DoManualRadUpdate(0, true, false))
                {
                    DoManualRadUpdate(1, false, false);
                    DoManualRadUpdate(2, false, false);
                    DoManualRadUpdate(3, false, false);
                    DoManualRadUpdate(4, false, false);
                    DoManualRadUpdate(5, false, false);
                    DoManualRadUpdate(6, false, false);
                    DoManualRadUpdate(7, false, true);
                }
                Cursor.Current = Cursors.Default;
                InitImagePanel();
            }
        }

        /// <summary>
        /// These menu handlers repeat the quick-bar batches for 2, 4 and 8 images, with the same
        /// first-call gating and cursor reset.
        /// </summary>
        private void menuItemRefreshRad2_Click(object sender, System.EventArgs e)
        {
            PrepareRadRefresh(2);
            if (DoManualRadUpdate(0, true, false))
            {
                DoManualRadUpdate(1, false, true);
            }
            Cursor.Current = Cursors.Default;
            InitImagePanel();
        }

        private void menuItemRefreshRad4_Click(object sender, System.EventArgs e)
        {
            PrepareRadRefresh(4);
            if (DoManualRadUpdate(0, true, false))
            {
                DoManualRadUpdate(1, false, false);
                DoManualRadUpdate(2, false, false);
                DoManualRadUpdate(3, false, true);
            }
            Cursor.Current = Cursors.Default;
            InitImagePanel();
        }

        private void menuItemRefreshRad8_Click(object sender, System.EventArgs e)
        {
            PrepareRadRefresh(8);
            if (DoManualRadUpdate(0, true, false))
            {
                DoManualRadUpdate(1, false, false);
                DoManualRadUpdate(2, false, false);
                DoManualRadUpdate(3, false, false); 
                DoManualRadUpdate(4, false, false); 
                DoManualRadUpdate(5, false, false); 
                DoManualRadUpdate(6, false, false); 
                DoManualRadUpdate(7, false, true);
            }
            Cursor.Current = Cursors.Default;
            InitImagePanel();
        }

        /// <summary>
        /// Reads the last sync time from radarFileTimestamp, shows it and the computed next sync
        /// time in the labels, colours the label, and stores both in lastRadSync and nextRadSync.
        /// Returns true when an update is due, including when the file does not exist. A line that
        /// is not a number makes Convert throw to the caller.
        /// </summary>
        private bool CheckRadImageTime()
        {
            // returns true if now is time to get new data...
            if (System.IO.File.Exists(radarFileTimestamp))
            {
                // open the file and read it
                System.IO.FileStream fstreamReadFile = new System.IO.FileStream(radarFileTimestamp, System.IO.FileMode.Open);
                fstreamReadFile.Position = 0;
                System.IO.StreamReader usReadFile = new System.IO.StreamReader(fstreamReadFile, System.Text.Encoding.ASCII);
                string tmp = usReadFile.ReadLine();
                usReadFile.Close();
                fstreamReadFile.Close();
                // The first line of the file holds DateTime ticks as a decimal number.
                long lTmp = System.Convert.ToInt64(tmp);
                DateTime lastSync = new DateTime(lTmp);
                
                int plus = 0;

                // The next sync falls at minute 5 or minute 35. For example, 10:40 adds 25 to give
                // 11:05, 10:20 adds 15 to give 10:35, 10:03 adds 2 to give 10:05, and 10:05 adds
                // 0, so it is due at once.
                if (lastSync.Minute > 35)
                {
                    plus = (60 - lastSync.Minute)+5;
                }
                else
                { 
                    if (lastSync.Minute > 5)
                    {
                        plus = 35 - (lastSync.Minute);
                    }
                    else 
                    {
                        if(lastSync.Minute >= 0 && lastSync.Minute <= 5)
                        {
                            plus = 5-lastSync.Minute;
                        }
                    }
                }

                // AddMinutes keeps the seconds, so 10:20:45 leads to 10:35:45.
                DateTime nextSync = lastSync.AddMinutes(plus);

                labelImageSync.Text = lastSync.ToShortDateString() + "  " + lastSync.ToShortTimeString();
                labelImageSyncNext.Text = nextSync.ToShortDateString() + "  " + nextSync.ToShortTimeString();

                lastRadSync = lastSync;
                nextRadSync = nextSync;

                // Green means not yet due; LightCoral means new data should be available.
                if (System.DateTime.Now < nextSync)
                {
                    // it's not time...
                    labelImageSyncNextText.ForeColor = System.Drawing.Color.Green;
                    return false;
                }
                else
                {
                    labelImageSyncNextText.ForeColor = System.Drawing.Color.LightCoral;
                }
            }
            return true;
        }

        /// <summary>
        /// Does the same calculation and stores the same fields as CheckRadImageTime, but touches
        /// no controls.
        /// </summary>
        private bool CheckRadImageTimeEx()
        {
            // for automatic syncing
            // returns true if now is time to get new data...
            if (System.IO.File.Exists(radarFileTimestamp))
            {
                // open the file and read it
                System.IO.FileStream fstreamReadFile = new System.IO.FileStream(radarFileTimestamp, System.IO.FileMode.Open);
                fstreamReadFile.Position = 0;
                System.IO.StreamReader usReadFile = new System.IO.StreamReader(fstreamReadFile, System.Text.Encoding.ASCII);
                string tmp = usReadFile.ReadLine();
                usReadFile.Close();
                fstreamReadFile.Close();
                long lTmp = System.Convert.ToInt64(tmp);
                DateTime lastSync = new DateTime(lTmp);

                int plus = 0;

                if (lastSync.Minute > 35)
                {
                    plus = (60 - lastSync.Minute) + 5;
                }
                else
                {
                    if (lastSync.Minute > 5)
                    {
                        plus = 35 - (lastSync.Minute);
                    }
                    else
                    {
                        if (lastSync.Minute >= 0 && lastSync.Minute <= 5)
                        {
                            plus = 5 - lastSync.Minute;
                        }
                    }
                }

                DateTime nextSync = lastSync.AddMinutes(plus);

                lastRadSync = lastSync;
                nextRadSync = nextSync;

                if (System.DateTime.Now < nextSync)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// CheckRadImageTime is called only to refresh the labels and fields; its result is
        /// ignored, and the sync button is enabled in every case.
        /// </summary>
        private void UpdateSyncButtons()
        {
            CheckRadImageTime();
			buttonImageSync.Enabled = true;
        }

        private void menuItemSettingsCity_Click(object sender, System.EventArgs e)
        {
            CitySettingsForm form = new CitySettingsForm(this);
            form.ShowDialog();
        }

        private void menuItemSettingsSys_Click(object sender, System.EventArgs e)
        {
            SystemSettingsForm form = new SystemSettingsForm(this);
            form.ShowDialog();
        }

        /// <summary>
        /// Opens the same sync settings form as menuItemSettingsSync_Click and
        /// buttonImageSettings_Click.
        /// </summary>
        private void buttonCitySettings_Click(object sender, System.EventArgs e)
        {
            SyncSettingsForm form = new SyncSettingsForm(this);
            form.ShowDialog();
        }

        private void menuItemSettingsSync_Click(object sender, System.EventArgs e)
        {
            SyncSettingsForm form = new SyncSettingsForm(this);
            form.ShowDialog();
        }

        private void buttonImageSettings_Click(object sender, System.EventArgs e)
        {
            SyncSettingsForm form = new SyncSettingsForm(this);
            form.ShowDialog();
        }

        private void buttonMainSync_Click(object sender, System.EventArgs e)
        {
            // Passes a null sender and null event arguments to the refresh handler.
            menuItemRefresh_Click(null, null);
        }

        /// <summary>
        /// Loads the sync options into the cfg fields. A missing value takes the default given to
        /// GetValue; for example, automatic radar updates start off (0) and sounds start on (1).
        /// </summary>
        public void ReadSyncSettings()
        {
            // load configuration
            try
            {
                // CreateSubKey opens the key or creates it, so the first run works and gets the
                // defaults.
                RegistryKey rkconfig = Registry.CurrentUser.CreateSubKey("Software\\SelvaTec\\Jaltatra");
                // The int cast throws if a value is not stored as a DWORD. Fields assigned before
                // that point keep their new values, and the rest keep their old ones.
                this.cfgUpdateWhenAS = (int)rkconfig.GetValue("UpdateWhenAS", 1);
                this.cfgUpdateAuto = (int)rkconfig.GetValue("UpdateAutomatic", 1);
                this.cfgUpdateWhenActiveOnly = (int)rkconfig.GetValue("UpdateWhenActiveConnOnly", 1);
                this.cfgUpdateOncePerDay = (int)rkconfig.GetValue("UpdateOncePerDay", 0);
                this.cfgUpdateRadWhenAS = (int)rkconfig.GetValue("UpdateRadWhenAS", 1);
                this.cfgUpdateRadAuto = (int)rkconfig.GetValue("UpdateRadAutomatic", 0);
                this.cfgUpdateRadWhenActiveOnly = (int)rkconfig.GetValue("UpdateRadWhenActiveConnOnly", 0);
                this.cfgUpdateRadOncePerHour = (int)rkconfig.GetValue("UpdateRadOnePerHour", 0);
                this.cfgUpdateNoUpdateInRoaming = (int)rkconfig.GetValue("UpdateNoUpdateInRoaming", 1);
                this.cfgUpdatePlaySound = (int)rkconfig.GetValue("UpdatePlaySound", 1);
                rkconfig.Close();
            }
            catch (Exception ex)
            {
                // something wrong... report error
                Protocol.WriteLine("Konfiguraci [Sync] nelze načíst. " + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Konfiguraci nelze načíst. Aplikaci ukončete a spusťte znovu. Pokud problém přetrvává restartujte vaše zařízení.", "Jaltatra", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Saves the sync options as DWORDs under the same value names that ReadSyncSettings reads,
        /// so the two lists must change together.
        /// </summary>
        public void WriteSyncSettings()
        {
            // save configuration
            try
            {
                // OpenSubKey returns null if the key does not exist; the first SetValue then
                // throws and ends in the error branch.
                RegistryKey rkconfig = Registry.CurrentUser.OpenSubKey("Software\\SelvaTec\\Jaltatra", true);
                rkconfig.SetValue("UpdateWhenAS", this.cfgUpdateWhenAS, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateAutomatic", this.cfgUpdateAuto, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateWhenActiveConnOnly", this.cfgUpdateWhenActiveOnly, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateOncePerDay", this.cfgUpdateOncePerDay, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateRadWhenAS", this.cfgUpdateRadWhenAS, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateRadAutomatic", this.cfgUpdateRadAuto, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateRadWhenActiveConnOnly", this.cfgUpdateRadWhenActiveOnly, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateRadOnePerHour", this.cfgUpdateRadOncePerHour, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdateNoUpdateInRoaming", this.cfgUpdateNoUpdateInRoaming, RegistryValueKind.DWord);
                rkconfig.SetValue("UpdatePlaySound", this.cfgUpdatePlaySound, RegistryValueKind.DWord);
                rkconfig.Close();
                // The sync thread is restarted only after every value has been written, so it
                // picks up the complete new settings.
                RestartMainSyncThread();
            }
            catch (Exception ex)
            {
                // something wrong... report error
                Protocol.WriteLine("Konfiguraci [Sync] nelze zapsat. " + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Konfiguraci nelze zapsat. Aplikaci ukončete a spusťte znovu. Pokud problém přetrvává restartujte vaše zařízení.", "Jaltatra", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Loads the display options; both notification options default to on (1) and wind in m/s
        /// defaults to off (0).
        /// </summary>
        public void ReadDisplaySettings()
        {
            // load configuration
            try
            {
                RegistryKey rkconfig = Registry.CurrentUser.CreateSubKey("Software\\SelvaTec\\Jaltatra");
                this.cfgDisplayWindInMS = (int)rkconfig.GetValue("DisplayWindInMS", 0);
                this.cfgDisplayNotifyValid = (int)rkconfig.GetValue("DisplayNotifyValid", 1);
                this.cfgDisplayNotifyConnect = (int)rkconfig.GetValue("DisplayNotifyConnect", 1);
                rkconfig.Close();
            }
            catch (Exception ex)
            {
                // something wrong... report error
                Protocol.WriteLine("Konfiguraci [Disp] nelze načíst. " + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Konfiguraci nelze načíst. Aplikaci ukončete a spusťte znovu. Pokud problém přetrvává restartujte vaše zařízení.", "Jaltatra", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Unlike WriteSyncSettings, this does not restart the sync thread after saving.
        /// </summary>
        public void WriteDisplaySettings()
        {
            // save configuration
            try
            {
                RegistryKey rkconfig = Registry.CurrentUser.OpenSubKey("Software\\SelvaTec\\Jaltatra", true);
                rkconfig.SetValue("DisplayWindInMS", this.cfgDisplayWindInMS, RegistryValueKind.DWord);
                rkconfig.SetValue("DisplayNotifyValid", this.cfgDisplayNotifyValid, RegistryValueKind.DWord);
                rkconfig.SetValue("DisplayNotifyConnect", this.cfgDisplayNotifyConnect, RegistryValueKind.DWord);
                rkconfig.Close();
            }
            catch (Exception ex)
            {
                // something wrong... report error
                Protocol.WriteLine("Konfiguraci [Disp] nelze zapsat. " + ex.Message + "\n" + ex.StackTrace);
                MessageBox.Show("Konfiguraci nelze zapsat. Aplikaci ukončete a spusťte znovu. Pokud problém přetrvává restartujte vaše zařízení.", "Jaltatra", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Restores the window and the taskbar when another application comes to the front. The
        /// form briefly takes mouse capture so GetCapture returns its handle, which is then
        /// compared with the parent of the foreground window.
        /// </summary>
        private void Page1_Deactivate(object sender, EventArgs e)
        {
            // check if Jaltatra application goes to background
            IntPtr h = GetForegroundWindow();
            this.Capture = true;
            IntPtr hc = GetCapture();
            this.Capture = false;
            IntPtr hPar = GetParent(h);
            // A foreground window whose parent is this form counts as part of the application, so
            // nothing changes.
            if (hPar != hc && doNotDeactivateStuff == false)
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                ShowTaskbar();
            }
            // Cleared on every deactivation, so the flag suppresses exactly one.
            doNotDeactivateStuff = false;
        }

        private void menuItemAbout_Click(object sender, System.EventArgs e)
        {
            AboutDialog about = new AboutDialog();
            about.ShowDialog();
        }

        private void menuItemSettingsDisplay_Click(object sender, System.EventArgs e)
        {
            DisplaySettingsForm form = new DisplaySettingsForm(this);
            form.ShowDialog();
        }

        /// <summary>
        /// Up and Down turn pages only while the matching page button is enabled. Left and Right
        /// always call the previous/next handlers.
        /// </summary>
        private void Page1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                if (buttonPagePrev.Enabled)
                {
                    buttonPagePrev_Click(sender, e);
                }
            }
            if (e.KeyCode == Keys.Down)
            { 
                if(buttonPageNext.Enabled)
                {
                    buttonPageNext_Click(sender, e);
                }
            }
            if (e.KeyCode == Keys.Left)
            {
                buttonPrev_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right)
            {
                buttonNext_Click(sender, e);
            }
        }

        /// <summary>
        /// The combo box and the list view forward only Left and Right, leaving Up and Down to the
        /// control itself.
        /// </summary>
        private void comboBoxCity_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                buttonPrev_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right)
            {
                buttonNext_Click(sender, e);
            }
        }

        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                buttonPrev_Click(sender, e);
            }
            if (e.KeyCode == Keys.Right)
            {
                buttonNext_Click(sender, e);
            }
        }
    }
}
