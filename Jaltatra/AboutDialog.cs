/*
 * Shows the application's about box, with its layout and texts loaded from the form's resources.
 * On load it centres the picture and two labels horizontally on the screen's working area and
 * fills in the version label from the running assembly. The single OK menu item closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;

namespace Jaltatra
{
	/// <summary>
	/// Summary description for AboutDialog.
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.MenuItem menuItemOk;
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelTop;

		public AboutDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemOk = new System.Windows.Forms.MenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelText = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelTop = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItemOk);
			resources.ApplyResources(this.menuItemOk, "menuItemOk");
			this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);

			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
            
			// 
			// labelText
			// 
			resources.ApplyResources(this.labelText, "labelText");
			this.labelText.Name = "labelText";
            
			// 
			// labelVersion
			// 
			resources.ApplyResources(this.labelVersion, "labelVersion");
			this.labelVersion.Name = "labelVersion";
            
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.Name = "labelTop";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
			// 
			// AboutDialog
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelTop);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu;
			this.Name = "AboutDialog";
			this.Load += new System.EventHandler(this.AboutDialog_Load);
			this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Handles the only menu item, so closing here is the dialog's only way out besides the
		/// system close.
		/// </summary>
		private void menuItemOk_Click(object sender, System.EventArgs e)
		{
			// close this window
			this.Close();
		}

		private void AboutDialog_Load(object sender, System.EventArgs e)
		{
			// do some init stuff...
			String top = "Verze ";
			// Centring uses the screen's working-area width, not the form's own width; for
			// example, a 240-pixel-wide area and a 100-pixel picture give x = 240/2 - 100/2 = 70.
			Rectangle rect = Screen.PrimaryScreen.WorkingArea;
			// The picture is pinned 3 pixels from the top, while both labels keep the Y position
			// set by the resources.
			pictureBox1.Location = new Point(rect.Width/2-pictureBox1.Width/2,3);
			labelVersion.Location = new Point(rect.Width/2-labelVersion.Width/2, labelVersion.Location.Y);
			labelTop.Location = new Point(rect.Width/2-labelTop.Width/2, labelTop.Location.Y);
			// The first module's Assembly is the executing assembly itself, so the version comes
			// from this program's assembly metadata.
			Module[] ms = Assembly.GetExecutingAssembly().GetModules();
			String Ver = top + " " + ms[0].Assembly.GetName().Version.Major.ToString() + 
				"." + ms[0].Assembly.GetName().Version.Minor.ToString() + 
				ms[0].Assembly.GetName().Version.Build.ToString() + " (PPC)";
			labelVersion.Text = Ver;
		}
	}
}
