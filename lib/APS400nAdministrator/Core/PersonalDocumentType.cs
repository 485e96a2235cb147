using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A document type (table TypyDokladu), keyed by its one-character MRZ code.
	/// </summary>
	public class PersonalDocumentType
	{
		private char _documentType;
		private string _description = string.Empty;

		public PersonalDocumentType()
		{
		}

		public PersonalDocumentType(char documentType, string description, int id)
		{
			_documentType = documentType;
			_description = description;
			Id = id;
			Changed = true;
		}

		public int Id { get; set; }

		public char DocumentType
		{
			get { return _documentType; }
			set { if (_documentType != value) { _documentType = value; Changed = true; } }
		}

		public string Description
		{
			get { return _description; }
			set { if (_description != value) { _description = value; Changed = true; } }
		}

		/// <summary>
		/// Set when an edit has to be written back by IDDatabase.Save.
		/// </summary>
		public bool Changed { get; set; }

		public override string ToString()
		{
			if (_documentType == '\0')
				return string.Empty;
			return string.IsNullOrEmpty(_description) ? _documentType.ToString() : _documentType + " - " + _description;
		}
	}
}
