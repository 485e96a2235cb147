/*
 * Shows a dialog for the one-character code and description of a PersonalDocumentType, used
 * through New or Edit. The DocumentType property turns the text box into a single upper-case
 * character, or '\0' when it holds none. ValidateInput and Apply both read it, so the character
 * that is checked is the character that is stored. The object is changed only after OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Edits a personal document type: its one-letter MRZ code (e.g. P for a passport) and its
	/// description. A code must be unique among the types given.
	/// </summary>
	public class EditPersonalDocumentTypeDlg : BaseDlg
	{
		private static string rsCaption = "Typ osobního dokladu";
		private static string rsDocumentType = "Typ (znak):";
		private static string rsDescription = "Popis:";
		private static string rsInvalidDocumentType = "Zadejte typ dokladu jedním písmenem A-Z.";
		private static string rsDuplicateDocumentType = "Typ dokladu s tímto znakem již existuje.";

		private TextBox textBoxDocumentType;
		private TextBox textBoxDescription;
		private PersonalDocumentType _edited;
		private List<PersonalDocumentType> _types;

		private EditPersonalDocumentTypeDlg(PersonalDocumentType edited, List<PersonalDocumentType> types) : base(rsCaption, 360, 120)
		{
			_edited = edited;
			_types = types ?? new List<PersonalDocumentType>();
			textBoxDocumentType = AddRow(rsDocumentType, new TextBox { Name = "textBoxDocumentType", MaxLength = 1, CharacterCasing = CharacterCasing.Upper });
			textBoxDescription = AddRow(rsDescription, new TextBox { Name = "textBoxDescription" });
			if (edited != null)
			{
				// A stored '\0' means no type and is shown as empty text.
				textBoxDocumentType.Text = edited.DocumentType == '\0' ? "" : edited.DocumentType.ToString();
				textBoxDescription.Text = edited.Description;
			}
		}

		private char DocumentType
		{
			// With MaxLength 1 the text is at most one character. A lone space trims to "" and
			// yields '\0', as does an empty box.
			get { string t = textBoxDocumentType.Text.Trim().ToUpper(); return t.Length == 1 ? t[0] : '\0'; }
		}

		protected override bool ValidateInput()
		{
			char type = DocumentType;
			// '\0' lies below 'A', so an empty box is refused with the same message as a digit or
			// other symbol.
			if (type < 'A' || type > 'Z')
				return Refuse(rsInvalidDocumentType, textBoxDocumentType);
			// The same skip rule as for issuing states applies. The stored character is
			// upper-cased, so a stored 'p' clashes with 'P'.
			foreach (PersonalDocumentType t in _types)
				if (t != _edited && (_edited == null || t.Id == 0 || t.Id != _edited.Id) && char.ToUpper(t.DocumentType) == type)
					return Refuse(rsDuplicateDocumentType, textBoxDocumentType);
			return true;
		}

		private void Apply(PersonalDocumentType type)
		{
			type.DocumentType = DocumentType;
			type.Description = textBoxDescription.Text.Trim();
		}

		/// <summary>Edits the type in place; false when the dialog is cancelled.</summary>
		public static bool Edit(PersonalDocumentType tag, List<PersonalDocumentType> types)
		{
			using (EditPersonalDocumentTypeDlg dlg = new EditPersonalDocumentTypeDlg(tag, types))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				dlg.Apply(tag);
				return true;
			}
		}

		/// <summary>A new type, or null when the dialog is cancelled.</summary>
		public static PersonalDocumentType New(List<PersonalDocumentType> types)
		{
			using (EditPersonalDocumentTypeDlg dlg = new EditPersonalDocumentTypeDlg(null, types))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return null;
				PersonalDocumentType type = new PersonalDocumentType();
				dlg.Apply(type);
				return type;
			}
		}
	}
}
