using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using APS400.BaseTypes;
using APS400.LogFile;

namespace APS400.DeviceInterface
{
	public enum CommunicationLineStatus
	{
		Closed,
		Opened,
		Closing
	}

	/// <summary>
	/// Base of a communication line (SerialLine). It holds the line's settings (001's COM/LAN
	/// element), the devices bound to it, hands their packets to the sending loop one device after
	/// another, and passes each reply, timeout and error back to the device that sent the packet.
	/// More than MaxTimeouts timeouts in a row, or a line that fails to open, restart the line
	/// after LineRestartDelay.
	/// </summary>
	public class CommunicationLine
	{
		protected APS400LogFile _logFile;
		protected PacketType _packetType = PacketType.Advanced8Bits;
		protected List<Device> _devices = new List<Device>();
		protected TimeSpan _responseTimeout = TimeSpan.FromMilliseconds(750);
		protected TimeSpan _lineRestartDelay = TimeSpan.FromSeconds(20);
		protected volatile bool _canSend;
		protected volatile bool _stop;
		protected volatile bool _stopped;
		protected long _txCounter;
		protected long _rxCounter;

		private byte _lineID;
		private int _maxTimeouts = 10;
		private bool _bypass;
		private int _nextDevice;
		private int _timeoutsInRow;
		private volatile bool _restarting;
		private Thread _restartThread;

		public byte LineID
		{
			get { return _lineID; }
		}
		public PacketType PacketType
		{
			get { return _packetType; }
		}
		public List<Device> Devices
		{
			get { return _devices; }
		}
		public CommunicationLineStatus Status { get; set; } = CommunicationLineStatus.Closed;

		public CommunicationLine()
		{
		}

		public CommunicationLine(byte lineID, APS400LogFile logFile)
		{
			_lineID = lineID;
			_logFile = logFile;
		}

		public virtual string GetDescription()
		{
			return string.Format("Communication line (ID = {0}, ProtocolType = {1})", _lineID, _packetType);
		}

