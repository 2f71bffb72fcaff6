/*
 * A borderless popup whose buttons each store a count in Choice and close the form, which the
 * caller reads afterwards. The constructor hides the form and turns off its show animation through
 * native window calls, and Load then attaches the timer handler and makes the form visible again.
 * Deactivation arms a half-second timer whose tick closes the form with Choice left at 0, so
 * tapping outside the popup dismisses it as a cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace Jaltatra
{
	/// <summary>
	/// Popup asking how many recent images to update. After it closes, the caller reads Choice: 0
	/// means cancel, otherwise 1, 2, 4 or 8.
	/// </summary>
	public class QuickBar: NonFullscreenForm
	{
		private System.Windows.Forms.Button buttonLast;
		private System.Windows.Forms.Button buttonLast2;
		private System.Windows.Forms.Button buttonLast4;
		private System.Windows.Forms.Button buttonLast8;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private Page1 parent;
    private System.Windows.Forms.Timer timer;

		private int choice;	//0=cancel, 1=last,..., 8=last8
    
    /// <summary>
    /// Index given to GetWindowLong and SetWindowLong to read and write the extended window style.
    /// </summary>
    private const int EXSTYLE = -20;
    private const int WS_EX_NOANIMATION  = 0x4000000;

    [DllImport("coredll.dll", SetLastError=true)]
    public static extern void SetWindowLong(IntPtr hWnd, int GetWindowLongParam, UInt32 nValue);
    [DllImport("coredll.dll", SetLastError=true)]
    public static extern UInt32 GetWindowLong(IntPtr hWnd, int nItem);

    [DllImport("coredll.dll")]
    private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("coredll.dll")]
    private static extern IntPtr GetCapture();

    public int Choice
    {
      get { return choice; }
      set { choice = value; }
    }

		public QuickBar(Page1 parent): base()
		{
      //workaround for a SDK bug (in-correct menubar size)
      this.Size=new Size(this.Width, this.Height - SystemInformation.MenuHeight);

      this.parent = parent;
			InitializeComponent();

			this.Text = "Aktualizace dat";

      //hide form, so that we can disable activation animation
      Visible = false;
      // The window handle is obtained by briefly capturing the mouse and asking GetCapture for the
      // capturing window.
      this.Capture = true;
      IntPtr hwnd = GetCapture();
      this.Capture = false;
      // The extended style changes while the form is hidden, so even its first showing has no
      // animation; Load makes it visible.
      uint style = GetWindowLong(hwnd, EXSTYLE);
      // OR-ing adds only the no-animation bit and keeps every extended style bit already set.
      style |= WS_EX_NOANIMATION;
      SetWindowLong(hwnd, EXSTYLE, style);

      //workaround for a SDK bug (in-correct menubar size)
      this.Size = new Size(this.Width, this.Height - SystemInformation.MenuHeight);

      choice = 0;

      // The Tick handler is attached in Load.
      timer = new System.Windows.Forms.Timer();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonLast = new System.Windows.Forms.Button();
			this.buttonLast2 = new System.Windows.Forms.Button();
			this.buttonLast4 = new System.Windows.Forms.Button();
			this.buttonLast8 = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonLast
			// 
			this.buttonLast.Location = new System.Drawing.Point(13, 21);
			this.buttonLast.Name = "buttonLast";
			this.buttonLast.Size = new System.Drawing.Size(123, 28);
			this.buttonLast.TabIndex = 0;
			this.buttonLast.Text = "Poslední snímek";
			this.buttonLast.Click += new System.EventHandler(this.buttonLast_Click);
			// 
			// buttonLast2
			// 
			this.buttonLast2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.buttonLast2.Location = new System.Drawing.Point(13, 53);
			this.buttonLast2.Name = "buttonLast2";
			this.buttonLast2.Size = new System.Drawing.Size(123, 28);
			this.buttonLast2.TabIndex = 1;
			this.buttonLast2.Text = "Poslední 2 snímky";
			this.buttonLast2.Click += new System.EventHandler(this.buttonLast2_Click);
			// 
			// buttonLast4
			// 
			this.buttonLast4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.buttonLast4.Location = new System.Drawing.Point(13, 85);
			this.buttonLast4.Name = "buttonLast4";
			this.buttonLast4.Size = new System.Drawing.Size(123, 28);
			this.buttonLast4.TabIndex = 2;
			this.buttonLast4.Text = "Poslední 4 snímky";
			this.buttonLast4.Click += new System.EventHandler(this.buttonLast4_Click);
			// 
			// buttonLast8
			// 
			this.buttonLast8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.buttonLast8.Location = new System.Drawing.Point(13, 117);
			this.buttonLast8.Name = "buttonLast8";
			this.buttonLast8.Size = new System.Drawing.Size(123, 28);
			this.buttonLast8.TabIndex = 3;
			this.buttonLast8.Text = "Posledních 8 snímků";
			this.buttonLast8.Click += new System.EventHandler(this.buttonLast8_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.buttonCancel.Location = new System.Drawing.Point(13, 149);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(123, 28);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Zrušit";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(37)), ((System.Byte)(96)), ((System.Byte)(165)));
			this.label1.Location = new System.Drawing.Point(14, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(123, 15);
			this.label1.Text = "Aktualizace dat";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.label3.Location = new System.Drawing.Point(20, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 2);
			this.label3.Text = "label3";
			// 
			// QuickBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(224)), ((System.Byte)(255)));
			this.Caption = false;
			this.CenterFormOnScreen = true;
			this.ClientSize = new System.Drawing.Size(151, 189);
			this.ControlBox = false;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonLast8);
			this.Controls.Add(this.buttonLast4);
			this.Controls.Add(this.buttonLast2);
			this.Controls.Add(this.buttonLast);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickBar";
			this.Text = " ";
			this.Load += new System.EventHandler(this.QuickBar_Load);
			this.Deactivate += new System.EventHandler(this.QuickBar_Deactivate);
			this.ResumeLayout(false);

		}
		#endregion

		private void QuickBar_Load(object sender, System.EventArgs e)
		{
      // Attaching here rather than in the constructor means the handler is added each time Load
      // runs.
      timer.Tick += new System.EventHandler(this.timer_Tick);
      timer.Interval = 500;
      // The timer stays off until Deactivate arms it, so an open popup never closes by itself
      // while it has focus.
      timer.Enabled = false;

      // Undoes the hiding done in the constructor, now that the window style has been changed.
      Visible = true;
			// Reset so that a popup reloaded after an earlier choice starts again as a cancel.
			Choice = 0;
		}

    private void timer_Tick(object sender, System.EventArgs e)
    {
      // A tick only follows deactivation, so it counts as a cancel. It comes once.
      timer.Enabled = false;
      Choice = 0;
      this.Close();
    }

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Cancel stores the same 0 that a timeout stores, so the caller cannot tell the two
			// apart.
			Choice = 0;
			this.Close();
		}

		private void buttonLast_Click(object sender, EventArgs e)
		{
			Choice = 1;
			this.Close();
		}

		private void buttonLast2_Click(object sender, EventArgs e)
		{
			Choice = 2;
			this.Close();
		}
		private void buttonLast4_Click(object sender, EventArgs e)
		{
			Choice = 4;
			this.Close();
		}
		private void buttonLast8_Click(object sender, EventArgs e)
		{
			Choice = 8;
			this.Close();
		}

    private void QuickBar_Deactivate(object sender, EventArgs e)
    {
      // Losing focus starts the timer, so the popup closes itself half a second later.
      timer.Enabled = true;
    }
	}
}
