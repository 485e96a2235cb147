/*
 * Shows the cards assigned to a person, one row per card with its text, code and kind, and returns
 * the card the user picks. ReleaseCard loads the cards first and reports a load error or an empty
 * list with a message box, without opening the list. The chosen row's Tag is the returned IDCard;
 * releasing it is left to the caller.
 */
using System;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Picks which of a resident's assigned cards is to be released.
	/// </summary>
	public class ReleaseCardsDlg : BaseDlg
	{
		private static string rsCaption = "Uvolnit kartu - {0}";
		private static string rsCard = "Karta";
		private static string rsCode = "Kód";
		private static string rsKind = "Druh";
		private static string rsVisitorCard = "náhradní/návštěvnická";
		private static string rsResidentCard = "osobní";
		private static string rsNoCards = "Osoba nemá přiřazenu žádnou kartu.";
		private static string rsNoCard = "Vyberte kartu.";

		private ListView listView;

		private ReleaseCardsDlg(IDPerson person, IDCardCollection cards) : base(string.Format(rsCaption, person), 460, 300)
		{
			listView = AddList(false, rsCard, rsCode, rsKind);
			foreach (IDCard c in cards)
			{
				ListViewItem item = listView.Items.Add(c.Text);
				item.SubItems.Add(c.Code == null ? "" : c.Code.ToString());
				item.SubItems.Add(c.Visitors ? rsVisitorCard : rsResidentCard);
				// The card is kept in Tag so the selected row can be turned back into the IDCard
				// on return.
				item.Tag = c;
			}
			// A single card is preselected, so OK can be pressed straight away.
			if (listView.Items.Count == 1)
				listView.Items[0].Selected = true;
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoCard, listView);
			return true;
		}

		/// <summary>The card to release, or null when the dialog is cancelled or the person has no card.</summary>
		public static IDCard ReleaseCard(IDDatabase database, IDPerson person, Form sender)
		{
			if (person == null)
				return null;
			IDCardCollection cards;
			try
			{
				cards = database.LoadAssignedIDCardCollection(person);
			}
			catch (Exception ex)
			{
				ExtendedMessageBox.Exception(ex, sender);
				return null;
			}
			if (cards.Count == 0)
			{
				ExtendedMessageBox.Information(rsNoCards, sender);
				return null;
			}
			using (ReleaseCardsDlg dlg = new ReleaseCardsDlg(person, cards))
				return dlg.ShowDialog(sender) == DialogResult.OK ? (IDCard)dlg.listView.SelectedItems[0].Tag : null;
		}
	}
}