		/// <summary>
		/// Reads the line settings from a COM or LAN element in 001's format and creates the devices
		/// given as its child elements. A device whose LineID is another line's is not bound.
		/// </summary>
		/// <returns>Count of devices bound to the line.</returns>
		public virtual int LoadConfigurationNode(XmlNode cfg)
		{
			LineCfg lineCfg = (LineCfg)COMCfg.Parse(cfg) ?? LANCfg.Parse(cfg);
			if (lineCfg == null)
				throw new Exception(string.Format(@"Unknown communication line element ""{0}"".", cfg.Name));
			if (cfg.Attributes["LineID"] != null)
				_lineID = (byte)lineCfg.LineID;
			_packetType = lineCfg.ProtocolType;
			_responseTimeout = TimeSpan.FromMilliseconds(lineCfg.ResponseTimeout);
			_lineRestartDelay = TimeSpan.FromSeconds(lineCfg.LineRestartDelay);
			_maxTimeouts = lineCfg.MaxTimeouts;
			_bypass = lineCfg.Bypass;

			_devices.Clear();
			foreach (XmlNode n in cfg.ChildNodes)
			{
				if (n.NodeType != XmlNodeType.Element)
					continue;
				Device dev = CreateDevice(n.Name);
				if (dev == null)
				{
					_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format(@"Communication line (ID = {0}) - unknown device element ""{1}""", _lineID, n.Name)));
					continue;
				}
				if (dev.LoadConfigurationNode(n) != _lineID)
				{
					_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("Communication line (ID = {0}) - device bound to another line: {1}", _lineID, dev.GetDescription())));
					continue;
				}
				if (dev is DeviceAPSminiPlusReader)
					((DeviceAPSminiPlusReader)dev).Line = this;
				_devices.Add(dev);
				_logFile.Add(new APS400LogItem(EventLevel.Information, this, dev.GetDescription()));
			}
			return _devices.Count;
		}

		private Device CreateDevice(string elementName)
		{
			switch (elementName)
			{
				case "APS400Controller": return new DeviceAPS400Controller(_logFile);
				case "APSminiReader": return new DeviceAPSminiReader(_logFile);
				case "APSminiPlusReader": return new DeviceAPSminiPlusReader(_logFile);
				case "CRT571": return new DeviceCRT571(_logFile);
				case "JA121T": return new DeviceJA121T(_logFile);
			}
			return null;
		}

		public virtual void Open()
		{
			_logFile.Add(new APS400LogItem(EventLevel.Information, this, GetDescription()));
			_timeoutsInRow = 0;
			_canSend = false;
			_stop = false;
			_stopped = false;
		}

		/// <summary>
		/// Tells the devices they are disconnected. A Close by the host also cancels a pending restart.
		/// </summary>
		public virtual void Close()
		{
			if (Thread.CurrentThread != _restartThread)
				_restarting = false;
			foreach (Device dev in _devices)
				dev.Disconnected();
		}

		/// <summary>
		/// The next packet to send: devices are asked in turn, starting after the one that sent last,
		/// until one has something to send. Null when none has, or when the line is bypassed.
		/// </summary>
		protected Packet GetPacket(PacketType packetType)
		{
			if (_bypass)
				return null;
			Device[] devices;
			lock (_devices)
				devices = _devices.ToArray();
			for (int i = 0; i < devices.Length; i++)
			{
				int index = (_nextDevice + i) % devices.Length;
				Packet p = null;
				try
				{
					p = devices[index].GetPacket(packetType);
				}
				catch (Exception ex)
				{
					_logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, devices[index], "GetPacket: " + ex.Message));
				}
				if (p != null)
				{
					_nextDevice = (index + 1) % devices.Length;
					_txCounter++;
					return p;
				}
			}
			return null;
		}

		/// <summary>
		/// A complete reply: a good one goes to the device's SetPacket, one with a wrong checksum to
		/// its Error.
		/// </summary>
		protected void _OnPacket(CommunicationLine sender, Packet packet)
		{
			_rxCounter++;
			_timeoutsInRow = 0;
			try
			{
				if (packet.Status == Packet.PacketStatus.InvalidSum)
				{
					_logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("Communication line (ID = {0}) - invalid checksum from address {1}", _lineID, packet.Address)));
					packet.Sender.Error(packet);
				}
				else
					packet.Sender.SetPacket(packet);
			}
			catch (Exception ex)
			{
				_logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, packet.Sender, "SetPacket: " + ex.Message + "\r\n" + ex.StackTrace));
			}
		}

		protected void _OnTimeout(CommunicationLine sender, Packet packet)
		{
			try
			{
				packet.Sender.Timeout(packet);
			}
			catch (Exception ex)
			{
				_logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, packet.Sender, "Timeout: " + ex.Message));
			}
			if (++_timeoutsInRow > _maxTimeouts)
			{
				_logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format("Communication line (ID = {0}) - {1} timeouts in a row, restarting", _lineID, _timeoutsInRow)));
				_timeoutsInRow = 0;
				Restart();
			}
		}

		protected void _OnError(CommunicationLine sender, Packet packet)
		{
			if (packet == null || packet.Sender == null)
				return;
			try
			{
				packet.Sender.Error(packet);
			}
			catch (Exception ex)
			{
				_logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, packet.Sender, "Error: " + ex.Message));
			}
		}

		/// <summary>
		/// The line could not be opened: it is tried again after LineRestartDelay.
		/// </summary>
		protected void _OnFault(CommunicationLine sender, object reason)
		{
			Restart();
		}

		private void Restart()
		{
			if (_restarting || Status == CommunicationLineStatus.Closing)
				return;
			_restarting = true;
			// The line is closed and opened again once the delay has passed; meanwhile it stays as it
			// is, so the Open that reported a fault has long returned.
			_restartThread = new Thread(() =>
			{
				Thread.Sleep(_lineRestartDelay);
				if (_restarting)
				{
					Close();
					_restarting = false;
					Open();
				}
			});
			_restartThread.IsBackground = true;
			_restartThread.Name = "Line restart";
			_restartThread.Start();
		}
	}
}
