using System;
using System.Net.Mail;

namespace APSAdministrator.Mailing
{
	/// <summary>
	/// The EHS mails the program sends: the mail rules pick the recipients, IDMailer sends
	/// through the SMTP server of the database's mail settings. Nothing is sent while no SMTP
	/// server is set.
	/// </summary>
	public static class Mailing
	{
		private static void Send(string connectionString, Func<IDMailRuleProcessor, MailMessage> build)
		{
			IDMailer mailer = new IDMailer(connectionString);
			if (!mailer.Configured)
				return;
			using (MailMessage message = build(new IDMailRuleProcessor(connectionString)))
			{
				if (message != null)
					mailer.Send(message);
			}
		}

		public static void EHSMail_ContractStarting(string connectionString, int idContract, int idUser)
		{
			Send(connectionString, p => p.ContractStarting(idContract, idUser));
		}

		public static void EHSMail_ContractNearEnd(string connectionString, int idContract, int idUser)
		{
			Send(connectionString, p => p.ContractNearEnd(idContract, idUser));
		}
	}
}
