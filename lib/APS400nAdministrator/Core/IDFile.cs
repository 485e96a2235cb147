using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A file stored in the database (table Soubory), e.g. a card template as UTF-8 XML.
	/// </summary>
	public class IDFile
	{
		public enum FileTypes
		{
			CardTemplate = 1
		}

		public int Id { get; set; }
		public string Name { get; set; } = string.Empty;
		public FileTypes FileType { get; set; }
		public byte[] Data { get; set; } = new byte[0];

		public override string ToString()
		{
			return Name;
		}
	}
}
