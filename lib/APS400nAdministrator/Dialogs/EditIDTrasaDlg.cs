using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// Edits a visitor route: its name, whether it is disabled and the access groups a visitor on
	/// it gets.
	/// </summary>
	public class EditIDTrasaDlg : BaseDlg
	{
		private static string rsCaption = "Trasa";
		private static string rsName = "Název:";
		private static string rsDisabled = "Zakázaná";
		private static string rsGroups = "Přístupové skupiny:";
		private static string rsEmptyName = "Zadejte název trasy.";

		private TextBox textBoxName;
		private CheckBox checkBoxDisabled;
		private CheckedListBox checkedListBoxGroups;

		private EditIDTrasaDlg(IDDatabase database, IDTrasa trasa) : base(rsCaption, 380, 360)
		{
			textBoxName = AddRow(rsName, new TextBox { Name = "textBoxName", Text = trasa.Name });
			checkBoxDisabled = AddRow("", new CheckBox { Name = "checkBoxDisabled", Text = rsDisabled, Checked = trasa.IsDisabled });
			checkedListBoxGroups = AddRow(rsGroups, new CheckedListBox { Name = "checkedListBoxGroups", CheckOnClick = true });
			foreach (IDAccessGroup g in database.LoadIDAccessGroupCollection())
				checkedListBoxGroups.Items.Add(g, trasa.Groups.Exists(x => x.IDSkupina == g.Id));
		}

		protected override bool ValidateInput()
		{
			if (textBoxName.Text.Trim().Length == 0)
				return Refuse(rsEmptyName, textBoxName);
			return true;
		}

		private void Apply(IDTrasa trasa)
		{
			trasa.Name = textBoxName.Text.Trim();
			trasa.IsDisabled = checkBoxDisabled.Checked;
			trasa.Groups.Clear();
			foreach (IDAccessGroup g in checkedListBoxGroups.CheckedItems)
				trasa.Groups.Add(new IDTrasaSkupina(g.Id));
		}

		/// <summary>Edits the route in place; false when the dialog is cancelled.</summary>
		public static bool Edit(IDDatabase database, IDTrasa trasa)
		{
			using (EditIDTrasaDlg dlg = new EditIDTrasaDlg(database, trasa))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				dlg.Apply(trasa);
				return true;
			}
		}

		/// <summary>A new route, or null when the dialog is cancelled.</summary>
		public static IDTrasa New(IDDatabase database)
		{
			IDTrasa trasa = new IDTrasa() { Name = "" };
			return Edit(database, trasa) ? trasa : null;
		}
	}
}
