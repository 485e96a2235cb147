using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using APS.Tests.Support;
using Xunit;

namespace APS.Tests.Database
{
	/// The SQL of PresenceThread.cs and MainWindow.4.cs, as the code has it, through System.Data.SqlClient
	/// against the SQL Server stand-in with the schema of 003_APSAdministratorVIS/Database.
	public class GivenSqlTests : IClassFixture<SqlServerFixture>
	{
		private readonly SqlServerFixture _sql;

		public GivenSqlTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		private object Scalar(string sql, params object[] nameValue)
		{
			using (SqlConnection cnn = new SqlConnection(_sql.ConnectionString))
			{
				cnn.Open();
				SqlCommand cmd = new SqlCommand(sql, cnn);
				for (int i = 0; i < nameValue.Length; i += 2)
					cmd.Parameters.AddWithValue((string)nameValue[i], nameValue[i + 1] ?? DBNull.Value);
				return cmd.ExecuteScalar();
			}
		}

		private int Insert(string sql, params object[] nameValue)
		{
			return Convert.ToInt32(Scalar(sql + "; SELECT SCOPE_IDENTITY()", nameValue));
		}

		private int NewPerson(string surname, string title, DateTime expires, object route, object routeAssigned)
		{
			return Insert("INSERT INTO Osoby (ID_Strom, Prijmeni, Jmeno, Titul, Pracoviste, Telefon, EMail, Expirace, ID_Trasa, TrasaPrirazena) VALUES (2, @p, N'Jan', @t, N'Firma', N'123', N'jan@firma.cz', @e, @r, @ra)",
				"@p", surname, "@t", title, "@e", expires, "@r", route, "@ra", routeAssigned);
		}

		private int NewArea(string name)
		{
			return Insert("INSERT INTO Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) VALUES (@n, N'H', N'FF0000', N'00FF00')", "@n", name);
		}

		[Fact]
		public void VisMonitorReturnsServerTimePresenceHeartbeatAndAntipassback()
		{
			int area = NewArea("Vstup");
			int withCards = NewPerson("Dvokartová", null, new DateTime(2030, 1, 1), 7, null);
			int withoutCard = NewPerson("Bezkarty", null, new DateTime(2030, 1, 1), null, null);
			DateTime entered = new DateTime(2026, 3, 4, 5, 6, 7);
			foreach (int p in new[] { withCards, withoutCard })
				Scalar("INSERT INTO Pritomnost (ID_Osoba, ID_Oblast, DatumACas) VALUES (@o, @a, @d)", "@o", p, "@a", area, "@d", entered);
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000001', @o, 2)", "@o", withCards);
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000002', @o, 0)", "@o", withCards);
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000003', @o, 3)", "@o", withCards);
			Scalar("UPDATE APSServer SET Odezva = getdate()");
			long archiveId = Convert.ToInt64(Scalar("INSERT INTO Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba) VALUES (getdate(), 1, 3, 10, @o); SELECT SCOPE_IDENTITY()", "@o", withCards));
			Scalar("INSERT INTO Antipassback (ID_Osoba, ID_Archiv, Dochazka, ID_StavDochazky) VALUES (@o, @a, 1, 4)", "@o", withCards, "@a", archiveId);

			using (SqlConnection cnn = new SqlConnection(_sql.ConnectionString))
			{
				SqlCommand cmd = cnn.CreateCommand();
				cnn.Open();
				cmd.CommandText = "visMonitor";
				cmd.CommandType = CommandType.StoredProcedure;
				SqlDataReader reader = cmd.ExecuteReader();

				Assert.True(reader.Read());
				Assert.True(Math.Abs((DateTime.Now - reader.GetDateTime(0)).TotalMinutes) < 1);

				reader.NextResult();
				List<int> rowsOfWithCards = new List<int>();
				bool withoutCardSeen = false;
				while (reader.Read())
				{
					int person = reader.GetInt32(0);
					if (person == withCards)
					{
						rowsOfWithCards.Add(reader.GetInt32(1));
						Assert.False(reader.IsDBNull(3));
						Assert.Equal(7, reader.GetInt32(4));
						Assert.Equal(2, reader.GetInt32(5));
						Assert.Equal(entered, reader.GetDateTime(2));
					}
					else if (person == withoutCard)
					{
						withoutCardSeen = true;
						Assert.True(reader.IsDBNull(3));
						Assert.True(reader.IsDBNull(4));
					}
				}
				// One row per card that is not deleted (Priznaky bit 0x01).
				Assert.Equal(new[] { area, area }, rowsOfWithCards);
				Assert.True(withoutCardSeen);

				Assert.True(reader.NextResult());
				Assert.True(reader.Read());
				Assert.True(Math.Abs(reader.GetInt32(0)) <= 1);

				Assert.True(reader.NextResult());
				Assert.True(reader.Read());
				Assert.Equal(withCards, reader.GetInt32(0));
				Assert.Equal(archiveId, reader.GetInt64(1));
				Assert.Equal(1, reader.GetInt32(2));
				Assert.Equal(4, reader.GetInt32(3));
				reader.Close();
			}
		}

