using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using APS.Tests.Support;
using APS400nAdministrator.Database;
using Xunit;

namespace APS.Tests.Background
{
	public class ApsServerTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public ApsServerTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		StandIn StartServer()
		{
			return new StandIn("ApsServer", "--connection \"" + _sql.ConnectionString + "\"");
		}

		/// The program's rule (PresenceThread): RS3 of visMonitor within 1 second means ONLINE.
		bool Online()
		{
			using (SqlConnection c = new SqlConnection(_sql.ConnectionString))
			{
				c.Open();
				SqlCommand cmd = new SqlCommand("visMonitor", c) { CommandType = CommandType.StoredProcedure };
				using (SqlDataReader r = cmd.ExecuteReader())
				{
					r.NextResult();
					r.NextResult();
					return r.Read() && Math.Abs(r.GetInt32(0)) <= 1;
				}
			}
		}

		static bool Within(int milliseconds, Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(200);
			}
			return true;
		}

		[Fact]
		public void HeartbeatTurnsVisMonitorOnlineAndOffline()
		{
			using (StartServer())
				Assert.True(Within(10000, Online));
			Assert.True(Within(5000, () => !Online()));
		}

		[Fact]
		public void ReleaseCardCommandIsCompletedAndTheCardFreedByTheServerOnly()
		{
			IDDatabase db = new IDDatabase(_sql.ConnectionString, false);
			db.Open();
			int card;
			using (SqlConnection c = new SqlConnection(_sql.ConnectionString))
			{
				c.Open();
				card = Convert.ToInt32(new SqlCommand("insert into Karty (Kod, ID_Osoba, Priznaky) values ('0000000000001234', 1, 2); select SCOPE_IDENTITY()", c).ExecuteScalar());
			}
			decimal key = db.ReleaseCard(card);
			Thread.Sleep(1500);
			Assert.Equal(0, db.GetCommandStatus(key));
			using (StartServer())
				Assert.True(Within(10000, () => db.GetCommandStatus(key) > 0));
			using (SqlConnection c = new SqlConnection(_sql.ConnectionString))
			{
				c.Open();
				Assert.Equal(DBNull.Value, new SqlCommand("select ID_Osoba from Karty where IDKarta = " + card, c).ExecuteScalar());
			}
		}
	}
}
