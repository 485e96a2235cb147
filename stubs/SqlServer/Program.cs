// Stand-in for Microsoft SQL Server for this project's tests and tries. Speaks TDS 7.4 on 127.0.0.1
// without encryption and keeps the data in a SQLite file; a new file is created from the T-SQL
// schema scripts (every *.sql of the schema folder in name order, batches split on GO lines).
//   dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 1433 --db aps.db [--schema DIR] [--parent PID]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace APS.Stubs.SqlServer
{
	static class Program
	{
		/// Ends this server when the process that started it (a test run) is gone.
		static void WatchParent(int pid)
		{
			new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(1000);
					try { if (!System.Diagnostics.Process.GetProcessById(pid).HasExited) continue; }
					catch (ArgumentException) { }
					Environment.Exit(0);
				}
			}) { IsBackground = true }.Start();
		}

		static int Main(string[] args)
		{
			int port = 1433;
			string db = "aps.db", schema = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--db") db = args[i + 1];
				else if (args[i] == "--schema") schema = args[i + 1];
				else if (args[i] == "--parent") WatchParent(int.Parse(args[i + 1]));
			}
			if (schema == null)
			{
				string dir = AppContext.BaseDirectory;
				while (dir != null && !File.Exists(Path.Combine(dir, "APS.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
				schema = Path.Combine(dir ?? ".", "003_APSAdministratorVIS", "Database");
			}
			bool create = !File.Exists(db);
			Engine e;
			try
			{
				e = new Engine(db);
				if (create) e.RunScripts(schema);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("SqlServer stand-in: cannot create " + db + " from " + schema + ": " + ex.Message);
				if (create) { SQLitePCL.raw.sqlite3_shutdown(); try { File.Delete(db); } catch (IOException) { } }
				return 1;
			}
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			try { l.Start(); }
			catch (SocketException ex)
			{
				Console.Error.WriteLine("SqlServer stand-in: cannot listen on 127.0.0.1," + port + ": " + ex.Message);
				return 1;
			}
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + " (database " + Path.GetFullPath(db) + ")");
			int spid = 51;
			while (true)
			{
				Socket s = l.AcceptSocket();
				s.NoDelay = true;
				TdsSession ts = new TdsSession(s, e, spid++);
				new Thread(ts.Run) { IsBackground = true }.Start();
			}
		}
	}
}
