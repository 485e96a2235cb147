using System;
using System.Data.SqlClient;
using System.Threading;
using APS400nAdministrator.Database;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Watches the database for messages to this workstation. An exit request is a row in
	/// [VISPozadavkyUkonceni] whose [Pocitac] is this computer's name; the monitor deletes the row
	/// and raises ExitRequested (on its own thread). It polls with its own connection, so the
	/// program's connection is never used from two threads.
	/// </summary>
	public class MsgMonitor
	{
		const int PollInterval = 1000;

		readonly IDDatabase _database;
		Thread _thread;

		public event EventHandler ExitRequested;

		public MsgMonitor(IDDatabase database)
		{
			if (database == null)
				throw new ArgumentNullException("database");
			_database = database;
		}

		/// <summary>Starts the polling thread (once).</summary>
		public void Start()
		{
			if (_thread != null)
				return;
			_thread = new Thread(Run) { IsBackground = true, Name = "MsgMonitor" };
			_thread.Start();
		}

		void Run()
		{
			while (true)
			{
				try
				{
					if (CheckExitRequest())
					{
						EventHandler handler = ExitRequested;
						if (handler != null)
							handler(this, EventArgs.Empty);
					}
				}
				catch (Exception)
				{
					// the database is unreachable or the table missing: try again on the next poll
				}
				Thread.Sleep(PollInterval);
			}
		}

		/// <summary>Takes (deletes) this workstation's exit requests; true when there was one.</summary>
		bool CheckExitRequest()
		{
			using (SqlConnection connection = new SqlConnection(_database.ConnectionString))
			{
				connection.Open();
				SqlCommand cmd = new SqlCommand("delete from [VISPozadavkyUkonceni] where upper([Pocitac]) = upper(@Pocitac)", connection);
				cmd.Parameters.AddWithValue("@Pocitac", Environment.MachineName);
				return cmd.ExecuteNonQuery() > 0;
			}
		}
	}
}
