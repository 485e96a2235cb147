namespace APSAdministrator.VIS {
    partial class EditLocalSettingDlg {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLocalSettingDlg));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.tableLayoutPanelArchiveMark = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxKeyCode = new System.Windows.Forms.ComboBox();
            this.labelModuleID = new System.Windows.Forms.Label();
            this.comboBoxModuleID = new System.Windows.Forms.ComboBox();
            this.labelKeyCode = new System.Windows.Forms.Label();
            this.comboBoxSystemID = new System.Windows.Forms.ComboBox();
            this.labelSystemID = new System.Windows.Forms.Label();
            this.panel20 = new System.Windows.Forms.Panel();
            this.checkBoxInsertEvent = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxInsertEventOnRelease = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanelArchiveMarkOnRelease = new System.Windows.Forms.TableLayoutPanel();
            this.labelInsertEventOnReleaseSystemID = new System.Windows.Forms.Label();
            this.comboBoxInsertEventOnReleaseKeyCode = new System.Windows.Forms.ComboBox();
            this.labelInsertEventOnReleaseModuleID = new System.Windows.Forms.Label();
            this.labelInsertEventOnReleaseKeyCode = new System.Windows.Forms.Label();
            this.comboBoxInsertEventOnReleaseSystemID = new System.Windows.Forms.ComboBox();
            this.comboBoxInsertEventOnReleaseModuleID = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageAttendantWorkplace = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelAttendantWorkplace = new System.Windows.Forms.Label();
            this.comboBoxAttendantWorkplace = new System.Windows.Forms.ComboBox();
            this.tabPageArchiveMark = new System.Windows.Forms.TabPage();
            this.tabPageMonitorModules = new System.Windows.Forms.TabPage();
            this.listViewImageMonitorModules = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel7 = new System.Windows.Forms.Panel();
            this.numericUpDownImageMonitorTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelImageMonitorTimeout = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.buttonAddImageMonitorModule = new System.Windows.Forms.Button();
            this.buttonDeleteImageMonitorModule = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.checkBoxEnableImageMonitor = new System.Windows.Forms.CheckBox();
            this.tabPageCardTemplatePrinitng = new System.Windows.Forms.TabPage();
            this.groupBoxCardPrinting = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxContractMemberCardTemplate = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxVisitorCardTemplate = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxResidentCardTemplate = new System.Windows.Forms.ComboBox();
            this.comboBoxCardPrinter = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelOpenLocalConfigurationFolder = new System.Windows.Forms.LinkLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkBoxEnableAPBMonitor = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel15.SuspendLayout();
            this.tableLayoutPanelArchiveMark.SuspendLayout();
            this.panel20.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanelArchiveMarkOnRelease.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageAttendantWorkplace.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPageArchiveMark.SuspendLayout();
            this.tabPageMonitorModules.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageMonitorTimeout)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.tabPageCardTemplatePrinitng.SuspendLayout();
            this.groupBoxCardPrinting.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(223, 7);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(94, 37);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(23, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 37);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonOK_KeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(123, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 37);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 357);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 50);
            this.panel1.TabIndex = 5;
            // 
            // panel15
            // 
            this.panel15.AutoSize = true;
            this.panel15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel15.Controls.Add(this.tableLayoutPanelArchiveMark);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel15.Location = new System.Drawing.Point(3, 34);
            this.panel15.Name = "panel15";
            this.panel15.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.panel15.Size = new System.Drawing.Size(327, 113);
            this.panel15.TabIndex = 1;
            // 
            // tableLayoutPanelArchiveMark
            // 
            this.tableLayoutPanelArchiveMark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.tableLayoutPanelArchiveMark.ColumnCount = 2;
            this.tableLayoutPanelArchiveMark.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelArchiveMark.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxKeyCode, 1, 2);
            this.tableLayoutPanelArchiveMark.Controls.Add(this.labelModuleID, 0, 1);
            this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxModuleID, 1, 1);
            this.tableLayoutPanelArchiveMark.Controls.Add(this.labelKeyCode, 0, 2);
            this.tableLayoutPanelArchiveMark.Controls.Add(this.comboBoxSystemID, 1, 0);
            this.tableLayoutPanelArchiveMark.Controls.Add(this.labelSystemID, 0, 0);
            this.tableLayoutPanelArchiveMark.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelArchiveMark.Enabled = false;
            this.tableLayoutPanelArchiveMark.Location = new System.Drawing.Point(8, 0);
            this.tableLayoutPanelArchiveMark.Name = "tableLayoutPanelArchiveMark";
            this.tableLayoutPanelArchiveMark.RowCount = 3;
            this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMark.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMark.Size = new System.Drawing.Size(311, 113);
            this.tableLayoutPanelArchiveMark.TabIndex = 0;
            // 
            // comboBoxKeyCode
            // 
            this.comboBoxKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxKeyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKeyCode.FormattingEnabled = true;
            this.comboBoxKeyCode.Location = new System.Drawing.Point(89, 79);
            this.comboBoxKeyCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxKeyCode.Name = "comboBoxKeyCode";
            this.comboBoxKeyCode.Size = new System.Drawing.Size(219, 25);
            this.comboBoxKeyCode.TabIndex = 5;
            // 
            // labelModuleID
            // 
            this.labelModuleID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelModuleID.Location = new System.Drawing.Point(3, 37);
            this.labelModuleID.Name = "labelModuleID";
            this.labelModuleID.Size = new System.Drawing.Size(80, 37);
            this.labelModuleID.TabIndex = 2;
            this.labelModuleID.Text = "Reader ID:";
            this.labelModuleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxModuleID
            // 
            this.comboBoxModuleID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxModuleID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModuleID.Enabled = false;
            this.comboBoxModuleID.FormattingEnabled = true;
            this.comboBoxModuleID.Location = new System.Drawing.Point(89, 42);
            this.comboBoxModuleID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxModuleID.Name = "comboBoxModuleID";
            this.comboBoxModuleID.Size = new System.Drawing.Size(219, 25);
            this.comboBoxModuleID.TabIndex = 3;
            // 
            // labelKeyCode
            // 
            this.labelKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelKeyCode.Location = new System.Drawing.Point(3, 74);
            this.labelKeyCode.Name = "labelKeyCode";
            this.labelKeyCode.Size = new System.Drawing.Size(80, 39);
            this.labelKeyCode.TabIndex = 4;
            this.labelKeyCode.Text = "Key code:";
            this.labelKeyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxSystemID
            // 
            this.comboBoxSystemID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSystemID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSystemID.FormattingEnabled = true;
            this.comboBoxSystemID.Location = new System.Drawing.Point(89, 5);
            this.comboBoxSystemID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxSystemID.Name = "comboBoxSystemID";
            this.comboBoxSystemID.Size = new System.Drawing.Size(219, 25);
            this.comboBoxSystemID.TabIndex = 1;
            // 
            // labelSystemID
            // 
            this.labelSystemID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSystemID.Location = new System.Drawing.Point(3, 0);
            this.labelSystemID.Name = "labelSystemID";
            this.labelSystemID.Size = new System.Drawing.Size(80, 37);
            this.labelSystemID.TabIndex = 0;
            this.labelSystemID.Text = "System ID:";
            this.labelSystemID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel20
            // 
            this.panel20.AutoSize = true;
            this.panel20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel20.Controls.Add(this.checkBoxInsertEvent);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel20.Location = new System.Drawing.Point(3, 3);
            this.panel20.Name = "panel20";
            this.panel20.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.panel20.Size = new System.Drawing.Size(327, 31);
            this.panel20.TabIndex = 0;
            // 
            // checkBoxInsertEvent
            // 
            this.checkBoxInsertEvent.AutoSize = true;
            this.checkBoxInsertEvent.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBoxInsertEvent.Location = new System.Drawing.Point(8, 0);
            this.checkBoxInsertEvent.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.checkBoxInsertEvent.Name = "checkBoxInsertEvent";
            this.checkBoxInsertEvent.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.checkBoxInsertEvent.Size = new System.Drawing.Size(319, 31);
            this.checkBoxInsertEvent.TabIndex = 0;
            this.checkBoxInsertEvent.Text = "Vkládat archivní značku při výdeji karty";
            this.checkBoxInsertEvent.UseVisualStyleBackColor = true;
            this.checkBoxInsertEvent.CheckedChanged += new System.EventHandler(this.checkBoxInsertEvent_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel2.Controls.Add(this.checkBoxInsertEventOnRelease);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 147);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.panel2.Size = new System.Drawing.Size(327, 31);
            this.panel2.TabIndex = 2;
            // 
            // checkBoxInsertEventOnRelease
            // 
            this.checkBoxInsertEventOnRelease.AutoSize = true;
            this.checkBoxInsertEventOnRelease.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBoxInsertEventOnRelease.Location = new System.Drawing.Point(8, 0);
            this.checkBoxInsertEventOnRelease.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.checkBoxInsertEventOnRelease.Name = "checkBoxInsertEventOnRelease";
            this.checkBoxInsertEventOnRelease.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.checkBoxInsertEventOnRelease.Size = new System.Drawing.Size(319, 31);
            this.checkBoxInsertEventOnRelease.TabIndex = 0;
            this.checkBoxInsertEventOnRelease.Text = "Vkládat archivní značku při vrácení karty";
            this.checkBoxInsertEventOnRelease.UseVisualStyleBackColor = true;
            this.checkBoxInsertEventOnRelease.CheckedChanged += new System.EventHandler(this.checkBoxInsertEventOnRelease_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel3.Controls.Add(this.tableLayoutPanelArchiveMarkOnRelease);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 178);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.panel3.Size = new System.Drawing.Size(327, 113);
            this.panel3.TabIndex = 3;
            // 
            // tableLayoutPanelArchiveMarkOnRelease
            // 
            this.tableLayoutPanelArchiveMarkOnRelease.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.tableLayoutPanelArchiveMarkOnRelease.ColumnCount = 2;
            this.tableLayoutPanelArchiveMarkOnRelease.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelArchiveMarkOnRelease.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.labelInsertEventOnReleaseSystemID, 0, 0);
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.comboBoxInsertEventOnReleaseKeyCode, 1, 2);
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.labelInsertEventOnReleaseModuleID, 0, 1);
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.labelInsertEventOnReleaseKeyCode, 0, 2);
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.comboBoxInsertEventOnReleaseSystemID, 1, 0);
            this.tableLayoutPanelArchiveMarkOnRelease.Controls.Add(this.comboBoxInsertEventOnReleaseModuleID, 1, 1);
            this.tableLayoutPanelArchiveMarkOnRelease.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelArchiveMarkOnRelease.Enabled = false;
            this.tableLayoutPanelArchiveMarkOnRelease.Location = new System.Drawing.Point(8, 0);
            this.tableLayoutPanelArchiveMarkOnRelease.Name = "tableLayoutPanelArchiveMarkOnRelease";
            this.tableLayoutPanelArchiveMarkOnRelease.RowCount = 3;
            this.tableLayoutPanelArchiveMarkOnRelease.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMarkOnRelease.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMarkOnRelease.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelArchiveMarkOnRelease.Size = new System.Drawing.Size(311, 113);
            this.tableLayoutPanelArchiveMarkOnRelease.TabIndex = 0;
            // 
            // labelInsertEventOnReleaseSystemID
            // 
            this.labelInsertEventOnReleaseSystemID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInsertEventOnReleaseSystemID.Location = new System.Drawing.Point(3, 0);
            this.labelInsertEventOnReleaseSystemID.Name = "labelInsertEventOnReleaseSystemID";
            this.labelInsertEventOnReleaseSystemID.Size = new System.Drawing.Size(80, 37);
            this.labelInsertEventOnReleaseSystemID.TabIndex = 0;
            this.labelInsertEventOnReleaseSystemID.Text = "System ID:";
            this.labelInsertEventOnReleaseSystemID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxInsertEventOnReleaseKeyCode
            // 
            this.comboBoxInsertEventOnReleaseKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInsertEventOnReleaseKeyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertEventOnReleaseKeyCode.FormattingEnabled = true;
            this.comboBoxInsertEventOnReleaseKeyCode.Location = new System.Drawing.Point(89, 79);
            this.comboBoxInsertEventOnReleaseKeyCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxInsertEventOnReleaseKeyCode.Name = "comboBoxInsertEventOnReleaseKeyCode";
            this.comboBoxInsertEventOnReleaseKeyCode.Size = new System.Drawing.Size(219, 25);
            this.comboBoxInsertEventOnReleaseKeyCode.TabIndex = 5;
            // 
            // labelInsertEventOnReleaseModuleID
            // 
            this.labelInsertEventOnReleaseModuleID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInsertEventOnReleaseModuleID.Location = new System.Drawing.Point(3, 37);
            this.labelInsertEventOnReleaseModuleID.Name = "labelInsertEventOnReleaseModuleID";
            this.labelInsertEventOnReleaseModuleID.Size = new System.Drawing.Size(80, 37);
            this.labelInsertEventOnReleaseModuleID.TabIndex = 2;
            this.labelInsertEventOnReleaseModuleID.Text = "Reader ID:";
            this.labelInsertEventOnReleaseModuleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelInsertEventOnReleaseKeyCode
            // 
            this.labelInsertEventOnReleaseKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInsertEventOnReleaseKeyCode.Location = new System.Drawing.Point(3, 74);
            this.labelInsertEventOnReleaseKeyCode.Name = "labelInsertEventOnReleaseKeyCode";
            this.labelInsertEventOnReleaseKeyCode.Size = new System.Drawing.Size(80, 39);
            this.labelInsertEventOnReleaseKeyCode.TabIndex = 4;
            this.labelInsertEventOnReleaseKeyCode.Text = "Key code:";
            this.labelInsertEventOnReleaseKeyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxInsertEventOnReleaseSystemID
            // 
            this.comboBoxInsertEventOnReleaseSystemID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInsertEventOnReleaseSystemID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertEventOnReleaseSystemID.FormattingEnabled = true;
            this.comboBoxInsertEventOnReleaseSystemID.Location = new System.Drawing.Point(89, 5);
            this.comboBoxInsertEventOnReleaseSystemID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxInsertEventOnReleaseSystemID.Name = "comboBoxInsertEventOnReleaseSystemID";
            this.comboBoxInsertEventOnReleaseSystemID.Size = new System.Drawing.Size(219, 25);
            this.comboBoxInsertEventOnReleaseSystemID.TabIndex = 1;
            // 
            // comboBoxInsertEventOnReleaseModuleID
            // 
            this.comboBoxInsertEventOnReleaseModuleID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInsertEventOnReleaseModuleID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertEventOnReleaseModuleID.Enabled = false;
            this.comboBoxInsertEventOnReleaseModuleID.FormattingEnabled = true;
            this.comboBoxInsertEventOnReleaseModuleID.Location = new System.Drawing.Point(89, 42);
            this.comboBoxInsertEventOnReleaseModuleID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.comboBoxInsertEventOnReleaseModuleID.Name = "comboBoxInsertEventOnReleaseModuleID";
            this.comboBoxInsertEventOnReleaseModuleID.Size = new System.Drawing.Size(219, 25);
            this.comboBoxInsertEventOnReleaseModuleID.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageAttendantWorkplace);
            this.tabControl1.Controls.Add(this.tabPageArchiveMark);
            this.tabControl1.Controls.Add(this.tabPageMonitorModules);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPageCardTemplatePrinitng);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(341, 318);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPageAttendantWorkplace
            // 
            this.tabPageAttendantWorkplace.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.tabPageAttendantWorkplace.Controls.Add(this.tableLayoutPanel1);
            this.tabPageAttendantWorkplace.Location = new System.Drawing.Point(4, 26);
            this.tabPageAttendantWorkplace.Name = "tabPageAttendantWorkplace";
            this.tabPageAttendantWorkplace.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttendantWorkplace.Size = new System.Drawing.Size(333, 288);
            this.tabPageAttendantWorkplace.TabIndex = 1;
            this.tabPageAttendantWorkplace.Text = "Attendant workplace";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.88591F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.1141F));
            this.tableLayoutPanel1.Controls.Add(this.labelAttendantWorkplace, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxAttendantWorkplace, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(327, 30);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelAttendantWorkplace
            // 
            this.labelAttendantWorkplace.AutoSize = true;
            this.labelAttendantWorkplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAttendantWorkplace.Location = new System.Drawing.Point(3, 0);
            this.labelAttendantWorkplace.Name = "labelAttendantWorkplace";
            this.labelAttendantWorkplace.Size = new System.Drawing.Size(101, 30);
            this.labelAttendantWorkplace.TabIndex = 0;
            this.labelAttendantWorkplace.Text = "Identity";
            this.labelAttendantWorkplace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAttendantWorkplace
            // 
            this.comboBoxAttendantWorkplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAttendantWorkplace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAttendantWorkplace.FormattingEnabled = true;
            this.comboBoxAttendantWorkplace.Location = new System.Drawing.Point(110, 3);
            this.comboBoxAttendantWorkplace.Name = "comboBoxAttendantWorkplace";
            this.comboBoxAttendantWorkplace.Size = new System.Drawing.Size(214, 25);
            this.comboBoxAttendantWorkplace.TabIndex = 1;
            // 
            // tabPageArchiveMark
            // 
            this.tabPageArchiveMark.Controls.Add(this.panel3);
            this.tabPageArchiveMark.Controls.Add(this.panel2);
            this.tabPageArchiveMark.Controls.Add(this.panel15);
            this.tabPageArchiveMark.Controls.Add(this.panel20);
            this.tabPageArchiveMark.Location = new System.Drawing.Point(4, 26);
            this.tabPageArchiveMark.Name = "tabPageArchiveMark";
            this.tabPageArchiveMark.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageArchiveMark.Size = new System.Drawing.Size(333, 288);
            this.tabPageArchiveMark.TabIndex = 0;
            this.tabPageArchiveMark.Text = "Archive marks";
            this.tabPageArchiveMark.UseVisualStyleBackColor = true;
            // 
            // tabPageMonitorModules
            // 
            this.tabPageMonitorModules.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.tabPageMonitorModules.Controls.Add(this.listViewImageMonitorModules);
            this.tabPageMonitorModules.Controls.Add(this.panel7);
            this.tabPageMonitorModules.Controls.Add(this.panel6);
            this.tabPageMonitorModules.Controls.Add(this.panelTop);
            this.tabPageMonitorModules.Location = new System.Drawing.Point(4, 26);
            this.tabPageMonitorModules.Name = "tabPageMonitorModules";
            this.tabPageMonitorModules.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMonitorModules.Size = new System.Drawing.Size(333, 288);
            this.tabPageMonitorModules.TabIndex = 2;
            this.tabPageMonitorModules.Text = "Image monitor";
            // 
            // listViewImageMonitorModules
            // 
            this.listViewImageMonitorModules.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewImageMonitorModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3});
            this.listViewImageMonitorModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewImageMonitorModules.FullRowSelect = true;
            this.listViewImageMonitorModules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewImageMonitorModules.HideSelection = false;
            this.listViewImageMonitorModules.Location = new System.Drawing.Point(3, 70);
            this.listViewImageMonitorModules.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewImageMonitorModules.Name = "listViewImageMonitorModules";
            this.listViewImageMonitorModules.Size = new System.Drawing.Size(285, 215);
            this.listViewImageMonitorModules.TabIndex = 2;
            this.listViewImageMonitorModules.UseCompatibleStateImageBehavior = false;
            this.listViewImageMonitorModules.View = System.Windows.Forms.View.Details;
            this.listViewImageMonitorModules.SelectedIndexChanged += new System.EventHandler(this.listViewImageMonitorModules_SelectedIndexChanged);
            this.listViewImageMonitorModules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewImageMonitorModules_KeyDown);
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
            // panel7
            // 
            this.panel7.AutoSize = true;
            this.panel7.Controls.Add(this.numericUpDownImageMonitorTimeout);
            this.panel7.Controls.Add(this.labelImageMonitorTimeout);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(3, 33);
            this.panel7.Name = "panel7";
            this.panel7.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.panel7.Size = new System.Drawing.Size(285, 37);
            this.panel7.TabIndex = 4;
            // 
            // numericUpDownImageMonitorTimeout
            // 
            this.numericUpDownImageMonitorTimeout.Location = new System.Drawing.Point(159, 5);
            this.numericUpDownImageMonitorTimeout.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDownImageMonitorTimeout.Name = "numericUpDownImageMonitorTimeout";
            this.numericUpDownImageMonitorTimeout.Size = new System.Drawing.Size(120, 25);
            this.numericUpDownImageMonitorTimeout.TabIndex = 1;
            // 
            // labelImageMonitorTimeout
            // 
            this.labelImageMonitorTimeout.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelImageMonitorTimeout.Location = new System.Drawing.Point(0, 0);
            this.labelImageMonitorTimeout.Name = "labelImageMonitorTimeout";
            this.labelImageMonitorTimeout.Size = new System.Drawing.Size(131, 33);
            this.labelImageMonitorTimeout.TabIndex = 0;
            this.labelImageMonitorTimeout.Text = "Doba zobrazení [s]";
            this.labelImageMonitorTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel18);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(288, 33);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel6.Size = new System.Drawing.Size(42, 252);
            this.panel6.TabIndex = 3;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.buttonAddImageMonitorModule);
            this.panel18.Controls.Add(this.buttonDeleteImageMonitorModule);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel18.Location = new System.Drawing.Point(0, 138);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(42, 112);
            this.panel18.TabIndex = 3;
            // 
            // buttonAddImageMonitorModule
            // 
            this.buttonAddImageMonitorModule.Image = global::APSAdministrator.VIS.Properties.Resources.plus_16_16;
            this.buttonAddImageMonitorModule.Location = new System.Drawing.Point(5, 46);
            this.buttonAddImageMonitorModule.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonAddImageMonitorModule.Name = "buttonAddImageMonitorModule";
            this.buttonAddImageMonitorModule.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonAddImageMonitorModule.Size = new System.Drawing.Size(32, 30);
            this.buttonAddImageMonitorModule.TabIndex = 0;
            this.buttonAddImageMonitorModule.UseVisualStyleBackColor = true;
            this.buttonAddImageMonitorModule.Click += new System.EventHandler(this.buttonAddImageMonitorModule_Click);
            // 
            // buttonDeleteImageMonitorModule
            // 
            this.buttonDeleteImageMonitorModule.Enabled = false;
            this.buttonDeleteImageMonitorModule.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteImageMonitorModule.Image")));
            this.buttonDeleteImageMonitorModule.Location = new System.Drawing.Point(5, 80);
            this.buttonDeleteImageMonitorModule.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonDeleteImageMonitorModule.Name = "buttonDeleteImageMonitorModule";
            this.buttonDeleteImageMonitorModule.Size = new System.Drawing.Size(32, 30);
            this.buttonDeleteImageMonitorModule.TabIndex = 2;
            this.buttonDeleteImageMonitorModule.UseVisualStyleBackColor = true;
            this.buttonDeleteImageMonitorModule.Click += new System.EventHandler(this.buttonDeleteImageMonitorModule_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.checkBoxEnableImageMonitor);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(3, 3);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(327, 30);
            this.panelTop.TabIndex = 5;
            // 
            // checkBoxEnableImageMonitor
            // 
            this.checkBoxEnableImageMonitor.AutoSize = true;
            this.checkBoxEnableImageMonitor.Location = new System.Drawing.Point(3, 6);
            this.checkBoxEnableImageMonitor.Name = "checkBoxEnableImageMonitor";
            this.checkBoxEnableImageMonitor.Size = new System.Drawing.Size(214, 21);
            this.checkBoxEnableImageMonitor.TabIndex = 0;
            this.checkBoxEnableImageMonitor.Text = "Povolit funkci Monitor průchodů";
            this.checkBoxEnableImageMonitor.UseVisualStyleBackColor = true;
            this.checkBoxEnableImageMonitor.CheckedChanged += new System.EventHandler(this.checkBoxEnableImageMonitor_CheckedChanged);
            // 
            // tabPageCardTemplatePrinitng
            // 
            this.tabPageCardTemplatePrinitng.Controls.Add(this.groupBoxCardPrinting);
            this.tabPageCardTemplatePrinitng.Location = new System.Drawing.Point(4, 26);
            this.tabPageCardTemplatePrinitng.Name = "tabPageCardTemplatePrinitng";
            this.tabPageCardTemplatePrinitng.Size = new System.Drawing.Size(333, 288);
            this.tabPageCardTemplatePrinitng.TabIndex = 3;
            this.tabPageCardTemplatePrinitng.Text = "Card printing";
            this.tabPageCardTemplatePrinitng.UseVisualStyleBackColor = true;
            // 
            // groupBoxCardPrinting
            // 
            this.groupBoxCardPrinting.Controls.Add(this.label3);
            this.groupBoxCardPrinting.Controls.Add(this.comboBoxContractMemberCardTemplate);
            this.groupBoxCardPrinting.Controls.Add(this.label10);
            this.groupBoxCardPrinting.Controls.Add(this.comboBoxVisitorCardTemplate);
            this.groupBoxCardPrinting.Controls.Add(this.label9);
            this.groupBoxCardPrinting.Controls.Add(this.comboBoxResidentCardTemplate);
            this.groupBoxCardPrinting.Controls.Add(this.comboBoxCardPrinter);
            this.groupBoxCardPrinting.Controls.Add(this.label2);
            this.groupBoxCardPrinting.Location = new System.Drawing.Point(3, 4);
            this.groupBoxCardPrinting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBoxCardPrinting.Name = "groupBoxCardPrinting";
            this.groupBoxCardPrinting.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBoxCardPrinting.Size = new System.Drawing.Size(327, 234);
            this.groupBoxCardPrinting.TabIndex = 5;
            this.groupBoxCardPrinting.TabStop = false;
            this.groupBoxCardPrinting.Text = "Potisk karet";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 11;
            this.label3.Text = "Tiskárna";
            // 
            // comboBoxContractMemberCardTemplate
            // 
            this.comboBoxContractMemberCardTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxContractMemberCardTemplate.FormattingEnabled = true;
            this.comboBoxContractMemberCardTemplate.Location = new System.Drawing.Point(9, 197);
            this.comboBoxContractMemberCardTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxContractMemberCardTemplate.Name = "comboBoxContractMemberCardTemplate";
            this.comboBoxContractMemberCardTemplate.Size = new System.Drawing.Size(312, 25);
            this.comboBoxContractMemberCardTemplate.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(171, 17);
            this.label10.TabIndex = 9;
            this.label10.Text = "Šablona pro členy kontraktů";
            // 
            // comboBoxVisitorCardTemplate
            // 
            this.comboBoxVisitorCardTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVisitorCardTemplate.FormattingEnabled = true;
            this.comboBoxVisitorCardTemplate.Location = new System.Drawing.Point(9, 145);
            this.comboBoxVisitorCardTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxVisitorCardTemplate.Name = "comboBoxVisitorCardTemplate";
            this.comboBoxVisitorCardTemplate.Size = new System.Drawing.Size(312, 25);
            this.comboBoxVisitorCardTemplate.TabIndex = 8;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 124);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(149, 17);
            this.label9.TabIndex = 7;
            this.label9.Text = "Šablona pro návštěvníky";
            // 
            // comboBoxResidentCardTemplate
            // 
            this.comboBoxResidentCardTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResidentCardTemplate.FormattingEnabled = true;
            this.comboBoxResidentCardTemplate.Location = new System.Drawing.Point(9, 95);
            this.comboBoxResidentCardTemplate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxResidentCardTemplate.Name = "comboBoxResidentCardTemplate";
            this.comboBoxResidentCardTemplate.Size = new System.Drawing.Size(312, 25);
            this.comboBoxResidentCardTemplate.TabIndex = 6;
            // 
            // comboBoxCardPrinter
            // 
            this.comboBoxCardPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCardPrinter.FormattingEnabled = true;
            this.comboBoxCardPrinter.Location = new System.Drawing.Point(9, 45);
            this.comboBoxCardPrinter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxCardPrinter.Name = "comboBoxCardPrinter";
            this.comboBoxCardPrinter.Size = new System.Drawing.Size(312, 25);
            this.comboBoxCardPrinter.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Šablona pro rezidenty";
            // 
            // linkLabelOpenLocalConfigurationFolder
            // 
            this.linkLabelOpenLocalConfigurationFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.linkLabelOpenLocalConfigurationFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelOpenLocalConfigurationFolder.Enabled = false;
            this.linkLabelOpenLocalConfigurationFolder.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLabelOpenLocalConfigurationFolder.Location = new System.Drawing.Point(0, 0);
            this.linkLabelOpenLocalConfigurationFolder.Name = "linkLabelOpenLocalConfigurationFolder";
            this.linkLabelOpenLocalConfigurationFolder.Padding = new System.Windows.Forms.Padding(0, 0, 2, 4);
            this.linkLabelOpenLocalConfigurationFolder.Size = new System.Drawing.Size(341, 30);
            this.linkLabelOpenLocalConfigurationFolder.TabIndex = 7;
            this.linkLabelOpenLocalConfigurationFolder.TabStop = true;
            this.linkLabelOpenLocalConfigurationFolder.Text = "Open local configuration folder...";
            this.linkLabelOpenLocalConfigurationFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelOpenLocalConfigurationFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpenLocalConfigurationFolder_LinkClicked_1);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.linkLabelOpenLocalConfigurationFolder);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(8, 327);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(341, 30);
            this.panel4.TabIndex = 8;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tabControl1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(8, 9);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(341, 318);
            this.panel5.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.tabPage1.Controls.Add(this.checkBoxEnableAPBMonitor);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(333, 288);
            this.tabPage1.TabIndex = 4;
            this.tabPage1.Text = "APB monitor";
            // 
            // checkBoxEnableAPBMonitor
            // 
            this.checkBoxEnableAPBMonitor.AutoSize = true;
            this.checkBoxEnableAPBMonitor.Location = new System.Drawing.Point(6, 9);
            this.checkBoxEnableAPBMonitor.Name = "checkBoxEnableAPBMonitor";
            this.checkBoxEnableAPBMonitor.Size = new System.Drawing.Size(240, 21);
            this.checkBoxEnableAPBMonitor.TabIndex = 1;
            this.checkBoxEnableAPBMonitor.Text = "Povolit funkci Monitor antipassbacku";
            this.checkBoxEnableAPBMonitor.UseVisualStyleBackColor = true;
            // 
            // EditLocalSettingDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(357, 416);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditLocalSettingDlg";
            this.Padding = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Local setting";
            this.Shown += new System.EventHandler(this.EditLocalSettingDlg_Shown);
            this.panel1.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.tableLayoutPanelArchiveMark.ResumeLayout(false);
            this.panel20.ResumeLayout(false);
            this.panel20.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanelArchiveMarkOnRelease.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageAttendantWorkplace.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPageArchiveMark.ResumeLayout(false);
            this.tabPageArchiveMark.PerformLayout();
            this.tabPageMonitorModules.ResumeLayout(false);
            this.tabPageMonitorModules.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageMonitorTimeout)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.tabPageCardTemplatePrinitng.ResumeLayout(false);
            this.groupBoxCardPrinting.ResumeLayout(false);
            this.groupBoxCardPrinting.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelArchiveMark;
        private System.Windows.Forms.Label labelSystemID;
        private System.Windows.Forms.ComboBox comboBoxKeyCode;
        private System.Windows.Forms.Label labelModuleID;
        private System.Windows.Forms.ComboBox comboBoxModuleID;
        private System.Windows.Forms.Label labelKeyCode;
        private System.Windows.Forms.ComboBox comboBoxSystemID;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.CheckBox checkBoxInsertEvent;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBoxInsertEventOnRelease;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelArchiveMarkOnRelease;
        private System.Windows.Forms.Label labelInsertEventOnReleaseSystemID;
        private System.Windows.Forms.ComboBox comboBoxInsertEventOnReleaseKeyCode;
        private System.Windows.Forms.Label labelInsertEventOnReleaseModuleID;
        private System.Windows.Forms.ComboBox comboBoxInsertEventOnReleaseModuleID;
        private System.Windows.Forms.Label labelInsertEventOnReleaseKeyCode;
        private System.Windows.Forms.ComboBox comboBoxInsertEventOnReleaseSystemID;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageAttendantWorkplace;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelAttendantWorkplace;
        private System.Windows.Forms.ComboBox comboBoxAttendantWorkplace;
        private System.Windows.Forms.TabPage tabPageArchiveMark;
        private System.Windows.Forms.LinkLabel linkLabelOpenLocalConfigurationFolder;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TabPage tabPageMonitorModules;
        private System.Windows.Forms.ListView listViewImageMonitorModules;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Button buttonAddImageMonitorModule;
        private System.Windows.Forms.Button buttonDeleteImageMonitorModule;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label labelImageMonitorTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDownImageMonitorTimeout;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.CheckBox checkBoxEnableImageMonitor;
        private System.Windows.Forms.TabPage tabPageCardTemplatePrinitng;
        private System.Windows.Forms.GroupBox groupBoxCardPrinting;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxContractMemberCardTemplate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBoxVisitorCardTemplate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxResidentCardTemplate;
        private System.Windows.Forms.ComboBox comboBoxCardPrinter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.CheckBox checkBoxEnableAPBMonitor;
    }
}
