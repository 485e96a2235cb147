/*
 * Builds request frames with the device interface's packet classes and feeds reply bytes back to
 * them. Each test encodes a request with GetTxBytes and then pushes replies through AddRxBytes,
 * whose result tells whether a whole reply has arrived. It then reads Status, RxData and the
 * protocol's own response status. The tests call ClearRxBuffer before feeding another reply to the
 * same packet. The last tests cover the text form and client record of Event, and how controllers
 * and readers classify card events.
 */
using System;
using System.Linq;
using System.Text;
using APS400.DeviceInterface;
using Xunit;
using static APS.Tests.DeviceInterface.Frames;

namespace APS.Tests.DeviceInterface
{
	public class PacketTests
	{
		[Fact]
		public void AnetFrameSumsToZeroAndItsReplyIsParsedOrRejected()
		{
			PacketAnet p = new PacketAnet(null, 5, 0x71, new byte[] { 1, 2 });
			byte[] tx = p.GetTxBytes();
			Assert.Equal(new byte[] { 5, 2, 0x71, 1, 2 }, tx.Take(5).ToArray());
			// The two bytes after the first five are a little-endian value that brings the 16-bit
			// sum to zero. The first five bytes add up to 123 (0x7B), so the value is 0xFF85: 0x7B
			// + 0xFF85 = 0x10000.
			Assert.Equal(0, (tx.Take(5).Sum(b => b) + tx[5] + (tx[6] << 8)) & 0xffff);

			// Two bytes are not a whole reply, so AddRxBytes returns false. The rest of a reply
			// built by Anet, without its first two bytes, then completes it with status OK.
			Assert.False(p.AddRxBytes(new byte[] { 5, 3 }));
			Assert.True(p.AddRxBytes(Anet(5, 0x71, 9, 8).Skip(2).ToArray()));
			Assert.Equal(Packet.PacketStatus.OK, p.Status);
			Assert.Equal(new byte[] { 9, 8 }, p.RxData);

			byte[] bad = Anet(5, 0x71, 9, 8);
			// Flipping one bit in the fourth byte spoils the sum. The reply still counts as
			// complete, but with InvalidSum.
			bad[3] ^= 1;
			p.ClearRxBuffer();
			Assert.True(p.AddRxBytes(bad));
			Assert.Equal(Packet.PacketStatus.InvalidSum, p.Status);

			p.ClearRxBuffer();
			// A reply from address 6 to a request for address 5 raises an exception rather than
			// setting a status. Assert.Throws requires exactly the base Exception type.
			Assert.Throws<Exception>(() => p.AddRxBytes(Anet(6, 0x71, 9, 8)));
		}

		[Fact]
		public void AsimpEscapesFrameBytesBothWays()
		{
			PacketAsimp p = new PacketAsimp(null, 7, 0x10, new byte[] { 0xAA, 0x99 });
			byte[] tx = p.GetTxBytes();
			Assert.Equal(new byte[] { 0xAA, 7, 0x10, 2, 2, 0x99, 0x2A, 0x99, 0x19 }, tx.Take(9).ToArray());
			// 0xAA opens a frame, so no 0xAA may appear after the first byte; the 0xAA in the data
			// is sent in escaped form.
			Assert.DoesNotContain((byte)0xAA, tx.Skip(1));

			// The reply type 0x11 differs from the request's 0x10 and is kept in RxType. The data
			// comes back unescaped.
			Assert.True(p.AddRxBytes(Asimp(7, 0x11, 0xAA, 0x99, 1)));
			Assert.Equal(0x11, p.RxType);
			Assert.Equal(new byte[] { 0xAA, 0x99, 1 }, p.RxData);

			byte[] bad = Asimp(7, 0x11, 3);
			bad[bad.Length - 1] ^= 1;
			p.ClearRxBuffer();
			Assert.True(p.AddRxBytes(bad));
			Assert.Equal(Packet.PacketStatus.InvalidSum, p.Status);
		}

