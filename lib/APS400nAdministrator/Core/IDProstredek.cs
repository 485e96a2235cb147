using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A rentable item (table Prostredky); Id_Osoba is the person it is lent to, 0 when free.
	/// </summary>
	public class IDProstredek
	{
		public int Id { get; set; }
		public string Nazev { get; set; } = string.Empty;
		public string Popis { get; set; } = string.Empty;
		public int Id_TypProstredku { get; set; }
		public int Id_Osoba { get; set; }

		/// <summary>
		/// The type name, filled in by the caller for display; not stored.
		/// </summary>
		public string TypeText { get; set; } = string.Empty;

		public override string ToString()
		{
			return Nazev;
		}
	}
}
