/*
 * Holds the main window's user-facing message texts as static string fields marked with a
 * translation attribute, a comparer that sorts ListView rows by one column, and a small
 * change-tracking record of a person's presence. Several messages carry composite-format
 * placeholders such as {0} and {1} that callers must fill through String.Format, and two fields
 * are DateTime format patterns rather than messages. ListViewItemComparer orders rows by the text
 * of one fixed sub-item column, ascending or descending. PresenceStatus stores area, person, time,
 * card count, path and folder identifiers and raises its Changed flag whenever a setter receives a
 * value different from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Security.Principal;

using TF.Winform.Translations;
using TF.Winform.Configuration;
using TF.PersonalDocuments;
using CodersLab.Windows.Controls;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Utils;
using APSAdministrator.Controls;
using APSAdministrator.CardDesigner;
using APSAdministrator.Dialogs;
using APSAdministrator.Mailing;

using TranslatableAttribute = TF.Winform.Translations.TranslatableAttribute;

namespace APSAdministrator.VIS
{
	public partial class MainWindow
		: System.Windows.Forms.Form
		, TF.Winform.Translations.ITranslatable
	{
		#region Local Vars.

		#region Implementation of class ListViewItemComparer

		/// <summary>
		/// Implements the IComparer interface.
		/// </summary>
		private class ListViewItemComparer : System.Collections.IComparer
		{
			/// <summary>
			/// Index of the sub-item whose text is compared. It is fixed at construction because
			/// Column has no setter, so sorting by a different column needs a new comparer.
			/// </summary>
			private int _columnsNo;
			#region Public Properties

			public int Column
			{
				get { return _columnsNo; }
			}

			/// <summary>
			/// SortOrder.None is also accepted here, and with it Compare reports every pair of
			/// items as equal.
			/// </summary>
			public SortOrder Order
			{
				get { return _order; }
				set { _order = value; }
			}

			/// <summary>
			/// Gives a boolean view of Order. The getter returns true for both Ascending and None,
			/// and the setter can only produce Ascending or Descending, never None.
			/// </summary>
			public bool Ascending
			{
				get { return _order != SortOrder.Descending; }
				set { _order = value ? SortOrder.Ascending : SortOrder.Descending; }
			}
			/// <summary>
			/// Defaults to ascending, so a comparer built with either constructor sorts upward
			/// without further setup.
			/// </summary>
			private SortOrder _order = SortOrder.Ascending;

			#endregion // Public Properties

			#region Constructors

			/// <summary>
			/// Sorts by column 0, which is the item's own text as ListView exposes it through
			/// SubItems[0].
			/// </summary>
			public ListViewItemComparer()
			{
				_columnsNo = 0;
			}

			/// <summary>
			/// The column is not range-checked. A column past the last sub-item fails only later,
			/// when Compare indexes SubItems.
			/// </summary>
			public ListViewItemComparer(int column)
			{
				_columnsNo = column;
			}

			#endregion // Constructors

			#region Public Methods

			/// <summary> 
			/// Compares the text values in the specified column of the two ListViewItems
			/// in the current sort order.
			/// </summary>
			/// <param name="x">The first object to compare.</param>
			/// <param name="y">The second object to compare.</param>
			/// <returns>
			/// The result of the string comparison, reversed for descending order;
			/// zero if no sort order is set.
			/// </returns>
			public int Compare(Object x, Object y)
			{
				// Both arguments are cast to ListViewItem, so any other object type throws
				// InvalidCastException. The comparison is textual and culture-sensitive through
				// String.Compare, so numbers sort as text: in ascending order "10" comes before
				// "9".
				if (_order == SortOrder.Ascending)
				{
					return String.Compare(((ListViewItem)x).SubItems[_columnsNo].Text, ((ListViewItem)y).SubItems[_columnsNo].Text);
				}
				else if (_order == SortOrder.Descending)
				{
					// Descending order reuses the same comparison with the arguments swapped
					// instead of negating the result. For example, texts "a" and "b" give -1
					// ascending and 1 descending.
					return String.Compare(((ListViewItem)y).SubItems[_columnsNo].Text, ((ListViewItem)x).SubItems[_columnsNo].Text);
				}
				// Reached only for SortOrder.None. Because every pair is reported as equal, the
				// final order is left to the sorting algorithm.
				return 0;
			}

			#endregion // Public Methods
		}

		#endregion // Implementation of class ListViewItemComparer

		// - Exceptionen
		[Translatable]
		private static string rsNoRight = "Pro práci s programem nemáte dostatečné přístupové oprávnění.";
		/// <summary>
		/// Each message is a static field that is not readonly, so its text can be reassigned at
		/// run time. Through the using alias at the top, the bare Translatable attribute binds to
		/// the TF.Winform.Translations attribute type.
		/// </summary>
		[Translatable]
		private static string rsNoDatabase = "Nebyl zadán SQL server, program bude ukončen.";
		[Translatable]
		private static string rsDBVersion4Required = "Pro modul návštěv je nutná databáze verze 4 a vyšší, program bude ukončen.";
		[Translatable]
		private static string rsChangeServer1 = "Při příštím spuštění programu bude zobrazen dialog pro volbu SQL serveru, jako při prvním spuštění programu.";
		[Translatable]
		private static string rsChangeServer2 = "Program bude nyní ukončen. Opravdu si to přejete?";
		[Translatable]
		private static string rsSystemNotWellConfigured = "Systém není správně nakonfigurován, proveďte prosím jeho konfiguraci.";

		[Translatable]
		private static string rsNoVisitor = "Návštěvník nezadán";
		[Translatable]
		private static string rsNewVisitor = "Nový návštěvník";
		[Translatable]
		private static string rsKnownVisitor = "Známý návštěvník";
		[Translatable]
		private static string rsNewDocument = "Nový doklad";
		[Translatable]
		private static string rsKnownDocument = "Známý doklad";
		[Translatable]
		private static string rsNoDocument = "Doklad nezadán";
		[Translatable]
		private static string rsChanged = "změněn";

		[Translatable]
		private static string rsEmptyFamily = "Pole \"Příjmení\" musí být vyplněno.";
		[Translatable]
		private static string rsNoPropertySystem = "Nepodařilo se načíst vlastnosti systému.";
		[Translatable]
		private static string rsNoCard = "Přiřaďte prosím návštěvnickou kartu.";
		[Translatable]
		private static string rsNoTrasa = "Zvolte prosím trasu.";
		/// <summary>
		/// Contains one {0} placeholder for String.Format. Formatting it without an argument throws
		/// FormatException.
		/// </summary>
		[Translatable]
		private static string rsCardAssigned = "Načtená karta \"{0}\" již je přiřazena, přejete si ji uvolnit pro další použití?";
		[Translatable]
		private static string rsCardNotVisitors = "Načtená karta není návštěvnická.";
		[Translatable]
		private static string rsLicenceViolation = "Systém neobsahuje požadované licence pro provoz této nadstavby (licence VIS). Program pracuje v režimu demoverze, nelze přiřazovat návštěvnické karty. Pro pořízení potřebné licence kontaktujte dodavatele systému.";
		[Translatable]
		private static string rsAPSServerVersionInSufficient = "Program APS Server nebyl dosud připojen, nebo je nepodporuje požadovanou verzi DB ({0}). Program pracuje v režimu demoverze, nelze přiřazovat návštěvnické karty. Připojte nebo aktualizujte program APS Server.";
		/// <summary>
		/// Takes two arguments in order: {0} is the minimum required database version and {1} is
		/// the current one. For example, arguments 70 and 64 give "Minimum required database
		/// version is 70, current version is 64. Program will be closed."
		/// </summary>
		[Translatable]
		private static string rsDatabaseUpgradeRequired = "Minimum required database version is {0}, current version is {1}. Program will be closed.";
		[Translatable]
		private static string rsLicenceViolationEHS = "Systém neobsahuje požadované licence pro provoz systému registrace návštěv (licence EHS). Práce s registrovanými návštěvami je zakázána. Pro pořízení potřebné licence kontaktujte dodavatele systému.";
		[Translatable]
		private static string rsCardIssue = "Card issue";
		[Translatable]
		private static string rsNote = "Note";
		[Translatable]
		private static string rsFamily = "Family";
		[Translatable]
		private static string rsName = "Name";
		[Translatable]
		private static string rsTitle = "Title";
		[Translatable]
		private static string rsWorkplace = "Company";
		[Translatable]
		private static string rsEmail = "E-mail";
		[Translatable]
		private static string rsPhone = "Phone";
		[Translatable]
		private static string rsZone = "Zone";
		[Translatable]
		private static string rsShortcut = "Shortcut";
		[Translatable]
		private static string rsZoneEntry = "Entry";
		[Translatable]
		private static string rsPersonDocument = "Document";
		[Translatable]
		private static string rsPresent = "Present visitors";

		/// <summary>
		/// The quoted {0} in this message and the next receives the unrecognised code or type text.
		/// Both messages end in a yes/no question.
		/// </summary>
		[Translatable]
		private static string rsUnknownIssuingState = "\"{0}\" is unknown issuing state code. Do you want to add new one?";
		[Translatable]
		private static string rsUnknownDocumentType = "\"{0}\" is unknown document type. Do you want to add new one?";

		[Translatable]
		private static string rsHintDisplayProgramMenu = "Display program menu";
		[Translatable]
		private static string rsHintNewVisit = "New visit";
		[Translatable]
		private static string rsHintDisplayHelpAndSettingMenu = "Display help and setting menu";
		[Translatable]
		private static string rsReadingData = "Reading data...";
		/// <summary>
		/// The {0} in parentheses takes the count of selected documents, so 3 gives "Do you really
		/// want to delete selected documents (3)?".
		/// </summary>
		[Translatable]
		private static string rsReallyDeleteDocuments = "Do you really want to delete selected documents ({0})?";
		[Translatable]
		private static string rsSelectedPersonIsNotVisitor = "Selected person is not visitor.";
		[Translatable]
		private static string rsNewCardQuery = "Read card was not found in the database. Do you want to save it as new visitor's card?";
		[Translatable]
		private static string rsUndeleteCardQuery = "ID of a deleted card read. Do you want to recover it and save it as a visitor's card?";
		[Translatable]
		private static string rsNewCardCaption = "New card";
		[Translatable]
		private static string rsUndeleteCardCaption = "Deleted card";
		/// <summary>
		/// Two-letter markers for a 12-hour clock display, kept as separate texts from the rest of
		/// any time string.
		/// </summary>
		[Translatable]
		private static string rsClockAM = "am";
		[Translatable]
		private static string rsClockPM = "pm";
		[Translatable]
		private static string rsError = "ERROR";
		[Translatable]
		private static string rsCommunicationWithSQLServerIsOK = "Communication with SQL server is OK.";
		[Translatable]
		private static string rsCommunicationWithSQLServerFailed = "Communication with SQL server failed.";
		[Translatable]
		private static string rsOffline = "OFFLINE";
		[Translatable]
		private static string rsOnline = "ONLINE";
		[Translatable]
		private static string rsOfflineToolTip = "APS Server is offline.";
		[Translatable]
		private static string rsOnlineToolTip = "APS Server is online.";
		[Translatable]
		private static string rsCannotExecuteCommandAPSServerIsOffline = "Cannot execute command, APS Server is offline.";
		//TFS#272 - Pokud je APS Server offline, tak při vydání klíče dát informaci, že na čipu změny proběhnou po startu APS Serveru, popř. že je potřeba na kartě APS Key provést aktualizaci
		[Translatable]
		private static string rsServerIsOfflineWarning = "APS Server is offline. Performed action will be saved to the database but it will take effect only after APS Server is started.";
		/// <summary>
		/// Repeats the preceding offline warning and adds a final sentence about updating the APS
		/// Key card, so the two fields are alternatives for the same offline situation.
		/// </summary>
		[Translatable]
		private static string rsServerIsOfflineAndAPSKeyWarning = "APS Server is offline. Performed action will be saved to the database but it will take effect only after APS Server is started. Also you need to update the APS Key card after the server is started again.";
		[Translatable]
		private static string rsAPSServerIsNotRunningOrOutdated = "The APS Server program is either not running or outdated. Upgrade the APS Server program to the latest version and start the communication to continue.";
		[Translatable]
		private static string rsAPSServerIsOutdated = "The APS Server program is outdated. Upgrade the APS Server program to the latest version and start the communication to continue.";
		/// <summary>
		/// The {0} is placed inside quotes and receives the connection status text.
		/// </summary>
		[Translatable]
		private static string rsIDMicroreaderConnectiostatusIsX = "ID microreader server connection status is \"{0}\".";
		[Translatable]
		private static string rsClickToTryEstablishANewConnection = "Click here to try establish a new connection.";

		[Translatable]
		private static string rsHintResident = "Assign spare card";

		[Translatable]
		private static string rsAssignedPersonalDocuments = "Assigned personal documents";
		[Translatable]
		private static string rsUserNotSelected = "User is not selected.";
		[Translatable]
		private static string rsVisitorCardsAlreadyAssigned = "Visitor cards already assigned ({0}):";
		[Translatable]
		private static string rsDoYouWantToAssignNextCard = "Do you want to assign next card?";
		[Translatable]
		private static string rsNoPersonalCardsMatchingGivenCriteriaFound = "No personal cards matching given criteria found.";
		[Translatable]
		private static string rsPersonalCardsMatchingGivenCriteria = "Personal cards matching given criteria";
		[Translatable]
		private static string rsXVisitorsCardsReleased = "{0} visitors' cards released.";
		/// <summary>
		/// Takes one placeholder, the number of APS Key cards in the selection.
		/// </summary>
		[Translatable]
		private static string rsSelectionContainsAPSKeyCardsForRelease = "Výběr obsahuje {0} karet APS Key. Tyto karty je nutné postupně uvolnit va dalším dialogu.";
		[Translatable]
		private static string rsValueXIsNotAValidCardId = "Value \"{0}\" is not a valid card Id.";
		/// <summary>
		/// A custom DateTime format pattern rather than a message: two-digit day, two-digit month
		/// and two-digit year, each separated by a dot and a space. Any replacement text must
		/// remain a valid pattern, or formatting will produce wrong output or throw.
		/// </summary>
		[Translatable]
		private static string rsPermissionDateFormat = "dd. MM. yy";
		[Translatable]
		private static string rsPermissionWillNotBeValid = "The access rights will not be valid at the moment thanks to the time limitation of the user's access rights validity. Do you want to continue?";
		[Translatable]
		private static string rsDeleted = "deleted";
		[Translatable]
		private static string rsCannotAssignSpareCard = "Cannot assign spare access card (you don't have required permission).";
		[Translatable]
		private static string rsThereWasFoundPersonalDocument = "There was found personal document";
		[Translatable]
		private static string rsAssignedToResidentUser = "assigned to resident user";

		[Translatable]
		private static string rsCannotAssignVisitorsCard = "Cannot assign visitor card (you don't have required permission).";
		[Translatable]
		private static string rsAssignedToVisitor = "assigned to visitor";
		[Translatable]
		private static string rsPersonalDocumentRequired = "Reading of the personal document is required when assigning the spare card. Use personal document reader, please.";
		[Translatable]
		private static string rsDeletedPersonalCardFound = "There was found deleted personal card ({0}). Do you want to restore it into the visitors folder?";
		[Translatable]
		private static string rsDeletedPersonalCardFoundInsufficientAccessRightsToRestore = "There was found deleted personal card ({0}) which cannot be restored to the visitors folder (insufficient access rights).";

		[Translatable]
		private static string rsReleaseCard = "Release card...";
		[Translatable]
		private static string rsReleaseCards = "Release cards ({0})...";
		[Translatable]
		private static string rsReallyReleaseCard = "Do you really want to release access card \"{0}\"?";
		/// <summary>
		/// The embedded \r\n sequences split the message into separate lines when it is shown. The
		/// quoted {0} takes the card's identifier text.
		/// </summary>
		[Translatable]
		private static string rsReallyReleaseResidentCard = "The selected card \"{0}\" is standard resident card.\r\nDo you really want to release the access card?";
		/// <summary>
		/// The NoArchiveMark variants repeat the plain release questions and add a last line saying
		/// that the archive mark is not inserted.
		/// </summary>
		[Translatable]
		private static string rsReallyReleaseCardNoArchiveMark = "Do you really want to release access card \"{0}\"?\r\nThis action will not insert the defined archive mark in the events archive!";
		[Translatable]
		private static string rsReallyReleaseResidentCardNoArchiveMark = "The selected card \"{0}\" is standard resident card.\r\nDo you really want to release the access card?\r\nThis action will not insert the defined archive mark in the events archive!";
		[Translatable]
		private static string rsReallyReleaseCards = "Do you really want to release selected access cards ({0})?";
		[Translatable]
		private static string rsReallyReturnItems = "Do you really want to return selected items ({0})?";
		[Translatable]
		private static string rsAPSKeyCardUpdateRequired = "There are {0} cards of APS Key system requiring data update.";
		/// <summary>
		/// From here several fields use APS400nAdministrator.Utils.Translatable written out in
		/// full, which resolves through that namespace rather than through the alias at the top.
		/// </summary>
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyCardResidentIndexUpdateRequired = "There are {0} cards of APS Key system with 'resident cards' validity index, that need to be returned, or the 'resident cards' validity index needs to be increased.";
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyCardHotelIndexUpdateRequired = "There are {0} cards of APS Key system with 'hotel guest cards' validity index, that need to be returned, or the 'hotel guest cards' validity index needs to be increased.";
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyCardVisitorIndexUpdateRequired = "There are {0} cards of APS Key system with 'visitor cards' validity index, that need to be returned, or the 'visitor cards' validity index needs to be increased.";
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyCardSpecialIndexUpdateRequired = "There are {0} cards of APS Key system with 'special cards' validity index, that need to be returned, or the 'special cards' validity index needs to be increased.";
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyReaderUpdateRequired = "There are {0} readers of APS Key system requiring data update.";
		/// <summary>
		/// Takes two placeholders: {0} is the number of button settings in the clipboard and {1} is
		/// the number of selected users.
		/// </summary>
		[APS400nAdministrator.Utils.Translatable]
		private static string rsFunctionalButtonsInClipboardQuestion = "There are {0} functional button settings in the clipboard.\r\nDo you want to override current setting with data from clipboard for {1} selected users?";
		[APS400nAdministrator.Utils.Translatable]
		private static string rsAPSKeyActionRequired = "APS Key - action required";

		[Translatable]
		private static string rsCurrentPath = "Route";
		[Translatable]
		private static string rsCurrentPathAssigned = "Route assigned";
		[Translatable]
		private static string rsPermissionExpiration = "Valid to";

		/// <summary>
		/// This message and the next end with a colon and a trailing space, so a list of activity
		/// names can be appended directly.
		/// </summary>
		[Translatable]
		private static string rsMissingQualifications = "Missing qualification for activities: ";
		[Translatable]
		private static string rsUnableToDoActitities = "Unable to perform activities: ";
		/// <summary>
		/// Ends in \r\n, which leaves a line break before any text appended after it.
		/// </summary>
		[Translatable]
		private static string rsMissingQualificationIssue = "Sorry, it is not possible to issue a card to the user.\r\nSelected user is missing qualification for one or more activities assigned to the contract.\r\n";
		[Translatable]
		private static string rsLateIssue = "Sorry, it is not possible to issue a card to the user.\r\nThe authorization of the user has already expired.";
		[Translatable]
		private static string rsPresentIssue = "Warning - the user is already present and has a card assigned.";
		[Translatable]
		private static string rsPresentLateIssue = "Sorry, it is not possible to issue a card to the user.\r\nThe user is already present, furthermore his authorization has already expired.";
		[Translatable]
		private static string rsAvailableOnWorkplaces = "Available on workplaces: ";
		[Translatable]
		private static string rsPresentEHSContractMembers = "Present contract members";
		[Translatable]
		private static string rsReallyFinishContract = "Do you really want to finish selected contract ({0})?";
		/// <summary>
		/// Another DateTime format pattern: four-digit year, month and day joined by hyphens. Texts
		/// in this form sort in date order when compared as plain strings.
		/// </summary>
		[Translatable]
		private static string rsContractDateTimeFormatter = "yyyy-MM-dd";

		[Translatable]
		private static string rsDBVersion64Required = "Pro modul registrace návštěv je nutná databáze verze 64 a vyšší.";

		/// <summary>
		/// The stated range 0000-9999 corresponds to exactly four decimal digits.
		/// </summary>
		[Translatable]
		private static string rsPINFormatInvalid = "Entered PIN code is not valid.\r\nPlease use a PIN code in range 0000-9999.";

		[Translatable]
		private static string rsNoCardTemplateForResidents = "Could not print the card label. The card template for resident cards is not defined or corrupt.";
		[Translatable]
		private static string rsNoCardTemplateForVisitors = "Could not print the card label. The card template for visitor cards is not defined or corrupt.";
		[Translatable]
		private static string rsNoCardTemplateForContractMembers = "Could not print the card label. The card template for contract member cards is not defined or corrupt.";
		[Translatable]
		private static string rsSaveAndPrint = "Do you really want to save current action and print the card label?";
		[Translatable]
		private static string rsPrintCardLabel = "Do you really want to print the card label?";

		[Translatable]
		private static string rsCardNotVisitorsAndAssigned = "Načtená karta není návštěvnická a je přiřazena jinému uživateli.";
		[Translatable]
		private static string rsCardNotVisitors_Reassign = "Načtená karta není návštěvnická. Chcete z ní udělat kartu návštěvnickou a použít ji?";

		[Translatable]
		private static string rsValidOnlyUntil = "(platné pouze do {0})";

		[Translatable]
		private static string rsInvalidTaConfiguration_MissingStatus254 = "Invalid APS T&A configuration: Missing status code = 254.";

		// - Obecne:
		private static string _localConfigurationDirectory = string.Empty;
		private static string _localConfigurationFileName = string.Empty;
		#endregion

		#region Enums


		#endregion // Enums

		#region Public Properties

		#endregion // Public Properties
	}

	/// <summary>
	/// Records one person's presence in an area, together with a dirty flag that callers can read
	/// and clear.
	/// </summary>
	public class PresenceStatus
	{
		private int _idFolder;
		private int _idArea;
		private int _idPerson;
		private DateTime _dateTime = DateTime.MinValue;
		private int _cardsCount;
		/// <summary>
		/// Starts true, and the constructors assign the fields directly without touching it, so
		/// every new instance reports Changed until a caller sets it to false.
		/// </summary>
		private bool _changed = true;
		private Nullable<int> _idPath;

		public int IdFolder
		{
			get { return _idFolder; }
			set
			{
				// Guarding on inequality means that assigning the current value again leaves
				// Changed as it was. Setting IdFolder from 3 to 3 does nothing, while setting it
				// from 3 to 4 raises the flag.
				if (_idFolder != value)
				{
					_idFolder = value;
					_changed = true;
				}
			}
		}

		public int IdArea
		{
			get { return _idArea; }
			set
			{
				if (_idArea != value)
				{
					_idArea = value;
					_changed = true;
				}
			}
		}

		public int IdPerson
		{
			get { return _idPerson; }
			set
			{
				if (_idPerson != value)
				{
					_idPerson = value;
					_changed = true;
				}
			}
		}
		
		public DateTime DateTime
		{
			get { return _dateTime; }
			set
			{
				if (_dateTime != value)
				{
					_dateTime = value;
					_changed = true;
				}
			}
		}

		public int CardsCount
		{
			get { return _cardsCount; }
			set
			{
				if(_cardsCount!=value)
				{
					_cardsCount=value;
					_changed=true;
				}
			}
		}


		/// <summary>
		/// This is the only setter that can clear the flag; every other setter only ever sets it to
		/// true.
		/// </summary>
		public bool Changed
		{
			get { return _changed; }
			set { _changed = value; }
		}

		public Nullable<int> IdPath
		{
			get { return _idPath; }
			set
			{
				// Nullable<int> uses a lifted comparison here. Null versus null counts as equal
				// and null versus a value counts as different, so changing IdPath from null to 5,
				// or from 5 to null, raises Changed.
				if (_idPath != value)
				{
					_idPath = value;
					// Sets the flag through the Changed property rather than the field, with the
					// same effect as the other setters.
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Chains to the five-argument constructor first and then sets the folder. The
		/// five-argument form leaves IdFolder at its default of 0.
		/// </summary>
		public PresenceStatus(int idArea, int idPerson, DateTime dateTime, int cardsCount, Nullable<int> idPath, int idFolder)
			: this(idArea, idPerson, dateTime, cardsCount, idPath)
		{
			_idFolder = idFolder;
		}

		/// <summary>
		/// Assigns every field except the folder straight from the arguments, bypassing the
		/// property setters, so no inequality checks run here.
		/// </summary>
		public PresenceStatus(int idArea, int idPerson, DateTime dateTime, int cardsCount, Nullable<int> idPath)
		{
			_idArea = idArea;
			_idPerson = idPerson;
			_dateTime = dateTime;
			_cardsCount = cardsCount;
			_idPath = idPath;
		}

		/// <summary>
		/// Equality covers area, person, time, card count and path, but not IdFolder or Changed.
		/// Two records that differ only in folder therefore compare equal. DateTime equality
		/// compares ticks only, ignoring Kind.
		/// </summary>
		public override bool Equals(object obj)
		{
			PresenceStatus ps = obj as PresenceStatus;
			// A null argument, or an object that is not a PresenceStatus, yields false rather than
			// an exception.
			if (ps == null)
				return false;
			return _idArea == ps.IdArea &&
				 _idPerson == ps.IdPerson &&
				 _dateTime == ps._dateTime &&
				 _cardsCount == ps._cardsCount &&
				 _idPath == ps.IdPath;
		}
	}
}
