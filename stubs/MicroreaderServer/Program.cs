// Stand-in for the card-reader (microreader) server that MicroreaderClient connects to; not the
// real server. It listens on 127.0.0.1 and sends every connected client the lines it is given:
// the messages on its command line (to each client as it connects) and each line typed on its
// standard input. A line is "CARD <hex>" (a card code, up to 16 hex digits) or
// "DOC <type>|<subtype>|<state>|<number>|<last name>|<first name>" (a scanned ID document);
// a line of hex digits alone is sent as "CARD <hex>".
// Usage: mono MicroreaderServer.exe [--port 10001] ["CARD 0000000012345678" ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MicroreaderServer
{
	static class Program
	{
		static readonly List<StreamWriter> _clients = new List<StreamWriter>();
		static readonly List<string> _initial = new List<string>();

		static int Main(string[] args)
		{
			int port = 10001;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
					port = int.Parse(args[++i]);
				else
					_initial.Add(ToLine(args[i]));
			}

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			// a restarted stand-in can take the port again while the old connections linger
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			Console.WriteLine("Microreader stand-in listening on 127.0.0.1:" + port);
			new Thread(() => Accept(listener)) { IsBackground = true }.Start();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
					Send(ToLine(line));
			}
			// standard input closed: keep serving the command-line messages until killed
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		static string ToLine(string text)
		{
			text = text.Trim();
			ulong code;
			if (text.Length > 0 && text.Length <= 16 && ulong.TryParse(text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
				return "CARD " + text;
			return text;
		}

		static void Accept(TcpListener listener)
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
				lock (_clients)
				{
					try
					{
						foreach (string line in _initial)
							writer.WriteLine(line);
						_clients.Add(writer);
						Console.WriteLine("client connected " + client.Client.RemoteEndPoint);
					}
					catch (IOException)
					{
						client.Close();
					}
				}
			}
		}

		static void Send(string line)
		{
			lock (_clients)
			{
				foreach (StreamWriter writer in _clients.ToArray())
				{
					try
					{
						writer.WriteLine(line);
					}
					catch (Exception)
					{
						_clients.Remove(writer);
					}
				}
				Console.WriteLine("sent to " + _clients.Count + " client(s): " + line);
			}
		}
	}
}
