/*
 * Builds the MainWindow layout: creates every control, suspends layout on each container,
 * configures the visitor entry panel and wires its event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using APS400nAdministrator;
using System.Threading;
using APS400nAdministrator.Database;
using APSAdministrator.CardDesigner;
using APSAdministrator.Controls;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Utils;
using APSAdministrator.GT.Database;
using CodersLab.Windows.Controls;
using System.Linq.Expressions;
using System.Drawing.Drawing2D;
using TF.Winform.Translations;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, ITranslatable
    {        
        

        /// <summary>
        /// Configuration stops partway through labelPersonalDocuments and continues in
        /// InitializeComponentPart2 through Part5, called in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelVisitor = new System.Windows.Forms.Panel();
            this.panelVisit = new System.Windows.Forms.Panel();
            this.buttonVisitorSaveAndPrint = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel26 = new System.Windows.Forms.Panel();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel23 = new System.Windows.Forms.Panel();
            this.dateTimePickerCardExpirationDate = new System.Windows.Forms.DateTimePicker();
            this.panel24 = new System.Windows.Forms.Panel();
            this.comboBoxPaths = new System.Windows.Forms.ComboBox();
            this.panel25 = new System.Windows.Forms.Panel();
            this.comboBoxCards = new System.Windows.Forms.ComboBox();
            this.panel27 = new System.Windows.Forms.Panel();
            this.labelValidUntil = new System.Windows.Forms.Label();
            this.panel35 = new System.Windows.Forms.Panel();
            this.labelTarget = new System.Windows.Forms.Label();
            this.panel36 = new System.Windows.Forms.Panel();
            this.labelAccessCard = new System.Windows.Forms.Label();
            this.dateTimePickerCardExpirationTime = new System.Windows.Forms.DateTimePicker();
            this.labelVisitorPIN = new System.Windows.Forms.Label();
            this.textBoxVisitorPIN = new System.Windows.Forms.TextBox();
            this.labelVisit = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel21 = new System.Windows.Forms.Panel();
            this.listViewAssignedDocuments = new System.Windows.Forms.ListView();
            this.columnHeaderDocumentNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIssuingState = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDocumentType = new System.Windows.Forms.ColumnHeader();
            this.panel22 = new System.Windows.Forms.Panel();
            this.buttonRemoveDocument = new System.Windows.Forms.Button();
            this.panel20 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxPersonalDocumentType = new System.Windows.Forms.ComboBox();
            this.comboBoxPersonalDocumentIssuingState = new System.Windows.Forms.ComboBox();
            this.panel30 = new System.Windows.Forms.Panel();
            this.textBoxPersonalDocumentNumber = new System.Windows.Forms.TextBox();
            this.panel31 = new System.Windows.Forms.Panel();
            this.buttonFindPersonalDocument = new System.Windows.Forms.Button();
            this.panel32 = new System.Windows.Forms.Panel();
            this.labelPersonalDocumentType = new System.Windows.Forms.Label();
            this.panel33 = new System.Windows.Forms.Panel();
            this.labelPersonalDocumentIssuingState = new System.Windows.Forms.Label();
            this.panel34 = new System.Windows.Forms.Panel();
            this.labelPersonalDocumentNumber = new System.Windows.Forms.Label();
            this.labelPersonalDocuments = new System.Windows.Forms.Label();
            this.panel19 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxVisitorFoto = new System.Windows.Forms.PictureBox();
            this.contextMenuStripPortrait = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nastavitFotografiiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel28 = new System.Windows.Forms.Panel();
            this.labelVisitorFoto = new System.Windows.Forms.Label();
            this.comboBoxTitle = new System.Windows.Forms.ComboBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.panel18 = new System.Windows.Forms.Panel();
            this.buttonFindTelephone = new System.Windows.Forms.Button();
            this.panel15 = new System.Windows.Forms.Panel();
            this.textBoxEMail = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonFindEMail = new System.Windows.Forms.Button();
            this.panel14 = new System.Windows.Forms.Panel();
            this.textBoxCompany = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonFindCompany = new System.Windows.Forms.Button();
            this.panel13 = new System.Windows.Forms.Panel();
            this.labelPhhone = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.labelEMail = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.labelCompany = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.buttonFindLastName = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelLastName = new System.Windows.Forms.Label();
            this.labelVisitor = new System.Windows.Forms.Label();
            this.toggleTimer = new System.Windows.Forms.Timer(this.components);
            this.panelTopMenu = new System.Windows.Forms.Panel();
            this.panelUserEvents = new System.Windows.Forms.Panel();
            this.panelUserEventsInner = new System.Windows.Forms.Panel();
            this.panelUsereventsContainer = new System.Windows.Forms.Panel();
            this.panelUserEventsButtons = new System.Windows.Forms.Panel();
            this.panelUserEventsHint = new System.Windows.Forms.Panel();
            this.labelAssignedUserEventsHint = new System.Windows.Forms.Label();
            this.panelClock = new System.Windows.Forms.Panel();
            this.panelClockInner = new System.Windows.Forms.Panel();
            this.panelClockDisplay = new System.Windows.Forms.Panel();
            this.panelClockActive = new System.Windows.Forms.Panel();
            this.panelClockContainer = new System.Windows.Forms.Panel();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelClockHourMin = new System.Windows.Forms.Label();
            this.labelClockSecs = new System.Windows.Forms.Label();
            this.labelClockAMPM = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelAPSServerStatus = new System.Windows.Forms.Label();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.panelControlButtonsContainer = new System.Windows.Forms.Panel();
            this.panelControlButtons = new System.Windows.Forms.Panel();
            this.panelControlButtonsHint = new System.Windows.Forms.Panel();
            this.labelControlButtonsHint = new System.Windows.Forms.Label();
            this.panelMenuButtons = new System.Windows.Forms.Panel();
            this.panelOperatingModeButtons = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonPrintPanel = new System.Windows.Forms.Button();
            this.buttonAPSKey = new System.Windows.Forms.Button();
            this.buttonEHS = new System.Windows.Forms.Button();
            this.buttonOfflinePhoto = new System.Windows.Forms.Button();
            this.buttonResident = new System.Windows.Forms.Button();
            this.buttonNewVisit = new System.Windows.Forms.Button();
            this.buttonProgram = new System.Windows.Forms.Button();
            this.panelOperatingModeActive = new System.Windows.Forms.Panel();
            this.labelButtonsHint = new System.Windows.Forms.Label();
            this.pictureBoxMicroreader = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelCardPrint = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCardPrint = new System.Windows.Forms.TableLayoutPanel();
            this.panel79 = new System.Windows.Forms.Panel();
            this.comboBoxCardPrintCard = new System.Windows.Forms.ComboBox();
            this.panel81 = new System.Windows.Forms.Panel();
            this.labelCardPrintCard = new System.Windows.Forms.Label();
            this.buttonPrintCard = new System.Windows.Forms.Button();
            this.labelCardPrint = new System.Windows.Forms.Label();
            this.panelAPSKey = new System.Windows.Forms.Panel();
            this.splitContainerAPSKey = new System.Windows.Forms.SplitContainer();
            this.dataGridViewAPSKeyCards = new System.Windows.Forms.DataGridView();
            this.columnAPSKeyCardPersonName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAPSKeyCardCardName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAPSKeyCardStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewAPSKeyModules = new System.Windows.Forms.DataGridView();
            this.ColumnAPSKeyReaderName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAPSKeyReaderSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.labelAPSKey = new System.Windows.Forms.Label();
            this.panelResident = new System.Windows.Forms.Panel();
            this.panelRentableItems = new System.Windows.Forms.Panel();
            this.listViewRentedItems = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.panelRentableItemsButtonsContainer = new System.Windows.Forms.Panel();
            this.buttonReturnItems = new System.Windows.Forms.Button();
            this.buttonRentItem = new System.Windows.Forms.Button();
            this.labelRentableItems = new System.Windows.Forms.Label();
            this.dataGridViewAssignedSpareCards = new System.Windows.Forms.DataGridView();
            this.ColumnCardLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWorkplace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMobile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripAssignedSpareCards = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.releaseCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelAssignedSpareCardsError = new System.Windows.Forms.Label();
            this.labelAssignedSpareCards = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.panel57 = new System.Windows.Forms.Panel();
            this.comboBoxResidentAccessCard = new System.Windows.Forms.ComboBox();
            this.panel58 = new System.Windows.Forms.Panel();
            this.panel72 = new System.Windows.Forms.Panel();
            this.buttonResidentAssignCard = new System.Windows.Forms.Button();
            this.panel59 = new System.Windows.Forms.Panel();
            this.labelResidentExpiration = new System.Windows.Forms.Label();
            this.panel60 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.labelResidentPermissionExpiration = new System.Windows.Forms.Label();
            this.labelResidentPermissionValidFrom = new System.Windows.Forms.Label();
            this.labelDash = new System.Windows.Forms.Label();
            this.panel54 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.panel53 = new System.Windows.Forms.Panel();
            this.panel29 = new System.Windows.Forms.Panel();
            this.buttonCancelResident = new System.Windows.Forms.Button();
            this.panelResidentPersonalDocumentsInfo = new System.Windows.Forms.Panel();
            this.linkLabelResidentPersonalDocumentInfo = new System.Windows.Forms.LinkLabel();
            this.pictureBoxResidentPersonalDocumentsInfo = new System.Windows.Forms.PictureBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.buttonSetResidentArea = new System.Windows.Forms.Button();
            this.panelReleaseCards = new System.Windows.Forms.Panel();
            this.buttonReleaseCards = new System.Windows.Forms.Button();
            this.panel67 = new System.Windows.Forms.Panel();
            this.buttonResidentFind = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.panel65 = new System.Windows.Forms.Panel();
            this.comboBoxResidentPersonalDocumentType = new System.Windows.Forms.ComboBox();
            this.panel63 = new System.Windows.Forms.Panel();
            this.comboBoxResidentIssuingState = new System.Windows.Forms.ComboBox();
            this.panel56 = new System.Windows.Forms.Panel();
            this.textBoxResidentDocumentNumber = new System.Windows.Forms.TextBox();
            this.panel49 = new System.Windows.Forms.Panel();
            this.labelResidentDocumentType = new System.Windows.Forms.Label();
            this.panel38 = new System.Windows.Forms.Panel();
            this.labelResidentPhoto = new System.Windows.Forms.Label();
            this.panel70 = new System.Windows.Forms.Panel();
            this.labelResidentEmail = new System.Windows.Forms.Label();
            this.panel69 = new System.Windows.Forms.Panel();
            this.labelResidentMobile = new System.Windows.Forms.Label();
            this.panel68 = new System.Windows.Forms.Panel();
            this.labelResidentPhone = new System.Windows.Forms.Label();
            this.panel66 = new System.Windows.Forms.Panel();
            this.textBoxResidentEmail = new System.Windows.Forms.TextBox();
            this.panel37 = new System.Windows.Forms.Panel();
            this.textBoxResidentFunction = new System.Windows.Forms.TextBox();
            this.panel39 = new System.Windows.Forms.Panel();
            this.textBoxResidentWorkplace = new System.Windows.Forms.TextBox();
            this.panel41 = new System.Windows.Forms.Panel();
            this.textBoxResidentPersonalNumber = new System.Windows.Forms.TextBox();
            this.panel43 = new System.Windows.Forms.Panel();
            this.labelResidentFunction = new System.Windows.Forms.Label();
            this.panel44 = new System.Windows.Forms.Panel();
            this.labelResidentWorkplace = new System.Windows.Forms.Label();
            this.panel45 = new System.Windows.Forms.Panel();
            this.labelResidentPersonalNumber = new System.Windows.Forms.Label();
            this.panel46 = new System.Windows.Forms.Panel();
            this.textBoxResidentTitle = new System.Windows.Forms.TextBox();
            this.panel47 = new System.Windows.Forms.Panel();
            this.textBoxResidentFirstName = new System.Windows.Forms.TextBox();
            this.panel48 = new System.Windows.Forms.Panel();
            this.textBoxResidentLastName = new System.Windows.Forms.TextBox();
            this.panel50 = new System.Windows.Forms.Panel();
            this.labelResidentTitle = new System.Windows.Forms.Label();
            this.panel51 = new System.Windows.Forms.Panel();
            this.labelResidentFirstName = new System.Windows.Forms.Label();
            this.panel52 = new System.Windows.Forms.Panel();
            this.labelResidentLastName = new System.Windows.Forms.Label();
            this.panel62 = new System.Windows.Forms.Panel();
            this.textBoxResidentPhone = new System.Windows.Forms.TextBox();
            this.panel64 = new System.Windows.Forms.Panel();
            this.textBoxResidentMobile = new System.Windows.Forms.TextBox();
            this.pictureBoxResidentPhoto = new System.Windows.Forms.PictureBox();
            this.panel40 = new System.Windows.Forms.Panel();
            this.labelResidentDocumentNumber = new System.Windows.Forms.Label();
            this.panel42 = new System.Windows.Forms.Panel();
            this.labelResidentDocumentIssuingState = new System.Windows.Forms.Label();
            this.labelResident = new System.Windows.Forms.Label();
            this.panelEHSContainer = new System.Windows.Forms.Panel();
            this.splitContainerEHSContractsAndMembers = new System.Windows.Forms.SplitContainer();
            this.panelEHSContracts = new System.Windows.Forms.Panel();
            this.listViewEHSContracts = new System.Windows.Forms.ListView();
            this.columnDodavatel = new System.Windows.Forms.ColumnHeader();
            this.columnNazev = new System.Windows.Forms.ColumnHeader();
            this.columnStav = new System.Windows.Forms.ColumnHeader();
            this.columnFirma = new System.Windows.Forms.ColumnHeader();
            this.columnOdpovednaOsoba = new System.Windows.Forms.ColumnHeader();
            this.columnZahajeni = new System.Windows.Forms.ColumnHeader();
            this.panelEHSContractSideMenu = new System.Windows.Forms.Panel();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.labelEHSKontrakty = new System.Windows.Forms.Label();
            this.panelEHSContractMembers = new System.Windows.Forms.Panel();
            this.listViewEHSContractMembers = new System.Windows.Forms.ListView();
            this.columnHeaderEHSMemberName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEHSMemberFrom = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEHSMemberTo = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEHSMemberStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEHSMemberCards = new System.Windows.Forms.ColumnHeader();
            this.panelEHSOsobySideMenu = new System.Windows.Forms.Panel();
            this.buttonEHSCards = new System.Windows.Forms.Button();
            this.pictureBoxEHSPortrait = new System.Windows.Forms.PictureBox();
            this.buttonEHSTakePicture = new System.Windows.Forms.Button();
            this.buttonEHSApplyTraining = new System.Windows.Forms.Button();
            this.labelEHSContractMembers = new System.Windows.Forms.Label();
            this.panelEHSIssueCardContainer = new System.Windows.Forms.Panel();
            this.panelEHSIssueCardButtonContainer = new System.Windows.Forms.Panel();
            this.buttonContractSaveAndPrint = new System.Windows.Forms.Button();
            this.buttonEHSIssueCardSave = new System.Windows.Forms.Button();
            this.tableLayoutPanelEHSIssueCard = new System.Windows.Forms.TableLayoutPanel();
            this.dateTimePickerEHSValidFromTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEHSValidToDate = new System.Windows.Forms.DateTimePicker();
            this.panel61 = new System.Windows.Forms.Panel();
            this.dateTimePickerEHSValidFromDate = new System.Windows.Forms.DateTimePicker();
            this.panel73 = new System.Windows.Forms.Panel();
            this.comboBoxEHSCard = new System.Windows.Forms.ComboBox();
            this.panelEHSValidUntil = new System.Windows.Forms.Panel();
            this.labelEHSValidFrom = new System.Windows.Forms.Label();
            this.panelEHSCardLabel = new System.Windows.Forms.Panel();
            this.labelEHSCard = new System.Windows.Forms.Label();
            this.dateTimePickerEHSValidToTime = new System.Windows.Forms.DateTimePicker();
            this.labelEHSValidTo = new System.Windows.Forms.Label();
            this.panelEHSIssueCardNoteContainer = new System.Windows.Forms.Panel();
            this.textBoxEHSNote = new System.Windows.Forms.TextBox();
            this.labelEHSNote = new System.Windows.Forms.Label();
            this.labelEHSIssueCard = new System.Windows.Forms.Label();
            this.splitContainerPresence = new System.Windows.Forms.SplitContainer();
            this.panelPresentVisitorsContainer = new System.Windows.Forms.Panel();
            this.listViewPresentVisitors = new System.Windows.Forms.ListView();
            this.contextMenuStripPresentVisitors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelPresence = new System.Windows.Forms.Label();
            this.panelEHSContractMembersPresenceContainer = new System.Windows.Forms.Panel();
            this.listViewPresentContractMembers = new System.Windows.Forms.ListView();
            this.labelEHSPresence = new System.Windows.Forms.Label();
            this.contextMenuStripFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.localSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemChangeSQLServer = new System.Windows.Forms.ToolStripMenuItem();
            this.translateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainWindowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.standardMessagesAndDialogCaptionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cardStatusesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eHSStatusesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.antipassbackMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerClock = new System.Windows.Forms.Timer(this.components);
            this.toolTipSQLCommunication = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipMicroreaderConnection = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorkerAssignedSpareCards = new System.ComponentModel.BackgroundWorker();
            this.timerAPSKeyItemsRefresher = new System.Windows.Forms.Timer(this.components);
            this.toolTipEHSContracts = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipEHSContractMembers = new System.Windows.Forms.ToolTip(this.components);
            this.timerToolTipEHSContracts = new System.Windows.Forms.Timer(this.components);
            this.timerToolTipEHSContractMembers = new System.Windows.Forms.Timer(this.components);
            this.panelVisitor.SuspendLayout();
            this.panelVisit.SuspendLayout();
            this.panel26.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel23.SuspendLayout();
            this.panel24.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel27.SuspendLayout();
            this.panel35.SuspendLayout();
            this.panel36.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel22.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel30.SuspendLayout();
            this.panel31.SuspendLayout();
            this.panel32.SuspendLayout();
            this.panel33.SuspendLayout();
            this.panel34.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxVisitorFoto)).BeginInit();
            this.contextMenuStripPortrait.SuspendLayout();
            this.panel28.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelTopMenu.SuspendLayout();
            this.panelUserEvents.SuspendLayout();
            this.panelUserEventsInner.SuspendLayout();
            this.panelUsereventsContainer.SuspendLayout();
            this.panelUserEventsHint.SuspendLayout();
            this.panelClock.SuspendLayout();
            this.panelClockInner.SuspendLayout();
            this.panelClockDisplay.SuspendLayout();
            this.panelClockActive.SuspendLayout();
            this.panelClockContainer.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.panelControlButtonsContainer.SuspendLayout();
            this.panelControlButtonsHint.SuspendLayout();
            this.panelMenuButtons.SuspendLayout();
            this.panelOperatingModeButtons.SuspendLayout();
            this.panelOperatingModeActive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMicroreader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelCardPrint.SuspendLayout();
            this.tableLayoutPanelCardPrint.SuspendLayout();
            this.panel79.SuspendLayout();
            this.panel81.SuspendLayout();
            this.panelAPSKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAPSKey)).BeginInit();
            this.splitContainerAPSKey.Panel1.SuspendLayout();
            this.splitContainerAPSKey.Panel2.SuspendLayout();
            this.splitContainerAPSKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAPSKeyCards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAPSKeyModules)).BeginInit();
            this.panelResident.SuspendLayout();
            this.panelRentableItems.SuspendLayout();
            this.panelRentableItemsButtonsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssignedSpareCards)).BeginInit();
            this.contextMenuStripAssignedSpareCards.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.panel57.SuspendLayout();
            this.panel58.SuspendLayout();
            this.panel72.SuspendLayout();
            this.panel59.SuspendLayout();
            this.panel60.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.panel53.SuspendLayout();
            this.panel29.SuspendLayout();
            this.panelResidentPersonalDocumentsInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxResidentPersonalDocumentsInfo)).BeginInit();
            this.panel10.SuspendLayout();
            this.panelReleaseCards.SuspendLayout();
            this.panel67.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel65.SuspendLayout();
            this.panel63.SuspendLayout();
            this.panel56.SuspendLayout();
            this.panel49.SuspendLayout();
            this.panel38.SuspendLayout();
            this.panel70.SuspendLayout();
            this.panel69.SuspendLayout();
            this.panel68.SuspendLayout();
            this.panel66.SuspendLayout();
            this.panel37.SuspendLayout();
            this.panel39.SuspendLayout();
            this.panel41.SuspendLayout();
            this.panel43.SuspendLayout();
            this.panel44.SuspendLayout();
            this.panel45.SuspendLayout();
            this.panel46.SuspendLayout();
            this.panel47.SuspendLayout();
            this.panel48.SuspendLayout();
            this.panel50.SuspendLayout();
            this.panel51.SuspendLayout();
            this.panel52.SuspendLayout();
            this.panel62.SuspendLayout();
            this.panel64.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxResidentPhoto)).BeginInit();
            this.panel40.SuspendLayout();
            this.panel42.SuspendLayout();
            this.panelEHSContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEHSContractsAndMembers)).BeginInit();
            this.splitContainerEHSContractsAndMembers.Panel1.SuspendLayout();
            this.splitContainerEHSContractsAndMembers.Panel2.SuspendLayout();
            this.splitContainerEHSContractsAndMembers.SuspendLayout();
            this.panelEHSContracts.SuspendLayout();
            this.panelEHSContractSideMenu.SuspendLayout();
            this.panelEHSContractMembers.SuspendLayout();
            this.panelEHSOsobySideMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEHSPortrait)).BeginInit();
            this.panelEHSIssueCardContainer.SuspendLayout();
            this.panelEHSIssueCardButtonContainer.SuspendLayout();
            this.tableLayoutPanelEHSIssueCard.SuspendLayout();
            this.panel61.SuspendLayout();
            this.panel73.SuspendLayout();
            this.panelEHSValidUntil.SuspendLayout();
            this.panelEHSCardLabel.SuspendLayout();
            this.panelEHSIssueCardNoteContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPresence)).BeginInit();
            this.splitContainerPresence.Panel1.SuspendLayout();
            this.splitContainerPresence.Panel2.SuspendLayout();
            this.splitContainerPresence.SuspendLayout();
            this.panelPresentVisitorsContainer.SuspendLayout();
            this.contextMenuStripPresentVisitors.SuspendLayout();
            this.panelEHSContractMembersPresenceContainer.SuspendLayout();
            this.contextMenuStripFile.SuspendLayout();
            this.contextMenuStripHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "Karta_APS_16.png");
            this.imageList1.Images.SetKeyName(1, "karty_aps_16.png");
            // 
            // panelVisitor
            // 
            this.panelVisitor.AutoSize = true;
            this.panelVisitor.Controls.Add(this.panelVisit);
            this.panelVisitor.Controls.Add(this.panel26);
            this.panelVisitor.Controls.Add(this.tableLayoutPanel3);
            this.panelVisitor.Controls.Add(this.labelVisit);
            this.panelVisitor.Controls.Add(this.panel5);
            this.panelVisitor.Controls.Add(this.panel21);
            this.panelVisitor.Controls.Add(this.panel20);
            this.panelVisitor.Controls.Add(this.tableLayoutPanel2);
            this.panelVisitor.Controls.Add(this.labelPersonalDocuments);
            this.panelVisitor.Controls.Add(this.panel19);
            this.panelVisitor.Controls.Add(this.tableLayoutPanel1);
            this.panelVisitor.Controls.Add(this.labelVisitor);
            this.panelVisitor.Location = new System.Drawing.Point(0, 0);
            this.panelVisitor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelVisitor.Name = "panelVisitor";
            this.panelVisitor.Size = new System.Drawing.Size(484, 625);
            this.panelVisitor.TabIndex = 16;
            // 
            // panelVisit
            // 
            this.panelVisit.Controls.Add(this.buttonVisitorSaveAndPrint);
            this.panelVisit.Controls.Add(this.buttonSave);
            this.panelVisit.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelVisit.Location = new System.Drawing.Point(0, 583);
            this.panelVisit.Name = "panelVisit";
            this.panelVisit.Padding = new System.Windows.Forms.Padding(2);
            this.panelVisit.Size = new System.Drawing.Size(484, 42);
            this.panelVisit.TabIndex = 8;
            // 
            // buttonVisitorSaveAndPrint
            // 
            this.buttonVisitorSaveAndPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonVisitorSaveAndPrint.Image = global::APSAdministrator.VIS.Properties.Resources.save_and_print_48x16;
            this.buttonVisitorSaveAndPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonVisitorSaveAndPrint.Location = new System.Drawing.Point(191, 2);
            this.buttonVisitorSaveAndPrint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonVisitorSaveAndPrint.Name = "buttonVisitorSaveAndPrint";
            this.buttonVisitorSaveAndPrint.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonVisitorSaveAndPrint.Size = new System.Drawing.Size(183, 38);
            this.buttonVisitorSaveAndPrint.TabIndex = 10;
            this.buttonVisitorSaveAndPrint.Text = "Uložit a tisknout";
            this.buttonVisitorSaveAndPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonVisitorSaveAndPrint.UseVisualStyleBackColor = true;
            this.buttonVisitorSaveAndPrint.Click += new System.EventHandler(this.buttonVisitorSaveAndPrint_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new System.Drawing.Point(374, 2);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonSave.Size = new System.Drawing.Size(108, 38);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Uložit";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.button3_Click);
            // 
            // panel26
            // 
            this.panel26.AutoSize = true;
            this.panel26.Controls.Add(this.textBoxNote);
            this.panel26.Controls.Add(this.label9);
            this.panel26.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel26.Location = new System.Drawing.Point(0, 525);
            this.panel26.Name = "panel26";
            this.panel26.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.panel26.Size = new System.Drawing.Size(484, 58);
            this.panel26.TabIndex = 26;
            // 
            // textBoxNote
            // 
            this.textBoxNote.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxNote.Location = new System.Drawing.Point(2, 20);
            this.textBoxNote.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxNote.Multiline = true;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(480, 38);
            this.textBoxNote.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.Dock = System.Windows.Forms.DockStyle.Top;
            this.label9.Location = new System.Drawing.Point(2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(480, 20);
            this.label9.TabIndex = 10;
            this.label9.Text = "Poznámka:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.Controls.Add(this.panel23, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel24, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel25, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel27, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel35, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel36, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.dateTimePickerCardExpirationTime, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.labelVisitorPIN, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.textBoxVisitorPIN, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 409);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(484, 116);
            this.tableLayoutPanel3.TabIndex = 25;
            // 
            // panel23
            // 
            this.panel23.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel23.Controls.Add(this.dateTimePickerCardExpirationDate);
            this.panel23.Location = new System.Drawing.Point(362, 24);
            this.panel23.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panel23.Name = "panel23";
            this.panel23.Padding = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.panel23.Size = new System.Drawing.Size(122, 31);
            this.panel23.TabIndex = 5;
            // 
            // dateTimePickerCardExpirationDate
            // 
            this.dateTimePickerCardExpirationDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerCardExpirationDate.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerCardExpirationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCardExpirationDate.Location = new System.Drawing.Point(2, 1);
            this.dateTimePickerCardExpirationDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerCardExpirationDate.Name = "dateTimePickerCardExpirationDate";
            this.dateTimePickerCardExpirationDate.Size = new System.Drawing.Size(118, 28);
            this.dateTimePickerCardExpirationDate.TabIndex = 2;
            // 
            // panel24
            // 
            this.panel24.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel24.Controls.Add(this.comboBoxPaths);
            this.panel24.Location = new System.Drawing.Point(193, 24);
            this.panel24.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel24.Name = "panel24";
            this.panel24.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel24.Size = new System.Drawing.Size(168, 31);
            this.panel24.TabIndex = 4;
            // 
            // comboBoxPaths
            // 
            this.comboBoxPaths.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxPaths.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaths.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.comboBoxPaths.FormattingEnabled = true;
            this.comboBoxPaths.Location = new System.Drawing.Point(2, 1);
            this.comboBoxPaths.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxPaths.Name = "comboBoxPaths";
            this.comboBoxPaths.Size = new System.Drawing.Size(166, 29);
            this.comboBoxPaths.TabIndex = 1;
            this.comboBoxPaths.DropDown += new System.EventHandler(this.comboBox3_Enter);
            this.comboBoxPaths.Enter += new System.EventHandler(this.comboBox3_Enter);
            // 
            // panel25
            // 
            this.panel25.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel25.Controls.Add(this.comboBoxCards);
            this.panel25.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel25.Location = new System.Drawing.Point(0, 24);
            this.panel25.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel25.Name = "panel25";
            this.panel25.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel25.Size = new System.Drawing.Size(192, 31);
            this.panel25.TabIndex = 3;
            // 
            // comboBoxCards
            // 
            this.comboBoxCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCards.FormattingEnabled = true;
            this.comboBoxCards.Location = new System.Drawing.Point(2, 1);
            this.comboBoxCards.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxCards.Name = "comboBoxCards";
            this.comboBoxCards.Size = new System.Drawing.Size(190, 29);
            this.comboBoxCards.TabIndex = 0;
            this.comboBoxCards.DropDown += new System.EventHandler(this.comboBox2_Enter);
            this.comboBoxCards.TextChanged += new System.EventHandler(this.comboBoxCards_TextChanged);
            this.comboBoxCards.Enter += new System.EventHandler(this.comboBox2_Enter);
            this.comboBoxCards.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCards_KeyDown);
            // 
            // panel27
            // 
            this.panel27.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel27.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel27.Controls.Add(this.labelValidUntil);
            this.panel27.Location = new System.Drawing.Point(362, 0);
            this.panel27.Margin = new System.Windows.Forms.Padding(0);
            this.panel27.Name = "panel27";
            this.panel27.Padding = new System.Windows.Forms.Padding(2);
            this.panel27.Size = new System.Drawing.Size(122, 24);
            this.panel27.TabIndex = 2;
            // 
            // labelValidUntil
            // 
            this.labelValidUntil.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelValidUntil.Location = new System.Drawing.Point(2, 2);
            this.labelValidUntil.Name = "labelValidUntil";
            this.labelValidUntil.Size = new System.Drawing.Size(118, 20);
            this.labelValidUntil.TabIndex = 4;
            this.labelValidUntil.Text = "Platné do";
            this.labelValidUntil.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel35
            // 
            this.panel35.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel35.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel35.Controls.Add(this.labelTarget);
            this.panel35.Location = new System.Drawing.Point(193, 0);
            this.panel35.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel35.Name = "panel35";
            this.panel35.Padding = new System.Windows.Forms.Padding(2);
            this.panel35.Size = new System.Drawing.Size(168, 24);
            this.panel35.TabIndex = 1;
            // 
            // labelTarget
            // 
            this.labelTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTarget.Location = new System.Drawing.Point(2, 2);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(164, 20);
            this.labelTarget.TabIndex = 2;
            this.labelTarget.Text = "Trasa";
            this.labelTarget.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel36
            // 
            this.panel36.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel36.Controls.Add(this.labelAccessCard);
            this.panel36.Location = new System.Drawing.Point(0, 0);
            this.panel36.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel36.Name = "panel36";
            this.panel36.Padding = new System.Windows.Forms.Padding(2);
            this.panel36.Size = new System.Drawing.Size(192, 24);
            this.panel36.TabIndex = 0;
            // 
            // labelAccessCard
            // 
            this.labelAccessCard.BackColor = System.Drawing.Color.Transparent;
            this.labelAccessCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAccessCard.Location = new System.Drawing.Point(2, 2);
            this.labelAccessCard.Name = "labelAccessCard";
            this.labelAccessCard.Size = new System.Drawing.Size(188, 20);
            this.labelAccessCard.TabIndex = 0;
            this.labelAccessCard.Text = "Karta";
            this.labelAccessCard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // dateTimePickerCardExpirationTime
            // 
            this.dateTimePickerCardExpirationTime.CustomFormat = "HH : mm";
            this.dateTimePickerCardExpirationTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerCardExpirationTime.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.dateTimePickerCardExpirationTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCardExpirationTime.Location = new System.Drawing.Point(365, 60);
            this.dateTimePickerCardExpirationTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePickerCardExpirationTime.Name = "dateTimePickerCardExpirationTime";
            this.dateTimePickerCardExpirationTime.ShowUpDown = true;
            this.dateTimePickerCardExpirationTime.Size = new System.Drawing.Size(116, 28);
            this.dateTimePickerCardExpirationTime.TabIndex = 6;
            // 
            // labelVisitorPIN
            // 
            this.labelVisitorPIN.AutoSize = true;
            this.labelVisitorPIN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelVisitorPIN.Location = new System.Drawing.Point(3, 56);
            this.labelVisitorPIN.Name = "labelVisitorPIN";
            this.labelVisitorPIN.Size = new System.Drawing.Size(187, 30);
            this.labelVisitorPIN.TabIndex = 7;
            this.labelVisitorPIN.Text = "PIN";
            this.labelVisitorPIN.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // textBoxVisitorPIN
            // 
            this.textBoxVisitorPIN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxVisitorPIN.Location = new System.Drawing.Point(3, 89);
            this.textBoxVisitorPIN.Name = "textBoxVisitorPIN";
            this.textBoxVisitorPIN.PasswordChar = '*';
            this.textBoxVisitorPIN.Size = new System.Drawing.Size(187, 25);
            this.textBoxVisitorPIN.TabIndex = 8;
            // 
            // labelVisit
            // 
            this.labelVisit.BackColor = System.Drawing.Color.SteelBlue;
            this.labelVisit.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelVisit.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelVisit.ForeColor = System.Drawing.Color.White;
            this.labelVisit.Location = new System.Drawing.Point(0, 386);
            this.labelVisit.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.labelVisit.Name = "labelVisit";
            this.labelVisit.Size = new System.Drawing.Size(484, 23);
            this.labelVisit.TabIndex = 24;
            this.labelVisit.Text = "Návštěva";
            this.labelVisit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 378);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(484, 8);
            this.panel5.TabIndex = 23;
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.listViewAssignedDocuments);
            this.panel21.Controls.Add(this.panel22);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel21.Location = new System.Drawing.Point(0, 278);
            this.panel21.Name = "panel21";
            this.panel21.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel21.Size = new System.Drawing.Size(484, 100);
            this.panel21.TabIndex = 22;
            // 
            // listViewAssignedDocuments
            // 
            this.listViewAssignedDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDocumentNumber,
            this.columnHeaderIssuingState,
            this.columnHeaderDocumentType});
            this.listViewAssignedDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAssignedDocuments.FullRowSelect = true;
            this.listViewAssignedDocuments.HideSelection = false;
            this.listViewAssignedDocuments.Location = new System.Drawing.Point(2, 0);
            this.listViewAssignedDocuments.Name = "listViewAssignedDocuments";
            this.listViewAssignedDocuments.Size = new System.Drawing.Size(370, 100);
            this.listViewAssignedDocuments.TabIndex = 21;
            this.listViewAssignedDocuments.UseCompatibleStateImageBehavior = false;
            this.listViewAssignedDocuments.View = System.Windows.Forms.View.Details;
            this.listViewAssignedDocuments.SelectedIndexChanged += new System.EventHandler(this.listViewAssignedDocuments_SelectedIndexChanged);
            // 
            // columnHeaderDocumentNumber
            // 
            this.columnHeaderDocumentNumber.Text = "Číslo";
            this.columnHeaderDocumentNumber.Width = 147;
            // 
            // columnHeaderIssuingState
            // 
            this.columnHeaderIssuingState.Text = "Vystaven v  zemi";
            this.columnHeaderIssuingState.Width = 138;
            // 
            // columnHeaderDocumentType
            // 
            this.columnHeaderDocumentType.Text = "Typ";
            this.columnHeaderDocumentType.Width = 87;
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.buttonRemoveDocument);
            this.panel22.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel22.Location = new System.Drawing.Point(372, 0);
            this.panel22.Name = "panel22";
            this.panel22.Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.panel22.Size = new System.Drawing.Size(112, 100);
            this.panel22.TabIndex = 22;
            // 
            // buttonRemoveDocument
            // 
            this.buttonRemoveDocument.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonRemoveDocument.Enabled = false;
            this.buttonRemoveDocument.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveDocument.Image")));
            this.buttonRemoveDocument.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRemoveDocument.Location = new System.Drawing.Point(2, 62);
            this.buttonRemoveDocument.Name = "buttonRemoveDocument";
            this.buttonRemoveDocument.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.buttonRemoveDocument.Size = new System.Drawing.Size(108, 38);
            this.buttonRemoveDocument.TabIndex = 0;
            this.buttonRemoveDocument.Text = "Odebrat";
            this.buttonRemoveDocument.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRemoveDocument.UseVisualStyleBackColor = true;
            this.buttonRemoveDocument.Click += new System.EventHandler(this.buttonRemoveDocument_Click);
            // 
            // panel20
            // 
            this.panel20.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel20.Location = new System.Drawing.Point(0, 270);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(484, 8);
            this.panel20.TabIndex = 20;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.comboBoxPersonalDocumentType, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxPersonalDocumentIssuingState, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel30, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel32, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel33, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel34, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 216);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(484, 54);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // comboBoxPersonalDocumentType
            // 
            this.comboBoxPersonalDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPersonalDocumentType.DropDownWidth = 250;
            this.comboBoxPersonalDocumentType.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.comboBoxPersonalDocumentType.FormattingEnabled = true;
            this.comboBoxPersonalDocumentType.Location = new System.Drawing.Point(364, 24);
            this.comboBoxPersonalDocumentType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.comboBoxPersonalDocumentType.Name = "comboBoxPersonalDocumentType";
            this.comboBoxPersonalDocumentType.Size = new System.Drawing.Size(118, 29);
            this.comboBoxPersonalDocumentType.TabIndex = 2;
            this.comboBoxPersonalDocumentType.DropDown += new System.EventHandler(this.comboBoxPersonalDocumentType_DropDown);
            this.comboBoxPersonalDocumentType.TextChanged += new System.EventHandler(this.comboBoxPersonalDocumentType_TextChanged);
            // 
            // comboBoxPersonalDocumentIssuingState
            // 
            this.comboBoxPersonalDocumentIssuingState.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPersonalDocumentIssuingState.DropDownWidth = 250;
            this.comboBoxPersonalDocumentIssuingState.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.comboBoxPersonalDocumentIssuingState.FormattingEnabled = true;
            this.comboBoxPersonalDocumentIssuingState.Location = new System.Drawing.Point(195, 24);
            this.comboBoxPersonalDocumentIssuingState.Margin = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.comboBoxPersonalDocumentIssuingState.Name = "comboBoxPersonalDocumentIssuingState";
            this.comboBoxPersonalDocumentIssuingState.Size = new System.Drawing.Size(166, 29);
            this.comboBoxPersonalDocumentIssuingState.TabIndex = 3;
            this.comboBoxPersonalDocumentIssuingState.DropDown += new System.EventHandler(this.comboBoxPersonalDocumentIssuingState_DropDown);
            this.comboBoxPersonalDocumentIssuingState.TextChanged += new System.EventHandler(this.comboBoxPersonalDocumentIssuingState_TextChanged);
            // 
            // panel30
            // 
            this.panel30.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel30.Controls.Add(this.textBoxPersonalDocumentNumber);
            this.panel30.Controls.Add(this.panel31);
            this.panel30.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            this.panel30.Location = new System.Drawing.Point(0, 24);
            this.panel30.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.panel30.Name = "panel30";
            this.panel30.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.panel30.Size = new System.Drawing.Size(192, 29);
            this.panel30.TabIndex = 3;
            // 
            // textBoxPersonalDocumentNumber
            // 
            this.textBoxPersonalDocumentNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPersonalDocumentNumber.Location = new System.Drawing.Point(2, 1);
            this.textBoxPersonalDocumentNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPersonalDocumentNumber.Name = "textBoxPersonalDocumentNumber";
            this.textBoxPersonalDocumentNumber.Size = new System.Drawing.Size(154, 28);
            this.textBoxPersonalDocumentNumber.TabIndex = 0;
            this.textBoxPersonalDocumentNumber.TextChanged += new System.EventHandler(this.textBoxPersonalDocumentNumber_TextChanged);
            this.textBoxPersonalDocumentNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPersonalDocumentNumber_KeyDown);
            // 
            // panel31
            // 
            this.panel31.Controls.Add(this.buttonFindPersonalDocument);
            this.panel31.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel31.Location = new System.Drawing.Point(156, 1);
            this.panel31.Name = "panel31";
            this.panel31.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel31.Size = new System.Drawing.Size(36, 28);
            this.panel31.TabIndex = 1;
            // 
            // buttonFindPersonalDocument
            // 
            this.buttonFindPersonalDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonFindPersonalDocument.Image = ((System.Drawing.Image)(resources.GetObject("buttonFindPersonalDocument.Image")));
            this.buttonFindPersonalDocument.Location = new System.Drawing.Point(2, 0);
            this.buttonFindPersonalDocument.Name = "buttonFindPersonalDocument";
            this.buttonFindPersonalDocument.Size = new System.Drawing.Size(34, 28);
            this.buttonFindPersonalDocument.TabIndex = 0;
            this.buttonFindPersonalDocument.UseVisualStyleBackColor = true;
            this.buttonFindPersonalDocument.Click += new System.EventHandler(this.buttonFindPersonalDocument_Click);
            // 
            // panel32
            // 
            this.panel32.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel32.Controls.Add(this.labelPersonalDocumentType);
            this.panel32.Location = new System.Drawing.Point(362, 0);
            this.panel32.Margin = new System.Windows.Forms.Padding(0);
            this.panel32.Name = "panel32";
            this.panel32.Padding = new System.Windows.Forms.Padding(2);
            this.panel32.Size = new System.Drawing.Size(122, 24);
            this.panel32.TabIndex = 2;
            // 
            // labelPersonalDocumentType
            // 
            this.labelPersonalDocumentType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPersonalDocumentType.Location = new System.Drawing.Point(2, 2);
            this.labelPersonalDocumentType.Name = "labelPersonalDocumentType";
            this.labelPersonalDocumentType.Size = new System.Drawing.Size(118, 20);
            this.labelPersonalDocumentType.TabIndex = 4;
            this.labelPersonalDocumentType.Text = "Typ";
            this.labelPersonalDocumentType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel33
            // 
            this.panel33.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel33.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel33.Controls.Add(this.labelPersonalDocumentIssuingState);
            this.panel33.Location = new System.Drawing.Point(193, 0);
            this.panel33.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel33.Name = "panel33";
            this.panel33.Padding = new System.Windows.Forms.Padding(2);
            this.panel33.Size = new System.Drawing.Size(168, 24);
            this.panel33.TabIndex = 1;
            // 
            // labelPersonalDocumentIssuingState
            // 
            this.labelPersonalDocumentIssuingState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPersonalDocumentIssuingState.Location = new System.Drawing.Point(2, 2);
            this.labelPersonalDocumentIssuingState.Name = "labelPersonalDocumentIssuingState";
            this.labelPersonalDocumentIssuingState.Size = new System.Drawing.Size(164, 20);
            this.labelPersonalDocumentIssuingState.TabIndex = 2;
            this.labelPersonalDocumentIssuingState.Text = "Vystaven v zemi";
            this.labelPersonalDocumentIssuingState.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel34
            // 
            this.panel34.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
            this.panel34.Controls.Add(this.labelPersonalDocumentNumber);
            this.panel34.Location = new System.Drawing.Point(0, 0);
            this.panel34.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.panel34.Name = "panel34";
            this.panel34.Padding = new System.Windows.Forms.Padding(2);
            this.panel34.Size = new System.Drawing.Size(192, 24);
            this.panel34.TabIndex = 0;
            // 
            // labelPersonalDocumentNumber
            // 
            this.labelPersonalDocumentNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelPersonalDocumentNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPersonalDocumentNumber.Location = new System.Drawing.Point(2, 2);
            this.labelPersonalDocumentNumber.Name = "labelPersonalDocumentNumber";
            this.labelPersonalDocumentNumber.Size = new System.Drawing.Size(188, 20);
            this.labelPersonalDocumentNumber.TabIndex = 0;
            this.labelPersonalDocumentNumber.Text = "Číslo";
            this.labelPersonalDocumentNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelPersonalDocuments
            // 
            this.labelPersonalDocuments.BackColor = System.Drawing.Color.SteelBlue;
            this.labelPersonalDocuments.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPersonalDocuments.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}
