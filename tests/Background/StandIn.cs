using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace APS.Tests.Background
{
	/// Runs one of the stand-ins of stubs/ (a net48 exe) under mono, with standard input open for writing.
	sealed class StandIn : IDisposable
	{
		readonly Process _process;
		readonly BlockingCollection<string> _output = new BlockingCollection<string>();

		public StandIn(string name, string arguments)
		{
			string dir = Path.GetDirectoryName(typeof(StandIn).Assembly.Location);
			// Climbs from the test assembly's folder until it finds the one holding APS.sln, the
			// root under which stubs lives.
			while (!File.Exists(Path.Combine(dir, "APS.sln")))
				dir = Path.GetDirectoryName(dir);
			string exe = Path.Combine(dir, "stubs", name, "bin", "Debug", "net48", name + ".exe");
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
			{
				UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
			};
			_process = Process.Start(psi);
			// A null Data marks the end of the stream and is not queued.
			_process.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Add(e.Data); };
			_process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(name + ": " + e.Data); };
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			// Every line contains the empty string, so this waits for the first output line, up to
			// 20 seconds.
			WaitFor("");
		}

		/// Waits for a line of the stand-in's output that contains the text.
		public void WaitFor(string text)
		{
			string line;
			// Lines read while waiting are consumed, including ones that do not match; the 20
			// second limit applies to each line, not to the whole wait.
			while (_output.TryTake(out line, 20000))
			{
				if (line.Contains(text))
					return;
			}
			throw new TimeoutException("no output \"" + text + "\" from the stand-in");
		}

		public void Send(string line)
		{
			_process.StandardInput.WriteLine(line);
			// Flushing hands the line over at once rather than leaving it buffered.
			_process.StandardInput.Flush();
		}

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			// The listener is stopped, so the port is free again when the caller uses it.
			l.Stop();
			return port;
		}

		public void Dispose()
		{
			try
			{
				if (!_process.HasExited)
				{
					_process.Kill();
					_process.WaitForExit(5000);
				}
			}
			catch (InvalidOperationException) { }
		}
	}
}
