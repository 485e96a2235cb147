/*
 * Searches the database for persons by the last-name text typed and lets the user pick one or more
 * of them from a multi-select list. The constructor wires both the Find button and the Enter key
 * in the text box to Find, and runs a first search at once. Find rebuilds the whole list from the
 * ids the database returns, loading each person and keeping it in the row's Tag. After OK, Select
 * reads those Tags back, and ValidateInput refuses OK while no row is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Finds persons (not visitors) by the start of their last name and picks one or several of
	/// them, e.g. to make them operators of the visitor system.
	/// </summary>
	public class SelectPersonDlg : BaseDlg
	{
		private static string rsCaption = "Výběr osob";
		private static string rsLastName = "Příjmení:";
		private static string rsFind = "Hledat";
		private static string rsFamily = "Příjmení";
		private static string rsName = "Jméno";
		private static string rsWorkplace = "Pracoviště";
		private static string rsPersonalNumber = "Osobní číslo";
		private static string rsNoPerson = "Vyberte alespoň jednu osobu.";

		private IDDatabase _database;
		private TextBox textBoxLastName;
		private ListView listView;

		private SelectPersonDlg(IDDatabase database) : base(rsCaption, 560, 420)
		{
			_database = database;
			textBoxLastName = AddRow(rsLastName, new TextBox { Name = "textBoxLastName" });
			Button buttonFind = AddRow("", new Button { Name = "buttonFind", Text = rsFind, AutoSize = true, Dock = DockStyle.None });
			buttonFind.Dock = DockStyle.None;
			buttonFind.Click += (s, e) => Find();
			listView = AddList(true, rsFamily, rsName, rsWorkplace, rsPersonalNumber);
			textBoxLastName.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Return)
				{
					// SuppressKeyPress drops the key's KeyPress, so Enter in the box only starts a
					// search.
					e.SuppressKeyPress = true;
					Find();
				}
			};
			// The first search runs with an empty box, so the dialog opens with whatever the
			// database returns for no name.
			Find();
		}

		private void Find()
		{
			try
			{
				listView.Items.Clear();
				// Only the trimmed last name varies; every other filter argument is passed empty
				// or fixed. The list is cleared first, so a failed search leaves no old rows
				// behind.
				foreach (int id in _database.FindIdPersonList(textBoxLastName.Text.Trim(), "", "", "", "", "", "", "", "", "", "", ' ', false))
				{
					IDPerson p = _database.GetIDPerson(id, false);
					// An id whose person cannot be loaded is skipped instead of adding an empty
					// row.
					if (p == null)
						continue;
					ListViewItem item = listView.Items.Add(p.Family);
					item.SubItems.Add(p.Name);
					item.SubItems.Add(p.Workplace);
					item.SubItems.Add(p.PersonalNumber);
					item.Tag = p;
				}
			}
			catch (Exception ex)
			{
				// A database error is shown to the user, and the dialog stays open with the rows
				// added before the failure.
				ExtendedMessageBox.Exception(ex, this);
			}
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoPerson, listView);
			return true;
		}

		/// <summary>The persons chosen; an empty list when the dialog is cancelled.</summary>
		public static List<IDPerson> Select(Form sender, IDDatabase database)
		{
			List<IDPerson> result = new List<IDPerson>();
			using (SelectPersonDlg dlg = new SelectPersonDlg(database))
			{
				if (dlg.ShowDialog(sender) == DialogResult.OK)
					foreach (ListViewItem item in dlg.listView.SelectedItems)
						result.Add((IDPerson)item.Tag);
			}
			return result;
		}
	}
}
