/*
 * Runs a minimal SMTP server on a loopback port on a background thread and points MailSettings at
 * it, so the EHS functions in Mailing hold real SMTP sessions whose lines are recorded. The
 * constructor starts the listener before writing its port into MailSettings and adds a responsible
 * person with an e-mail address. Contract makes that person both the responsible person and a
 * member, so the person is always a recipient. Each test instance gets its own listener and its
 * own empty session log. Dispose stops the listener, which ends Serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using APS.Tests.Support;
using Xunit;

namespace APS.Tests.DataPart2
{
	public class MailTests : IClassFixture<SqlServerFixture>, IDisposable
	{
		private readonly SqlServerFixture _fixture;
		private readonly TcpListener _listener;
		private readonly Thread _thread;
		/// <summary>
		/// Written by the server thread and read by the test thread, always under a lock on the
		/// builder itself.
		/// </summary>
		private readonly StringBuilder _session = new StringBuilder();
		private int _responsible;

		public MailTests(SqlServerFixture fixture)
		{
			_fixture = fixture;
			// Port 0 lets the system choose a free port; the chosen port is read back from
			// LocalEndpoint when MailSettings is written.
			_listener = new TcpListener(IPAddress.Loopback, 0);
			_listener.Start();
			// A background thread does not keep the test process alive if Serve is still blocked
			// in AcceptTcpClient.
			_thread = new Thread(Serve) { IsBackground = true };
			_thread.Start();
			// Earlier settings are removed so that the mailer can find only this row.
			Sql.Scalar(fixture, "delete from MailSettings");
			Sql.Scalar(fixture, "insert into MailSettings (SmtpServer, SmtpPort, Odesilatel) values (N'127.0.0.1', @p0, N'vratnice@example.com')", ((IPEndPoint)_listener.LocalEndpoint).Port);
			_responsible = Sql.Insert(fixture, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, EMail, Expirace) values (1, N'Veselý', N'Petr', N'vesely@example.com', @p0)", DateTime.Now.AddYears(1));
		}

		/// A plain SMTP server: accepts one session at a time and records every line it is sent.
		private void Serve()
		{
			// Stopping the listener makes AcceptTcpClient throw, and the catch then ends the
			// thread quietly.
			try
			{
				while (true)
				{
					using (TcpClient client = _listener.AcceptTcpClient())
					using (NetworkStream stream = client.GetStream())
					using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
					using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
					{
						// The client waits for this greeting before it sends its first command.
						writer.WriteLine("220 localhost");
						bool data = false;
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							lock (_session)
								_session.AppendLine(line);
							// Inside the message body, lines are only recorded; a line holding
							// just "." ends the body and gets 250.
							if (data)
							{
								if (line == ".")
								{
									data = false;
									writer.WriteLine("250 OK");
								}
							}
							else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
							{
								data = true;
								writer.WriteLine("354 go on");
							}
							else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
							{
								writer.WriteLine("221 bye");
								break;
							}
							else
							{
								// Every other command, such as MAIL FROM or RCPT TO, is accepted
								// with 250.
								writer.WriteLine("250 OK");
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private string Session
		{
			// Returns a snapshot taken under the lock, so a test can search it while the server
			// keeps writing.
			get { lock (_session) return _session.ToString(); }
		}

		private int Contract(DateTime memberTo)
		{
			// The responsible person is the one created in the constructor, so the contract mails
			// go to that address.
			int id = Sql.Insert(_fixture, "insert into EHSContract (Nazev, Od, Id_Strom, Id_OdpovednaOsoba, Id_Trasa) values (N'Montáž', @p0, 1, @p1, 1)", DateTime.Now.AddDays(-1), _responsible);
			Sql.Scalar(_fixture, "insert into EhsNavsteva_Osoba (Id_EHSContract, Id_Osoba, Od, Do) values (@p0, @p1, @p2, @p3)", id, _responsible, DateTime.Now.AddDays(-1), memberTo);
			return id;
		}

		[Fact]
		public void ContractStartMailIsDelivered()
		{
			// A mail rule for the event adds a second recipient besides the responsible person.
			Sql.Scalar(_fixture, "insert into MailRules (Udalost, Prijemce) values (N'EHSContractStarting', N'bozp@example.com')");
			APSAdministrator.Mailing.Mailing.EHSMail_ContractStarting(_fixture.ConnectionString, Contract(DateTime.Now.AddDays(30)), 1);

			string session = Session;
			Assert.Contains("MAIL FROM:<vratnice@example.com>", session);
			Assert.Contains("RCPT TO:<vesely@example.com>", session);
			Assert.Contains("RCPT TO:<bozp@example.com>", session);
			// DATA shows that a message body was actually sent, not just an envelope.
			Assert.Contains("DATA", session);
		}

		[Fact]
		public void NearEndMailOnlyWithinTheDaysBeforeTheEnd()
		{
			APSAdministrator.Mailing.Mailing.EHSMail_ContractNearEnd(_fixture.ConnectionString, Contract(DateTime.Now.AddDays(30)), 1);
			// With 30 days left no message is sent, so DATA never appears in the session.
			Assert.DoesNotContain("DATA", Session);

			// The session log is cumulative, but the first call sent nothing, so this recipient
			// line can only come from the contract ending in three days.
			APSAdministrator.Mailing.Mailing.EHSMail_ContractNearEnd(_fixture.ConnectionString, Contract(DateTime.Now.AddDays(3)), 1);
			Assert.Contains("RCPT TO:<vesely@example.com>", Session);
		}

		public void Dispose()
		{
			_listener.Stop();
		}
	}
}
