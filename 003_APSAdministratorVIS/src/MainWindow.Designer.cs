namespace APSAdministrator.VIS {
    public partial class MainWindow {
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.columnAPSKeyCardCardName.DataPropertyName = "Text";
            this.columnAPSKeyCardCardName.HeaderText = "Karta";
            this.columnAPSKeyCardCardName.Name = "columnAPSKeyCardCardName";
            this.columnAPSKeyCardCardName.ReadOnly = true;
            // 
            // columnAPSKeyCardStatus
            // 
            this.columnAPSKeyCardStatus.DataPropertyName = "APSKeyCardStatusText";
            this.columnAPSKeyCardStatus.HeaderText = "Stav";
            this.columnAPSKeyCardStatus.Name = "columnAPSKeyCardStatus";
            this.columnAPSKeyCardStatus.ReadOnly = true;
            // 
            // dataGridViewAPSKeyModules
            // 
            this.dataGridViewAPSKeyModules.AllowUserToAddRows = false;
            this.dataGridViewAPSKeyModules.AllowUserToDeleteRows = false;
            this.dataGridViewAPSKeyModules.AllowUserToResizeRows = false;
            this.dataGridViewAPSKeyModules.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewAPSKeyModules.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewAPSKeyModules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAPSKeyModules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnAPSKeyReaderName,
            this.ColumnAPSKeyReaderSerialNumber});
            this.dataGridViewAPSKeyModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAPSKeyModules.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewAPSKeyModules.Name = "dataGridViewAPSKeyModules";
            this.dataGridViewAPSKeyModules.ReadOnly = true;
            this.dataGridViewAPSKeyModules.RowHeadersVisible = false;
            this.dataGridViewAPSKeyModules.Size = new System.Drawing.Size(200, 35);
            this.dataGridViewAPSKeyModules.TabIndex = 1;
            // 
            // ColumnAPSKeyReaderName
            // 
            this.ColumnAPSKeyReaderName.DataPropertyName = "Text";
            this.ColumnAPSKeyReaderName.HeaderText = "Name";
            this.ColumnAPSKeyReaderName.Name = "ColumnAPSKeyReaderName";
            this.ColumnAPSKeyReaderName.ReadOnly = true;
            // 
            // ColumnAPSKeyReaderSerialNumber
            // 
            this.ColumnAPSKeyReaderSerialNumber.DataPropertyName = "SerialNumberString";
            this.ColumnAPSKeyReaderSerialNumber.HeaderText = "Serial number";
            this.ColumnAPSKeyReaderSerialNumber.Name = "ColumnAPSKeyReaderSerialNumber";
            this.ColumnAPSKeyReaderSerialNumber.ReadOnly = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(140, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 30;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelAPSKey
            // 
            this.labelAPSKey.BackColor = System.Drawing.Color.SteelBlue;
            this.labelAPSKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAPSKey.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelAPSKey.ForeColor = System.Drawing.Color.White;
            this.labelAPSKey.Location = new System.Drawing.Point(0, 0);
            this.labelAPSKey.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelAPSKey.Name = "labelAPSKey";
            this.labelAPSKey.Size = new System.Drawing.Size(200, 23);
            this.labelAPSKey.TabIndex = 29;
            this.labelAPSKey.Text = "APS Key";
            this.labelAPSKey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelResident
            // 
            this.panelResident.Controls.Add(this.panelRentableItems);
            this.panelResident.Controls.Add(this.dataGridViewAssignedSpareCards);
            this.panelResident.Controls.Add(this.labelAssignedSpareCardsError);
            this.panelResident.Controls.Add(this.labelAssignedSpareCards);
            this.panelResident.Controls.Add(this.tableLayoutPanel5);
            this.panelResident.Controls.Add(this.panel54);
            this.panelResident.Controls.Add(this.label10);
            this.panelResident.Controls.Add(this.panel53);
            this.panelResident.Controls.Add(this.tableLayoutPanel4);
            this.panelResident.Controls.Add(this.labelResident);
            this.panelResident.Location = new System.Drawing.Point(487, 0);
            this.panelResident.Name = "panelResident";
            this.panelResident.Size = new System.Drawing.Size(578, 714);
            this.panelResident.TabIndex = 17;
            this.panelResident.Visible = false;
            // 
            // panelRentableItems
            // 
            this.panelRentableItems.Controls.Add(this.listViewRentedItems);
            this.panelRentableItems.Controls.Add(this.panelRentableItemsButtonsContainer);
            this.panelRentableItems.Controls.Add(this.labelRentableItems);
            this.panelRentableItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRentableItems.Location = new System.Drawing.Point(0, 541);
            this.panelRentableItems.Name = "panelRentableItems";
            this.panelRentableItems.Size = new System.Drawing.Size(578, 173);
            this.panelRentableItems.TabIndex = 39;
            // 
            // listViewRentedItems
            // 
            this.listViewRentedItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderDescription,
            this.columnHeaderType});
            this.listViewRentedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewRentedItems.FullRowSelect = true;
            this.listViewRentedItems.HideSelection = false;
            this.listViewRentedItems.Location = new System.Drawing.Point(0, 23);
            this.listViewRentedItems.Name = "listViewRentedItems";
            this.listViewRentedItems.Size = new System.Drawing.Size(466, 150);
            this.listViewRentedItems.TabIndex = 39;
            this.listViewRentedItems.UseCompatibleStateImageBehavior = false;
            this.listViewRentedItems.View = System.Windows.Forms.View.Details;
            this.listViewRentedItems.SelectedIndexChanged += new System.EventHandler(this.listViewRentedItems_SelectedIndexChanged);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Název";
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Popis";
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Typ";
            // 
            // panelRentableItemsButtonsContainer
            // 
            this.panelRentableItemsButtonsContainer.Controls.Add(this.buttonReturnItems);
            this.panelRentableItemsButtonsContainer.Controls.Add(this.buttonRentItem);
            this.panelRentableItemsButtonsContainer.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRentableItemsButtonsContainer.Location = new System.Drawing.Point(466, 23);
            this.panelRentableItemsButtonsContainer.Name = "panelRentableItemsButtonsContainer";
            this.panelRentableItemsButtonsContainer.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panelRentableItemsButtonsContainer.Size = new System.Drawing.Size(112, 150);
            this.panelRentableItemsButtonsContainer.TabIndex = 38;
            // 
            // buttonReturnItems
            // 
            this.buttonReturnItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonReturnItems.Enabled = false;
            this.buttonReturnItems.Image = ((System.Drawing.Image)(resources.GetObject("buttonReturnItems.Image")));
            this.buttonReturnItems.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonReturnItems.Location = new System.Drawing.Point(2, 40);
            this.buttonReturnItems.Name = "buttonReturnItems";
            this.buttonReturnItems.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonReturnItems.Size = new System.Drawing.Size(108, 38);
            this.buttonReturnItems.TabIndex = 1;
            this.buttonReturnItems.Text = "Vrátit";
            this.buttonReturnItems.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonReturnItems.UseVisualStyleBackColor = true;
            this.buttonReturnItems.Click += new System.EventHandler(this.buttonReturnItems_Click);
            // 
            // buttonRentItem
            // 
            this.buttonRentItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRentItem.Image = global::APSAdministrator.VIS.Properties.Resources.plus_16_16;
            this.buttonRentItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRentItem.Location = new System.Drawing.Point(2, 2);
            this.buttonRentItem.Name = "buttonRentItem";
            this.buttonRentItem.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonRentItem.Size = new System.Drawing.Size(108, 38);
            this.buttonRentItem.TabIndex = 0;
            this.buttonRentItem.Text = "Zapůjčit";
            this.buttonRentItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRentItem.UseVisualStyleBackColor = true;
            this.buttonRentItem.Click += new System.EventHandler(this.buttonRentItem_Click);
            // 
            // labelRentableItems
            // 
            this.labelRentableItems.BackColor = System.Drawing.Color.SteelBlue;
            this.labelRentableItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelRentableItems.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelRentableItems.ForeColor = System.Drawing.Color.White;
            this.labelRentableItems.Location = new System.Drawing.Point(0, 0);
            this.labelRentableItems.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelRentableItems.Name = "labelRentableItems";
            this.labelRentableItems.Size = new System.Drawing.Size(578, 23);
            this.labelRentableItems.TabIndex = 37;
            this.labelRentableItems.Text = "Zapůjčené věci";
            this.labelRentableItems.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridViewAssignedSpareCards
            // 
            this.dataGridViewAssignedSpareCards.AllowUserToAddRows = false;
            this.dataGridViewAssignedSpareCards.AllowUserToDeleteRows = false;
            this.dataGridViewAssignedSpareCards.AllowUserToResizeRows = false;
            this.dataGridViewAssignedSpareCards.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewAssignedSpareCards.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewAssignedSpareCards.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewAssignedSpareCards.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewAssignedSpareCards.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAssignedSpareCards.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCardLabel,
            this.ColumnUser,
            this.ColumnWorkplace,
            this.ColumnTel,
            this.ColumnMobile,
            this.ColumnEmail});
            this.dataGridViewAssignedSpareCards.ContextMenuStrip = this.contextMenuStripAssignedSpareCards;
            this.dataGridViewAssignedSpareCards.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewAssignedSpareCards.Location = new System.Drawing.Point(0, 439);
            this.dataGridViewAssignedSpareCards.Name = "dataGridViewAssignedSpareCards";
            this.dataGridViewAssignedSpareCards.ReadOnly = true;
            this.dataGridViewAssignedSpareCards.RowHeadersVisible = false;
            this.dataGridViewAssignedSpareCards.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAssignedSpareCards.Size = new System.Drawing.Size(578, 102);
            this.dataGridViewAssignedSpareCards.TabIndex = 37;
            // 
            // ColumnCardLabel
            // 
            this.ColumnCardLabel.HeaderText = "Card";
            this.ColumnCardLabel.Name = "ColumnCardLabel";
            this.ColumnCardLabel.ReadOnly = true;
            // 
            // ColumnUser
            // 
            this.ColumnUser.HeaderText = "Resident";
            this.ColumnUser.Name = "ColumnUser";
            this.ColumnUser.ReadOnly = true;
            // 
            // ColumnWorkplace
            // 
            this.ColumnWorkplace.HeaderText = "Workplace";
            this.ColumnWorkplace.Name = "ColumnWorkplace";
            this.ColumnWorkplace.ReadOnly = true;
            // 
            // ColumnTel
            // 
            this.ColumnTel.HeaderText = "Telephone";
            this.ColumnTel.Name = "ColumnTel";
            this.ColumnTel.ReadOnly = true;
            // 
            // ColumnMobile
            // 
            this.ColumnMobile.HeaderText = "Mobile";
            this.ColumnMobile.Name = "ColumnMobile";
            this.ColumnMobile.ReadOnly = true;
            // 
            // ColumnEmail
            // 
            this.ColumnEmail.HeaderText = "Email";
            this.ColumnEmail.Name = "ColumnEmail";
            this.ColumnEmail.ReadOnly = true;
            // 
            // contextMenuStripAssignedSpareCards
            // 
            this.contextMenuStripAssignedSpareCards.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.contextMenuStripAssignedSpareCards.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.releaseCardToolStripMenuItem});
            this.contextMenuStripAssignedSpareCards.Name = "contextMenuStripAssignedSpareCards";
            this.contextMenuStripAssignedSpareCards.Size = new System.Drawing.Size(152, 26);
            this.contextMenuStripAssignedSpareCards.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripAssignedSpareCards_Opening);
            // 
            // releaseCardToolStripMenuItem
            // 
            this.releaseCardToolStripMenuItem.Name = "releaseCardToolStripMenuItem";
            this.releaseCardToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.releaseCardToolStripMenuItem.Text = "Release card";
            this.releaseCardToolStripMenuItem.Click += new System.EventHandler(this.releaseCardToolStripMenuItem_Click);
            // 
            // labelAssignedSpareCardsError
            // 
            this.labelAssignedSpareCardsError.BackColor = System.Drawing.Color.Tomato;
            this.labelAssignedSpareCardsError.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAssignedSpareCardsError.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelAssignedSpareCardsError.ForeColor = System.Drawing.Color.White;
            this.labelAssignedSpareCardsError.Location = new System.Drawing.Point(0, 416);
            this.labelAssignedSpareCardsError.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelAssignedSpareCardsError.Name = "labelAssignedSpareCardsError";
            this.labelAssignedSpareCardsError.Size = new System.Drawing.Size(578, 23);
            this.labelAssignedSpareCardsError.TabIndex = 38;
            this.labelAssignedSpareCardsError.Text = "Nelze získat seznam přiřazených náhradních karet";
            this.labelAssignedSpareCardsError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelAssignedSpareCardsError.Visible = false;
            // 
            // labelAssignedSpareCards
            // 
            this.labelAssignedSpareCards.BackColor = System.Drawing.Color.SteelBlue;
            this.labelAssignedSpareCards.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAssignedSpareCards.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelAssignedSpareCards.ForeColor = System.Drawing.Color.White;
            this.labelAssignedSpareCards.Location = new System.Drawing.Point(0, 393);
            this.labelAssignedSpareCards.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelAssignedSpareCards.Name = "labelAssignedSpareCards";
            this.labelAssignedSpareCards.Size = new System.Drawing.Size(578, 23);
            this.labelAssignedSpareCards.TabIndex = 36;
            this.labelAssignedSpareCards.Text = "Přiřazené náhradní karty";
            this.labelAssignedSpareCards.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanel5.ColumnCount = 3;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.33333F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.66667F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 369F));
            this.tableLayoutPanel5.Controls.Add(this.panel57, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.panel58, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.panel59, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.panel60, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 1, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 324);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(578, 69);
            this.tableLayoutPanel5.TabIndex = 35;
            // 
            // panel57
            // 
            this.panel57.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel57.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel57.Controls.Add(this.comboBoxResidentAccessCard);
            this.panel57.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel57.Location = new System.Drawing.Point(0, 24);
            this.panel57.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel57.Name = "panel57";
            this.panel57.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel57.Size = new System.Drawing.Size(110, 31);
            this.panel57.TabIndex = 3;
            // 
            // comboBoxResidentAccessCard
            // 
            this.comboBoxResidentAccessCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxResidentAccessCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResidentAccessCard.FormattingEnabled = true;
            this.comboBoxResidentAccessCard.Location = new System.Drawing.Point(2, 1);
            this.comboBoxResidentAccessCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxResidentAccessCard.Name = "comboBoxResidentAccessCard";
            this.comboBoxResidentAccessCard.Size = new System.Drawing.Size(108, 29);
            this.comboBoxResidentAccessCard.TabIndex = 0;
            this.comboBoxResidentAccessCard.DropDown += new System.EventHandler(this.comboBoxResidentAccessCard_Enter);
            this.comboBoxResidentAccessCard.TextChanged += new System.EventHandler(this.comboBoxCards_TextChanged);
            this.comboBoxResidentAccessCard.Enter += new System.EventHandler(this.comboBoxResidentAccessCard_Enter);
            this.comboBoxResidentAccessCard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCards_KeyDown);
            // 
            // panel58
            // 
            this.panel58.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel58.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel58.Controls.Add(this.panel72);
            this.panel58.Location = new System.Drawing.Point(208, 0);
            this.panel58.Margin = new System.Windows.Forms.Padding(0);
            this.panel58.Name = "panel58";
            this.panel58.Padding = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel5.SetRowSpan(this.panel58, 3);
            this.panel58.Size = new System.Drawing.Size(370, 69);
            this.panel58.TabIndex = 2;
            // 
            // panel72
            // 
            this.panel72.Controls.Add(this.buttonResidentAssignCard);
            this.panel72.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel72.Location = new System.Drawing.Point(256, 2);
            this.panel72.Name = "panel72";
            this.panel72.Padding = new System.Windows.Forms.Padding(4, 19, 0, 8);
            this.panel72.Size = new System.Drawing.Size(112, 65);
            this.panel72.TabIndex = 23;
            // 
            // buttonResidentAssignCard
            // 
            this.buttonResidentAssignCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonResidentAssignCard.Image = ((System.Drawing.Image)(resources.GetObject("buttonResidentAssignCard.Image")));
            this.buttonResidentAssignCard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonResidentAssignCard.Location = new System.Drawing.Point(4, 19);
            this.buttonResidentAssignCard.Name = "buttonResidentAssignCard";
            this.buttonResidentAssignCard.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonResidentAssignCard.Size = new System.Drawing.Size(108, 38);
            this.buttonResidentAssignCard.TabIndex = 0;
            this.buttonResidentAssignCard.Text = "Uložit";
            this.buttonResidentAssignCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonResidentAssignCard.UseVisualStyleBackColor = true;
            this.buttonResidentAssignCard.Click += new System.EventHandler(this.buttonResidentAssignCard_Click);
            // 
            // panel59
            // 
            this.panel59.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel59.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel59.Controls.Add(this.labelResidentExpiration);
            this.panel59.Location = new System.Drawing.Point(111, 0);
            this.panel59.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel59.Name = "panel59";
            this.panel59.Padding = new System.Windows.Forms.Padding(2);
            this.panel59.Size = new System.Drawing.Size(96, 24);
            this.panel59.TabIndex = 1;
            // 
            // labelResidentExpiration
            // 
            this.labelResidentExpiration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentExpiration.Location = new System.Drawing.Point(2, 2);
            this.labelResidentExpiration.Name = "labelResidentExpiration";
            this.labelResidentExpiration.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.labelResidentExpiration.Size = new System.Drawing.Size(92, 20);
            this.labelResidentExpiration.TabIndex = 4;
            this.labelResidentExpiration.Text = "Platnost oprávnění";
            this.labelResidentExpiration.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel60
            // 
            this.panel60.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel60.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel60.Controls.Add(this.label13);
            this.panel60.Location = new System.Drawing.Point(0, 0);
            this.panel60.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel60.Name = "panel60";
            this.panel60.Padding = new System.Windows.Forms.Padding(2);
            this.panel60.Size = new System.Drawing.Size(110, 24);
            this.panel60.TabIndex = 0;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(2, 2);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(106, 20);
            this.label13.TabIndex = 0;
            this.label13.Text = "Karta";
            this.label13.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.labelResidentPermissionExpiration, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.labelResidentPermissionValidFrom, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.labelDash, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(111, 24);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.Size = new System.Drawing.Size(97, 32);
            this.tableLayoutPanel6.TabIndex = 6;
            // 
            // labelResidentPermissionExpiration
            // 
            this.labelResidentPermissionExpiration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelResidentPermissionExpiration.BackColor = System.Drawing.Color.White;
            this.labelResidentPermissionExpiration.Location = new System.Drawing.Point(62, 0);
            this.labelResidentPermissionExpiration.Margin = new System.Windows.Forms.Padding(0);
            this.labelResidentPermissionExpiration.Name = "labelResidentPermissionExpiration";
            this.labelResidentPermissionExpiration.Size = new System.Drawing.Size(35, 32);
            this.labelResidentPermissionExpiration.TabIndex = 8;
            this.labelResidentPermissionExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelResidentPermissionValidFrom
            // 
            this.labelResidentPermissionValidFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelResidentPermissionValidFrom.BackColor = System.Drawing.Color.White;
            this.labelResidentPermissionValidFrom.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.labelResidentPermissionValidFrom.Location = new System.Drawing.Point(12, 0);
            this.labelResidentPermissionValidFrom.Margin = new System.Windows.Forms.Padding(0);
            this.labelResidentPermissionValidFrom.Name = "labelResidentPermissionValidFrom";
            this.labelResidentPermissionValidFrom.Size = new System.Drawing.Size(35, 32);
            this.labelResidentPermissionValidFrom.TabIndex = 6;
            this.labelResidentPermissionValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDash
            // 
            this.labelDash.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDash.AutoSize = true;
            this.labelDash.Location = new System.Drawing.Point(50, 0);
            this.labelDash.Name = "labelDash";
            this.labelDash.Size = new System.Drawing.Size(9, 32);
            this.labelDash.TabIndex = 7;
            this.labelDash.Text = "-";
            this.labelDash.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel54
            // 
            this.panel54.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel54.Location = new System.Drawing.Point(0, 316);
            this.panel54.Name = "panel54";
            this.panel54.Size = new System.Drawing.Size(578, 8);
            this.panel54.TabIndex = 33;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.SteelBlue;
            this.label10.Dock = System.Windows.Forms.DockStyle.Top;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(0, 293);
            this.label10.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(578, 23);
            this.label10.TabIndex = 34;
            this.label10.Text = "Náhradní karta";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel53
            // 
            this.panel53.Controls.Add(this.panel29);
            this.panel53.Controls.Add(this.panelResidentPersonalDocumentsInfo);
            this.panel53.Controls.Add(this.panel10);
            this.panel53.Controls.Add(this.panelReleaseCards);
            this.panel53.Controls.Add(this.panel67);
            this.panel53.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel53.Location = new System.Drawing.Point(0, 239);
            this.panel53.Name = "panel53";
            this.panel53.Padding = new System.Windows.Forms.Padding(4, 6, 0, 8);
            this.panel53.Size = new System.Drawing.Size(578, 54);
            this.panel53.TabIndex = 30;
            // 
            // panel29
            // 
            this.panel29.Controls.Add(this.buttonCancelResident);
            this.panel29.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel29.Location = new System.Drawing.Point(130, 6);
            this.panel29.Name = "panel29";
            this.panel29.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel29.Size = new System.Drawing.Size(112, 40);
            this.panel29.TabIndex = 27;
            // 
            // buttonCancelResident
            // 
            this.buttonCancelResident.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancelResident.Image = global::APSAdministrator.VIS.Properties.Resources.GT_Cross_Red_16;
            this.buttonCancelResident.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancelResident.Location = new System.Drawing.Point(2, 2);
            this.buttonCancelResident.Name = "buttonCancelResident";
            this.buttonCancelResident.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonCancelResident.Size = new System.Drawing.Size(108, 38);
            this.buttonCancelResident.TabIndex = 0;
            this.buttonCancelResident.Text = "Zrušit";
            this.buttonCancelResident.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancelResident.UseVisualStyleBackColor = true;
            this.buttonCancelResident.Click += new System.EventHandler(this.buttonCancelResident_Click);
            // 
            // panelResidentPersonalDocumentsInfo
            // 
            this.panelResidentPersonalDocumentsInfo.Controls.Add(this.linkLabelResidentPersonalDocumentInfo);
            this.panelResidentPersonalDocumentsInfo.Controls.Add(this.pictureBoxResidentPersonalDocumentsInfo);
            this.panelResidentPersonalDocumentsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResidentPersonalDocumentsInfo.Location = new System.Drawing.Point(4, 6);
            this.panelResidentPersonalDocumentsInfo.Name = "panelResidentPersonalDocumentsInfo";
            this.panelResidentPersonalDocumentsInfo.Size = new System.Drawing.Size(238, 40);
            this.panelResidentPersonalDocumentsInfo.TabIndex = 24;
            this.panelResidentPersonalDocumentsInfo.Visible = false;
            // 
            // linkLabelResidentPersonalDocumentInfo
            // 
            this.linkLabelResidentPersonalDocumentInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelResidentPersonalDocumentInfo.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLabelResidentPersonalDocumentInfo.Location = new System.Drawing.Point(32, 0);
            this.linkLabelResidentPersonalDocumentInfo.Name = "linkLabelResidentPersonalDocumentInfo";
            this.linkLabelResidentPersonalDocumentInfo.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.linkLabelResidentPersonalDocumentInfo.Size = new System.Drawing.Size(206, 40);
            this.linkLabelResidentPersonalDocumentInfo.TabIndex = 1;
            this.linkLabelResidentPersonalDocumentInfo.TabStop = true;
            this.linkLabelResidentPersonalDocumentInfo.Text = "Osobnímu listu je přiřazeno více dokladů (zobrazit)";
            this.linkLabelResidentPersonalDocumentInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelResidentPersonalDocumentInfo.Click += new System.EventHandler(this.linkLabelResidentPersonalDocumentInfo_Click);
            // 
            // pictureBoxResidentPersonalDocumentsInfo
            // 
            this.pictureBoxResidentPersonalDocumentsInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxResidentPersonalDocumentsInfo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxResidentPersonalDocumentsInfo.Image")));
            this.pictureBoxResidentPersonalDocumentsInfo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxResidentPersonalDocumentsInfo.Name = "pictureBoxResidentPersonalDocumentsInfo";
            this.pictureBoxResidentPersonalDocumentsInfo.Size = new System.Drawing.Size(32, 40);
            this.pictureBoxResidentPersonalDocumentsInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxResidentPersonalDocumentsInfo.TabIndex = 0;
            this.pictureBoxResidentPersonalDocumentsInfo.TabStop = false;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.buttonSetResidentArea);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(242, 6);
            this.panel10.Name = "panel10";
            this.panel10.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel10.Size = new System.Drawing.Size(112, 40);
            this.panel10.TabIndex = 26;
            // 
            // buttonSetResidentArea
            // 
            this.buttonSetResidentArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetResidentArea.Image = ((System.Drawing.Image)(resources.GetObject("buttonSetResidentArea.Image")));
            this.buttonSetResidentArea.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSetResidentArea.Location = new System.Drawing.Point(2, 2);
            this.buttonSetResidentArea.Name = "buttonSetResidentArea";
            this.buttonSetResidentArea.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonSetResidentArea.Size = new System.Drawing.Size(108, 38);
            this.buttonSetResidentArea.TabIndex = 0;
            this.buttonSetResidentArea.Text = "Nastavit...";
            this.buttonSetResidentArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSetResidentArea.UseVisualStyleBackColor = true;
            this.buttonSetResidentArea.Click += new System.EventHandler(this.buttonSetResidentArea_Click);
            // 
            // panelReleaseCards
            // 
            this.panelReleaseCards.Controls.Add(this.buttonReleaseCards);
            this.panelReleaseCards.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelReleaseCards.Location = new System.Drawing.Point(354, 6);
            this.panelReleaseCards.Name = "panelReleaseCards";
            this.panelReleaseCards.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panelReleaseCards.Size = new System.Drawing.Size(112, 40);
            this.panelReleaseCards.TabIndex = 25;
            // 
            // buttonReleaseCards
            // 
            this.buttonReleaseCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReleaseCards.Enabled = false;
            this.buttonReleaseCards.Image = ((System.Drawing.Image)(resources.GetObject("buttonReleaseCards.Image")));
            this.buttonReleaseCards.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonReleaseCards.Location = new System.Drawing.Point(2, 2);
            this.buttonReleaseCards.Name = "buttonReleaseCards";
            this.buttonReleaseCards.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonReleaseCards.Size = new System.Drawing.Size(108, 38);
            this.buttonReleaseCards.TabIndex = 0;
            this.buttonReleaseCards.Text = "Uvolnit...";
            this.buttonReleaseCards.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonReleaseCards.UseVisualStyleBackColor = true;
            this.buttonReleaseCards.Click += new System.EventHandler(this.buttonReleaseCards_Click);
            // 
            // panel67
            // 
            this.panel67.Controls.Add(this.buttonResidentFind);
            this.panel67.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel67.Location = new System.Drawing.Point(466, 6);
            this.panel67.Name = "panel67";
            this.panel67.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel67.Size = new System.Drawing.Size(112, 40);
            this.panel67.TabIndex = 23;
            // 
            // buttonResidentFind
            // 
            this.buttonResidentFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonResidentFind.Image = ((System.Drawing.Image)(resources.GetObject("buttonResidentFind.Image")));
            this.buttonResidentFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonResidentFind.Location = new System.Drawing.Point(2, 2);
            this.buttonResidentFind.Name = "buttonResidentFind";
            this.buttonResidentFind.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonResidentFind.Size = new System.Drawing.Size(108, 38);
            this.buttonResidentFind.TabIndex = 0;
            this.buttonResidentFind.Text = "Hledat...";
            this.buttonResidentFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonResidentFind.UseVisualStyleBackColor = true;
            this.buttonResidentFind.Click += new System.EventHandler(this.buttonResidentFind_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel4.Controls.Add(this.panel65, 3, 7);
            this.tableLayoutPanel4.Controls.Add(this.panel63, 2, 7);
            this.tableLayoutPanel4.Controls.Add(this.panel56, 1, 7);
            this.tableLayoutPanel4.Controls.Add(this.panel49, 3, 6);
            this.tableLayoutPanel4.Controls.Add(this.panel38, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel70, 3, 4);
            this.tableLayoutPanel4.Controls.Add(this.panel69, 2, 4);
            this.tableLayoutPanel4.Controls.Add(this.panel68, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.panel66, 3, 5);
            this.tableLayoutPanel4.Controls.Add(this.panel37, 3, 3);
            this.tableLayoutPanel4.Controls.Add(this.panel39, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.panel41, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.panel43, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.panel44, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.panel45, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.panel46, 3, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel47, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel48, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel50, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel51, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel52, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.panel62, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.panel64, 2, 5);
            this.tableLayoutPanel4.Controls.Add(this.pictureBoxResidentPhoto, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel40, 1, 6);
            this.tableLayoutPanel4.Controls.Add(this.panel42, 2, 6);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 23);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 8;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(578, 216);
            this.tableLayoutPanel4.TabIndex = 29;
            // 
            // panel65
            // 
            this.panel65.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel65.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel65.Controls.Add(this.comboBoxResidentPersonalDocumentType);
            this.panel65.Location = new System.Drawing.Point(437, 186);
            this.panel65.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel65.Name = "panel65";
            this.panel65.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel65.Size = new System.Drawing.Size(141, 29);
            this.panel65.TabIndex = 24;
            // 
            // comboBoxResidentPersonalDocumentType
            // 
            this.comboBoxResidentPersonalDocumentType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxResidentPersonalDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResidentPersonalDocumentType.FormattingEnabled = true;
            this.comboBoxResidentPersonalDocumentType.Location = new System.Drawing.Point(2, 2);
            this.comboBoxResidentPersonalDocumentType.Name = "comboBoxResidentPersonalDocumentType";
            this.comboBoxResidentPersonalDocumentType.Size = new System.Drawing.Size(137, 25);
            this.comboBoxResidentPersonalDocumentType.TabIndex = 1;
            this.comboBoxResidentPersonalDocumentType.SelectedIndexChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.comboBoxResidentPersonalDocumentType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel63
            // 
            this.panel63.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel63.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel63.Controls.Add(this.comboBoxResidentIssuingState);
            this.panel63.Location = new System.Drawing.Point(299, 186);
            this.panel63.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel63.Name = "panel63";
            this.panel63.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel63.Size = new System.Drawing.Size(138, 29);
            this.panel63.TabIndex = 23;
            // 
            // comboBoxResidentIssuingState
            // 
            this.comboBoxResidentIssuingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxResidentIssuingState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResidentIssuingState.FormattingEnabled = true;
            this.comboBoxResidentIssuingState.Location = new System.Drawing.Point(2, 2);
            this.comboBoxResidentIssuingState.Name = "comboBoxResidentIssuingState";
            this.comboBoxResidentIssuingState.Size = new System.Drawing.Size(134, 25);
            this.comboBoxResidentIssuingState.TabIndex = 0;
            this.comboBoxResidentIssuingState.SelectedIndexChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.comboBoxResidentIssuingState.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel56
            // 
            this.panel56.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel56.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel56.Controls.Add(this.textBoxResidentDocumentNumber);
            this.panel56.Location = new System.Drawing.Point(161, 186);
            this.panel56.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel56.Name = "panel56";
            this.panel56.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel56.Size = new System.Drawing.Size(138, 29);
            this.panel56.TabIndex = 22;
            // 
            // textBoxResidentDocumentNumber
            // 
            this.textBoxResidentDocumentNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentDocumentNumber.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentDocumentNumber.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentDocumentNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentDocumentNumber.Name = "textBoxResidentDocumentNumber";
            this.textBoxResidentDocumentNumber.Size = new System.Drawing.Size(134, 28);
            this.textBoxResidentDocumentNumber.TabIndex = 1;
            this.textBoxResidentDocumentNumber.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentDocumentNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel49
            // 
            this.panel49.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel49.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel49.Controls.Add(this.labelResidentDocumentType);
            this.panel49.Location = new System.Drawing.Point(437, 162);
            this.panel49.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel49.Name = "panel49";
            this.panel49.Padding = new System.Windows.Forms.Padding(2);
            this.panel49.Size = new System.Drawing.Size(140, 24);
            this.panel49.TabIndex = 17;
            // 
            // labelResidentDocumentType
            // 
            this.labelResidentDocumentType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentDocumentType.Location = new System.Drawing.Point(2, 2);
            this.labelResidentDocumentType.Name = "labelResidentDocumentType";
            this.labelResidentDocumentType.Size = new System.Drawing.Size(136, 20);
            this.labelResidentDocumentType.TabIndex = 7;
            this.labelResidentDocumentType.Text = "Typ";
            this.labelResidentDocumentType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel38
            // 
            this.panel38.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel38.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel38.Controls.Add(this.labelResidentPhoto);
            this.panel38.Location = new System.Drawing.Point(0, 0);
            this.panel38.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel38.Name = "panel38";
            this.panel38.Padding = new System.Windows.Forms.Padding(2);
            this.panel38.Size = new System.Drawing.Size(160, 24);
            this.panel38.TabIndex = 19;
            // 
            // labelResidentPhoto
            // 
            this.labelResidentPhoto.BackColor = System.Drawing.Color.Transparent;
            this.labelResidentPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentPhoto.Location = new System.Drawing.Point(2, 2);
            this.labelResidentPhoto.Name = "labelResidentPhoto";
            this.labelResidentPhoto.Size = new System.Drawing.Size(156, 20);
            this.labelResidentPhoto.TabIndex = 0;
            this.labelResidentPhoto.Text = "Fotografie";
            this.labelResidentPhoto.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel70
            // 
            this.panel70.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel70.Controls.Add(this.labelResidentEmail);
            this.panel70.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel70.Location = new System.Drawing.Point(437, 108);
            this.panel70.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel70.Name = "panel70";
            this.panel70.Padding = new System.Windows.Forms.Padding(2);
            this.panel70.Size = new System.Drawing.Size(140, 24);
            this.panel70.TabIndex = 18;
            // 
            // labelResidentEmail
            // 
            this.labelResidentEmail.Location = new System.Drawing.Point(2, 2);
            this.labelResidentEmail.Name = "labelResidentEmail";
            this.labelResidentEmail.Size = new System.Drawing.Size(134, 20);
            this.labelResidentEmail.TabIndex = 7;
            this.labelResidentEmail.Text = "E-mail";
            this.labelResidentEmail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel69
            // 
            this.panel69.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel69.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel69.Controls.Add(this.labelResidentMobile);
            this.panel69.Location = new System.Drawing.Point(299, 108);
            this.panel69.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel69.Name = "panel69";
            this.panel69.Padding = new System.Windows.Forms.Padding(2);
            this.panel69.Size = new System.Drawing.Size(137, 24);
            this.panel69.TabIndex = 17;
            // 
            // labelResidentMobile
            // 
            this.labelResidentMobile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentMobile.Location = new System.Drawing.Point(2, 2);
            this.labelResidentMobile.Name = "labelResidentMobile";
            this.labelResidentMobile.Size = new System.Drawing.Size(133, 20);
            this.labelResidentMobile.TabIndex = 7;
            this.labelResidentMobile.Text = "Mobilní telefon";
            this.labelResidentMobile.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel68
            // 
            this.panel68.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel68.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel68.Controls.Add(this.labelResidentPhone);
            this.panel68.Location = new System.Drawing.Point(161, 108);
            this.panel68.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel68.Name = "panel68";
            this.panel68.Padding = new System.Windows.Forms.Padding(2);
            this.panel68.Size = new System.Drawing.Size(137, 24);
            this.panel68.TabIndex = 16;
            // 
            // labelResidentPhone
            // 
            this.labelResidentPhone.Location = new System.Drawing.Point(2, 2);
            this.labelResidentPhone.Name = "labelResidentPhone";
            this.labelResidentPhone.Size = new System.Drawing.Size(67, 20);
            this.labelResidentPhone.TabIndex = 7;
            this.labelResidentPhone.Text = "Telefon";
            this.labelResidentPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel66
            // 
            this.panel66.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel66.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel66.Controls.Add(this.textBoxResidentEmail);
            this.panel66.Location = new System.Drawing.Point(437, 132);
            this.panel66.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel66.Name = "panel66";
            this.panel66.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel66.Size = new System.Drawing.Size(141, 29);
            this.panel66.TabIndex = 16;
            // 
            // textBoxResidentEmail
            // 
            this.textBoxResidentEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentEmail.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentEmail.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentEmail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentEmail.Name = "textBoxResidentEmail";
            this.textBoxResidentEmail.Size = new System.Drawing.Size(137, 28);
            this.textBoxResidentEmail.TabIndex = 1;
            this.textBoxResidentEmail.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel37
            // 
            this.panel37.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel37.Controls.Add(this.textBoxResidentFunction);
            this.panel37.Location = new System.Drawing.Point(437, 78);
            this.panel37.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel37.Name = "panel37";
            this.panel37.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel37.Size = new System.Drawing.Size(141, 29);
            this.panel37.TabIndex = 11;
            // 
            // textBoxResidentFunction
            // 
            this.textBoxResidentFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentFunction.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentFunction.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentFunction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentFunction.Name = "textBoxResidentFunction";
            this.textBoxResidentFunction.Size = new System.Drawing.Size(137, 28);
            this.textBoxResidentFunction.TabIndex = 0;
            this.textBoxResidentFunction.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentFunction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel39
            // 
            this.panel39.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel39.Controls.Add(this.textBoxResidentWorkplace);
            this.panel39.Location = new System.Drawing.Point(299, 78);
            this.panel39.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel39.Name = "panel39";
            this.panel39.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel39.Size = new System.Drawing.Size(137, 29);
            this.panel39.TabIndex = 10;
            // 
            // textBoxResidentWorkplace
            // 
            this.textBoxResidentWorkplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentWorkplace.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentWorkplace.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentWorkplace.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentWorkplace.Name = "textBoxResidentWorkplace";
            this.textBoxResidentWorkplace.Size = new System.Drawing.Size(135, 28);
            this.textBoxResidentWorkplace.TabIndex = 0;
            this.textBoxResidentWorkplace.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentWorkplace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel41
            // 
            this.panel41.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel41.Controls.Add(this.textBoxResidentPersonalNumber);
            this.panel41.Location = new System.Drawing.Point(161, 78);
            this.panel41.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel41.Name = "panel41";
            this.panel41.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel41.Size = new System.Drawing.Size(137, 29);
            this.panel41.TabIndex = 9;
            // 
            // textBoxResidentPersonalNumber
            // 
            this.textBoxResidentPersonalNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentPersonalNumber.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentPersonalNumber.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentPersonalNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentPersonalNumber.Name = "textBoxResidentPersonalNumber";
            this.textBoxResidentPersonalNumber.Size = new System.Drawing.Size(135, 28);
            this.textBoxResidentPersonalNumber.TabIndex = 0;
            this.textBoxResidentPersonalNumber.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentPersonalNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel43
            // 
            this.panel43.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel43.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel43.Controls.Add(this.labelResidentFunction);
            this.panel43.Location = new System.Drawing.Point(437, 54);
            this.panel43.Margin = new System.Windows.Forms.Padding(0);
            this.panel43.Name = "panel43";
            this.panel43.Padding = new System.Windows.Forms.Padding(2);
            this.panel43.Size = new System.Drawing.Size(141, 24);
            this.panel43.TabIndex = 8;
            // 
            // labelResidentFunction
            // 
            this.labelResidentFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentFunction.Location = new System.Drawing.Point(2, 2);
            this.labelResidentFunction.Name = "labelResidentFunction";
            this.labelResidentFunction.Size = new System.Drawing.Size(137, 20);
            this.labelResidentFunction.TabIndex = 8;
            this.labelResidentFunction.Text = "Funkce";
            this.labelResidentFunction.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel44
            // 
            this.panel44.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel44.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel44.Controls.Add(this.labelResidentWorkplace);
            this.panel44.Location = new System.Drawing.Point(299, 54);
            this.panel44.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel44.Name = "panel44";
            this.panel44.Padding = new System.Windows.Forms.Padding(2);
            this.panel44.Size = new System.Drawing.Size(137, 24);
            this.panel44.TabIndex = 7;
            // 
            // labelResidentWorkplace
            // 
            this.labelResidentWorkplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentWorkplace.Location = new System.Drawing.Point(2, 2);
            this.labelResidentWorkplace.Name = "labelResidentWorkplace";
            this.labelResidentWorkplace.Size = new System.Drawing.Size(133, 20);
            this.labelResidentWorkplace.TabIndex = 10;
            this.labelResidentWorkplace.Text = "Firma / pracoviště";
            this.labelResidentWorkplace.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel45
            // 
            this.panel45.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel45.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel45.Controls.Add(this.labelResidentPersonalNumber);
            this.panel45.Location = new System.Drawing.Point(161, 54);
            this.panel45.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel45.Name = "panel45";
            this.panel45.Padding = new System.Windows.Forms.Padding(2);
            this.panel45.Size = new System.Drawing.Size(137, 24);
            this.panel45.TabIndex = 6;
            // 
            // labelResidentPersonalNumber
            // 
            this.labelResidentPersonalNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelResidentPersonalNumber.Location = new System.Drawing.Point(2, 2);
            this.labelResidentPersonalNumber.Name = "labelResidentPersonalNumber";
            this.labelResidentPersonalNumber.Size = new System.Drawing.Size(133, 20);
            this.labelResidentPersonalNumber.TabIndex = 7;
            this.labelResidentPersonalNumber.Text = "Osobní číslo";
            this.labelResidentPersonalNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel46
            // 
            this.panel46.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel46.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel46.Controls.Add(this.textBoxResidentTitle);
            this.panel46.Location = new System.Drawing.Point(437, 24);
            this.panel46.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel46.Name = "panel46";
            this.panel46.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel46.Size = new System.Drawing.Size(141, 29);
            this.panel46.TabIndex = 5;
            // 
            // textBoxResidentTitle
            // 
            this.textBoxResidentTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentTitle.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentTitle.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentTitle.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxResidentTitle.Name = "textBoxResidentTitle";
            this.textBoxResidentTitle.Size = new System.Drawing.Size(137, 28);
            this.textBoxResidentTitle.TabIndex = 1;
            this.textBoxResidentTitle.TextChanged += new System.EventHandler(this.textBoxResident_TextChanged);
            this.textBoxResidentTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxResident_KeyDown);
            // 
            // panel47
            // 
            this.panel47.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel47.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel47.Controls.Add(this.textBoxResidentFirstName);
            this.panel47.Location = new System.Drawing.Point(299, 24);
            this.panel47.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel47.Name = "panel47";
            this.panel47.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel47.Size = new System.Drawing.Size(137, 29);
            this.panel47.TabIndex = 4;
            // 
            // textBoxResidentFirstName
            // 
            this.textBoxResidentFirstName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResidentFirstName.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.textBoxResidentFirstName.Location = new System.Drawing.Point(2, 1);
            this.textBoxResidentFirstName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        }
    }
}