		[Fact]
		public void Crt571FrameHasLengthAndBccAndRepliesAreClassified()
		{
			PacketCRT571 p = new PacketCRT571(null, 1, 0x31, 0x30, null);
			// With no data, the frame carries 0x43 and the two command bytes. The length 0, 3
			// counts those three. The last byte is the XOR of every byte before it, the start byte
			// and 0x03 included.
			Assert.Equal(new byte[] { 0xF2, 1, 0, 3, 0x43, 0x31, 0x30, 0x03, 0xF2 ^ 1 ^ 3 ^ 0x43 ^ 0x31 ^ 0x30 ^ 0x03 }, p.GetTxBytes());

			// A lone 0x15 leaves the status at Sent. A lone 0x06 moves it to OK_WaitingForData,
			// and AddRxBytes still returns false until the data frame arrives.
			Assert.False(p.AddRxBytes(new byte[] { 0x15 }));
			Assert.Equal(Packet.PacketStatus.Sent, p.Status);
			p.ClearRxBuffer();
			Assert.False(p.AddRxBytes(new byte[] { 0x06 }));
			Assert.Equal(Packet.PacketStatus.OK_WaitingForData, p.Status);
			// Status byte 0x4E maps to ResponseStatuses.Error, and RxData holds only what follows
			// 0x31, 0x30.
			Assert.True(p.AddRxBytes(Crt(1, 0x4E, 0x31, 0x30, 0x41, 0x30).Skip(1).ToArray()));
			Assert.Equal(PacketCRT571.ResponseStatuses.Error, p.ResponseStatus);
			Assert.Equal(new byte[] { 0x41, 0x30 }, p.RxData);

			byte[] bad = Crt(1, 0x50, 0x31, 0x30, 0x30);
			bad[bad.Length - 1] ^= 1;
			p.ClearRxBuffer();
			Assert.True(p.AddRxBytes(bad));
			Assert.Equal(Packet.PacketStatus.InvalidSum, p.Status);
		}

		[Fact]
		public void Ja121TextCommandAndItsAnswerLine()
		{
			PacketTextJA121 p = new PacketTextJA121(null, 1, PacketTextJA121.RequestTypes.PGON, "77", new byte[] { 3, 12 });
			// The text command is the user code, the command name and each data byte in decimal,
			// separated by spaces and ended by CR LF.
			Assert.Equal("77 PGON 3 12\r\n", Encoding.ASCII.GetString(p.GetTxBytes()));
			Assert.True(PacketTextJA121.UserCodeRequired(PacketTextJA121.RequestTypes.PGON));
			Assert.False(PacketTextJA121.UserCodeRequired(PacketTextJA121.RequestTypes.STATE));

			// A STATE line does not answer a PGON request. An ERROR line ends the exchange: the
			// text after it selects the status, and a bare ERROR gives ERROR_UNKNOWN_COMMAND.
			Assert.False(p.AddRxBytes(Encoding.ASCII.GetBytes("STATE 1 ARMED\r\n")));
			Assert.True(p.AddRxBytes(Encoding.ASCII.GetBytes("ERROR: 3 NO_ACCESS\r\n")));
			Assert.Equal(PacketTextJA121.ResponseStatuses.ERROR_NO_ACCESS, p.ResponseStatus);
			p.ClearRxBuffer();
			p.AddRxBytes(Encoding.ASCII.GetBytes("ERROR\r\n"));
			Assert.Equal(PacketTextJA121.ResponseStatuses.ERROR_UNKNOWN_COMMAND, p.ResponseStatus);
		}

