/*
 * Unit tests of the device layer with no hardware: each test loads a device or line from an XML
 * node, takes the request packet it builds with GetPacket, feeds it a reply framed by Frames
 * (Asimp, Anet, Crt or ASCII text) and passes the packet back with SetPacket. The results are read
 * from the events the device raises, from the next packet it builds, or from its status. Commands
 * enter through SetCommand as bytes carrying a marker, the SystemID, the HWAddress, the request
 * type and then its parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using APS400.BaseTypes;
using APS400.DeviceInterface;
using APS400.LogFile;
using APSAdministrator.DeviceStatus;
using Xunit;
using static APS.Tests.DeviceInterface.Frames;

namespace APS.Tests.DeviceInterface
{
	// Each device builds its request the way the line asks for it and handles the stand-in's reply.
	public class DeviceJobTests
	{
		/// <summary>
		/// Card code carried in each controller record; CardString is expected to list these bytes
		/// as hex in this order.
		/// </summary>
		static readonly byte[] Card = { 0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 };

		/// <summary>
		/// Controller record: the leading four bytes hold 60, the reader at offset 4 becomes
		/// DeviceID, the event at offset 6 becomes EventID, then the eight card bytes and two
		/// closing zero bytes.
		/// </summary>
		static byte[] Record(byte reader, byte eventId)
		{
			List<byte> r = new List<byte> { 0, 0, 0, 60, reader, 0, eventId, 0 };
			r.AddRange(Card);
			r.AddRange(new byte[] { 0, 0 });
			return r.ToArray();
		}

		static DeviceAPS400Controller Controller()
		{
			DeviceAPS400Controller c = new DeviceAPS400Controller(Log());
			c.LoadConfigurationNode(Node("<APS400Controller HWAddress='1' LineID='1' AuthType='Online' />"));
			return c;
		}

		[Fact]
		public void ControllerRecordBecomesAnEvent()
		{
			DeviceAPS400Controller c = Controller();
			Event got = null;
			c.OnEvent += (s, e) => got = e;

			// The request starts with the Asimp frame start 0xAA followed by the configured
			// HWAddress 1.
			Packet p = c.GetPacket(PacketType.Advanced8Bits);
			Assert.Equal(new byte[] { 0xAA, 1 }, new[] { p.GetTxBytes()[0], p.GetTxBytes()[1] });
			// Reply type 0x01 carries a stored event record; AddRxBytes returns true once the
			// whole frame is in.
			Assert.True(p.AddRxBytes(Asimp(1, 0x01, Record(2, 0x01))));
			c.SetPacket(p);

			Assert.Equal(2, got.DeviceID);
			Assert.Equal(1, got.EventID);
			Assert.Equal("8877665544332211", got.CardString);
			Assert.Equal(new DateTime(1969, 12, 31, 16, 1, 0), got.EventDateTime);
			Assert.True(c.IsCardEvent(got));
		}

		[Fact]
		public void ControllerOnlineAuthorizationIsAnsweredWith7D()
		{
			DeviceAPS400Controller c = Controller();
			c.OnAuthRequest += (s, r) => { r.Result = 1; r.Device.AuthResult(r); };

			Packet p = c.GetPacket(PacketType.Advanced8Bits);
			// Reply type 0x02 is an online authorization request for reader 3, which raises
			// OnAuthRequest; the handler answers through AuthResult.
			p.AddRxBytes(Asimp(1, 0x02, Record(3, 0)));
			c.SetPacket(p);

			Packet answer = c.GetPacket(PacketType.Advanced8Bits);
			Assert.Equal(0x7d, answer.TxType);
			// The answer names the asking reader (3) and the result the handler set (1).
			Assert.Equal(new byte[] { 3, 1 }, answer.TxData);
		}

		[Fact]
		public void MiniReaderReportsConnectedThenAValidCard()
		{
			DeviceAPSminiReader r = new DeviceAPSminiReader(Log());
			r.LoadConfigurationNode(Node("<APSminiReader HWAddress='2' LineID='1' SystemID='10' />"));
			List<Event> events = new List<Event>();
			r.OnEvent += (s, e) => events.Add(e);

			Packet p = r.GetPacket(PacketType.Standard8Bits);
			Assert.Equal((byte)DeviceAPSminiReader.APSminiRequests.StatusRequest, p.TxType);
			p.GetTxBytes();
			// An all-zero status reply gives event 0, the first entry in events, before any card
			// is reported.
			p.AddRxBytes(Anet(2, 0xB5, new byte[11]));
			r.SetPacket(p);
			p.ClearRxBuffer();
			// Status with event code 0x01, card bytes 12 34 56 78 (padded to 16 hex digits in
			// CardString), then 0x80 and key code 4.
			p.AddRxBytes(Anet(2, 0xB5, 0x01, 0, 0, 0, 0, 0x12, 0x34, 0x56, 0x78, 0x80, 4));
			r.SetPacket(p);

			Assert.Equal(new byte[] { 0x00, 0x01 }, new[] { events[0].EventID, events[1].EventID });
			Assert.Equal(10, events[1].SystemID);
			Assert.Equal("0000000012345678", events[1].CardString);
			Assert.Equal(4, events[1].KeyCode);

			// The card leaves, then an unknown card (event code 0x03) comes.
			p.ClearRxBuffer();
			// The same packet is reused, so its receive buffer is cleared before each new reply.
			p.AddRxBytes(Anet(2, 0xB5, new byte[11]));
			r.SetPacket(p);
			p.ClearRxBuffer();
			p.AddRxBytes(Anet(2, 0xB5, 0x03, 0, 0, 0, 0, 0x12, 0x34, 0x56, 0x78, 0x80, 4));
			r.SetPacket(p);
			Assert.Equal((byte)DeviceAPSminiReader.APSminiEvents.Unknown, events[2].EventID);
		}

		[Fact]
		public void MiniPlusEventIsDeletedAfterItIsRead()
		{
			DeviceAPSminiPlusReader r = new DeviceAPSminiPlusReader(Log());
			r.LoadConfigurationNode(Node("<APSminiPlusReader HWAddress='3' LineID='1' SystemID='20' />"));
			Event got = null;
			r.OnEvent += (s, e) => got = e;

			Packet p = r.GetPacket(PacketType.Advanced8Bits);
			// Event code 1, time 10 (expected as 00:00:10 on 1970-01-01), card bytes 8 down to 1
			// and key code 9.
			p.AddRxBytes(Asimp(3, 1, 0x01, 0, 0, 0, 10, 8, 7, 6, 5, 4, 3, 2, 1, 9));
			r.SetPacket(p);
			Thread.Sleep(50);

			Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 10), got.EventDateTime);
			Assert.Equal("0807060504030201", got.CardString);
			Assert.Equal(9, got.KeyCode);
			// Once the event has been read, the next request deletes it from the reader.
			Assert.Equal((byte)DeviceAPSminiPlusReader.RequestTypes.DeleteEvent, r.GetPacket(PacketType.Advanced8Bits).TxType);
		}

		[Fact]
		public void MiniPlusSetsTheClockWithMondayAsDayOne()
		{
			DeviceAPSminiPlusReader r = new DeviceAPSminiPlusReader(Log());
			r.LoadConfigurationNode(Node("<APSminiPlusReader HWAddress='3' LineID='1' SystemID='20' />"));
			// Bytes 2 and 3 address SystemID 20 and HWAddress 3; the zero parameters leave the
			// date to the device.
			Assert.True(r.SetCommand(new byte[] { 0, 0xBB, 20, 3, (byte)DeviceAPSminiPlusReader.RequestTypes.SetDateTime, 0, 0, 0, 0, 0, 0, 0 }, 0, 0, false));

			Packet p = null;
			// Polls up to three packets, 30 ms apart, because other requests may come before the
			// queued SetDateTime.
			for (int i = 0; i < 3 && (p == null || p.TxType != (byte)DeviceAPSminiPlusReader.RequestTypes.SetDateTime); i++, Thread.Sleep(30))
				p = r.GetPacket(PacketType.Advanced8Bits);
			// DayOfWeek counts Sunday as 0, while the reader expects Monday = 1 up to Sunday = 7;
			// for example Sunday is sent as 7.
			Assert.Equal((int)DateTime.Now.DayOfWeek == 0 ? 7 : (int)DateTime.Now.DayOfWeek, p.TxData[3]);

			// A card write that timed out is sent again before the delete of that card queued after it.
			byte set = (byte)DeviceAPSminiPlusReader.RequestTypes.SetCardSmart, delete = (byte)DeviceAPSminiPlusReader.RequestTypes.DeleteCardSmart;
			r.SetCommand(new byte[] { 0, 0xBB, 20, 3, set, 1, 2, 3, 4 }, 0, 0, false);
			r.SetCommand(new byte[] { 0, 0xBB, 20, 3, delete, 1, 2, 3, 4 }, 0, 0, false);
			Func<Packet> nextCard = () =>
			{
				Packet q = null;
				// Skips packets other than the card write or delete, for at most five tries.
				for (int i = 0; i < 5 && (q == null || (q.TxType != set && q.TxType != delete)); i++, Thread.Sleep(30))
					q = r.GetPacket(PacketType.Advanced8Bits);
				return q;
			};
			// The first card packet is the write; timing it out must put it back ahead of the
			// delete queued after it.
			r.Timeout(nextCard());
			Assert.Equal(set, nextCard().TxType);
			Assert.Equal(delete, nextCard().TxType);
		}

		[Fact]
		public void Crt571InitializesThenIssuesACardToTheRFPosition()
		{
			DeviceCRT571 d = new DeviceCRT571(Log());
			d.LoadConfigurationNode(Node("<CRT571 HWAddress='1' LineID='3' SystemID='40' InitializationType='CaptureToBin' />"));
			List<byte> events = new List<byte>();
			d.OnEvent += (s, e) => events.Add(e.EventID);

			PacketCRT571 init = (PacketCRT571)d.GetPacket(PacketType.CRT571);
			Assert.Equal(new byte[] { PacketCRT571.CM_Initialize, PacketCRT571.PM_Initialize_CaptureToBin }, new[] { init.TxType, init.TxParameter });
			init.GetTxBytes();
			// Reply with message type 0x50, command 0x30, parameter 0x31 and three data bytes,
			// acknowledged and closed with ETX and BCC.
			Assert.True(init.AddRxBytes(Crt(1, 0x50, 0x30, 0x31, 0x30, 0x32, 0x30)));
			d.SetPacket(init);

			// Issue-card command addressed to SystemID 40, HWAddress 1; the issue is carried out
			// as a card move to the RF position.
			Assert.True(d.SetCommand(new byte[] { 0, 0xD0, 40, 1, PacketCRT571.CM_IssueCard, 0x30 }, 0, 7, false));
			PacketCRT571 move = (PacketCRT571)d.GetPacket(PacketType.CRT571);
			Assert.Equal(new byte[] { PacketCRT571.CM_CardMove, PacketCRT571.PM_CardMove_RFCardPos }, new[] { move.TxType, move.TxParameter });
			Assert.Equal(new byte[] { 0x00, 0x9B, 0xE6 }, events.ToArray());

			// Replies that keep timing out while connected are reported as problems.
			for (int i = 0; i < d.MaxCommLostEvents; i++)
				d.Timeout(move);
			Assert.Equal(DeviceStatus.Problems, d.GetDeviceStatus());
		}

		[Fact]
		public void Ja121tSetCarriesTheUserCodeAndSectionStatesAreReported()
		{
			DeviceJA121T d = new DeviceJA121T(Log());
			d.LoadConfigurationNode(Node("<JA121T HWAddress='1' LineID='2' SystemID='30' UserCode='1234' />"));
			byte[] status = null;
			d.OnStatusData += (s, data) => status = data;

			Assert.True(d.SetCommand(new byte[] { 0, 0xCC, 30, 0, (byte)PacketTextJA121.RequestTypes.SET, 1 }, 0, 0, false));
			PacketTextJA121 set = (PacketTextJA121)d.GetPacket(PacketType.Text_JA121T);
			// The configured UserCode prefixes each text command, and each line ends with CR LF.
			Assert.Equal("1234 SET 1\r\n", Encoding.ASCII.GetString(set.GetTxBytes()));
			Assert.True(set.AddRxBytes(Encoding.ASCII.GetBytes("STATE 1 ARMED\r\nOK\r\n")));
			Assert.Equal(PacketTextJA121.ResponseStatuses.OK, set.ResponseStatus);
			d.SetPacket(set);

			// The HFLAGS packet is built by the test, so the section states are parsed without a
			// request from the device.
			PacketTextJA121 flags = new PacketTextJA121(d, 1, PacketTextJA121.RequestTypes.HFLAGS, null, null);
			flags.GetTxBytes();
			flags.AddRxBytes(Encoding.ASCII.GetBytes("S1:2 000000000\r\nS2:1 000000000\r\nOK\r\n"));
			d.SetPacket(flags);
			// Status data starts with 0x03 and the SystemID 30, then the states of sections 1 and
			// 2 from the S1:2 and S2:1 lines.
			Assert.Equal(new byte[] { 0x03, 30, 2, 1 }, new[] { status[0], status[1], status[2], status[3] });
		}

		/// <summary>
		/// Device that only counts the timeouts and disconnects the line reports to it.
		/// </summary>
		class FakeDevice : Device
		{
			public int Timeouts, Disconnects;
			public FakeDevice(APS400LogFile log, byte address) : base(log, address) { }
			/// <summary>
			/// Each packet names this device as Sender, which shows which device the line asked.
			/// </summary>
			public override Packet GetPacket(PacketType packetType) { return new PacketAnet(this, HWAddress, 1, new byte[0]); }
			public override void Timeout(Packet packet) { Timeouts++; }
			public override void Disconnected() { Disconnects++; }
		}

		class TestLine : CommunicationLine
		{
			/// <summary>
			/// A zero restart delay lets a restart happen within the short sleeps of the test.
			/// </summary>
			public TestLine(APS400LogFile log) : base(1, log) { _lineRestartDelay = TimeSpan.Zero; }
			public void Add(Device d) { _devices.Add(d); }
			public Packet Next() { return GetPacket(PacketType.Standard8Bits); }
			public void TimedOut(Packet p) { _OnTimeout(this, p); }
		}

		[Fact]
		public void LineAsksDevicesInTurnAndRestartsAfterMaxTimeoutsInARow()
		{
			TestLine line = new TestLine(Log());
			FakeDevice a = new FakeDevice(Log(), 1), b = new FakeDevice(Log(), 2);
			line.Add(a);
			line.Add(b);

			// Devices are asked in turn and the turn wraps around: a, b, then a again.
			Assert.Same(a, line.Next().Sender);
			Assert.Same(b, line.Next().Sender);
			Packet p = line.Next();
			Assert.Same(a, p.Sender);

			for (int i = 0; i < 10; i++)   // the line restarts after more than 10 timeouts in a row
				line.TimedOut(p);
			// The sleep gives a restart time to occur, so the zero Disconnects shows none happened
			// after ten timeouts.
			Thread.Sleep(200);
			Assert.Equal(0, a.Disconnects);
			line.TimedOut(p);
			Thread.Sleep(200);
			// Every timeout reaches the device, and the eleventh in a row also disconnects it
			// once.
			Assert.Equal(11, a.Timeouts);
			Assert.Equal(1, a.Disconnects);
		}

		[Fact]
		public void LineLoadsItsSettingsAndOnlyTheDevicesBoundToIt()
		{
			SerialLine line = new SerialLine(0, Log());
			// ProtocolType 3 selects the JA121T text packets; only devices with LineID 1 and a
			// known element count, so the second JA121T and Unknown are skipped.
			int count = line.LoadConfigurationNode(Node(
				"<COM LineID='1' PortName='/dev/null' BaudRate='9600' ProtocolType='3'>" +
				"<JA121T HWAddress='1' LineID='1' SystemID='30' /><JA121T HWAddress='2' LineID='2' SystemID='31' />" +
				"<APSminiPlusReader HWAddress='3' LineID='1' SystemID='20' /><Unknown HWAddress='4' LineID='1' /></COM>"));

			Assert.Equal(2, count);
			Assert.Equal(1, line.LineID);
			Assert.Equal(PacketType.Text_JA121T, line.PacketType);
			// The mini plus reader is the second device loaded and is bound to this line.
			Assert.Same(line, ((DeviceAPSminiPlusReader)line.Devices[1]).Line);
			// A device without HWAddress throws exactly Exception, as Assert.Throws needs.
			Assert.Throws<Exception>(() => new DeviceJA121T(Log()).LoadConfigurationNode(Node("<JA121T LineID='1' />")));
		}
	}
}
