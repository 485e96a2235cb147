/*
 * Loads SMTP settings from the first row of MailSettings once, in the constructor, and sends
 * messages with them. Without a row the field defaults stay (no server, port 25, no sender, no
 * login, no SSL). Configured is then false and Send throws until the table has both a server and a
 * sender.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;

namespace APSAdministrator.Mailing
{
	/// <summary>
	/// Sends mail through the SMTP server named in the database (table MailSettings).
	/// </summary>
	public class IDMailer
	{
		private string _smtpServer = string.Empty;
		private int _smtpPort = 25;
		private string _sender = string.Empty;
		private string _userName = string.Empty;
		private string _password = string.Empty;
		private bool _enableSsl;

		public IDMailer(string connectionString)
		{
			using (SqlConnection cn = new SqlConnection(connectionString))
			{
				cn.Open();
				// Only the first row read is used; a NULL user name or password comes back as an
				// empty string, which Send treats as no login.
				using (SqlCommand cmd = new SqlCommand("select SmtpServer, SmtpPort, Odesilatel, IsNull(Uzivatel, ''), IsNull(Heslo, ''), SSL from MailSettings", cn))
				using (SqlDataReader r = cmd.ExecuteReader())
				{
					if (r.Read())
					{
						_smtpServer = r.IsDBNull(0) ? string.Empty : r.GetString(0);
						_smtpPort = r.GetInt32(1);
						_sender = r.IsDBNull(2) ? string.Empty : r.GetString(2);
						_userName = r.GetString(3);
						_password = r.GetString(4);
						_enableSsl = r.GetBoolean(5);
					}
				}
			}
		}

		/// <summary>
		/// True when an SMTP server and a sender address are set.
		/// </summary>
		public bool Configured
		{
			get { return _smtpServer.Length > 0 && _sender.Length > 0; }
		}

		public string Sender
		{
			get { return _sender; }
		}

		public void Send(MailMessage message)
		{
			if (!Configured)
				throw new InvalidOperationException("The SMTP server or the sender address is not set (table MailSettings).");
			// From is always overwritten with the configured sender, whatever the caller set.
			message.From = new MailAddress(_sender);
			using (SmtpClient client = new SmtpClient(_smtpServer, _smtpPort))
			{
				client.EnableSsl = _enableSsl;
				// Credentials are set only when a user name is stored; otherwise the client sends
				// without logging in.
				if (_userName.Length > 0)
					client.Credentials = new NetworkCredential(_userName, _password);
				client.Send(message);
			}
		}
	}
}
