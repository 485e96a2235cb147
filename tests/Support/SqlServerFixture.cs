/*
 * Starts the SqlServer project as a child dotnet process on a free loopback port, with a new
 * database file built from the schema folder. The constructor blocks until that port accepts TCP
 * connections, and Scalar then runs parameterised SQL against it. Dispose kills the process and
 * removes the file.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace APS.Tests.Support
{
	/// Starts the SQL Server stand-in (stubs/SqlServer) on a free port with a fresh database file created from 003_APSAdministratorVIS/Database.
	public class SqlServerFixture : IDisposable
	{
		private Process _process;

		public string ConnectionString { get; }
		public int Port { get; }
		public string DatabaseFile { get; }

		public SqlServerFixture()
		{
			string root = FindRoot();
			// Binding to port 0 lets the OS pick a free port, which is read and then released for
			// the child process to use.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			DatabaseFile = Path.Combine(Path.GetTempPath(), "aps-sql-" + Guid.NewGuid().ToString("N") + ".db");
			// With pooling off, each Scalar call opens and closes its own physical connection.
			ConnectionString = "Data Source=127.0.0.1," + Port + ";Initial Catalog=APS;User ID=sa;Password=sa;Pooling=false";
			string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
			string schema = Path.Combine(root, "003_APSAdministratorVIS", "Database");
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " --db \"" + DatabaseFile + "\" --schema \"" + schema + "\" --parent " + Process.GetCurrentProcess().Id);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			_process = Process.Start(psi);
			// Standard output is discarded but still drained, because an unread redirected pipe
			// can fill up and block the child. Standard error is forwarded with a prefix.
			_process.OutputDataReceived += (s, e) => { };
			_process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("SqlServer: " + e.Data); };
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			DateTime end = DateTime.Now.AddSeconds(60);
			// Polls every 100 ms for up to 60 seconds. It fails at once with the exit code if the
			// child dies.
			while (true)
			{
				if (_process.HasExited)
					throw new InvalidOperationException("SQL Server stand-in exited with code " + _process.ExitCode);
				try
				{
					using (TcpClient c = new TcpClient())
					{
						c.Connect(IPAddress.Loopback, Port);
						break;
					}
				}
				catch (SocketException)
				{
					if (DateTime.Now > end)
						throw new TimeoutException("SQL Server stand-in did not start on port " + Port);
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>Runs SQL on the stand-in (values as @p0, @p1, ...) and returns the first column of the first row.</summary>
		public object Scalar(string sql, params object[] values)
		{
			using (SqlConnection c = new SqlConnection(ConnectionString))
			{
				c.Open();
				SqlCommand cmd = new SqlCommand(sql, c);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				return cmd.ExecuteScalar();
			}
		}

		private static string FindRoot()
		{
			string dir = Path.GetDirectoryName(typeof(SqlServerFixture).Assembly.Location);
			// Walks up from the test assembly's folder to the first folder that holds APS.sln.
			while (dir != null && !File.Exists(Path.Combine(dir, "APS.sln")))
				dir = Path.GetDirectoryName(dir);
			if (dir == null)
				throw new DirectoryNotFoundException("APS.sln not found above " + typeof(SqlServerFixture).Assembly.Location);
			return dir;
		}

		public void Dispose()
		{
			try
			{
				if (_process != null && !_process.HasExited)
				{
					_process.Kill();
					_process.WaitForExit(5000);
				}
			}
			catch (InvalidOperationException) { }
			try { if (File.Exists(DatabaseFile)) File.Delete(DatabaseFile); } catch (IOException) { }
		}
	}
}
