namespace JaltatraTodayItem
{
    partial class TodayScreenPluginForm
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.timerRefresh = new System.Windows.Forms.Timer();
            this.labelHdr1 = new global::Jaltatra.AlphaLabelEx();
            this.image1 = new global::Jaltatra.AlphaPictureBox();
            this.labelTemp1 = new global::Jaltatra.AlphaLabelEx();
            this.labelHdr2 = new global::Jaltatra.AlphaLabelEx();
            this.image2 = new global::Jaltatra.AlphaPictureBox();
            this.labelTemp2 = new global::Jaltatra.AlphaLabelEx();
            this.labelHdr3 = new global::Jaltatra.AlphaLabelEx();
            this.image3 = new global::Jaltatra.AlphaPictureBox();
            this.labelTemp3 = new global::Jaltatra.AlphaLabelEx();
            this.labelHdr4 = new global::Jaltatra.AlphaLabelEx();
            this.image4 = new global::Jaltatra.AlphaPictureBox();
            this.labelTemp4 = new global::Jaltatra.AlphaLabelEx();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // timerRefresh
            // 
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // labelHdr1
            // 
            this.labelHdr1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHdr1.Location = new System.Drawing.Point(2, 2);
            this.labelHdr1.Name = "labelHdr1";
            this.labelHdr1.Size = new System.Drawing.Size(55, 15);
            this.labelHdr1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // image1
            // 
            this.image1.Location = new System.Drawing.Point(13, 15);
            this.image1.Name = "image1";
            this.image1.Size = new System.Drawing.Size(32, 30);
            this.image1.TabIndex = 1;
            this.image1.TabStop = false;
            this.image1.Text = "alphaPictureBox1";
            this.image1.Click += new System.EventHandler(this.image1_Click);
            // 
            // labelTemp1
            // 
            this.labelTemp1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelTemp1.Location = new System.Drawing.Point(2, 44);
            this.labelTemp1.Name = "labelTemp1";
            this.labelTemp1.Size = new System.Drawing.Size(55, 15);
            this.labelTemp1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelHdr2
            // 
            this.labelHdr2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHdr2.Location = new System.Drawing.Point(63, 2);
            this.labelHdr2.Name = "labelHdr2";
            this.labelHdr2.Size = new System.Drawing.Size(55, 15);
            this.labelHdr2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // image2
            // 
            this.image2.Location = new System.Drawing.Point(74, 15);
            this.image2.Name = "image2";
            this.image2.Size = new System.Drawing.Size(32, 30);
            this.image2.TabIndex = 4;
            this.image2.TabStop = false;
            this.image2.Text = "alphaPictureBox1";
            this.image2.Click += new System.EventHandler(this.image2_Click);
            // 
            // labelTemp2
            // 
            this.labelTemp2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelTemp2.Location = new System.Drawing.Point(63, 44);
            this.labelTemp2.Name = "labelTemp2";
            this.labelTemp2.Size = new System.Drawing.Size(55, 15);
            this.labelTemp2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelHdr3
            // 
            this.labelHdr3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHdr3.Location = new System.Drawing.Point(124, 2);
            this.labelHdr3.Name = "labelHdr3";
            this.labelHdr3.Size = new System.Drawing.Size(55, 15);
            this.labelHdr3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // image3
            // 
            this.image3.Location = new System.Drawing.Point(135, 15);
            this.image3.Name = "image3";
            this.image3.Size = new System.Drawing.Size(32, 30);
            this.image3.TabIndex = 7;
            this.image3.TabStop = false;
            this.image3.Text = "alphaPictureBox1";
            this.image3.Click += new System.EventHandler(this.image3_Click);
            // 
            // labelTemp3
            // 
            this.labelTemp3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelTemp3.Location = new System.Drawing.Point(124, 44);
            this.labelTemp3.Name = "labelTemp3";
            this.labelTemp3.Size = new System.Drawing.Size(55, 15);
            this.labelTemp3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelHdr4
            // 
            this.labelHdr4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHdr4.Location = new System.Drawing.Point(185, 2);
            this.labelHdr4.Name = "labelHdr4";
            this.labelHdr4.Size = new System.Drawing.Size(54, 15);
            this.labelHdr4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // image4
            // 
            this.image4.Location = new System.Drawing.Point(196, 15);
            this.image4.Name = "image4";
            this.image4.Size = new System.Drawing.Size(32, 30);
            this.image4.TabIndex = 10;
            this.image4.TabStop = false;
            this.image4.Text = "alphaPictureBox1";
            this.image4.Click += new System.EventHandler(this.image4_Click);
            // 
            // labelTemp4
            // 
            this.labelTemp4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelTemp4.Location = new System.Drawing.Point(185, 44);
            this.labelTemp4.Name = "labelTemp4";
            this.labelTemp4.Size = new System.Drawing.Size(54, 15);
            this.labelTemp4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TodayScreenPluginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(240, 60);
            this.ControlBox = false;
            this.Controls.Add(this.labelHdr1);
            this.Controls.Add(this.image1);
            this.Controls.Add(this.labelTemp1);
            this.Controls.Add(this.labelHdr2);
            this.Controls.Add(this.image2);
            this.Controls.Add(this.labelTemp2);
            this.Controls.Add(this.labelHdr3);
            this.Controls.Add(this.image3);
            this.Controls.Add(this.labelTemp3);
            this.Controls.Add(this.labelHdr4);
            this.Controls.Add(this.image4);
            this.Controls.Add(this.labelTemp4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "TodayScreenPluginForm";
            this.Text = "MET~TDI";
            this.Load += new System.EventHandler(this.TodayScreenPluginForm_Load);
            this.Click += new System.EventHandler(this.TodayScreenPluginForm_Click);
            this.ResumeLayout(false);

        }

        #endregion

        private Jaltatra.AlphaLabelEx labelTemp1;
        private Jaltatra.AlphaPictureBox image1;
        private Jaltatra.AlphaLabelEx labelHdr1;
        private Jaltatra.AlphaLabelEx labelHdr2;
        private Jaltatra.AlphaPictureBox image2;
		private Jaltatra.AlphaLabelEx labelTemp2;
        private Jaltatra.AlphaLabelEx labelHdr3;
        private Jaltatra.AlphaPictureBox image3;
        private Jaltatra.AlphaLabelEx labelTemp3;
        private Jaltatra.AlphaLabelEx labelHdr4;
        private Jaltatra.AlphaPictureBox image4;
        private Jaltatra.AlphaLabelEx labelTemp4;
        private System.Windows.Forms.Timer timerRefresh;
        private System.Windows.Forms.MainMenu mainMenu1;
	 }
}
