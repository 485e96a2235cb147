/*
 * Offers a single-choice list of the rentable items the caller passes, showing each item's Nazev,
 * Popis and TypeText, and returns the chosen item, or null on cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Picks a rentable item (name, description, type) from the free ones.
	/// </summary>
	public class SelectRentableItemDlg : BaseDlg
	{
		private static string rsCaption = "Zapůjčit věc";
		private static string rsName = "Název";
		private static string rsDescription = "Popis";
		private static string rsType = "Typ";
		private static string rsNoItem = "Vyberte věc k zapůjčení.";

		private ListView listView;

		private SelectRentableItemDlg(List<IDProstredek> items) : base(rsCaption, 480, 340)
		{
			// Passing false allows only one selected row, which Select relies on when it reads
			// index 0.
			listView = AddList(false, rsName, rsDescription, rsType);
			foreach (IDProstredek p in items)
			{
				ListViewItem item = listView.Items.Add(p.Nazev);
				item.SubItems.Add(p.Popis);
				item.SubItems.Add(p.TypeText);
				item.Tag = p;
			}
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoItem, listView);
			return true;
		}

		/// <summary>The item chosen, or null when the dialog is cancelled.</summary>
		public static IDProstredek Select(List<IDProstredek> items)
		{
			using (SelectRentableItemDlg dlg = new SelectRentableItemDlg(items))
				return dlg.ShowDialog() == DialogResult.OK ? (IDProstredek)dlg.listView.SelectedItems[0].Tag : null;
		}
	}
}
