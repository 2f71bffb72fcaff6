/*
 * Runs a Windows CE form as a four-slot today-screen item, each slot showing a time header, a
 * picture and a temperature text read from numbered subkeys of the Today registry key. At load it
 * gives its window handle to a native window whose handle is stored in that key, then takes its
 * label text color from that window's parent. A one-minute timer checks an "Updated" flag in the
 * registry, and only a nonzero flag makes UpdateData reload the slots and clear the flag. Painting
 * hands the background to the native window, composes the pictures through a memory bitmap and
 * draws the labels last; clicking the form starts Jaltatra.exe.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using Message = Microsoft.WindowsCE.Forms.Message;
using Jaltatra;

namespace JaltatraTodayItem
{
    public partial class TodayScreenPluginForm : Form
	{
        /// <summary>
        /// Win32 SendMessage from coredll, used to read the label color from the native window's
        /// parent.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("coredll.dll")]
        private static extern IntPtr GetParent(IntPtr hWnd);
        
        public TodayScreenPluginForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zero until DoReparent reads the native handle from the registry; the target of messages
        /// 1234 and 1235 and of the color query.
        /// </summary>
        private IntPtr hWndNative = IntPtr.Zero;
        private Color labelColor = Color.Black;

        /// <summary>
        /// Reads a COLORREF laid out as 0x00BBGGRR, e.g. 0x00336699 gives red 0x99, green 0x66,
        /// blue 0x33; the top byte is ignored and the result is opaque.
        /// </summary>
        Color ConvertColor(int color)
        {
            int red = (color & 0x000000FF);
            int green = (color & 0x0000FF00) >> 8;
            int blue = (color & 0x00FF0000) >> 16;

            return Color.FromArgb(red,green,blue);
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so TodayScreenPluginForm_Load fills the slots with
            // UpdateData(true) before the reparent and color steps below.
            base.OnLoad(e);

            DoReparent();
            AssignLabelColor();

            // Same message id that OnPaintBackground sends, here with a zero WParam instead of an
            // HDC.
            Message msg = new Message();
            msg.HWnd = hWndNative;
            msg.Msg = 1235;
            msg.LParam = this.Handle;
            msg.WParam = IntPtr.Zero;
            MessageWindow.SendMessage(ref msg);

            // 60000 ms, so the registry flag is polled once a minute.
            timerRefresh.Interval = 60000;
            timerRefresh.Enabled = true;
        }

        /// <summary>
        /// A missing key or value makes the cast or GetValue throw; this is caught and logged, and
        /// hWndNative keeps its old value.
        /// </summary>
        void DoReparent()
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\SelvaTec\\Jaltatra\\Today");
                object ret = key.GetValue("NativeHandle");
                key.Close();

                System.IntPtr newhWndNative = new IntPtr((int)ret);
                // Message 1234 and the color refresh run only when the stored handle differs from
                // the current one, so repeated calls from OnPaintBackground cost only a registry
                // read.
                if (newhWndNative.ToInt32() != hWndNative.ToInt32())
                {
                    hWndNative = newhWndNative;
                
                    Microsoft.WindowsCE.Forms.Message msg = new Message();
                    msg.HWnd = hWndNative;
                    msg.Msg = 1234; // WM_REPARENT
                    msg.LParam = this.Handle;
                    msg.WParam = IntPtr.Zero;
                    MessageWindow.SendMessage(ref msg);
                    AssignLabelColor();
                }
            }
            catch (Exception ex)
            {
                Protocol.WriteLine("TodayItem [1]:" + ex.Message + "\n" + ex.StackTrace);
            }            
        }
        
        /// <summary>
        /// Any failure is logged and leaves the labels at their previous color.
        /// </summary>
        private void AssignLabelColor()
        {
            try
            {
                int WM_USER = 0x0400;
                int WM_DWM_GETCOLOR = WM_USER + 100; // (WM_USER + 100)

                // Ask the parent of the native window for the text color of the today item
                // The color index goes into wParam, lParam is 0
                int wParam = 0x10000004; // 1 << 28 | 0x00000004 ;
                int LParam = 0;

                // The color is asked of the native window's parent, not of the native window
                // itself.
                IntPtr parent = GetParent(hWndNative);
                IntPtr color = SendMessage(parent, WM_DWM_GETCOLOR, wParam, LParam);

                // The LRESULT is treated as a COLORREF and converted by ConvertColor.
                labelColor = ConvertColor(color.ToInt32());

                this.labelHdr1.ForeColor = labelColor;
                this.labelTemp1.ForeColor = labelColor;

                this.labelHdr2.ForeColor = labelColor;
                this.labelTemp2.ForeColor = labelColor;

                this.labelHdr3.ForeColor = labelColor;
                this.labelTemp3.ForeColor = labelColor;

                this.labelHdr4.ForeColor = labelColor;
                this.labelTemp4.ForeColor = labelColor;
            }
            catch (Exception ex)
            {
                Protocol.WriteLine("TodayItem [2]:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Left empty without calling base, so this form does not raise Resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
        }

        /// <summary>
        /// UpdateData(false) here reloads the slots only when the registry flag is set, so most
        /// paints reuse the current texts and pictures.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateData(false);

            // Must be used to avoid blinking
            try
            {
                // Memory bitmap the size of the form; the pictures are composed here before one
                // copy to the screen.
                Bitmap b = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                Graphics g = System.Drawing.Graphics.FromImage(b);

                IntPtr pdc = e.Graphics.GetHdc();
                IntPtr sdc = g.GetHdc();

                // copy background into memory bitmap
                DrawingAPI.BitBlt(sdc, 0, 0, Width, Height, pdc, 0, 0, (uint)CopyPixelOperations.SourceCopy);

                // Now Create new Graphics and PaintEventArgs from bitmap so that the foreground doesn't draw onto the parent
                Graphics gr = System.Drawing.Graphics.FromHdc(sdc);
                PaintEventArgs pe = new PaintEventArgs(gr, e.ClipRectangle);

                image1.Draw(pe.Graphics);
                image2.Draw(pe.Graphics);
                image3.Draw(pe.Graphics);
                image4.Draw(pe.Graphics);

                // HDC of the memory bitmap, which now holds the copied background plus the four
                // pictures.
                IntPtr mdc = pe.Graphics.GetHdc();

                // copy memory bitmap back into device context now containing background and image
                DrawingAPI.BitBlt(pdc, 0, 0, Width, Height, mdc, 0, 0, (uint)CopyPixelOperations.SourceCopy);
                
                // remaining controls will be drawn directly on the background
                labelHdr1.Draw(e.Graphics);
                labelHdr2.Draw(e.Graphics);
                labelHdr3.Draw(e.Graphics);
                labelHdr4.Draw(e.Graphics);

                labelTemp1.Draw(e.Graphics);
                labelTemp2.Draw(e.Graphics);
                labelTemp3.Draw(e.Graphics);
                labelTemp4.Draw(e.Graphics);

                // release hdc's, then the memory bitmap and its graphics
                gr.ReleaseHdc(mdc);
                e.Graphics.ReleaseHdc(pdc);
                g.ReleaseHdc(sdc);
                gr.Dispose();
                g.Dispose();
                b.Dispose();
            }
            catch (Exception ex)
            {
                Protocol.WriteLine("TodayItem [3 - Paint]:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Overrides without calling base, so the form's BackColor is never painted; the native
        /// window fills the background instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Rechecks the registry handle on every background paint so a new native window is
            // picked up without a restart.
            DoReparent();

            // Don't really want background since the parent will draw it instead
            Message msg = new Message();
            msg.HWnd = hWndNative;
            msg.Msg = 1235;
            msg.LParam = this.Handle;
            // The form's HDC travels in WParam so the native window can draw into it; it is
            // released right after, as SendMessage is synchronous.
            msg.WParam = e.Graphics.GetHdc();
            MessageWindow.SendMessage(ref msg);
            e.Graphics.ReleaseHdc(msg.WParam);
        }

        // Pobranie danych z rejestru i zastosowanie ich do etykiet
        private bool UpdateData(bool init)
        {
            string regPath = "Software\\SelvaTec\\Jaltatra\\Today\\";

			AlphaImageContainer.ReclaimMemory();
			
            if (!init)
            {
                try
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath);
                    object val = key.GetValue("Updated");
					Int32 retval = (Int32)val;
                    key.Close();

                    // A zero flag means nothing new to show.
                    if (retval == 0)
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            try
            {
                AlphaLabelEx[] labelsHdr = new AlphaLabelEx[4];
                AlphaLabelEx[] labelsTemp = new AlphaLabelEx[4];
                AlphaPictureBox[] images = new AlphaPictureBox[4];

                labelsHdr[0] = this.labelHdr1;
                labelsHdr[1] = this.labelHdr2;
                labelsHdr[2] = this.labelHdr3;
                labelsHdr[3] = this.labelHdr4;

                labelsTemp[0] = this.labelTemp1;
                labelsTemp[1] = this.labelTemp2;
                labelsTemp[2] = this.labelTemp3;
                labelsTemp[3] = this.labelTemp4;

                images[0] = this.image1;
                images[1] = this.image2;
                images[2] = this.image3;
                images[3] = this.image4;

                // Slots use subkeys "1" to "4" under the Today key and map to index i - 1 in the
                // arrays.
                for(int i=1; i <= 4; ++i)
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath + i.ToString());
                    object val = key.GetValue("Pic");
                    String sVal = (string)val;
                    key.Close();
                    // The Pic value is taken as an image file path.
                    images[i - 1].Image = AlphaImageContainer.CreateFromFile(sVal);
                    images[i - 1].Refresh();

                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath + i.ToString());
                    val = key.GetValue("Time");
                    sVal = (string)val;
                    key.Close();
                    labelsHdr[i - 1].Text = sVal;

                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath + i.ToString());
                    val = key.GetValue("Temp");
                    sVal = (string)val;
                    key.Close();
                    labelsTemp[i - 1].Text = sVal;
                }

                // Clear refresh flag
                Microsoft.Win32.RegistryKey keyWrite = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPath, true);
                keyWrite.SetValue("Updated", 0, Microsoft.Win32.RegistryValueKind.DWord);
                keyWrite.Close();

			}
            catch (Exception ex)
            {
                Protocol.WriteLine("TodayItem [4]:" + ex.Message + "\n" + ex.StackTrace);
            }
            return true;
        }

        private void RunJaltatra()
        {
            // Jaltatra.exe is looked for beside this assembly's first module. Nothing starts if
            // it is absent.
            System.Reflection.Module[] modules = (System.Reflection.Assembly.GetExecutingAssembly()).GetModules();
            string folder = System.IO.Path.GetDirectoryName(modules[0].FullyQualifiedName);
            string exe = System.IO.Path.Combine(folder, "Jaltatra.exe");

			if (System.IO.File.Exists(exe))
			{
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
				proc.StartInfo.FileName = exe;
				// UseShellExecute true lets the shell start the file; Close frees the Process
				// object without waiting for the program.
				proc.StartInfo.Arguments = null;
				proc.StartInfo.UseShellExecute = true;
				proc.Start();
				proc.Close();
			}
		}

        /// <summary>
        /// Loads all slots unconditionally, whatever the flag holds.
        /// </summary>
        private void TodayScreenPluginForm_Load(object sender, EventArgs e)
        {
            UpdateData(true);
        }

        private void image4_Click(object sender, EventArgs e)
        {

        }

        private void image1_Click(object sender, EventArgs e)
        {

        }

        private void image2_Click(object sender, EventArgs e)
        {

        }

        private void image3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A tap anywhere on the form outside the child controls starts Jaltatra.exe.
        /// </summary>
        private void TodayScreenPluginForm_Click(object sender, EventArgs e)
        {
            RunJaltatra();
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // Repaints only when new data was loaded; the paint's own UpdateData call then finds
            // the flag cleared and reloads nothing.
            if (UpdateData(false))
            {
                // update on display
                this.Invalidate();
            }

            // Sets Enabled back on after each tick so the one-minute polling goes on.
            timerRefresh.Enabled = true;
        }
    }
}
