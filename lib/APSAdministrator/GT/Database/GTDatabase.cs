using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.GT.Database
{
	/// <summary>
	/// Files kept in the database (table Soubory), e.g. the card templates, read on behalf of a
	/// guard. Every call opens its own connection.
	/// </summary>
	public class GTDatabase
	{
		private IDDatabase _database;

		/// <summary>
		/// The guard this instance works for.
		/// </summary>
		public GTGuard loggedInGtGuard;

		public GTDatabase(string connectionString, GTGuard gtGuard)
		{
			_database = new IDDatabase(connectionString, false);
			loggedInGtGuard = gtGuard;
		}

		/// <summary>
		/// The guard for a person of table Osoby; null when there is no such person.
		/// </summary>
		public GTGuard GetGuard(int idPerson)
		{
			List<GTGuard> list = _database.RunReader("select IDOsoba, IsNull(Prijmeni, ''), IsNull(Jmeno, '') from Osoby where IDOsoba = @IDOsoba",
				r => new GTGuard() { Id = r.GetInt32(0), Name = (r.GetString(1) + " " + r.GetString(2)).Trim() }, "@IDOsoba", idPerson);
			return list.Count > 0 ? list[0] : null;
		}

		private static IDFile ReadFile(SqlDataReader r)
		{
			return new IDFile()
			{
				Id = r.GetInt32(0),
				Name = r.IsDBNull(1) ? string.Empty : r.GetString(1),
				FileType = (IDFile.FileTypes)r.GetInt32(2),
				Data = r.IsDBNull(3) ? new byte[0] : (byte[])r.GetValue(3)
			};
		}

		/// <summary>
		/// The files of a type, ordered by name; deleted ones only when <paramref name="deleted"/>
		/// is true.
		/// </summary>
		public List<IDFile> GetFiles(IDFile.FileTypes fileType, bool deleted)
		{
			return _database.RunReader("select IDSoubor, Nazev, Typ, Data from Soubory where Typ = @Typ and (Smazano = 0 or @Smazano = 1) order by Nazev", ReadFile,
				"@Typ", (int)fileType, "@Smazano", deleted);
		}

		/// <summary>
		/// The file with this id; null when there is none or it is deleted.
		/// </summary>
		public IDFile GetFile(int id)
		{
			List<IDFile> list = _database.RunReader("select IDSoubor, Nazev, Typ, Data from Soubory where IDSoubor = @IDSoubor and Smazano = 0", ReadFile, "@IDSoubor", id);
			return list.Count > 0 ? list[0] : null;
		}
	}
}
