/*
 * Sets sizes, positions, texts, images and event handlers for the form's panels, fields and
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, TF.Winform.Translations.ITranslatable
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.labelPersonalDocuments.ForeColor = System.Drawing.Color.White;
            this.labelPersonalDocuments.Location = new System.Drawing.Point(0, 193);
            this.labelPersonalDocuments.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelPersonalDocuments.Name = "labelPersonalDocuments";
            this.labelPersonalDocuments.Size = new System.Drawing.Size(484, 23);
            this.labelPersonalDocuments.TabIndex = 17;
            this.labelPersonalDocuments.Text = "Doklady";
            this.labelPersonalDocuments.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel19
            // 
            this.panel19.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel19.Location = new System.Drawing.Point(0, 185);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(484, 8);
            this.panel19.TabIndex = 19;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxVisitorFoto, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel28, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxTitle, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel16, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel15, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel14, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel13, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel12, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel11, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel9, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(484, 162);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // pictureBoxVisitorFoto
            // 
            this.pictureBoxVisitorFoto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBoxVisitorFoto.BackColor = System.Drawing.Color.White;
            this.pictureBoxVisitorFoto.ContextMenuStrip = this.contextMenuStripPortrait;
            this.pictureBoxVisitorFoto.Location = new System.Drawing.Point(4, 26);
            this.pictureBoxVisitorFoto.Margin = new System.Windows.Forms.Padding(4, 2, 2, 2);
            this.pictureBoxVisitorFoto.Name = "pictureBoxVisitorFoto";
            this.tableLayoutPanel1.SetRowSpan(this.pictureBoxVisitorFoto, 5);
            this.pictureBoxVisitorFoto.Size = new System.Drawing.Size(115, 134);
            this.pictureBoxVisitorFoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxVisitorFoto.TabIndex = 14;
            this.pictureBoxVisitorFoto.TabStop = false;
            // 
            // contextMenuStripPortrait
            // 
            this.contextMenuStripPortrait.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nastavitFotografiiToolStripMenuItem});
            this.contextMenuStripPortrait.Name = "contextMenuStripPortrait";
            this.contextMenuStripPortrait.Size = new System.Drawing.Size(170, 26);
            this.contextMenuStripPortrait.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPortrait_Opening);
            // 
            // nastavitFotografiiToolStripMenuItem
            // 
            this.nastavitFotografiiToolStripMenuItem.Name = "nastavitFotografiiToolStripMenuItem";
            this.nastavitFotografiiToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.nastavitFotografiiToolStripMenuItem.Text = "Nastavit fotografii";
            this.nastavitFotografiiToolStripMenuItem.Click += new System.EventHandler(this.nastavitFotografiiToolStripMenuItem_Click);
            // 
            // panel28
            // 
            this.panel28.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel28.Controls.Add(this.labelVisitorFoto);
            this.panel28.Location = new System.Drawing.Point(0, 0);
            this.panel28.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel28.Name = "panel28";
            this.panel28.Padding = new System.Windows.Forms.Padding(2);
            this.panel28.Size = new System.Drawing.Size(120, 24);
            this.panel28.TabIndex = 12;
            // 
            // labelVisitorFoto
            // 
            this.labelVisitorFoto.BackColor = System.Drawing.Color.Transparent;
            this.labelVisitorFoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelVisitorFoto.Location = new System.Drawing.Point(2, 2);
            this.labelVisitorFoto.Name = "labelVisitorFoto";
            this.labelVisitorFoto.Size = new System.Drawing.Size(116, 20);
            this.labelVisitorFoto.TabIndex = 0;
            this.labelVisitorFoto.Text = "Fotografie";
            this.labelVisitorFoto.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBoxTitle
            // 
            this.comboBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxTitle.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.comboBoxTitle.FormattingEnabled = true;
            this.comboBoxTitle.Location = new System.Drawing.Point(123, 78);
            this.comboBoxTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.comboBoxTitle.Name = "comboBoxTitle";
            this.comboBoxTitle.Size = new System.Drawing.Size(189, 29);
            this.comboBoxTitle.TabIndex = 2;
            this.comboBoxTitle.DropDown += new System.EventHandler(this.comboBox1_Enter);
            this.comboBoxTitle.SelectedIndexChanged += new System.EventHandler(this.comboBoxTitle_SelectedIndexChanged);
            this.comboBoxTitle.Enter += new System.EventHandler(this.comboBox1_Enter);
            // 
            // panel16
            // 
            this.panel16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel16.Controls.Add(this.textBoxPhone);
            this.panel16.Controls.Add(this.panel18);
            this.panel16.Location = new System.Drawing.Point(314, 132);
            this.panel16.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel16.Name = "panel16";
            this.panel16.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel16.Size = new System.Drawing.Size(170, 29);
            this.panel16.TabIndex = 11;
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPhone.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxPhone.Location = new System.Drawing.Point(2, 1);
            this.textBoxPhone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(130, 28);
            this.textBoxPhone.TabIndex = 5;
            this.textBoxPhone.TextChanged += new System.EventHandler(this.textBoxPhone_TextChanged);
            this.textBoxPhone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPhone_KeyDown);
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.buttonFindTelephone);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel18.Location = new System.Drawing.Point(132, 1);
            this.panel18.Name = "panel18";
            this.panel18.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel18.Size = new System.Drawing.Size(36, 28);
            this.panel18.TabIndex = 2;
            // 
            // buttonFindTelephone
            // 
            this.buttonFindTelephone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFindTelephone.Image = ((System.Drawing.Image)(resources.GetObject("buttonFindTelephone.Image")));
            this.buttonFindTelephone.Location = new System.Drawing.Point(2, 0);
            this.buttonFindTelephone.Name = "buttonFindTelephone";
            this.buttonFindTelephone.Size = new System.Drawing.Size(34, 28);
            this.buttonFindTelephone.TabIndex = 9;
            this.buttonFindTelephone.UseVisualStyleBackColor = true;
            this.buttonFindTelephone.Click += new System.EventHandler(this.buttonFindTelephone_Click);
            // 
            // panel15
            // 
            this.panel15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel15.Controls.Add(this.textBoxEMail);
            this.panel15.Controls.Add(this.panel2);
            this.panel15.Location = new System.Drawing.Point(121, 132);
            this.panel15.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel15.Name = "panel15";
            this.panel15.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel15.Size = new System.Drawing.Size(192, 29);
            this.panel15.TabIndex = 10;
            // 
            // textBoxEMail
            // 
            this.textBoxEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxEMail.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxEMail.Location = new System.Drawing.Point(2, 1);
            this.textBoxEMail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxEMail.Name = "textBoxEMail";
            this.textBoxEMail.Size = new System.Drawing.Size(154, 28);
            this.textBoxEMail.TabIndex = 4;
            this.textBoxEMail.TextChanged += new System.EventHandler(this.textBoxEMail_TextChanged);
            this.textBoxEMail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEMail_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonFindEMail);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(156, 1);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel2.Size = new System.Drawing.Size(36, 28);
            this.panel2.TabIndex = 2;
            // 
            // buttonFindEMail
            // 
            this.buttonFindEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFindEMail.Image = ((System.Drawing.Image)(resources.GetObject("buttonFindEMail.Image")));
            this.buttonFindEMail.Location = new System.Drawing.Point(2, 0);
            this.buttonFindEMail.Name = "buttonFindEMail";
            this.buttonFindEMail.Size = new System.Drawing.Size(34, 28);
            this.buttonFindEMail.TabIndex = 8;
            this.buttonFindEMail.UseVisualStyleBackColor = true;
            this.buttonFindEMail.Click += new System.EventHandler(this.buttonFindEMail_Click);
            // 
            // panel14
            // 
            this.panel14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel14.Controls.Add(this.textBoxCompany);
            this.panel14.Controls.Add(this.panel1);
            this.panel14.Location = new System.Drawing.Point(314, 78);
            this.panel14.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel14.Name = "panel14";
            this.panel14.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel14.Size = new System.Drawing.Size(169, 29);
            this.panel14.TabIndex = 9;
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCompany.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxCompany.Location = new System.Drawing.Point(2, 1);
            this.textBoxCompany.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(131, 28);
            this.textBoxCompany.TabIndex = 3;
            this.textBoxCompany.TextChanged += new System.EventHandler(this.textBoxCompany_TextChanged);
            this.textBoxCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCompany_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonFindCompany);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(133, 1);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(36, 28);
            this.panel1.TabIndex = 2;
            // 
            // buttonFindCompany
            // 
            this.buttonFindCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFindCompany.Image = ((System.Drawing.Image)(resources.GetObject("buttonFindCompany.Image")));
            this.buttonFindCompany.Location = new System.Drawing.Point(2, 0);
            this.buttonFindCompany.Name = "buttonFindCompany";
            this.buttonFindCompany.Size = new System.Drawing.Size(34, 28);
            this.buttonFindCompany.TabIndex = 7;
            this.buttonFindCompany.UseVisualStyleBackColor = true;
            this.buttonFindCompany.Click += new System.EventHandler(this.buttonFindCompany_Click);
            // 
            // panel13
            // 
            this.panel13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel13.Controls.Add(this.labelPhhone);
            this.panel13.Location = new System.Drawing.Point(314, 108);
            this.panel13.Margin = new System.Windows.Forms.Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Padding = new System.Windows.Forms.Padding(2);
            this.panel13.Size = new System.Drawing.Size(170, 24);
            this.panel13.TabIndex = 8;
            // 
            // labelPhhone
            // 
            this.labelPhhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPhhone.Location = new System.Drawing.Point(2, 2);
            this.labelPhhone.Name = "labelPhhone";
            this.labelPhhone.Size = new System.Drawing.Size(166, 20);
            this.labelPhhone.TabIndex = 8;
            this.labelPhhone.Text = "Telefon";
            this.labelPhhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel12.Controls.Add(this.labelEMail);
            this.panel12.Location = new System.Drawing.Point(121, 108);
            this.panel12.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel12.Name = "panel12";
            this.panel12.Padding = new System.Windows.Forms.Padding(2);
            this.panel12.Size = new System.Drawing.Size(192, 24);
            this.panel12.TabIndex = 7;
            // 
            // labelEMail
            // 
            this.labelEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEMail.Location = new System.Drawing.Point(2, 2);
            this.labelEMail.Name = "labelEMail";
            this.labelEMail.Size = new System.Drawing.Size(188, 20);
            this.labelEMail.TabIndex = 10;
            this.labelEMail.Text = "E-mail";
            this.labelEMail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel11
            // 
            this.panel11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel11.Controls.Add(this.labelCompany);
            this.panel11.Location = new System.Drawing.Point(314, 54);
            this.panel11.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel11.Name = "panel11";
            this.panel11.Padding = new System.Windows.Forms.Padding(2);
            this.panel11.Size = new System.Drawing.Size(169, 24);
            this.panel11.TabIndex = 6;
            // 
            // labelCompany
            // 
            this.labelCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCompany.Location = new System.Drawing.Point(2, 2);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(165, 20);
            this.labelCompany.TabIndex = 7;
            this.labelCompany.Text = "Firma";
            this.labelCompany.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel9
            // 
            this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel9.Controls.Add(this.textBoxFirstName);
            this.panel9.Location = new System.Drawing.Point(314, 24);
            this.panel9.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel9.Name = "panel9";
            this.panel9.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel9.Size = new System.Drawing.Size(169, 29);
            this.panel9.TabIndex = 4;
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFirstName.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxFirstName.Location = new System.Drawing.Point(2, 1);
            this.textBoxFirstName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(167, 28);
            this.textBoxFirstName.TabIndex = 1;
            this.textBoxFirstName.TextChanged += new System.EventHandler(this.textBoxFirstName_TextChanged);
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel8.Controls.Add(this.textBoxLastName);
            this.panel8.Controls.Add(this.panel17);
            this.panel8.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel8.Location = new System.Drawing.Point(121, 24);
            this.panel8.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel8.Name = "panel8";
            this.panel8.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel8.Size = new System.Drawing.Size(192, 29);
            this.panel8.TabIndex = 3;
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLastName.Location = new System.Drawing.Point(2, 1);
            this.textBoxLastName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(154, 28);
            this.textBoxLastName.TabIndex = 0;
            this.textBoxLastName.TextChanged += new System.EventHandler(this.textBoxLastName_TextChanged);
            this.textBoxLastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLastName_KeyDown);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.buttonFindLastName);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel17.Location = new System.Drawing.Point(156, 1);
            this.panel17.Name = "panel17";
            this.panel17.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel17.Size = new System.Drawing.Size(36, 28);
            this.panel17.TabIndex = 1;
            // 
            // buttonFindLastName
            // 
            this.buttonFindLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFindLastName.Image = ((System.Drawing.Image)(resources.GetObject("buttonFindLastName.Image")));
            this.buttonFindLastName.Location = new System.Drawing.Point(2, 0);
            this.buttonFindLastName.Name = "buttonFindLastName";
            this.buttonFindLastName.Size = new System.Drawing.Size(34, 28);
            this.buttonFindLastName.TabIndex = 6;
            this.buttonFindLastName.UseVisualStyleBackColor = true;
            this.buttonFindLastName.Click += new System.EventHandler(this.buttonFindLastName_Click);
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel7.Controls.Add(this.labelTitle);
            this.panel7.Location = new System.Drawing.Point(121, 54);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Padding = new System.Windows.Forms.Padding(2);
            this.panel7.Size = new System.Drawing.Size(193, 24);
            this.panel7.TabIndex = 2;
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitle.Location = new System.Drawing.Point(2, 2);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(189, 20);
            this.labelTitle.TabIndex = 4;
            this.labelTitle.Text = "Titul";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel6.Controls.Add(this.labelFirstName);
            this.panel6.Location = new System.Drawing.Point(314, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(2);
            this.panel6.Size = new System.Drawing.Size(169, 24);
            this.panel6.TabIndex = 1;
            // 
            // labelFirstName
            // 
            this.labelFirstName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFirstName.Location = new System.Drawing.Point(2, 2);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(165, 20);
            this.labelFirstName.TabIndex = 2;
            this.labelFirstName.Text = "Jméno";
            this.labelFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel3.Controls.Add(this.labelLastName);
            this.panel3.Location = new System.Drawing.Point(121, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(2);
            this.panel3.Size = new System.Drawing.Size(192, 24);
            this.panel3.TabIndex = 0;
            // 
            // labelLastName
            // 
            this.labelLastName.BackColor = System.Drawing.Color.Transparent;
            this.labelLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLastName.Location = new System.Drawing.Point(2, 2);
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Size = new System.Drawing.Size(188, 20);
            this.labelLastName.TabIndex = 0;
            this.labelLastName.Text = "Příjmení";
            this.labelLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelVisitor
            // 
            this.labelVisitor.BackColor = System.Drawing.Color.SteelBlue;
            this.labelVisitor.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelVisitor.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelVisitor.ForeColor = System.Drawing.Color.White;
            this.labelVisitor.Location = new System.Drawing.Point(0, 0);
            this.labelVisitor.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelVisitor.Name = "labelVisitor";
            this.labelVisitor.Size = new System.Drawing.Size(484, 23);
            this.labelVisitor.TabIndex = 27;
            this.labelVisitor.Text = "Osobní údaje";
            this.labelVisitor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toggleTimer
            // 
            this.toggleTimer.Interval = 250;
            this.toggleTimer.Tick += new System.EventHandler(this.toggleTimer_Tick);
            // 
            // panelTopMenu
            // 
            this.panelTopMenu.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelTopMenu.Controls.Add(this.panelUserEvents);
            this.panelTopMenu.Controls.Add(this.panelClock);
            this.panelTopMenu.Controls.Add(this.panelFilter);
            this.panelTopMenu.Controls.Add(this.panelMenuButtons);
            this.panelTopMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopMenu.Location = new System.Drawing.Point(0, 0);
            this.panelTopMenu.Name = "panelTopMenu";
            this.panelTopMenu.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panelTopMenu.Size = new System.Drawing.Size(1924, 96);
            this.panelTopMenu.TabIndex = 6;
            // 
            // panelUserEvents
            // 
            this.panelUserEvents.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelUserEvents.Controls.Add(this.panelUserEventsInner);
            this.panelUserEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUserEvents.Location = new System.Drawing.Point(722, 0);
            this.panelUserEvents.Name = "panelUserEvents";
            this.panelUserEvents.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panelUserEvents.Size = new System.Drawing.Size(1096, 95);
            this.panelUserEvents.TabIndex = 5;
            // 
            // panelUserEventsInner
            // 
            this.panelUserEventsInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelUserEventsInner.Controls.Add(this.panelUsereventsContainer);
            this.panelUserEventsInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUserEventsInner.Location = new System.Drawing.Point(1, 0);
            this.panelUserEventsInner.Name = "panelUserEventsInner";
            this.panelUserEventsInner.Size = new System.Drawing.Size(1094, 95);
            this.panelUserEventsInner.TabIndex = 2;
            // 
            // panelUsereventsContainer
            // 
            this.panelUsereventsContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelUsereventsContainer.Controls.Add(this.panelUserEventsButtons);
            this.panelUsereventsContainer.Controls.Add(this.panelUserEventsHint);
            this.panelUsereventsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUsereventsContainer.Location = new System.Drawing.Point(0, 0);
            this.panelUsereventsContainer.Name = "panelUsereventsContainer";
            this.panelUsereventsContainer.Size = new System.Drawing.Size(1094, 95);
            this.panelUsereventsContainer.TabIndex = 3;
            // 
            // panelUserEventsButtons
            // 
            this.panelUserEventsButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelUserEventsButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUserEventsButtons.Location = new System.Drawing.Point(0, 0);
            this.panelUserEventsButtons.Name = "panelUserEventsButtons";
            this.panelUserEventsButtons.Padding = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.panelUserEventsButtons.Size = new System.Drawing.Size(1094, 71);
            this.panelUserEventsButtons.TabIndex = 2;
            // 
            // panelUserEventsHint
            // 
            this.panelUserEventsHint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelUserEventsHint.Controls.Add(this.labelAssignedUserEventsHint);
            this.panelUserEventsHint.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUserEventsHint.Location = new System.Drawing.Point(0, 71);
            this.panelUserEventsHint.Name = "panelUserEventsHint";
            this.panelUserEventsHint.Padding = new System.Windows.Forms.Padding(1);
            this.panelUserEventsHint.Size = new System.Drawing.Size(1094, 24);
            this.panelUserEventsHint.TabIndex = 3;
            // 
            // labelAssignedUserEventsHint
            // 
            this.labelAssignedUserEventsHint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAssignedUserEventsHint.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelAssignedUserEventsHint.ForeColor = System.Drawing.Color.SlateGray;
            this.labelAssignedUserEventsHint.Location = new System.Drawing.Point(1, 1);
            this.labelAssignedUserEventsHint.Name = "labelAssignedUserEventsHint";
            this.labelAssignedUserEventsHint.Size = new System.Drawing.Size(1092, 22);
            this.labelAssignedUserEventsHint.TabIndex = 3;
            this.labelAssignedUserEventsHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelClock
            // 
            this.panelClock.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelClock.Controls.Add(this.panelClockInner);
            this.panelClock.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelClock.Location = new System.Drawing.Point(1818, 0);
            this.panelClock.Name = "panelClock";
            this.panelClock.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panelClock.Size = new System.Drawing.Size(106, 95);
            this.panelClock.TabIndex = 3;
            // 
            // panelClockInner
            // 
            this.panelClockInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelClockInner.Controls.Add(this.panelClockDisplay);
            this.panelClockInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelClockInner.Location = new System.Drawing.Point(1, 0);
            this.panelClockInner.Name = "panelClockInner";
            this.panelClockInner.Size = new System.Drawing.Size(104, 95);
            this.panelClockInner.TabIndex = 2;
            // 
            // panelClockDisplay
            // 
            this.panelClockDisplay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelClockDisplay.Controls.Add(this.panelClockActive);
            this.panelClockDisplay.Controls.Add(this.panel4);
            this.panelClockDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelClockDisplay.Location = new System.Drawing.Point(0, 0);
            this.panelClockDisplay.Name = "panelClockDisplay";
            this.panelClockDisplay.Size = new System.Drawing.Size(104, 95);
            this.panelClockDisplay.TabIndex = 3;
            this.panelClockDisplay.SizeChanged += new System.EventHandler(this.panelClockDisplay_SizeChanged);
            // 
            // panelClockActive
            // 
            this.panelClockActive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelClockActive.Controls.Add(this.panelClockContainer);
            this.panelClockActive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelClockActive.Location = new System.Drawing.Point(0, 0);
            this.panelClockActive.Name = "panelClockActive";
            this.panelClockActive.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.panelClockActive.Size = new System.Drawing.Size(104, 71);
            this.panelClockActive.TabIndex = 2;
            // 
            // panelClockContainer
            // 
            this.panelClockContainer.AutoSize = true;
            this.panelClockContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelClockContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(166)))));
            this.panelClockContainer.Controls.Add(this.labelDate);
            this.panelClockContainer.Controls.Add(this.labelClockHourMin);
            this.panelClockContainer.Controls.Add(this.labelClockSecs);
            this.panelClockContainer.Controls.Add(this.labelClockAMPM);
            this.panelClockContainer.Location = new System.Drawing.Point(0, 0);
            this.panelClockContainer.Name = "panelClockContainer";
            this.panelClockContainer.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panelClockContainer.Size = new System.Drawing.Size(98, 39);
            this.panelClockContainer.TabIndex = 2;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelDate.Location = new System.Drawing.Point(67, 19);
            this.labelDate.Margin = new System.Windows.Forms.Padding(0);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(31, 13);
            this.labelDate.TabIndex = 2;
            this.labelDate.Text = "------";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelClockHourMin
            // 
            this.labelClockHourMin.AutoSize = true;
            this.labelClockHourMin.BackColor = System.Drawing.Color.Transparent;
            this.labelClockHourMin.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelClockHourMin.Location = new System.Drawing.Point(0, 0);
            this.labelClockHourMin.Margin = new System.Windows.Forms.Padding(0);
            this.labelClockHourMin.Name = "labelClockHourMin";
            this.labelClockHourMin.Size = new System.Drawing.Size(67, 37);
            this.labelClockHourMin.TabIndex = 0;
            this.labelClockHourMin.Text = "--:--";
            this.labelClockHourMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelClockHourMin.AutoSizeChanged += new System.EventHandler(this.labelClockHourMin_AutoSizeChanged);
            // 
            // labelClockSecs
            // 
            this.labelClockSecs.AutoSize = true;
            this.labelClockSecs.BackColor = System.Drawing.Color.Transparent;
            this.labelClockSecs.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelClockSecs.Location = new System.Drawing.Point(62, 0);
            this.labelClockSecs.Margin = new System.Windows.Forms.Padding(0);
            this.labelClockSecs.Name = "labelClockSecs";
            this.labelClockSecs.Size = new System.Drawing.Size(15, 13);
            this.labelClockSecs.TabIndex = 0;
            this.labelClockSecs.Text = "--";
            this.labelClockSecs.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelClockAMPM
            // 
            this.labelClockAMPM.AutoSize = true;
            this.labelClockAMPM.BackColor = System.Drawing.Color.Transparent;
            this.labelClockAMPM.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelClockAMPM.Location = new System.Drawing.Point(80, 0);
            this.labelClockAMPM.Margin = new System.Windows.Forms.Padding(0);
            this.labelClockAMPM.Name = "labelClockAMPM";
            this.labelClockAMPM.Size = new System.Drawing.Size(15, 13);
            this.labelClockAMPM.TabIndex = 1;
            this.labelClockAMPM.Text = "--";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panel4.Controls.Add(this.labelAPSServerStatus);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 71);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(1);
            this.panel4.Size = new System.Drawing.Size(104, 24);
            this.panel4.TabIndex = 3;
            // 
            // labelAPSServerStatus
            // 
            this.labelAPSServerStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(166)))));
            this.labelAPSServerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAPSServerStatus.Location = new System.Drawing.Point(1, 1);
            this.labelAPSServerStatus.Name = "labelAPSServerStatus";
            this.labelAPSServerStatus.Size = new System.Drawing.Size(102, 22);
            this.labelAPSServerStatus.TabIndex = 0;
            this.labelAPSServerStatus.Text = "OFFLINE";
            this.labelAPSServerStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelFilter.Controls.Add(this.panelControlButtonsContainer);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelFilter.Location = new System.Drawing.Point(722, 0);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panelFilter.Size = new System.Drawing.Size(0, 95);
            this.panelFilter.TabIndex = 4;
            // 
            // panelControlButtonsContainer
            // 
            this.panelControlButtonsContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelControlButtonsContainer.Controls.Add(this.panelControlButtons);
            this.panelControlButtonsContainer.Controls.Add(this.panelControlButtonsHint);
            this.panelControlButtonsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlButtonsContainer.Location = new System.Drawing.Point(1, 0);
            this.panelControlButtonsContainer.Name = "panelControlButtonsContainer";
            this.panelControlButtonsContainer.Size = new System.Drawing.Size(0, 95);
            this.panelControlButtonsContainer.TabIndex = 2;
            // 
            // panelControlButtons
            // 
            this.panelControlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelControlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlButtons.Location = new System.Drawing.Point(0, 0);
            this.panelControlButtons.Name = "panelControlButtons";
            this.panelControlButtons.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panelControlButtons.Size = new System.Drawing.Size(0, 71);
            this.panelControlButtons.TabIndex = 3;
            // 
            // panelControlButtonsHint
            // 
            this.panelControlButtonsHint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelControlButtonsHint.Controls.Add(this.labelControlButtonsHint);
            this.panelControlButtonsHint.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlButtonsHint.Location = new System.Drawing.Point(0, 71);
            this.panelControlButtonsHint.Name = "panelControlButtonsHint";
            this.panelControlButtonsHint.Padding = new System.Windows.Forms.Padding(1);
            this.panelControlButtonsHint.Size = new System.Drawing.Size(0, 24);
            this.panelControlButtonsHint.TabIndex = 2;
            // 
            // labelControlButtonsHint
            // 
            this.labelControlButtonsHint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControlButtonsHint.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.labelControlButtonsHint.ForeColor = System.Drawing.Color.SlateGray;
            this.labelControlButtonsHint.Location = new System.Drawing.Point(1, 1);
            this.labelControlButtonsHint.Name = "labelControlButtonsHint";
            this.labelControlButtonsHint.Size = new System.Drawing.Size(0, 22);
            this.labelControlButtonsHint.TabIndex = 0;
            this.labelControlButtonsHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelMenuButtons
            // 
            this.panelMenuButtons.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelMenuButtons.Controls.Add(this.panelOperatingModeButtons);
            this.panelMenuButtons.Controls.Add(this.panelOperatingModeActive);
            this.panelMenuButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMenuButtons.Location = new System.Drawing.Point(0, 0);
            this.panelMenuButtons.Name = "panelMenuButtons";
            this.panelMenuButtons.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.panelMenuButtons.Size = new System.Drawing.Size(722, 95);
            this.panelMenuButtons.TabIndex = 1;
            // 
            // panelOperatingModeButtons
            // 
            this.panelOperatingModeButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelOperatingModeButtons.Controls.Add(this.buttonHelp);
            this.panelOperatingModeButtons.Controls.Add(this.buttonPrintPanel);
            this.panelOperatingModeButtons.Controls.Add(this.buttonAPSKey);
            this.panelOperatingModeButtons.Controls.Add(this.buttonEHS);
            this.panelOperatingModeButtons.Controls.Add(this.buttonOfflinePhoto);
            this.panelOperatingModeButtons.Controls.Add(this.buttonResident);
            this.panelOperatingModeButtons.Controls.Add(this.buttonNewVisit);
            this.panelOperatingModeButtons.Controls.Add(this.buttonProgram);
            this.panelOperatingModeButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOperatingModeButtons.Location = new System.Drawing.Point(1, 0);
            this.panelOperatingModeButtons.Name = "panelOperatingModeButtons";
            this.panelOperatingModeButtons.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panelOperatingModeButtons.Size = new System.Drawing.Size(720, 71);
            this.panelOperatingModeButtons.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHelp.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
            this.buttonHelp.Location = new System.Drawing.Point(630, 0);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(90, 69);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Nápověda";
            this.buttonHelp.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            this.buttonHelp.MouseEnter += new System.EventHandler(this.buttonProgram_MouseEnter);
            this.buttonHelp.MouseLeave += new System.EventHandler(this.buttonProgram_MouseLeave);
            // 
            // buttonPrintPanel
            // 
            this.buttonPrintPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPrintPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonPrintPanel.Image = global::APSAdministrator.VIS.Properties.Resources.printer_36;
            this.buttonPrintPanel.Location = new System.Drawing.Point(540, 0);
            this.buttonPrintPanel.Name = "buttonPrintPanel";
            this.buttonPrintPanel.Size = new System.Drawing.Size(90, 69);
            this.buttonPrintPanel.TabIndex = 12;
            this.buttonPrintPanel.Text = "Potisk karet";
            this.buttonPrintPanel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonPrintPanel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonPrintPanel.UseVisualStyleBackColor = true;
            this.buttonPrintPanel.Click += new System.EventHandler(this.buttonPrintPanel_Click);
            // 
            // buttonAPSKey
            // 
            this.buttonAPSKey.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAPSKey.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonAPSKey.Image = ((System.Drawing.Image)(resources.GetObject("buttonAPSKey.Image")));
            this.buttonAPSKey.Location = new System.Drawing.Point(450, 0);
            this.buttonAPSKey.Name = "buttonAPSKey";
            this.buttonAPSKey.Size = new System.Drawing.Size(90, 69);
            this.buttonAPSKey.TabIndex = 9;
            this.buttonAPSKey.Text = "APS Key";
            this.buttonAPSKey.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonAPSKey.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonAPSKey.UseVisualStyleBackColor = true;
            this.buttonAPSKey.Click += new System.EventHandler(this.buttonAPSKey_Click);
            // 
            // buttonEHS
            // 
            this.buttonEHS.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonEHS.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonEHS.Image = global::APSAdministrator.VIS.Properties.Resources.VIS_Handshake_36x36;
            this.buttonEHS.Location = new System.Drawing.Point(360, 0);
            this.buttonEHS.Name = "buttonEHS";
            this.buttonEHS.Size = new System.Drawing.Size(90, 69);
            this.buttonEHS.TabIndex = 11;
            this.buttonEHS.Text = "Kontrakty";
            this.buttonEHS.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonEHS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonEHS.UseVisualStyleBackColor = true;
            this.buttonEHS.Click += new System.EventHandler(this.buttonEHS_Click);
            // 
            // buttonOfflinePhoto
            // 
            this.buttonOfflinePhoto.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonOfflinePhoto.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonOfflinePhoto.Image = ((System.Drawing.Image)(resources.GetObject("buttonOfflinePhoto.Image")));
            this.buttonOfflinePhoto.Location = new System.Drawing.Point(270, 0);
            this.buttonOfflinePhoto.Name = "buttonOfflinePhoto";
            this.buttonOfflinePhoto.Size = new System.Drawing.Size(90, 69);
            this.buttonOfflinePhoto.TabIndex = 10;
            this.buttonOfflinePhoto.Text = "Monitor";
            this.buttonOfflinePhoto.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonOfflinePhoto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonOfflinePhoto.UseVisualStyleBackColor = true;
            this.buttonOfflinePhoto.Click += new System.EventHandler(this.buttonOfflinePhoto_Click);
            // 
            // buttonResident
            // 
            this.buttonResident.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonResident.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonResident.Image = ((System.Drawing.Image)(resources.GetObject("buttonResident.Image")));
            this.buttonResident.Location = new System.Drawing.Point(180, 0);
            this.buttonResident.Name = "buttonResident";
            this.buttonResident.Size = new System.Drawing.Size(90, 69);
            this.buttonResident.TabIndex = 8;
            this.buttonResident.Text = "Rezident";
            this.buttonResident.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonResident.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonResident.UseVisualStyleBackColor = true;
            this.buttonResident.Click += new System.EventHandler(this.buttonResident_Click);
            this.buttonResident.MouseEnter += new System.EventHandler(this.buttonProgram_MouseEnter);
            this.buttonResident.MouseLeave += new System.EventHandler(this.buttonProgram_MouseLeave);
            // 
            // buttonNewVisit
            // 
            this.buttonNewVisit.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonNewVisit.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonNewVisit.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewVisit.Image")));
            this.buttonNewVisit.Location = new System.Drawing.Point(90, 0);
            this.buttonNewVisit.Name = "buttonNewVisit";
            this.buttonNewVisit.Size = new System.Drawing.Size(90, 69);
            this.buttonNewVisit.TabIndex = 6;
            this.buttonNewVisit.Text = "Návštěva";
            this.buttonNewVisit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonNewVisit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonNewVisit.UseVisualStyleBackColor = true;
            this.buttonNewVisit.Click += new System.EventHandler(this.buttonNewVIsit_Click);
            this.buttonNewVisit.MouseEnter += new System.EventHandler(this.buttonProgram_MouseEnter);
            this.buttonNewVisit.MouseLeave += new System.EventHandler(this.buttonProgram_MouseLeave);
            // 
            // buttonProgram
            // 
            this.buttonProgram.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonProgram.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonProgram.Image = ((System.Drawing.Image)(resources.GetObject("buttonProgram.Image")));
            this.buttonProgram.Location = new System.Drawing.Point(0, 0);
            this.buttonProgram.Name = "buttonProgram";
            this.buttonProgram.Size = new System.Drawing.Size(90, 69);
            this.buttonProgram.TabIndex = 3;
            this.buttonProgram.Text = "Program";
            this.buttonProgram.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonProgram.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonProgram.UseVisualStyleBackColor = true;
            this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
            this.buttonProgram.MouseEnter += new System.EventHandler(this.buttonProgram_MouseEnter);
            this.buttonProgram.MouseLeave += new System.EventHandler(this.buttonProgram_MouseLeave);
            // 
            // panelOperatingModeActive
            // 
            this.panelOperatingModeActive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.panelOperatingModeActive.Controls.Add(this.labelButtonsHint);
            this.panelOperatingModeActive.Controls.Add(this.pictureBoxMicroreader);
            this.panelOperatingModeActive.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOperatingModeActive.Location = new System.Drawing.Point(1, 71);
            this.panelOperatingModeActive.Name = "panelOperatingModeActive";
            this.panelOperatingModeActive.Size = new System.Drawing.Size(720, 24);
            this.panelOperatingModeActive.TabIndex = 0;
            // 
            // labelButtonsHint
            // 
            this.labelButtonsHint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelButtonsHint.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelButtonsHint.ForeColor = System.Drawing.Color.SlateGray;
            this.labelButtonsHint.Location = new System.Drawing.Point(0, 0);
            this.labelButtonsHint.Name = "labelButtonsHint";
            this.labelButtonsHint.Size = new System.Drawing.Size(696, 24);
            this.labelButtonsHint.TabIndex = 2;
            this.labelButtonsHint.Text = "-";
            this.labelButtonsHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxMicroreader
            // 
            this.pictureBoxMicroreader.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMicroreader.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxMicroreader.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxMicroreader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMicroreader.Image")));
            this.pictureBoxMicroreader.Location = new System.Drawing.Point(696, 0);
            this.pictureBoxMicroreader.Name = "pictureBoxMicroreader";
            this.pictureBoxMicroreader.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxMicroreader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMicroreader.TabIndex = 3;
            this.pictureBoxMicroreader.TabStop = false;
            this.pictureBoxMicroreader.Click += new System.EventHandler(this.pictureBoxMicroreader_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 96);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.splitContainer1.Panel1.Controls.Add(this.panelCardPrint);
            this.splitContainer1.Panel1.Controls.Add(this.panelAPSKey);
            this.splitContainer1.Panel1.Controls.Add(this.panelResident);
            this.splitContainer1.Panel1.Controls.Add(this.panelVisitor);
            this.splitContainer1.Panel1.Controls.Add(this.panelEHSContainer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerPresence);
            this.splitContainer1.Size = new System.Drawing.Size(1924, 771);
            this.splitContainer1.SplitterDistance = 1656;
            this.splitContainer1.TabIndex = 7;
            // 
            // panelCardPrint
            // 
            this.panelCardPrint.AutoSize = true;
            this.panelCardPrint.Controls.Add(this.tableLayoutPanelCardPrint);
            this.panelCardPrint.Controls.Add(this.labelCardPrint);
            this.panelCardPrint.Location = new System.Drawing.Point(1615, 0);
            this.panelCardPrint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelCardPrint.Name = "panelCardPrint";
            this.panelCardPrint.Size = new System.Drawing.Size(543, 660);
            this.panelCardPrint.TabIndex = 20;
            // 
            // tableLayoutPanelCardPrint
            // 
            this.tableLayoutPanelCardPrint.AutoSize = true;
            this.tableLayoutPanelCardPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanelCardPrint.ColumnCount = 2;
            this.tableLayoutPanelCardPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCardPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelCardPrint.Controls.Add(this.panel79, 0, 1);
            this.tableLayoutPanelCardPrint.Controls.Add(this.panel81, 0, 0);
            this.tableLayoutPanelCardPrint.Controls.Add(this.buttonPrintCard, 1, 1);
            this.tableLayoutPanelCardPrint.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelCardPrint.Location = new System.Drawing.Point(0, 23);
            this.tableLayoutPanelCardPrint.Name = "tableLayoutPanelCardPrint";
            this.tableLayoutPanelCardPrint.RowCount = 3;
            this.tableLayoutPanelCardPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelCardPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanelCardPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanelCardPrint.Size = new System.Drawing.Size(543, 88);
            this.tableLayoutPanelCardPrint.TabIndex = 25;
            // 
            // panel79
            // 
            this.panel79.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel79.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel79.Controls.Add(this.comboBoxCardPrintCard);
            this.panel79.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel79.Location = new System.Drawing.Point(0, 24);
            this.panel79.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel79.Name = "panel79";
            this.panel79.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel79.Size = new System.Drawing.Size(392, 31);
            this.panel79.TabIndex = 3;
            // 
            // comboBoxCardPrintCard
            // 
            this.comboBoxCardPrintCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCardPrintCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCardPrintCard.FormattingEnabled = true;
            this.comboBoxCardPrintCard.Location = new System.Drawing.Point(2, 1);
            this.comboBoxCardPrintCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxCardPrintCard.Name = "comboBoxCardPrintCard";
            this.comboBoxCardPrintCard.Size = new System.Drawing.Size(390, 29);
            this.comboBoxCardPrintCard.TabIndex = 0;
            this.comboBoxCardPrintCard.DropDown += new System.EventHandler(this.comboBoxCardPrintCard_DropDown);
            // 
            // panel81
            // 
            this.panel81.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel81.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel81.Controls.Add(this.labelCardPrintCard);
            this.panel81.Location = new System.Drawing.Point(0, 0);
            this.panel81.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel81.Name = "panel81";
            this.panel81.Padding = new System.Windows.Forms.Padding(2);
            this.panel81.Size = new System.Drawing.Size(392, 24);
            this.panel81.TabIndex = 0;
            // 
            // labelCardPrintCard
            // 
            this.labelCardPrintCard.BackColor = System.Drawing.Color.Transparent;
            this.labelCardPrintCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCardPrintCard.Location = new System.Drawing.Point(2, 2);
            this.labelCardPrintCard.Name = "labelCardPrintCard";
            this.labelCardPrintCard.Size = new System.Drawing.Size(388, 20);
            this.labelCardPrintCard.TabIndex = 0;
            this.labelCardPrintCard.Text = "Karta";
            this.labelCardPrintCard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // buttonPrintCard
            // 
            this.buttonPrintCard.Image = global::APSAdministrator.VIS.Properties.Resources.printer_16;
            this.buttonPrintCard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrintCard.Location = new System.Drawing.Point(396, 24);
            this.buttonPrintCard.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.buttonPrintCard.Name = "buttonPrintCard";
            this.buttonPrintCard.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonPrintCard.Size = new System.Drawing.Size(144, 32);
            this.buttonPrintCard.TabIndex = 4;
            this.buttonPrintCard.Text = "Tisknout";
            this.buttonPrintCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPrintCard.UseVisualStyleBackColor = true;
            this.buttonPrintCard.Click += new System.EventHandler(this.buttonPrintCard_Click);
            // 
            // labelCardPrint
            // 
            this.labelCardPrint.BackColor = System.Drawing.Color.SteelBlue;
            this.labelCardPrint.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCardPrint.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelCardPrint.ForeColor = System.Drawing.Color.White;
            this.labelCardPrint.Location = new System.Drawing.Point(0, 0);
            this.labelCardPrint.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelCardPrint.Name = "labelCardPrint";
            this.labelCardPrint.Size = new System.Drawing.Size(543, 23);
            this.labelCardPrint.TabIndex = 25;
            this.labelCardPrint.Text = "Potisk karty";
            this.labelCardPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelAPSKey
            // 
            this.panelAPSKey.Controls.Add(this.splitContainerAPSKey);
            this.panelAPSKey.Controls.Add(this.button1);
            this.panelAPSKey.Controls.Add(this.labelAPSKey);
            this.panelAPSKey.Location = new System.Drawing.Point(37, 642);
            this.panelAPSKey.Name = "panelAPSKey";
            this.panelAPSKey.Size = new System.Drawing.Size(200, 100);
            this.panelAPSKey.TabIndex = 18;
            // 
            // splitContainerAPSKey
            // 
            this.splitContainerAPSKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerAPSKey.Location = new System.Drawing.Point(0, 23);
            this.splitContainerAPSKey.Name = "splitContainerAPSKey";
            this.splitContainerAPSKey.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerAPSKey.Panel1
            // 
            this.splitContainerAPSKey.Panel1.Controls.Add(this.dataGridViewAPSKeyCards);
            // 
            // splitContainerAPSKey.Panel2
            // 
            this.splitContainerAPSKey.Panel2.Controls.Add(this.dataGridViewAPSKeyModules);
            this.splitContainerAPSKey.Size = new System.Drawing.Size(200, 77);
            this.splitContainerAPSKey.SplitterDistance = 38;
            this.splitContainerAPSKey.TabIndex = 31;
            // 
            // dataGridViewAPSKeyCards
            // 
            this.dataGridViewAPSKeyCards.AllowUserToAddRows = false;
            this.dataGridViewAPSKeyCards.AllowUserToDeleteRows = false;
            this.dataGridViewAPSKeyCards.AllowUserToResizeRows = false;
            this.dataGridViewAPSKeyCards.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewAPSKeyCards.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewAPSKeyCards.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAPSKeyCards.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAPSKeyCardPersonName,
            this.columnAPSKeyCardCardName,
            this.columnAPSKeyCardStatus});
            this.dataGridViewAPSKeyCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAPSKeyCards.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewAPSKeyCards.Name = "dataGridViewAPSKeyCards";
            this.dataGridViewAPSKeyCards.ReadOnly = true;
            this.dataGridViewAPSKeyCards.RowHeadersVisible = false;
            this.dataGridViewAPSKeyCards.Size = new System.Drawing.Size(200, 38);
            this.dataGridViewAPSKeyCards.TabIndex = 0;
            this.dataGridViewAPSKeyCards.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewAPSKeyCards_CellFormatting);
            // 
            // columnAPSKeyCardPersonName
            // 
            this.columnAPSKeyCardPersonName.DataPropertyName = "PersonText";
            this.columnAPSKeyCardPersonName.HeaderText = "Osoba";
            this.columnAPSKeyCardPersonName.Name = "columnAPSKeyCardPersonName";
            this.columnAPSKeyCardPersonName.ReadOnly = true;
        }
    }
}
