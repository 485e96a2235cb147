/*
 * Checks two background pollers against the SQL Server fixture: MsgMonitor, which watches the exit
 * request table, and EventsThread, which reads new rows from Archiv and raises MonitorRead. Tests
 * insert rows and wait with timeouts for the event to fire, or for a failed read to be reported
 * when the database cannot be reached.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using APS.Tests.Program;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using Xunit;

namespace APS.Tests.Background
{
	public class MonitorTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public MonitorTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		object Execute(string sql, params object[] values)
		{
			return _sql.Scalar(sql, values);
		}

		[Fact]
		public void ExitRequestForThisComputerRaisesExitRequested()
		{
			ManualResetEventSlim requested = new ManualResetEventSlim();
			MsgMonitor monitor = new MsgMonitor(new IDDatabase(_sql.ConnectionString, false));
			monitor.ExitRequested += (s, e) => requested.Set();
			monitor.Start();

			// A request for another computer must not trigger the event within 2.5 seconds.
			Execute("insert into VISPozadavkyUkonceni (Pocitac) values (@p0)", "ANOTHER-PC");
			Assert.False(requested.Wait(2500));
			// The machine name in lower case still counts as this computer.
			Execute("insert into VISPozadavkyUkonceni (Pocitac) values (@p0)", Environment.MachineName.ToLowerInvariant());
			Assert.True(requested.Wait(10000));
			// After a short pause the first row left in the table must still be the other
			// computer's request.
			Thread.Sleep(300);
			Assert.Equal("ANOTHER-PC", Execute("select Pocitac from VISPozadavkyUkonceni"));
		}

		[Fact]
		public void NewArchiveEventReachesMonitorRead()
		{
			// Puts at least one row in Archiv so the first read has a newest id to note.
			Execute("insert into Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti) values (getdate(), 1, 1, 9)");
			BlockingCollection<ArchiveEventsMonitor> reads = new BlockingCollection<ArchiveEventsMonitor>();
			EventsThread thread = new EventsThread(_sql.ConnectionString);
			thread.MonitorRead += (s, m) => reads.Add(m);
			thread.Open();
			try
			{
				// The first read only notes the newest archive id.
				FieldInfo lastId = typeof(EventsThread).GetField("_lastId", BindingFlags.Instance | BindingFlags.NonPublic);
				// Until _lastId is set, the insert below would only be noted, not reported, so the
				// test waits on the private field through reflection.
				Assert.True(ProgramWindow.Pump(() => (long)lastId.GetValue(thread) >= 0));
				Execute("insert into Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba, Poznamka) values ('2026-05-04T10:11:12', 3, 5, 2, 7, N'x')");
				ArchiveEventsMonitor read;
				Assert.True(reads.TryTake(out read, 10000));
				Assert.Null(read.Exception);
				// Only the row inserted after the first read is reported, not the one inserted at
				// the start.
				ArchiveEvent e = Assert.Single(read.Events);
				Assert.Equal(new DateTime(2026, 5, 4, 10, 11, 12), e.EventDateTime);
				Assert.Equal(3, e.ControllerAddress);
				Assert.Equal(5, e.ModuleAddress);
				Assert.Equal(2, e.EventID);
				Assert.Equal(7, e.Id_Person);
			}
			finally
			{
				thread.Close();
			}
		}

		[Fact]
		public void UnreachableDatabaseIsReportedInMonitorRead()
		{
			BlockingCollection<ArchiveEventsMonitor> reads = new BlockingCollection<ArchiveEventsMonitor>();
			// Nothing listens on a just-freed port, and Connect Timeout=2 makes the failure come
			// well within the 15 second wait.
			EventsThread thread = new EventsThread("Data Source=127.0.0.1," + StandIn.FreePort() + ";Initial Catalog=APS;User ID=sa;Password=sa;Connect Timeout=2");
			thread.MonitorRead += (s, m) => reads.Add(m);
			thread.Open();
			try
			{
				ArchiveEventsMonitor read;
				Assert.True(reads.TryTake(out read, 15000));
				Assert.NotNull(read.Exception);
				// A failed read still carries an empty Events list, not null.
				Assert.Empty(read.Events);
			}
			finally
			{
				thread.Close();
			}
		}
	}
}
