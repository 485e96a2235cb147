using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Polls the archive (table [Archiv]) for events written after Open and raises MonitorRead
	/// with each batch of new events, or with the exception of a failed read. Events are raised
	/// on the thread's own thread.
	/// </summary>
	public class EventsThread
	{
		const int PollInterval = 500;

		readonly string _connectionString;
		Thread _thread;
		volatile bool _stop;
		long _lastId = -1;

		public event EventHandler<ArchiveEventsMonitor> MonitorRead;

		public EventsThread(string connectionString)
		{
			_connectionString = connectionString;
		}

		public void Open()
		{
			if (_thread != null)
				return;
			_stop = false;
			_thread = new Thread(Run) { IsBackground = true, Name = "EventsThread" };
			_thread.Start();
		}

		public void Close()
		{
			_stop = true;
			Thread thread = _thread;
			_thread = null;
			if (thread != null && thread != Thread.CurrentThread)
				thread.Join(5000);
		}

		void Run()
		{
			while (!_stop)
			{
				ArchiveEventsMonitor monitor;
				try
				{
					monitor = new ArchiveEventsMonitor(Read(), null);
				}
				catch (Exception ex)
				{
					monitor = new ArchiveEventsMonitor(null, ex);
				}
				EventHandler<ArchiveEventsMonitor> handler = MonitorRead;
				if (!_stop && handler != null && (monitor.Exception != null || monitor.Events.Count > 0))
					handler(this, monitor);
				for (int i = 0; i < PollInterval / 50 && !_stop; i++)
					Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Reads the events after the last one seen. The first read only notes the newest id, so
		/// events written before Open are not reported.
		/// </summary>
		List<ArchiveEvent> Read()
		{
			List<ArchiveEvent> events = new List<ArchiveEvent>();
			using (SqlConnection connection = new SqlConnection(_connectionString))
			{
				connection.Open();
				if (_lastId < 0)
				{
					object max = new SqlCommand("select max([IDArchiv]) from [Archiv]", connection).ExecuteScalar();
					_lastId = (max == null || max is DBNull) ? 0 : Convert.ToInt64(max);
					return events;
				}
				SqlCommand cmd = new SqlCommand("select A.[IDArchiv], A.[DatumACas], A.[HWSystem], A.[HWSitovyModul], A.[KodUdalosti], IsNull(A.[ID_Osoba], 0), IsNull(O.[Prijmeni], ''), IsNull(O.[Jmeno], '') from [Archiv] A left join [Osoby] O on O.[IDOsoba] = A.[ID_Osoba] where A.[IDArchiv] > @IDArchiv order by A.[IDArchiv]", connection);
				cmd.Parameters.AddWithValue("@IDArchiv", _lastId);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						long id = reader.GetInt64(0);
						events.Add(new ArchiveEvent(id, reader.GetDateTime(1), Convert.ToInt32(reader.GetValue(2)), Convert.ToInt32(reader.GetValue(3)),
							Convert.ToInt32(reader.GetValue(4)), Convert.ToInt32(reader.GetValue(5)), (reader.GetString(6) + " " + reader.GetString(7)).Trim()));
						_lastId = id;
					}
				}
			}
			return events;
		}
	}
}
