using System.Collections.Generic;
using System.IO;
using System.Xml;
using APS400.LogFile;

namespace APS.Tests.DeviceInterface
{
	/// <summary>
	/// Replies framed the way a device (and stubs/Devices/devices.py) sends them.
	/// </summary>
	static class Frames
	{
		public static APS400LogFile Log()
		{
			return new APS400LogFile(Path.GetTempFileName());
		}

		public static XmlNode Node(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		public static byte[] Asimp(byte addr, byte type, params byte[] data)
		{
			List<byte> body = new List<byte> { addr, type, (byte)data.Length, (byte)data.Length };
			body.AddRange(data);
			int cs = 0;
			foreach (byte b in body) cs -= b;
			body.Add((byte)cs);
			body.Add((byte)(cs >> 8));
			List<byte> frame = new List<byte> { 0xAA };
			foreach (byte b in body)
			{
				if (b == 0xAA || b == 0x99) { frame.Add(0x99); frame.Add((byte)(b - 0x80)); }
				else frame.Add(b);
			}
			return frame.ToArray();
		}

		// The length byte of a reply counts the type byte too.
		public static byte[] Anet(byte addr, byte type, params byte[] data)
		{
			List<byte> frame = new List<byte> { addr, (byte)(data.Length + 1), type };
			frame.AddRange(data);
			int cs = 0;
			foreach (byte b in frame) cs -= b;
			frame.Add((byte)cs);
			frame.Add((byte)(cs >> 8));
			return frame.ToArray();
		}

		// ACK, then STX, address, length, PMT/EMT, CM, PM, data, ETX, BCC.
		public static byte[] Crt(byte addr, byte mt, byte cm, byte pm, params byte[] data)
		{
			List<byte> body = new List<byte> { 0xF2, addr, 0, (byte)(data.Length + 3), mt, cm, pm };
			body.AddRange(data);
			body.Add(0x03);
			byte bcc = 0;
			foreach (byte b in body) bcc ^= b;
			body.Add(bcc);
			body.Insert(0, 0x06);
			return body.ToArray();
		}
	}
}
