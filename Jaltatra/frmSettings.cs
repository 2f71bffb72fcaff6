/*
 * Three settings forms pass values between their controls and either the device registry or fields
 * on a Page1 instance. In each form, Load fills the controls, Save writes the values back and
 * closes, and Cancel closes without writing. The system form reads the connection manager GPRS
 * setting, the startup shortcut and the Today item keys. Load records the Today item state in
 * todayInstalled and todayActive, and Save compares the check boxes with those flags, so Save must
 * follow Load on the same instance. The display form copies three flags to Page1 and asks it to
 * persist them and refresh. The city form lists the cities of mainForm.DataMgr and sets its
 * currentCity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Reflection;
 


namespace Jaltatra
{
    #region class SystemSettingsForm
    public class SystemSettingsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.MainMenu mainMenu;
        /// <summary>
        /// When checked, a startup shortcut should exist, and Save creates or deletes the file to
        /// match.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxAutostart;
        private System.Windows.Forms.CheckBox checkBoxInstallToday;
        private System.Windows.Forms.CheckBox checkBoxActivateToday;
        private System.Windows.Forms.MenuItem menuItemSave;
        private System.Windows.Forms.MenuItem menuItemCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Within these forms this is used only to broadcast a message after the Today item's
        /// Enabled value changes; coredll.dll is the Windows CE core library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Set by Load when the Today item key exists under LocalMachine. Save installs only when
        /// this is false and uninstalls only when it is true.
        /// </summary>
        public bool todayInstalled = false;
        /// <summary>
        /// Set by Load from the Enabled value. Save and DeactivateToday change Enabled only when it
        /// differs from the wanted state, so an unchanged state sends no broadcast.
        /// </summary>
        public bool todayActive = false;

        /// <summary>
        /// Save uses this to write the forecast to the registry before the Today item is enabled.
        /// </summary>
        private Page1 mainForm;

        /// <summary>
        /// Leaves mainForm null, so the activation path in Save needs the Page1 constructor.
        /// </summary>
        public SystemSettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Stores mainForm before InitializeComponent, so it is already set when Load or any
		/// control event runs.
		/// </summary>
		public SystemSettingsForm( Page1 mainForm )
		{
            this.mainForm = mainForm;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs three steps, GPRS settings, startup shortcut and Today item, each in its own try,
		/// so a failure in one still lets the later ones run.
		/// </summary>
		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
                // zapsat zmeny do registry
                try
                {
                    string s = "Comm\\ConnMgr\\Planner\\Settings";
                    // The key is opened for writing. If it does not exist, nothing is created and
                    // the GPRS step is skipped.
                    RegistryKey rkp = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(s, true);
                    if (rkp != null)
                    {
                        // The new SuspendResume value is written with the same registry kind the
                        // system already uses, either a one-element string array or a plain
                        // string, so the stored type never changes.
                        RegistryValueKind kind = rkp.GetValueKind("SuspendResume");

                        object o2 = null;
                        if (kind == RegistryValueKind.MultiString)
                        {
                            if (checkBoxGprs.Checked == true)
                                o2 = new string[] { "GPRS_bye_if_device_off" };
                            else
                                o2 = new string[] { "~GPRS!" };
                        }
                        else
                        {
                            if (checkBoxGprs.Checked == true)
                                o2 = "GPRS_bye_if_device_off";
                            else
                                o2 = "~GPRS!";
                        }

                        // CacheTime is written only when disconnection is on, and the track bar
                        // keeps it within 60 to 300. When disconnection is off, the old CacheTime
                        // value stays in the registry.
                        if (checkBoxGprs.Checked == true)
                        {
                            rkp.SetValue("SuspendResume", o2, kind);
                            rkp.SetValue("CacheTime", trackBarGprs.Value, RegistryValueKind.DWord);
                            rkp.Close();
                        }
                        else
                        {
                            rkp.SetValue("SuspendResume", o2, kind);
                            rkp.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged with its stack trace and also shown to the user; the
                    // sys1 tag identifies this step.
                    Protocol.WriteLine("Jaltatra [sys1]. " + ex.Message + "\n" + ex.StackTrace);
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Jaltatra [sys1]");
                }



                try
				{
                    // nastaveni autostartu programu
					string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
					// The shortcut name is fixed, so Load finds the file by the same path.
					string s = folder + "\\Jaltatra.lnk";
                    if (checkBoxAutostart.Checked == true)
					{
						// Any existing shortcut is removed and rewritten, so its target always
						// follows the current install folder.
						if (File.Exists(s))
						{
							File.Delete(s);
						}

						// ziskat cestu k aplikaci
						Module[] mi = Assembly.GetExecutingAssembly().GetModules();
						// The install folder is taken from the directory of the first module of
						// the running assembly.
						string path = System.IO.Path.GetDirectoryName(mi[0].FullyQualifiedName);
						
                        // The shortcut is a single ASCII text line. The exe path is quoted so a
                        // folder with spaces still works, and -startup is passed to the program.
                        string t = "57#\"" + path + "\\Jaltatra.exe\" -startup";

						// vytvorit zastupce
						FileStream fs = new FileStream(s, FileMode.Create, FileAccess.Write);
						// FileMode.Create truncates any existing file, so writing starts on an
						// empty file.
						fs.Position = 0;
						StreamWriter sw = new StreamWriter(fs, Encoding.ASCII);
						sw.WriteLine(t);
						// Closing the writer flushes the line and also closes fs, so the later
						// fs.Close has nothing left to do.
						sw.Close();
						fs.Close();
					}
					else
					{
						// pokud existuje zastupce, tak jej smazat
						if (File.Exists(s))
						{
							File.Delete(s);
						}
					}
				}
                catch (Exception ex)
				{
                    // Same log-and-show handling as sys1, tagged sys2 for the shortcut step.
                    Protocol.WriteLine("Jaltatra [sys2]. " + ex.Message + "\n" + ex.StackTrace);
					System.Windows.Forms.MessageBox.Show(ex.Message, "Jaltatra  [sys2]");
				}

			
            // nastaveni modulu obrazovky Dnes
            string key = "Software\\SelvaTec\\Jaltatra\\Today\\";
            // The install box chooses between the install and activate branch and the removal
            // branch. The key variable is reassigned along the way, so each block sets the path it
            // needs before using it.
            if (checkBoxInstallToday.Checked == true)
            {
                // Installation runs only if Load found no Today item key, so an existing item
                // keeps its height and other values.
                if (todayInstalled == false)
                {
                    // All installing writes share one try. A failure after the first write leaves
                    // the values written so far in place and reports sys3.
                    try
                    {
                        // Panel height is doubled on tall screens. For example, a 640-pixel-high
                        // screen gets 120 and a 320-pixel-high screen gets 60.
                        int height = 60;
                        if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > 600)
                        {
                            height = 120;
                        }
                        
                        // CreateSubKey opens the key if it already exists, so these writes
                        // overwrite values left from before.
                        RegistryKey rkt = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
                        rkt.SetValue("Height", height, RegistryValueKind.DWord);
                        rkt.Close();

                        rkt = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
                        // Updated is reset to 0 on every fresh install.
                        rkt.SetValue("Updated", 0, RegistryValueKind.DWord);
                        rkt.Close();

                        // Same module-based folder lookup as the autostart step, so
                        // JaltatraTodayItem.exe is expected beside the main program.
                        Module[] mi = Assembly.GetExecutingAssembly().GetModules();
                        string path = System.IO.Path.GetDirectoryName(mi[0].FullyQualifiedName);
                        string exe = path + "\\JaltatraTodayItem.exe";

                        rkt = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key);
                        rkt.SetValue("Exe", exe, RegistryValueKind.String);
                        rkt.Close();

                        // From here key points at the system Today item key under LocalMachine,
                        // while the program values above went under CurrentUser.
                        key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                        rkt = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key);
                        rkt.SetValue("DLL", "\\Windows\\JaltatraToday.dll", RegistryValueKind.String);
                        // The item is registered disabled. Only the activation step below sets
                        // Enabled to 1.
                        rkt.SetValue("Enabled", 0, RegistryValueKind.DWord);
                        // These numbers are written as they stand; Load reads back only Enabled
                        // from this key.
                        rkt.SetValue("Flags", 1234, RegistryValueKind.DWord);
                        rkt.SetValue("Name", "Jaltatra", RegistryValueKind.String);
                        rkt.SetValue("Options", 0, RegistryValueKind.DWord);
                        rkt.SetValue("Selectability", 2, RegistryValueKind.DWord);
                        rkt.SetValue("Type", 4, RegistryValueKind.DWord);
                        rkt.SetValue("Order", 3, RegistryValueKind.DWord);
                        rkt.Close();
                    }
                    catch (Exception ex)
                    {
                        Protocol.WriteLine("Jaltatra [sys3]. " + ex.Message + "\n" + ex.StackTrace);
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Jaltatra  [sys3]");
                    }
                }

                // Activation is checked only while install is checked, so one Save can install and
                // then activate, in that order.
                if (checkBoxActivateToday.Checked == true)
                {
                    // When Load already saw the item enabled, nothing is written or broadcast.
                    if (todayActive == false)
                    {
                        // The forecast is written to the registry before the item is enabled.
                        mainForm.WriteForecastToRegistry();

                        // aktivace modulu obrazovky Dnes
                        try
                        {
                            // Failures in activation, deactivation and removal are ignored with no
                            // log or message, unlike the sys1 to sys3 blocks.
                            key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                            // If installation failed above and the key is missing, OpenSubKey
                            // returns null and the next call throws into the empty catch, so no
                            // activation happens.
                            RegistryKey rkt = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true);
                            rkt.SetValue("Enabled", 1, RegistryValueKind.DWord);
                            rkt.Close();

                            // The broadcast handle sends the message to every top-level window.
                            IntPtr HWND_BROADCAST = new IntPtr(65535);
                            // The broadcast is sent after Enabled is written and the key is
                            // closed, so receivers read the new value. Every path that changes
                            // Enabled sends the same message.
                            SendMessage(HWND_BROADCAST, 0x1a, 242, 0);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // Unchecking only activation keeps the registration and just sets Enabled to
                    // 0.
                    if (todayActive == true)
                    {
                        // deaktivace modulu obrazovky Dnes
                        try
                        {
                            key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                            RegistryKey rkt = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true);
                            rkt.SetValue("Enabled", 0, RegistryValueKind.DWord);
                            rkt.Close();

                            IntPtr HWND_BROADCAST = new IntPtr(65535);
                            SendMessage(HWND_BROADCAST, 0x1a, 242, 0);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            else
            {
                // On removal the item is first disabled and broadcast, then both registry keys are
                // deleted.
                if (todayActive == true)
                {
                    // deaktivace modulu obrazovky Dnes
                    try
                    {
                        key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                        RegistryKey rkt = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true);
                        rkt.SetValue("Enabled", 0, RegistryValueKind.DWord);
                        rkt.Close();

                        IntPtr HWND_BROADCAST = new IntPtr(65535);
                        SendMessage(HWND_BROADCAST, 0x1a, 242, 0);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Uninstall runs only if Load found the item. DeleteSubKeyTree removes each key
                // together with all its values and subkeys.
                if (todayInstalled == true)
                {
                    // odinstalace modulu obrazovky Dnes
                    try
                    {
                        // The CurrentUser settings are removed first. If that throws, the
                        // LocalMachine item key is left in place.
                        key = "Software\\SelvaTec\\Jaltatra\\Today\\";
                        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key);

                        key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                        Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

			// The form closes whatever happened in the steps above.
			Close();
		}

        /// <summary>
        /// Closes without writing anything, so changes made to the boxes are discarded.
        /// </summary>
        private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

        /// <summary>
        /// This acts only when todayActive is true, and only Load sets todayActive. If Load has not
        /// run, nothing happens.
        /// </summary>
        public void DeactivateToday()
        {
            if (todayActive == true)
            {
                // deaktivace modulu obrazovky Dnes
                try
                {
                    string key = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                    RegistryKey rkt = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, true);
                    rkt.SetValue("Enabled", 0, RegistryValueKind.DWord);
                    rkt.Close();

                    IntPtr HWND_BROADCAST = new IntPtr(65535);
                    SendMessage(HWND_BROADCAST, 0x1a, 242, 0);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Setting the check boxes here fires their CheckStateChanged handlers. When the Today item
        /// is installed, the autostart box ends up checked even if no shortcut exists.
        /// </summary>
        public void SystemSettingsForm_Load(object sender, System.EventArgs e)
        {
            // The shortcut that Save writes into the Startup special folder.
            string ss = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup) + "\\Jaltatra.lnk";
            if (File.Exists(ss))
            {
                checkBoxAutostart.Checked = true;
            }
            else
            {
                checkBoxAutostart.Checked = false;
            }

            // One try covers both reads, so a failure while reading the Today item also skips the
            // GPRS settings.
            try
            {
                // nacteni nastaveni modulu Dnes z registry
                string s = "Software\\Microsoft\\Today\\Items\\Jaltatra";
                // Opened read-only. A null result means no Today item is registered.
                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(s);
                if (rk != null)
                {
                    checkBoxInstallToday.Checked = true;
                    todayInstalled = true;

                    // Any nonzero Enabled value counts as active. A missing value counts as
                    // inactive.
                    bool b = (int)rk.GetValue("Enabled", 0) != 0;

                    checkBoxActivateToday.Checked = b;
                    todayActive = b;

                    rk.Close();
                }
                else
                {
                    // todayActive keeps its initial false here. Unchecking install also fires its
                    // handler, which unchecks activation again.
                    todayInstalled = false;
                    checkBoxInstallToday.Checked = false;
                    checkBoxActivateToday.Checked = false;
                }

                s = "Comm\\ConnMgr\\Planner\\Settings";
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(s);
                if (rk != null)
                {
                    // The stored kind selects how the value is read, matching Save, which writes
                    // back the same kind.
                    RegistryValueKind kind = rk.GetValueKind("SuspendResume");
                    string s1 = "";
                    if (kind == RegistryValueKind.MultiString)
                    {
                        // A multi-string with no entries makes o[0] throw, which ends Load through
                        // the catch and leaves the GPRS controls as the designer set them.
                        string[] o = (string[])rk.GetValue("SuspendResume", "~GPRS!");
                        // Only the first string of a multi-string value is compared.
                        s1 = o[0];
                    }
                    else
                    {
                        s1 = (string)rk.GetValue("SuspendResume", "~GPRS!");
                    }

                    // Only these two exact strings are recognised, and == compares them
                    // case-sensitively.
                    if (s1 == "~GPRS!")
                    {
                        checkBoxGprs.Checked = false;
                        trackBarGprs.Enabled = false;
                    }
                    else if (s1 == "GPRS_bye_if_device_off")
                    {
                        checkBoxGprs.Checked = true;
                        trackBarGprs.Enabled = true;
                        // The value is clamped to the track bar range, because assigning a value
                        // outside Minimum and Maximum throws. For example, 30 becomes 60, 600
                        // becomes 300, and a missing value gives 120.
                        int val = (int)rk.GetValue("CacheTime", 120);
                        if (val < 60)
                            val = 60;
                        if (val > 300)
                            val = 300;
                        // Assigning a new Value fires trackBarGprs_ValueChanged, which updates
                        // labelGprs. For example, 60 equals the designer value, so no event fires,
                        // but the label already reads 60.
                        trackBarGprs.Value = val;
                    }
                    else
                    {
                        // An unrecognised value disables the check box. If Save runs, it then
                        // writes "~GPRS!" because the box is unchecked.
                        checkBoxGprs.Checked = false;
                        checkBoxGprs.Enabled = false;
                        trackBarGprs.Enabled = false;
                    }

                    rk.Close();
                }
            }
            catch (Exception)
			{
            }
        }

        /// <summary>
        /// The three boxes keep one rule: active implies installed, and installed implies
        /// autostart. Each handler only sets boxes in the direction of that rule, so the events
        /// they trigger in each other always settle.
        /// </summary>
        private void checkBoxInstallToday_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Checking install also checks autostart, so a Today item is never saved without the
            // startup shortcut.
            if (checkBoxInstallToday.Checked == true)
            {
                checkBoxAutostart.Checked = true;
            }
            else
            {
                // Unchecking install also unchecks active, because an active item must be
                // installed.
                checkBoxActivateToday.Checked = false;
            }
        }

        /// <summary>
        /// Unchecking activation changes no other box; only checking it pulls install and autostart
        /// on.
        /// </summary>
        private void checkBoxActivateToday_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBoxActivateToday.Checked == true)
            {
                checkBoxInstallToday.Checked = true;
                // This line is needed when install was already checked, because then no install
                // event fires and autostart would not be set by it.
                checkBoxAutostart.Checked = true;
            }
        }

        /// <summary>
        /// Turning autostart off turns off both Today options.
        /// </summary>
        private void checkBoxAutostart_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Checking autostart changes nothing else.
            if (checkBoxAutostart.Checked == false)
            {
                // Unchecking install fires its handler, which unchecks activation too. The next
                // line covers the case where install was already unchecked and no event fires.
                checkBoxInstallToday.Checked = false;
                checkBoxActivateToday.Checked = false;
            }
        }

        private void trackBarGprs_ValueChanged(object sender, System.EventArgs e)
        {
            // The label shows the delay in seconds and is updated on every value change.
            labelGprs.Text = trackBarGprs.Value.ToString();
        }

        /// <summary>
        /// The slider keeps its value while disabled, so checking the box again restores the last
        /// position.
        /// </summary>
        private void checkBoxGprs_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBoxGprs.Checked == true)
            {
                trackBarGprs.Enabled = true;
            }
            else
            {
                trackBarGprs.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the designer container if one was set, then the base form resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxGprs;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelGprs;
        private System.Windows.Forms.TrackBar trackBarGprs;


        /// <summary>
        /// Wires Load and the change handlers of the check boxes and the slider. The track bar
        /// starts at 60 within 60 to 300 and moves by 5 for small and 30 for large steps.
        /// </summary>
        private void InitializeComponent()
		{
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.checkBoxAutostart = new System.Windows.Forms.CheckBox();
            this.checkBoxInstallToday = new System.Windows.Forms.CheckBox();
            this.checkBoxActivateToday = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxGprs = new System.Windows.Forms.CheckBox();
            this.trackBarGprs = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelGprs = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemSave);
            this.mainMenu.MenuItems.Add(this.menuItemCancel);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Text = "Uložit";
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Zrušit";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // checkBoxAutostart
            // 
            this.checkBoxAutostart.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxAutostart.Location = new System.Drawing.Point(2, 4);
            this.checkBoxAutostart.Name = "checkBoxAutostart";
            this.checkBoxAutostart.Size = new System.Drawing.Size(230, 16);
            this.checkBoxAutostart.TabIndex = 0;
            this.checkBoxAutostart.Text = "Spouštět Jaltatra automaticky";
            this.checkBoxAutostart.CheckStateChanged += new System.EventHandler(this.checkBoxAutostart_CheckStateChanged);
            // 
            // checkBoxInstallToday
            // 
            this.checkBoxInstallToday.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxInstallToday.Location = new System.Drawing.Point(2, 36);
            this.checkBoxInstallToday.Name = "checkBoxInstallToday";
            this.checkBoxInstallToday.Size = new System.Drawing.Size(230, 16);
            this.checkBoxInstallToday.TabIndex = 1;
            this.checkBoxInstallToday.Text = "Povolit modul obrazovky Dnes";
            this.checkBoxInstallToday.CheckStateChanged += new System.EventHandler(this.checkBoxInstallToday_CheckStateChanged);
            // 
            // checkBoxActivateToday
            // 
            this.checkBoxActivateToday.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxActivateToday.Location = new System.Drawing.Point(23, 54);
            this.checkBoxActivateToday.Name = "checkBoxActivateToday";
            this.checkBoxActivateToday.Size = new System.Drawing.Size(209, 16);
            this.checkBoxActivateToday.TabIndex = 2;
            this.checkBoxActivateToday.Text = "Nastavit jako aktivní";
            this.checkBoxActivateToday.CheckStateChanged += new System.EventHandler(this.checkBoxActivateToday_CheckStateChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label2.Location = new System.Drawing.Point(2, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 2);
            this.label2.Text = "label2";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label1.Location = new System.Drawing.Point(2, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(235, 2);
            this.label1.Text = "label1";
            // 
            // checkBoxGprs
            // 
            this.checkBoxGprs.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxGprs.Location = new System.Drawing.Point(2, 90);
            this.checkBoxGprs.Name = "checkBoxGprs";
            this.checkBoxGprs.Size = new System.Drawing.Size(230, 16);
            this.checkBoxGprs.TabIndex = 5;
            this.checkBoxGprs.Text = "Automatické odpojení GPRS/EDGE";
            this.checkBoxGprs.CheckStateChanged += new System.EventHandler(this.checkBoxGprs_CheckStateChanged);
            // 
            // trackBarGprs
            // 
            this.trackBarGprs.LargeChange = 30;
            this.trackBarGprs.Location = new System.Drawing.Point(129, 108);
            this.trackBarGprs.Maximum = 300;
            this.trackBarGprs.Minimum = 60;
            this.trackBarGprs.Name = "trackBarGprs";
            this.trackBarGprs.Size = new System.Drawing.Size(100, 16);
            this.trackBarGprs.SmallChange = 5;
            this.trackBarGprs.TabIndex = 9;
            this.trackBarGprs.TickFrequency = 60;
            this.trackBarGprs.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarGprs.Value = 60;
            this.trackBarGprs.ValueChanged += new System.EventHandler(this.trackBarGprs_ValueChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(66, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 16);
            this.label4.Text = "sekundách";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(25, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(19, 16);
            this.label5.Text = "po";
            // 
            // labelGprs
            // 
            this.labelGprs.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelGprs.Location = new System.Drawing.Point(40, 108);
            this.labelGprs.Name = "labelGprs";
            this.labelGprs.Size = new System.Drawing.Size(26, 16);
            this.labelGprs.Text = "60";
            this.labelGprs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SystemSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.labelGprs);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.trackBarGprs);
            this.Controls.Add(this.checkBoxGprs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxActivateToday);
            this.Controls.Add(this.checkBoxInstallToday);
            this.Controls.Add(this.checkBoxAutostart);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "SystemSettingsForm";
            this.Text = "Systémové nastavení";
            this.Load += new System.EventHandler(this.SystemSettingsForm_Load);
            this.ResumeLayout(false);

		}
		#endregion
    }
    #endregion

    #region class DisplaySettingsForm
    /// <summary>
    /// This form edits display flags held on Page1. It must be built with the Page1 constructor,
    /// because Load and Save use mainForm, which the parameterless constructor leaves null.
    /// </summary>
    public class DisplaySettingsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.CheckBox checkBoxUseMS;
        private System.Windows.Forms.MenuItem menuItemSave;
        private System.Windows.Forms.MenuItem menuItemCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the three display flags that this form reads in Load and writes in Save.
        /// </summary>
        private Page1 mainForm;

        public DisplaySettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public DisplaySettingsForm(Page1 mainForm)
        {
            this.mainForm = mainForm;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        /// <summary>
        /// Each flag can only be written as 0 or 1 here.
        /// </summary>
        private void menuItemSave_Click(object sender, System.EventArgs e)
        {
            // Flags are stored as 1 or 0, and Load treats only 1 as checked.
            mainForm.cfgDisplayWindInMS = checkBoxUseMS.Checked ? 1 : 0;
            mainForm.cfgDisplayNotifyValid = checkBoxNotifyValid.Checked ? 1 : 0;
            mainForm.cfgDisplayNotifyConnect = checkBoxNotifyConnect.Checked ? 1 : 0;
            // The settings are persisted before the cities are refreshed, and the refresh makes
            // the new wind unit take effect.
            mainForm.WriteDisplaySettings();
            // RefreshCities runs after WriteDisplaySettings, so it works from the values just
            // stored.
            mainForm.RefreshCities();
            Close();
        }

        private void menuItemCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        public void DisplaySettingsForm_Load(object sender, System.EventArgs e)
        {
            // Any stored value other than 1, such as 2, shows unchecked, and Save then writes it
            // back as 0.
            checkBoxUseMS.Checked = mainForm.cfgDisplayWindInMS == 1;
            checkBoxNotifyValid.Checked = mainForm.cfgDisplayNotifyValid == 1;
            checkBoxNotifyConnect.Checked = mainForm.cfgDisplayNotifyConnect == 1;
        }

        /// <summary>
        /// Releases the designer container if one was set, then the base form resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBoxNotifyValid;
        private System.Windows.Forms.CheckBox checkBoxNotifyConnect;


        /// <summary>
        /// Only Save, Cancel and Load are wired. The three check boxes have no change handlers, so
        /// their states are independent of each other.
        /// </summary>
        private void InitializeComponent()
		{
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.checkBoxUseMS = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxNotifyValid = new System.Windows.Forms.CheckBox();
            this.checkBoxNotifyConnect = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemSave);
            this.mainMenu.MenuItems.Add(this.menuItemCancel);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Text = "Uložit";
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Zrušit";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // checkBoxUseMS
            // 
            this.checkBoxUseMS.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxUseMS.Location = new System.Drawing.Point(2, 20);
            this.checkBoxUseMS.Name = "checkBoxUseMS";
            this.checkBoxUseMS.Size = new System.Drawing.Size(230, 16);
            this.checkBoxUseMS.TabIndex = 0;
            this.checkBoxUseMS.Text = "Sílu větru zobrazovat v [m/s]";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 16);
            this.label1.Text = "Jednotky";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label2.Location = new System.Drawing.Point(1, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 2);
            this.label2.Text = "label2";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label3.Location = new System.Drawing.Point(2, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(235, 2);
            this.label3.Text = "label3";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(232, 16);
            this.label4.Text = "Potvrzování (při manuální aktualizaci dat)";
            // 
            // checkBoxNotifyValid
            // 
            this.checkBoxNotifyValid.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxNotifyValid.Location = new System.Drawing.Point(2, 60);
            this.checkBoxNotifyValid.Name = "checkBoxNotifyValid";
            this.checkBoxNotifyValid.Size = new System.Drawing.Size(230, 16);
            this.checkBoxNotifyValid.TabIndex = 4;
            this.checkBoxNotifyValid.Text = "Upozornění na aktuálnost dat";
            // 
            // checkBoxNotifyConnect
            // 
            this.checkBoxNotifyConnect.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxNotifyConnect.Location = new System.Drawing.Point(2, 79);
            this.checkBoxNotifyConnect.Name = "checkBoxNotifyConnect";
            this.checkBoxNotifyConnect.Size = new System.Drawing.Size(230, 16);
            this.checkBoxNotifyConnect.TabIndex = 5;
            this.checkBoxNotifyConnect.Text = "Upozornění před připojením k Internetu";
            // 
            // DisplaySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxNotifyConnect);
            this.Controls.Add(this.checkBoxNotifyValid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxUseMS);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "DisplaySettingsForm";
            this.Text = "Nastavení zobrazení";
            this.Load += new System.EventHandler(this.DisplaySettingsForm_Load);
            this.ResumeLayout(false);

		}
		#endregion
    }
    #endregion

    #region class CitySettingsForm
    /// <summary>
    /// Chooses the city of the forecast among the cities of jaltatra.dat. Like DisplaySettingsForm
    /// it must be built with the Page1 constructor.
    /// </summary>
    public class CitySettingsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.ListBox listBoxCities;
        private System.Windows.Forms.MenuItem menuItemSave;
        private System.Windows.Forms.MenuItem menuItemCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Supplies DataMgr, whose citiesOrdinal list and cities table fill the list box and whose
        /// currentCity Save sets.
        /// </summary>
        private Page1 mainForm;

        /// <summary>
        /// This is the only constructor, so a Page1 is always supplied.
        /// </summary>
        public CitySettingsForm(Page1 mainForm)
        {
            this.mainForm = mainForm;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        private void menuItemSave_Click(object sender, System.EventArgs e)
        {
            // The list holds the cities in the order of citiesOrdinal, so the index gives the id.
            if (listBoxCities.SelectedIndex >= 0)
            {
                // The index can be used directly because Load adds exactly one entry per id in
                // citiesOrdinal order, and nothing else changes the list.
                mainForm.DataMgr.currentCity = (string)mainForm.DataMgr.citiesOrdinal[listBoxCities.SelectedIndex];
                // The refresh runs only when a city was chosen; with no selection the current city
                // stays as it was.
                mainForm.RefreshCities();
            }
            Close();
        }

        private void menuItemCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        public void CitySettingsForm_Load(object sender, System.EventArgs e)
        {
            // "name, id" as in the combo box of the city panel
            foreach (string city in mainForm.DataMgr.citiesOrdinal)
            {
                // cities maps an id to its name, so for an id X whose name is N the entry reads
                // "N, X".
                listBoxCities.Items.Add((string)mainForm.DataMgr.cities[city] + ", " + city);
            }
            // IndexOf gives -1 when currentCity is not in the list, which leaves no item selected,
            // so Save then keeps the old city.
            listBoxCities.SelectedIndex = mainForm.DataMgr.citiesOrdinal.IndexOf(mainForm.DataMgr.currentCity);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Only Save, Cancel and Load are wired. The list box has no selection handler, so a chosen
        /// item takes effect only on Save.
        /// </summary>
        private void InitializeComponent()
		{
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.listBoxCities = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemSave);
            this.mainMenu.MenuItems.Add(this.menuItemCancel);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Text = "Uložit";
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Zrušit";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // listBoxCities
            // 
            this.listBoxCities.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.listBoxCities.Location = new System.Drawing.Point(2, 20);
            this.listBoxCities.Name = "listBoxCities";
            this.listBoxCities.Size = new System.Drawing.Size(234, 240);
            this.listBoxCities.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 16);
            this.label1.Text = "Místo předpovědi";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label2.Location = new System.Drawing.Point(1, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 2);
            this.label2.Text = "label2";
            // 
            // CitySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.listBoxCities);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "CitySettingsForm";
            this.Text = "Nastavení místa";
            this.Load += new System.EventHandler(this.CitySettingsForm_Load);
            this.ResumeLayout(false);

		}
		#endregion
    }
    #endregion
}
