using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A document issuing state (table StatyVydani), keyed by its MRZ code, e.g. "CZE".
	/// </summary>
	public class PersonalDocumentIssuingState
	{
		private string _stateCode = string.Empty;
		private string _description = string.Empty;

		public PersonalDocumentIssuingState()
		{
		}

		public PersonalDocumentIssuingState(string stateCode, string description, int id)
		{
			_stateCode = stateCode;
			_description = description;
			Id = id;
			Changed = true;
		}

		public int Id { get; set; }

		public string StateCode
		{
			get { return _stateCode; }
			set { if (_stateCode != value) { _stateCode = value; Changed = true; } }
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
			return string.IsNullOrEmpty(_description) ? _stateCode : _stateCode + " - " + _description;
		}
	}
}
