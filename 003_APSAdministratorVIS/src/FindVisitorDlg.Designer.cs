namespace APSAdministrator.VIS
{
    partial class FindVisitorDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindVisitorDlg));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.listViewVisitors = new System.Windows.Forms.ListView();
            this.columnHeaderLastName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFirstName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTitle = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCompany = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEMail = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTelephone = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPersonalDocuments = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(203, 3);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(94, 37);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(3, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 37);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonOK_KeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(103, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 37);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(8, 439);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(708, 45);
            this.panel1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonOK);
            this.panel2.Controls.Add(this.buttonHelp);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(409, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(299, 45);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.listViewVisitors);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(8, 9);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 9);
            this.panel3.Size = new System.Drawing.Size(708, 430);
            this.panel3.TabIndex = 9;
            // 
            // listViewVisitors
            // 
            this.listViewVisitors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewVisitors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLastName,
            this.columnHeaderFirstName,
            this.columnHeaderTitle,
            this.columnHeaderCompany,
            this.columnHeaderEMail,
            this.columnHeaderTelephone,
            this.columnHeaderPersonalDocuments});
            this.listViewVisitors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewVisitors.FullRowSelect = true;
            this.listViewVisitors.HideSelection = false;
            this.listViewVisitors.Location = new System.Drawing.Point(0, 0);
            this.listViewVisitors.Name = "listViewVisitors";
            this.listViewVisitors.Size = new System.Drawing.Size(708, 421);
            this.listViewVisitors.TabIndex = 0;
            this.listViewVisitors.UseCompatibleStateImageBehavior = false;
            this.listViewVisitors.View = System.Windows.Forms.View.Details;
            this.listViewVisitors.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewVisitors_ColumnClick);
            this.listViewVisitors.SelectedIndexChanged += new System.EventHandler(this.listViewVisitors_SelectedIndexChanged);
            this.listViewVisitors.DoubleClick += new System.EventHandler(this.listViewVisitors_DoubleClick);
            // 
            // columnHeaderLastName
            // 
            this.columnHeaderLastName.Text = "Last name";
            this.columnHeaderLastName.Width = 96;
            // 
            // columnHeaderFirstName
            // 
            this.columnHeaderFirstName.Text = "First name";
            this.columnHeaderFirstName.Width = 102;
            // 
            // columnHeaderTitle
            // 
            this.columnHeaderTitle.Text = "Title";
            this.columnHeaderTitle.Width = 72;
            // 
            // columnHeaderCompany
            // 
            this.columnHeaderCompany.Text = "Company";
            this.columnHeaderCompany.Width = 93;
            // 
            // columnHeaderEMail
            // 
            this.columnHeaderEMail.Text = "E-mail";
            // 
            // columnHeaderTelephone
            // 
            this.columnHeaderTelephone.Text = "Telephone";
            this.columnHeaderTelephone.Width = 102;
            // 
            // columnHeaderPersonalDocuments
            // 
            this.columnHeaderPersonalDocuments.Text = "Personal documents";
            this.columnHeaderPersonalDocuments.Width = 138;
            // 
            // FindVisitorDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(724, 493);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindVisitorDlg";
            this.Padding = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Visitors";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindVisitorDlg_FormClosing);
            this.Load += new System.EventHandler(this.FindVisitorDlg_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView listViewVisitors;
        private System.Windows.Forms.ColumnHeader columnHeaderLastName;
        private System.Windows.Forms.ColumnHeader columnHeaderFirstName;
        private System.Windows.Forms.ColumnHeader columnHeaderTitle;
        private System.Windows.Forms.ColumnHeader columnHeaderCompany;
        private System.Windows.Forms.ColumnHeader columnHeaderEMail;
        private System.Windows.Forms.ColumnHeader columnHeaderTelephone;
        private System.Windows.Forms.ColumnHeader columnHeaderPersonalDocuments;
    }
}
