using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A person's identity document (table Doklady): its number and the MRZ fields read from it.
	/// </summary>
	public class PersonalDocument
	{
		public int Id { get; set; }
		public int IdPerson { get; set; }
		public string Number { get; set; } = string.Empty;
		public char MRZPersonalDocumentType { get; set; }
		public char MRZPersonalDocumentSubType { get; set; }
		public string MRZPersonalDocumentIssuingState { get; set; } = string.Empty;
		public string MRZLastName { get; set; } = string.Empty;
		public string MRZFirstName { get; set; } = string.Empty;
		public bool Deleted { get; set; }

		public override string ToString()
		{
			return string.Format("{0} ({1}, {2})", Number, MRZPersonalDocumentType, MRZPersonalDocumentIssuingState);
		}
	}
}
