using System;
using System.Collections.Concurrent;
using System.Threading;
using APS400nAdministrator.Core;
using Xunit;

namespace APS.Tests.Background
{
	public class MicroreaderClientTests : IDisposable
	{
		readonly int _port = StandIn.FreePort();
		readonly MicroreaderClient _client = new MicroreaderClient();
		readonly BlockingCollection<string> _cards = new BlockingCollection<string>();
		/// <summary>
		/// An AutoResetEvent clears itself when a wait succeeds, so each WaitOne needs a fresh
		/// Connected; the reconnect test counts on this.
		/// </summary>
		readonly AutoResetEvent _connected = new AutoResetEvent(false);
		readonly AutoResetEvent _disconnected = new AutoResetEvent(false);

		public MicroreaderClientTests()
		{
			_client.ServerAddress = "127.0.0.1";
			_client.ServerPort = _port;
			_client.Enabled = true;
			_client.OnCard += (s, code) => _cards.Add(code.ToString());
			_client.Connected += (s, e) => _connected.Set();
			_client.Disconnected += (s, e) => _disconnected.Set();
		}

		public void Dispose()
		{
			_client.Close();
		}

		string NextCard()
		{
			string code;
			// Null after ten seconds makes a missing card fail the assertion instead of blocking
			// the test.
			return _cards.TryTake(out code, 10000) ? code : null;
		}

		[Fact]
		public void CardFromTheReaderServerArrivesMaskedToTheCardLength()
		{
			// 32 bits keep the last 8 hex digits: FF00AA0012345678 becomes 0000000012345678, still
			// 16 characters.
			_client.CardLength = 32;
			using (StandIn server = new StandIn("MicroreaderServer", "--port " + _port))
			{
				_client.Open();
				Assert.True(_connected.WaitOne(10000));
				Assert.True(_client.ServerConnected);
				// Waiting for this line keeps the send after the server has seen the client.
				server.WaitFor("client connected");
				server.Send("CARD FF00AA0012345678");
				Assert.Equal("0000000012345678", NextCard());
			}
		}

		[Fact]
		public void ReconnectsAfterTheServerRestarts()
		{
			using (new StandIn("MicroreaderServer", "--port " + _port))
			{
				_client.Open();
				Assert.True(_connected.WaitOne(10000));
			}
			Assert.True(_disconnected.WaitOne(10000));
			Assert.False(_client.ServerConnected);
			using (StandIn server = new StandIn("MicroreaderServer", "--port " + _port))
			{
				Assert.True(_connected.WaitOne(10000));
				server.WaitFor("client connected");
				// Without the CARD prefix the line is still taken as a card code.
				server.Send("00000000CAFE0001");
				Assert.Equal("00000000CAFE0001", NextCard());
			}
		}

		[Fact]
		public void MalformedLinesAreDroppedAndTheConnectionStays()
		{
			using (StandIn server = new StandIn("MicroreaderServer", "--port " + _port))
			{
				_client.Open();
				server.WaitFor("client connected");
				// Non-hex digits, 20 hex digits, a DOC line with too few fields and an unknown
				// word must each be dropped without raising OnCard or closing the connection.
				server.Send("CARD 12G4");
				server.Send("CARD 00112233445566778899");
				server.Send("DOC P|<|CZE");
				server.Send("HELLO");
				server.Send("CARD 0000000000000042");
				Assert.Equal("0000000000000042", NextCard());
				// The queue is empty after the good card, so none of the bad lines produced a
				// card.
				Assert.Equal(0, _cards.Count);
				Assert.True(_client.ServerConnected);
			}
		}

		[Fact]
		public void DocumentLineRaisesOnPersonalDocument()
		{
			BlockingCollection<TF.PersonalDocuments.PersonalDocument> documents = new BlockingCollection<TF.PersonalDocuments.PersonalDocument>();
			_client.OnPersonalDocument += (s, d) => documents.Add(d);
			using (StandIn server = new StandIn("MicroreaderServer", "--port " + _port + " \"DOC P|<|CZE|99003853|NOVÁKOVÁ|JANA\""))
			{
				_client.Open();
				TF.PersonalDocuments.PersonalDocument document;
				Assert.True(documents.TryTake(out document, 10000));
				Assert.Equal('P', document.DocumentTypeChar);
				Assert.Equal("CZE", document.IssuingState);
				Assert.Equal("99003853", document.DocumentNumber);
				Assert.Equal("NOVÁKOVÁ", document.LastName);
				Assert.Equal("JANA", document.FirstName);
			}
		}
	}
}
