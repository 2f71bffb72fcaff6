/*
 * Edits the app's update settings, which live on a Page1 instance as integer flags where 1 means
 * on. Load copies each flag into a checkbox and then runs the two Auto handlers so the dependent
 * options start enabled or disabled to match. Save writes every checkbox back as 1 or 0, asks
 * Page1 to persist the values, then closes. Cancel closes without touching Page1. Load and Save
 * both dereference mainForm, so the form must be built with the Page1 constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.Status;

namespace Jaltatra
{
    public class SyncSettingsForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.CheckBox checkBoxMainAS;
        private System.Windows.Forms.MenuItem menuItemSave;
        private System.Windows.Forms.MenuItem menuItemCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxMainAuto;
        private System.Windows.Forms.CheckBox checkBoxMainActive;
        private System.Windows.Forms.CheckBox checkBoxMainOnce;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBoxRadActive;
        private System.Windows.Forms.CheckBox checkBoxRadAuto;
        private System.Windows.Forms.CheckBox checkBoxRadAS;
        private System.Windows.Forms.CheckBox checkBoxRadLimit1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxPlaySound;
        private System.Windows.Forms.CheckBox checkBoxBlockWhenRoaming;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;

        /// <summary>
        /// Holds the settings that this form reads and writes; the parameterless constructor leaves
        /// it null.
        /// </summary>
        private Page1 mainForm;

        public SyncSettingsForm()
        {
            InitializeComponent();
        }

        public SyncSettingsForm(Page1 mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
        }

        /// <summary>
        /// Assigns every field before calling WriteSyncSettings, so the persisted values include
        /// all ten changes together.
        /// </summary>
        private void menuItemSave_Click(object sender, EventArgs e)
        {
            // Each flag is normalized: a checked box gives 1 and an unchecked box gives 0,
            // whatever value was loaded.
            mainForm.cfgUpdateWhenAS = checkBoxMainAS.Checked ? 1 : 0;
            mainForm.cfgUpdateAuto = checkBoxMainAuto.Checked ? 1 : 0;
            mainForm.cfgUpdateWhenActiveOnly = checkBoxMainActive.Checked ? 1 : 0;
            mainForm.cfgUpdateOncePerDay = checkBoxMainOnce.Checked ? 1 : 0;

            mainForm.cfgUpdateRadWhenAS = checkBoxRadAS.Checked ? 1 : 0;
            mainForm.cfgUpdateRadAuto = checkBoxRadAuto.Checked ? 1 : 0;
            mainForm.cfgUpdateRadWhenActiveOnly = checkBoxRadActive.Checked ? 1 : 0;
            mainForm.cfgUpdateRadOncePerHour = checkBoxRadLimit1.Checked ? 1 : 0;

            mainForm.cfgUpdateNoUpdateInRoaming = checkBoxBlockWhenRoaming.Checked ? 1 : 0;
            mainForm.cfgUpdatePlaySound = checkBoxPlaySound.Checked ? 1 : 0;


            // Runs only after all fields are set; persisting earlier would save a mix of old and
            // new values.
            mainForm.WriteSyncSettings();

            Close();
        }

        /// <summary>
        /// Page1's fields are only written in the Save handler, so closing here leaves its values
        /// unchanged.
        /// </summary>
        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A stored value other than exactly 1 shows as unchecked, so a stored 2 loads unchecked
        /// and is saved back as 0.
        /// </summary>
        public void SyncSettingsForm_Load(object sender, EventArgs e)
        {
            checkBoxMainAS.Checked = (mainForm.cfgUpdateWhenAS == 1);
            checkBoxMainAuto.Checked = (mainForm.cfgUpdateAuto == 1);
            checkBoxMainActive.Checked = (mainForm.cfgUpdateWhenActiveOnly == 1);
            checkBoxMainOnce.Checked = (mainForm.cfgUpdateOncePerDay == 1);

            checkBoxRadAS.Checked = (mainForm.cfgUpdateRadWhenAS == 1);
            checkBoxRadAuto.Checked = (mainForm.cfgUpdateRadAuto == 1);
            checkBoxRadActive.Checked = (mainForm.cfgUpdateRadWhenActiveOnly == 1);
            checkBoxRadLimit1.Checked = (mainForm.cfgUpdateRadOncePerHour == 1);

            checkBoxPlaySound.Checked = (mainForm.cfgUpdatePlaySound == 1);
            checkBoxBlockWhenRoaming.Checked = (mainForm.cfgUpdateNoUpdateInRoaming == 1);

            // Setting Checked raises CheckStateChanged only when the state actually changes. Auto
            // loaded as false on a box that starts unchecked raises no event, so the handlers are
            // called directly. They ignore their arguments, so null is fine.
            checkBoxMainAuto_CheckStateChanged(null, null);
            checkBoxRadAuto_CheckStateChanged(null, null);
        }

        /// <summary>
        /// Disabling only greys out the dependent boxes and keeps their Checked values, so Save
        /// still writes whatever they hold.
        /// </summary>
        private void checkBoxMainAuto_CheckStateChanged(object sender, EventArgs e)
        {
            if (!checkBoxMainAuto.Checked)
            {
                checkBoxMainActive.Enabled = false;
                checkBoxMainOnce.Enabled = false;
            }
            else
            {
                checkBoxMainActive.Enabled = true;
                checkBoxMainOnce.Enabled = true;
            }		
        }

        /// <summary>
        /// Mirrors the main-data handler for the radar group: its two sub-options are usable only
        /// while automatic radar updates are on.
        /// </summary>
        private void checkBoxRadAuto_CheckStateChanged(object sender, EventArgs e)
        {
            if (!checkBoxRadAuto.Checked)
            {
                checkBoxRadActive.Enabled = false;
                checkBoxRadLimit1.Enabled = false;
            }
            else
            {
                checkBoxRadActive.Enabled = true;
                checkBoxRadLimit1.Enabled = true;
            }		
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.checkBoxMainAS = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxMainAuto = new System.Windows.Forms.CheckBox();
            this.checkBoxMainActive = new System.Windows.Forms.CheckBox();
            this.checkBoxMainOnce = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxRadActive = new System.Windows.Forms.CheckBox();
            this.checkBoxRadAuto = new System.Windows.Forms.CheckBox();
            this.checkBoxRadAS = new System.Windows.Forms.CheckBox();
            this.checkBoxRadLimit1 = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxPlaySound = new System.Windows.Forms.CheckBox();
            this.checkBoxBlockWhenRoaming = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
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
            // checkBoxMainAS
            // 
            this.checkBoxMainAS.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxMainAS.Location = new System.Drawing.Point(2, 20);
            this.checkBoxMainAS.Name = "checkBoxMainAS";
            this.checkBoxMainAS.Size = new System.Drawing.Size(230, 16);
            this.checkBoxMainAS.TabIndex = 0;
            this.checkBoxMainAS.Text = "Aktualizovat při Synchronizaci s PC";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 16);
            this.label1.Text = "Hlavní meteorologická data (2 kB / 4x denně)";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label2.Location = new System.Drawing.Point(1, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 2);
            this.label2.Text = "label2";
            // 
            // checkBoxMainAuto
            // 
            this.checkBoxMainAuto.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxMainAuto.Location = new System.Drawing.Point(2, 40);
            this.checkBoxMainAuto.Name = "checkBoxMainAuto";
            this.checkBoxMainAuto.Size = new System.Drawing.Size(230, 16);
            this.checkBoxMainAuto.TabIndex = 2;
            this.checkBoxMainAuto.Text = "Aktualizovat automaticky";
            this.checkBoxMainAuto.CheckStateChanged += new System.EventHandler(this.checkBoxMainAuto_CheckStateChanged);
            // 
            // checkBoxMainActive
            // 
            this.checkBoxMainActive.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxMainActive.Location = new System.Drawing.Point(23, 77);
            this.checkBoxMainActive.Name = "checkBoxMainActive";
            this.checkBoxMainActive.Size = new System.Drawing.Size(212, 16);
            this.checkBoxMainActive.TabIndex = 3;
            this.checkBoxMainActive.Text = "Jen je-li připojení k Internetu aktivní";
            // 
            // checkBoxMainOnce
            // 
            this.checkBoxMainOnce.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxMainOnce.Location = new System.Drawing.Point(23, 59);
            this.checkBoxMainOnce.Name = "checkBoxMainOnce";
            this.checkBoxMainOnce.Size = new System.Drawing.Size(212, 16);
            this.checkBoxMainOnce.TabIndex = 4;
            this.checkBoxMainOnce.Text = "Jen jednou denně (ráno 6:00-10:00)";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label3.Location = new System.Drawing.Point(2, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(235, 2);
            this.label3.Text = "label3";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(232, 16);
            this.label4.Text = "Radarová data (3 kB, každých 30 minut)";
            // 
            // checkBoxRadActive
            // 
            this.checkBoxRadActive.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxRadActive.Location = new System.Drawing.Point(23, 174);
            this.checkBoxRadActive.Name = "checkBoxRadActive";
            this.checkBoxRadActive.Size = new System.Drawing.Size(212, 16);
            this.checkBoxRadActive.TabIndex = 11;
            this.checkBoxRadActive.Text = "Jen je-li připojení k Internetu aktivní";
            // 
            // checkBoxRadAuto
            // 
            this.checkBoxRadAuto.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxRadAuto.Location = new System.Drawing.Point(2, 137);
            this.checkBoxRadAuto.Name = "checkBoxRadAuto";
            this.checkBoxRadAuto.Size = new System.Drawing.Size(230, 16);
            this.checkBoxRadAuto.TabIndex = 10;
            this.checkBoxRadAuto.Text = "Aktualizovat automaticky";
            this.checkBoxRadAuto.CheckStateChanged += new System.EventHandler(this.checkBoxRadAuto_CheckStateChanged);
            // 
            // checkBoxRadAS
            // 
            this.checkBoxRadAS.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxRadAS.Location = new System.Drawing.Point(2, 117);
            this.checkBoxRadAS.Name = "checkBoxRadAS";
            this.checkBoxRadAS.Size = new System.Drawing.Size(230, 16);
            this.checkBoxRadAS.TabIndex = 9;
            this.checkBoxRadAS.Text = "Aktualizovat při Synchronizaci s PC";
            // 
            // checkBoxRadLimit1
            // 
            this.checkBoxRadLimit1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxRadLimit1.Location = new System.Drawing.Point(23, 155);
            this.checkBoxRadLimit1.Name = "checkBoxRadLimit1";
            this.checkBoxRadLimit1.Size = new System.Drawing.Size(212, 16);
            this.checkBoxRadLimit1.TabIndex = 12;
            this.checkBoxRadLimit1.Text = "Jen každých 60 minut";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label5.Location = new System.Drawing.Point(2, 209);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(235, 2);
            this.label5.Text = "label5";
            // 
            // checkBoxPlaySound
            // 
            this.checkBoxPlaySound.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxPlaySound.Location = new System.Drawing.Point(2, 216);
            this.checkBoxPlaySound.Name = "checkBoxPlaySound";
            this.checkBoxPlaySound.Size = new System.Drawing.Size(236, 16);
            this.checkBoxPlaySound.TabIndex = 16;
            this.checkBoxPlaySound.Text = "Přehrát zvuk po úspěšné aktualizaci";
            // 
            // checkBoxBlockWhenRoaming
            // 
            this.checkBoxBlockWhenRoaming.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.checkBoxBlockWhenRoaming.Location = new System.Drawing.Point(2, 241);
            this.checkBoxBlockWhenRoaming.Name = "checkBoxBlockWhenRoaming";
            this.checkBoxBlockWhenRoaming.Size = new System.Drawing.Size(22, 16);
            this.checkBoxBlockWhenRoaming.TabIndex = 22;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(24, 235);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(211, 30);
            this.label6.Text = "Využívat GPRS/EDGE připojení jen v domácí síti (nevyužívat v roamingu)";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(3, 197);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(232, 16);
            this.label7.Text = "Obecná nastavení aktualizace";
            // 
            // SyncSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.checkBoxBlockWhenRoaming);
            this.Controls.Add(this.checkBoxPlaySound);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.checkBoxRadLimit1);
            this.Controls.Add(this.checkBoxRadActive);
            this.Controls.Add(this.checkBoxRadAuto);
            this.Controls.Add(this.checkBoxRadAS);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBoxMainOnce);
            this.Controls.Add(this.checkBoxMainActive);
            this.Controls.Add(this.checkBoxMainAuto);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxMainAS);
            this.Controls.Add(this.label7);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "SyncSettingsForm";
            this.Text = "Nastavení aktualizace dat";
            this.Load += new System.EventHandler(this.SyncSettingsForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
