using System;
using System.Collections.Generic;
using System.Net.Mail;
using APS400nAdministrator.Database;

namespace APSAdministrator.Mailing
{
	/// <summary>
	/// Builds the mails of an event from the mail rules (table MailRules: the addresses that get
	/// each event's mail) and the contract's responsible person.
	/// </summary>
	public class IDMailRuleProcessor
	{
		public const string EventContractStarting = "EHSContractStarting";
		public const string EventContractNearEnd = "EHSContractNearEnd";

		/// <summary>
		/// Promenne variable: how many days before its end a contract counts as near its end.
		/// </summary>
		public const string NearEndDaysVariable = "EHSMail_NearEndDays";
		private const int _defaultNearEndDays = 7;

		private IDDatabase _database;

		public IDMailRuleProcessor(string connectionString)
		{
			_database = new IDDatabase(connectionString, false);
		}

		/// <summary>
		/// The recipients of an event's mail for a contract: its responsible person's e-mail and
		/// the addresses of the rules for the event, each once.
		/// </summary>
		public List<string> GetRecipients(string eventName, int idContract)
		{
			List<string> recipients = new List<string>();
			foreach (string address in _database.RunReader("select O.EMail from EHSContract C join Osoby O on O.IDOsoba = C.Id_OdpovednaOsoba where C.Id = @Id union all select Prijemce from MailRules where Udalost = @Udalost and Smazano = 0",
				r => r.IsDBNull(0) ? string.Empty : r.GetString(0).Trim(), "@Id", idContract, "@Udalost", eventName))
			{
				if (address.Length > 0 && !recipients.Exists(x => string.Compare(x, address, true) == 0))
					recipients.Add(address);
			}
			return recipients;
		}

		private string PersonName(int idPerson)
		{
			foreach (string name in _database.RunReader("select IsNull(Prijmeni, ''), IsNull(Jmeno, '') from Osoby where IDOsoba = @IDOsoba",
				r => (r.GetString(0) + " " + r.GetString(1)).Trim(), "@IDOsoba", idPerson))
				return name;
			return string.Empty;
		}

		private MailMessage Message(List<string> recipients, string subject, string body)
		{
			if (recipients.Count == 0)
				return null;
			MailMessage message = new MailMessage();
			foreach (string address in recipients)
				message.To.Add(address);
			message.Subject = subject;
			message.Body = body;
			return message;
		}

		private void LoadContract(int idContract, out string name, out DateTime from)
		{
			List<Tuple<string, DateTime>> rows = _database.RunReader("select Nazev, Od from EHSContract where Id = @Id",
				r => Tuple.Create(r.IsDBNull(0) ? string.Empty : r.GetString(0), r.GetDateTime(1)), "@Id", idContract);
			if (rows.Count == 0)
				throw new ArgumentException(string.Format("EHS contract {0} does not exist.", idContract));
			name = rows[0].Item1;
			from = rows[0].Item2;
		}

		/// <summary>
		/// The mail that the contract has been started by the user; null when nobody gets it.
		/// </summary>
		public MailMessage ContractStarting(int idContract, int idUser)
		{
			string name;
			DateTime from;
			LoadContract(idContract, out name, out from);
			return Message(GetRecipients(EventContractStarting, idContract),
				string.Format("Kontrakt {0} byl zahájen", name),
				string.Format("Kontrakt: {0}\r\nZačátek: {1}\r\nZahájil: {2}\r\nZahájeno: {3}\r\n", name, from, PersonName(idUser), DateTime.Now));
		}

		/// <summary>
		/// The mail that the contract is near its end: sent when the last member's stay ends
		/// within the days of Promenne EHSMail_NearEndDays (default 7); null otherwise or when
		/// nobody gets it.
		/// </summary>
		public MailMessage ContractNearEnd(int idContract, int idUser)
		{
			string name;
			DateTime from;
			LoadContract(idContract, out name, out from);
			object end = _database.RunScalar("select max(Do) from EhsNavsteva_Osoba where Id_EHSContract = @Id and Smazano = 0", "@Id", idContract);
			if (end == null || end is DBNull)
				return null;
			int nearEndDays = _database.ReadPromennaValue(NearEndDaysVariable, _defaultNearEndDays);
			DateTime to = Convert.ToDateTime(end);
			if (to < DateTime.Now || to > DateTime.Now.AddDays(nearEndDays))
				return null;
			return Message(GetRecipients(EventContractNearEnd, idContract),
				string.Format("Kontrakt {0} brzy končí", name),
				string.Format("Kontrakt: {0}\r\nZačátek: {1}\r\nKonec: {2}\r\n", name, from, to));
		}
	}
}
