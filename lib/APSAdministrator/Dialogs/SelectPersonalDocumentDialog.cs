/*
 * Shows a list of personal documents either just for viewing or for choosing some of them, and
 * writes the choice back into the caller's list. With select false only the OK button is visible,
 * Escape closes through it, and no selection is required. With select true, OK needs at least one
 * selected row, and the caller's list is then replaced by the selected documents.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Shows a person's personal documents (number, type, issuing state); with selection allowed
	/// the documents chosen are the ones left in the list given.
	/// </summary>
	public class SelectPersonalDocumentDialog : BaseDlg
	{
		private static string rsCaption = "Osobní doklady";
		private static string rsNumber = "Číslo";
		private static string rsType = "Typ";
		private static string rsIssuingState = "Stát vydání";
		private static string rsNoDocument = "Vyberte doklad.";

		private ListView listView;
		private bool _select;

		private SelectPersonalDocumentDialog(List<PersonalDocument> documents, string text, bool select) : base(rsCaption, 460, 320)
		{
			_select = select;
			AddWide(new Label { Name = "labelText", Text = text, AutoSize = true }, false);
			listView = AddList(select, rsNumber, rsType, rsIssuingState);
			foreach (PersonalDocument d in documents)
			{
				ListViewItem item = listView.Items.Add(d.Number);
				item.SubItems.Add(d.MRZPersonalDocumentType.ToString());
				item.SubItems.Add(d.MRZPersonalDocumentIssuingState);
				item.Tag = d;
			}
			// Without selection only OK is left to press, so Escape is mapped to it as well.
			buttonCancel.Visible = select;
			if (!select)
				CancelButton = buttonOK;
		}

		protected override bool ValidateInput()
		{
			if (_select && listView.SelectedItems.Count == 0)
				return Refuse(rsNoDocument, listView);
			return true;
		}

		public static void SelectDocuments(List<PersonalDocument> documents, string text, bool select, Form sender)
		{
			// A null list is shown as an empty one.
			using (SelectPersonalDocumentDialog dlg = new SelectPersonalDocumentDialog(documents ?? new List<PersonalDocument>(), text, select))
			{
				if (dlg.ShowDialog(sender) == DialogResult.OK && select)
				{
					// The caller's list is cleared and refilled in place, so the caller sees the
					// choice through the same object; nothing is returned.
					documents.Clear();
					foreach (ListViewItem item in dlg.listView.SelectedItems)
						documents.Add((PersonalDocument)item.Tag);
				}
			}
		}
	}
}
