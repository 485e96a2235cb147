/*
 * Shows a dialog for the code and description of a PersonalDocumentIssuingState. New returns a
 * fresh object and Edit writes into the given one, both only after OK. The text box limits the
 * code to three characters and upper-cases what is typed. ValidateInput then checks that the code
 * is present, uses only allowed characters and is unique, and Apply stores exactly the normalised
 * value that was checked.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Edits an issuing state of personal documents: its code (as the MRZ writes it, e.g. CZE) and
	/// its description. A code must be unique among the states given.
	/// </summary>
	public class EditPersonalDocumentIssuingState : BaseDlg
	{
		private static string rsCaption = "Stát vydání dokladu";
		private static string rsStateCode = "Kód státu:";
		private static string rsDescription = "Popis:";
		private static string rsEmptyStateCode = "Zadejte kód státu.";
		private static string rsInvalidStateCode = "Kód státu může obsahovat jen písmena A-Z a '<' (nejvýše 3 znaky).";
		private static string rsDuplicateStateCode = "Stát s tímto kódem již existuje.";

		private TextBox textBoxStateCode;
		private TextBox textBoxDescription;
		private PersonalDocumentIssuingState _edited;
		private List<PersonalDocumentIssuingState> _states;

		private EditPersonalDocumentIssuingState(PersonalDocumentIssuingState edited, List<PersonalDocumentIssuingState> states) : base(rsCaption, 360, 120)
		{
			_edited = edited;
			// A null list is treated as empty, so no duplicate can be found.
			_states = states ?? new List<PersonalDocumentIssuingState>();
			textBoxStateCode = AddRow(rsStateCode, new TextBox { Name = "textBoxStateCode", MaxLength = 3, CharacterCasing = CharacterCasing.Upper });
			textBoxDescription = AddRow(rsDescription, new TextBox { Name = "textBoxDescription" });
			if (edited != null)
			{
				textBoxStateCode.Text = edited.StateCode;
				textBoxDescription.Text = edited.Description;
			}
		}

		protected override bool ValidateInput()
		{
			// The trim removes surrounding spaces (" CZ" becomes "CZ"). The code is upper-cased
			// again because the comparison and Apply both work on this form.
			string code = textBoxStateCode.Text.Trim().ToUpper();
			if (code.Length == 0)
				return Refuse(rsEmptyStateCode, textBoxStateCode);
			// Each character must be A-Z or '<', so "C1E" is refused at the '1'. The
			// three-character limit comes from MaxLength.
			foreach (char c in code)
				if (!(c >= 'A' && c <= 'Z') && c != '<')
					return Refuse(rsInvalidStateCode, textBoxStateCode);
			// This entry is skipped when it is the edited object itself, or when it has a non-zero
			// Id equal to the edited one's, which makes it another copy of the same record.
			// Unsaved entries with Id 0 are always compared. The comparison ignores case, so a
			// stored "cze" clashes with "CZE".
			foreach (PersonalDocumentIssuingState s in _states)
				if (s != _edited && (_edited == null || s.Id == 0 || s.Id != _edited.Id) && string.Compare(s.StateCode, code, true) == 0)
					return Refuse(rsDuplicateStateCode, textBoxStateCode);
			return true;
		}

		private void Apply(PersonalDocumentIssuingState state)
		{
			// The normalisation here matches ValidateInput, so the stored code is the one that
			// passed the checks.
			state.StateCode = textBoxStateCode.Text.Trim().ToUpper();
			state.Description = textBoxDescription.Text.Trim();
		}

		/// <summary>Edits the state in place; false when the dialog is cancelled.</summary>
		public static bool Edit(PersonalDocumentIssuingState tag, List<PersonalDocumentIssuingState> states)
		{
			using (EditPersonalDocumentIssuingState dlg = new EditPersonalDocumentIssuingState(tag, states))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				dlg.Apply(tag);
				return true;
			}
		}

		/// <summary>A new state, or null when the dialog is cancelled.</summary>
		public static PersonalDocumentIssuingState New(List<PersonalDocumentIssuingState> states)
		{
			using (EditPersonalDocumentIssuingState dlg = new EditPersonalDocumentIssuingState(null, states))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return null;
				PersonalDocumentIssuingState state = new PersonalDocumentIssuingState();
				dlg.Apply(state);
				return state;
			}
		}
	}
}
