/*
 * Builds the main window and loads its starting configuration: layout, default presence-list
 * columns, UI language, database connection and reader and printer settings. The Language and
 * Database sections are read through ConfigurationXml keyed on _database, and the Environment
 * section keyed on the form itself. The connection string comes from configuration, or failing
 * that from a server-selection dialog seeded with previously used servers. CreateHeaders turns the
 * header settings into identical columns on both presence list views. The language-change handler
 * keeps the TF.Winform translation manager aligned with the APS400nAdministrator.Utils one.
 * GetNames filters which control names are offered for translation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using TF.Winform.Translations;
using DiaText = TF.Winform.Translations.DiaText;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using TF.Winform.Configuration;
using Config = TF.Winform.Configuration;
using APS400nAdministrator.Dialogs;
using CodersLab.Windows.Controls;
using APSAdministrator.Dialogs;
using APSAdministrator.GT.Database;
using APS400.DeviceInterface;
using APSAdministrator.Mailing;
using TranslationManager = TF.Winform.Translations.TranslationManager;
using LanguageDefinition = TF.Winform.Translations.LanguageDefinition;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
		#region definitions
		int _appMaskVis = 16;
		int _appMaskEHS = 32;
		int _minSupportedDatabaseVersion = 54;

		/// <summary>
		/// This is the reference time the resident setter uses when the server status is
		/// TriState.True. It stays DateTime.MinValue until assigned.
		/// </summary>
		DateTime _serverDateTime = DateTime.MinValue;
		/// <summary>
		/// Starts with an empty connection string. The constructor fills it from configuration or
		/// from the server dialog.
		/// </summary>
		IDDatabase _database = new IDDatabase("", false);
		MicroreaderClient _microReader = new MicroreaderClient();
		string _cmdLoginName = "";
		string _cmdLoginPassword = "";

		bool _enableExpiration = true;
		List<ListViewItem> _presenceItems = new List<ListViewItem>();

		bool _firstRead = true;

		bool _sqlConnectionIsOK = true;

		TimeSpan _sqlDateTimeDelta = TimeSpan.Zero;

		List<APS400nAdministrator.Core.IDProstredek> _selectedRentableItems = new List<APS400nAdministrator.Core.IDProstredek>();

		/// <summary>
		/// Starts with all 64 bits set.
		/// </summary>
		ulong _manuallyEnteredCardMask = ulong.MaxValue;
		/// <summary>
		/// Starting at DateTime.MinValue means any comparison with the current time finds it
		/// already passed.
		/// </summary>
		DateTime _nextSpareCardsQuery = DateTime.MinValue;
		int _spareCardsQueryInterval = 1500;

		List<IDModuleDefinition> _monitorModules = new List<IDModuleDefinition>();
		int _imageMonitorDisplayTimeout = 5;
		string _imageMonitorDateTimeFormat = "HH:mm:ss";

		int _prArID = -1;
		int _orArID = -1;

		string _cardPrinterName = string.Empty;

		/// <summary>
		/// These defaults are applied by CurrentDocument when it is set to null. They are matched
		/// case-insensitively against each item's DocumentType.ToString() and StateCode.
		/// </summary>
		char _defaultPersonalDocumentType = 'I';
		string _defaultPersonalDocumentIssuingState = "CZE";

		/// <summary>
		/// Maps server name to connection string. It is filled from the LastServer_XX configuration
		/// keys and passed to the server-selection dialog.
		/// </summary>
		Dictionary<string, string> _lastServers = new Dictionary<string, string>();

		/// <summary>
		/// The default column set for the presence lists, all selected, with order values 0 through
		/// 14. CreateHeaders sorts it and renders the selected entries.
		/// </summary>
		List<EditEnvironmentCfgDlg.HeaderSetting> _headers = new List<EditEnvironmentCfgDlg.HeaderSetting>();
		#endregion
		/// <summary>
		/// The order matters: controls must exist before layout and translation, and the language
		/// must be chosen before strings load. The connection string is settled before the
		/// environment settings are read.
		/// </summary>
		public MainWindow(string cmdLoginName, string cmdPassword, bool translate) {
			InitializeComponent();

			dataGridViewAPSKeyModules.AutoGenerateColumns = false;
			dataGridViewAPSKeyCards.AutoGenerateColumns = false;

			splitContainer1.SplitterDistance = 484;
			panelVisitor.Dock = DockStyle.Top;
			panelResident.Dock = DockStyle.Fill;
			panelAPSKey.Dock = DockStyle.Fill;
			panelEHSContainer.Dock = DockStyle.Fill;
			panelCardPrint.Dock = DockStyle.Fill;

			labelVisitor.BackColor = APSColors.LightOrange;
			labelVisitor.ForeColor = Color.Black;

			//headers
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Family", rsFamily, true, 0));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Name", rsName, true, 1));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Area_Shortcut", rsShortcut, true, 2));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Vis_Note", rsNote, true, 3));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Title", rsTitle, true, 4));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Workplace", rsWorkplace, true, 5));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Area_Name", rsZone, true, 6));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Vis_DateTime", rsCardIssue, true, 7));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Email", rsEmail, true, 8));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Phone", rsPhone, true, 9));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_Document", rsPersonDocument, true, 10));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Area_DateTime", rsZoneEntry, true, 11));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Route_Name", rsCurrentPath, true, 12));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Route_Assigned", rsCurrentPathAssigned, true, 13));
			_headers.Add(new EditEnvironmentCfgDlg.HeaderSetting("Person_PermissionExpiration", rsPermissionExpiration, true, 14));
			
			//translations

			// default
			TranslationManager.Manager.TranslationEnabled = translate;
			// nvc starts empty, so if reading the section throws, the lookups below simply find no
			// Language key.
			NameValueCollection nvc = new NameValueCollection();
			try {
				nvc = ConfigurationXml.GetSection(_database, "Language");
			} catch (Exception ex) {
				ExtendedMessageBox.Exception(ex, this);
			}
			// Falls back to the first defined language. A configured language found below replaces
			// it.
			TranslationManager.Manager.ActiveLanguage = TranslationManager.Manager.LanguageDefinitionCollection[0];
			translateToolStripMenuItem1.Visible = TranslationManager.Manager.TranslationEnabled;

			// Subscribe to future changes...
			TranslationManager.Manager.ActiveLanguageChanged += new EventHandler(Manager_ActiveLanguageChaged);


			TranslationManager.Manager.TranslationEnabled = translate;
			translateToolStripMenuItem1.Visible = translate;

			// The Utils assembly has its own translation manager. The constructor and the
			// language-change handler set both managers' language so they stay in step.
			APS400nAdministrator.Utils.TranslationManager.Manager.TranslationEnabled = translate;

			//Language
			try {
				// Language codes match with case-sensitive equality. When there is no match, the
				// default stays active, and any error here is swallowed by the empty catch.
				if (nvc["Language"] != null) {
					string language = nvc["Language"];

					foreach (LanguageDefinition ld in TranslationManager.Manager.LanguageDefinitionCollection) {
						if (ld.Code == language) {
							TranslationManager.Manager.ActiveLanguage = ld;
							break;
						}
					}

					foreach (APS400nAdministrator.Utils.LanguageDefinition ld in APS400nAdministrator.Utils.TranslationManager.Manager.LanguageDefinitionCollection) {
						if (ld.Code == language) {
							APS400nAdministrator.Utils.TranslationManager.Manager.ActiveLanguage = ld;
							break;
						}
					}
				}
			} catch {
			}
			nvc.Clear();

			//Login
			_cmdLoginName = cmdLoginName;
			_cmdLoginPassword = cmdPassword;

			// This second read is not wrapped in try, so an exception from GetSection propagates
			// out of the constructor.
			nvc = ConfigurationXml.GetSection(_database, "Language");

			//Language
			try {
				if (nvc["Language"] != null) {
					string language = nvc["Language"];

					foreach (LanguageDefinition ld in TranslationManager.Manager.LanguageDefinitionCollection) {
						if (ld.Code == language) {
							TranslationManager.Manager.ActiveLanguage = ld;
							break;
						}
					}

					// This loop has no break: every definition whose code matches becomes active
					// in turn and reloads the DiaText and IDCard strings.
					foreach (LanguageDefinition ld in TranslationManager.Manager.LanguageDefinitionCollection) {
						if (ld.Code == language) {
							TranslationManager.Manager.ActiveLanguage = ld;
							TranslationManager.LoadStrings(new DiaText());
							TranslationManager.LoadStrings(new IDCard());
						}
					}
				}
			} catch (Exception ex) {
				ExtendedMessageBox.Exception(ex, this);
			}

			nvc = ConfigurationXml.GetSection(_database, "Database");

			// Keys are probed as two hex digits, so j from 0 to 99 covers LastServer_00 through
			// LastServer_63; for example, j = 10 gives "LastServer_0A". A value such as
			// "$ServerName=SRV1$ConnectionString=Data Source=SRV1" splits on both markers into
			// ["SRV1", "Data Source=SRV1"], and only values yielding exactly two parts are kept.
			for (int j = 0; j < 100; j++) {
				if (nvc[string.Format("LastServer_{0}", j.ToString("X2"))] != null) {
					string[] parts = nvc[string.Format("LastServer_{0}", j.ToString("X2"))].Split(new String[] { "$ServerName=", "$ConnectionString=" }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2) {
						string serverName = parts[0];
						string connectionString = parts[1];

						// The first entry for a server name wins and later duplicates are skipped.
						// Add stores parts[1] because TryGetValue overwrites the local
						// connectionString.
						if (!_lastServers.TryGetValue(serverName, out connectionString))
							_lastServers.Add(serverName, parts[1]);
					}
				}
			}

			// A configured connection string takes precedence. The dialog appears only when none
			// is set, and an empty result from it leaves the string empty.
			if (nvc["ConnectionString"] != null) {
				_database.ConnectionString = nvc["ConnectionString"];
			}

			if (_database.ConnectionString.Length == 0) {
				string cs = APS400nAdministrator.Dialogs.SelectSQLServerDlg.SelectServer1(_lastServers);
				if (cs != "") {
					_database.ConnectionString = cs;
				} 
            }

			// Unlike the sections above, Environment is keyed on the form instance rather than on
			// _database.
			NameValueCollection aps = ConfigurationXml.GetSection(this, "Environment");

			// A malformed port or flag throws a FormatException and disables the reader, but any
			// address already assigned remains set.
			try {
				if (aps["MicroReaderServerAddress"] != null) {
					_microReader.ServerAddress = aps["MicroReaderServerAddress"];
				}
				if (aps["MicroReaderServerPort"] != null) {
					_microReader.ServerPort = Int32.Parse(aps["MicroReaderServerPort"]);
				}
				if (aps["MicroReaderEnabled"] != null) {
					_microReader.Enabled = Boolean.Parse(aps["MicroReaderEnabled"]);
				}
			} catch {
				_microReader.Enabled = false;
			}

			if (aps["CTXFPrinter"] != null) {
				_cardPrinterName = aps["CTXFPrinter"];
			}
			// The template ids are parsed outside any try, so a non-numeric value makes the
			// constructor throw.
			if (aps["CardTemplateResidentId"] != null) {
				_cardTemplateResidentId = int.Parse(aps["CardTemplateResidentId"]);
			}
			if (aps["CardTemplateVisitorId"] != null) {
				_cardTemplateVisitorId = int.Parse(aps["CardTemplateVisitorId"]);
			}
			if (aps["CardTemplateContractMemberId"] != null) {
				_cardTemplateContractMemberId = int.Parse(aps["CardTemplateContractMemberId"]);
			}

			// The reader icon reflects the final enabled state after configuration, including the
			// fallback in the catch above.
			pictureBoxMicroreader.Visible = _microReader.Enabled;

			// Per-item tooltips are enabled together with mouse-move handlers on both contract
			// lists.
			listViewEHSContracts.MouseMove += new MouseEventHandler(listViewEHSContracts_MouseMove);
			listViewEHSContracts.ShowItemToolTips = true;
			listViewEHSContractMembers.MouseMove += new MouseEventHandler(listViewEHSContractMembers_MouseMove);
			listViewEHSContractMembers.ShowItemToolTips = true;
		}

		/// <summary>
		/// Clears rows as well as columns, so it must run before the presence lists are filled.
		/// Headers are ordered by HeaderSetting's own comparison, and only selected ones become
		/// columns. Each column is cloned because one ColumnHeader instance can belong to only one
		/// ListView, and both lists must show the same layout. Each list's sorter starts on column
		/// 0.
		/// </summary>
		private void CreateHeaders() {
			_headers.Sort();
			listViewPresentVisitors.Items.Clear();
			listViewPresentVisitors.Columns.Clear();
			listViewPresentVisitors.ListViewItemSorter = new ListViewItemComparer(0);

			listViewPresentContractMembers.Items.Clear();
			listViewPresentContractMembers.Columns.Clear();
			listViewPresentContractMembers.ListViewItemSorter = new ListViewItemComparer(0);

			foreach (EditEnvironmentCfgDlg.HeaderSetting hItem in _headers) {
				if (hItem.Selected) {
					ColumnHeader cHead = new ColumnHeader();
					cHead.Name = hItem.Name;
					cHead.Text = hItem.Text;
					cHead.Width = hItem.Width;

					ColumnHeader cHead2 = (ColumnHeader)cHead.Clone();

					listViewPresentVisitors.Columns.Add(cHead);
					listViewPresentContractMembers.Columns.Add(cHead2);
				}
			}
		}

		/// <summary>
		/// Reloads this form's strings, then activates the TF.Winform language whose code equals
		/// the Utils manager's active language and reloads DiaText and IDCard for it. The EHS view
		/// is refreshed only if visible, so its content picks up the new strings.
		/// </summary>
		void Manager_ActiveLanguageChaged(object sender, EventArgs e) {
			LoadStrings();
			foreach (LanguageDefinition ld in TranslationManager.Manager.LanguageDefinitionCollection) {
				if (ld.Code == APS400nAdministrator.Utils.TranslationManager.Manager.ActiveLanguage.Code) {
					TranslationManager.Manager.ActiveLanguage = ld;
					TranslationManager.LoadStrings(new DiaText());
					TranslationManager.LoadStrings(new IDCard());
				}
			}

			if (panelEHSContainer.Visible) {
				buttonRefresh_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Starts from every translatable name on the form and removes entries that must not be
		/// translated, such as clock, date and status labels. Presence-list column names are
		/// removed too, since their texts come from the header settings.
		/// </summary>
		public NameValueCollection GetNames() {
			NameValueCollection nvc = TranslationManager.GetNames(this);

			nvc.Remove(Name);
			nvc.Remove(comboBoxTitle.Name);
			nvc.Remove(translateToolStripMenuItem1.Name);
			nvc.Remove(mainWindowToolStripMenuItem1.Name);
			nvc.Remove(standardMessagesAndDialogCaptionsToolStripMenuItem1.Name);
			nvc.Remove(stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem.Name);
			nvc.Remove(labelVisitor.Name);
			nvc.Remove(labelPresence.Name);
			nvc.Remove(labelEHSPresence.Name);
			nvc.Remove(labelButtonsHint.Name);
			nvc.Remove(labelAssignedUserEventsHint.Name);
			nvc.Remove(labelClockHourMin.Name);
			nvc.Remove(labelClockSecs.Name);
			nvc.Remove(labelClockAMPM.Name);
			nvc.Remove(labelDate.Name);
			nvc.Remove(labelAPSServerStatus.Name);
			nvc.Remove(labelResidentPermissionValidFrom.Name);
			nvc.Remove(labelResidentPermissionExpiration.Name);
			nvc.Remove(labelDash.Name);
			nvc.Remove(button1.Name);

			foreach (ColumnHeader hItem in listViewPresentVisitors.Columns) {
				nvc.Remove(hItem.Name);
			}

			foreach (ColumnHeader hItem in listViewPresentContractMembers.Columns) {
				nvc.Remove(hItem.Name);
			}

			nvc.Remove(releaseCardToolStripMenuItem.Name);
			nvc.Remove(cardStatusesToolStripMenuItem.Name);

			return nvc;
		}
	}
}
