/*
 * Holds the state of a Windows Forms page for Windows CE: its child controls and menu items, a set
 * of public integer settings, flags and a thread field for background work, and integer
 * notification handles. It also declares native functions from coredll, the Windows CE system
 * library, for window handling, named events, waits and user-notification lookup. Dispose releases
 * the components container before the base form, so anything registered in that container is freed
 * with the page. No field gets a value here, so references start null, bools false and ints zero
 * until other code assigns them.
 */
namespace Jaltatra
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Microsoft.WindowsCE.Forms;
    using Microsoft.WindowsMobile.Status;
    using System.Threading;
    using System.Runtime.InteropServices;

    public partial class Page1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 6 is the Win32 show command that minimizes a window, the kind of value ShowWindow takes
        /// in its nCmdShow parameter.
        /// </summary>
        private const int SW_MINIMIZED = 6;

        /// <summary>
        /// WaitForSingleObject returns 0 when the handle it waits on is signaled, so a result equal
        /// to this constant means the wait succeeded rather than timing out or failing.
        /// </summary>
        private const int WAIT_OBJECT_0 = 0;

        /// <summary>
        /// Container released by Dispose; it can stay null, which Dispose checks before touching
        /// it.
        /// </summary>
        private IContainer components;

        private AlphaPictureBox imageClose;

        private AlphaLabel labelTitle;

        private Panel panelCity;

        private ListView listView;

        private ColumnHeader Date;

        private ColumnHeader Temp;

        private ColumnHeader Wind;

        private ColumnHeader Precip;

        private ColumnHeader Press;

        private ColumnHeader Clouds;

        private AlphaLabel labelNextSyncText;

        private AlphaLabel labelNextSyncTime;

        private ContextMenu contextMenu;

        private MenuItem menuItemRefresh;

        private MenuItem menuItem1;

        private MenuItem menuItemMinimize;

        private MenuItem menuItemExit;

        private Notification notification;

        private XPanel panelMain;

        private AlphaPictureBox imageMain;

        private AlphaLabel labelCity;

        private AlphaLabel labelTopLine;

        private Panel panelRadar;

        private AlphaPictureBox imageRadar;

        private AlphaLabel labelSyncText;

        private AlphaLabel labelSyncTime;

        private AlphaLabel labelMainTemp;

        private AlphaLabel divider12;

        private AlphaLabel labelMainPresure;

        private AlphaLabel labelMainWind;

        private AlphaLabel labelMainPrecip;

        private AlphaPictureBox imageMainS1;

        private AlphaLabel labelMainS1Hdr;

        private AlphaLabel labelMainS1Presure;

        private AlphaLabel labelMainS1Wind;

        private AlphaLabel labelMainS1Precip;

        private AlphaLabel labelMainS1Temp;

        private AlphaLabel labelMainS2Presure;

        private AlphaLabel labelMainS2Wind;

        private AlphaLabel labelMainS2Precip;

        private AlphaLabel labelMainS2Temp;

        private AlphaPictureBox imageMainS2;

        private AlphaLabel labelMainS2Hdr;

        private AlphaLabel divider13;

        private XPanel panelMainSub;

        private AlphaLabel labelSub2Presure;

        private AlphaLabel labelSub2Wind;

        private AlphaLabel labelSub2Precip;

        private AlphaLabel labelSub2Temp;

        private AlphaPictureBox imageSub2;

        private AlphaLabel labelSub2Hdr;

        private AlphaLabel divider22;

        private AlphaLabel labelSub1Presure;

        private AlphaLabel labelSub1Wind;

        private AlphaLabel labelSub1Precip;

        private AlphaLabel labelSub1Temp;

        private AlphaPictureBox imageSub1;

        private AlphaLabel labelSub1Hdr;

        private AlphaLabel divider21;

        private AlphaLabel labelSub4Presure;

        private AlphaLabel labelSub4Wind;

        private AlphaLabel labelSub4Precip;

        private AlphaLabel labelSub4Temp;

        private AlphaPictureBox imageSub4;

        private AlphaLabel labelSub4Hdr;

        private AlphaLabel divider24;

        private AlphaLabel labelSub3Presure;

        private AlphaLabel labelSub3Wind;

        private AlphaLabel labelSub3Precip;

        private AlphaLabel labelSub3Temp;

        private AlphaPictureBox imageSub3;

        private AlphaLabel labelSub3Hdr;

        private AlphaLabel divider23;

        /// <summary>
        /// Fully qualified because System.Threading is also imported and declares its own Timer
        /// class, so the bare name Timer would be ambiguous here; the same holds for timerHide
        /// below.
        /// </summary>
        private System.Windows.Forms.Timer timerRefresh;

        private System.Windows.Forms.Timer timerHide;

        private AlphaLabel labelImageDescr;

        private AlphaLabel labelImageHdr;

        private AlphaLabel labelImageSyncNextText;

        private AlphaLabel labelImageSyncNext;

        private AlphaLabel labelImageSyncText;

        private AlphaLabel labelImageSync;

        private AlphaPictureBox imageMainV4;

        private AlphaPictureBox imageMainV3;

        private AlphaPictureBox imageMainV2;

        private AlphaPictureBox imageMainV1;

        private AlphaPictureBox imageMainS2V4;

        private AlphaPictureBox imageMainS2V3;

        private AlphaPictureBox imageMainS2V2;

        private AlphaPictureBox imageMainS2V1;

        private AlphaPictureBox imageMainS1V4;

        private AlphaPictureBox imageMainS1V3;

        private AlphaPictureBox imageMainS1V2;

        private AlphaPictureBox imageMainS1V1;

        private AlphaPictureBox imageSub1V4;

        private AlphaPictureBox imageSub1V3;

        private AlphaPictureBox imageSub1V2;

        private AlphaPictureBox imageSub1V1;

        private AlphaPictureBox imageSub4V4;

        private AlphaPictureBox imageSub4V3;

        private AlphaPictureBox imageSub4V2;

        private AlphaPictureBox imageSub4V1;

        private AlphaPictureBox imageSub3V4;

        private AlphaPictureBox imageSub3V3;

        private AlphaPictureBox imageSub3V2;

        private AlphaPictureBox imageSub3V1;

        private AlphaPictureBox imageSub2V4;

        private AlphaPictureBox imageSub2V3;

        private AlphaPictureBox imageSub2V2;

        private AlphaPictureBox imageSub2V1;

        private MenuItem menuItem2;

        private MenuItem menuItemSettingsSys;

        private MenuItem menuItem3;

        private AlphaLabel labelCityText;

        private AlphaLabel labelCalibrationText;

        private AlphaLabel labelCalibration;

        private AlphaLabel labelRuntimeText;

        private AlphaLabel labelRuntime;

        private AlphaLabel divider31;

        private ComboBox comboBoxCity;

        private Panel panelTop;

        private Panel panelBottom;

        private AlphaPictureBox buttonPageNext;

        private AlphaPictureBox buttonPagePrev;

        private AlphaPictureBox buttonPrev;

        private AlphaPictureBox buttonNext;

        private AlphaPictureBox buttonOptions;

        private AlphaPictureBox buttonImageSync;

        private AlphaPictureBox buttonMainSync;

        private AlphaPictureBox buttonCitySettings;

        private AlphaLabel labelMainWC;

        private AlphaLabel labelMainS2WC;

        private AlphaLabel labelMainS1WC;

        private MenuItem menuItemSettingsSync;

        private AlphaPictureBox buttonImageSettings;

        private MenuItem menuItem4;

        private MenuItem menuItemRefreshRad;

        private MenuItem menuItemAbout;

        private MenuItem menuItemSettingsCity;

        private AlphaLabel labelMainHdr;

        private MenuItem menuItemSettingsDisplay;

        private MenuItem menuItem5;

        private MenuItem menuItem9;

        private MenuItem menuItemRefreshRad2;

        private MenuItem menuItemRefreshRad4;

        private MenuItem menuItemRefreshRad8;

        /// <summary>
        /// These settings are public fields, so any code holding the form can read or overwrite
        /// them directly, and nothing here restricts them to a range.
        /// </summary>
        public int cfgUpdateWhenAS;

        public int cfgUpdateAuto;

        public int cfgUpdateWhenActiveOnly;

        public int cfgUpdateOncePerDay;

        public int cfgUpdateRadWhenAS;

        public int cfgUpdateRadAuto;

        public int cfgUpdateRadWhenActiveOnly;

        public int cfgUpdateRadOncePerHour;

        public int cfgUpdateNoUpdateInRoaming;

        public int cfgUpdatePlaySound;

        public int cfgDisplayWindInMS;

        public int cfgDisplayNotifyValid;

        public int cfgDisplayNotifyConnect;

        /// <summary>
        /// Public and null until some caller assigns an array.
        /// </summary>
        public string[] commandLineArgs;

        private bool invisibleForm;

        private bool bLoaded;

        private Panel[] panels;

        private int activeSubPanel;

        private WeatherInfo lastShownInfo;

        public DataManager DataMgr;

        private bool dataAvailable;

        /// <summary>
        /// Both stop flags start false.
        /// </summary>
        private bool stopThreads;

        private bool stopSyncThread;

        /// <summary>
        /// Null until a thread is assigned; a null check is needed before joining or inspecting it.
        /// </summary>
        private System.Threading.Thread syncThread;

        private bool doRefresh;

        private bool doMainUpdate;

        private bool doRadUpdate;

        private bool doNotDeactivateStuff;

        private int actualImage;

        private PhoneState phoneState;

        private SkinManager skin;

        /// <summary>
        /// The three handles are kept as int rather than IntPtr and start at zero.
        /// </summary>
        private int hRefreshNotification;

        private int hASUpdateNotification;

        private int hAutoMainUpdateNotification;

        /// <summary>
        /// ShowWindow returns nonzero if the window was visible before the call and zero if it was
        /// hidden, so its result reports the earlier state, not success.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("coredll.dll")]
        private static extern IntPtr GetCapture();

        [DllImport("coredll.dll")]
        private static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// Either argument may be null to match any class or title; the call returns IntPtr.Zero
        /// when no top-level window matches, and SetLastError lets Marshal.GetLastWin32Error read
        /// the reason afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CoreDll.dll", EntryPoint = "FindWindow", SetLastError = true)]
        public static extern System.IntPtr FindWindow(string className, string WindowsName);

        /// <summary>
        /// EnableWindow returns true when the window was disabled before the call, so its result
        /// also reports the earlier state, not success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("coredll.dll")]
        public static extern bool EnableWindow(System.IntPtr hwnd, bool bEnable);

        /// <summary>
        /// The first parameter is declared as int where the native call takes a security-attributes
        /// pointer, which Windows CE requires to be null, so callers pass 0; a non-null Name gives
        /// a named event that other processes can open.
        /// </summary>
        [DllImport("coredll", SetLastError = true)]
        private static extern IntPtr CreateEvent(int dwReserved1, bool bManualReset, bool bInitialState, string Name);

        /// <summary>
        /// On Windows CE, setting, resetting and pulsing an event all go through EventModify with
        /// the chosen flag, since SetEvent and the like are built on it there.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int EventModify(IntPtr hEvent, EventFlags flag);

        /// <summary>
        /// dwMilliseconds of -1 waits without limit and 0 only polls; compare the result with
        /// WAIT_OBJECT_0 to learn whether the handle was signaled.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);

        /// <summary>
        /// Releases a handle such as one returned by CreateEvent; each created handle needs one
        /// matching call.
        /// </summary>
        [DllImport("coredll")]
        private static extern bool CloseHandle
            (IntPtr h);

        /// <summary>
        /// Can be called first with a zero buffer size to learn the needed size in pcBytesNeeded,
        /// then again with a buffer of that size to receive the notification data.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool CeGetUserNotification(
            IntPtr hNotification, 
            int cBufferSize,
            out int pcBytesNeeded, 
            byte[] Buffer);

        /// <summary>
        /// Same two-step pattern: a first call with too small an array reports in pcHandlesNeeded
        /// how many handles exist, and a second call with an array of that length receives them.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool CeGetUserNotificationHandles(
            IntPtr[] rghNotifications,
            int cHandles,
            out int pcHandlesNeeded);

        /// <summary>
        /// Standard disposal override: the disposing flag is true only for an explicit Dispose
        /// call, not for finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are freed only on an explicit Dispose, because during
            // finalization they may already have been collected.
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            // Runs in both cases so the base form can release its native window resources.
            base.Dispose(disposing);
        }
    }
}
