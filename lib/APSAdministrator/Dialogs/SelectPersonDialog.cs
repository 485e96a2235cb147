/*
 * Shows a caller-supplied list of persons and returns the ones the user picks. Select builds the
 * dialog. The constructor adds one row per person and keeps the person object in the row's Tag,
 * then preselects the first row. After OK, Select reads the selected rows' Tags back into a new
 * list. ValidateInput refuses OK while no row is selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Picks persons from a list (name, workplace, personal number and the text in Tag, e.g. the
	/// persons' documents), one or, when allowed, several.
	/// </summary>
	public class SelectPersonDialog : BaseDlg
	{
		private static string rsCaption = "Výběr osoby";
		private static string rsFamily = "Příjmení";
		private static string rsName = "Jméno";
		private static string rsTitle = "Titul";
		private static string rsWorkplace = "Pracoviště";
		private static string rsPersonalNumber = "Osobní číslo";
		private static string rsDocuments = "Doklady";
		private static string rsNoPerson = "Vyberte osobu.";

		private ListView listView;

		private SelectPersonDialog(List<IDPerson> persons, string text, bool multiSelect) : base(rsCaption, 640, 400)
		{
			AddWide(new Label { Name = "labelText", Text = text, AutoSize = true }, false);
			listView = AddList(multiSelect, rsFamily, rsName, rsTitle, rsWorkplace, rsPersonalNumber, rsDocuments);
			foreach (IDPerson p in persons)
			{
				ListViewItem item = listView.Items.Add(p.Family);
				item.SubItems.Add(p.Name);
				item.SubItems.Add(p.Title);
				item.SubItems.Add(p.Workplace);
				item.SubItems.Add(p.PersonalNumber);
				// A null Tag shows as an empty cell; any other object shows its ToString text.
				item.SubItems.Add(p.Tag == null ? "" : p.Tag.ToString());
				item.Tag = p;
			}
			// Preselecting the first row lets OK pass at once; with an empty list nothing can be
			// selected, so ValidateInput refuses OK.
			if (listView.Items.Count > 0)
				listView.Items[0].Selected = true;
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoPerson, listView);
			return true;
		}

		/// <summary>The persons chosen; an empty list when the dialog is cancelled.</summary>
		public static List<IDPerson> Select(List<IDPerson> persons, string text, bool multiSelect, Form sender)
		{
			List<IDPerson> result = new List<IDPerson>();
			using (SelectPersonDialog dlg = new SelectPersonDialog(persons, text, multiSelect))
			{
				// Only an OK result reads the selection; each Tag is cast back to the IDPerson the
				// constructor stored, in the order of SelectedItems.
				if (dlg.ShowDialog(sender) == DialogResult.OK)
					foreach (ListViewItem item in dlg.listView.SelectedItems)
						result.Add((IDPerson)item.Tag);
			}
			return result;
		}
	}
}
