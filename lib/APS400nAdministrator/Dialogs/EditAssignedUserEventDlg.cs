/*
 * Edits one operator's functional button in a BaseDlg: the chosen controller fills the list of its
 * user events, then a name and description are entered. New and Edit both build the dialog and
 * show it modally, and Apply copies the choices into an AssignedUserEvent only on OK.
 * ValidateInput refuses a missing controller, event or name, and any other entry in the caller's
 * list with the same controller address and event code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// Edits a functional button of an operator: the controller, its user event the button runs,
	/// the button's name and its description (the hint). An operator cannot have the same event
	/// twice.
	/// </summary>
	public class EditAssignedUserEventDlg : BaseDlg
	{
		private static string rsCaption = "Funkční tlačítko";
		private static string rsSystem = "Systém:";
		private static string rsEvent = "Událost:";
		private static string rsName = "Název:";
		private static string rsDescription = "Popis:";
		private static string rsNoSystem = "Vyberte systém.";
		private static string rsNoEvent = "Vyberte událost.";
		private static string rsEmptyName = "Zadejte název tlačítka.";
		private static string rsDuplicate = "Tato událost je operátorovi již přiřazena.";

		private ComboBox comboBoxSystem;
		private ComboBox comboBoxEvent;
		private TextBox textBoxName;
		private TextBox textBoxDescription;
		/// <summary>
		/// Null for a new button; otherwise it is the entry that the duplicate check skips,
		/// compared by reference.
		/// </summary>
		private AssignedUserEvent _edited;
		private List<AssignedUserEvent> _assigned;

		private EditAssignedUserEventDlg(IDDatabase database, AssignedUserEvent edited, List<AssignedUserEvent> assigned) : base(rsCaption, 400, 190)
		{
			_edited = edited;
			_assigned = assigned;
			comboBoxSystem = AddRow(rsSystem, new ComboBox { Name = "comboBoxSystem", DropDownStyle = ComboBoxStyle.DropDownList });
			comboBoxEvent = AddRow(rsEvent, new ComboBox { Name = "comboBoxEvent", DropDownStyle = ComboBoxStyle.DropDownList });
			textBoxName = AddRow(rsName, new TextBox { Name = "textBoxName" });
			textBoxDescription = AddRow(rsDescription, new TextBox { Name = "textBoxDescription" });
			// The handlers are attached before the controllers are loaded, so selecting the edited
			// controller below already fills the event list that the next loop searches.
			comboBoxSystem.SelectedIndexChanged += comboBoxSystem_SelectedIndexChanged;
			// Fills an empty name from the chosen event's name; a name already typed is kept.
			comboBoxEvent.SelectedIndexChanged += (s, e) =>
			{
				if (textBoxName.Text.Length == 0 && comboBoxEvent.SelectedItem is IDUserEvent)
					textBoxName.Text = ((IDUserEvent)comboBoxEvent.SelectedItem).Name;
			};
			// Selects the controller whose HWAddress equals the edited SystemId; if several match,
			// the last one wins.
			foreach (IDController c in database.LoadIDControllerCollection(false))
			{
				comboBoxSystem.Items.Add(c);
				if (edited != null && c.HWAddress == edited.SystemId)
					comboBoxSystem.SelectedItem = c;
			}
			if (edited != null)
			{
				// Searches only the events that selecting the controller put into the list; if no
				// controller matched, the list is empty and no event is selected.
				foreach (IDUserEvent ue in comboBoxEvent.Items)
					if (ue.Code == edited.EventCode)
						comboBoxEvent.SelectedItem = ue;
				// Selecting the event above may have filled the name from the event, so the stored
				// name is set after it and overwrites it.
				textBoxName.Text = edited.Name;
				textBoxDescription.Text = edited.Description;
			}
		}

		private void comboBoxSystem_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing drops the chosen event whenever the controller changes, so the event must
			// be picked again.
			comboBoxEvent.Items.Clear();
			IDController c = comboBoxSystem.SelectedItem as IDController;
			if (c != null)
				foreach (IDUserEvent ue in c.UserEvents)
					comboBoxEvent.Items.Add(ue);
		}

		protected override bool ValidateInput()
		{
			IDController c = comboBoxSystem.SelectedItem as IDController;
			IDUserEvent ue = comboBoxEvent.SelectedItem as IDUserEvent;
			if (c == null)
				return Refuse(rsNoSystem, comboBoxSystem);
			if (ue == null)
				return Refuse(rsNoEvent, comboBoxEvent);
			if (textBoxName.Text.Trim().Length == 0)
				return Refuse(rsEmptyName, textBoxName);
			// Any other entry with the same HWAddress and event code is a duplicate; the edited
			// entry itself is skipped by reference, so saving it unchanged passes.
			foreach (AssignedUserEvent a in _assigned)
				if (a != _edited && a.SystemId == c.HWAddress && a.EventCode == ue.Code)
					return Refuse(rsDuplicate, comboBoxEvent);
			return true;
		}

		private void Apply(AssignedUserEvent e)
		{
			// The casts rely on both selections being set, which ValidateInput checks.
			e.SystemId = ((IDController)comboBoxSystem.SelectedItem).HWAddress;
			e.EventCode = ((IDUserEvent)comboBoxEvent.SelectedItem).Code;
			// The name and description are stored trimmed.
			e.Name = textBoxName.Text.Trim();
			e.Description = textBoxDescription.Text.Trim();
		}

		/// <summary>A new functional button, or null when the dialog is cancelled.</summary>
		public static AssignedUserEvent New(IDDatabase database, List<AssignedUserEvent> aue)
		{
			// The new entry is not added to aue; the caller must add it.
			using (EditAssignedUserEventDlg dlg = new EditAssignedUserEventDlg(database, null, aue))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return null;
				AssignedUserEvent e = new AssignedUserEvent();
				dlg.Apply(e);
				return e;
			}
		}

		/// <summary>Edits the button in place; false when the dialog is cancelled.</summary>
		public static bool Edit(IDDatabase database, AssignedUserEvent aueEdit, List<AssignedUserEvent> aue)
		{
			using (EditAssignedUserEventDlg dlg = new EditAssignedUserEventDlg(database, aueEdit, aue))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				// Changes the caller's object directly, so the entry in the list is updated
				// without a copy.
				dlg.Apply(aueEdit);
				return true;
			}
		}
	}
}
