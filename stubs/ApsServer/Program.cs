// Stand-in for the APS server (the service that drives the controllers); not the real server.
// Against the program's database it does the two things the program sees of the APS server:
// every half second it writes its heartbeat and the schema version it supports
// (APSServer.Odezva = getdate(), Verze = 85; visMonitor reports the heartbeat's age, so the
// program shows ONLINE; stopped, the heartbeat ages and the program shows OFFLINE), and it
// completes the queued commands in Prikazy (Stav 0 -> 1; an unknown command -> Stav -1):
// a card release (Prikaz 1) frees the card Parametr1 in Karty (ID_Osoba = NULL); there are no
// controllers here, so a user event (2) or an access update (3) is only marked done.
// Usage: mono ApsServer.exe --connection "Data Source=127.0.0.1,1433;Initial Catalog=APS;User ID=sa;Password=sa"
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;

namespace ApsServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string connectionString = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--connection")
					connectionString = args[++i];
			}
			if (connectionString == null)
			{
				Console.Error.WriteLine("usage: ApsServer.exe --connection \"<connection string>\"");
				return 2;
			}

			Console.WriteLine("APS server stand-in running");
			while (true)
			{
				try
				{
					using (SqlConnection connection = new SqlConnection(connectionString))
					{
						connection.Open();
						new SqlCommand("update [APSServer] set [Verze] = 85, [Odezva] = getdate()", connection).ExecuteNonQuery();
						CompleteCommands(connection);
					}
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex.Message);
				}
				Thread.Sleep(500);
			}
		}

		static void CompleteCommands(SqlConnection connection)
		{
			List<int[]> commands = new List<int[]>();
			using (SqlDataReader reader = new SqlCommand("select [IDPrikaz], [Prikaz], IsNull([Parametr1], 0) from [Prikazy] where [Stav] = 0 order by [IDPrikaz]", connection).ExecuteReader())
			{
				while (reader.Read())
					commands.Add(new int[] { reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2) });
			}
			foreach (int[] c in commands)
			{
				int status = (c[1] >= 1 && c[1] <= 3) ? 1 : -1;
				if (c[1] == 1)
				{
					SqlCommand release = new SqlCommand("update [Karty] set [ID_Osoba] = NULL where [IDKarta] = @IDKarta", connection);
					release.Parameters.AddWithValue("@IDKarta", c[2]);
					release.ExecuteNonQuery();
				}
				SqlCommand done = new SqlCommand("update [Prikazy] set [Stav] = @Stav where [IDPrikaz] = @IDPrikaz", connection);
				done.Parameters.AddWithValue("@Stav", status);
				done.Parameters.AddWithValue("@IDPrikaz", c[0]);
				done.ExecuteNonQuery();
				Console.WriteLine("command " + c[0] + " (" + c[1] + ") -> " + status);
			}
		}
	}
}
