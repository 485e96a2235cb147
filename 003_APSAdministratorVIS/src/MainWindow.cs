/*
 * Declares the controls and private state of the main form, and exposes lazily built paths to a
 * machine-wide local configuration folder and file, plus the XML document loaded from that file.
 * LocalConfigurationXmlDocument reads LocalConfigurationFileName, which in turn reads
 * LocalConfigurationDirectory, so one access to the document resolves the folder (creating it if
 * absent) and the file path in that order; callers need no set-up call first. The folder path and
 * file name are cached in static state shared by every MainWindow instance in the process, while
 * the parsed document is cached per form instance. When the file does not exist, the document
 * starts as an in-memory configuration element with no children.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Linq;

using TF.Winform.Translations;
using TF.Winform.Translations.Dialogs;
using TF.Llt;
using TF.Winform.Configuration;

using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;
using TF.PersonalDocuments;
using APSAdministrator.Controls;
using APS400.DeviceInterface;
using APSAdministrator.Mailing;
using APSAdministrator.Dialogs;
using System.ComponentModel;
using System.Timers;
using APSAdministrator.CardDesigner;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, ITranslatable
    {
        /// <summary>
        /// Holds the form's non-visual components in the usual Windows Forms designer pattern, so
        /// they can be tracked together with the form rather than one by one.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Controls

        /// <summary>
        /// Each control is a private field of the partial class MainWindow, so any part of the
        /// class can reach it directly, for example to read a text box or fill a list view.
        /// </summary>
        private TextBox textBoxFirstName;
        private Label labelFirstName;
        private TextBox textBoxLastName;
        private Label labelLastName;
        private Label labelPhhone;
        private Label labelCompany;
        private ComboBox comboBoxTitle;
        private Label labelTitle;
        private Button buttonSave;
        private TextBox textBoxPhone;
        private TextBox textBoxCompany;
        private TextBox textBoxNote;
        private Label label9;
        private ComboBox comboBoxPaths;
        private ComboBox comboBoxCards;
        private Panel panelVisitor;
        /// <summary>
        /// System.Windows.Forms.Timer is written out in full because both System.Windows.Forms and
        /// System.Timers are imported above and each defines a Timer; an unqualified Timer would be
        /// ambiguous and not compile. The same qualification is repeated on every timer field
        /// below.
        /// </summary>
        private System.Windows.Forms.Timer toggleTimer;
        private DateTimePicker dateTimePickerCardExpirationDate;
        private ImageList imageList1;
        private ListView listViewPresentVisitors;
        private Label labelEMail;
        private TextBox textBoxEMail;
        private Panel panelTopMenu;
        private Panel panelClock;
        private Panel panelClockInner;
        private Panel panelClockDisplay;
        private Panel panelClockActive;
        private Panel panel4;
        private Panel panelFilter;
        private Panel panelControlButtonsContainer;
        private Panel panelControlButtons;
        private Panel panelControlButtonsHint;
        private Label labelControlButtonsHint;
        private Panel panelMenuButtons;
        private Panel panelOperatingModeButtons;
        private Button buttonHelp;
        private Button buttonNewVisit;
        private Button buttonProgram;
        private Panel panelOperatingModeActive;
        private Label labelButtonsHint;
        private SplitContainer splitContainer1;
        private Label labelPresence;
        private Panel panelVisit;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel16;
        private Panel panel15;
        private Panel panel14;
        private Panel panel13;
        private Panel panel12;
        private Panel panel11;
        private Panel panel9;
        private Panel panel8;
        private Panel panel7;
        private Panel panel6;
        private Panel panel3;
        private Panel panel17;
        private Button buttonFindLastName;
        private Panel panel18;
        private Button buttonFindTelephone;
        private Panel panel2;
        private Button buttonFindEMail;
        private Panel panel1;
        private Button buttonFindCompany;
        private TableLayoutPanel tableLayoutPanel2;
        private ComboBox comboBoxPersonalDocumentType;
        private ComboBox comboBoxPersonalDocumentIssuingState;
        private Panel panel30;
        private TextBox textBoxPersonalDocumentNumber;
        private Panel panel31;
        private Button buttonFindPersonalDocument;
        private Panel panel32;
        private Label labelPersonalDocumentType;
        private Panel panel33;
        private Label labelPersonalDocumentIssuingState;
        private Panel panel34;
        private Label labelPersonalDocumentNumber;
        private Label labelPersonalDocuments;
        private Panel panel19;
        private Panel panel20;
        private Panel panel21;
        private ListView listViewAssignedDocuments;
        private ColumnHeader columnHeaderDocumentNumber;
        private ColumnHeader columnHeaderIssuingState;
        private ColumnHeader columnHeaderDocumentType;
        private Panel panel22;
        private Button buttonRemoveDocument;
        private Label labelVisit;
        private Panel panel5;
        private Panel panel26;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel23;
        private Panel panel24;
        private Panel panel25;
        private Panel panel27;
        private Label labelValidUntil;
        private Panel panel35;
        private Label labelTarget;
        private Panel panel36;
        private Label labelAccessCard;
        private ContextMenuStrip contextMenuStripFile;
        private ToolStripMenuItem toolStripMenuItemClose;
        private ToolStripMenuItem toolStripMenuItemOptions;
        private ToolStripMenuItem ToolStripMenuItemSystem;
        private ToolStripMenuItem toolStripMenuItemChangeSQLServer;
        private ToolStripMenuItem toolStripMenuItemSetting;
        private ContextMenuStrip contextMenuStripHelp;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem aboutToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem translateToolStripMenuItem1;
        private ToolStripMenuItem mainWindowToolStripMenuItem1;
        private ToolStripMenuItem standardMessagesAndDialogCaptionsToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.Timer timer1;
        private ContextMenuStrip contextMenuStripPresentVisitors;
        private ToolStripMenuItem changeStatusToolStripMenuItem;
        private Panel panelClockContainer;
        private Label labelDate;
        private Label labelClockHourMin;
        private Label labelClockSecs;
        private Label labelClockAMPM;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so handlers can update the clock
        /// labels without marshalling calls.
        /// </summary>
        private System.Windows.Forms.Timer timerClock;
        private ToolTip toolTipSQLCommunication;
        /// <summary>
        /// The name is kept as it stands, since designer code and handlers refer to it by this
        /// exact identifier.
        /// </summary>
        private ToolStripMenuItem stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem;
        private Panel panelUserEvents;
        private Panel panelUserEventsInner;
        private Panel panelUsereventsContainer;
        private Panel panelUserEventsButtons;
        private Panel panelUserEventsHint;
        private Label labelAssignedUserEventsHint;
        private Label labelAPSServerStatus;
        private ToolTip toolTip1;
        private PictureBox pictureBoxMicroreader;
        private ToolTip toolTipMicroreaderConnection;
        private Button buttonResident;
        private Label labelVisitor;
        private Panel panelResident;
        private Label labelResident;
        private TableLayoutPanel tableLayoutPanel4;
        private Panel panel37;
        private TextBox textBoxResidentFunction;
        private Panel panel39;
        private TextBox textBoxResidentWorkplace;
        private Panel panel41;
        private TextBox textBoxResidentPersonalNumber;
        private Panel panel43;
        private Label labelResidentFunction;
        private Panel panel44;
        private Label labelResidentWorkplace;
        private Panel panel45;
        private Label labelResidentPersonalNumber;
        private Panel panel46;
        private Panel panel47;
        private TextBox textBoxResidentFirstName;
        private Panel panel48;
        private TextBox textBoxResidentLastName;
        private Panel panel50;
        private Label labelResidentTitle;
        private Panel panel51;
        private Label labelResidentFirstName;
        private Panel panel52;
        private Label labelResidentLastName;
        private TableLayoutPanel tableLayoutPanel5;
        private Panel panel57;
        private ComboBox comboBoxResidentAccessCard;
        private Panel panel58;
        private Label labelResidentExpiration;
        private Panel panel59;
        private Panel panel60;
        private Label label13;
        private Label label10;
        private Panel panel54;
        private Panel panel53;
        private PictureBox pictureBoxResidentPhoto;
        private TextBox textBoxResidentTitle;
        private Panel panel70;
        private Label labelResidentEmail;
        private Panel panel69;
        private Label labelResidentMobile;
        private Panel panel68;
        private Label labelResidentPhone;
        private Panel panel66;
        private Panel panel62;
        private TextBox textBoxResidentPhone;
        private Panel panel64;
        private TextBox textBoxResidentMobile;
        private Panel panel38;
        private Label labelResidentPhoto;
        private TextBox textBoxResidentEmail;
        private Panel panel49;
        private Label labelResidentDocumentType;
        private Panel panel40;
        private Label labelResidentDocumentNumber;
        private Panel panel42;
        private Label labelResidentDocumentIssuingState;
        private Panel panel67;
        private Button buttonResidentFind;
        private Panel panel65;
        private ComboBox comboBoxResidentPersonalDocumentType;
        private Panel panel63;
        private ComboBox comboBoxResidentIssuingState;
        private Panel panel56;
        private TextBox textBoxResidentDocumentNumber;
        private Panel panelResidentPersonalDocumentsInfo;
        private PictureBox pictureBoxResidentPersonalDocumentsInfo;
        private LinkLabel linkLabelResidentPersonalDocumentInfo;
        private Panel panel72;
        private Button buttonResidentAssignCard;
        private Label labelResidentPermissionValidFrom;
        private ToolStripMenuItem localSettingToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel6;
        private Label labelResidentPermissionExpiration;
        private Label labelDash;
        private Label labelAssignedSpareCards;
        /// <summary>
        /// Shown together with labelAssignedSpareCardsError and filled through the BackgroundWorker
        /// declared next, so the grid and the error label belong to the same data load.
        /// </summary>
        private DataGridView dataGridViewAssignedSpareCards;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler off the UI thread; its progress and
        /// completion events return to the thread that started it, which is where grid updates must
        /// happen.
        /// </summary>
        private BackgroundWorker backgroundWorkerAssignedSpareCards;
        private ContextMenuStrip contextMenuStripAssignedSpareCards;
        private ToolStripMenuItem releaseCardToolStripMenuItem;
        private Label labelAssignedSpareCardsError;
        /// <summary>
        /// The six text columns are fixed grid columns, so any data bound or added to the grid must
        /// supply values in this column order.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnCardLabel;
        private DataGridViewTextBoxColumn ColumnUser;
        private DataGridViewTextBoxColumn ColumnWorkplace;
        private DataGridViewTextBoxColumn ColumnTel;
        private DataGridViewTextBoxColumn ColumnMobile;
        private DataGridViewTextBoxColumn ColumnEmail;
        private Panel panelReleaseCards;
        private Button buttonReleaseCards;
        private DateTimePicker dateTimePickerCardExpirationTime;
        private Panel panel10;
        private Button buttonSetResidentArea;
        private Button buttonAPSKey;
        private Panel panelAPSKey;
        private Label labelAPSKey;
        private Button button1;
        private SplitContainer splitContainerAPSKey;
        private DataGridView dataGridViewAPSKeyCards;
        private DataGridView dataGridViewAPSKeyModules;
        private DataGridViewTextBoxColumn columnAPSKeyCardPersonName;
        private DataGridViewTextBoxColumn columnAPSKeyCardCardName;
        private DataGridViewTextBoxColumn columnAPSKeyCardStatus;
        /// <summary>
        /// Another Windows Forms timer; its ticks come on the UI thread, so work done in them
        /// delays the form's input handling for as long as it runs.
        /// </summary>
        private System.Windows.Forms.Timer timerAPSKeyItemsRefresher;
        private DataGridViewTextBoxColumn ColumnAPSKeyReaderName;
        private DataGridViewTextBoxColumn ColumnAPSKeyReaderSerialNumber;
        private Button buttonOfflinePhoto;
        private ToolStripMenuItem cardStatusesToolStripMenuItem;
        private Button buttonEHS;
        private Panel panelEHSContainer;
        private Panel panelEHSIssueCardButtonContainer;
        private Button buttonEHSIssueCardSave;
        private Panel panelEHSIssueCardNoteContainer;
        private TextBox textBoxEHSNote;
        private Label labelEHSNote;
        private TableLayoutPanel tableLayoutPanelEHSIssueCard;
        private Panel panel61;
        private DateTimePicker dateTimePickerEHSValidToDate;
        private Panel panel73;
        private ComboBox comboBoxEHSCard;
        private Panel panelEHSValidUntil;
        private Label labelEHSValidTo;
        private Panel panelEHSCardLabel;
        private Label labelEHSCard;
        private DateTimePicker dateTimePickerEHSValidToTime;
        private Label labelEHSIssueCard;
        private Panel panelEHSContractMembers;
        private ListView listViewEHSContractMembers;
        private ColumnHeader columnHeaderEHSMemberName;
        private ColumnHeader columnHeaderEHSMemberFrom;
        private ColumnHeader columnHeaderEHSMemberTo;
        private ColumnHeader columnHeaderEHSMemberStatus;
        private Label labelEHSContractMembers;
        private Panel panelEHSContracts;
        private ListView listViewEHSContracts;
        private ColumnHeader columnNazev;
        private ColumnHeader columnStav;
        private ColumnHeader columnFirma;
        private Panel panelEHSContractSideMenu;
        private Label labelEHSKontrakty;
        private DateTimePicker dateTimePickerEHSValidFromTime;
        private DateTimePicker dateTimePickerEHSValidFromDate;
        private Label labelEHSValidFrom;
        private ToolTip toolTipEHSContracts;
        private ToolTip toolTipEHSContractMembers;
        private System.Windows.Forms.Timer timerToolTipEHSContracts;
        private System.Windows.Forms.Timer timerToolTipEHSContractMembers;
        private Button buttonRefresh;
        private Panel panelEHSContractMembersPresenceContainer;
        private Label labelEHSPresence;
        private ListView listViewPresentContractMembers;
        private Panel panelPresentVisitorsContainer;
        private SplitContainer splitContainerPresence;
        private SplitContainer splitContainerEHSContractsAndMembers;
        private Panel panelEHSIssueCardContainer;
        private Label labelVisitorPIN;
        private TextBox textBoxVisitorPIN;
        private ToolStripMenuItem eHSStatusesToolStripMenuItem;
        private Panel panelEHSOsobySideMenu;
        private PictureBox pictureBoxEHSPortrait;
        private Button buttonEHSTakePicture;
        private Button buttonEHSApplyTraining;
        private ColumnHeader columnOdpovednaOsoba;
        private ContextMenuStrip contextMenuStripPortrait;
        private ToolStripMenuItem nastavitFotografiiToolStripMenuItem;
        private PictureBox pictureBoxVisitorFoto;
        private Panel panel28;
        private Label labelVisitorFoto;
        private Panel panelRentableItems;
        private Panel panelRentableItemsButtonsContainer;
        private Button buttonReturnItems;
        private Button buttonRentItem;
        private Label labelRentableItems;
        private ListView listViewRentedItems;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderDescription;
        private ColumnHeader columnHeaderType;
        private Button buttonContractSaveAndPrint;
        private Button buttonVisitorSaveAndPrint;
        private Panel panelCardPrint;
        private TableLayoutPanel tableLayoutPanelCardPrint;
        private Panel panel79;
        private ComboBox comboBoxCardPrintCard;
        private Panel panel81;
        private Label labelCardPrintCard;
        private Button buttonPrintCard;
        private Label labelCardPrint;
        private Button buttonPrintPanel;
        private ColumnHeader columnZahajeni;
        private ColumnHeader columnDodavatel;
        private Panel panel29;
        private Button buttonCancelResident;
        private ToolStripMenuItem antipassbackMonitorToolStripMenuItem;
        private ColumnHeader columnHeaderEHSMemberCards;
        private Button buttonEHSCards;

        #endregion Controls

        #region W Enums


        #endregion W Enums

        #region Private Members

        /// <summary>
        /// The three card template ids and _prnCardID are ints and start at 0 until code assigns
        /// them.
        /// </summary>
        private int _cardTemplateResidentId;
        private int _cardTemplateVisitorId;
        private int _cardTemplateContractMemberId;
        private int _prnCardID;
        private DesignerCanvas _canvas;
        private EventsThread _eventsThread;
        private bool _changeSQLServer;
        private IDFolder _visStromItem;
        /// <summary>
        /// These bool switches get no initializer, so by the language rules each starts as false
        /// until assigned.
        /// </summary>
        private bool _enterCardIdFromKeyboardEnabled;
        private bool _requirePersonalDocumentWhenAssigningSpareCard;
        private bool _enableResidentsCardsRelease;
        private bool _enableExpirationTimeSetting;
        private bool _enableResidentsPresenceSetting;
        private bool _enablePINSettingForVisitors;
        /// <summary>
        /// _lastChangeStatusAreaId starts at 0 and the two bool fields after it start false, until
        /// the code first assigns them.
        /// </summary>
        private int _lastChangeStatusAreaId;
        private bool _lastChangeStatusReleaseCards;
        private bool _lastMarkAsLeft;
        private IDFolderCollection _folders;
        private bool _ehsUsed;
        private int _ehsRoot;
        private bool _enableImageMonitor;
        private bool _enableRentableItems;
        private MsgMonitor _msgMonitor;
        private ImageMonitorWindow _imageMonitorWindow;
        private ApbMonitorWindow _apbMonitorWindow;
        private bool _apbMonitorEnabled;
        /// <summary>
        /// null means the document has not been loaded yet, or that the last load attempt failed;
        /// the LocalConfigurationXmlDocument getter relies on this to decide when to load.
        /// </summary>
        private XmlDocument _localConfigurationXmlDocument = null;
        /// <summary>
        /// Created in the field initializer, which runs before any constructor body, so the field
        /// refers to an object from the moment the form exists.
        /// </summary>
        private TriState APSServerStatus = new TriState();
        private IDSystemProperties _systemProperties;
        /// <summary>
        /// Four groups of one bool and three ints share a field naming scheme (Use, SID, RID, Key);
        /// all start as false or 0.
        /// </summary>
        private bool _prUse;
        private int _prSID;
        private int _prRID;
        private int _prKey;
        private bool _orUse;
        private int _orSID;
        private int _orRID;
        private int _orKey;
        private bool _prLocUse;
        private int _prLocSID;
        private int _prLocRID;
        private int _prLocKey;
        private bool _orLocUse;
        private int _orLocSID;
        private int _orLocRID;
        private int _orLocKey;
        private IDAttendantWorkplace _attendantWorkplace;
        private PresenceThread _presenceThread;
        /// <summary>
        /// Clock12Hour is used until some other code assigns a different clock format.
        /// </summary>
        private ClockFormats _clockFormat = ClockFormats.Clock12Hour;
        /// <summary>
        /// Set to 0 by its initializer, which runs before any constructor body.
        /// </summary>
        private int _clockInit = 0;

        #endregion Private Members

        #region Public Static Methods
        /// <summary>
        /// Gets full local configuration directory path (/app configuration folder/product short name)
        /// </summary>
        public static string LocalConfigurationDirectory
        {
            get
            {
                // The path is computed only while the cached static value equals String.Empty;
                // after the first computation every instance reuses it, so the folder is checked
                // and created at most once per process.
                if (_localConfigurationDirectory == String.Empty)
                {
                    // The path is rooted in the machine-wide common application data folder rather
                    // than a per-user folder, so all Windows users of this machine share one
                    // configuration. For example, on a typical installation this gives
                    // C:\ProgramData\BRASADEX\APSAdministrator.VIS.
                    _localConfigurationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "BRASADEX" + Path.DirectorySeparatorChar + "APSAdministrator.VIS";

                    // The path is stored in the cache before this block runs, so if creating the
                    // folder throws, later calls skip the creation attempt and just return the
                    // stored path. A folder deleted after the first call is not recreated by this
                    // getter either.
                    try
                    {
                        // Directory.CreateDirectory also creates every missing parent folder, so a
                        // fresh machine gets the whole chain of folders in one call.
                        if (!Directory.Exists(_localConfigurationDirectory))
                        {
                            Directory.CreateDirectory(_localConfigurationDirectory);
                        }
                    }
                    catch
                    {
                        // A bare throw rethrows the original exception with its stack trace
                        // intact, so errors such as missing write access to the common data folder
                        // reach the caller unchanged.
                        throw;
                    }
                }

                // Returns the path without a trailing separator, which is why
                // LocalConfigurationFileName adds one before the file name.
                return _localConfigurationDirectory;
            }
        }

        /// <summary>
        /// Gets full local configuration file name (config file name with full path)
        /// </summary>
        public static string LocalConfigurationFileName
        {
            get
            {
                // Cached in static state the same way as the directory, so the string is built
                // once and shared by all instances.
                if (_localConfigurationFileName == String.Empty)
                {
                    // Reading LocalConfigurationDirectory here ensures the folder has been
                    // resolved, and created if needed, before any file path is handed out; the
                    // result is that folder followed by a separator and
                    // APSAdministrator.VIS.config.
                    _localConfigurationFileName = LocalConfigurationDirectory + Path.DirectorySeparatorChar + "APSAdministrator.VIS.config";
                }

                return _localConfigurationFileName;
            }
        }

        /// <summary>
        /// Obtains loaded local configuration XmlDocument object. 
        /// </summary>
        public XmlDocument LocalConfigurationXmlDocument
        {
            get
            {
                // Loading happens once per form instance on first access; later calls return the
                // same object without reading the disk again.
                if (_localConfigurationXmlDocument == null)
                {
                    try
                    {
                        // The new document is stored in the field before parsing, so a parse
                        // failure would leave a partly built object in the cache; the catch block
                        // below removes it.
                        _localConfigurationXmlDocument = new XmlDocument();

                        // load document from configuration file, if exists
                        if (File.Exists(LocalConfigurationFileName))
                        {
                            // Load reads and parses the whole file; malformed XML or a read error
                            // throws and goes to the catch block below.
                            _localConfigurationXmlDocument.Load(LocalConfigurationFileName);
                        }
                        else
                            // create empty document if configuration file is not exists
                        {
                            // Only an in-memory document is created here and no file is written,
                            // so the configuration file still does not exist afterwards. Callers
                            // that look for child nodes under the configuration root find none and
                            // must handle that case.
                            _localConfigurationXmlDocument.LoadXml(
                                "<?xml version=\"1.0\" encoding=\"unicode\"?><configuration></configuration>");
                        }
                    }
                    catch
                    {
                        // Clearing the cache means the next access tries to load again, instead of
                        // returning a half-loaded document.
                        _localConfigurationXmlDocument = null;

                        // After the cache is cleared, the original exception is rethrown, so the
                        // caller sees why loading failed.
                        throw;
                    }
                }
                // The same instance is returned each time, so changes a caller makes to it are
                // seen by later callers of this getter; this getter never writes the document back
                // to disk.
                return _localConfigurationXmlDocument;
            }
        }

        #endregion Public Static Methods
    }
}
