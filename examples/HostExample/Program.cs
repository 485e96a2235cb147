using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using APS400.BaseTypes;
using APS400.DeviceInterface;
using APS400.LogFile;

namespace HostExample
{
	/// <summary>
	/// Does the host's part: reads lines and devices from a configuration in 001's format, opens the
	/// lines, prints what the devices report, answers authorization and print requests, sends each
	/// device kind its main command and prints the result that its driver reports, if it reports
	/// one. Usage: HostExample.exe config.xml [seconds] [log file]
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			string cfgFile = args.Length > 0 ? args[0] : "devices.xml";
			int seconds = args.Length > 1 ? int.Parse(args[1]) : 15;
			APS400LogFile log = new APS400LogFile(args.Length > 2 ? args[2] : "host-example.log");

			XmlDocument doc = new XmlDocument();
			doc.Load(cfgFile);
			List<SerialLine> lines = new List<SerialLine>();
			List<Device> devices = new List<Device>();
			foreach (XmlNode n in doc.DocumentElement.SelectNodes("COM"))
			{
				SerialLine line = new SerialLine(0, log);
				int count = line.LoadConfigurationNode(n);
				Print("line {0}: {1}, {2} device(s)", line.LineID, line.GetDescription(), count);
				foreach (Device dev in line.Devices)
				{
					Subscribe(dev, devices);
					devices.Add(dev);
					Print("  {0}", dev.GetDescription());
				}
				lines.Add(line);
			}

			foreach (SerialLine line in lines)
				line.Open();

			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				Thread.Sleep(1000);
				foreach (Device dev in devices)
					dev.ServerTimerTick();
				if (!_commandsSent && DateTime.Now > end.AddSeconds(-seconds / 2))
				{
					_commandsSent = true;
					foreach (Device dev in devices)
						SendMainCommand(dev);
				}
			}

			foreach (Device dev in devices)
				Print("{0}: status {1}", dev, dev.GetDeviceStatus());
			foreach (SerialLine line in lines)
				line.Close();
			return 0;
		}

		static void SendMainCommand(Device dev)
		{
			byte[] cmd = null;
			string what = null;
			if (dev is DeviceAPS400Controller)
			{
				cmd = new byte[] { dev.HWAddress, 0x6c };
				what = "read the clock (0x6C)";
			}
			else if (dev is DeviceAPSminiReader)
			{
				cmd = new byte[] { 0x00, 0xAA, ((DeviceAPSminiReader)dev).SystemID, dev.HWAddress, (byte)DeviceAPSminiReader.APSminiRequests.Reset };
				what = "reset";
			}
			else if (dev is DeviceAPSminiPlusReader)
			{
				cmd = new byte[] { 0x00, 0xBB, ((DeviceAPSminiPlusReader)dev).SystemID, dev.HWAddress, (byte)DeviceAPSminiPlusReader.RequestTypes.GetFirmwareVersion };
				what = "read the firmware version";
			}
			else if (dev is DeviceCRT571)
			{
				cmd = new byte[] { 0x00, 0xD0, ((DeviceCRT571)dev).SystemID, dev.HWAddress, PacketCRT571.CM_IssueCard, 0x30 };
				what = "issue a card";
			}
			else if (dev is DeviceJA121T)
			{
				cmd = new byte[] { 0x00, 0xCC, ((DeviceJA121T)dev).SystemID, 0x00, (byte)PacketTextJA121.RequestTypes.SET, 1 };
				what = "set section 1";
			}
			if (cmd != null)
				Print("{0}: command \"{1}\" {2}", dev, what, dev.SetCommand(cmd, 0, 1000 + dev.HWAddress, false) ? "queued" : "refused");
		}

		static bool _commandsSent;

		static void Subscribe(Device dev, List<Device> all)
		{
			dev.OnEvent += (s, e) => Print("{0}: event 0x{1:X2} (system {2}, device {3}, card {4}, {5:yyyy-MM-dd HH:mm:ss})", s, e.EventID, e.SystemID, e.DeviceID, e.CardString, e.EventDateTime);
			dev.OnStatusData += (s, data) =>
			{
				Print("{0}: status data {1} byte(s): {2}", s, data.Length, Hex(data, 12));
				// Results of the main commands: the controller reports its clock (08, address, 6C,
				// day, month, year, day of week, hour, minute, second), the JA-121T its sections
				// (03, SystemID, a byte a section). The readers' drivers report none for a reset or a
				// firmware read; the mini Plus reports its firmware with the configuration it reads.
				if (_commandsSent && s is DeviceAPS400Controller && data.Length == 10 && data[2] == 0x6c)
					Print("{0}: clock 20{3:00}-{2:00}-{1:00} {4:00}:{5:00}:{6:00}", s, data[3], data[4], data[5], data[7], data[8], data[9]);
				else if (_commandsSent && s is DeviceJA121T)
					Print("{0}: section 1 status {1}", s, data[2]);
			};
			dev.OnConfigurationRead += (s, data) => Print("{0}: configuration read, firmware {1}.{2:00}", s, data[1], data[2]);
			// The CRT-571 reports the end of an issue by clearing Issuing, once the card has left it.
			bool issuing = false;
			dev.OnDeviceStatusChanged += (s, d) =>
			{
				Print("{0}: device status changed: {1}", s, Hex(d.Data, 12));
				APSAdministrator.DeviceStatus.DeviceCRT571Status crt = ((Device)s).Status as APSAdministrator.DeviceStatus.DeviceCRT571Status;
				if (crt != null && issuing && !crt.Issuing)
					Print("{0}: card issue finished", s);
				issuing = crt != null && crt.Issuing;
			};
			dev.OnReconnectRequest += (s, e) => Print("{0}: reconnect requested", s);
			dev.OnUpdateDatabaseControlCommandStatus += (s, id, status, p) => Print("{0}: command {1} status {2} {3}", s, id, status, p);
			dev.OnUpdateCrtCardData += (s, d) => Print("{0}: card data uid {1:X}", s, d.Uid);
			dev.OnAuthRequest += (s, r) =>
			{
				Print("{0}: authorization request {1} -> granted", s, r);
				r.Result = 1;
				r.Device.AuthResult(r);
			};
			dev.OnPrintRequest += (s, r) =>
			{
				Print("{0}: print request card {1} (module {2}) -> one print command", s, r.CardString, r.ModuleId);
				r.Commands = new IPrintServices.PrintCommands();
				r.Commands.Commands.Add(new byte[] { 0x1B, 0x40 });
				r.Device.PrintResult(r);
			};
			// The host routes card reads of readers to the devices waiting for them (CRT-571).
			dev.OnCardFromStatus += (s, systemId, moduleId, uid, keyCode, permission) =>
			{
				Print("{0}: card {1:X16} read (system {2}, module {3}, key {4}, {5})", s, uid, systemId, moduleId, keyCode, permission);
				foreach (Device d in all)
					d.SetCardFromStatus(systemId, moduleId, uid, keyCode, permission);
			};
		}

		static string Hex(byte[] data, int max)
		{
			if (data == null) return "";
			string s = BitConverter.ToString(data, 0, Math.Min(max, data.Length)).Replace("-", " ");
			return data.Length > max ? s + " ..." : s;
		}

		static readonly object _lock = new object();
		static void Print(string format, params object[] args)
		{
			lock (_lock)
				Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + string.Format(format, args));
		}
	}
}
