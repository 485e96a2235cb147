/*
 * Listens to a MicroreaderClient while the dialog is open. For each card presented it looks the
 * card up, works out the APS Key data planned for the card's holder, and shows how the card stands
 * against that data. OK, labelled Write, saves the planned data to the card. Reader events arrive
 * through reader_OnCard and are passed to ShowCard on the UI thread. ShowCard sets _card and
 * _planned only when every check passes, and ValidateInput treats a non-null _card as the sign
 * that a card is ready to write.
 */
using System;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Issues or updates an APS Key card: the card presented on the reader is looked up, its key
	/// data compared with the data planned for its holder (a free card gets empty key data), and
	/// "Write" stores the planned data as the card's key data.
	/// </summary>
	public class IssueAPSKeyCardDlg : BaseDlg
	{
		private static string rsCaption = "APS Key karta";
		private static string rsPresentCard = "Přiložte APS Key kartu ke čtečce.";
		private static string rsCard = "Karta:";
		private static string rsPerson = "Držitel:";
		private static string rsStatus = "Stav:";
		private static string rsWrite = "Zapsat";
		private static string rsUnknownCard = "Karta {0} není v databázi.";
		private static string rsNotAPSKeyCard = "Karta {0} není APS Key karta.";

		private MicroreaderClient _reader;
		private IDDatabase _database;
		private Label labelCard;
		private Label labelPerson;
		private Label labelStatus;
		private IDCard _card;
		private byte[] _planned;

		private IssueAPSKeyCardDlg(MicroreaderClient reader, IDDatabase database) : base(rsCaption, 420, 170)
		{
			_reader = reader;
			_database = database;
			AddWide(new Label { Text = rsPresentCard, AutoSize = true }, false);
			labelCard = AddRow(rsCard, new Label { Name = "labelCard", AutoSize = true });
			labelPerson = AddRow(rsPerson, new Label { Name = "labelPerson", AutoSize = true });
			labelStatus = AddRow(rsStatus, new Label { Name = "labelStatus", AutoSize = true, MaximumSize = new System.Drawing.Size(300, 0) });
			buttonOK.Text = rsWrite;
			// The dialog subscribes on Shown and unsubscribes on FormClosed, so reader events
			// reach only an open dialog.
			Shown += (s, e) => _reader.OnCard += reader_OnCard;
			FormClosed += (s, e) => _reader.OnCard -= reader_OnCard;
		}

		private void reader_OnCard(object sender, IDCardCode data)
		{
			// BeginInvoke requires a live window handle, hence the checks. It queues ShowCard on
			// the UI thread without blocking the reader.
			if (!IsDisposed && IsHandleCreated)
				BeginInvoke(new Action<IDCardCode>(ShowCard), data);
		}

		private void ShowCard(IDCardCode code)
		{
			// Both fields are cleared first, so an unknown or wrong card leaves Write refused
			// instead of writing data for the previous card.
			_card = null;
			_planned = null;
			labelCard.Text = code.ToString();
			labelPerson.Text = "";
			try
			{
				IDCard card = _database.FindCardCode(code.ToString());
				if (card == null || card.Deleted)
				{
					labelStatus.Text = string.Format(rsUnknownCard, code);
					return;
				}
				labelCard.Text = card.Text + " (" + code + ")";
				if (!card.APSKey)
				{
					labelStatus.Text = string.Format(rsNotAPSKeyCard, card.Text);
					return;
				}
				IDPerson person = card.IDPerson > 0 ? _database.GetIDPerson(card.IDPerson, false) : null;
				IDFolder folder = person != null ? _database.LoadIDStromItem(person.IdFolder) : null;
				IDSystemProperties properties = _database.LoadSystemProperties();
				// Index 0 is used when there is no holder or folder, or when the folder's group is
				// not 0 to 3.
				int cardIndex = 0;
				if (folder != null)
				{
					switch (folder.APSKeyCardGroup)
					{
						case 0: cardIndex = properties.APSKeyIndexResident; break;
						case 1: cardIndex = properties.APSKeyIndexHotel; break;
						case 2: cardIndex = properties.APSKeyIndexVisitor; break;
						case 3: cardIndex = properties.APSKeyIndexSpecial; break;
					}
				}
				_planned = card.GetAPSKeyCardData(properties.UseCardExpiration, person, folder, _database.LoadIDControllerCollection(false), cardIndex).PlainData;
				IDCard.APSKeyCardActualStatus status = card.GetAPSKeyCardActualStatus(properties.APSKeyIndexResident, properties.APSKeyIndexHotel,
					properties.APSKeyIndexVisitor, properties.APSKeyIndexSpecial, _planned, person);
				labelPerson.Text = person == null ? "" : person.ToString();
				labelStatus.Text = IDCard.GetDefaultAPSKeyCardStatusText(status) + " - " + IDCard.GetDefaultAPSKeyCardStatusDescription(status);
				// _card is assigned last, so an exception in any earlier step leaves it null and
				// nothing can be written.
				_card = card;
			}
			catch (Exception ex)
			{
				ExtendedMessageBox.Exception(ex, this);
			}
		}

		protected override bool ValidateInput()
		{
			// With no valid card, Write repeats the prompt to present one. A null control is
			// passed since there is no field to focus.
			if (_card == null)
				return Refuse(rsPresentCard, null);
			try
			{
				_card.APSKeyData = _planned;
				_database.SaveIDCard(_card);
			}
			catch (Exception ex)
			{
				ExtendedMessageBox.Exception(ex, this);
				// When the save fails the dialog stays open. _card.APSKeyData already holds the
				// planned data in memory.
				return false;
			}
			return true;
		}

		public static void Edit(MicroreaderClient microReader, IDDatabase database)
		{
			using (IssueAPSKeyCardDlg dlg = new IssueAPSKeyCardDlg(microReader, database))
				dlg.ShowDialog();
		}
	}
}
