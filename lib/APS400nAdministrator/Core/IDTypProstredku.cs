using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A type of rentable item (table TypyProstredku).
	/// </summary>
	public class IDTypProstredku
	{
		public int Id { get; set; }
		public string Nazev { get; set; } = string.Empty;

		public override string ToString()
		{
			return Nazev;
		}
	}
}