		[Fact]
		public void AssignedAreasAndDatabaseVersionAreRead()
		{
			int workplace = Insert("INSERT INTO PracovisteObsluhy (Nazev) VALUES (N'Vrátnice')");
			int a1 = NewArea("Hala"), a2 = NewArea("Sklad");
			foreach (int a in new[] { a1, a2 })
				Scalar("INSERT INTO PracovisteObsluhyOblasti (ID_PracovisteObsluhy, ID_Oblast) VALUES (@w, @a)", "@w", workplace, "@a", a);

			using (SqlConnection cnn = new SqlConnection(_sql.ConnectionString))
			{
				SqlCommand cmd = cnn.CreateCommand();
				cnn.Open();
				cmd.CommandType = CommandType.StoredProcedure;
				List<int> assignedAreaIDs = new List<int>();
				cmd.CommandText = "GetIDOblast_PracovisteObsluhy";
				cmd.Parameters.AddWithValue("@IDPracovisteObsluhy", workplace);
				SqlDataReader readerAssignedAreaIDs = cmd.ExecuteReader();
				while (readerAssignedAreaIDs.Read())
					assignedAreaIDs.Add(readerAssignedAreaIDs.GetInt32(0));
				readerAssignedAreaIDs.Close();
				cmd.Parameters.Clear();
				assignedAreaIDs.Sort();
				Assert.Equal(new[] { a1, a2 }, assignedAreaIDs);

				cmd.CommandText = "select hodnota from Promenne where Nazev = 'Verze'";
				cmd.CommandType = CommandType.Text;
				SqlDataReader readerDatabaseVersion = cmd.ExecuteReader();
				Assert.True(readerDatabaseVersion.Read());
				// PresenceThread reads the four-column anti-passback rows from version 85 on.
				Assert.True(readerDatabaseVersion.GetInt32(0) >= 85);
				readerDatabaseVersion.Close();
			}
		}

		[Fact]
		public void PresenceDetailsOfMainWindowAreRead()
		{
			int area = NewArea("Recepce");
			int person = NewPerson("Nováková", null, new DateTime(2031, 12, 24), 5, new DateTime(2026, 1, 2, 3, 4, 5));
			Scalar("INSERT INTO Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba, Poznamka) VALUES (@d, 0, 252, 1, @o, N'starší')", "@o", person, "@d", new DateTime(2026, 1, 1));
			Scalar("INSERT INTO Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba, Poznamka) VALUES (@d, 0, 252, 1, @o, NULL)", "@o", person, "@d", new DateTime(2026, 2, 1));
			Scalar("INSERT INTO Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba, Poznamka) VALUES (@d, 0, 3, 1, @o, N'jiná')", "@o", person, "@d", new DateTime(2026, 3, 1));
			foreach (int flags in new[] { 0x02, 0x06, 0x03, 0x00 })
				Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'00000000000000AB', @o, @f)", "@o", person, "@f", flags);

			using (SqlConnection sc = new SqlConnection(_sql.ConnectionString))
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sc;
				sc.Open();

				cmd.Parameters.Clear();
				cmd.CommandText = "select [Nazev], [Zkratka], [BarvaPopredi], [BarvaPozadi] from [Oblasti] where [IDOblast] = @IDOblast";
				cmd.Parameters.AddWithValue("@IDOblast", area);
				SqlDataReader reader = cmd.ExecuteReader();
				Assert.True(reader.Read());
				Assert.Equal(new[] { "Recepce", "H", "FF0000", "00FF00" }, new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3) });
				reader.Close();

				cmd.Parameters.Clear();
				cmd.CommandText = "select top 1  IsNull([Poznamka], ''), [DatumACas] from [Archiv] where [HWSitovyModul] = 252 and [KodUdalosti] = 1 and [ID_Osoba] = @ID_Osoba order by [DatumACas] desc";
				cmd.Parameters.AddWithValue("@ID_Osoba", person);
				reader = cmd.ExecuteReader();
				Assert.True(reader.Read());
				Assert.Equal("", reader.GetString(0));
				Assert.Equal(new DateTime(2026, 2, 1), reader.GetDateTime(1));
				Assert.False(reader.Read());
				reader.Close();

				cmd.CommandText = "select count([IDKarta]) from [Karty] where [ID_Osoba] = @ID_Osoba and ([Priznaky] & 0x02) = 0x02 and ([Priznaky] & 0x01) = 0x00"; // < 0x02 = aktivni >
				object result = cmd.ExecuteScalar();
				Assert.Equal(2, (int)result);

				cmd.CommandText = "select IsNull([Prijmeni], ''), IsNull([Jmeno], ''), IsNull([Titul], ''), IsNull([Pracoviste], ''), IsNull([Telefon], ''), IsNull([EMail], ''), Expirace, ID_Trasa, TrasaPrirazena from [Osoby] where [IDOsoba] = @ID_Osoba";
				reader = cmd.ExecuteReader();
				Assert.True(reader.Read());
				Assert.Equal(new[] { "Nováková", "Jan", "", "Firma", "123", "jan@firma.cz" },
					new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4), reader.GetString(5) });
				Assert.Equal(new DateTime(2031, 12, 24), reader.GetDateTime(6));
				Assert.Equal(5, reader.GetInt32(7));
				Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), reader.GetDateTime(8));
				reader.Close();

				cmd.CommandText = "select IsNull([Prijmeni], ''), IsNull([Jmeno], ''), IsNull([Titul], ''), IsNull([Pracoviste], ''), IsNull([Telefon], ''), IsNull([EMail], ''), Expirace from [Osoby] where [IDOsoba] = @ID_Osoba";
				reader = cmd.ExecuteReader();
				Assert.True(reader.Read());
				Assert.Equal(7, reader.FieldCount);
				Assert.Equal(new DateTime(2031, 12, 24), reader.GetDateTime(6));
				reader.Close();
				sc.Close();
			}
		}
	}
}
