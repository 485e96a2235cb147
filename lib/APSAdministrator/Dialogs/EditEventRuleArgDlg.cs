/*
 * Shows a modal dialog for choosing a controller, one of its modules and a key code, and turns the
 * choice into an EventRuleArg that either becomes a new rule or is copied into an existing one.
 * The constructor fills the system list from the database. Selecting a controller fires
 * comboBoxSystem_SelectedIndexChanged, which refills the module list, so the edited rule's module
 * can be found only after its controller is selected. ValidateInput requires both selections and
 * refuses a rule equal to another in the list. Only after those checks does Rule read the three
 * combos into a new object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Edits an exit rule of the visitor system: the controller, its reader module and the key code
	/// ("*" for any key). The same rule cannot be listed twice.
	/// </summary>
	public class EditEventRuleArgDlg : BaseDlg
	{
		private static string rsCaption = "Odchozí modul";
		private static string rsSystem = "Systém:";
		private static string rsModule = "Modul:";
		private static string rsKeyCode = "Kód klávesy:";
		private static string rsNoSystem = "Vyberte systém.";
		private static string rsNoModule = "Vyberte modul.";
		private static string rsDuplicate = "Toto pravidlo již v seznamu je.";

		private ComboBox comboBoxSystem;
		private ComboBox comboBoxModule;
		private ComboBox comboBoxKeyCode;
		private EventRuleArg _edited;
		private List<EventRuleArg> _rules;

		private EditEventRuleArgDlg(IDDatabase database, EventRuleArg edited, List<EventRuleArg> rules) : base(rsCaption, 380, 150)
		{
			_edited = edited;
			_rules = rules;
			comboBoxSystem = AddRow(rsSystem, new ComboBox { Name = "comboBoxSystem", DropDownStyle = ComboBoxStyle.DropDownList });
			comboBoxModule = AddRow(rsModule, new ComboBox { Name = "comboBoxModule", DropDownStyle = ComboBoxStyle.DropDownList });
			comboBoxKeyCode = AddRow(rsKeyCode, new ComboBox { Name = "comboBoxKeyCode", DropDownStyle = ComboBoxStyle.DropDownList });
			comboBoxKeyCode.Items.Add("*");
			for (int i = 0; i < 256; i++)
				comboBoxKeyCode.Items.Add(i);
			// The "*" entry sits at index 0 and key code k at index k + 1. A null rule or a
			// negative code selects "*", and codes above 255 are clamped to 255. For example,
			// KeyCode 12 selects index 13 and KeyCode 300 selects index 256.
			comboBoxKeyCode.SelectedIndex = edited == null || edited.KeyCode < 0 ? 0 : Math.Min(edited.KeyCode, 255) + 1;
			// The handler is attached before the controllers are added, so selecting the edited
			// controller below already fills comboBoxModule for the module search that follows.
			comboBoxSystem.SelectedIndexChanged += comboBoxSystem_SelectedIndexChanged;
			foreach (IDController c in database.LoadIDControllerCollection(false))
			{
				comboBoxSystem.Items.Add(c);
				if (edited != null && c.HWAddress == edited.IdSystem)
					comboBoxSystem.SelectedItem = c;
			}
			// The search runs only over the selected controller's modules and matches on
			// HWAddress. If no controller matched the rule's IdSystem, the list is empty and no
			// module is selected.
			if (edited != null)
				foreach (IDModuleDefinition m in comboBoxModule.Items)
					if (m.HWAddress == edited.IdModule)
						comboBoxModule.SelectedItem = m;
		}

		private void comboBoxSystem_SelectedIndexChanged(object sender, EventArgs e)
		{
			comboBoxModule.Items.Clear();
			IDController c = comboBoxSystem.SelectedItem as IDController;
			if (c != null)
				foreach (IDModuleDefinition m in c.Modules)
					comboBoxModule.Items.Add(m);
		}

		private EventRuleArg Rule
		{
			get
			{
				// This reverses the key-code mapping: index 0 gives -1 and index 13 gives 12. The
				// casts rely on ValidateInput having checked both selections.
				return new EventRuleArg(((IDController)comboBoxSystem.SelectedItem).HWAddress, ((IDModuleDefinition)comboBoxModule.SelectedItem).HWAddress,
					comboBoxKeyCode.SelectedIndex <= 0 ? -1 : comboBoxKeyCode.SelectedIndex - 1);
			}
		}

		protected override bool ValidateInput()
		{
			if (!(comboBoxSystem.SelectedItem is IDController))
				return Refuse(rsNoSystem, comboBoxSystem);
			if (!(comboBoxModule.SelectedItem is IDModuleDefinition))
				return Refuse(rsNoModule, comboBoxModule);
			EventRuleArg rule = Rule;
			// The edited rule is skipped by reference so that saving it unchanged is not a
			// duplicate. Sameness is whatever CompareTo reports as 0.
			foreach (EventRuleArg r in _rules)
				if (r != _edited && r.CompareTo(rule) == 0)
					return Refuse(rsDuplicate, comboBoxModule);
			return true;
		}

		/// <summary>A new rule, or null when the dialog is cancelled.</summary>
		public static EventRuleArg New(IDDatabase database, List<EventRuleArg> exitEvents)
		{
			using (EditEventRuleArgDlg dlg = new EditEventRuleArgDlg(database, null, exitEvents))
				return dlg.ShowDialog() == DialogResult.OK ? dlg.Rule : null;
		}

		/// <summary>Edits the rule in place; false when the dialog is cancelled.</summary>
		public static bool Edit(EventRuleArg era, IDDatabase database, List<EventRuleArg> exitEvents)
		{
			using (EditEventRuleArgDlg dlg = new EditEventRuleArgDlg(database, era, exitEvents))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				// The values are copied into the existing object rather than replacing it, so
				// references already held in the list stay valid.
				EventRuleArg rule = dlg.Rule;
				era.IdSystem = rule.IdSystem;
				era.IdModule = rule.IdModule;
				era.KeyCode = rule.KeyCode;
				return true;
			}
		}
	}
}
