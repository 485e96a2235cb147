/*
 * Tests the visMonitor stored procedure and PresenceThread against the fixture's database. Rows
 * are seeded through the local Scalar and Insert helpers, which take parameters as alternating
 * name and value pairs. visMonitor's result sets are then read in order: server time, presence
 * rows, a single bounded value, and antipassback rows. The second test runs a PresenceThread bound
 * to one attendant workplace. It pumps until the thread has reported and a further poll has
 * finished, and only then checks what was reported.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using APS.Tests.Program;
using APS.Tests.Support;
using APS400nAdministrator.Database;
using APSAdministrator.VIS;
using Xunit;

namespace APS.Tests.Database
{
	/// The database's visMonitor as PresenceThread reads it, and PresenceThread's areas of a workplace,
	/// on the SQL Server stand-in with the schema of 003_APSAdministratorVIS/Database.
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
			// SCOPE_IDENTITY runs in the same batch, so it returns the identity of this insert. It
			// comes back as decimal, hence the conversion.
			return Convert.ToInt32(Scalar(sql + "; SELECT SCOPE_IDENTITY()", nameValue));
		}

		/// <summary>
		/// People go into folder 2. A null route or routeAssigned is stored as NULL through
		/// Scalar's DBNull handling.
		/// </summary>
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
			// Route 7 is given here because the presence rows are checked to carry it in column 4.
			int withCards = NewPerson("Dvokartová", null, new DateTime(2030, 1, 1), 7, null);
			int withoutCard = NewPerson("Bezkarty", null, new DateTime(2030, 1, 1), null, null);
			DateTime entered = new DateTime(2026, 3, 4, 5, 6, 7);
			foreach (int p in new[] { withCards, withoutCard })
				Scalar("INSERT INTO Pritomnost (ID_Osoba, ID_Oblast, DatumACas) VALUES (@o, @a, @d)", "@o", p, "@a", area, "@d", entered);
			// Of the three cards, only the one with Priznaky 3 has bit 0x01 set, so two presence
			// rows are expected for this person.
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000001', @o, 2)", "@o", withCards);
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000002', @o, 0)", "@o", withCards);
			Scalar("INSERT INTO Karty (Kod, ID_Osoba, Priznaky) VALUES (N'0000000000000003', @o, 3)", "@o", withCards);
			// The heartbeat is refreshed so the third result set is read right after Odezva was
			// set to now.
			Scalar("UPDATE APSServer SET Odezva = getdate()");
			// The identity of Archiv is read as Int64 because the antipassback row is checked
			// against it with GetInt64.
			long archiveId = Convert.ToInt64(Scalar("INSERT INTO Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba) VALUES (getdate(), 1, 3, 10, @o); SELECT SCOPE_IDENTITY()", "@o", withCards));
			Scalar("INSERT INTO Antipassback (ID_Osoba, ID_Archiv, Dochazka, ID_StavDochazky) VALUES (@o, @a, 1, 4)", "@o", withCards, "@a", archiveId);

			using (SqlConnection cnn = new SqlConnection(_sql.ConnectionString))
			{
				SqlCommand cmd = cnn.CreateCommand();
				cnn.Open();
				cmd.CommandText = "visMonitor";
				cmd.CommandType = CommandType.StoredProcedure;
				// visMonitor returns four result sets, which are read strictly in order with
				// NextResult.
				SqlDataReader reader = cmd.ExecuteReader();

				Assert.True(reader.Read());
				// The first result set holds the server time, which must be within a minute of the
				// local clock.
				Assert.True(Math.Abs((DateTime.Now - reader.GetDateTime(0)).TotalMinutes) < 1);

				reader.NextResult();
				List<int> rowsOfWithCards = new List<int>();
				bool withoutCardSeen = false;
				// Rows left by other tests may appear; only the two people created here are
				// checked.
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
				// The third result set holds one value, which must be within ±1 right after the
				// heartbeat refresh.
				Assert.True(Math.Abs(reader.GetInt32(0)) <= 1);

				Assert.True(reader.NextResult());
				Assert.True(reader.Read());
				// The fourth result set holds antipassback rows: person, archive id, Dochazka and
				// ID_StavDochazky.
				Assert.Equal(withCards, reader.GetInt32(0));
				Assert.Equal(archiveId, reader.GetInt64(1));
				Assert.Equal(1, reader.GetInt32(2));
				Assert.Equal(4, reader.GetInt32(3));
				reader.Close();
			}
		}

		[Fact]
		public void PresenceThreadOfAWorkplaceReportsOnlyItsAreas()
		{
			int workplace = Insert("INSERT INTO PracovisteObsluhy (Nazev) VALUES (@n)", "@n", "Vrátnice");
			int mine = NewArea("Hala"), other = NewArea("Sklad");
			// Only the first area belongs to the workplace, so the person present in the second
			// area must never be reported.
			Scalar("INSERT INTO PracovisteObsluhyOblasti (ID_PracovisteObsluhy, ID_Oblast) VALUES (@w, @a)", "@w", workplace, "@a", mine);
			int inside = NewPerson("Uvnitř", null, new DateTime(2030, 1, 1), null, null), outside = NewPerson("Mimo", null, new DateTime(2030, 1, 1), null, null);
			Scalar("INSERT INTO Pritomnost (ID_Osoba, ID_Oblast, DatumACas) VALUES (@o, @a, getdate())", "@o", inside, "@a", mine);
			Scalar("INSERT INTO Pritomnost (ID_Osoba, ID_Oblast, DatumACas) VALUES (@o, @a, getdate())", "@o", outside, "@a", other);

			IDDatabase db = new IDDatabase(_sql.ConnectionString, false);
			db.Open();
			ConcurrentDictionary<int, int> reported = new ConcurrentDictionary<int, int>();
			int polls = 0;
			PresenceThread presence = new PresenceThread(_sql.ConnectionString, db);
			// The handlers run on the thread's side, hence the concurrent dictionary and the
			// Interlocked counter.
			presence.PresenceStatusChanged += (s, status, paths) => reported[status.IdPerson] = status.IdArea;
			presence.ServerDateTimeRead += (s, time) => Interlocked.Increment(ref polls);
			// The workplace is set and announced before Open, so the first poll is already limited
			// to its areas.
			presence.IdAttendantWorkplace = workplace;
			presence.LocalConfigurationChanged();
			presence.Open();
			try
			{
				Assert.True(ProgramWindow.Pump(() => reported.ContainsKey(inside)));
				int seen = polls;
				// Without waiting for this later poll, the check on the person outside could pass
				// merely because the thread had not yet got to them.
				Assert.True(ProgramWindow.Pump(() => polls > seen)); // the poll that reported him is over
				Assert.Equal(mine, reported[inside]);
				Assert.False(reported.ContainsKey(outside));
			}
			finally
			{
				// Closing in finally stops the thread even when an assertion fails.
				presence.Close();
			}
		}
	}
}
