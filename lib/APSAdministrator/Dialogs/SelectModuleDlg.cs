/*
 * Lists the modules of every controller whose SystemType is in the given list, or of all
 * controllers when the list is null. Each module gets its own row with the controller beside it.
 * The row matching selected is preselected, and Select returns the chosen row's Tag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Picks a reader module of a controller whose system type is one of those given.
	/// </summary>
	public class SelectModuleDlg : BaseDlg
	{
		private static string rsCaption = "Výběr modulu";
		private static string rsSystem = "Systém";
		private static string rsModule = "Modul";
		private static string rsNoModule = "Vyberte modul.";

		private ListView listView;

		private SelectModuleDlg(IDDatabase database, IDModuleDefinition selected, List<SystemTypes> systemTypes) : base(rsCaption, 420, 360)
		{
			listView = AddList(false, rsSystem, rsModule);
			foreach (IDController c in database.LoadIDControllerCollection(false))
			{
				// A null list shows every controller, while an empty list shows none.
				if (systemTypes != null && !systemTypes.Contains(c.SystemType))
					continue;
				foreach (IDModuleDefinition m in c.Modules)
				{
					ListViewItem item = listView.Items.Add(c.ComboBoxString);
					item.SubItems.Add(m.ComboBoxString);
					item.Tag = m;
					// Modules are matched by controller and address rather than by reference, so a
					// module object taken from another load still gets preselected.
					item.Selected = selected != null && m.HWController == selected.HWController && m.HWAddress == selected.HWAddress;
				}
			}
		}

		protected override bool ValidateInput()
		{
			if (listView.SelectedItems.Count == 0)
				return Refuse(rsNoModule, listView);
			return true;
		}

		/// <summary>The chosen module, or null when the dialog is cancelled.</summary>
		public static IDModuleDefinition Select(Form sender, IDDatabase database, IDModuleDefinition selected, List<SystemTypes> systemTypes)
		{
			using (SelectModuleDlg dlg = new SelectModuleDlg(database, selected, systemTypes))
				return dlg.ShowDialog(sender) == DialogResult.OK ? (IDModuleDefinition)dlg.listView.SelectedItems[0].Tag : null;
		}
	}
}
