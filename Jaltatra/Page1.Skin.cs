/*
 * Builds the complete control tree of the Page1 form from fixed pixel coordinates and a few values
 * read from skin.value. InitializeComponentAsSkin first constructs every control, menu item, timer
 * and the notification. It then suspends layout on six panels and the form, sets fonts, colours,
 * positions and sizes, adds children to their containers and attaches handlers that are Page1
 * members. Four content panels share one 240x270 rectangle between a top title strip and a bottom
 * bar of five image buttons. Scaling mode, design DPI and client size come from the skin, and
 * layout resumes as the final step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;

namespace Jaltatra
{
	public partial class Page1 : Form
	{

		/// <summary>
		/// Creates and arranges every control field of the form, so it has to run before the form
		/// is shown and before any handler reads these fields, because each field is first assigned
		/// here. Running it a second time would build a second set of controls and attach every
		/// handler again, since each subscription uses +=. skin must already answer the five
		/// "Screen@..." keys read in the form-setup step near the end.
		/// </summary>
		private void InitializeComponentAsSkin()
		{
			// Looks up the form's resource set through the Page1 type. In this method it is used
			// only once, to load the form icon under the "$this.Icon" key.
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(Page1));

			// Every field is constructed before any property is set, because later sections add
			// controls to containers before those controls' own sections run (panelCity receives
			// listView before listView is configured), and those Add calls need instances that
			// already exist.
			labelTitle = new AlphaLabel();
			panelCity = new System.Windows.Forms.Panel();
			buttonCitySettings = new AlphaPictureBox();
			buttonMainSync = new AlphaPictureBox();
			comboBoxCity = new System.Windows.Forms.ComboBox();
			labelRuntimeText = new AlphaLabel();
			labelRuntime = new AlphaLabel();
			divider31 = new AlphaLabel();
			labelCalibrationText = new AlphaLabel();
			labelCalibration = new AlphaLabel();
			labelCityText = new AlphaLabel();
			labelSyncText = new AlphaLabel();
			labelSyncTime = new AlphaLabel();
			labelNextSyncText = new AlphaLabel();
			labelNextSyncTime = new AlphaLabel();
			// The extra indentation shows ownership, not syntax: these six ColumnHeader objects
			// belong to listView and are added to its Columns collection further down, in this
			// same order.
			listView = new System.Windows.Forms.ListView();
				this.Date = new System.Windows.Forms.ColumnHeader();
				this.Temp = new System.Windows.Forms.ColumnHeader();
				this.Wind = new System.Windows.Forms.ColumnHeader();
				this.Precip = new System.Windows.Forms.ColumnHeader();
				this.Press = new System.Windows.Forms.ColumnHeader();
				this.Clouds = new System.Windows.Forms.ColumnHeader();
			// The menu items are indented by their place in the menu tree built later: menuItem4
			// and menuItem2 are submenus holding the indented items beneath them, and menuItem5 is
			// a submenu nested inside menuItem4.
			contextMenu = new System.Windows.Forms.ContextMenu();
			menuItem4 = new System.Windows.Forms.MenuItem();
				menuItemRefresh = new System.Windows.Forms.MenuItem();
				menuItem5 = new System.Windows.Forms.MenuItem();
					menuItemRefreshRad = new System.Windows.Forms.MenuItem();
					menuItem9 = new System.Windows.Forms.MenuItem();
					menuItemRefreshRad2 = new System.Windows.Forms.MenuItem();
					menuItemRefreshRad4 = new System.Windows.Forms.MenuItem();
					menuItemRefreshRad8 = new System.Windows.Forms.MenuItem();
			menuItem2 = new System.Windows.Forms.MenuItem();
				menuItemSettingsSync = new System.Windows.Forms.MenuItem();
				menuItemSettingsSys = new System.Windows.Forms.MenuItem();
				menuItemSettingsCity = new System.Windows.Forms.MenuItem();
				menuItemSettingsDisplay = new System.Windows.Forms.MenuItem();
				menuItem3 = new System.Windows.Forms.MenuItem();
				menuItemExit = new System.Windows.Forms.MenuItem();
			menuItem1 = new System.Windows.Forms.MenuItem();
			menuItemAbout = new System.Windows.Forms.MenuItem();
			menuItemMinimize = new System.Windows.Forms.MenuItem();
			// The Windows CE notification object gets only a caption and a text in this method.
			notification = new Microsoft.WindowsCE.Forms.Notification();
			// panelMain and panelMainSub are XPanel instances, while panelCity, panelRadar,
			// panelTop and panelBottom are plain Panel. All six get the same BackColor and the
			// same SuspendLayout and ResumeLayout pairing below.
			panelMain = new XPanel();
			labelMainHdr = new AlphaLabel();
			labelMainS2Hdr = new AlphaLabel();
			labelMainS1Hdr = new AlphaLabel();
			imageMainS2V4 = new AlphaPictureBox();
			imageMainS2V3 = new AlphaPictureBox();
			imageMainS2V2 = new AlphaPictureBox();
			imageMainS2V1 = new AlphaPictureBox();
			imageMainS1V4 = new AlphaPictureBox();
			imageMainS1V3 = new AlphaPictureBox();
			imageMainS1V2 = new AlphaPictureBox();
			imageMainS1V1 = new AlphaPictureBox();
			imageMainV4 = new AlphaPictureBox();
			imageMainV3 = new AlphaPictureBox();
			imageMainV2 = new AlphaPictureBox();
			imageMainV1 = new AlphaPictureBox();
			labelMainS2Presure = new AlphaLabel();
			labelMainS2Wind = new AlphaLabel();
			labelMainS2Precip = new AlphaLabel();
			labelMainS2WC = new AlphaLabel();
			labelMainS2Temp = new AlphaLabel();
			imageMainS2 = new AlphaPictureBox();
			divider13 = new AlphaLabel();
			labelMainS1Presure = new AlphaLabel();
			labelMainS1Wind = new AlphaLabel();
			labelMainS1Precip = new AlphaLabel();
			labelMainS1WC = new AlphaLabel();
			labelMainS1Temp = new AlphaLabel();
			imageMainS1 = new AlphaPictureBox();
			labelMainPresure = new AlphaLabel();
			labelMainWind = new AlphaLabel();
			labelMainPrecip = new AlphaLabel();
			labelMainWC = new AlphaLabel();
			labelMainTemp = new AlphaLabel();
			divider12 = new AlphaLabel();
			imageMain = new AlphaPictureBox();
			labelTopLine = new AlphaLabel();
			labelCity = new AlphaLabel();
			// panelRadar holds an image with a header and a description, two caption/value rows
			// for update times, and two 40x40 image buttons to the right of the image.
			panelRadar = new System.Windows.Forms.Panel();
			buttonImageSettings = new AlphaPictureBox();
			buttonImageSync = new AlphaPictureBox();
			labelImageSyncNextText = new AlphaLabel();
			labelImageSyncNext = new AlphaLabel();
			labelImageSyncText = new AlphaLabel();
			labelImageSync = new AlphaLabel();
			labelImageDescr = new AlphaLabel();
			labelImageHdr = new AlphaLabel();
			imageRadar = new AlphaPictureBox();
			// panelMainSub repeats one block pattern four times, Sub1 to Sub4. Each block has a
			// 32x30 image, temperature, precipitation, wind and pressure labels, four 22x16 icons,
			// a header and a divider line.
			panelMainSub = new XPanel();
			labelSub4Hdr = new AlphaLabel();
			labelSub3Hdr = new AlphaLabel();
			labelSub2Hdr = new AlphaLabel();
			labelSub1Hdr = new AlphaLabel();
			imageSub4V4 = new AlphaPictureBox();
			imageSub4V3 = new AlphaPictureBox();
			imageSub4V2 = new AlphaPictureBox();
			imageSub4V1 = new AlphaPictureBox();
			imageSub3V4 = new AlphaPictureBox();
			imageSub3V3 = new AlphaPictureBox();
			imageSub3V2 = new AlphaPictureBox();
			imageSub3V1 = new AlphaPictureBox();
			imageSub2V4 = new AlphaPictureBox();
			imageSub2V3 = new AlphaPictureBox();
			imageSub2V2 = new AlphaPictureBox();
			imageSub2V1 = new AlphaPictureBox();
			imageSub1V4 = new AlphaPictureBox();
			imageSub1V3 = new AlphaPictureBox();
			imageSub1V2 = new AlphaPictureBox();
			imageSub1V1 = new AlphaPictureBox();
			labelSub4Presure = new AlphaLabel();
			labelSub4Wind = new AlphaLabel();
			labelSub4Precip = new AlphaLabel();
			labelSub4Temp = new AlphaLabel();
			imageSub4 = new AlphaPictureBox();
			divider24 = new AlphaLabel();
			labelSub3Presure = new AlphaLabel();
			labelSub3Wind = new AlphaLabel();
			labelSub3Precip = new AlphaLabel();
			labelSub3Temp = new AlphaLabel();
			imageSub3 = new AlphaPictureBox();
			divider23 = new AlphaLabel();
			labelSub2Presure = new AlphaLabel();
			labelSub2Wind = new AlphaLabel();
			labelSub2Precip = new AlphaLabel();
			labelSub2Temp = new AlphaLabel();
			imageSub2 = new AlphaPictureBox();
			divider22 = new AlphaLabel();
			labelSub1Presure = new AlphaLabel();
			labelSub1Wind = new AlphaLabel();
			labelSub1Precip = new AlphaLabel();
			labelSub1Temp = new AlphaLabel();
			imageSub1 = new AlphaPictureBox();
			divider21 = new AlphaLabel();
			// Neither timer has Enabled set here, and a Windows Forms Timer starts disabled, so
			// neither Tick handler runs until something enables it.
			timerRefresh = new System.Windows.Forms.Timer();
			timerHide = new System.Windows.Forms.Timer();
			// imageClose lives in panelTop with the title rather than in any content panel, so it
			// stays reachable whichever content panel is in front.
			imageClose = new AlphaPictureBox();
			// panelTop and panelBottom frame the content area. The top strip spans y 0 to 28 and
			// the bottom bar starts at y 294, while the four content panels cover y 25 to 295.
			panelTop = new System.Windows.Forms.Panel();
			panelBottom = new System.Windows.Forms.Panel();
			// The five bottom-bar controls are AlphaPictureBox instances used as buttons through
			// their Click events. buttonPagePrev also subscribes to a DoubleClickEx event below.
			buttonOptions = new AlphaPictureBox();
			buttonNext = new AlphaPictureBox();
			buttonPrev = new AlphaPictureBox();
			buttonPagePrev = new AlphaPictureBox();
			buttonPageNext = new AlphaPictureBox();

			// Layout is suspended on every container before any size, location or child is
			// assigned, so the dozens of Add calls that follow do not each trigger a layout pass.
			// Each SuspendLayout here is paired with a ResumeLayout(false) at the end of the
			// method, and the pairs must stay balanced when containers are added or removed.
			panelCity.SuspendLayout();
			panelMain.SuspendLayout();
			panelRadar.SuspendLayout();
			panelMainSub.SuspendLayout();
			panelTop.SuspendLayout();
			panelBottom.SuspendLayout();
			this.SuspendLayout();

			// labelTitle
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// The RGB triple 37, 96, 165 is the accent colour in this method. It is used for the
			// title text and as the BackColor of labelTopLine and every divider label, so changing
			// the accent means changing each of these FromArgb calls. The nested casts only turn
			// byte literals into the int arguments that FromArgb(r, g, b) takes.
			this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))),((int)(((byte)(96)))),((int)(((byte)(165)))));
			this.labelTitle.Location = new System.Drawing.Point(5, 1);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(86, 18);
			this.labelTitle.Text = "Jaltatra";

			// panelCity
			this.panelCity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// Controls.Add order fixes the z-order inside panelCity. The first child added is
			// frontmost, so the two 40x40 buttons are drawn above everything added after them,
			// including listView.
			this.panelCity.Controls.Add(this.buttonCitySettings);
			this.panelCity.Controls.Add(this.buttonMainSync);
			this.panelCity.Controls.Add(this.comboBoxCity);
			this.panelCity.Controls.Add(this.labelRuntimeText);
			this.panelCity.Controls.Add(this.labelRuntime);
			this.panelCity.Controls.Add(this.divider31);
			this.panelCity.Controls.Add(this.labelCalibrationText);
			this.panelCity.Controls.Add(this.labelCalibration);
			this.panelCity.Controls.Add(this.labelCityText);
			this.panelCity.Controls.Add(this.labelSyncText);
			this.panelCity.Controls.Add(this.labelSyncTime);
			this.panelCity.Controls.Add(this.labelNextSyncText);
			this.panelCity.Controls.Add(this.labelNextSyncTime);
			this.panelCity.Controls.Add(this.listView);
			// panelCity, panelMain, panelRadar and panelMainSub all use location (0, 25) and size
			// 240x270, so they cover one another exactly. Which one shows depends on their Visible
			// state and z-order, and a size or position change to one should be made to all four.
			this.panelCity.Location = new System.Drawing.Point(0, 25);
			this.panelCity.Name = "panelCity";
			this.panelCity.Size = new System.Drawing.Size(240, 270);

			// buttonCitySettings
			this.buttonCitySettings.Location = new System.Drawing.Point(148, 25);
			this.buttonCitySettings.Name = "buttonCitySettings";
			// The two 40x40 buttons sit side by side. buttonCitySettings spans x 148 to 188 and
			// buttonMainSync spans x 190 to 230, leaving a 2-pixel gap between them and 10 pixels
			// before the panel's right edge at 240.
			this.buttonCitySettings.Size = new System.Drawing.Size(40, 40);
			this.buttonCitySettings.TabIndex = 36;
			this.buttonCitySettings.Text = "alphaPictureBox1";
			// A tap on this image button runs buttonCitySettings_Click, because AlphaPictureBox
			// exposes Click as a plain EventHandler like the other buttons in this method.
			this.buttonCitySettings.Click += new System.EventHandler(this.buttonCitySettings_Click);

			// buttonMainSync
			this.buttonMainSync.Location = new System.Drawing.Point(190, 25);
			this.buttonMainSync.Name = "buttonMainSync";
			this.buttonMainSync.Size = new System.Drawing.Size(40, 40);
			this.buttonMainSync.TabIndex = 35;
			this.buttonMainSync.Text = "alphaPictureBox1";
			this.buttonMainSync.Click += new System.EventHandler(this.buttonMainSync_Click);

			// comboBoxCity
			this.comboBoxCity.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			// The combo box starts at x 45, right of the 42-pixel labelCityText caption at x 2,
			// and ends at x 230. No items are added to it in this method.
			this.comboBoxCity.Location = new System.Drawing.Point(45, 2);
			this.comboBoxCity.Name = "comboBoxCity";
			this.comboBoxCity.Size = new System.Drawing.Size(185, 20);
			this.comboBoxCity.TabIndex = 23;
			// Both a selection-change handler and a key handler are attached. In Windows Forms,
			// setting SelectedIndex from code also raises SelectedIndexChanged, so
			// comboBoxCity_SelectedIndexChanged runs for programmatic changes as well as user
			// picks.
			this.comboBoxCity.SelectedIndexChanged += new System.EventHandler(this.comboBoxCity_SelectedIndexChanged);
			this.comboBoxCity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCity_KeyDown);

			// labelRuntimeText
			this.labelRuntimeText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelRuntimeText.ForeColor = System.Drawing.Color.White;
			// The runtime caption and its value form the last row of panelCity at y 252, just
			// under listView, which ends at y 250. The row's 16-pixel height reaches y 268, inside
			// the 270-pixel panel.
			this.labelRuntimeText.Location = new System.Drawing.Point(3, 252);
			this.labelRuntimeText.Name = "labelRuntimeText";
			this.labelRuntimeText.Size = new System.Drawing.Size(155, 16);
			this.labelRuntimeText.Text = "Výpočet numerického modelu:";

			// labelRuntime
			this.labelRuntime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelRuntime.ForeColor = System.Drawing.Color.White;
			// labelRuntime gets no Text in this method, and neither do the other value labels
			// paired with a caption (labelSyncTime, labelNextSyncTime, labelImageSync,
			// labelImageSyncNext).
			this.labelRuntime.Location = new System.Drawing.Point(158, 252);
			this.labelRuntime.Name = "labelRuntime";
			this.labelRuntime.Size = new System.Drawing.Size(83, 16);

			// divider31
			this.divider31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			// divider31 is a 228x2 label with the accent BackColor, used as a horizontal rule.
			// Starting at x 6, it ends at 234, leaving 6 pixels on each side of the 240-pixel
			// panel. It separates the calibration and button row from the sync rows at y 74 and
			// 89.
			this.divider31.Location = new System.Drawing.Point(6, 69);
			this.divider31.Name = "divider31";
			this.divider31.Size = new System.Drawing.Size(228, 2);

			// labelCalibrationText
			this.labelCalibrationText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelCalibrationText.ForeColor = System.Drawing.Color.White;
			this.labelCalibrationText.Location = new System.Drawing.Point(2, 26);
			this.labelCalibrationText.Name = "labelCalibrationText";
			this.labelCalibrationText.Size = new System.Drawing.Size(77, 17);
			this.labelCalibrationText.Text = "Kompenzace:";
			// 
			// labelCalibration
			// 
			this.labelCalibration.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelCalibration.ForeColor = System.Drawing.Color.White;
			// labelCalibration starts at x 80, one pixel right of its caption, which spans x 2 to
			// 79. Its 36-pixel width ends at x 116, well left of buttonCitySettings at x 148.
			this.labelCalibration.Location = new System.Drawing.Point(80, 26);
			this.labelCalibration.Name = "labelCalibration";
			this.labelCalibration.Size = new System.Drawing.Size(36, 16);
			this.labelCalibration.Text = "-1 °C";
			// 
			// labelCityText
			// 
			this.labelCityText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelCityText.ForeColor = System.Drawing.Color.White;
			this.labelCityText.Location = new System.Drawing.Point(2, 5);
			this.labelCityText.Name = "labelCityText";
			this.labelCityText.Size = new System.Drawing.Size(42, 16);
			this.labelCityText.Text = "Místo:";
			// 
			// labelSyncText
			// 
			this.labelSyncText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSyncText.ForeColor = System.Drawing.Color.White;
			this.labelSyncText.Location = new System.Drawing.Point(2, 74);
			this.labelSyncText.Name = "labelSyncText";
			this.labelSyncText.Size = new System.Drawing.Size(92, 17);
			this.labelSyncText.Text = "Aktualizováno:";
			// 
			// labelSyncTime
			// 
			this.labelSyncTime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSyncTime.ForeColor = System.Drawing.Color.White;
			// The value column for both sync rows starts at x 94, right after the 92-pixel
			// captions. It is 143 wide, so it reaches x 237.
			this.labelSyncTime.Location = new System.Drawing.Point(94, 74);
			this.labelSyncTime.Name = "labelSyncTime";
			this.labelSyncTime.Size = new System.Drawing.Size(143, 16);
			// 
			// labelNextSyncText
			// 
			this.labelNextSyncText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			// This caption alone uses LightCoral; every other text label in panelCity is white.
			this.labelNextSyncText.ForeColor = System.Drawing.Color.LightCoral;
			this.labelNextSyncText.Location = new System.Drawing.Point(2, 89);
			this.labelNextSyncText.Name = "labelNextSyncText";
			this.labelNextSyncText.Size = new System.Drawing.Size(92, 17);
			this.labelNextSyncText.Text = "Další aktualizace:";
			// 
			// labelNextSyncTime
			// 
			this.labelNextSyncTime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelNextSyncTime.ForeColor = System.Drawing.Color.White;
			this.labelNextSyncTime.Location = new System.Drawing.Point(94, 89);
			this.labelNextSyncTime.Name = "labelNextSyncTime";
			this.labelNextSyncTime.Size = new System.Drawing.Size(143, 17);
			// 
			// listView
			// 
			this.listView.Columns.Add(this.Date);
			// Columns are added in the display order Date, Temp, Wind, Precip, Press, Clouds. A
			// ListViewItem's sub-item at index k shows under column k, so any code that fills rows
			// has to supply values in this order.
			this.listView.Columns.Add(this.Temp);
			this.listView.Columns.Add(this.Wind);
			this.listView.Columns.Add(this.Precip);
			this.listView.Columns.Add(this.Press);
			this.listView.Columns.Add(this.Clouds);
			// Tahoma 6 pt is the smallest size used on this form; other text in this method uses
			// 7, 8, 9 or 10 pt.
			this.listView.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
			this.listView.FullRowSelect = true;
			// listView spans the full panel width from y 107 to 250, between the next-sync row
			// (ending at y 106) and the runtime row at y 252.
			this.listView.Location = new System.Drawing.Point(0, 107);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(240, 143);
			this.listView.TabIndex = 5;
			// Details view is what shows the Columns collection as a header row with per-column
			// cells. FullRowSelect highlights the whole row instead of only the first cell.
			this.listView.View = System.Windows.Forms.View.Details;
			// Key presses on the list go to listView_KeyDown, separate from the form-level
			// Page1_KeyDown handler attached at the end of the method.
			this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
			
			// Date
			this.Date.Text = "Datum/Čas";
			// Column widths 51 + 24 + 25 + 35 + 27 + 78 add up to exactly 240, the width of
			// listView. Widening one column without narrowing another pushes the total past the
			// control's width.
			this.Date.Width = 51;

			// Temp
			this.Temp.Text = " °C";
			this.Temp.Width = 24;

			// Wind
			this.Wind.Text = "Vítr";
			this.Wind.Width = 25;

			// Precip
			this.Precip.Text = "Srážky";
			this.Precip.Width = 35;

			// Press
			this.Press.Text = "Tlak";
			this.Press.Width = 27;

			// Clouds
			this.Clouds.Text = "Obl.";
			this.Clouds.Width = 78;
			
			
			// contextMenu
			// 
			this.contextMenu.MenuItems.Add(this.menuItem4);
			// The context menu's top level holds five entries in this order: the refresh submenu
			// menuItem4, the settings submenu menuItem2, the separator menuItem1, menuItemAbout
			// and menuItemMinimize.
			this.contextMenu.MenuItems.Add(this.menuItem2);
			this.contextMenu.MenuItems.Add(this.menuItem1);
			this.contextMenu.MenuItems.Add(this.menuItemAbout);
			this.contextMenu.MenuItems.Add(this.menuItemMinimize);
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.menuItemRefresh);
			// menuItem4 only groups entries and has no Click handler. Its children are the
			// main-data refresh and the radar submenu menuItem5.
			this.menuItem4.MenuItems.Add(this.menuItem5);
			this.menuItem4.Text = "Aktualizovat";
			// 
			// menuItemRefresh
			// 
			this.menuItemRefresh.Text = "Hlavní data ...";
			this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.MenuItems.Add(this.menuItemRefreshRad);
			// menuItem5 lists a single-frame refresh, then menuItem9 (whose Text "-" renders as a
			// separator line), then the 2-, 4- and 8-frame refreshes.
			this.menuItem5.MenuItems.Add(this.menuItem9);
			this.menuItem5.MenuItems.Add(this.menuItemRefreshRad2);
			this.menuItem5.MenuItems.Add(this.menuItemRefreshRad4);
			this.menuItem5.MenuItems.Add(this.menuItemRefreshRad8);
			this.menuItem5.Text = "Radarová data";
			// 
			// menuItemRefreshRad
			// 
			this.menuItemRefreshRad.Text = "Poslední snímek ...";
			// Each radar refresh entry has its own handler (menuItemRefreshRad_Click and the Rad2,
			// Rad4 and Rad8 variants). Because an EventHandler receives only sender and event
			// args, the frame count is carried by which handler runs, not by an argument.
			this.menuItemRefreshRad.Click += new System.EventHandler(this.menuItemRefreshRad_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "-";
			// 
			// menuItemRefreshRad2
			// 
			this.menuItemRefreshRad2.Text = "Poslední 2 snímky ...";
			this.menuItemRefreshRad2.Click += new System.EventHandler(this.menuItemRefreshRad2_Click);
			// 
			// menuItemRefreshRad4
			// 
			this.menuItemRefreshRad4.Text = "Poslední 4 snímky ...";
			this.menuItemRefreshRad4.Click += new System.EventHandler(this.menuItemRefreshRad4_Click);
			// 
			// menuItemRefreshRad8
			// 
			this.menuItemRefreshRad8.Text = "Posledních 8 snímků ...";
			this.menuItemRefreshRad8.Click += new System.EventHandler(this.menuItemRefreshRad8_Click);

			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItemSettingsSync);
			// menuItem2 collects four settings entries, the separator menuItem3 and the exit
			// entry, so exit appears at the bottom of the settings submenu rather than at the top
			// level.
			this.menuItem2.MenuItems.Add(this.menuItemSettingsSys);
			this.menuItem2.MenuItems.Add(this.menuItemSettingsCity);
			this.menuItem2.MenuItems.Add(this.menuItemSettingsDisplay);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItemExit);
			this.menuItem2.Text = "Nastavení";
			// 
			// menuItemSettingsSync
			// 
			this.menuItemSettingsSync.Text = "Aktualizace dat ...";
			this.menuItemSettingsSync.Click += new System.EventHandler(this.menuItemSettingsSync_Click);
			// 
			// menuItemSettingsSys
			// 
			this.menuItemSettingsSys.Text = "Systémové ...";
			this.menuItemSettingsSys.Click += new System.EventHandler(this.menuItemSettingsSys_Click);
			// 
			// menuItemSettingsCity
			// 
			this.menuItemSettingsCity.Text = "Místa ...";
			this.menuItemSettingsCity.Click += new System.EventHandler(this.menuItemSettingsCity_Click);
			// 
			// menuItemSettingsDisplay
			// 
			this.menuItemSettingsDisplay.Text = "Zobrazení ...";
			this.menuItemSettingsDisplay.Click += new System.EventHandler(this.menuItemSettingsDisplay_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Text = "Ukončit aplikaci ...";
			// The exit entry and the top-level menuItemMinimize are wired to different handlers,
			// menuItemExit_Click and menuItemMinimize_Click. Keep them distinct when editing
			// either caption.
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Text = "O aplikaci ...";
			// menuItemAbout and menuItemMinimize come after the menuItem1 separator at the end of
			// the top level. Each has its own Click handler.
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// menuItemMinimize
			// 
			this.menuItemMinimize.Text = "Zavřít";
			this.menuItemMinimize.Click += new System.EventHandler(this.menuItemMinimize_Click);
			// 
			// notification
			// 
			this.notification.Caption = "Teest";
			this.notification.Text = "notification";
			// 
			// panelMain
			// 
			this.panelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// panelMain's children are added headers first, then the twelve 22x16 icons, then the
			// S2, S1 and main blocks. Because the earliest added child is frontmost, each header
			// draws above the divider line it overlaps.
			this.panelMain.Controls.Add(this.labelMainHdr);
			this.panelMain.Controls.Add(this.labelMainS2Hdr);
			this.panelMain.Controls.Add(this.labelMainS1Hdr);
			this.panelMain.Controls.Add(this.imageMainS2V4);
			this.panelMain.Controls.Add(this.imageMainS2V3);
			this.panelMain.Controls.Add(this.imageMainS2V2);
			this.panelMain.Controls.Add(this.imageMainS2V1);
			this.panelMain.Controls.Add(this.imageMainS1V4);
			this.panelMain.Controls.Add(this.imageMainS1V3);
			this.panelMain.Controls.Add(this.imageMainS1V2);
			this.panelMain.Controls.Add(this.imageMainS1V1);
			this.panelMain.Controls.Add(this.imageMainV4);
			this.panelMain.Controls.Add(this.imageMainV3);
			this.panelMain.Controls.Add(this.imageMainV2);
			this.panelMain.Controls.Add(this.imageMainV1);
			this.panelMain.Controls.Add(this.labelMainS2Presure);
			this.panelMain.Controls.Add(this.labelMainS2Wind);
			this.panelMain.Controls.Add(this.labelMainS2Precip);
			this.panelMain.Controls.Add(this.labelMainS2WC);
			this.panelMain.Controls.Add(this.labelMainS2Temp);
			this.panelMain.Controls.Add(this.imageMainS2);
			this.panelMain.Controls.Add(this.divider13);
			this.panelMain.Controls.Add(this.labelMainS1Presure);
			this.panelMain.Controls.Add(this.labelMainS1Wind);
			this.panelMain.Controls.Add(this.labelMainS1Precip);
			this.panelMain.Controls.Add(this.labelMainS1WC);
			this.panelMain.Controls.Add(this.labelMainS1Temp);
			this.panelMain.Controls.Add(this.imageMainS1);
			this.panelMain.Controls.Add(this.labelMainPresure);
			this.panelMain.Controls.Add(this.labelMainWind);
			this.panelMain.Controls.Add(this.labelMainPrecip);
			this.panelMain.Controls.Add(this.labelMainWC);
			this.panelMain.Controls.Add(this.labelMainTemp);
			this.panelMain.Controls.Add(this.divider12);
			this.panelMain.Controls.Add(this.imageMain);
			// panelMain uses the same rectangle as the other three content panels, (0, 25) with
			// size 240x270.
			this.panelMain.Location = new System.Drawing.Point(0, 25);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(240, 270);
			// 
			// labelMainHdr
			// 
			this.labelMainHdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainHdr.ForeColor = System.Drawing.Color.White;
			// The main block's header sits at the top of the panel at x 92. That is the left edge
			// of the main text column below, with rows at y 23, 39, 58, 73 and 88.
			this.labelMainHdr.Location = new System.Drawing.Point(92, 0);
			this.labelMainHdr.Name = "labelMainHdr";
			this.labelMainHdr.Size = new System.Drawing.Size(80, 14);
			this.labelMainHdr.Text = "Pondělí 17:00";
			// 
			// labelMainS2Hdr
			// 
			this.labelMainS2Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainS2Hdr.ForeColor = System.Drawing.Color.White;
			// The S2 header (y 198 to 213) straddles divider13 at y 206, and the S1 header (y 125
			// to 140) straddles divider12 at y 132. Each header therefore sits across the rule
			// above its block.
			this.labelMainS2Hdr.Location = new System.Drawing.Point(83, 198);
			this.labelMainS2Hdr.Name = "labelMainS2Hdr";
			this.labelMainS2Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelMainS2Hdr.Text = "Pondělí 20:00";
			// 
			// labelMainS1Hdr
			// 
			this.labelMainS1Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainS1Hdr.ForeColor = System.Drawing.Color.White;
			this.labelMainS1Hdr.Location = new System.Drawing.Point(83, 125);
			this.labelMainS1Hdr.Name = "labelMainS1Hdr";
			this.labelMainS1Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelMainS1Hdr.Text = "Pondělí 17:00";
			// 
			// imageMainS2V4
			// 
			this.imageMainS2V4.Location = new System.Drawing.Point(212, 245);
			// The S2 and S1 icon rows each place four 22x16 icons on a 23-pixel step, at x 143,
			// 166, 189 and 212, so the last icon ends at x 234. S2 icons are at y 245 and S1 icons
			// at y 170.
			this.imageMainS2V4.Name = "imageMainS2V4";
			this.imageMainS2V4.Size = new System.Drawing.Size(22, 16);
			this.imageMainS2V4.TabIndex = 46;
			// 
			// imageMainS2V3
			// 
			this.imageMainS2V3.Location = new System.Drawing.Point(189, 245);
			this.imageMainS2V3.Name = "imageMainS2V3";
			this.imageMainS2V3.Size = new System.Drawing.Size(22, 16);
			this.imageMainS2V3.TabIndex = 45;
			// 
			// imageMainS2V2
			// 
			this.imageMainS2V2.Location = new System.Drawing.Point(166, 245);
			this.imageMainS2V2.Name = "imageMainS2V2";
			this.imageMainS2V2.Size = new System.Drawing.Size(22, 16);
			this.imageMainS2V2.TabIndex = 44;
			// 
			// imageMainS2V1
			// 
			this.imageMainS2V1.Location = new System.Drawing.Point(143, 245);
			this.imageMainS2V1.Name = "imageMainS2V1";
			this.imageMainS2V1.Size = new System.Drawing.Size(22, 16);
			this.imageMainS2V1.TabIndex = 43;
			// 
			// imageMainS1V4
			// 
			this.imageMainS1V4.Location = new System.Drawing.Point(212, 170);
			this.imageMainS1V4.Name = "imageMainS1V4";
			this.imageMainS1V4.Size = new System.Drawing.Size(22, 16);
			this.imageMainS1V4.TabIndex = 42;
			// 
			// imageMainS1V3
			// 
			this.imageMainS1V3.Location = new System.Drawing.Point(189, 170);
			this.imageMainS1V3.Name = "imageMainS1V3";
			this.imageMainS1V3.Size = new System.Drawing.Size(22, 16);
			this.imageMainS1V3.TabIndex = 41;
			// 
			// imageMainS1V2
			// 
			this.imageMainS1V2.Location = new System.Drawing.Point(166, 170);
			this.imageMainS1V2.Name = "imageMainS1V2";
			this.imageMainS1V2.Size = new System.Drawing.Size(22, 16);
			this.imageMainS1V2.TabIndex = 40;
			// 
			// imageMainS1V1
			// 
			this.imageMainS1V1.Location = new System.Drawing.Point(143, 170);
			this.imageMainS1V1.Name = "imageMainS1V1";
			this.imageMainS1V1.Size = new System.Drawing.Size(22, 16);
			this.imageMainS1V1.TabIndex = 39;
			// 
			// imageMainV4
			// 
			this.imageMainV4.Location = new System.Drawing.Point(43, 108);
			// The main block's four icons form a 2x2 grid under imageMain rather than a row. V1
			// and V2 are at y 90 and V3 and V4 at y 108, 18 pixels lower, with the two columns at
			// x 20 and 43.
			this.imageMainV4.Name = "imageMainV4";
			this.imageMainV4.Size = new System.Drawing.Size(22, 16);
			this.imageMainV4.TabIndex = 38;
			// 
			// imageMainV3
			// 
			this.imageMainV3.Location = new System.Drawing.Point(20, 108);
			this.imageMainV3.Name = "imageMainV3";
			this.imageMainV3.Size = new System.Drawing.Size(22, 16);
			this.imageMainV3.TabIndex = 37;
			// 
			// imageMainV2
			// 
			this.imageMainV2.Location = new System.Drawing.Point(43, 90);
			this.imageMainV2.Name = "imageMainV2";
			this.imageMainV2.Size = new System.Drawing.Size(22, 16);
			this.imageMainV2.TabIndex = 36;
			// 
			// imageMainV1
			// 
			this.imageMainV1.Location = new System.Drawing.Point(20, 90);
			this.imageMainV1.Name = "imageMainV1";
			this.imageMainV1.Size = new System.Drawing.Size(22, 16);
			this.imageMainV1.TabIndex = 35;
			// 
			// labelMainS2Presure
			// 
			this.labelMainS2Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			// The S1 and S2 blocks use 7-point text in two columns. x 41 holds temperature, WC and
			// precipitation, and x 137 holds wind and pressure, with rows 14 to 16 pixels apart;
			// for example, S2 rows are at y 215, 229 and 245.
			this.labelMainS2Presure.ForeColor = System.Drawing.Color.White;
			this.labelMainS2Presure.Location = new System.Drawing.Point(137, 229);
			this.labelMainS2Presure.Name = "labelMainS2Presure";
			this.labelMainS2Presure.Size = new System.Drawing.Size(100, 15);
			this.labelMainS2Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelMainS2Wind
			// 
			this.labelMainS2Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS2Wind.ForeColor = System.Drawing.Color.White;
			this.labelMainS2Wind.Location = new System.Drawing.Point(137, 215);
			this.labelMainS2Wind.Name = "labelMainS2Wind";
			this.labelMainS2Wind.Size = new System.Drawing.Size(100, 15);
			this.labelMainS2Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelMainS2Precip
			// 
			this.labelMainS2Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS2Precip.ForeColor = System.Drawing.Color.White;
			this.labelMainS2Precip.Location = new System.Drawing.Point(41, 245);
			this.labelMainS2Precip.Name = "labelMainS2Precip";
			this.labelMainS2Precip.Size = new System.Drawing.Size(95, 15);
			this.labelMainS2Precip.Text = "Srážky: 0 mm";
			// 
			// labelMainS2WC
			// 
			this.labelMainS2WC.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS2WC.ForeColor = System.Drawing.Color.White;
			this.labelMainS2WC.Location = new System.Drawing.Point(41, 229);
			this.labelMainS2WC.Name = "labelMainS2WC";
			this.labelMainS2WC.Size = new System.Drawing.Size(95, 15);
			this.labelMainS2WC.Text = "Pociťovaná: 23°C";
			// 
			// labelMainS2Temp
			// 
			this.labelMainS2Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS2Temp.ForeColor = System.Drawing.Color.White;
			this.labelMainS2Temp.Location = new System.Drawing.Point(41, 215);
			this.labelMainS2Temp.Name = "labelMainS2Temp";
			this.labelMainS2Temp.Size = new System.Drawing.Size(95, 15);
			this.labelMainS2Temp.Text = "16°C / 18°C";
			// 
			// imageMainS2
			// 
			this.imageMainS2.Location = new System.Drawing.Point(2, 215);
			this.imageMainS2.Name = "imageMainS2";
			// Block images for S1 and S2 are 32x30 at x 2, at y 141 and 215. That is half the
			// 64x60 size of imageMain.
			this.imageMainS2.Size = new System.Drawing.Size(32, 30);
			this.imageMainS2.TabIndex = 22;
			// 
			// divider13
			// 
			this.divider13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			// divider13 at y 206 separates the S1 block from the S2 block, and divider12 at y 132
			// separates the main block from S1. Both are 228x2 accent-coloured labels starting at
			// x 6.
			this.divider13.Location = new System.Drawing.Point(6, 206);
			this.divider13.Name = "divider13";
			this.divider13.Size = new System.Drawing.Size(228, 2);
			// 
			// labelMainS1Presure
			// 
			this.labelMainS1Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS1Presure.ForeColor = System.Drawing.Color.White;
			this.labelMainS1Presure.Location = new System.Drawing.Point(137, 155);
			this.labelMainS1Presure.Name = "labelMainS1Presure";
			this.labelMainS1Presure.Size = new System.Drawing.Size(100, 15);
			this.labelMainS1Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelMainS1Wind
			// 
			this.labelMainS1Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS1Wind.ForeColor = System.Drawing.Color.White;
			this.labelMainS1Wind.Location = new System.Drawing.Point(137, 141);
			this.labelMainS1Wind.Name = "labelMainS1Wind";
			this.labelMainS1Wind.Size = new System.Drawing.Size(100, 15);
			this.labelMainS1Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelMainS1Precip
			// 
			this.labelMainS1Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS1Precip.ForeColor = System.Drawing.Color.White;
			this.labelMainS1Precip.Location = new System.Drawing.Point(41, 170);
			this.labelMainS1Precip.Name = "labelMainS1Precip";
			this.labelMainS1Precip.Size = new System.Drawing.Size(95, 15);
			this.labelMainS1Precip.Text = "Srážky: 0 mm";
			// 
			// labelMainS1WC
			// 
			this.labelMainS1WC.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS1WC.ForeColor = System.Drawing.Color.White;
			this.labelMainS1WC.Location = new System.Drawing.Point(41, 155);
			this.labelMainS1WC.Name = "labelMainS1WC";
			this.labelMainS1WC.Size = new System.Drawing.Size(95, 15);
			this.labelMainS1WC.Text = "Pociťovaná: 23°C";
			// 
			// labelMainS1Temp
			// 
			this.labelMainS1Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelMainS1Temp.ForeColor = System.Drawing.Color.White;
			this.labelMainS1Temp.Location = new System.Drawing.Point(41, 141);
			this.labelMainS1Temp.Name = "labelMainS1Temp";
			this.labelMainS1Temp.Size = new System.Drawing.Size(95, 15);
			this.labelMainS1Temp.Text = "16°C / 18°C";
			// 
			// imageMainS1
			// 
			this.imageMainS1.Location = new System.Drawing.Point(2, 141);
			this.imageMainS1.Name = "imageMainS1";
			this.imageMainS1.Size = new System.Drawing.Size(32, 30);
			this.imageMainS1.TabIndex = 9;
			// 
			// labelMainPresure
			// 
			this.labelMainPresure.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainPresure.ForeColor = System.Drawing.Color.White;
			this.labelMainPresure.Location = new System.Drawing.Point(92, 88);
			this.labelMainPresure.Name = "labelMainPresure";
			this.labelMainPresure.Size = new System.Drawing.Size(144, 15);
			this.labelMainPresure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelMainWind
			// 
			this.labelMainWind.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainWind.ForeColor = System.Drawing.Color.White;
			this.labelMainWind.Location = new System.Drawing.Point(92, 73);
			this.labelMainWind.Name = "labelMainWind";
			this.labelMainWind.Size = new System.Drawing.Size(144, 15);
			this.labelMainWind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelMainPrecip
			// 
			this.labelMainPrecip.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelMainPrecip.ForeColor = System.Drawing.Color.White;
			this.labelMainPrecip.Location = new System.Drawing.Point(92, 58);
			this.labelMainPrecip.Name = "labelMainPrecip";
			this.labelMainPrecip.Size = new System.Drawing.Size(144, 15);
			this.labelMainPrecip.Text = "Srážky: 0 mm";
			// 
			// labelMainWC
			// 
			this.labelMainWC.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			// Within panelMain, only the main block's temperature and WC labels are bold. The
			// other main labels use regular 8-point text, and the S1 and S2 labels use 7-point.
			this.labelMainWC.ForeColor = System.Drawing.Color.White;
			this.labelMainWC.Location = new System.Drawing.Point(92, 39);
			this.labelMainWC.Name = "labelMainWC";
			this.labelMainWC.Size = new System.Drawing.Size(144, 15);
			this.labelMainWC.Text = "Pociťovaná: 23°C";
			// 
			// labelMainTemp
			// 
			this.labelMainTemp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelMainTemp.ForeColor = System.Drawing.Color.White;
			this.labelMainTemp.Location = new System.Drawing.Point(92, 23);
			this.labelMainTemp.Name = "labelMainTemp";
			this.labelMainTemp.Size = new System.Drawing.Size(144, 15);
			this.labelMainTemp.Text = "Teplota: 18°C / 20°C";
			// 
			// divider12
			// 
			this.divider12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			this.divider12.Location = new System.Drawing.Point(6, 132);
			this.divider12.Name = "divider12";
			this.divider12.Size = new System.Drawing.Size(228, 2);
			// 
			// imageMain
			// 
			this.imageMain.Location = new System.Drawing.Point(7, 24);
			this.imageMain.Name = "imageMain";
			// imageMain is 64x60 at (7, 24), so it spans y 24 to 84, just above the icon grid that
			// starts at y 90. Its text column starts at x 92, right of the image.
			this.imageMain.Size = new System.Drawing.Size(64, 60);
			this.imageMain.TabIndex = 0;
			// 
			// labelTopLine
			// 
			this.labelTopLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			// labelTopLine is the accent-coloured rule under the title. It is 195 wide from x 5,
			// ending at x 200, before imageClose begins at x 211.
			this.labelTopLine.Location = new System.Drawing.Point(5, 20);
			this.labelTopLine.Name = "labelTopLine";
			this.labelTopLine.Size = new System.Drawing.Size(195, 2);
			// 
			// labelCity
			// 
			this.labelCity.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelCity.ForeColor = System.Drawing.Color.White;
			// labelCity shares the title strip with labelTitle: the title spans x 5 to 91 and the
			// city label x 92 to 207.
			this.labelCity.Location = new System.Drawing.Point(92, 3);
			this.labelCity.Name = "labelCity";
			this.labelCity.Size = new System.Drawing.Size(115, 16);
			this.labelCity.Text = "Ostrava - Mošnov";
			// 
			// panelRadar
			// 
			this.panelRadar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// panelRadar's children are added as the two image buttons, the two update-time rows,
			// the description, the header and imageRadar. The buttons are therefore frontmost.
			this.panelRadar.Controls.Add(this.buttonImageSettings);
			this.panelRadar.Controls.Add(this.buttonImageSync);
			this.panelRadar.Controls.Add(this.labelImageSyncNextText);
			this.panelRadar.Controls.Add(this.labelImageSyncNext);
			this.panelRadar.Controls.Add(this.labelImageSyncText);
			this.panelRadar.Controls.Add(this.labelImageSync);
			this.panelRadar.Controls.Add(this.labelImageDescr);
			this.panelRadar.Controls.Add(this.labelImageHdr);
			this.panelRadar.Controls.Add(this.imageRadar);
			this.panelRadar.Location = new System.Drawing.Point(0, 25);
			this.panelRadar.Name = "panelRadar";
			this.panelRadar.Size = new System.Drawing.Size(240, 270);
			// 
			// buttonImageSettings
			// 
			this.buttonImageSettings.Location = new System.Drawing.Point(186, 94);
			this.buttonImageSettings.Name = "buttonImageSettings";
			this.buttonImageSettings.Size = new System.Drawing.Size(40, 40);
			this.buttonImageSettings.TabIndex = 37;
			this.buttonImageSettings.Text = "alphaPictureBox1";
			this.buttonImageSettings.Click += new System.EventHandler(this.buttonImageSettings_Click);
			// 
			// buttonImageSync
			// 
			this.buttonImageSync.Location = new System.Drawing.Point(186, 37);
			this.buttonImageSync.Name = "buttonImageSync";
			// Both radar buttons are 40x40 at x 186, right of imageRadar, which spans x 15 to 175.
			// The sync button is at y 37 and the settings button at y 94.
			this.buttonImageSync.Size = new System.Drawing.Size(40, 40);
			this.buttonImageSync.TabIndex = 15;
			this.buttonImageSync.Text = "alphaPictureBox1";
			this.buttonImageSync.Click += new System.EventHandler(this.buttonImageSync_Click);
			// 
			// labelImageSyncNextText
			// 
			this.labelImageSyncNextText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelImageSyncNextText.ForeColor = System.Drawing.Color.White;
			this.labelImageSyncNextText.Location = new System.Drawing.Point(2, 239);
			this.labelImageSyncNextText.Name = "labelImageSyncNextText";
			this.labelImageSyncNextText.Size = new System.Drawing.Size(99, 17);
			this.labelImageSyncNextText.Text = "Další aktualizace:";
			// 
			// labelImageSyncNext
			// 
			this.labelImageSyncNext.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelImageSyncNext.ForeColor = System.Drawing.Color.White;
			this.labelImageSyncNext.Location = new System.Drawing.Point(103, 239);
			this.labelImageSyncNext.Name = "labelImageSyncNext";
			this.labelImageSyncNext.Size = new System.Drawing.Size(133, 16);
			// 
			// labelImageSyncText
			// 
			this.labelImageSyncText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelImageSyncText.ForeColor = System.Drawing.Color.White;
			this.labelImageSyncText.Location = new System.Drawing.Point(2, 223);
			this.labelImageSyncText.Name = "labelImageSyncText";
			this.labelImageSyncText.Size = new System.Drawing.Size(99, 17);
			this.labelImageSyncText.Text = "Aktualizováno:";
			// 
			// labelImageSync
			// 
			this.labelImageSync.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelImageSync.ForeColor = System.Drawing.Color.White;
			this.labelImageSync.Location = new System.Drawing.Point(103, 223);
			this.labelImageSync.Name = "labelImageSync";
			this.labelImageSync.Size = new System.Drawing.Size(133, 16);
			// 
			// labelImageDescr
			// 
			this.labelImageDescr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelImageDescr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			// The description is three concatenated string literals ending with a CRLF. It is
			// drawn in light grey (224, 224, 224) instead of white, in a 234x67 box from y 152 to
			// 219, between imageRadar (ending at y 145) and the update rows at y 223 and 239.
			this.labelImageDescr.Location = new System.Drawing.Point(2, 152);
			this.labelImageDescr.Name = "labelImageDescr";
			this.labelImageDescr.Size = new System.Drawing.Size(234, 67);
			this.labelImageDescr.Text = "Rozložení srážkové oblačnosti změřené meteorologickými radary. Nejslabší srážky j" +
				"sou znázorněny modrou barvou, oblasti s nejsilnějšími srážkami jsou červené až b" +
				"ílé.\r\n";
			// TopCenter alignment centres each wrapped line horizontally inside the 234-pixel box,
			// starting from its top edge.
			this.labelImageDescr.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelImageHdr
			// 
			this.labelImageHdr.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelImageHdr.ForeColor = System.Drawing.Color.White;
			this.labelImageHdr.Location = new System.Drawing.Point(13, 5);
			this.labelImageHdr.Name = "labelImageHdr";
			this.labelImageHdr.Size = new System.Drawing.Size(215, 16);
			this.labelImageHdr.Text = "Radarová data";
			// 
			// imageRadar
			// 
			this.imageRadar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			// imageRadar is a 160x120 box on a grey (192, 192, 192) background at (15, 25), just
			// under the header at y 5. Its Click goes to imageRadar_Click.
			this.imageRadar.Location = new System.Drawing.Point(15, 25);
			this.imageRadar.Name = "imageRadar";
			this.imageRadar.Size = new System.Drawing.Size(160, 120);
			this.imageRadar.TabIndex = 2;
			this.imageRadar.Click += new System.EventHandler(this.imageRadar_Click);
			// 
			// panelMainSub
			// 
			this.panelMainSub.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// panelMainSub adds the headers first, then the sixteen icons, then Sub4 down to Sub1
			// with each block's divider last. This mirrors panelMain's order, so the headers stay
			// in front of the dividers they cross.
			this.panelMainSub.Controls.Add(this.labelSub4Hdr);
			this.panelMainSub.Controls.Add(this.labelSub3Hdr);
			this.panelMainSub.Controls.Add(this.labelSub2Hdr);
			this.panelMainSub.Controls.Add(this.labelSub1Hdr);
			this.panelMainSub.Controls.Add(this.imageSub4V4);
			this.panelMainSub.Controls.Add(this.imageSub4V3);
			this.panelMainSub.Controls.Add(this.imageSub4V2);
			this.panelMainSub.Controls.Add(this.imageSub4V1);
			this.panelMainSub.Controls.Add(this.imageSub3V4);
			this.panelMainSub.Controls.Add(this.imageSub3V3);
			this.panelMainSub.Controls.Add(this.imageSub3V2);
			this.panelMainSub.Controls.Add(this.imageSub3V1);
			this.panelMainSub.Controls.Add(this.imageSub2V4);
			this.panelMainSub.Controls.Add(this.imageSub2V3);
			this.panelMainSub.Controls.Add(this.imageSub2V2);
			this.panelMainSub.Controls.Add(this.imageSub2V1);
			this.panelMainSub.Controls.Add(this.imageSub1V4);
			this.panelMainSub.Controls.Add(this.imageSub1V3);
			this.panelMainSub.Controls.Add(this.imageSub1V2);
			this.panelMainSub.Controls.Add(this.imageSub1V1);
			this.panelMainSub.Controls.Add(this.labelSub4Presure);
			this.panelMainSub.Controls.Add(this.labelSub4Wind);
			this.panelMainSub.Controls.Add(this.labelSub4Precip);
			this.panelMainSub.Controls.Add(this.labelSub4Temp);
			this.panelMainSub.Controls.Add(this.imageSub4);
			this.panelMainSub.Controls.Add(this.divider24);
			this.panelMainSub.Controls.Add(this.labelSub3Presure);
			this.panelMainSub.Controls.Add(this.labelSub3Wind);
			this.panelMainSub.Controls.Add(this.labelSub3Precip);
			this.panelMainSub.Controls.Add(this.labelSub3Temp);
			this.panelMainSub.Controls.Add(this.imageSub3);
			this.panelMainSub.Controls.Add(this.divider23);
			this.panelMainSub.Controls.Add(this.labelSub2Presure);
			this.panelMainSub.Controls.Add(this.labelSub2Wind);
			this.panelMainSub.Controls.Add(this.labelSub2Precip);
			this.panelMainSub.Controls.Add(this.labelSub2Temp);
			this.panelMainSub.Controls.Add(this.imageSub2);
			this.panelMainSub.Controls.Add(this.divider22);
			this.panelMainSub.Controls.Add(this.labelSub1Presure);
			this.panelMainSub.Controls.Add(this.labelSub1Wind);
			this.panelMainSub.Controls.Add(this.labelSub1Precip);
			this.panelMainSub.Controls.Add(this.labelSub1Temp);
			this.panelMainSub.Controls.Add(this.imageSub1);
			this.panelMainSub.Controls.Add(this.divider21);
			this.panelMainSub.Location = new System.Drawing.Point(0, 25);
			this.panelMainSub.Name = "panelMainSub";
			this.panelMainSub.Size = new System.Drawing.Size(240, 270);
			// 
			// labelSub4Hdr
			// 
			this.labelSub4Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSub4Hdr.ForeColor = System.Drawing.Color.White;
			// The Sub4, Sub3 and Sub2 headers sit at x 84, at y 208, 140 and 72, 68 pixels apart.
			// Each crosses its divider (y 215, 147 and 79) 7 pixels below the header's top.
			this.labelSub4Hdr.Location = new System.Drawing.Point(84, 208);
			this.labelSub4Hdr.Name = "labelSub4Hdr";
			this.labelSub4Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelSub4Hdr.Text = "Pondělí 17:00";
			// 
			// labelSub3Hdr
			// 
			this.labelSub3Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSub3Hdr.ForeColor = System.Drawing.Color.White;
			this.labelSub3Hdr.Location = new System.Drawing.Point(84, 140);
			this.labelSub3Hdr.Name = "labelSub3Hdr";
			this.labelSub3Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelSub3Hdr.Text = "Pondělí 17:00";
			// 
			// labelSub2Hdr
			// 
			this.labelSub2Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSub2Hdr.ForeColor = System.Drawing.Color.White;
			this.labelSub2Hdr.Location = new System.Drawing.Point(84, 72);
			this.labelSub2Hdr.Name = "labelSub2Hdr";
			this.labelSub2Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelSub2Hdr.Text = "Pondělí 17:00";
			// 
			// labelSub1Hdr
			// 
			this.labelSub1Hdr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSub1Hdr.ForeColor = System.Drawing.Color.White;
			// labelSub1Hdr sits at x 92 instead of 84, and at y 0. Its divider, divider21, lies 7
			// pixels lower and is the only divider set hidden.
			this.labelSub1Hdr.Location = new System.Drawing.Point(92, 0);
			this.labelSub1Hdr.Name = "labelSub1Hdr";
			this.labelSub1Hdr.Size = new System.Drawing.Size(80, 15);
			this.labelSub1Hdr.Text = "Pondělí 17:00";
			// 
			// imageSub4V4
			// 
			this.imageSub4V4.Location = new System.Drawing.Point(215, 254);
			// The Sub block icons use the same 23-pixel step as panelMain but sit 3 pixels further
			// right, at x 146, 169, 192 and 215, ending at x 237. Their rows are at y 50, 118, 185
			// and 254, and the Sub4 row ends at y 270, exactly the panel's bottom edge.
			this.imageSub4V4.Name = "imageSub4V4";
			this.imageSub4V4.Size = new System.Drawing.Size(22, 16);
			this.imageSub4V4.TabIndex = 87;
			// 
			// imageSub4V3
			// 
			this.imageSub4V3.Location = new System.Drawing.Point(192, 254);
			this.imageSub4V3.Name = "imageSub4V3";
			this.imageSub4V3.Size = new System.Drawing.Size(22, 16);
			this.imageSub4V3.TabIndex = 86;
			// 
			// imageSub4V2
			// 
			this.imageSub4V2.Location = new System.Drawing.Point(169, 254);
			this.imageSub4V2.Name = "imageSub4V2";
			this.imageSub4V2.Size = new System.Drawing.Size(22, 16);
			this.imageSub4V2.TabIndex = 85;
			// 
			// imageSub4V1
			// 
			this.imageSub4V1.Location = new System.Drawing.Point(146, 254);
			this.imageSub4V1.Name = "imageSub4V1";
			this.imageSub4V1.Size = new System.Drawing.Size(22, 16);
			this.imageSub4V1.TabIndex = 84;
			// 
			// imageSub3V4
			// 
			this.imageSub3V4.Location = new System.Drawing.Point(215, 185);
			this.imageSub3V4.Name = "imageSub3V4";
			this.imageSub3V4.Size = new System.Drawing.Size(22, 16);
			this.imageSub3V4.TabIndex = 83;
			// 
			// imageSub3V3
			// 
			this.imageSub3V3.Location = new System.Drawing.Point(192, 185);
			this.imageSub3V3.Name = "imageSub3V3";
			this.imageSub3V3.Size = new System.Drawing.Size(22, 16);
			this.imageSub3V3.TabIndex = 82;
			// 
			// imageSub3V2
			// 
			this.imageSub3V2.Location = new System.Drawing.Point(169, 185);
			this.imageSub3V2.Name = "imageSub3V2";
			this.imageSub3V2.Size = new System.Drawing.Size(22, 16);
			this.imageSub3V2.TabIndex = 81;
			// 
			// imageSub3V1
			// 
			this.imageSub3V1.Location = new System.Drawing.Point(146, 185);
			this.imageSub3V1.Name = "imageSub3V1";
			this.imageSub3V1.Size = new System.Drawing.Size(22, 16);
			this.imageSub3V1.TabIndex = 80;
			// 
			// imageSub2V4
			// 
			this.imageSub2V4.Location = new System.Drawing.Point(215, 118);
			this.imageSub2V4.Name = "imageSub2V4";
			this.imageSub2V4.Size = new System.Drawing.Size(22, 16);
			this.imageSub2V4.TabIndex = 79;
			// 
			// imageSub2V3
			// 
			this.imageSub2V3.Location = new System.Drawing.Point(192, 118);
			this.imageSub2V3.Name = "imageSub2V3";
			this.imageSub2V3.Size = new System.Drawing.Size(22, 16);
			this.imageSub2V3.TabIndex = 78;
			// 
			// imageSub2V2
			// 
			this.imageSub2V2.Location = new System.Drawing.Point(169, 118);
			this.imageSub2V2.Name = "imageSub2V2";
			this.imageSub2V2.Size = new System.Drawing.Size(22, 16);
			this.imageSub2V2.TabIndex = 77;
			// 
			// imageSub2V1
			// 
			this.imageSub2V1.Location = new System.Drawing.Point(146, 118);
			this.imageSub2V1.Name = "imageSub2V1";
			this.imageSub2V1.Size = new System.Drawing.Size(22, 16);
			this.imageSub2V1.TabIndex = 76;
			// 
			// imageSub1V4
			// 
			this.imageSub1V4.Location = new System.Drawing.Point(215, 50);
			this.imageSub1V4.Name = "imageSub1V4";
			this.imageSub1V4.Size = new System.Drawing.Size(22, 16);
			this.imageSub1V4.TabIndex = 75;
			// 
			// imageSub1V3
			// 
			this.imageSub1V3.Location = new System.Drawing.Point(192, 50);
			this.imageSub1V3.Name = "imageSub1V3";
			this.imageSub1V3.Size = new System.Drawing.Size(22, 16);
			this.imageSub1V3.TabIndex = 74;
			// 
			// imageSub1V2
			// 
			this.imageSub1V2.Location = new System.Drawing.Point(169, 50);
			this.imageSub1V2.Name = "imageSub1V2";
			this.imageSub1V2.Size = new System.Drawing.Size(22, 16);
			this.imageSub1V2.TabIndex = 73;
			// 
			// imageSub1V1
			// 
			this.imageSub1V1.Location = new System.Drawing.Point(146, 50);
			// Within each block, the icon row lies about 30 pixels below the block's first text
			// row. Sub1 text starts at y 20 with icons at 50, and Sub3 text at 156 with icons at
			// 185.
			this.imageSub1V1.Name = "imageSub1V1";
			this.imageSub1V1.Size = new System.Drawing.Size(22, 16);
			this.imageSub1V1.TabIndex = 72;
			// 
			// labelSub4Presure
			// 
			this.labelSub4Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub4Presure.ForeColor = System.Drawing.Color.White;
			// Sub blocks have four text labels instead of the five in panelMain's blocks, with no
			// WC label. The columns are x 43 (temperature, precipitation) and x 144 (wind,
			// pressure), with rows 14 pixels apart.
			this.labelSub4Presure.Location = new System.Drawing.Point(144, 238);
			this.labelSub4Presure.Name = "labelSub4Presure";
			this.labelSub4Presure.Size = new System.Drawing.Size(94, 15);
			this.labelSub4Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelSub4Wind
			// 
			this.labelSub4Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub4Wind.ForeColor = System.Drawing.Color.White;
			this.labelSub4Wind.Location = new System.Drawing.Point(144, 224);
			this.labelSub4Wind.Name = "labelSub4Wind";
			this.labelSub4Wind.Size = new System.Drawing.Size(94, 15);
			this.labelSub4Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelSub4Precip
			// 
			this.labelSub4Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub4Precip.ForeColor = System.Drawing.Color.White;
			this.labelSub4Precip.Location = new System.Drawing.Point(43, 238);
			this.labelSub4Precip.Name = "labelSub4Precip";
			this.labelSub4Precip.Size = new System.Drawing.Size(94, 15);
			this.labelSub4Precip.Text = "Srážky: 0 mm";
			// 
			// labelSub4Temp
			// 
			this.labelSub4Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub4Temp.ForeColor = System.Drawing.Color.White;
			this.labelSub4Temp.Location = new System.Drawing.Point(43, 224);
			this.labelSub4Temp.Name = "labelSub4Temp";
			this.labelSub4Temp.Size = new System.Drawing.Size(94, 15);
			this.labelSub4Temp.Text = "16°C / 18°C";
			// 
			// imageSub4
			// 
			this.imageSub4.Location = new System.Drawing.Point(4, 224);
			// Sub images are 32x30 at x 4, at y 20, 88, 156 and 224, a 68-pixel step per block.
			// Each aligns with its block's first text row.
			this.imageSub4.Name = "imageSub4";
			this.imageSub4.Size = new System.Drawing.Size(32, 30);
			this.imageSub4.TabIndex = 51;
			// 
			// divider24
			// 
			this.divider24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			// The visible Sub dividers sit at x 7 and y 79, 147 and 215, again 68 pixels apart.
			// Each is 228 wide, so it ends at x 235.
			this.divider24.Location = new System.Drawing.Point(7, 215);
			this.divider24.Name = "divider24";
			this.divider24.Size = new System.Drawing.Size(228, 2);
			// 
			// labelSub3Presure

			// 
			this.labelSub3Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub3Presure.ForeColor = System.Drawing.Color.White;
			this.labelSub3Presure.Location = new System.Drawing.Point(144, 170);
			this.labelSub3Presure.Name = "labelSub3Presure";
			this.labelSub3Presure.Size = new System.Drawing.Size(94, 15);
			this.labelSub3Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelSub3Wind
			// 
			this.labelSub3Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub3Wind.ForeColor = System.Drawing.Color.White;
			this.labelSub3Wind.Location = new System.Drawing.Point(144, 156);
			this.labelSub3Wind.Name = "labelSub3Wind";
			this.labelSub3Wind.Size = new System.Drawing.Size(94, 15);
			this.labelSub3Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelSub3Precip
			// 
			this.labelSub3Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub3Precip.ForeColor = System.Drawing.Color.White;
			this.labelSub3Precip.Location = new System.Drawing.Point(43, 170);
			this.labelSub3Precip.Name = "labelSub3Precip";
			this.labelSub3Precip.Size = new System.Drawing.Size(94, 15);
			this.labelSub3Precip.Text = "Srážky: 0 mm";
			// 
			// labelSub3Temp
			// 
			this.labelSub3Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub3Temp.ForeColor = System.Drawing.Color.White;
			this.labelSub3Temp.Location = new System.Drawing.Point(43, 156);
			this.labelSub3Temp.Name = "labelSub3Temp";
			this.labelSub3Temp.Size = new System.Drawing.Size(94, 15);
			this.labelSub3Temp.Text = "16°C / 18°C";
			// 
			// imageSub3
			// 
			this.imageSub3.Location = new System.Drawing.Point(4, 156);
			this.imageSub3.Name = "imageSub3";
			this.imageSub3.Size = new System.Drawing.Size(32, 30);
			this.imageSub3.TabIndex = 38;
			// 
			// divider23
			// 
			this.divider23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			this.divider23.Location = new System.Drawing.Point(7, 147);
			this.divider23.Name = "divider23";
			this.divider23.Size = new System.Drawing.Size(228, 2);
			// 
			// labelSub2Presure
			// 
			this.labelSub2Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub2Presure.ForeColor = System.Drawing.Color.White;
			this.labelSub2Presure.Location = new System.Drawing.Point(144, 102);
			this.labelSub2Presure.Name = "labelSub2Presure";
			this.labelSub2Presure.Size = new System.Drawing.Size(94, 15);
			this.labelSub2Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelSub2Wind
			// 
			this.labelSub2Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub2Wind.ForeColor = System.Drawing.Color.White;
			this.labelSub2Wind.Location = new System.Drawing.Point(144, 88);
			this.labelSub2Wind.Name = "labelSub2Wind";
			this.labelSub2Wind.Size = new System.Drawing.Size(94, 15);
			this.labelSub2Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelSub2Precip
			// 
			this.labelSub2Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub2Precip.ForeColor = System.Drawing.Color.White;
			this.labelSub2Precip.Location = new System.Drawing.Point(43, 102);
			this.labelSub2Precip.Name = "labelSub2Precip";
			this.labelSub2Precip.Size = new System.Drawing.Size(94, 15);
			this.labelSub2Precip.Text = "Srážky: 0 mm";
			// 
			// labelSub2Temp
			// 
			this.labelSub2Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub2Temp.ForeColor = System.Drawing.Color.White;
			this.labelSub2Temp.Location = new System.Drawing.Point(43, 88);
			this.labelSub2Temp.Name = "labelSub2Temp";
			this.labelSub2Temp.Size = new System.Drawing.Size(94, 15);
			this.labelSub2Temp.Text = "16°C / 18°C";
			// 
			// imageSub2
			// 
			this.imageSub2.Location = new System.Drawing.Point(4, 88);
			this.imageSub2.Name = "imageSub2";
			this.imageSub2.Size = new System.Drawing.Size(32, 30);
			this.imageSub2.TabIndex = 25;
			// 
			// divider22
			// 
			this.divider22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			this.divider22.Location = new System.Drawing.Point(7, 79);
			this.divider22.Name = "divider22";
			this.divider22.Size = new System.Drawing.Size(228, 2);
			// 
			// labelSub1Presure
			// 
			this.labelSub1Presure.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub1Presure.ForeColor = System.Drawing.Color.White;
			this.labelSub1Presure.Location = new System.Drawing.Point(144, 34);
			this.labelSub1Presure.Name = "labelSub1Presure";
			this.labelSub1Presure.Size = new System.Drawing.Size(94, 15);
			this.labelSub1Presure.Text = "Tlak: 1016 hPa (+)";
			// 
			// labelSub1Wind
			// 
			this.labelSub1Wind.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub1Wind.ForeColor = System.Drawing.Color.White;
			this.labelSub1Wind.Location = new System.Drawing.Point(144, 20);
			this.labelSub1Wind.Name = "labelSub1Wind";
			this.labelSub1Wind.Size = new System.Drawing.Size(94, 15);
			this.labelSub1Wind.Text = "Vítr: NE - 4 km/h";
			// 
			// labelSub1Precip
			// 
			this.labelSub1Precip.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub1Precip.ForeColor = System.Drawing.Color.White;
			this.labelSub1Precip.Location = new System.Drawing.Point(43, 34);
			this.labelSub1Precip.Name = "labelSub1Precip";
			this.labelSub1Precip.Size = new System.Drawing.Size(94, 15);
			this.labelSub1Precip.Text = "Srážky: 0 mm";
			// 
			// labelSub1Temp
			// 
			this.labelSub1Temp.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelSub1Temp.ForeColor = System.Drawing.Color.White;
			this.labelSub1Temp.Location = new System.Drawing.Point(43, 20);
			this.labelSub1Temp.Name = "labelSub1Temp";
			this.labelSub1Temp.Size = new System.Drawing.Size(94, 15);
			this.labelSub1Temp.Text = "16°C / 18°C";
			// 
			// imageSub1
			// 
			this.imageSub1.Location = new System.Drawing.Point(4, 20);
			this.imageSub1.Name = "imageSub1";
			this.imageSub1.Size = new System.Drawing.Size(32, 30);
			this.imageSub1.TabIndex = 16;
			// 
			// divider21
			// 
			this.divider21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(96)))), ((int)(((byte)(165)))));
			this.divider21.Location = new System.Drawing.Point(7, 7);
			this.divider21.Name = "divider21";
			this.divider21.Size = new System.Drawing.Size(228, 2);
			// Because divider21 is hidden, no rule is drawn above the first block. The other three
			// Sub dividers keep their default visibility.
			this.divider21.Visible = false;
			// 
			// timerRefresh
			// 
			this.timerRefresh.Interval = 1000;
			// Interval is in milliseconds, so once enabled this timer ticks about once per second
			// into timerRefresh_Tick.
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// timerHide
			// 
			this.timerHide.Interval = 1000;
			// timerHide has the same 1000 ms interval but its own handler, timerHide_Tick. The two
			// timers are separate objects, and enabling one does not start the other.
			this.timerHide.Tick += new System.EventHandler(this.timerHide_Tick);

			// imageClose starts at y -1, one pixel above panelTop's top edge. Its 28-pixel width
			// ends at x 239, which matches panelTop's width of 239, and a tap goes to
			// imageClose_Click.
			this.imageClose.Location = new System.Drawing.Point(211, -1);
			this.imageClose.Name = "imageClose";
			this.imageClose.Size = new System.Drawing.Size(28, 24);
			this.imageClose.TabIndex = 0;
			this.imageClose.Click += new System.EventHandler(this.imageClose_Click);

			// panelTop
			this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// imageClose is added first, so it is in front of the title, the city label and the
			// rule inside panelTop.
			this.panelTop.Controls.Add(this.imageClose);
			this.panelTop.Controls.Add(this.labelTitle);
			this.panelTop.Controls.Add(this.labelCity);
			this.panelTop.Controls.Add(this.labelTopLine);
			// panelTop is 239 wide and 28 high, so its last three rows (y 25 to 27) lie under the
			// content panels, which start at y 25 and are added to the form before it. The rule at
			// y 20 to 21 stays clear of that overlap.
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(239, 28);

			// panelBottom
			this.panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// The bottom bar holds five 45x24 buttons in two groups. buttonPagePrev (x 0 to 45)
			// and buttonPageNext (x 45 to 90) are on the left, then buttonPrev at 97, buttonNext
			// at 142 and buttonOptions from 195 to 240.
			this.panelBottom.Controls.Add(this.buttonOptions);
			this.panelBottom.Controls.Add(this.buttonNext);
			this.panelBottom.Controls.Add(this.buttonPrev);
			this.panelBottom.Controls.Add(this.buttonPagePrev);
			this.panelBottom.Controls.Add(this.buttonPageNext);
			// panelBottom starts at y 294 and is 36 high, ending at y 330. The content panels end
			// at y 295, one pixel into this bar, and cover it there because they are added to the
			// form first.
			this.panelBottom.Location = new System.Drawing.Point(0, 294);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(240, 36);

			// 
			// buttonOptions
			// 
			this.buttonOptions.Location = new System.Drawing.Point(195, 3);
			// buttonOptions ends exactly at x 240, the bar's right edge, 8 pixels after buttonNext
			// ends at x 187.
			this.buttonOptions.Name = "buttonOptions";
			this.buttonOptions.Size = new System.Drawing.Size(45, 24);
			this.buttonOptions.TabIndex = 67;
			this.buttonOptions.Text = "alphaPictureBox1";
			this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(142, 3);
			// buttonPrev (x 97 to 142) and buttonNext (x 142 to 187) touch with no gap, unlike the
			// 7-pixel gap before buttonPrev and the 8-pixel gap before buttonOptions.
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(45, 24);
			this.buttonNext.TabIndex = 66;
			this.buttonNext.Text = "alphaPictureBox1";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);

			// buttonPrev
			this.buttonPrev.Location = new System.Drawing.Point(97, 3);
			// buttonPrev and buttonNext each have a single Click handler, buttonPrev_Click and
			// buttonNext_Click.
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new System.Drawing.Size(45, 24);
			this.buttonPrev.TabIndex = 65;
			this.buttonPrev.Text = "alphaPictureBox1";
			this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);

			// buttonPagePrev
			this.buttonPagePrev.Location = new System.Drawing.Point(0, 3);
			// buttonPagePrev is the only control in this method with two gesture subscriptions:
			// Click and the AlphaPictureBox event DoubleClickEx.
			this.buttonPagePrev.Name = "buttonPagePrev";
			this.buttonPagePrev.Size = new System.Drawing.Size(45, 24);
			this.buttonPagePrev.TabIndex = 64;
			this.buttonPagePrev.Text = "alphaPictureBox1";
			this.buttonPagePrev.Click += new System.EventHandler(this.buttonPagePrev_Click);
			// DoubleClickEx takes a plain EventHandler, so buttonPagePrev_DoubleClickEx receives
			// only sender and event args, like the Click handlers.
			this.buttonPagePrev.DoubleClickEx += new System.EventHandler(this.buttonPagePrev_DoubleClickEx);

			// buttonPageNext
			this.buttonPageNext.Location = new System.Drawing.Point(45, 3);
			// TabIndex values in the bar run from 63 on buttonPageNext to 67 on buttonOptions.
			// buttonPageNext (63) comes before buttonPagePrev (64) even though it sits to its
			// right.
			this.buttonPageNext.Name = "buttonPageNext";
			this.buttonPageNext.Size = new System.Drawing.Size(45, 24);
			this.buttonPageNext.TabIndex = 63;
			this.buttonPageNext.Text = "alphaPictureBox1";
			this.buttonPageNext.Click += new System.EventHandler(this.buttonPageNext_Click);

			// Page1
			this.AutoScaleDimensions = new System.Drawing.SizeF(skin.value["Screen@DPI@W"], skin.value["Screen@DPI@H"]);
			// AutoScaleDimensions, read from the skin's two DPI keys, gives the DPI that the fixed
			// coordinates above were laid out for. Dpi mode is chosen only when "Screen@AutoScale"
			// equals exactly 1; any other value leaves AutoScaleMode at None, and every Location
			// and Size is used as written. For example, with skin DPI 96 on a 192-DPI screen in
			// Dpi mode, a 40x40 button scales to 80x80.
			this.AutoScaleMode = (skin.value["Screen@AutoScale"] == 1 ? System.Windows.Forms.AutoScaleMode.Dpi : System.Windows.Forms.AutoScaleMode.None);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(8)))), ((int)(((byte)(74)))));
			// ClientSize comes from the skin's screen width and height rather than from the
			// 240x330 extent of the panels. A skin reporting a different size changes the form's
			// client area but not any panel coordinate.
			this.ClientSize = new System.Drawing.Size(skin.value["Screen@Width"], skin.value["Screen@Height"]);
			// With ControlBox false and WindowState Maximized, the form has no title-bar buttons.
			// Closing and minimizing are therefore reachable here only through imageClose and the
			// menu handlers.
			this.ControlBox = false;
			// The four content panels are added before panelTop and panelBottom. Since the
			// earliest Add is frontmost, panelCity starts in front of panelMainSub, panelMain and
			// panelRadar, and the content panels cover the strips where they overlap.
			this.Controls.Add(this.panelCity);
			this.Controls.Add(this.panelMainSub);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelRadar);
			// panelTop and panelBottom come last in the form's Controls collection, so they are
			// the rearmost children of the form.
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelBottom);
			// This is the only resource read in this method. ResourceManager.GetObject returns
			// null when the key is absent, so the cast then yields a null Icon rather than
			// throwing.
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Page1";
			// Maximized, together with Location (0, 0), makes the form fill the screen regardless
			// of the ClientSize set from the skin.
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Form-level lifecycle and key handlers are attached only after every child exists.
			// Load fires later, when the form is first shown, not during this method.
			this.Deactivate += new System.EventHandler(this.Page1_Deactivate);
			this.Load += new System.EventHandler(this.Page1_Load);
			this.Closed += new System.EventHandler(this.Page1_Closed);
			this.Activated += new System.EventHandler(this.Page1_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Page1_KeyDown);
			// Passing false defers the layout pass instead of forcing one per container. The inner
			// panels resume first and the form's own ResumeLayout(false) comes last, closing the
			// pairs opened by the SuspendLayout block.
			panelCity.ResumeLayout(false);
			panelMain.ResumeLayout(false);
			panelRadar.ResumeLayout(false);
			panelMainSub.ResumeLayout(false);
			panelTop.ResumeLayout(false);
			panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
