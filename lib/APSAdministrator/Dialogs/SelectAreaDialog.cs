using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Picks an area a person is now present in; with an attendant workplace only the areas
	/// assigned to that workplace are offered.
	/// </summary>
	public class SelectAreaDialog : BaseDlg
	{
		private static string rsCaption = "Výběr oblasti";
		private static string rsName = "Oblast";
		private static string rsShortcut = "Zkratka";
		private static string rsNoArea = "Vyberte oblast.";

		private ListView listView;

		private SelectAreaDialog(IDDatabase database, IDAttendantWorkplace attendantWorkplace) : base(rsCaption, 360, 320)
		{
			listView = AddList(false, rsName, rsShortcut);
			List<int> assigned = attendantWorkplace != null && attendantWorkplace.Id != 0 ? database.GetAttendantWorkplaceAreaIds(attendantWorkplace.Id) : null;
			foreach (IDArea area in database.LoadIDAreaCollection())
			{
				if (assigned != null && !assigned.Contains(area.Id))
					continue;
				ListViewItem item = listView.Items.Add(area.Name);
				item.SubItems.Add(area.Abbreviation);
				item.Tag = area;
			}
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoArea, listView);
			return true;
		}

		/// <summary>The area chosen, or null when the dialog is cancelled.</summary>
		public static IDArea Select(IDDatabase database, IDAttendantWorkplace attendantWorkplace)
		{
			using (SelectAreaDialog dlg = new SelectAreaDialog(database, attendantWorkplace))
				return dlg.ShowDialog() == DialogResult.OK ? (IDArea)dlg.listView.SelectedItems[0].Tag : null;
		}
	}
}
