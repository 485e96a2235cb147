using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// TCP client of the card-reader (microreader) server. Open starts a connection monitor thread
	/// that connects to ServerAddress:ServerPort, reads the server's lines and reconnects after a
	/// lost connection. Events are raised on that thread.
	/// Line protocol (UTF-8, one message a line):
	///   CARD &lt;hex&gt;                                        a card code, up to 16 hex digits
	///   DOC &lt;type&gt;|&lt;subtype&gt;|&lt;state&gt;|&lt;number&gt;|&lt;last name&gt;|&lt;first name&gt;   a scanned ID document
	/// Other lines are ignored.
	/// </summary>
	public class MicroreaderClient
	{
		public delegate void OnCardEventHandler(object sender, IDCardCode data);
		public delegate void OnPersonalDocumentEventHandler(object sender, TF.PersonalDocuments.PersonalDocument document);

		public event OnCardEventHandler OnCard;
		public event OnPersonalDocumentEventHandler OnPersonalDocument;
		public event EventHandler Connected;
		public event EventHandler Disconnected;

		const int ReconnectDelay = 1000;
		const int ConnectTimeout = 3000;

		readonly object _lock = new object();
		volatile Thread _thread;
		TcpClient _client;
		bool? _connected;

		public string ServerAddress { get; set; } = string.Empty;
		public int ServerPort { get; set; }
		public bool Enabled { get; set; }

		/// <summary>Number of valid bits of a card code; the received code is masked to them (0 = no mask).</summary>
		public byte CardLength { get; set; }

		public bool ServerConnected
		{
			get { return _connected == true; }
		}

		/// <summary>Starts the connection monitor thread. Does nothing when the reader is disabled or already open.</summary>
		public void Open()
		{
			lock (_lock)
			{
				if (!Enabled || _thread != null)
					return;
				_connected = null;
				_thread = new Thread(Monitor) { IsBackground = true, Name = "MicroreaderClient" };
				_thread.Start();
			}
		}

		/// <summary>Stops the monitor thread and drops the connection.</summary>
		public void Close()
		{
			Thread thread;
			lock (_lock)
			{
				thread = _thread;
				_thread = null;
				if (_client != null)
					_client.Close();
			}
			if (thread != null && thread != Thread.CurrentThread)
				thread.Join(ConnectTimeout + ReconnectDelay);
			_connected = null;
		}

		/// <summary>False once Close (or a later Open) has replaced the thread running the monitor.</summary>
		bool Running
		{
			get { return _thread == Thread.CurrentThread; }
		}

		void Monitor()
		{
			while (Running)
			{
				TcpClient client = new TcpClient();
				try
				{
					lock (_lock)
					{
						if (!Running)
							break;
						_client = client;
					}
					IAsyncResult ar = client.BeginConnect(ServerAddress, ServerPort, null, null);
					if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeout))
						throw new SocketException((int)SocketError.TimedOut);
					client.EndConnect(ar);
					SetConnected(true);

					using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
					{
						string line;
						while (Running && (line = reader.ReadLine()) != null)
							ProcessLine(line);
					}
				}
				catch (Exception)
				{
					// a refused, timed out or broken connection is retried after ReconnectDelay
				}
				finally
				{
					client.Close();
				}
				if (!Running)
					break;
				SetConnected(false);
				for (int i = 0; i < ReconnectDelay / 50 && Running; i++)
					Thread.Sleep(50);
			}
		}

		void SetConnected(bool connected)
		{
			if (_connected == connected)
				return;
			_connected = connected;
			EventHandler handler = connected ? Connected : Disconnected;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>Parses one protocol line and raises its event; malformed lines are dropped.</summary>
		void ProcessLine(string line)
		{
			line = line.Trim();
			int space = line.IndexOf(' ');
			if (space < 0)
				return;
			string command = line.Substring(0, space).ToUpperInvariant();
			string data = line.Substring(space + 1).Trim();

			if (command == "CARD")
			{
				ulong code;
				if (data.Length == 0 || data.Length > 16 || !ulong.TryParse(data, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
					return;
				if (CardLength > 0 && CardLength < 64)
					code &= ((ulong)1 << CardLength) - 1;
				OnCardEventHandler handler = OnCard;
				if (handler != null)
					handler(this, new IDCardCode(code));
			}
			else if (command == "DOC")
			{
				string[] f = data.Split('|');
				if (f.Length != 6 || f[0].Length != 1 || f[1].Length > 1 || f[3].Trim().Length == 0)
					return;
				TF.PersonalDocuments.PersonalDocument document = new TF.PersonalDocuments.PersonalDocument(
					f[0][0], f[1].Length == 1 ? f[1][0] : '<', f[2].Trim(), f[3].Trim(), f[4].Trim(), f[5].Trim());
				OnPersonalDocumentEventHandler handler = OnPersonalDocument;
				if (handler != null)
					handler(this, document);
			}
		}
	}
}