		[Fact]
		public void EventTextRoundTripAndClientRecord()
		{
			byte[] code;
			// Hex digits are read from the right into bytes, least significant first, and padded
			// to eight bytes: 1A2B3 gives B3, A2, 01. Seventeen digits do not fit and are refused.
			Assert.True(Event.TryParseCode("1A2B3", out code));
			Assert.Equal(new byte[] { 0xB3, 0xA2, 0x01, 0, 0, 0, 0, 0 }, code);
			Assert.False(Event.TryParseCode("12345678901234567", out code));

			Event e = new Event(null, 4, 5, 1, new byte[] { 0x34, 0x12 }, new DateTime(2024, 3, 1, 8, 30, 0), 7);
			// Card bytes 0x34, 0x12 are stored least significant first, so CardString prints 1234
			// padded to 16 hex digits.
			Assert.Equal("0000000000001234", e.CardString);
			Event back;
			Assert.True(Event.TryParse(e.ToString(), out back));
			Assert.Equal(new object[] { e.EventDateTime, (byte)4, (byte)5, (byte)1, e.CardString, (byte)7 },
				new object[] { back.EventDateTime, back.SystemID, back.DeviceID, back.EventID, back.CardString, back.KeyCode });
			Assert.False(Event.TryParse("x;4;5;1;;7", out back));

			byte[] rec = e.ToCommandForTCPClient();
			// Record layout: 0x01, then the system id; bytes 6 to 13 hold the time as an OLE
			// Automation double. Device id and event id follow as two bytes each, high byte first.
			// Then come eight card bytes, most significant first, and the key code in the last two
			// bytes.
			Assert.Equal(28, rec.Length);
			Assert.Equal(new byte[] { 0x01, 4, 0, 5, 0, 1 }, new[] { rec[0], rec[1], rec[14], rec[15], rec[16], rec[17] });
			Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0x12, 0x34, 0, 7 }, rec.Skip(18).ToArray());
			Assert.Equal(e.EventDateTime, DateTime.FromOADate(BitConverter.ToDouble(rec, 6)));

			byte[] t = { 0, 0, 0x0E, 0x10 };
			// Only the eight-hour difference between the APSminiPlus and MCA readings of the same
			// bytes is checked.
			Assert.Equal(TimeSpan.FromHours(8), Event.DateTimeFromAPSminiPlusEventBytes(t, 0) - Event.DateTimeFromMCAEventBytes(t, 0));
		}

		[Fact]
		public void CardEventClassification()
		{
			Assert.True(DeviceAPS400Controller.IsReaderCardEvent(0xFA));
			Assert.True(DeviceAPS400Controller.IsReaderCardEvent(0x09));
			Assert.False(DeviceAPS400Controller.IsReaderCardEvent(0x04));
			Assert.True(DeviceAPSminiPlusReader.IsCardEvent((int)DeviceAPSminiPlusReader.EventTypes.Invalid));
			Assert.False(DeviceAPSminiPlusReader.IsCardEvent(0x2000));

			DeviceAPS400Controller c = new DeviceAPS400Controller(Log());
			// With the same event 0x01, device 0xFC makes it a card event and device 0 does not.
			Assert.False(c.IsCardEvent(new Event(c, 1, 0, 0x01, null, DateTime.Now)));
			Assert.True(c.IsCardEvent(new Event(c, 1, 0xFC, 0x01, null, DateTime.Now)));
		}

		[Fact]
		public void RequestsShowTheCardMostSignificantByteFirst()
		{
			byte[] card = { 0x01, 0x02, 0, 0, 0, 0, 0, 0x80 };
			AuthRequest a = new AuthRequest(null, 1, 2, card, DateTime.Now, 0);
			// The array is least significant byte first; CardString, Uid and PrintRequest all
			// reverse it.
			Assert.Equal("8000000000000201", a.CardString);
			Assert.Equal(0x8000000000000201UL, a.Uid);
			Assert.Equal("8000000000000201", new PrintRequest(null, 1, 2, card, 0).CardString);

			CardMovement m = new CardMovement(5, CardMovement.Directions.Out);
			Assert.Null(m.CardRead);
			m.CardId = 42;
			Assert.NotNull(m.CardRead);
		}
	}
}
