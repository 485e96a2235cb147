/*
 * Sets up the main window: MainWindow_Load restores the saved window and column layout from the
 * "MainWindow" configuration section, loads translated strings, opens the database, logs a user in
 * and checks their rights, then reads database settings that drive which controls are shown.
 * LoadStrings matches the active language, applies translated texts, hints, header captions and
 * status tooltips, and then calls RefreshUI and starts timer1. Reader and presence-thread events
 * are marshalled to the UI thread with Invoke before they touch controls. Each failed step of
 * loading that cannot continue closes the form and returns.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

using APSAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using LanguageDefinition = APS400nAdministrator.Utils.LanguageDefinition;

using DiaText = TF.Winform.Translations.DiaText;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, ITranslatable
    {
        /// <summary>
        /// Called from MainWindow_Load after the saved layout has been applied and before the
        /// database is opened, so the status tooltips here show the states held at that moment. It
        /// ends by calling RefreshUI and starting timer1, so every call also restarts the timer.
        /// </summary>
        public void LoadStrings()
        {
            // Finds the language definition whose Code equals the active language of the TF
            // translation manager and makes it active in the other manager too; if no code
            // matches, the previous ActiveLanguage stays in place.
            foreach (LanguageDefinition language in APS400nAdministrator.Utils.TranslationManager.Manager.LanguageDefinitionCollection)
            {
                if (language.Code == TF.Winform.Translations.TranslationManager.Manager._activeLanguage.Code)
                {
                    APS400nAdministrator.Utils.TranslationManager.Manager.ActiveLanguage = language;
                    break;
                }
            }

            // Strings are loaded into both translation managers, and also into the form itself,
            // before any rs* field is read below, because those fields supply the hint, header and
            // tooltip texts.
            APS400nAdministrator.Utils.TranslationManager.LoadStrings(new APS400nAdministrator.Utils.DiaText());
            TF.Winform.Translations.TranslationManager.LoadStrings(this, this);
            TF.Winform.Translations.TranslationManager.LoadStrings(new DiaText());

            // The button Tag values carry translated hint text, so they are reassigned after every
            // string load to follow a change of language.
            buttonProgram.Tag = rsHintDisplayProgramMenu;
            buttonNewVisit.Tag = rsHintNewVisit;
            buttonResident.Tag = rsHintResident;
            buttonHelp.Tag = rsHintDisplayHelpAndSettingMenu;

            // The database object refreshes its own translated strings, so its later messages use
            // the current language.
            _database.LoadStrings();

            // Header names are matched exactly; a header whose Name is not listed keeps its
            // current Text.
            foreach (EditEnvironmentCfgDlg.HeaderSetting header in _headers)
            {
                switch (header.Name)
                {
                    case "Vis_DateTime": header.Text = rsCardIssue; break;
                    case "Vis_Note": header.Text = rsNote; break;
                    case "Person_Family": header.Text = rsFamily; break;
                    case "Person_Name": header.Text = rsName; break;
                    case "Person_Title": header.Text = rsTitle; break;
                    case "Person_Workplace": header.Text = rsWorkplace; break;
                    case "Person_Email": header.Text = rsEmail; break;
                    case "Person_Phone": header.Text = rsPhone; break;
                    case "Area_Name": header.Text = rsZone; break;
                    case "Area_Shortcut": header.Text = rsShortcut; break;
                    case "Area_DateTime": header.Text = rsZoneEntry; break;
                    case "Person_Document": header.Text = rsPersonDocument; break;
                    case "Route_Name": header.Text = rsCurrentPath; break;
                    case "Route_Assigned": header.Text = rsCurrentPathAssigned; break;
                    case "Person_PermissionExpiration": header.Text = rsPermissionExpiration; break;
                }
            }

            // Any status other than TriState.Yes, not only No, shows the offline tooltip with the
            // error icon and title.
            if (APSServerStatus == TriState.Yes)
            {
                toolTip1.SetToolTip(labelAPSServerStatus, rsOnlineToolTip);
                toolTip1.IsBalloon = true;
                toolTip1.ToolTipIcon = ToolTipIcon.Info;
                toolTip1.ToolTipTitle = DiaText.INFORMATION;
            }
            else
            {
                toolTip1.SetToolTip(labelAPSServerStatus, rsOfflineToolTip);
                toolTip1.IsBalloon = true;
                toolTip1.ToolTipIcon = ToolTipIcon.Error;
                toolTip1.ToolTipTitle = DiaText.ERROR;
            }

            // microreader connection status monitoring
            if (_microReader.Enabled && _microReader.ServerConnected)
            {
                // When the reader is enabled and connected the tooltip shows the connected state
                // and a default cursor; otherwise the tooltip adds a prompt to click, and the Hand
                // cursor marks the picture box as clickable.
                toolTipMicroreaderConnection.SetToolTip(pictureBoxMicroreader,
                    String.Format(rsIDMicroreaderConnectiostatusIsX, DiaText.rsConnected));
                toolTipMicroreaderConnection.ToolTipIcon = ToolTipIcon.Info;
                toolTipMicroreaderConnection.ToolTipTitle = DiaText.INFORMATION;
                pictureBoxMicroreader.Cursor = Cursors.Default;
            }
            else
            {
                toolTipMicroreaderConnection.ToolTipTitle = DiaText.ERROR;
                toolTipMicroreaderConnection.ToolTipIcon = ToolTipIcon.Error;
                toolTipMicroreaderConnection.SetToolTip(pictureBoxMicroreader,
                        String.Format(rsIDMicroreaderConnectiostatusIsX, DiaText.rsDisconnected)
                        + "\r\n" + rsClickToTryEstablishANewConnection);
                pictureBoxMicroreader.Cursor = Cursors.Hand;
            }

            // Refreshing the UI comes after all texts and tooltips are set, so the refresh uses
            // the translated strings.
            RefreshUI();
            timer1.Start();
        }

        /// <summary>
        /// Runs the whole start-up in order: layout restore, strings, database open with message
        /// monitor, login, rights check, version check, settings, reader, presence thread and panel
        /// layout. Every path that cannot continue calls Close and returns; the only normal exit is
        /// the return after CheckLicenceVIS.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            comboBoxPaths.DisplayMember = "Name";

            // Values missing from the section fall back to the defaults set below: Normal state,
            // position 0,0 and size 640 by 480.
            NameValueCollection s = ConfigurationXml.GetSection(this, "MainWindow");

            string windowState = "Normal";
            int top = 0;
            int left = 0;

            int width = 640;
            int height = 480;

            int item;

            bool marksBool;

            // A value that fails to parse falls back to its default; the three last-change fields
            // are assigned only when parsing succeeds, so otherwise they keep the values they
            // already hold.
            try
            {
                if (s["FormWindowState"] != null)
                    windowState = s["FormWindowState"];

                if (s["Top"] != null)
                    if (!Int32.TryParse(s["Top"], out top))
                        top = 0;

                // Int32.TryParse returns false for a null string, so a missing Left key also ends
                // as 0.
                if (!Int32.TryParse(s["Left"], out left))
                    left = 0;

                if (s["Width"] != null)
                    if (!Int32.TryParse(s["Width"], out width))
                        width = 640;

                if (s["Height"] != null)
                    if (!Int32.TryParse(s["Height"], out height))
                        height = 480;

                if (s["LastChangeStatusAreaId"] != null)
                    if (Int32.TryParse(s["LastChangeStatusAreaId"], out item))
                        _lastChangeStatusAreaId = item;

                if (s["LastChangeStatusReleaseCards"] != null)
                    if (Boolean.TryParse(s["LastChangeStatusReleaseCards"], out marksBool))
                        _lastChangeStatusReleaseCards = marksBool;

                if (s["LastMarkAsLeft"] != null)
                    if (Boolean.TryParse(s["LastMarkAsLeft"], out marksBool))
                        _lastMarkAsLeft = marksBool;

            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);
            }

            // The saved rectangle must lie wholly inside the bounds of one screen. Example: left
            // 1800, width 640 on a single 1920-pixel-wide screen gives a right edge of 2440, which
            // is outside, so position and size reset to 0,0 and 640 by 480. A window spanning two
            // monitors also fails, because Contains is tested per screen.
            Screen[] screens = Screen.AllScreens;
            Rectangle windowBounds = new Rectangle(left, top, width, height);
            bool boundsValid = false;
            foreach (Screen screen in screens)
            {
                if (screen.Bounds.Contains(windowBounds))
                {
                    boundsValid = true;
                    break;
                }
            }

            if (!boundsValid)
            {
                top = 0;
                left = 0;

                width = 640;
                height = 480;
            }

            // Keys are built as control name, then "_Column", then index, e.g.
            // "listViewAssignedDocuments_Column2" for the third column; argument {1} is the name
            // and {0} the index.
            for (int iColumn = 0; iColumn < listViewAssignedDocuments.Columns.Count; iColumn++)
                if (s[String.Format("{1}_Column{0}", iColumn, listViewAssignedDocuments.Name)] != null)
                    listViewAssignedDocuments.Columns[iColumn].Width = Int32.Parse(s[String.Format("{1}_Column{0}", iColumn, listViewAssignedDocuments.Name)]);

            // For the spare-card grid a value that does not parse leaves that column at its
            // designer width.
            for (int iColumn = 0; iColumn < dataGridViewAssignedSpareCards.Columns.Count; iColumn++)
                if (s[String.Format("{1}_Column{0}", iColumn, dataGridViewAssignedSpareCards.Name)] != null)
                    if (Int32.TryParse(s[String.Format("{1}_Column{0}", iColumn, dataGridViewAssignedSpareCards.Name)], out item))
                        dataGridViewAssignedSpareCards.Columns[iColumn].Width = item;

            for (int iColumn = 0; iColumn < listViewRentedItems.Columns.Count; iColumn++)
                if (s[String.Format("{1}_Column{0}", iColumn, listViewRentedItems.Name)] != null)
                    listViewRentedItems.Columns[iColumn].Width = Int32.Parse(s[String.Format("{1}_Column{0}", iColumn, listViewRentedItems.Name)]);

            // Strings are applied before the database is opened, so the error messages shown
            // during opening and login use the active language.
            LoadStrings();

            bool databaseOpened = false;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // An empty connection string is turned into an exception with the rsNoDatabase
                // text, so it is reported by the same catch as a failed Open.
                if (_database.ConnectionString == "")
                    throw new Exception(rsNoDatabase);

                _database.Open();

                // The message monitor is created only after Open succeeds, and ExitRequested is
                // subscribed before Start, so an exit request raised right after starting still
                // reaches the handler.
                _msgMonitor = new MsgMonitor(_database);
                _msgMonitor.ExitRequested += _msgMonitor_ExitRequested;
                _msgMonitor.Start();

                databaseOpened = true;
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);

                // Clearing the connection string after a failure leaves databaseOpened false, and
                // the form closes below.
                _database.ConnectionString = "";
            }

            // The wait cursor is reset whether or not the open succeeded.
            Cursor.Current = Cursors.Default;

            if (databaseOpened)
            {
                // Credentials from the command line are tried first when a login name was given;
                // if that login returns null, or no name was given, the login dialog is shown
                // instead.
                if (_cmdLoginName != "")
                    _database.LoggedInUser = _database.Login(this._cmdLoginName, this._cmdLoginPassword);

                if (_database.LoggedInUser == null)
                {
                    LoginDlg form = new LoginDlg(this.Icon);
                    // While the dialog is open the user may ask to change server; the handler only
                    // records that request in _changeSQLServer.
                    form.OnChangeServerRequired += dialog_OnChangeServerRequired;
                    _database.LoggedInUser = form.Login(_database);
                }

                // A null user here means both login attempts gave no user, so the form closes.
                if (_database.LoggedInUser != null)
                {
                    try
                    {
                        // Failures of MarkLogin or RefreshAssignedUserFunctions are reported but
                        // do not stop loading; the rights check below still runs.
                        _database.MarkLogin();
                        RefreshAssignedUserFunctions();
                    }
                    catch (Exception ex)
                    {
                        ExtendedMessageBox.Exception(ex, this);
                    }

                    // The user must be either a visit operator or a spare-card issuer; with
                    // neither right the form shows a warning and closes.
                    if (!_database.LoggedInUser.IsVisOperator() && !_database.LoggedInUser.IsSpareCardsIssuer)
                    {
                        ExtendedMessageBox.Warning(rsNoRight, this);

                        Close();
                        return;
                    }

                    // Schema version 4 or higher is required for everything below; a lower version
                    // shows rsDBVersion4Required and closes the form.
                    if (_database.Version >= 4)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // obligatory vars
                        try
                        {
                            // Each setting is read by name and cast to int; where a second
                            // argument is given it is the default. Any exception in this block,
                            // including the explicit one for a null _visStromItem, shows
                            // rsSystemNotWellConfigured and loading goes on, so settings after the
                            // failing line keep their earlier values.
                            _visStromItem = _database.LoadIDStromItem((int)_database.ReadPromennaValue("Navstevy_Slozka"));
                            if (this._visStromItem == null)
                                throw new Exception("Invalid configuration!");

                            // A stored value of 1 turns keyboard entry on; any other value turns
                            // it off. With it on, the card combo becomes an editable DropDown;
                            // otherwise it is DropDownList, and the resident and EHS card combos
                            // copy the same style.
                            _enterCardIdFromKeyboardEnabled = (int)_database.ReadPromennaValue("Navstevy_Klavesnice", 0) == 1;

                            if (_enterCardIdFromKeyboardEnabled)

                                comboBoxCards.DropDownStyle = ComboBoxStyle.DropDown;

                            else
                                comboBoxCards.DropDownStyle = ComboBoxStyle.DropDownList;

                            comboBoxResidentAccessCard.DropDownStyle = comboBoxCards.DropDownStyle;
                            comboBoxEHSCard.DropDownStyle = comboBoxCards.DropDownStyle;

                            _requirePersonalDocumentWhenAssigningSpareCard = (int)_database.ReadPromennaValue("Navstevy_PD_Required", 0) == 1;

                            _enableResidentsCardsRelease = (int)_database.ReadPromennaValue("Navstevy_ResidentCR", 0) == 1;
                            _enableExpirationTimeSetting = (int)_database.ReadPromennaValue("Navstevy_ExpiraceCas", 0) == 1;
                            // Unlike the other switches here, expiration defaults to 1, so it
                            // stays enabled when the value is missing.
                            _enableExpiration = (int)_database.ReadPromennaValue("Navstevy_Expirace", 1) == 1;
                            _enableResidentsPresenceSetting = (int)_database.ReadPromennaValue("Navstevy_ResidentPR", 0) == 1;
                            _enablePINSettingForVisitors = (int)_database.ReadPromennaValue("Navstevy_VisitorPIN", 0) == 1;

                            // The current field values serve as defaults, so a missing setting
                            // keeps the preset area IDs.
                            _prArID = (int)_database.ReadPromennaValue("Navstevy_OblastPR", _prArID);
                            _orArID = (int)_database.ReadPromennaValue("Navstevy_OblastOR", _orArID);

                            // Row 3 of the layout holds the PIN controls; a height of 0 hides the
                            // row together with the controls. Row 2 is shown when either the PIN
                            // or the expiration-time setting is on.
                            if (_enablePINSettingForVisitors)
                            {
                                tableLayoutPanel3.RowStyles[3].Height = 30;
                                labelVisitorPIN.Visible = true;
                                textBoxVisitorPIN.Visible = true;
                            }
                            else
                            {
                                tableLayoutPanel3.RowStyles[3].Height = 0;
                                labelVisitorPIN.Visible = false;
                                textBoxVisitorPIN.Visible = false;
                            }

                            if (_enablePINSettingForVisitors || _enableExpirationTimeSetting)
                                tableLayoutPanel3.RowStyles[2].Height = 30;
                            else
                                tableLayoutPanel3.RowStyles[2].Height = 0;

                            // The date picker is enabled only when expiration is on; the time
                            // picker is shown only when time setting is on, and is then enabled on
                            // the same rule as the date picker.
                            dateTimePickerCardExpirationDate.Enabled = _enableExpiration;

                            if (_enableExpirationTimeSetting)
                            {
                                dateTimePickerCardExpirationTime.Visible = true;
                                dateTimePickerCardExpirationTime.Enabled = _enableExpiration;
                            }
                            else
                                dateTimePickerCardExpirationTime.Visible = false;

                        }
                        catch
                        {
                            ExtendedMessageBox.Warning(rsSystemNotWellConfigured, this);
                        }

                        // properties
                        try
                        {
                            // The mask gets its lowest CardLength bits set, one per loop pass.
                            // Example: CardLength 5 sets bits 0 to 4, giving 0b11111 = 31;
                            // CardLength 0 leaves the mask at 0.
                            _systemProperties = _database.LoadSystemProperties();

                            _manuallyEnteredCardMask = 0;
                            for (int i = 0; i < _systemProperties.CardLength; i++)
                                _manuallyEnteredCardMask |= ((ulong)1 << i);

                        }
                        catch (Exception ex)
                        {
                            ExtendedMessageBox.Exception(ex, this);
                            Close();
                        }

                        // Without system properties the card length and mask cannot be set, so
                        // loading stops with rsNoPropertySystem.
                        if (_systemProperties == null)
                        {
                            ExtendedMessageBox.Error(rsNoPropertySystem, this);
                            Close();
                            return;
                        }

                        // window placement
                        if (Enum.IsDefined(typeof(FormWindowState), windowState))
                        {
                            // A saved Minimized state is ignored so the window never opens
                            // minimized; names not defined in FormWindowState are skipped.
                            FormWindowState savedState = (FormWindowState)Enum.Parse(typeof(FormWindowState), windowState);
                            if (savedState != FormWindowState.Minimized)
                                WindowState = savedState;
                        }

                        // Size and position apply only for a Sizable window in Normal state; a
                        // SizableToolWindow always gets both, and any other border style gets
                        // position only.
                        if (FormBorderStyle == FormBorderStyle.Sizable)
                        {
                            if (WindowState == FormWindowState.Normal)
                            {
                                this.Width = width;
                                this.Height = height;
                                this.Top = top;
                                this.Left = left;
                            }
                        }
                        else if (FormBorderStyle == FormBorderStyle.SizableToolWindow)
                        {
                            this.Width = width;
                            this.Height = height;
                            this.Top = top;
                            this.Left = left;
                        }
                        else
                        {
                            this.Top = top;
                            this.Left = left;
                        }

                        // vis reader
                        _microReader.CardLength = (byte)this._systemProperties.CardLength;
                        // The card length comes from system properties, cast to byte, and all
                        // handlers are attached before Open, so connection events raised once the
                        // reader opens reach them.
                        _microReader.OnCard += new MicroreaderClient.OnCardEventHandler(_alcorReader_OnCard);
                        _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                        
                        _microReader.Connected += new EventHandler(_microReader_Connected);
                        _microReader.Disconnected += new EventHandler(_microReader_Disconnected);

                        _microReader.Open(); //spustí connection monitoring thread


                        // apb
                        if (_database.Version >= 19)
                        {
                            // These settings exist only from schema version 19. The spare-card
                            // query interval defaults to 1500 and is raised to at least 500: a
                            // stored 200 becomes 500, while 800 stays 800.
                            _prUse = (int)_database.ReadPromennaValue("Navstevy_PR_U", 0) == 1;
                            _prSID = (int)_database.ReadPromennaValue("Navstevy_PR_SID", 0);
                            _prRID = (int)_database.ReadPromennaValue("Navstevy_PR_RID", 0);
                            _prKey = (int)_database.ReadPromennaValue("Navstevy_PR_KEY", 0);

                            _orUse = (int)_database.ReadPromennaValue("Navstevy_OR_U", 0) == 1;
                            _orSID = (int)_database.ReadPromennaValue("Navstevy_OR_SID", 0);
                            _orRID = (int)_database.ReadPromennaValue("Navstevy_OR_RID", 0);
                            _orKey = (int)_database.ReadPromennaValue("Navstevy_OR_KEY", 0);

                            _spareCardsQueryInterval = (int)_database.ReadPromennaValue("Navstevy_SCRI", 1500);
                            if (_spareCardsQueryInterval < 500)

                                _spareCardsQueryInterval = 500;
                        }

                        // Header settings are read before the headers are created from them.
                        ReadHeadersCfg();
                        CreateHeaders();

                        if (s["PresenceOverview_SortedColumn"] != null)
                        {
                            // The saved sort column is used only when it parses and is less than
                            // the column count. Any Sorting value other than "descending",
                            // including a misspelled one, gives ascending order; the direction is
                            // applied only when a sorter was set.
                            if (Int32.TryParse(s["PresenceOverview_SortedColumn"], out item) && item < listViewPresentVisitors.Columns.Count)
                                listViewPresentVisitors.ListViewItemSorter = new ListViewItemComparer(item);

                            if (s["PresenceOverview_Sorting"] != null && this.listViewPresentVisitors.ListViewItemSorter != null)
                            {
                                ((ListViewItemComparer)this.listViewPresentVisitors.ListViewItemSorter).Ascending =
                                    s["PresenceOverview_Sorting"] == "descending" ? false : true;

                                if (((ListViewItemComparer)this.listViewPresentVisitors.ListViewItemSorter).Ascending)
                                    listViewPresentVisitors.Sorting = SortOrder.Ascending;

                                else
                                    listViewPresentVisitors.Sorting = SortOrder.Descending;
                            }
                        }

                        // The clock format is matched by enum name; an unknown name leaves
                        // _clockFormat unchanged.
                        if (s["ClockFormat"] != null && Enum.IsDefined(typeof(ClockFormats), s["ClockFormat"]))
                            _clockFormat = (ClockFormats)Enum.Parse(typeof(ClockFormats), s["ClockFormat"]);

                        // Labels show the caption followed by the row count in brackets, e.g.
                        // "Present (3)".
                        labelPresence.Text = String.Format("{0} ({1})", rsPresent, listViewPresentVisitors.Items.Count.ToString());

                        if (_ehsUsed)
                            labelEHSPresence.Text = String.Format("{0} ({1})", rsPresentEHSContractMembers, listViewPresentContractMembers.Items.Count.ToString());

                        // The presence thread gets its own copy of the connection string as well
                        // as the database object; all its events are subscribed here, and its
                        // handlers below switch to the UI thread where they touch controls.
                        _presenceThread = new PresenceThread(_database.ConnectionString, _database);
                        _presenceThread.PresenceStatusChanged += new PresenceStatusChangedEnventHandler(_presenceThread_PresenceStatusChanged);
                        _presenceThread.VisitorLeft += new PresenceStatusChangedEnventHandler(_presenceThread_VisitorLeft);

                        _presenceThread.SqlConnectionFailed += new EventHandler(_presenceThread_SqlConnectionFailed);
                        _presenceThread.ServerDateTimeRead += new ServerDateTimeReadEventHandler(_presenceThread_ServerDateTimeRead);
                        _presenceThread.APSServerOnline += new EventHandler(_presenceThread_APSServerOnline);
                        _presenceThread.APSServerOffline += new EventHandler(_presenceThread_APSServerOffline);
                        _presenceThread.ApbStatusChanged += new ApbStatusChangedEventHandler(_presenceThread_ApbStatusChanged);

                        // A null attendant workplace is passed as ID 0.
                        _presenceThread.IdAttendantWorkplace = AttedantWorkplace == null ? 0 : AttedantWorkplace.Id;

                        // The assigned spare cards are loaded by the background worker, so the
                        // form does not wait for them.
                        backgroundWorkerAssignedSpareCards.RunWorkerAsync();

                        comboBoxPersonalDocumentType.DataSource = _database.GetPersonalDocumentTypes(false);
                        comboBoxPersonalDocumentIssuingState.DataSource = _database.GetPersonalDocumentIssuingStates(false);

                        Cursor.Current = Cursors.Default;

                        string database;
                        // Servers are keyed by the upper-case data source; an existing entry is
                        // kept, and Add runs only when the key is missing, so no duplicate-key
                        // exception is thrown.
                        if (!_lastServers.TryGetValue(_database.Connection.DataSource.ToUpper(), out database))
                            _lastServers.Add(_database.Connection.DataSource.ToUpper(), _database.ConnectionString);

                        // A saved layout for the first grid column means the whole grid layout was
                        // saved; otherwise columns are sized to fit their headers.
                        if (s["dataGridViewAPSKeyCards_Column_0"] != null)
                            ConfigurationXml.LoadConfiguration(this, dataGridViewAPSKeyCards);
                        else
                            dataGridViewAPSKeyCards.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.ColumnHeader);

                        if (s["dataGridViewAPSKeyModules_Column_0"] != null)
                            ConfigurationXml.LoadConfiguration(this, dataGridViewAPSKeyModules);
                        else
                            dataGridViewAPSKeyModules.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.ColumnHeader);

                        ConfigurationXml.LoadConfiguration(this, this.Name, splitContainerAPSKey);
                        ConfigurationXml.LoadConfiguration(this, this.Name, splitContainer1);
                        ConfigurationXml.LoadConfiguration(this, this.Name, splitContainerEHSContractsAndMembers);

                        // The EHS settings are read here; when EHS is off, the presence split
                        // container hides its second panel and the EHS button is hidden, otherwise
                        // the saved splitter position is restored.
                        _ehsRoot = (int)_database.ReadPromennaValue("EHSContractorsRoot", 0);
                        _ehsUsed = (int)_database.ReadPromennaValue("EHSEnabled", 0) == 1;

                        RefreshFolders();

                        if (!_ehsUsed)
                        {
                            splitContainerPresence.Panel2Collapsed = true;
                            buttonEHS.Visible = false;
                        }
                        else
                        {
                            ConfigurationXml.LoadConfiguration(this, this.Name, splitContainerPresence);
                            buttonEHS.Visible = true;
                        }

                        // The menu panel width is computed after the EHS button visibility is set,
                        // because that button is among the menu buttons.
                        panelMenuButtons.Width = GetMenuButtonsWidth();

                        _enableRentableItems = (int)_database.ReadPromennaValue("RentingItemsEnabled", 0) == 1;

                        // With rentable items on, the spare-card grid docks to the top to leave
                        // room for the items panel; otherwise it fills the space.
                        if (_enableRentableItems)
                        {
                            panelRentableItems.Visible = true;

                            dataGridViewAssignedSpareCards.Dock = DockStyle.Top;
                        }
                        else
                        {
                            panelRentableItems.Visible = false;

                            dataGridViewAssignedSpareCards.Dock = DockStyle.Fill;
                        }

                        // The licence check runs last, after all panels are set up.
                        CheckLicenceVIS();

                        return;
                    }
                    else
                    {
                        ExtendedMessageBox.Error(rsDBVersion4Required, this);
                        Close();
                        return;
                    }
                }
                else
                {
                    // Reached when no user logged in through either path.
                    Close();
                    return;
                }
            }
            else
            {
                // Reached when the database could not be opened; the error has already been shown.
                Close();
                return;
            }
        }

        /// <summary>
        /// May be raised from the reader's own thread, so the handler re-invokes itself on the UI
        /// thread with the same arguments before changing controls. It shows the failure image, the
        /// error tooltip with the click prompt, and the Hand cursor.
        /// </summary>
        void _microReader_Disconnected(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(_microReader_Disconnected), new object[] { sender, e });
            }
            else
            {
                // microreader connection status monitoring
                toolTipMicroreaderConnection.SetToolTip(pictureBoxMicroreader,
                        String.Format(rsIDMicroreaderConnectiostatusIsX, DiaText.rsDisconnected)
                        + "\r\n" + rsClickToTryEstablishANewConnection);
                toolTipMicroreaderConnection.ToolTipTitle = DiaText.ERROR;
                toolTipMicroreaderConnection.ToolTipIcon = ToolTipIcon.Error;
                pictureBoxMicroreader.Image = Properties.Resources.MicroserverStatus_ko_16;
                pictureBoxMicroreader.Visible = true;
                pictureBoxMicroreader.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Mirrors the disconnect handler: after switching to the UI thread it shows the success
        /// image, the info tooltip and the default cursor.
        /// </summary>
        void _microReader_Connected(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(_microReader_Connected), new object[] { sender, e });
            }
            else
            {
                // microreader connection status monitoring
                toolTipMicroreaderConnection.ToolTipIcon = ToolTipIcon.Info;
                toolTipMicroreaderConnection.SetToolTip(pictureBoxMicroreader,
                    String.Format(rsIDMicroreaderConnectiostatusIsX, DiaText.rsConnected));
                toolTipMicroreaderConnection.ToolTipTitle = DiaText.INFORMATION;
                pictureBoxMicroreader.Image = Properties.Resources.MicroserverStatus_ok_16;
                pictureBoxMicroreader.Visible = true;
                pictureBoxMicroreader.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// After switching to the UI thread, controls change only when the status is not already
        /// No, so repeated offline events do not reset the label and tooltip again.
        /// </summary>
        void _presenceThread_APSServerOffline(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(_presenceThread_APSServerOffline), new object[] { sender, e });
            }
            else
            {
                if (this.APSServerStatus != TriState.No)
                {
                    APSServerStatus = TriState.No;
                    labelAPSServerStatus.Text = rsOffline;
                    labelAPSServerStatus.BackColor = APSColors.LightOrange;

                    toolTip1.SetToolTip(labelAPSServerStatus, rsOfflineToolTip);
                    toolTip1.IsBalloon = true;
                    toolTip1.ToolTipIcon = ToolTipIcon.Error;
                    toolTip1.ToolTipTitle = DiaText.ERROR;
                }
            }
        }

        /// <summary>
        /// Like the offline handler, it acts only on a change to Yes, then sets the label text,
        /// colour and info tooltip.
        /// </summary>
        void _presenceThread_APSServerOnline(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(_presenceThread_APSServerOnline), new object[] { sender, e });
            }
            else
            {
                if (this.APSServerStatus != TriState.Yes)
                {
                    APSServerStatus = TriState.Yes;

                    labelAPSServerStatus.Text = rsOnline;
                    labelAPSServerStatus.BackColor = APSColors.LightBlue;

                    toolTip1.SetToolTip(labelAPSServerStatus, rsOnlineToolTip);
                    toolTip1.IsBalloon = true;
                    toolTip1.ToolTipIcon = ToolTipIcon.Info;
                    toolTip1.ToolTipTitle = DiaText.INFORMATION;

                }
            }
        }

        /// <summary>
        /// Marks the SQL connection as working and stores local time minus server time. Example:
        /// local 10:00:05 and server 10:00:00 give a delta of +5 seconds; a server clock ahead of
        /// the local one gives a negative delta. Unlike the other presence handlers, this one
        /// writes fields without Invoke.
        /// </summary>
        void _presenceThread_ServerDateTimeRead(object sender, DateTime serverDateTime)
        {
            _sqlConnectionIsOK = true;
            _sqlDateTimeDelta = DateTime.Now - serverDateTime;
        }

        /// <summary>
        /// Only clears the flag; ServerDateTimeRead sets it again on the next successful read.
        /// </summary>
        void _presenceThread_SqlConnectionFailed(object sender, EventArgs e)
        {
            _sqlConnectionIsOK = false;
        }

        /// <summary>
        /// Subscribed to the login dialog; only records that a server change was requested.
        /// </summary>
        void dialog_OnChangeServerRequired(object sender, EventArgs e)
        {
            _changeSQLServer = true;
        }

        /// <summary>
        /// After switching to the UI thread, removes the first row whose PresenceStatus tag has the
        /// leaving person's ID. Visitors are searched first; contract members are searched only
        /// when no visitor matched. timer1 is stopped around each removal and started again
        /// afterwards. Every row Tag must be a PresenceStatus, or the cast throws.
        /// </summary>
        void _presenceThread_VisitorLeft(object sender, PresenceStatus status, IDTrasaList paths)
        {
            if (InvokeRequired)
            {
                Invoke(new PresenceStatusChangedEnventHandler(_presenceThread_VisitorLeft), new object[] { sender, status, paths });
            }
            else
            {
                bool found = false;

                foreach (ListViewItem item in listViewPresentVisitors.Items)
                {
                    if (((PresenceStatus)item.Tag).IdPerson == (status).IdPerson)
                    {
                        timer1.Stop();
                        
                        listViewPresentVisitors.Items.Remove(item);
                        found = true;

                        timer1.Start();

                        // Breaking right after Remove also keeps the loop from continuing over a
                        // collection that was just changed.
                        break;
                    }
                }

                if (!found)
                {
                    foreach (ListViewItem item in listViewPresentContractMembers.Items)
                    {
                        if (((PresenceStatus)item.Tag).IdPerson == (status).IdPerson)
                        {
                            timer1.Stop();

                            listViewPresentContractMembers.Items.Remove(item);

                            timer1.Start();
                            break;
                        }
                    }
                }
            }
        }
    }
}
