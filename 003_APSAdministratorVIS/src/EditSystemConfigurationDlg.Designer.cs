using System;

namespace APSAdministrator.VIS
{
	partial class EditSystemConfigurationDlg
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		///  Clean up any resources being used.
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
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSystemConfigurationDlg));
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panel10 = new System.Windows.Forms.Panel();
			this.listViewRoutes = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.panel11 = new System.Windows.Forms.Panel();
			this.panel17 = new System.Windows.Forms.Panel();
			this.buttonDeleteRoute = new System.Windows.Forms.Button();
			this.buttonMoveRouteDown = new System.Windows.Forms.Button();
			this.buttonMoveRouteUp = new System.Windows.Forms.Button();
			this.buttonNewRoute = new System.Windows.Forms.Button();
			this.buttonEditRoute = new System.Windows.Forms.Button();
			this.labelPaths = new System.Windows.Forms.Label();
			this.panel9 = new System.Windows.Forms.Panel();
			this.labelFolder = new System.Windows.Forms.Label();
			this.panel16 = new System.Windows.Forms.Panel();
			this.buttonSelectFolder = new System.Windows.Forms.Button();
			this.labelVisitorsFolder = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.listViewExitEventRules = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderKeyCode = new System.Windows.Forms.ColumnHeader();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel18 = new System.Windows.Forms.Panel();
			this.buttonNewExitRule = new System.Windows.Forms.Button();
			this.buttonEditExitRule = new System.Windows.Forms.Button();
			this.buttonDeleteExitRule = new System.Windows.Forms.Button();
			this.panel14 = new System.Windows.Forms.Panel();
			this.tabPageArchiveMarks = new System.Windows.Forms.TabPage();
			this.panel26 = new System.Windows.Forms.Panel();
			this.comboBoxAreaWhenCardReturned = new System.Windows.Forms.ComboBox();
			this.panel27 = new System.Windows.Forms.Panel();
			this.checkBoxChangeAreaWhenCardReturned = new System.Windows.Forms.CheckBox();
			this.panel23 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelReturnCardSystemID = new System.Windows.Forms.Label();
			this.comboBoxReturnCardKeyCode = new System.Windows.Forms.ComboBox();
			this.labelReturnCardModuleID = new System.Windows.Forms.Label();
			this.comboBoxReturnCardModuleID = new System.Windows.Forms.ComboBox();
			this.comboBoxReturnCardSystemID = new System.Windows.Forms.ComboBox();
			this.labelReturnCardKeyCode = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkBoxInsertEventWhenReleasingCard = new System.Windows.Forms.CheckBox();
			this.panel25 = new System.Windows.Forms.Panel();
			this.comboBoxAreaWhenCardIssued = new System.Windows.Forms.ComboBox();
			this.panel24 = new System.Windows.Forms.Panel();
			this.checkBoxChangeAreaWhenCardIssued = new System.Windows.Forms.CheckBox();
			this.panel15 = new System.Windows.Forms.Panel();
			this.tableLayoutPanelArchiveMark = new System.Windows.Forms.TableLayoutPanel();
			this.labelSystemID = new System.Windows.Forms.Label();
			this.comboBoxKeyCode = new System.Windows.Forms.ComboBox();
			this.labelModuleID = new System.Windows.Forms.Label();
			this.comboBoxModuleID = new System.Windows.Forms.ComboBox();
			this.labelKeyCode = new System.Windows.Forms.Label();
			this.comboBoxSystemID = new System.Windows.Forms.ComboBox();
			this.panel20 = new System.Windows.Forms.Panel();
			this.checkBoxInsertEventWhenIssuingCard = new System.Windows.Forms.CheckBox();
			this.tabPageDocumentTypes = new System.Windows.Forms.TabPage();
			this.panel7 = new System.Windows.Forms.Panel();
			this.listViewPersonalDocumentIssuingStates = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.panel8 = new System.Windows.Forms.Panel();
			this.panel19 = new System.Windows.Forms.Panel();
			this.buttonNewIssuingState = new System.Windows.Forms.Button();
			this.buttonDeleteIssuingState = new System.Windows.Forms.Button();
			this.buttonEditIssuingState = new System.Windows.Forms.Button();
			this.labelPersonalDocumentIssuingStates = new System.Windows.Forms.Label();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.listViewPersonalDocumentTypes = new System.Windows.Forms.ListView();
			this.columnHeaderDocumentIdentifier = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPersonalDocumentDescription = new System.Windows.Forms.ColumnHeader();
			this.panel5 = new System.Windows.Forms.Panel();
			this.buttonNewPersonalDocumentType = new System.Windows.Forms.Button();
			this.buttonEditPersonalDocument = new System.Windows.Forms.Button();
			this.buttonDeletePersonalDocument = new System.Windows.Forms.Button();
			this.labelDocumentTypes = new System.Windows.Forms.Label();
			this.tabPageOperatorsAndUserEvents = new System.Windows.Forms.TabPage();
			this.treeViewAssignedUserEvents = new CodersLab.Windows.Controls.TreeView();
			this.imageListAssignedUserEvents = new System.Windows.Forms.ImageList(this.components);
			this.panel12 = new System.Windows.Forms.Panel();
			this.panel22 = new System.Windows.Forms.Panel();
			this.buttonAddUser = new System.Windows.Forms.Button();
			this.buttonRemoveUser = new System.Windows.Forms.Button();
			this.panel21 = new System.Windows.Forms.Panel();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.buttonPaste = new System.Windows.Forms.Button();
			this.buttonUserEventUp = new System.Windows.Forms.Button();
			this.buttonUserEventDown = new System.Windows.Forms.Button();
			this.buttonAssignUserEvent = new System.Windows.Forms.Button();
			this.buttonRemoveUserEvent = new System.Windows.Forms.Button();
			this.buttonEditUserEvent = new System.Windows.Forms.Button();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.checkBoxEnableExpiration = new System.Windows.Forms.CheckBox();
			this.checkBoxEnablePINSettingForVisitors = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableResidentsPresenceSetting = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableExpirationTimeSetting = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableResidentsCardsRelease = new System.Windows.Forms.CheckBox();
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard = new System.Windows.Forms.CheckBox();
			this.checkBoxEnterCardIdFromKeyboardEnabled = new System.Windows.Forms.CheckBox();
			this.panelbuttonsContainer = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panel10.SuspendLayout();
			this.panel11.SuspendLayout();
			this.panel17.SuspendLayout();
			this.panel9.SuspendLayout();
			this.panel16.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel18.SuspendLayout();
			this.tabPageArchiveMarks.SuspendLayout();
			this.panel26.SuspendLayout();
			this.panel27.SuspendLayout();
			this.panel23.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel25.SuspendLayout();
			this.panel24.SuspendLayout();
			this.panel15.SuspendLayout();
			this.tableLayoutPanelArchiveMark.SuspendLayout();
			this.panel20.SuspendLayout();
			this.tabPageDocumentTypes.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel19.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.tabPageOperatorsAndUserEvents.SuspendLayout();
			this.panel12.SuspendLayout();
			this.panel22.SuspendLayout();
			this.panel21.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.panelbuttonsContainer.SuspendLayout();
			this.panel13.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(201, 8);
			this.buttonHelp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(93, 34);
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Nápověda";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(102, 8);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(93, 34);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Storno";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(3, 8);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(93, 34);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OKBtn_Click);
			this.buttonOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OKBtn_KeyDown);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPageArchiveMarks);
			this.tabControl1.Controls.Add(this.tabPageDocumentTypes);
			this.tabControl1.Controls.Add(this.tabPageOperatorsAndUserEvents);
			this.tabControl1.Controls.Add(this.tabPageGeneral);
			this.tabControl1.Cursor = System.Windows.Forms.Cursors.Default;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(6, 2);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(448, 504);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPage1.Controls.Add(this.panel10);
			this.tabPage1.Controls.Add(this.labelPaths);
			this.tabPage1.Controls.Add(this.panel9);
			this.tabPage1.Controls.Add(this.labelVisitorsFolder);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.tabPage1.Size = new System.Drawing.Size(440, 476);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Složka a trasy";
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.listViewRoutes);
			this.panel10.Controls.Add(this.panel11);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel10.Location = new System.Drawing.Point(0, 86);
			this.panel10.Name = "panel10";
			this.panel10.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel10.Size = new System.Drawing.Size(440, 386);
			this.panel10.TabIndex = 5;
			// 
			// listViewRoutes
			// 
			this.listViewRoutes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			this.listViewRoutes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewRoutes.FullRowSelect = true;
			this.listViewRoutes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewRoutes.HideSelection = false;
			this.listViewRoutes.Location = new System.Drawing.Point(8, 0);
			this.listViewRoutes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.listViewRoutes.Name = "listViewRoutes";
			this.listViewRoutes.Size = new System.Drawing.Size(390, 386);
			this.listViewRoutes.TabIndex = 0;
			this.listViewRoutes.UseCompatibleStateImageBehavior = false;
			this.listViewRoutes.View = System.Windows.Forms.View.Details;
			this.listViewRoutes.SelectedIndexChanged += new System.EventHandler(this.listViewRoutes_SelectedIndexChanged);
			this.listViewRoutes.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listViewRoutes.Enter += new System.EventHandler(this.listView1_Enter);
			this.listViewRoutes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			this.listViewRoutes.Leave += new System.EventHandler(this.listView1_Leave);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Název";
			this.columnHeader2.Width = 221;
			// 
			// panel11
			// 
			this.panel11.Controls.Add(this.panel17);
			this.panel11.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel11.Location = new System.Drawing.Point(398, 0);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(42, 386);
			this.panel11.TabIndex = 0;
			// 
			// panel17
			// 
			this.panel17.AutoSize = true;
			this.panel17.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.panel17.Controls.Add(this.buttonDeleteRoute);
			this.panel17.Controls.Add(this.buttonMoveRouteDown);
			this.panel17.Controls.Add(this.buttonMoveRouteUp);
			this.panel17.Controls.Add(this.buttonNewRoute);
			this.panel17.Controls.Add(this.buttonEditRoute);
			this.panel17.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel17.Location = new System.Drawing.Point(0, 186);
			this.panel17.Name = "panel17";
			this.panel17.Size = new System.Drawing.Size(42, 200);
			this.panel17.TabIndex = 6;
			// 
			// buttonDeleteRoute
			// 
			this.buttonDeleteRoute.Enabled = false;
			this.buttonDeleteRoute.Image = global::APSAdministrator.VIS.Properties.Resources.minus_16_16;
			this.buttonDeleteRoute.Location = new System.Drawing.Point(5, 166);
			this.buttonDeleteRoute.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonDeleteRoute.Name = "buttonDeleteRoute";
			this.buttonDeleteRoute.Size = new System.Drawing.Size(32, 30);
			this.buttonDeleteRoute.TabIndex = 5;
			this.buttonDeleteRoute.UseVisualStyleBackColor = true;
			this.buttonDeleteRoute.Click += new System.EventHandler(this.button5_Click);
			// 
			// buttonMoveRouteDown
			// 
			this.buttonMoveRouteDown.Enabled = false;
			this.buttonMoveRouteDown.Image = global::APSAdministrator.VIS.Properties.Resources.Down_24;
			this.buttonMoveRouteDown.Location = new System.Drawing.Point(5, 58);
			this.buttonMoveRouteDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonMoveRouteDown.Name = "buttonMoveRouteDown";
			this.buttonMoveRouteDown.Size = new System.Drawing.Size(32, 30);
			this.buttonMoveRouteDown.TabIndex = 2;
			this.buttonMoveRouteDown.UseVisualStyleBackColor = true;
			this.buttonMoveRouteDown.Click += new System.EventHandler(this.button6_Click);
			// 
			// buttonMoveRouteUp
			// 
			this.buttonMoveRouteUp.Enabled = false;
			this.buttonMoveRouteUp.Image = global::APSAdministrator.VIS.Properties.Resources.Up_241;
			this.buttonMoveRouteUp.Location = new System.Drawing.Point(5, 24);
			this.buttonMoveRouteUp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonMoveRouteUp.Name = "buttonMoveRouteUp";
			this.buttonMoveRouteUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.buttonMoveRouteUp.Size = new System.Drawing.Size(32, 30);
			this.buttonMoveRouteUp.TabIndex = 1;
			this.buttonMoveRouteUp.UseVisualStyleBackColor = true;
			this.buttonMoveRouteUp.Click += new System.EventHandler(this.button7_Click);
			// 
			// buttonNewRoute
			// 
			this.buttonNewRoute.Image = global::APSAdministrator.VIS.Properties.Resources.plus_16_16;
			this.buttonNewRoute.Location = new System.Drawing.Point(5, 98);
			this.buttonNewRoute.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonNewRoute.Name = "buttonNewRoute";
			this.buttonNewRoute.Size = new System.Drawing.Size(32, 30);
			this.buttonNewRoute.TabIndex = 3;
			this.buttonNewRoute.UseVisualStyleBackColor = true;
			this.buttonNewRoute.Click += new System.EventHandler(this.button3_Click);
			// 
			// buttonEditRoute
			// 
			this.buttonEditRoute.Enabled = false;
			this.buttonEditRoute.Image = global::APSAdministrator.VIS.Properties.Resources.item_edit_16;
			this.buttonEditRoute.Location = new System.Drawing.Point(5, 132);
			this.buttonEditRoute.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonEditRoute.Name = "buttonEditRoute";
			this.buttonEditRoute.Size = new System.Drawing.Size(32, 30);
			this.buttonEditRoute.TabIndex = 4;
			this.buttonEditRoute.UseVisualStyleBackColor = true;
			this.buttonEditRoute.Click += new System.EventHandler(this.button4_Click);
			// 
			// labelPaths
			// 
			this.labelPaths.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelPaths.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.labelPaths.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.labelPaths.Location = new System.Drawing.Point(0, 63);
			this.labelPaths.Name = "labelPaths";
			this.labelPaths.Size = new System.Drawing.Size(440, 23);
			this.labelPaths.TabIndex = 4;
			this.labelPaths.Text = "Trasy návštěv";
			this.labelPaths.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.labelFolder);
			this.panel9.Controls.Add(this.panel16);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel9.Location = new System.Drawing.Point(0, 23);
			this.panel9.Name = "panel9";
			this.panel9.Padding = new System.Windows.Forms.Padding(8, 4, 0, 4);
			this.panel9.Size = new System.Drawing.Size(440, 40);
			this.panel9.TabIndex = 3;
			// 
			// labelFolder
			// 
			this.labelFolder.BackColor = System.Drawing.Color.White;
			this.labelFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelFolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelFolder.Location = new System.Drawing.Point(8, 4);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(390, 32);
			this.labelFolder.TabIndex = 2;
			this.labelFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelFolder.Click += new System.EventHandler(this.labelFolder_Click);
			// 
			// panel16
			// 
			this.panel16.Controls.Add(this.buttonSelectFolder);
			this.panel16.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel16.Location = new System.Drawing.Point(398, 4);
			this.panel16.Name = "panel16";
			this.panel16.Size = new System.Drawing.Size(42, 32);
			this.panel16.TabIndex = 3;
			// 
			// buttonSelectFolder
			// 
			this.buttonSelectFolder.Image = global::APSAdministrator.VIS.Properties.Resources.folder_16;
			this.buttonSelectFolder.Location = new System.Drawing.Point(5, 1);
			this.buttonSelectFolder.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonSelectFolder.Name = "buttonSelectFolder";
			this.buttonSelectFolder.Size = new System.Drawing.Size(32, 30);
			this.buttonSelectFolder.TabIndex = 1;
			this.buttonSelectFolder.UseVisualStyleBackColor = true;
			this.buttonSelectFolder.Click += new System.EventHandler(this.button2_Click);
			// 
			// labelVisitorsFolder
			// 
			this.labelVisitorsFolder.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelVisitorsFolder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.labelVisitorsFolder.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.labelVisitorsFolder.Location = new System.Drawing.Point(0, 0);
			this.labelVisitorsFolder.Name = "labelVisitorsFolder";
			this.labelVisitorsFolder.Size = new System.Drawing.Size(440, 23);
			this.labelVisitorsFolder.TabIndex = 2;
			this.labelVisitorsFolder.Text = "Složka osobních listů návštěvníků";
			this.labelVisitorsFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Controls.Add(this.panel14);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(440, 476);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Odchozí moduly";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.listViewExitEventRules);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.panel1.Size = new System.Drawing.Size(440, 476);
			this.panel1.TabIndex = 24;
			// 
			// listViewExitEventRules
			// 
			this.listViewExitEventRules.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewExitEventRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeaderKeyCode});
			this.listViewExitEventRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewExitEventRules.FullRowSelect = true;
			this.listViewExitEventRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewExitEventRules.HideSelection = false;
			this.listViewExitEventRules.Location = new System.Drawing.Point(0, 0);
			this.listViewExitEventRules.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.listViewExitEventRules.Name = "listViewExitEventRules";
			this.listViewExitEventRules.Size = new System.Drawing.Size(398, 472);
			this.listViewExitEventRules.TabIndex = 0;
			this.listViewExitEventRules.UseCompatibleStateImageBehavior = false;
			this.listViewExitEventRules.View = System.Windows.Forms.View.Details;
			this.listViewExitEventRules.SelectedIndexChanged += new System.EventHandler(this.listViewExitEventRules_SelectedIndexChanged);
			this.listViewExitEventRules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Systém";
			this.columnHeader1.Width = 127;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Čtecí modul";
			this.columnHeader3.Width = 141;
			// 
			// columnHeaderKeyCode
			// 
			this.columnHeaderKeyCode.Text = "Kód klávesy";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel18);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(398, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.panel2.Size = new System.Drawing.Size(42, 472);
			this.panel2.TabIndex = 1;
			// 
			// panel18
			// 
			this.panel18.Controls.Add(this.buttonNewExitRule);
			this.panel18.Controls.Add(this.buttonEditExitRule);
			this.panel18.Controls.Add(this.buttonDeleteExitRule);
			this.panel18.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel18.Location = new System.Drawing.Point(0, 358);
			this.panel18.Name = "panel18";
			this.panel18.Size = new System.Drawing.Size(42, 112);
			this.panel18.TabIndex = 3;
			// 
			// buttonNewExitRule
			// 
			this.buttonNewExitRule.Image = global::APSAdministrator.VIS.Properties.Resources.plus_16_16;
			this.buttonNewExitRule.Location = new System.Drawing.Point(5, 12);
			this.buttonNewExitRule.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonNewExitRule.Name = "buttonNewExitRule";
			this.buttonNewExitRule.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.buttonNewExitRule.Size = new System.Drawing.Size(32, 30);
			this.buttonNewExitRule.TabIndex = 0;
			this.buttonNewExitRule.UseVisualStyleBackColor = true;
			this.buttonNewExitRule.Click += new System.EventHandler(this.button9_Click);
			// 
			// buttonEditExitRule
			// 
			this.buttonEditExitRule.Enabled = false;
			this.buttonEditExitRule.Image = global::APSAdministrator.VIS.Properties.Resources.item_edit_16;
			this.buttonEditExitRule.Location = new System.Drawing.Point(5, 46);
			this.buttonEditExitRule.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonEditExitRule.Name = "buttonEditExitRule";
			this.buttonEditExitRule.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.buttonEditExitRule.Size = new System.Drawing.Size(32, 30);
			this.buttonEditExitRule.TabIndex = 1;
			this.buttonEditExitRule.UseVisualStyleBackColor = true;
			this.buttonEditExitRule.Click += new System.EventHandler(this.buttonEditExitRule_Click);
			// 
			// buttonDeleteExitRule
			// 
			this.buttonDeleteExitRule.Enabled = false;
			this.buttonDeleteExitRule.Image = global::APSAdministrator.VIS.Properties.Resources.minus_16_16;
			this.buttonDeleteExitRule.Location = new System.Drawing.Point(5, 80);
			this.buttonDeleteExitRule.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonDeleteExitRule.Name = "buttonDeleteExitRule";
			this.buttonDeleteExitRule.Size = new System.Drawing.Size(32, 30);
			this.buttonDeleteExitRule.TabIndex = 2;
			this.buttonDeleteExitRule.UseVisualStyleBackColor = true;
			this.buttonDeleteExitRule.Click += new System.EventHandler(this.button8_Click);
			// 
			// panel14
			// 
			this.panel14.AutoSize = true;
			this.panel14.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel14.Location = new System.Drawing.Point(0, 476);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(440, 0);
			this.panel14.TabIndex = 26;
			// 
			// tabPageArchiveMarks
			// 
			this.tabPageArchiveMarks.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPageArchiveMarks.Controls.Add(this.panel26);
			this.tabPageArchiveMarks.Controls.Add(this.panel27);
			this.tabPageArchiveMarks.Controls.Add(this.panel23);
			this.tabPageArchiveMarks.Controls.Add(this.panel3);
			this.tabPageArchiveMarks.Controls.Add(this.panel25);
			this.tabPageArchiveMarks.Controls.Add(this.panel24);
			this.tabPageArchiveMarks.Controls.Add(this.panel15);
			this.tabPageArchiveMarks.Controls.Add(this.panel20);
			this.tabPageArchiveMarks.Location = new System.Drawing.Point(4, 24);
			this.tabPageArchiveMarks.Name = "tabPageArchiveMarks";
			this.tabPageArchiveMarks.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageArchiveMarks.Size = new System.Drawing.Size(440, 476);
			this.tabPageArchiveMarks.TabIndex = 6;
			this.tabPageArchiveMarks.Text = "Archivní značky";
			// 
			// panel26
			// 
			this.panel26.AutoSize = true;
			this.panel26.Controls.Add(this.comboBoxAreaWhenCardReturned);
			this.panel26.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel26.Location = new System.Drawing.Point(3, 352);
			this.panel26.Name = "panel26";
			this.panel26.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel26.Size = new System.Drawing.Size(434, 25);
			this.panel26.TabIndex = 35;
			// 
			// comboBoxAreaWhenCardReturned
			// 
			this.comboBoxAreaWhenCardReturned.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxAreaWhenCardReturned.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAreaWhenCardReturned.Enabled = false;
			this.comboBoxAreaWhenCardReturned.FormattingEnabled = true;
			this.comboBoxAreaWhenCardReturned.Location = new System.Drawing.Point(8, 0);
			this.comboBoxAreaWhenCardReturned.Name = "comboBoxAreaWhenCardReturned";
			this.comboBoxAreaWhenCardReturned.Size = new System.Drawing.Size(426, 25);
			this.comboBoxAreaWhenCardReturned.TabIndex = 1;
			this.comboBoxAreaWhenCardReturned.SelectedIndexChanged += new System.EventHandler(this.comboBoxArea_SelectedIndexChanged);
			// 
			// panel27
			// 
			this.panel27.AutoSize = true;
			this.panel27.Controls.Add(this.checkBoxChangeAreaWhenCardReturned);
			this.panel27.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel27.Location = new System.Drawing.Point(3, 323);
			this.panel27.Name = "panel27";
			this.panel27.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel27.Size = new System.Drawing.Size(434, 29);
			this.panel27.TabIndex = 34;
			// 
			// checkBoxChangeAreaWhenCardReturned
			// 
			this.checkBoxChangeAreaWhenCardReturned.AutoSize = true;
			this.checkBoxChangeAreaWhenCardReturned.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxChangeAreaWhenCardReturned.Location = new System.Drawing.Point(8, 0);
			this.checkBoxChangeAreaWhenCardReturned.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.checkBoxChangeAreaWhenCardReturned.Name = "checkBoxChangeAreaWhenCardReturned";
			this.checkBoxChangeAreaWhenCardReturned.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.checkBoxChangeAreaWhenCardReturned.Size = new System.Drawing.Size(426, 29);
			this.checkBoxChangeAreaWhenCardReturned.TabIndex = 0;
			this.checkBoxChangeAreaWhenCardReturned.Text = "Změnit oblast přítomnosti při vrácení karty";
			this.checkBoxChangeAreaWhenCardReturned.UseVisualStyleBackColor = true;
			this.checkBoxChangeAreaWhenCardReturned.CheckedChanged += new System.EventHandler(this.checkBoxChangeAreaWhenCardReturned_CheckedChanged);
			// 
			// panel23
			// 
			this.panel23.AutoSize = true;
			this.panel23.Controls.Add(this.tableLayoutPanel1);
			this.panel23.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel23.Location = new System.Drawing.Point(3, 223);
			this.panel23.Name = "panel23";
			this.panel23.Padding = new System.Windows.Forms.Padding(8, 0, 3, 0);
			this.panel23.Size = new System.Drawing.Size(434, 100);
			this.panel23.TabIndex = 31;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelReturnCardSystemID, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxReturnCardKeyCode, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelReturnCardModuleID, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxReturnCardModuleID, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxReturnCardSystemID, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelReturnCardKeyCode, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 100);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// labelReturnCardSystemID
			// 
			this.labelReturnCardSystemID.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelReturnCardSystemID.Enabled = false;
			this.labelReturnCardSystemID.Location = new System.Drawing.Point(3, 0);
			this.labelReturnCardSystemID.Name = "labelReturnCardSystemID";
			this.labelReturnCardSystemID.Size = new System.Drawing.Size(80, 33);
			this.labelReturnCardSystemID.TabIndex = 0;
			this.labelReturnCardSystemID.Text = "System ID:";
			this.labelReturnCardSystemID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxReturnCardKeyCode
			// 
			this.comboBoxReturnCardKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxReturnCardKeyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxReturnCardKeyCode.Enabled = false;
			this.comboBoxReturnCardKeyCode.FormattingEnabled = true;
			this.comboBoxReturnCardKeyCode.Location = new System.Drawing.Point(89, 70);
			this.comboBoxReturnCardKeyCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxReturnCardKeyCode.Name = "comboBoxReturnCardKeyCode";
			this.comboBoxReturnCardKeyCode.Size = new System.Drawing.Size(331, 25);
			this.comboBoxReturnCardKeyCode.TabIndex = 5;
			// 
			// labelReturnCardModuleID
			// 
			this.labelReturnCardModuleID.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelReturnCardModuleID.Enabled = false;
			this.labelReturnCardModuleID.Location = new System.Drawing.Point(3, 33);
			this.labelReturnCardModuleID.Name = "labelReturnCardModuleID";
			this.labelReturnCardModuleID.Size = new System.Drawing.Size(80, 33);
			this.labelReturnCardModuleID.TabIndex = 2;
			this.labelReturnCardModuleID.Text = "Reader ID:";
			this.labelReturnCardModuleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxReturnCardModuleID
			// 
			this.comboBoxReturnCardModuleID.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxReturnCardModuleID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxReturnCardModuleID.Enabled = false;
			this.comboBoxReturnCardModuleID.FormattingEnabled = true;
			this.comboBoxReturnCardModuleID.Location = new System.Drawing.Point(89, 37);
			this.comboBoxReturnCardModuleID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxReturnCardModuleID.Name = "comboBoxReturnCardModuleID";
			this.comboBoxReturnCardModuleID.Size = new System.Drawing.Size(331, 25);
			this.comboBoxReturnCardModuleID.TabIndex = 3;
			// 
			// comboBoxReturnCardSystemID
			// 
			this.comboBoxReturnCardSystemID.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxReturnCardSystemID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxReturnCardSystemID.Enabled = false;
			this.comboBoxReturnCardSystemID.FormattingEnabled = true;
			this.comboBoxReturnCardSystemID.Location = new System.Drawing.Point(89, 4);
			this.comboBoxReturnCardSystemID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxReturnCardSystemID.Name = "comboBoxReturnCardSystemID";
			this.comboBoxReturnCardSystemID.Size = new System.Drawing.Size(331, 25);
			this.comboBoxReturnCardSystemID.TabIndex = 1;
			this.comboBoxReturnCardSystemID.SelectedIndexChanged += new System.EventHandler(this.comboBoxReturnCardSystemID_SelectedIndexChanged);
			// 
			// labelReturnCardKeyCode
			// 
			this.labelReturnCardKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelReturnCardKeyCode.Enabled = false;
			this.labelReturnCardKeyCode.Location = new System.Drawing.Point(3, 66);
			this.labelReturnCardKeyCode.Name = "labelReturnCardKeyCode";
			this.labelReturnCardKeyCode.Size = new System.Drawing.Size(80, 34);
			this.labelReturnCardKeyCode.TabIndex = 4;
			this.labelReturnCardKeyCode.Text = "Key code:";
			this.labelReturnCardKeyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel3
			// 
			this.panel3.AutoSize = true;
			this.panel3.Controls.Add(this.checkBoxInsertEventWhenReleasingCard);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(3, 194);
			this.panel3.Name = "panel3";
			this.panel3.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel3.Size = new System.Drawing.Size(434, 29);
			this.panel3.TabIndex = 30;
			// 
			// checkBoxInsertEventWhenReleasingCard
			// 
			this.checkBoxInsertEventWhenReleasingCard.AutoSize = true;
			this.checkBoxInsertEventWhenReleasingCard.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxInsertEventWhenReleasingCard.Location = new System.Drawing.Point(8, 0);
			this.checkBoxInsertEventWhenReleasingCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.checkBoxInsertEventWhenReleasingCard.Name = "checkBoxInsertEventWhenReleasingCard";
			this.checkBoxInsertEventWhenReleasingCard.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.checkBoxInsertEventWhenReleasingCard.Size = new System.Drawing.Size(426, 29);
			this.checkBoxInsertEventWhenReleasingCard.TabIndex = 0;
			this.checkBoxInsertEventWhenReleasingCard.Text = "Vkládat archivní značku při vrácení karty";
			this.checkBoxInsertEventWhenReleasingCard.UseVisualStyleBackColor = true;
			this.checkBoxInsertEventWhenReleasingCard.CheckedChanged += new System.EventHandler(this.checkBoxInsertEventWhenReleasingCard_CheckedChanged);
			// 
			// panel25
			// 
			this.panel25.AutoSize = true;
			this.panel25.Controls.Add(this.comboBoxAreaWhenCardIssued);
			this.panel25.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel25.Location = new System.Drawing.Point(3, 161);
			this.panel25.Name = "panel25";
			this.panel25.Padding = new System.Windows.Forms.Padding(8, 0, 0, 8);
			this.panel25.Size = new System.Drawing.Size(434, 33);
			this.panel25.TabIndex = 33;
			// 
			// comboBoxAreaWhenCardIssued
			// 
			this.comboBoxAreaWhenCardIssued.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxAreaWhenCardIssued.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAreaWhenCardIssued.Enabled = false;
			this.comboBoxAreaWhenCardIssued.FormattingEnabled = true;
			this.comboBoxAreaWhenCardIssued.Location = new System.Drawing.Point(8, 0);
			this.comboBoxAreaWhenCardIssued.Name = "comboBoxAreaWhenCardIssued";
			this.comboBoxAreaWhenCardIssued.Size = new System.Drawing.Size(426, 25);
			this.comboBoxAreaWhenCardIssued.TabIndex = 1;
			this.comboBoxAreaWhenCardIssued.SelectedIndexChanged += new System.EventHandler(this.comboBoxArea_SelectedIndexChanged);
			// 
			// panel24
			// 
			this.panel24.AutoSize = true;
			this.panel24.Controls.Add(this.checkBoxChangeAreaWhenCardIssued);
			this.panel24.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel24.Location = new System.Drawing.Point(3, 132);
			this.panel24.Name = "panel24";
			this.panel24.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel24.Size = new System.Drawing.Size(434, 29);
			this.panel24.TabIndex = 32;
			// 
			// checkBoxChangeAreaWhenCardIssued
			// 
			this.checkBoxChangeAreaWhenCardIssued.AutoSize = true;
			this.checkBoxChangeAreaWhenCardIssued.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxChangeAreaWhenCardIssued.Location = new System.Drawing.Point(8, 0);
			this.checkBoxChangeAreaWhenCardIssued.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.checkBoxChangeAreaWhenCardIssued.Name = "checkBoxChangeAreaWhenCardIssued";
			this.checkBoxChangeAreaWhenCardIssued.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.checkBoxChangeAreaWhenCardIssued.Size = new System.Drawing.Size(426, 29);
			this.checkBoxChangeAreaWhenCardIssued.TabIndex = 0;
			this.checkBoxChangeAreaWhenCardIssued.Text = "Změnit oblast přítomnosti při vydání karty";
			this.checkBoxChangeAreaWhenCardIssued.UseVisualStyleBackColor = true;
			this.checkBoxChangeAreaWhenCardIssued.CheckedChanged += new System.EventHandler(this.checkBoxChangeAreaWhenCardIssued_CheckedChanged);
			// 
			// panel15
			// 
			this.panel15.AutoSize = true;
			this.panel15.Controls.Add(this.tableLayoutPanelArchiveMark);
			this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel15.Location = new System.Drawing.Point(3, 32);
			this.panel15.Name = "panel15";
			this.panel15.Padding = new System.Windows.Forms.Padding(8, 0, 3, 0);
			this.panel15.Size = new System.Drawing.Size(434, 100);
			this.panel15.TabIndex = 29;
			// 
			// tableLayoutPanelArchiveMark
			// 
			this.tableLayoutPanelArchiveMark.ColumnCount = 2;
			this.tableLayoutPanelArchiveMark.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelArchiveMark.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelArchiveMark.Controls.Add(this.labelSystemID, 0, 0);
			this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxKeyCode, 1, 2);
			this.tableLayoutPanelArchiveMark.Controls.Add(this.labelModuleID, 0, 1);
			this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxModuleID, 1, 1);
			this.tableLayoutPanelArchiveMark.Controls.Add(this.labelKeyCode, 0, 2);
			this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxSystemID, 1, 0);
			this.tableLayoutPanelArchiveMark.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanelArchiveMark.Location = new System.Drawing.Point(8, 0);
			this.tableLayoutPanelArchiveMark.Name = "tableLayoutPanelArchiveMark";
			this.tableLayoutPanelArchiveMark.RowCount = 3;
			this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelArchiveMark.Size = new System.Drawing.Size(423, 100);
			this.tableLayoutPanelArchiveMark.TabIndex = 0;
			// 
			// labelSystemID
			// 
			this.labelSystemID.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelSystemID.Enabled = false;
			this.labelSystemID.Location = new System.Drawing.Point(3, 0);
			this.labelSystemID.Name = "labelSystemID";
			this.labelSystemID.Size = new System.Drawing.Size(80, 33);
			this.labelSystemID.TabIndex = 0;
			this.labelSystemID.Text = "System ID:";
			this.labelSystemID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxKeyCode
			// 
			this.comboBoxKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxKeyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxKeyCode.Enabled = false;
			this.comboBoxKeyCode.FormattingEnabled = true;
			this.comboBoxKeyCode.Location = new System.Drawing.Point(89, 70);
			this.comboBoxKeyCode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxKeyCode.Name = "comboBoxKeyCode";
			this.comboBoxKeyCode.Size = new System.Drawing.Size(331, 25);
			this.comboBoxKeyCode.TabIndex = 5;
			// 
			// labelModuleID
			// 
			this.labelModuleID.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelModuleID.Enabled = false;
			this.labelModuleID.Location = new System.Drawing.Point(3, 33);
			this.labelModuleID.Name = "labelModuleID";
			this.labelModuleID.Size = new System.Drawing.Size(80, 33);
			this.labelModuleID.TabIndex = 2;
			this.labelModuleID.Text = "Reader ID:";
			this.labelModuleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxModuleID
			// 
			this.comboBoxModuleID.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxModuleID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxModuleID.Enabled = false;
			this.comboBoxModuleID.FormattingEnabled = true;
			this.comboBoxModuleID.Location = new System.Drawing.Point(89, 37);
			this.comboBoxModuleID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxModuleID.Name = "comboBoxModuleID";
			this.comboBoxModuleID.Size = new System.Drawing.Size(331, 25);
			this.comboBoxModuleID.TabIndex = 3;
			// 
			// labelKeyCode
			// 
			this.labelKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.labelKeyCode.Enabled = false;
			this.labelKeyCode.Location = new System.Drawing.Point(3, 66);
			this.labelKeyCode.Name = "labelKeyCode";
			this.labelKeyCode.Size = new System.Drawing.Size(80, 34);
			this.labelKeyCode.TabIndex = 4;
			this.labelKeyCode.Text = "Key code:";
			this.labelKeyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxSystemID
			// 
			this.comboBoxSystemID.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))
				 | System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxSystemID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSystemID.Enabled = false;
			this.comboBoxSystemID.FormattingEnabled = true;
			this.comboBoxSystemID.Location = new System.Drawing.Point(89, 4);
			this.comboBoxSystemID.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxSystemID.Name = "comboBoxSystemID";
			this.comboBoxSystemID.Size = new System.Drawing.Size(331, 25);
			this.comboBoxSystemID.TabIndex = 1;
			this.comboBoxSystemID.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// panel20
			// 
			this.panel20.AutoSize = true;
			this.panel20.Controls.Add(this.checkBoxInsertEventWhenIssuingCard);
			this.panel20.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel20.Location = new System.Drawing.Point(3, 3);
			this.panel20.Name = "panel20";
			this.panel20.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel20.Size = new System.Drawing.Size(434, 29);
			this.panel20.TabIndex = 28;
			// 
			// checkBoxInsertEventWhenIssuingCard
			// 
			this.checkBoxInsertEventWhenIssuingCard.AutoSize = true;
			this.checkBoxInsertEventWhenIssuingCard.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxInsertEventWhenIssuingCard.Location = new System.Drawing.Point(8, 0);
			this.checkBoxInsertEventWhenIssuingCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.checkBoxInsertEventWhenIssuingCard.Name = "checkBoxInsertEventWhenIssuingCard";
			this.checkBoxInsertEventWhenIssuingCard.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
			this.checkBoxInsertEventWhenIssuingCard.Size = new System.Drawing.Size(426, 29);
			this.checkBoxInsertEventWhenIssuingCard.TabIndex = 0;
			this.checkBoxInsertEventWhenIssuingCard.Text = "Vkládat archivní značku při výdeji karty";
			this.checkBoxInsertEventWhenIssuingCard.UseVisualStyleBackColor = true;
			this.checkBoxInsertEventWhenIssuingCard.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// tabPageDocumentTypes
			// 
			this.tabPageDocumentTypes.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPageDocumentTypes.Controls.Add(this.panel7);
			this.tabPageDocumentTypes.Controls.Add(this.labelPersonalDocumentIssuingStates);
			this.tabPageDocumentTypes.Controls.Add(this.panel6);
			this.tabPageDocumentTypes.Controls.Add(this.panel4);
			this.tabPageDocumentTypes.Controls.Add(this.labelDocumentTypes);
			this.tabPageDocumentTypes.Location = new System.Drawing.Point(4, 24);
			this.tabPageDocumentTypes.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageDocumentTypes.Name = "tabPageDocumentTypes";
			this.tabPageDocumentTypes.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.tabPageDocumentTypes.Size = new System.Drawing.Size(440, 476);
			this.tabPageDocumentTypes.TabIndex = 3;
			this.tabPageDocumentTypes.Text = "Osobní doklady";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.listViewPersonalDocumentIssuingStates);
			this.panel7.Controls.Add(this.panel8);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Location = new System.Drawing.Point(0, 186);
			this.panel7.Name = "panel7";
			this.panel7.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel7.Size = new System.Drawing.Size(440, 286);
			this.panel7.TabIndex = 27;
			// 
			// listViewPersonalDocumentIssuingStates
			// 
			this.listViewPersonalDocumentIssuingStates.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewPersonalDocumentIssuingStates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
			this.listViewPersonalDocumentIssuingStates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewPersonalDocumentIssuingStates.FullRowSelect = true;
			this.listViewPersonalDocumentIssuingStates.HideSelection = false;
			this.listViewPersonalDocumentIssuingStates.Location = new System.Drawing.Point(8, 0);
			this.listViewPersonalDocumentIssuingStates.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.listViewPersonalDocumentIssuingStates.Name = "listViewPersonalDocumentIssuingStates";
			this.listViewPersonalDocumentIssuingStates.Size = new System.Drawing.Size(390, 286);
			this.listViewPersonalDocumentIssuingStates.TabIndex = 3;
			this.listViewPersonalDocumentIssuingStates.UseCompatibleStateImageBehavior = false;
			this.listViewPersonalDocumentIssuingStates.View = System.Windows.Forms.View.Details;
			this.listViewPersonalDocumentIssuingStates.SelectedIndexChanged += new System.EventHandler(this.listViewPersonalDocumentIssuingStates_SelectedIndexChanged);
			this.listViewPersonalDocumentIssuingStates.DoubleClick += new System.EventHandler(this.buttonEditIssuingState_Click);
			this.listViewPersonalDocumentIssuingStates.Enter += new System.EventHandler(this.listView1_Enter);
			this.listViewPersonalDocumentIssuingStates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewPersonalDocumentIssuingStates_KeyDown);
			this.listViewPersonalDocumentIssuingStates.Leave += new System.EventHandler(this.listView1_Leave);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Identifikátor";
			this.columnHeader4.Width = 75;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Popis";
			this.columnHeader5.Width = 219;
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.panel19);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel8.Location = new System.Drawing.Point(398, 0);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(42, 286);
			this.panel8.TabIndex = 0;
			// 
			// panel19
			// 
			this.panel19.AutoSize = true;
			this.panel19.Controls.Add(this.buttonNewIssuingState);
			this.panel19.Controls.Add(this.buttonDeleteIssuingState);
			this.panel19.Controls.Add(this.buttonEditIssuingState);
			this.panel19.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel19.Location = new System.Drawing.Point(0, 178);
			this.panel19.Name = "panel19";
			this.panel19.Size = new System.Drawing.Size(42, 108);
			this.panel19.TabIndex = 10;
			// 
			// buttonNewIssuingState
			// 
			this.buttonNewIssuingState.Image = ((System.Drawing.Image) (resources.GetObject("buttonNewIssuingState.Image")));
			this.buttonNewIssuingState.Location = new System.Drawing.Point(5, 6);
			this.buttonNewIssuingState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonNewIssuingState.Name = "buttonNewIssuingState";
			this.buttonNewIssuingState.Size = new System.Drawing.Size(32, 30);
			this.buttonNewIssuingState.TabIndex = 7;
			this.buttonNewIssuingState.UseVisualStyleBackColor = true;
			this.buttonNewIssuingState.Click += new System.EventHandler(this.buttonNewIssuingState_Click);
			// 
			// buttonDeleteIssuingState
			// 
			this.buttonDeleteIssuingState.Enabled = false;
			this.buttonDeleteIssuingState.Image = ((System.Drawing.Image) (resources.GetObject("buttonDeleteIssuingState.Image")));
			this.buttonDeleteIssuingState.Location = new System.Drawing.Point(5, 74);
			this.buttonDeleteIssuingState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonDeleteIssuingState.Name = "buttonDeleteIssuingState";
			this.buttonDeleteIssuingState.Size = new System.Drawing.Size(32, 30);
			this.buttonDeleteIssuingState.TabIndex = 9;
			this.buttonDeleteIssuingState.UseVisualStyleBackColor = true;
			this.buttonDeleteIssuingState.Click += new System.EventHandler(this.buttonDeleteIssuingState_Click);
			// 
			// buttonEditIssuingState
			// 
			this.buttonEditIssuingState.Enabled = false;
			this.buttonEditIssuingState.Image = ((System.Drawing.Image) (resources.GetObject("buttonEditIssuingState.Image")));
			this.buttonEditIssuingState.Location = new System.Drawing.Point(5, 40);
			this.buttonEditIssuingState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonEditIssuingState.Name = "buttonEditIssuingState";
			this.buttonEditIssuingState.Size = new System.Drawing.Size(32, 30);
			this.buttonEditIssuingState.TabIndex = 8;
			this.buttonEditIssuingState.UseVisualStyleBackColor = true;
			this.buttonEditIssuingState.Click += new System.EventHandler(this.buttonEditIssuingState_Click);
			// 
			// labelPersonalDocumentIssuingStates
			// 
			this.labelPersonalDocumentIssuingStates.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelPersonalDocumentIssuingStates.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.labelPersonalDocumentIssuingStates.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.labelPersonalDocumentIssuingStates.Location = new System.Drawing.Point(0, 163);
			this.labelPersonalDocumentIssuingStates.Name = "labelPersonalDocumentIssuingStates";
			this.labelPersonalDocumentIssuingStates.Size = new System.Drawing.Size(440, 23);
			this.labelPersonalDocumentIssuingStates.TabIndex = 2;
			this.labelPersonalDocumentIssuingStates.Text = "Vydávající státy";
			this.labelPersonalDocumentIssuingStates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel6
			// 
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 159);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(440, 4);
			this.panel6.TabIndex = 26;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.listViewPersonalDocumentTypes);
			this.panel4.Controls.Add(this.panel5);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 23);
			this.panel4.Name = "panel4";
			this.panel4.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.panel4.Size = new System.Drawing.Size(440, 136);
			this.panel4.TabIndex = 10;
			// 
			// listViewPersonalDocumentTypes
			// 
			this.listViewPersonalDocumentTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewPersonalDocumentTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDocumentIdentifier,
            this.columnHeaderPersonalDocumentDescription});
			this.listViewPersonalDocumentTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewPersonalDocumentTypes.FullRowSelect = true;
			this.listViewPersonalDocumentTypes.HideSelection = false;
			this.listViewPersonalDocumentTypes.Location = new System.Drawing.Point(8, 0);
			this.listViewPersonalDocumentTypes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.listViewPersonalDocumentTypes.Name = "listViewPersonalDocumentTypes";
			this.listViewPersonalDocumentTypes.Size = new System.Drawing.Size(390, 136);
			this.listViewPersonalDocumentTypes.TabIndex = 1;
			this.listViewPersonalDocumentTypes.UseCompatibleStateImageBehavior = false;
			this.listViewPersonalDocumentTypes.View = System.Windows.Forms.View.Details;
			this.listViewPersonalDocumentTypes.SelectedIndexChanged += new System.EventHandler(this.listViewPersonalDocumentTypes_SelectedIndexChanged);
			this.listViewPersonalDocumentTypes.DoubleClick += new System.EventHandler(this.buttonEditPersonalDocument_Click);
			this.listViewPersonalDocumentTypes.Enter += new System.EventHandler(this.listView1_Enter);
			this.listViewPersonalDocumentTypes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewPersonalDocumentTypes_KeyDown);
			this.listViewPersonalDocumentTypes.Leave += new System.EventHandler(this.listView1_Leave);
			// 
			// columnHeaderDocumentIdentifier
			// 
			this.columnHeaderDocumentIdentifier.Text = "Identifikátor";
			this.columnHeaderDocumentIdentifier.Width = 75;
			// 
			// columnHeaderPersonalDocumentDescription
			// 
			this.columnHeaderPersonalDocumentDescription.Text = "Popis";
			this.columnHeaderPersonalDocumentDescription.Width = 228;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.buttonNewPersonalDocumentType);
			this.panel5.Controls.Add(this.buttonEditPersonalDocument);
			this.panel5.Controls.Add(this.buttonDeletePersonalDocument);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel5.Location = new System.Drawing.Point(398, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(42, 136);
			this.panel5.TabIndex = 0;
			// 
			// buttonNewPersonalDocumentType
			// 
			this.buttonNewPersonalDocumentType.Image = ((System.Drawing.Image) (resources.GetObject("buttonNewPersonalDocumentType.Image")));
			this.buttonNewPersonalDocumentType.Location = new System.Drawing.Point(5, 33);
			this.buttonNewPersonalDocumentType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonNewPersonalDocumentType.Name = "buttonNewPersonalDocumentType";
			this.buttonNewPersonalDocumentType.Size = new System.Drawing.Size(32, 30);
			this.buttonNewPersonalDocumentType.TabIndex = 4;
			this.buttonNewPersonalDocumentType.UseVisualStyleBackColor = true;
			this.buttonNewPersonalDocumentType.Click += new System.EventHandler(this.buttonNewPersonalDocumentType_Click);
			// 
			// buttonEditPersonalDocument
			// 
			this.buttonEditPersonalDocument.Enabled = false;
			this.buttonEditPersonalDocument.Image = ((System.Drawing.Image) (resources.GetObject("buttonEditPersonalDocument.Image")));
			this.buttonEditPersonalDocument.Location = new System.Drawing.Point(5, 67);
			this.buttonEditPersonalDocument.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonEditPersonalDocument.Name = "buttonEditPersonalDocument";
			this.buttonEditPersonalDocument.Size = new System.Drawing.Size(32, 30);
			this.buttonEditPersonalDocument.TabIndex = 5;
			this.buttonEditPersonalDocument.UseVisualStyleBackColor = true;
			this.buttonEditPersonalDocument.Click += new System.EventHandler(this.buttonEditPersonalDocument_Click);
			// 
			// buttonDeletePersonalDocument
			// 
			this.buttonDeletePersonalDocument.Enabled = false;
			this.buttonDeletePersonalDocument.Image = ((System.Drawing.Image) (resources.GetObject("buttonDeletePersonalDocument.Image")));
			this.buttonDeletePersonalDocument.Location = new System.Drawing.Point(5, 101);
			this.buttonDeletePersonalDocument.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonDeletePersonalDocument.Name = "buttonDeletePersonalDocument";
			this.buttonDeletePersonalDocument.Size = new System.Drawing.Size(32, 30);
			this.buttonDeletePersonalDocument.TabIndex = 6;
			this.buttonDeletePersonalDocument.UseVisualStyleBackColor = true;
			this.buttonDeletePersonalDocument.Click += new System.EventHandler(this.buttonDeletePersonalDocument_Click);
			// 
			// labelDocumentTypes
			// 
			this.labelDocumentTypes.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDocumentTypes.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.labelDocumentTypes.ForeColor = System.Drawing.Color.DarkSlateGray;
			this.labelDocumentTypes.Location = new System.Drawing.Point(0, 0);
			this.labelDocumentTypes.Name = "labelDocumentTypes";
			this.labelDocumentTypes.Size = new System.Drawing.Size(440, 23);
			this.labelDocumentTypes.TabIndex = 0;
			this.labelDocumentTypes.Text = "Typy osobních dokladů";
			this.labelDocumentTypes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageOperatorsAndUserEvents
			// 
			this.tabPageOperatorsAndUserEvents.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPageOperatorsAndUserEvents.Controls.Add(this.treeViewAssignedUserEvents);
			this.tabPageOperatorsAndUserEvents.Controls.Add(this.panel12);
			this.tabPageOperatorsAndUserEvents.Location = new System.Drawing.Point(4, 24);
			this.tabPageOperatorsAndUserEvents.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageOperatorsAndUserEvents.Name = "tabPageOperatorsAndUserEvents";
			this.tabPageOperatorsAndUserEvents.Padding = new System.Windows.Forms.Padding(8, 4, 0, 4);
			this.tabPageOperatorsAndUserEvents.Size = new System.Drawing.Size(440, 476);
			this.tabPageOperatorsAndUserEvents.TabIndex = 4;
			this.tabPageOperatorsAndUserEvents.Text = "Uživatelé a funkční tlačítka";
			// 
			// treeViewAssignedUserEvents
			// 
			this.treeViewAssignedUserEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeViewAssignedUserEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewAssignedUserEvents.HideSelection = false;
			this.treeViewAssignedUserEvents.ImageIndex = 0;
			this.treeViewAssignedUserEvents.ImageList = this.imageListAssignedUserEvents;
			this.treeViewAssignedUserEvents.Location = new System.Drawing.Point(8, 4);
			this.treeViewAssignedUserEvents.Name = "treeViewAssignedUserEvents";
			this.treeViewAssignedUserEvents.SelectedImageIndex = 0;
			this.treeViewAssignedUserEvents.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.treeViewAssignedUserEvents.SelectionMode = CodersLab.Windows.Controls.TreeViewSelectionMode.MultiSameParent;
			this.treeViewAssignedUserEvents.ShowLines = false;
			this.treeViewAssignedUserEvents.ShowPlusMinus = false;
			this.treeViewAssignedUserEvents.ShowRootLines = false;
			this.treeViewAssignedUserEvents.Size = new System.Drawing.Size(390, 468);
			this.treeViewAssignedUserEvents.TabIndex = 2;
			this.treeViewAssignedUserEvents.SelectionsChanged += new System.EventHandler(this.treeViewAssignedUserEvents_SelectionsChanged);
			this.treeViewAssignedUserEvents.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewAssignedUserEvents_BeforeCollapse);
			// 
			// imageListAssignedUserEvents
			// 
			this.imageListAssignedUserEvents.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageListAssignedUserEvents.ImageStream")));
			this.imageListAssignedUserEvents.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListAssignedUserEvents.Images.SetKeyName(0, "resident_16.png");
			this.imageListAssignedUserEvents.Images.SetKeyName(1, "GT_Play_16.png");
			this.imageListAssignedUserEvents.Images.SetKeyName(2, "administrator_16.png");
			// 
			// panel12
			// 
			this.panel12.Controls.Add(this.panel22);
			this.panel12.Controls.Add(this.panel21);
			this.panel12.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel12.Location = new System.Drawing.Point(398, 4);
			this.panel12.Name = "panel12";
			this.panel12.Size = new System.Drawing.Size(42, 468);
			this.panel12.TabIndex = 1;
			// 
			// panel22
			// 
			this.panel22.AutoSize = true;
			this.panel22.Controls.Add(this.buttonAddUser);
			this.panel22.Controls.Add(this.buttonRemoveUser);
			this.panel22.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel22.Location = new System.Drawing.Point(0, 0);
			this.panel22.Name = "panel22";
			this.panel22.Size = new System.Drawing.Size(42, 73);
			this.panel22.TabIndex = 0;
			// 
			// buttonAddUser
			// 
			this.buttonAddUser.Image = global::APSAdministrator.VIS.Properties.Resources.user_add_16;
			this.buttonAddUser.Location = new System.Drawing.Point(4, 5);
			this.buttonAddUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonAddUser.Name = "buttonAddUser";
			this.buttonAddUser.Size = new System.Drawing.Size(32, 30);
			this.buttonAddUser.TabIndex = 0;
			this.buttonAddUser.UseVisualStyleBackColor = true;
			this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
			// 
			// buttonRemoveUser
			// 
			this.buttonRemoveUser.Enabled = false;
			this.buttonRemoveUser.Image = global::APSAdministrator.VIS.Properties.Resources.user_delete_16;
			this.buttonRemoveUser.Location = new System.Drawing.Point(5, 39);
			this.buttonRemoveUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonRemoveUser.Name = "buttonRemoveUser";
			this.buttonRemoveUser.Size = new System.Drawing.Size(32, 30);
			this.buttonRemoveUser.TabIndex = 1;
			this.buttonRemoveUser.UseVisualStyleBackColor = true;
			this.buttonRemoveUser.Click += new System.EventHandler(this.buttonRemoveUser_Click);
			// 
			// panel21
			// 
			this.panel21.AutoSize = true;
			this.panel21.Controls.Add(this.buttonCopy);
			this.panel21.Controls.Add(this.buttonPaste);
			this.panel21.Controls.Add(this.buttonUserEventUp);
			this.panel21.Controls.Add(this.buttonUserEventDown);
			this.panel21.Controls.Add(this.buttonAssignUserEvent);
			this.panel21.Controls.Add(this.buttonRemoveUserEvent);
			this.panel21.Controls.Add(this.buttonEditUserEvent);
			this.panel21.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel21.Location = new System.Drawing.Point(0, 161);
			this.panel21.Name = "panel21";
			this.panel21.Size = new System.Drawing.Size(42, 307);
			this.panel21.TabIndex = 7;
			// 
			// buttonCopy
			// 
			this.buttonCopy.Enabled = false;
			this.buttonCopy.Image = global::APSAdministrator.VIS.Properties.Resources.page_white_copy_16;
			this.buttonCopy.Location = new System.Drawing.Point(5, 57);
			this.buttonCopy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(32, 30);
			this.buttonCopy.TabIndex = 0;
			this.buttonCopy.UseVisualStyleBackColor = true;
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// buttonPaste
			// 
			this.buttonPaste.Enabled = false;
			this.buttonPaste.Image = global::APSAdministrator.VIS.Properties.Resources.page_white_paste_16;
			this.buttonPaste.Location = new System.Drawing.Point(5, 91);
			this.buttonPaste.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonPaste.Name = "buttonPaste";
			this.buttonPaste.Size = new System.Drawing.Size(32, 30);
			this.buttonPaste.TabIndex = 1;
			this.buttonPaste.UseVisualStyleBackColor = true;
			this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
			// 
			// buttonUserEventUp
			// 
			this.buttonUserEventUp.Enabled = false;
			this.buttonUserEventUp.Image = global::APSAdministrator.VIS.Properties.Resources.Up_24;
			this.buttonUserEventUp.Location = new System.Drawing.Point(5, 131);
			this.buttonUserEventUp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonUserEventUp.Name = "buttonUserEventUp";
			this.buttonUserEventUp.Size = new System.Drawing.Size(32, 30);
			this.buttonUserEventUp.TabIndex = 2;
			this.buttonUserEventUp.UseVisualStyleBackColor = true;
			this.buttonUserEventUp.Click += new System.EventHandler(this.buttonUserEventUp_Click);
			// 
			// buttonUserEventDown
			// 
			this.buttonUserEventDown.Enabled = false;
			this.buttonUserEventDown.Image = global::APSAdministrator.VIS.Properties.Resources.Down_24;
			this.buttonUserEventDown.Location = new System.Drawing.Point(5, 165);
			this.buttonUserEventDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonUserEventDown.Name = "buttonUserEventDown";
			this.buttonUserEventDown.Size = new System.Drawing.Size(32, 30);
			this.buttonUserEventDown.TabIndex = 3;
			this.buttonUserEventDown.UseVisualStyleBackColor = true;
			this.buttonUserEventDown.Click += new System.EventHandler(this.buttonUserEventDown_Click);
			// 
			// buttonAssignUserEvent
			// 
			this.buttonAssignUserEvent.Enabled = false;
			this.buttonAssignUserEvent.Image = global::APSAdministrator.VIS.Properties.Resources.uf_add;
			this.buttonAssignUserEvent.Location = new System.Drawing.Point(5, 205);
			this.buttonAssignUserEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonAssignUserEvent.Name = "buttonAssignUserEvent";
			this.buttonAssignUserEvent.Size = new System.Drawing.Size(32, 30);
			this.buttonAssignUserEvent.TabIndex = 4;
			this.buttonAssignUserEvent.UseVisualStyleBackColor = true;
			this.buttonAssignUserEvent.Click += new System.EventHandler(this.buttonAssignUserEvent_Click);
			// 
			// buttonRemoveUserEvent
			// 
			this.buttonRemoveUserEvent.Enabled = false;
			this.buttonRemoveUserEvent.Image = global::APSAdministrator.VIS.Properties.Resources.uf_delete;
			this.buttonRemoveUserEvent.Location = new System.Drawing.Point(5, 273);
			this.buttonRemoveUserEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonRemoveUserEvent.Name = "buttonRemoveUserEvent";
			this.buttonRemoveUserEvent.Size = new System.Drawing.Size(32, 30);
			this.buttonRemoveUserEvent.TabIndex = 6;
			this.buttonRemoveUserEvent.UseVisualStyleBackColor = true;
			this.buttonRemoveUserEvent.Click += new System.EventHandler(this.buttonRemoveUserEvent_Click);
			// 
			// buttonEditUserEvent
			// 
			this.buttonEditUserEvent.Enabled = false;
			this.buttonEditUserEvent.Image = global::APSAdministrator.VIS.Properties.Resources.uf_edit;
			this.buttonEditUserEvent.Location = new System.Drawing.Point(5, 239);
			this.buttonEditUserEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.buttonEditUserEvent.Name = "buttonEditUserEvent";
			this.buttonEditUserEvent.Size = new System.Drawing.Size(32, 30);
			this.buttonEditUserEvent.TabIndex = 5;
			this.buttonEditUserEvent.UseVisualStyleBackColor = true;
			this.buttonEditUserEvent.Click += new System.EventHandler(this.buttonEditUserEvent_Click);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (244)))), ((int) (((byte) (247)))), ((int) (((byte) (252)))));
			this.tabPageGeneral.Controls.Add(this.checkBoxEnableExpiration);
			this.tabPageGeneral.Controls.Add(this.checkBoxEnablePINSettingForVisitors);
			this.tabPageGeneral.Controls.Add(this.checkBoxEnableResidentsPresenceSetting);
			this.tabPageGeneral.Controls.Add(this.checkBoxEnableExpirationTimeSetting);
			this.tabPageGeneral.Controls.Add(this.checkBoxEnableResidentsCardsRelease);
			this.tabPageGeneral.Controls.Add(this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard);
			this.tabPageGeneral.Controls.Add(this.checkBoxEnterCardIdFromKeyboardEnabled);
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 24);
			this.tabPageGeneral.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new System.Drawing.Size(440, 476);
			this.tabPageGeneral.TabIndex = 5;
			this.tabPageGeneral.Text = "Obecné";
			// 
			// checkBoxEnableExpiration
			// 
			this.checkBoxEnableExpiration.AutoSize = true;
			this.checkBoxEnableExpiration.Location = new System.Drawing.Point(16, 153);
			this.checkBoxEnableExpiration.Name = "checkBoxEnableExpiration";
			this.checkBoxEnableExpiration.Size = new System.Drawing.Size(171, 21);
			this.checkBoxEnableExpiration.TabIndex = 6;
			this.checkBoxEnableExpiration.Text = "Enable expiration setting";
			this.checkBoxEnableExpiration.UseVisualStyleBackColor = true;
			this.checkBoxEnableExpiration.CheckedChanged += new System.EventHandler(this.checkBoxEnableExpiration_CheckedChanged);
			// 
			// checkBoxEnablePINSettingForVisitors
			// 
			this.checkBoxEnablePINSettingForVisitors.AutoSize = true;
			this.checkBoxEnablePINSettingForVisitors.Location = new System.Drawing.Point(16, 126);
			this.checkBoxEnablePINSettingForVisitors.Name = "checkBoxEnablePINSettingForVisitors";
			this.checkBoxEnablePINSettingForVisitors.Size = new System.Drawing.Size(199, 21);
			this.checkBoxEnablePINSettingForVisitors.TabIndex = 5;
			this.checkBoxEnablePINSettingForVisitors.Text = "Enable PIN setting for visitors";
			this.checkBoxEnablePINSettingForVisitors.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnableResidentsPresenceSetting
			// 
			this.checkBoxEnableResidentsPresenceSetting.AutoSize = true;
			this.checkBoxEnableResidentsPresenceSetting.Location = new System.Drawing.Point(16, 99);
			this.checkBoxEnableResidentsPresenceSetting.Name = "checkBoxEnableResidentsPresenceSetting";
			this.checkBoxEnableResidentsPresenceSetting.Size = new System.Drawing.Size(226, 21);
			this.checkBoxEnableResidentsPresenceSetting.TabIndex = 4;
			this.checkBoxEnableResidentsPresenceSetting.Text = "Enable residents\' presence setting";
			this.checkBoxEnableResidentsPresenceSetting.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnableExpirationTimeSetting
			// 
			this.checkBoxEnableExpirationTimeSetting.AutoSize = true;
			this.checkBoxEnableExpirationTimeSetting.Location = new System.Drawing.Point(42, 180);
			this.checkBoxEnableExpirationTimeSetting.Name = "checkBoxEnableExpirationTimeSetting";
			this.checkBoxEnableExpirationTimeSetting.Size = new System.Drawing.Size(200, 21);
			this.checkBoxEnableExpirationTimeSetting.TabIndex = 3;
			this.checkBoxEnableExpirationTimeSetting.Text = "Enable expiration time setting";
			this.checkBoxEnableExpirationTimeSetting.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnableResidentsCardsRelease
			// 
			this.checkBoxEnableResidentsCardsRelease.AutoSize = true;
			this.checkBoxEnableResidentsCardsRelease.Location = new System.Drawing.Point(16, 73);
			this.checkBoxEnableResidentsCardsRelease.Name = "checkBoxEnableResidentsCardsRelease";
			this.checkBoxEnableResidentsCardsRelease.Size = new System.Drawing.Size(208, 21);
			this.checkBoxEnableResidentsCardsRelease.TabIndex = 2;
			this.checkBoxEnableResidentsCardsRelease.Text = "Enable residents\' cards release";
			this.checkBoxEnableResidentsCardsRelease.UseVisualStyleBackColor = true;
			// 
			// checkBoxRequirePersonalDocumentWhenAssigningSpareCard
			// 
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.AutoSize = true;
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Location = new System.Drawing.Point(16, 47);
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Name = "checkBoxRequirePersonalDocumentWhenAssigningSpareCard";
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Size = new System.Drawing.Size(349, 21);
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.TabIndex = 1;
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Text = "Require personal document when assigning spare card";
			this.checkBoxRequirePersonalDocumentWhenAssigningSpareCard.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnterCardIdFromKeyboardEnabled
			// 
			this.checkBoxEnterCardIdFromKeyboardEnabled.AutoSize = true;
			this.checkBoxEnterCardIdFromKeyboardEnabled.Location = new System.Drawing.Point(16, 21);
			this.checkBoxEnterCardIdFromKeyboardEnabled.Name = "checkBoxEnterCardIdFromKeyboardEnabled";
			this.checkBoxEnterCardIdFromKeyboardEnabled.Size = new System.Drawing.Size(244, 21);
			this.checkBoxEnterCardIdFromKeyboardEnabled.TabIndex = 0;
			this.checkBoxEnterCardIdFromKeyboardEnabled.Text = "Enter card id from keyboard enabled";
			this.checkBoxEnterCardIdFromKeyboardEnabled.UseVisualStyleBackColor = true;
			// 
			// panelbuttonsContainer
			// 
			this.panelbuttonsContainer.Controls.Add(this.panel13);
			this.panelbuttonsContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelbuttonsContainer.Location = new System.Drawing.Point(8, 512);
			this.panelbuttonsContainer.Name = "panelbuttonsContainer";
			this.panelbuttonsContainer.Size = new System.Drawing.Size(448, 42);
			this.panelbuttonsContainer.TabIndex = 4;
			// 
			// panel13
			// 
			this.panel13.Controls.Add(this.buttonOK);
			this.panel13.Controls.Add(this.buttonCancel);
			this.panel13.Controls.Add(this.buttonHelp);
			this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel13.Location = new System.Drawing.Point(155, 0);
			this.panel13.Name = "panel13";
			this.panel13.Size = new System.Drawing.Size(293, 42);
			this.panel13.TabIndex = 0;
			// 
			// EditSystemConfigurationDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (215)))), ((int) (((byte) (228)))), ((int) (((byte) (242)))));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(464, 562);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panelbuttonsContainer);
			this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(480, 600);
			this.Name = "EditSystemConfigurationDlg";
			this.Padding = new System.Windows.Forms.Padding(8);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Konfigurace systému návštěv";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditSystemConfigurationDlg_FormClosing);
			this.Load += new System.EventHandler(this.EditSystemConfigurationDlg_Load);
			this.Shown += new System.EventHandler(this.EditSystemConfigurationDlg_Shown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.panel11.ResumeLayout(false);
			this.panel11.PerformLayout();
			this.panel17.ResumeLayout(false);
			this.panel9.ResumeLayout(false);
			this.panel16.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel18.ResumeLayout(false);
			this.tabPageArchiveMarks.ResumeLayout(false);
			this.tabPageArchiveMarks.PerformLayout();
			this.panel26.ResumeLayout(false);
			this.panel27.ResumeLayout(false);
			this.panel27.PerformLayout();
			this.panel23.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel25.ResumeLayout(false);
			this.panel24.ResumeLayout(false);
			this.panel24.PerformLayout();
			this.panel15.ResumeLayout(false);
			this.tableLayoutPanelArchiveMark.ResumeLayout(false);
			this.panel20.ResumeLayout(false);
			this.panel20.PerformLayout();
			this.tabPageDocumentTypes.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.panel8.PerformLayout();
			this.panel19.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.tabPageOperatorsAndUserEvents.ResumeLayout(false);
			this.panel12.ResumeLayout(false);
			this.panel12.PerformLayout();
			this.panel22.ResumeLayout(false);
			this.panel21.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageGeneral.PerformLayout();
			this.panelbuttonsContainer.ResumeLayout(false);
			this.panel13.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button buttonSelectFolder;
		private System.Windows.Forms.Button buttonDeleteRoute;
		private System.Windows.Forms.Button buttonEditRoute;
		private System.Windows.Forms.Button buttonNewRoute;
		private System.Windows.Forms.Button buttonMoveRouteDown;
		private System.Windows.Forms.Button buttonMoveRouteUp;
		private System.Windows.Forms.ListView listViewRoutes;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TabPage tabPageDocumentTypes;
		private System.Windows.Forms.Label labelPersonalDocumentIssuingStates;
		private System.Windows.Forms.ListView listViewPersonalDocumentTypes;
		private System.Windows.Forms.ColumnHeader columnHeaderDocumentIdentifier;
		private System.Windows.Forms.ColumnHeader columnHeaderPersonalDocumentDescription;
		private System.Windows.Forms.Label labelDocumentTypes;
		private System.Windows.Forms.Button buttonDeletePersonalDocument;
		private System.Windows.Forms.Button buttonEditPersonalDocument;
		private System.Windows.Forms.Button buttonNewPersonalDocumentType;
		private System.Windows.Forms.ListView listViewPersonalDocumentIssuingStates;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button buttonDeleteIssuingState;
		private System.Windows.Forms.Button buttonEditIssuingState;
		private System.Windows.Forms.Button buttonNewIssuingState;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Label labelPaths;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Label labelVisitorsFolder;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.TabPage tabPageOperatorsAndUserEvents;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Button buttonAssignUserEvent;
		private System.Windows.Forms.Button buttonEditUserEvent;
		private System.Windows.Forms.Button buttonRemoveUserEvent;
		private System.Windows.Forms.Panel panel17;
		private System.Windows.Forms.Panel panel16;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Panel panelbuttonsContainer;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Panel panel19;
		private System.Windows.Forms.Panel panel21;
		private CodersLab.Windows.Controls.TreeView treeViewAssignedUserEvents;
		private System.Windows.Forms.ImageList imageListAssignedUserEvents;
		private System.Windows.Forms.Button buttonUserEventUp;
		private System.Windows.Forms.Button buttonUserEventDown;
		private System.Windows.Forms.Panel panel22;
		private System.Windows.Forms.Button buttonAddUser;
		private System.Windows.Forms.Button buttonRemoveUser;
		private System.Windows.Forms.Button buttonPaste;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.CheckBox checkBoxEnterCardIdFromKeyboardEnabled;
		private System.Windows.Forms.CheckBox checkBoxRequirePersonalDocumentWhenAssigningSpareCard;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView listViewExitEventRules;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeaderKeyCode;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel18;
		private System.Windows.Forms.Button buttonNewExitRule;
		private System.Windows.Forms.Button buttonEditExitRule;
		private System.Windows.Forms.Button buttonDeleteExitRule;
		private System.Windows.Forms.TabPage tabPageArchiveMarks;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelArchiveMark;
		private System.Windows.Forms.Label labelSystemID;
		private System.Windows.Forms.ComboBox comboBoxKeyCode;
		private System.Windows.Forms.Label labelModuleID;
		private System.Windows.Forms.ComboBox comboBoxModuleID;
		private System.Windows.Forms.Label labelKeyCode;
		private System.Windows.Forms.ComboBox comboBoxSystemID;
		private System.Windows.Forms.Panel panel20;
		private System.Windows.Forms.CheckBox checkBoxInsertEventWhenIssuingCard;
		private System.Windows.Forms.Panel panel23;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelReturnCardSystemID;
		private System.Windows.Forms.ComboBox comboBoxReturnCardKeyCode;
		private System.Windows.Forms.Label labelReturnCardModuleID;
		private System.Windows.Forms.ComboBox comboBoxReturnCardModuleID;
		private System.Windows.Forms.ComboBox comboBoxReturnCardSystemID;
		private System.Windows.Forms.Label labelReturnCardKeyCode;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.CheckBox checkBoxInsertEventWhenReleasingCard;
		private System.Windows.Forms.CheckBox checkBoxEnableResidentsCardsRelease;
		private System.Windows.Forms.CheckBox checkBoxEnableExpirationTimeSetting;
		private System.Windows.Forms.CheckBox checkBoxEnableResidentsPresenceSetting;
		private System.Windows.Forms.Panel panel26;
		private System.Windows.Forms.ComboBox comboBoxAreaWhenCardReturned;
		private System.Windows.Forms.Panel panel27;
		private System.Windows.Forms.CheckBox checkBoxChangeAreaWhenCardReturned;
		private System.Windows.Forms.Panel panel25;
		private System.Windows.Forms.ComboBox comboBoxAreaWhenCardIssued;
		private System.Windows.Forms.Panel panel24;
		private System.Windows.Forms.CheckBox checkBoxChangeAreaWhenCardIssued;
		private System.Windows.Forms.CheckBox checkBoxEnablePINSettingForVisitors;
		private System.Windows.Forms.CheckBox checkBoxEnableExpiration;
	}
}
