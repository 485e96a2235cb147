namespace TF.PersonalDocuments
{
	/// <summary>
	/// A scanned identity document as read from its machine readable zone (MRZ): document type and
	/// subtype characters, issuing state code, number and the holder's names.
	/// </summary>
	public class PersonalDocument
	{
		public PersonalDocument(char documentTypeChar, char documentSubTypeChar, string issuingState, string documentNumber, string lastName, string firstName)
		{
			DocumentTypeChar = documentTypeChar;
			DocumentSubTypeChar = documentSubTypeChar;
			IssuingState = issuingState;
			DocumentNumber = documentNumber;
			LastName = lastName;
			FirstName = firstName;
		}

		/// <summary>First MRZ character: the document type (e.g. 'P' passport, 'I' identity card).</summary>
		public char DocumentTypeChar { get; private set; }
		/// <summary>Second MRZ character: the subtype ('&lt;' when none).</summary>
		public char DocumentSubTypeChar { get; private set; }
		/// <summary>Issuing state, three-letter code.</summary>
		public string IssuingState { get; private set; }
		public string DocumentNumber { get; private set; }
		public string LastName { get; private set; }
		public string FirstName { get; private set; }
	}
}
