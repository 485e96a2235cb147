using System;
using System.Collections.Generic;
using APS400nAdministrator.Core;

namespace APS400nAdministrator.Database
{
	/// <summary>
	/// Rentable items (tables Prostredky, TypyProstredku).
	/// </summary>
	public partial class IDDatabase
	{
		/// <summary>
		/// The items lent to a person; with 0 the items that are free to lend.
		/// </summary>
		public List<IDProstredek> GetProstredkyByOsobaId(int idOsoba)
		{
			return RunReader("select IDProstredek, Nazev, Popis, ID_TypProstredku, ID_Osoba from Prostredky where ID_Osoba = @ID_Osoba and Smazano = 0 order by Nazev",
				r => new IDProstredek()
				{
					Id = r.GetInt32(0),
					Nazev = ReadString(r, 1),
					Popis = ReadString(r, 2),
					Id_TypProstredku = r.GetInt32(3),
					Id_Osoba = r.GetInt32(4)
				}, "@ID_Osoba", idOsoba);
		}

		/// <summary>
		/// The item type; null when there is none with this id.
		/// </summary>
		public IDTypProstredku GetTypProstredku(int id)
		{
			List<IDTypProstredku> list = RunReader("select IDTypProstredku, Nazev from TypyProstredku where IDTypProstredku = @IDTypProstredku",
				r => new IDTypProstredku() { Id = r.GetInt32(0), Nazev = ReadString(r, 1) }, "@IDTypProstredku", id);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// Inserts the item (Id 0) or updates it. Lending (Id_Osoba set) succeeds only while the
		/// item is free or already lent to that person; returning (Id_Osoba = 0) always succeeds.
		/// </summary>
		public void SaveProstredek(IDProstredek pr)
		{
			object[] values = new object[] { "@IDProstredek", pr.Id, "@Nazev", pr.Nazev, "@Popis", pr.Popis, "@ID_TypProstredku", pr.Id_TypProstredku, "@ID_Osoba", pr.Id_Osoba };
			if (pr.Id == 0)
			{
				pr.Id = RunInsert("insert into Prostredky (Nazev, Popis, ID_TypProstredku, ID_Osoba, Smazano) values (@Nazev, @Popis, @ID_TypProstredku, @ID_Osoba, 0)", values);
			}
			else if (RunNonQuery("update Prostredky set Nazev = @Nazev, Popis = @Popis, ID_TypProstredku = @ID_TypProstredku, ID_Osoba = @ID_Osoba where IDProstredek = @IDProstredek and (ID_Osoba = 0 or @ID_Osoba = 0 or ID_Osoba = @ID_Osoba)", values) == 0)
			{
				throw new InvalidOperationException(string.Format("The item \"{0}\" is not free to lend.", pr.Nazev));
			}
		}
	}
}
