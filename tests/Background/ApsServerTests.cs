using System;
using System.Threading;
using APS.Tests.Support;
using APS400nAdministrator.Database;
using APSAdministrator.VIS;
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
		public void HeartbeatTurnsThePresenceThreadOnlineAndOffline()
		{
			IDDatabase db = new IDDatabase(_sql.ConnectionString, false);
			db.Open();
			string state = null;
			PresenceThread presence = new PresenceThread(_sql.ConnectionString, db);
			presence.APSServerOnline += (s, e) => state = "ONLINE";
			presence.APSServerOffline += (s, e) => state = "OFFLINE";
			presence.Open();
			try
			{
				Assert.True(Within(10000, () => state == "OFFLINE"));
				using (StartServer())
					Assert.True(Within(10000, () => state == "ONLINE"));
				Assert.True(Within(10000, () => state == "OFFLINE"));
			}
			finally
			{
				presence.Close();
			}
		}

		[Fact]
		public void ReleaseCardCommandIsCompletedAndTheCardFreedByTheServerOnly()
		{
			IDDatabase db = new IDDatabase(_sql.ConnectionString, false);
			db.Open();
			int card = Convert.ToInt32(_sql.Scalar("insert into Karty (Kod, ID_Osoba, Priznaky) values ('0000000000001234', 1, 2); select SCOPE_IDENTITY()"));
			decimal key = db.ReleaseCard(card);
			Thread.Sleep(1500);
			Assert.Equal(0, db.GetCommandStatus(key));
			using (StartServer())
				Assert.True(Within(10000, () => db.GetCommandStatus(key) > 0));
			Assert.Equal(DBNull.Value, _sql.Scalar("select ID_Osoba from Karty where IDKarta = " + card));
		}
	}
}
