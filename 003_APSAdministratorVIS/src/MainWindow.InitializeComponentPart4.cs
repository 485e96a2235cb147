using TF.Winform.Translations;

namespace APSAdministrator.VIS {
    partial class MainWindow : ITranslatable {
        private void InitializeComponentPart4() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.textBoxResidentFirstName.Name = "textBoxResidentFirstName";
            this.textBoxResidentFirstName.Size = new System.Drawing.Size(135, 28);
            this.textBoxResidentFirstName.TabIndex = 1;
            this.textBoxResidentFirstName.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentFirstName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel48
            // 
            this.panel48.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel48.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel48.Controls.Add(this.textBoxResidentLastName);
            this.panel48.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel48.Location = new System.Drawing.Point(161, 24);
            this.panel48.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel48.Name = "panel48";
            this.panel48.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel48.Size = new System.Drawing.Size(137, 29);
            this.panel48.TabIndex = 3;
            // 
            // textBoxResidentLastName
            // 
            this.textBoxResidentLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentLastName.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentLastName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentLastName.Name = "textBoxResidentLastName";
            this.textBoxResidentLastName.Size = new System.Drawing.Size(135, 28);
            this.textBoxResidentLastName.TabIndex = 0;
            this.textBoxResidentLastName.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentLastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel50
            // 
            this.panel50.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel50.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel50.Controls.Add(this.labelResidentTitle);
            this.panel50.Location = new System.Drawing.Point(437, 0);
            this.panel50.Margin = new System.Windows.Forms.Padding(0);
            this.panel50.Name = "panel50";
            this.panel50.Padding = new System.Windows.Forms.Padding(2);
            this.panel50.Size = new System.Drawing.Size(141, 24);
            this.panel50.TabIndex = 2;
            // 
            // labelResidentTitle
            // 
            this.labelResidentTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentTitle.Location = new System.Drawing.Point(2, 2);
            this.labelResidentTitle.Name = "labelResidentTitle";
            this.labelResidentTitle.Size = new System.Drawing.Size(137, 20);
            this.labelResidentTitle.TabIndex = 4;
            this.labelResidentTitle.Text = "Titul";
            this.labelResidentTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel51
            // 
            this.panel51.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel51.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel51.Controls.Add(this.labelResidentFirstName);
            this.panel51.Location = new System.Drawing.Point(299, 0);
            this.panel51.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel51.Name = "panel51";
            this.panel51.Padding = new System.Windows.Forms.Padding(2);
            this.panel51.Size = new System.Drawing.Size(137, 24);
            this.panel51.TabIndex = 1;
            // 
            // labelResidentFirstName
            // 
            this.labelResidentFirstName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentFirstName.Location = new System.Drawing.Point(2, 2);
            this.labelResidentFirstName.Name = "labelResidentFirstName";
            this.labelResidentFirstName.Size = new System.Drawing.Size(133, 20);
            this.labelResidentFirstName.TabIndex = 2;
            this.labelResidentFirstName.Text = "Jméno";
            this.labelResidentFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel52
            // 
            this.panel52.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel52.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel52.Controls.Add(this.labelResidentLastName);
            this.panel52.Location = new System.Drawing.Point(161, 0);
            this.panel52.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel52.Name = "panel52";
            this.panel52.Padding = new System.Windows.Forms.Padding(2);
            this.panel52.Size = new System.Drawing.Size(137, 24);
            this.panel52.TabIndex = 0;
            // 
            // labelResidentLastName
            // 
            this.labelResidentLastName.BackColor = System.Drawing.Color.Transparent;
            this.labelResidentLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentLastName.Location = new System.Drawing.Point(2, 2);
            this.labelResidentLastName.Name = "labelResidentLastName";
            this.labelResidentLastName.Size = new System.Drawing.Size(133, 20);
            this.labelResidentLastName.TabIndex = 0;
            this.labelResidentLastName.Text = "Příjmení";
            this.labelResidentLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel62
            // 
            this.panel62.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel62.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel62.Controls.Add(this.textBoxResidentPhone);
            this.panel62.Location = new System.Drawing.Point(161, 132);
            this.panel62.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel62.Name = "panel62";
            this.panel62.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel62.Size = new System.Drawing.Size(138, 29);
            this.panel62.TabIndex = 14;
            // 
            // textBoxResidentPhone
            // 
            this.textBoxResidentPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentPhone.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentPhone.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentPhone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentPhone.Name = "textBoxResidentPhone";
            this.textBoxResidentPhone.Size = new System.Drawing.Size(134, 28);
            this.textBoxResidentPhone.TabIndex = 0;
            this.textBoxResidentPhone.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentPhone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel64
            // 
            this.panel64.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel64.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel64.Controls.Add(this.textBoxResidentMobile);
            this.panel64.Location = new System.Drawing.Point(299, 132);
            this.panel64.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel64.Name = "panel64";
            this.panel64.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel64.Size = new System.Drawing.Size(138, 29);
            this.panel64.TabIndex = 15;
            // 
            // textBoxResidentMobile
            // 
            this.textBoxResidentMobile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentMobile.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentMobile.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentMobile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentMobile.Name = "textBoxResidentMobile";
            this.textBoxResidentMobile.Size = new System.Drawing.Size(134, 28);
            this.textBoxResidentMobile.TabIndex = 0;
            this.textBoxResidentMobile.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentMobile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // pictureBoxResidentPhoto
            // 
            this.pictureBoxResidentPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxResidentPhoto.BackColor = System.Drawing.Color.White;
            this.pictureBoxResidentPhoto.ContextMenuStrip = this.contextMenuStripPortrait;
            this.pictureBoxResidentPhoto.Location = new System.Drawing.Point(4, 26);
            this.pictureBoxResidentPhoto.Margin = new System.Windows.Forms.Padding(4, 2, 2, 2);
            this.pictureBoxResidentPhoto.Name = "pictureBoxResidentPhoto";
            this.tableLayoutPanel4.SetRowSpan(this.pictureBoxResidentPhoto, 7);
            this.pictureBoxResidentPhoto.Size = new System.Drawing.Size(155, 188);
            this.pictureBoxResidentPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxResidentPhoto.TabIndex = 13;
            this.pictureBoxResidentPhoto.TabStop = false;
            // 
            // panel40
            // 
            this.panel40.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel40.Controls.Add(this.labelResidentDocumentNumber);
            this.panel40.Location = new System.Drawing.Point(161, 162);
            this.panel40.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel40.Name = "panel40";
            this.panel40.Padding = new System.Windows.Forms.Padding(2);
            this.panel40.Size = new System.Drawing.Size(137, 24);
            this.panel40.TabIndex = 20;
            // 
            // labelResidentDocumentNumber
            // 
            this.labelResidentDocumentNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentDocumentNumber.Location = new System.Drawing.Point(2, 2);
            this.labelResidentDocumentNumber.Name = "labelResidentDocumentNumber";
            this.labelResidentDocumentNumber.Size = new System.Drawing.Size(133, 20);
            this.labelResidentDocumentNumber.TabIndex = 7;
            this.labelResidentDocumentNumber.Text = "Číslo dokladu";
            this.labelResidentDocumentNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel42
            // 
            this.panel42.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel42.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel42.Controls.Add(this.labelResidentDocumentIssuingState);
            this.panel42.Location = new System.Drawing.Point(299, 162);
            this.panel42.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel42.Name = "panel42";
            this.panel42.Padding = new System.Windows.Forms.Padding(2);
            this.panel42.Size = new System.Drawing.Size(137, 24);
            this.panel42.TabIndex = 21;
            // 
            // labelResidentDocumentIssuingState
            // 
            this.labelResidentDocumentIssuingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentDocumentIssuingState.Location = new System.Drawing.Point(2, 2);
            this.labelResidentDocumentIssuingState.Name = "labelResidentDocumentIssuingState";
            this.labelResidentDocumentIssuingState.Size = new System.Drawing.Size(133, 20);
            this.labelResidentDocumentIssuingState.TabIndex = 7;
            this.labelResidentDocumentIssuingState.Text = "Vystaven v zemi";
            this.labelResidentDocumentIssuingState.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelResident
            // 
            this.labelResident.BackColor = System.Drawing.Color.SteelBlue;
            this.labelResident.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelResident.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelResident.ForeColor = System.Drawing.Color.White;
            this.labelResident.Location = new System.Drawing.Point(0, 0);
            this.labelResident.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelResident.Name = "labelResident";
            this.labelResident.Size = new System.Drawing.Size(578, 23);
            this.labelResident.TabIndex = 28;
            this.labelResident.Text = "Osobní údaje";
            this.labelResident.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelEHSContainer
            // 
            this.panelEHSContainer.AutoSize = true;
            this.panelEHSContainer.Controls.Add(this.splitContainerEHSContractsAndMembers);
            this.panelEHSContainer.Controls.Add(this.panelEHSIssueCardContainer);
            this.panelEHSContainer.Location = new System.Drawing.Point(1069, 0);
            this.panelEHSContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelEHSContainer.Name = "panelEHSContainer";
            this.panelEHSContainer.Size = new System.Drawing.Size(543, 742);
            this.panelEHSContainer.TabIndex = 19;
            // 
            // splitContainerEHSContractsAndMembers
            // 
            this.splitContainerEHSContractsAndMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEHSContractsAndMembers.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEHSContractsAndMembers.Name = "splitContainerEHSContractsAndMembers";
            this.splitContainerEHSContractsAndMembers.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEHSContractsAndMembers.Panel1
            // 
            this.splitContainerEHSContractsAndMembers.Panel1.Controls.Add(this.panelEHSContracts);
            this.splitContainerEHSContractsAndMembers.Panel1.Controls.Add(this.labelEHSKontrakty);
            // 
            // splitContainerEHSContractsAndMembers.Panel2
            // 
            this.splitContainerEHSContractsAndMembers.Panel2.Controls.Add(this.panelEHSContractMembers);
            this.splitContainerEHSContractsAndMembers.Panel2.Controls.Add(this.labelEHSContractMembers);
            this.splitContainerEHSContractsAndMembers.Panel2MinSize = 300;
            this.splitContainerEHSContractsAndMembers.Size = new System.Drawing.Size(543, 531);
            this.splitContainerEHSContractsAndMembers.SplitterDistance = 169;
            this.splitContainerEHSContractsAndMembers.TabIndex = 0;
            // 
            // panelEHSContracts
            // 
            this.panelEHSContracts.Controls.Add(this.listViewEHSContracts);
            this.panelEHSContracts.Controls.Add(this.panelEHSContractSideMenu);
            this.panelEHSContracts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEHSContracts.Location = new System.Drawing.Point(0, 23);
            this.panelEHSContracts.Name = "panelEHSContracts";
            this.panelEHSContracts.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panelEHSContracts.Size = new System.Drawing.Size(543, 146);
            this.panelEHSContracts.TabIndex = 22;
            // 
            // listViewEHSContracts
            // 
            this.listViewEHSContracts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDodavatel,
            this.columnNazev,
            this.columnStav,
            this.columnFirma,
            this.columnOdpovednaOsoba,
            this.columnZahajeni});
            this.listViewEHSContracts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEHSContracts.FullRowSelect = true;
            this.listViewEHSContracts.HideSelection = false;
            this.listViewEHSContracts.Location = new System.Drawing.Point(2, 0);
            this.listViewEHSContracts.Name = "listViewEHSContracts";
            this.listViewEHSContracts.Size = new System.Drawing.Size(382, 146);
            this.listViewEHSContracts.TabIndex = 21;
            this.listViewEHSContracts.UseCompatibleStateImageBehavior = false;
            this.listViewEHSContracts.View = System.Windows.Forms.View.Details;
            this.listViewEHSContracts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewEHSContracts_ColumnClick);
            this.listViewEHSContracts.SelectedIndexChanged += new System.EventHandler(this.listViewEHSContracts_SelectedIndexChanged);
            // 
            // columnDodavatel
            // 
            this.columnDodavatel.Text = "Dodavatel";
            this.columnDodavatel.Width = 132;
            // 
            // columnNazev
            // 
            this.columnNazev.Text = "Název";
            this.columnNazev.Width = 147;
            // 
            // columnStav
            // 
            this.columnStav.Text = "Stav";
            this.columnStav.Width = 71;
            // 
            // columnFirma
            // 
            this.columnFirma.Text = "Firma";
            this.columnFirma.Width = 87;
            // 
            // columnOdpovednaOsoba
            // 
            this.columnOdpovednaOsoba.Text = "Odpovědná osoba";
            // 
            // columnZahajeni
            // 
            this.columnZahajeni.Text = "Datum zahájení";
            // 
            // panelEHSContractSideMenu
            // 
            this.panelEHSContractSideMenu.Controls.Add(this.buttonRefresh);
            this.panelEHSContractSideMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelEHSContractSideMenu.Location = new System.Drawing.Point(384, 0);
            this.panelEHSContractSideMenu.Name = "panelEHSContractSideMenu";
            this.panelEHSContractSideMenu.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panelEHSContractSideMenu.Size = new System.Drawing.Size(159, 146);
            this.panelEHSContractSideMenu.TabIndex = 22;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRefresh.Image = global::APSAdministrator.VIS.Properties.Resources.arrow_refresh1;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(2, 2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonRefresh.Size = new System.Drawing.Size(155, 38);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Aktualizovat";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // labelEHSKontrakty
            // 
            this.labelEHSKontrakty.BackColor = System.Drawing.Color.SteelBlue;
            this.labelEHSKontrakty.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEHSKontrakty.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelEHSKontrakty.ForeColor = System.Drawing.Color.White;
            this.labelEHSKontrakty.Location = new System.Drawing.Point(0, 0);
            this.labelEHSKontrakty.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelEHSKontrakty.Name = "labelEHSKontrakty";
            this.labelEHSKontrakty.Size = new System.Drawing.Size(543, 23);
            this.labelEHSKontrakty.TabIndex = 27;
            this.labelEHSKontrakty.Text = "Kontrakty";
            this.labelEHSKontrakty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelEHSContractMembers
            // 
            this.panelEHSContractMembers.Controls.Add(this.listViewEHSContractMembers);
            this.panelEHSContractMembers.Controls.Add(this.panelEHSOsobySideMenu);
            this.panelEHSContractMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEHSContractMembers.Location = new System.Drawing.Point(0, 23);
            this.panelEHSContractMembers.Name = "panelEHSContractMembers";
            this.panelEHSContractMembers.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panelEHSContractMembers.Size = new System.Drawing.Size(543, 335);
            this.panelEHSContractMembers.TabIndex = 30;
            // 
            // listViewEHSContractMembers
            // 
            this.listViewEHSContractMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEHSMemberName,
            this.columnHeaderEHSMemberFrom,
            this.columnHeaderEHSMemberTo,
            this.columnHeaderEHSMemberStatus,
            this.columnHeaderEHSMemberCards});
            this.listViewEHSContractMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEHSContractMembers.FullRowSelect = true;
            this.listViewEHSContractMembers.HideSelection = false;
            this.listViewEHSContractMembers.Location = new System.Drawing.Point(2, 0);
            this.listViewEHSContractMembers.Name = "listViewEHSContractMembers";
            this.listViewEHSContractMembers.Size = new System.Drawing.Size(382, 335);
            this.listViewEHSContractMembers.TabIndex = 21;
            this.listViewEHSContractMembers.UseCompatibleStateImageBehavior = false;
            this.listViewEHSContractMembers.View = System.Windows.Forms.View.Details;
            this.listViewEHSContractMembers.SelectedIndexChanged += new System.EventHandler(this.listViewEHSContractMembers_SelectedIndexChanged);
            // 
            // columnHeaderEHSMemberName
            // 
            this.columnHeaderEHSMemberName.Text = "Jméno";
            this.columnHeaderEHSMemberName.Width = 147;
            // 
            // columnHeaderEHSMemberFrom
            // 
            this.columnHeaderEHSMemberFrom.Text = "Od";
            this.columnHeaderEHSMemberFrom.Width = 138;
            // 
            // columnHeaderEHSMemberTo
            // 
            this.columnHeaderEHSMemberTo.Text = "Do";
            this.columnHeaderEHSMemberTo.Width = 87;
            // 
            // columnHeaderEHSMemberStatus
            // 
            this.columnHeaderEHSMemberStatus.Text = "Stav";
            this.columnHeaderEHSMemberStatus.Width = 101;
            // 
            // columnHeaderEHSMemberCards
            // 
            this.columnHeaderEHSMemberCards.Text = "Karty";
            // 
            // panelEHSOsobySideMenu
            // 
            this.panelEHSOsobySideMenu.Controls.Add(this.buttonEHSCards);
            this.panelEHSOsobySideMenu.Controls.Add(this.pictureBoxEHSPortrait);
            this.panelEHSOsobySideMenu.Controls.Add(this.buttonEHSTakePicture);
            this.panelEHSOsobySideMenu.Controls.Add(this.buttonEHSApplyTraining);
            this.panelEHSOsobySideMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelEHSOsobySideMenu.Location = new System.Drawing.Point(384, 0);
            this.panelEHSOsobySideMenu.Name = "panelEHSOsobySideMenu";
            this.panelEHSOsobySideMenu.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panelEHSOsobySideMenu.Size = new System.Drawing.Size(159, 335);
            this.panelEHSOsobySideMenu.TabIndex = 30;
            // 
            // buttonEHSCards
            // 
            this.buttonEHSCards.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonEHSCards.Enabled = false;
            this.buttonEHSCards.Image = global::APSAdministrator.VIS.Properties.Resources.rectangle_16;
            this.buttonEHSCards.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEHSCards.Location = new System.Drawing.Point(2, 221);
            this.buttonEHSCards.Name = "buttonEHSCards";
            this.buttonEHSCards.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonEHSCards.Size = new System.Drawing.Size(155, 38);
            this.buttonEHSCards.TabIndex = 15;
            this.buttonEHSCards.Text = "Karty";
            this.buttonEHSCards.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEHSCards.UseVisualStyleBackColor = true;
            this.buttonEHSCards.Click += new System.EventHandler(this.buttonEHSCards_Click);
            // 
            // pictureBoxEHSPortrait
            // 
            this.pictureBoxEHSPortrait.BackColor = System.Drawing.Color.White;
            this.pictureBoxEHSPortrait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxEHSPortrait.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxEHSPortrait.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxEHSPortrait.Margin = new System.Windows.Forms.Padding(4, 2, 2, 2);
            this.pictureBoxEHSPortrait.Name = "pictureBoxEHSPortrait";
            this.pictureBoxEHSPortrait.Size = new System.Drawing.Size(155, 188);
            this.pictureBoxEHSPortrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxEHSPortrait.TabIndex = 14;
            this.pictureBoxEHSPortrait.TabStop = false;
            // 
            // buttonEHSTakePicture
            // 
            this.buttonEHSTakePicture.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonEHSTakePicture.Enabled = false;
            this.buttonEHSTakePicture.Image = global::APSAdministrator.VIS.Properties.Resources.portrait_16;
            this.buttonEHSTakePicture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEHSTakePicture.Location = new System.Drawing.Point(2, 259);
            this.buttonEHSTakePicture.Name = "buttonEHSTakePicture";
            this.buttonEHSTakePicture.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonEHSTakePicture.Size = new System.Drawing.Size(155, 38);
            this.buttonEHSTakePicture.TabIndex = 1;
            this.buttonEHSTakePicture.Text = "Pořídit obrázek";
            this.buttonEHSTakePicture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEHSTakePicture.UseVisualStyleBackColor = true;
            this.buttonEHSTakePicture.Click += new System.EventHandler(this.buttonEHSTakePicture_Click);
            // 
            // buttonEHSApplyTraining
            // 
            this.buttonEHSApplyTraining.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonEHSApplyTraining.Enabled = false;
            this.buttonEHSApplyTraining.Image = global::APSAdministrator.VIS.Properties.Resources.training_16;
            this.buttonEHSApplyTraining.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEHSApplyTraining.Location = new System.Drawing.Point(2, 297);
            this.buttonEHSApplyTraining.Name = "buttonEHSApplyTraining";
            this.buttonEHSApplyTraining.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonEHSApplyTraining.Size = new System.Drawing.Size(155, 38);
            this.buttonEHSApplyTraining.TabIndex = 0;
            this.buttonEHSApplyTraining.Text = "Proškolit";
            this.buttonEHSApplyTraining.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEHSApplyTraining.UseVisualStyleBackColor = true;
            this.buttonEHSApplyTraining.Click += new System.EventHandler(this.buttonEHSApplyTraining_Click);
            // 
            // labelEHSContractMembers
            // 
            this.labelEHSContractMembers.BackColor = System.Drawing.Color.SteelBlue;
            this.labelEHSContractMembers.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEHSContractMembers.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelEHSContractMembers.ForeColor = System.Drawing.Color.White;
            this.labelEHSContractMembers.Location = new System.Drawing.Point(0, 0);
            this.labelEHSContractMembers.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelEHSContractMembers.Name = "labelEHSContractMembers";
            this.labelEHSContractMembers.Size = new System.Drawing.Size(543, 23);
            this.labelEHSContractMembers.TabIndex = 29;
            this.labelEHSContractMembers.Text = "Osoby";
            this.labelEHSContractMembers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelEHSIssueCardContainer
            // 
            this.panelEHSIssueCardContainer.Controls.Add(this.panelEHSIssueCardButtonContainer);
            this.panelEHSIssueCardContainer.Controls.Add(this.tableLayoutPanelEHSIssueCard);
            this.panelEHSIssueCardContainer.Controls.Add(this.panelEHSIssueCardNoteContainer);
            this.panelEHSIssueCardContainer.Controls.Add(this.labelEHSIssueCard);
            this.panelEHSIssueCardContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEHSIssueCardContainer.Location = new System.Drawing.Point(0, 531);
            this.panelEHSIssueCardContainer.Name = "panelEHSIssueCardContainer";
            this.panelEHSIssueCardContainer.Size = new System.Drawing.Size(543, 211);
            this.panelEHSIssueCardContainer.TabIndex = 20;
            // 
            // panelEHSIssueCardButtonContainer
            // 
            this.panelEHSIssueCardButtonContainer.Controls.Add(this.buttonContractSaveAndPrint);
            this.panelEHSIssueCardButtonContainer.Controls.Add(this.buttonEHSIssueCardSave);
            this.panelEHSIssueCardButtonContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEHSIssueCardButtonContainer.Location = new System.Drawing.Point(0, 169);
            this.panelEHSIssueCardButtonContainer.Name = "panelEHSIssueCardButtonContainer";
            this.panelEHSIssueCardButtonContainer.Padding = new System.Windows.Forms.Padding(2);
            this.panelEHSIssueCardButtonContainer.Size = new System.Drawing.Size(543, 42);
            this.panelEHSIssueCardButtonContainer.TabIndex = 8;
            // 
            // buttonContractSaveAndPrint
            // 
            this.buttonContractSaveAndPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonContractSaveAndPrint.Enabled = false;
            this.buttonContractSaveAndPrint.Image = global::APSAdministrator.VIS.Properties.Resources.save_and_print_48x16;
            this.buttonContractSaveAndPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonContractSaveAndPrint.Location = new System.Drawing.Point(250, 2);
            this.buttonContractSaveAndPrint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonContractSaveAndPrint.Name = "buttonContractSaveAndPrint";
            this.buttonContractSaveAndPrint.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonContractSaveAndPrint.Size = new System.Drawing.Size(183, 38);
            this.buttonContractSaveAndPrint.TabIndex = 9;
            this.buttonContractSaveAndPrint.Text = "Uložit a tisknout";
            this.buttonContractSaveAndPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonContractSaveAndPrint.UseVisualStyleBackColor = true;
            this.buttonContractSaveAndPrint.Click += new System.EventHandler(this.buttonContractSaveAndPrint_Click);
            // 
            // buttonEHSIssueCardSave
            // 
            this.buttonEHSIssueCardSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonEHSIssueCardSave.Enabled = false;
            this.buttonEHSIssueCardSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonEHSIssueCardSave.Image")));
            this.buttonEHSIssueCardSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEHSIssueCardSave.Location = new System.Drawing.Point(433, 2);
            this.buttonEHSIssueCardSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonEHSIssueCardSave.Name = "buttonEHSIssueCardSave";
            this.buttonEHSIssueCardSave.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonEHSIssueCardSave.Size = new System.Drawing.Size(108, 38);
            this.buttonEHSIssueCardSave.TabIndex = 8;
            this.buttonEHSIssueCardSave.Text = "Uložit";
            this.buttonEHSIssueCardSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEHSIssueCardSave.UseVisualStyleBackColor = true;
            this.buttonEHSIssueCardSave.Click += new System.EventHandler(this.buttonEHSIssueCardSave_Click);
            // 
            // tableLayoutPanelEHSIssueCard
            // 
            this.tableLayoutPanelEHSIssueCard.AutoSize = true;
            this.tableLayoutPanelEHSIssueCard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanelEHSIssueCard.ColumnCount = 3;
            this.tableLayoutPanelEHSIssueCard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelEHSIssueCard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelEHSIssueCard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.dateTimePickerEHSValidFromTime, 1, 2);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.dateTimePickerEHSValidToDate, 2, 1);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.panel61, 1, 1);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.panel73, 0, 1);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.panelEHSValidUntil, 1, 0);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.panelEHSCardLabel, 0, 0);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.dateTimePickerEHSValidToTime, 2, 2);
            this.tableLayoutPanelEHSIssueCard.Controls.Add(this.labelEHSValidTo, 2, 0);
            this.tableLayoutPanelEHSIssueCard.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelEHSIssueCard.Location = new System.Drawing.Point(0, 81);
            this.tableLayoutPanelEHSIssueCard.Name = "tableLayoutPanelEHSIssueCard";
            this.tableLayoutPanelEHSIssueCard.RowCount = 3;
            this.tableLayoutPanelEHSIssueCard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelEHSIssueCard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanelEHSIssueCard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanelEHSIssueCard.Size = new System.Drawing.Size(543, 88);
            this.tableLayoutPanelEHSIssueCard.TabIndex = 25;
            // 
            // dateTimePickerEHSValidFromTime
            // 
            this.dateTimePickerEHSValidFromTime.CustomFormat = "HH : mm";
            this.dateTimePickerEHSValidFromTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerEHSValidFromTime.Enabled = false;
            this.dateTimePickerEHSValidFromTime.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerEHSValidFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEHSValidFromTime.Location = new System.Drawing.Point(274, 60);
            this.dateTimePickerEHSValidFromTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerEHSValidFromTime.Name = "dateTimePickerEHSValidFromTime";
            this.dateTimePickerEHSValidFromTime.ShowUpDown = true;
            this.dateTimePickerEHSValidFromTime.Size = new System.Drawing.Size(129, 28);
            this.dateTimePickerEHSValidFromTime.TabIndex = 31;
            // 
            // dateTimePickerEHSValidToDate
            // 
            this.dateTimePickerEHSValidToDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerEHSValidToDate.Enabled = false;
            this.dateTimePickerEHSValidToDate.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerEHSValidToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEHSValidToDate.Location = new System.Drawing.Point(409, 28);
            this.dateTimePickerEHSValidToDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerEHSValidToDate.Name = "dateTimePickerEHSValidToDate";
            this.dateTimePickerEHSValidToDate.Size = new System.Drawing.Size(131, 28);
            this.dateTimePickerEHSValidToDate.TabIndex = 2;
            // 
            // panel61
            // 
            this.panel61.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel61.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel61.Controls.Add(this.dateTimePickerEHSValidFromDate);
            this.panel61.Location = new System.Drawing.Point(271, 24);
            this.panel61.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel61.Name = "panel61";
            this.panel61.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel61.Size = new System.Drawing.Size(135, 31);
            this.panel61.TabIndex = 5;
            // 
            // dateTimePickerEHSValidFromDate
            // 
            this.dateTimePickerEHSValidFromDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerEHSValidFromDate.Enabled = false;
            this.dateTimePickerEHSValidFromDate.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerEHSValidFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEHSValidFromDate.Location = new System.Drawing.Point(2, 1);
            this.dateTimePickerEHSValidFromDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerEHSValidFromDate.Name = "dateTimePickerEHSValidFromDate";
            this.dateTimePickerEHSValidFromDate.Size = new System.Drawing.Size(131, 28);
            this.dateTimePickerEHSValidFromDate.TabIndex = 31;
            // 
            // panel73
            // 
            this.panel73.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel73.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel73.Controls.Add(this.comboBoxEHSCard);
            this.panel73.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel73.Location = new System.Drawing.Point(0, 24);
            this.panel73.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel73.Name = "panel73";
            this.panel73.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel73.Size = new System.Drawing.Size(270, 31);
            this.panel73.TabIndex = 3;
            // 
            // comboBoxEHSCard
            // 
            this.comboBoxEHSCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxEHSCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEHSCard.FormattingEnabled = true;
            this.comboBoxEHSCard.Location = new System.Drawing.Point(2, 1);
            this.comboBoxEHSCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxEHSCard.Name = "comboBoxEHSCard";
            this.comboBoxEHSCard.Size = new System.Drawing.Size(268, 29);
            this.comboBoxEHSCard.TabIndex = 0;
            this.comboBoxEHSCard.TextChanged += new System.EventHandler(this.comboBoxCards_TextChanged);
            this.comboBoxEHSCard.Enter += new System.EventHandler(this.comboBoxEHSCard_Enter);
            this.comboBoxEHSCard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCards_KeyDown);
            // 
            // panelEHSValidUntil
            // 
            this.panelEHSValidUntil.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEHSValidUntil.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelEHSValidUntil.Controls.Add(this.labelEHSValidFrom);
            this.panelEHSValidUntil.Location = new System.Drawing.Point(271, 0);
            this.panelEHSValidUntil.Margin = new System.Windows.Forms.Padding(0);
            this.panelEHSValidUntil.Name = "panelEHSValidUntil";
            this.panelEHSValidUntil.Padding = new System.Windows.Forms.Padding(2);
            this.panelEHSValidUntil.Size = new System.Drawing.Size(135, 24);
            this.panelEHSValidUntil.TabIndex = 2;
            // 
            // labelEHSValidFrom
            // 
            this.labelEHSValidFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEHSValidFrom.Location = new System.Drawing.Point(2, 2);
            this.labelEHSValidFrom.Name = "labelEHSValidFrom";
            this.labelEHSValidFrom.Size = new System.Drawing.Size(131, 20);
            this.labelEHSValidFrom.TabIndex = 31;
            this.labelEHSValidFrom.Text = "Platné od";
            this.labelEHSValidFrom.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panelEHSCardLabel
            // 
            this.panelEHSCardLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEHSCardLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panelEHSCardLabel.Controls.Add(this.labelEHSCard);
            this.panelEHSCardLabel.Location = new System.Drawing.Point(0, 0);
            this.panelEHSCardLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panelEHSCardLabel.Name = "panelEHSCardLabel";
            this.panelEHSCardLabel.Padding = new System.Windows.Forms.Padding(2);
            this.panelEHSCardLabel.Size = new System.Drawing.Size(270, 24);
            this.panelEHSCardLabel.TabIndex = 0;
            // 
            // labelEHSCard
            // 
            this.labelEHSCard.BackColor = System.Drawing.Color.Transparent;
            this.labelEHSCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEHSCard.Location = new System.Drawing.Point(2, 2);
            this.labelEHSCard.Name = "labelEHSCard";
            this.labelEHSCard.Size = new System.Drawing.Size(266, 20);
            this.labelEHSCard.TabIndex = 0;
            this.labelEHSCard.Text = "Karta";
            this.labelEHSCard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // dateTimePickerEHSValidToTime
            // 
            this.dateTimePickerEHSValidToTime.CustomFormat = "HH : mm";
            this.dateTimePickerEHSValidToTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerEHSValidToTime.Enabled = false;
            this.dateTimePickerEHSValidToTime.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerEHSValidToTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEHSValidToTime.Location = new System.Drawing.Point(409, 60);
            this.dateTimePickerEHSValidToTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerEHSValidToTime.Name = "dateTimePickerEHSValidToTime";
            this.dateTimePickerEHSValidToTime.ShowUpDown = true;
            this.dateTimePickerEHSValidToTime.Size = new System.Drawing.Size(131, 28);
            this.dateTimePickerEHSValidToTime.TabIndex = 6;
            // 
            // labelEHSValidTo
            // 
            this.labelEHSValidTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEHSValidTo.Location = new System.Drawing.Point(409, 0);
            this.labelEHSValidTo.Name = "labelEHSValidTo";
            this.labelEHSValidTo.Size = new System.Drawing.Size(131, 24);
            this.labelEHSValidTo.TabIndex = 4;
            this.labelEHSValidTo.Text = "Platné do";
            this.labelEHSValidTo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panelEHSIssueCardNoteContainer
            // 
            this.panelEHSIssueCardNoteContainer.AutoSize = true;
            this.panelEHSIssueCardNoteContainer.Controls.Add(this.textBoxEHSNote);
            this.panelEHSIssueCardNoteContainer.Controls.Add(this.labelEHSNote);
            this.panelEHSIssueCardNoteContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEHSIssueCardNoteContainer.Location = new System.Drawing.Point(0, 23);
            this.panelEHSIssueCardNoteContainer.Name = "panelEHSIssueCardNoteContainer";
            this.panelEHSIssueCardNoteContainer.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.panelEHSIssueCardNoteContainer.Size = new System.Drawing.Size(543, 58);
            this.panelEHSIssueCardNoteContainer.TabIndex = 26;
            // 
            // textBoxEHSNote
            // 
            this.textBoxEHSNote.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxEHSNote.Location = new System.Drawing.Point(2, 20);
            this.textBoxEHSNote.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxEHSNote.Multiline = true;
            this.textBoxEHSNote.Name = "textBoxEHSNote";
            this.textBoxEHSNote.Size = new System.Drawing.Size(539, 38);
            this.textBoxEHSNote.TabIndex = 3;
            // 
            // labelEHSNote
            // 
            this.labelEHSNote.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEHSNote.Location = new System.Drawing.Point(2, 0);
            this.labelEHSNote.Name = "labelEHSNote";
            this.labelEHSNote.Size = new System.Drawing.Size(539, 20);
            this.labelEHSNote.TabIndex = 10;
            this.labelEHSNote.Text = "Poznámka:";
            this.labelEHSNote.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelEHSIssueCard
            // 
            this.labelEHSIssueCard.BackColor = System.Drawing.Color.SteelBlue;
            this.labelEHSIssueCard.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEHSIssueCard.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelEHSIssueCard.ForeColor = System.Drawing.Color.White;
            this.labelEHSIssueCard.Location = new System.Drawing.Point(0, 0);
            this.labelEHSIssueCard.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelEHSIssueCard.Name = "labelEHSIssueCard";
            this.labelEHSIssueCard.Size = new System.Drawing.Size(543, 23);
            this.labelEHSIssueCard.TabIndex = 24;
            this.labelEHSIssueCard.Text = "Vystavit kartu";
            this.labelEHSIssueCard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainerPresence
            // 
            this.splitContainerPresence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerPresence.Location = new System.Drawing.Point(0, 0);
            this.splitContainerPresence.Name = "splitContainerPresence";
            this.splitContainerPresence.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerPresence.Panel1
            // 
            this.splitContainerPresence.Panel1.Controls.Add(this.panelPresentVisitorsContainer);
            // 
            // splitContainerPresence.Panel2
            // 
            this.splitContainerPresence.Panel2.Controls.Add(this.panelEHSContractMembersPresenceContainer);
            this.splitContainerPresence.Size = new System.Drawing.Size(264, 771);
            this.splitContainerPresence.SplitterDistance = 199;
            this.splitContainerPresence.TabIndex = 20;
            // 
            // panelPresentVisitorsContainer
            // 
            this.panelPresentVisitorsContainer.Controls.Add(this.listViewPresentVisitors);
            this.panelPresentVisitorsContainer.Controls.Add(this.labelPresence);
            this.panelPresentVisitorsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPresentVisitorsContainer.Location = new System.Drawing.Point(0, 0);
            this.panelPresentVisitorsContainer.Name = "panelPresentVisitorsContainer";
            this.panelPresentVisitorsContainer.Size = new System.Drawing.Size(264, 199);
            this.panelPresentVisitorsContainer.TabIndex = 18;
            // 
            // listViewPresentVisitors
            // 
            this.listViewPresentVisitors.BackgroundImageTiled = true;
            this.listViewPresentVisitors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewPresentVisitors.ContextMenuStrip = this.contextMenuStripPresentVisitors;
            this.listViewPresentVisitors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPresentVisitors.FullRowSelect = true;
            this.listViewPresentVisitors.HideSelection = false;
            this.listViewPresentVisitors.Location = new System.Drawing.Point(0, 23);
            this.listViewPresentVisitors.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewPresentVisitors.Name = "listViewPresentVisitors";
            this.listViewPresentVisitors.Size = new System.Drawing.Size(264, 176);
            this.listViewPresentVisitors.SmallImageList = this.imageList1;
            this.listViewPresentVisitors.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewPresentVisitors.TabIndex = 1;
            this.listViewPresentVisitors.UseCompatibleStateImageBehavior = false;
            this.listViewPresentVisitors.View = System.Windows.Forms.View.Details;
            this.listViewPresentVisitors.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView2_ColumnClick);
            this.listViewPresentVisitors.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewPresentVisitors_ItemSelectionChanged);
            this.listViewPresentVisitors.DoubleClick += new System.EventHandler(this.listViewPresentVisitors_DoubleClick);
            // 
            // contextMenuStripPresentVisitors
            // 
            this.contextMenuStripPresentVisitors.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.contextMenuStripPresentVisitors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeStatusToolStripMenuItem});
            this.contextMenuStripPresentVisitors.Name = "contextMenuStripPresentVisitors";
            this.contextMenuStripPresentVisitors.Size = new System.Drawing.Size(168, 26);
            this.contextMenuStripPresentVisitors.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPresentVisitors_Opening);
            // 
            // changeStatusToolStripMenuItem
            // 
            this.changeStatusToolStripMenuItem.Name = "changeStatusToolStripMenuItem";
            this.changeStatusToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.changeStatusToolStripMenuItem.Text = "Change status...";
            this.changeStatusToolStripMenuItem.Click += new System.EventHandler(this.changeStatusToolStripMenuItem_Click);
            // 
            // labelPresence
            // 
            this.labelPresence.BackColor = System.Drawing.Color.SteelBlue;
            this.labelPresence.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPresence.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelPresence.ForeColor = System.Drawing.Color.White;
            this.labelPresence.Location = new System.Drawing.Point(0, 0);
            this.labelPresence.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelPresence.Name = "labelPresence";
            this.labelPresence.Size = new System.Drawing.Size(264, 23);
            this.labelPresence.TabIndex = 17;
            this.labelPresence.Text = "Přítomni";
            this.labelPresence.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelEHSContractMembersPresenceContainer
            // 
            this.panelEHSContractMembersPresenceContainer.Controls.Add(this.listViewPresentContractMembers);
            this.panelEHSContractMembersPresenceContainer.Controls.Add(this.labelEHSPresence);
            this.panelEHSContractMembersPresenceContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEHSContractMembersPresenceContainer.Location = new System.Drawing.Point(0, 0);
            this.panelEHSContractMembersPresenceContainer.Name = "panelEHSContractMembersPresenceContainer";
            this.panelEHSContractMembersPresenceContainer.Size = new System.Drawing.Size(264, 568);
            this.panelEHSContractMembersPresenceContainer.TabIndex = 19;
            // 
            // listViewPresentContractMembers
            // 
            this.listViewPresentContractMembers.BackgroundImageTiled = true;
            this.listViewPresentContractMembers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewPresentContractMembers.ContextMenuStrip = this.contextMenuStripPresentVisitors;
            this.listViewPresentContractMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPresentContractMembers.FullRowSelect = true;
            this.listViewPresentContractMembers.HideSelection = false;
            this.listViewPresentContractMembers.Location = new System.Drawing.Point(0, 23);
            this.listViewPresentContractMembers.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewPresentContractMembers.Name = "listViewPresentContractMembers";
            this.listViewPresentContractMembers.Size = new System.Drawing.Size(264, 545);
            this.listViewPresentContractMembers.SmallImageList = this.imageList1;
            this.listViewPresentContractMembers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewPresentContractMembers.TabIndex = 1;
            this.listViewPresentContractMembers.UseCompatibleStateImageBehavior = false;
            this.listViewPresentContractMembers.View = System.Windows.Forms.View.Details;
            this.listViewPresentContractMembers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPresentContractMembers_ColumnClick);
            this.listViewPresentContractMembers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewPresentContractMembers_ItemSelectionChanged);
            this.listViewPresentContractMembers.DoubleClick += new System.EventHandler(this.listViewPresentContractMembers_DoubleClick);
            // 
            // labelEHSPresence
            // 
            this.labelEHSPresence.BackColor = System.Drawing.Color.SteelBlue;
            this.labelEHSPresence.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEHSPresence.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelEHSPresence.ForeColor = System.Drawing.Color.White;
            this.labelEHSPresence.Location = new System.Drawing.Point(0, 0);
            this.labelEHSPresence.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelEHSPresence.Name = "labelEHSPresence";
            this.labelEHSPresence.Size = new System.Drawing.Size(264, 23);
            this.labelEHSPresence.TabIndex = 17;
            this.labelEHSPresence.Text = "Přítomní členové kontraktů";
            this.labelEHSPresence.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuStripFile
            // 
            this.contextMenuStripFile.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.contextMenuStripFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemClose});
            this.contextMenuStripFile.Name = "contextMenuStripFile";
            this.contextMenuStripFile.Size = new System.Drawing.Size(158, 26);
            // 
            // toolStripMenuItemClose
            // 
            this.toolStripMenuItemClose.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemClose.Image")));
            this.toolStripMenuItemClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemClose.Name = "toolStripMenuItemClose";
            this.toolStripMenuItemClose.ShortcutKeyDisplayString = "Alt+F4";
            this.toolStripMenuItemClose.Size = new System.Drawing.Size(157, 22);
            this.toolStripMenuItemClose.Text = "Konec";
            this.toolStripMenuItemClose.Click += new System.EventHandler(this.toolStripMenuItemClose_Click);
            // 
            // contextMenuStripHelp
            // 
            this.contextMenuStripHelp.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.contextMenuStripHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.toolStripMenuItemOptions,
            this.ToolStripMenuItemSystem,
            this.translateToolStripMenuItem1});
            this.contextMenuStripHelp.Name = "contextMenuStripHelp";
            this.contextMenuStripHelp.Size = new System.Drawing.Size(129, 120);
            this.contextMenuStripHelp.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripHelp_Opening);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem1.Image")));
            this.helpToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.helpToolStripMenuItem1.Text = "Help...";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem1.Image")));
            this.aboutToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.aboutToolStripMenuItem1.Text = "About...";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(125, 6);
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemOptions.Image")));
            this.toolStripMenuItemOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            this.toolStripMenuItemOptions.Size = new System.Drawing.Size(128, 22);
            this.toolStripMenuItemOptions.Text = "Options";
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuItemOptions_Click);
            // 
            // ToolStripMenuItemSystem
            // 
            this.ToolStripMenuItemSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.localSettingToolStripMenuItem,
            this.toolStripMenuItemSetting,
            this.toolStripMenuItem2,
            this.toolStripMenuItemChangeSQLServer});

        }
    }
}
