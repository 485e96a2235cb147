using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using APS400nAdministrator.Core;
using TF.Llt;
using TF.Winform.Translations;

namespace APS400nAdministrator.Database
{
	/// <summary>
	/// The program's database on SQL Server: session, configuration variables, persons, folders,
	/// areas, routes, cards, archive and presence, hardware. Every call opens its own connection,
	/// so the object may be used from several threads.
	/// </summary>
	public partial class IDDatabase
	{
		/// <summary>
		/// How the product is deployed (Promenne 'SystemCombination').
		/// </summary>
		public enum SystemCombination
		{
			APS400 = 0,
			APS = 1,
			Standalone = 2,
			EHSAdmin = 3,
			Combination2 = 4,
			Combination3 = 5,
			Combination4 = 6
		}

		/// <summary>Module address of the "visit issued" archive mark.</summary>
		public const int VisitArchiveModule = 252;

		/// <summary>Commands for the APS server (Prikazy.Prikaz).</summary>
		public enum ServerCommand
		{
			ReleaseCard = 1,
			UserEvent = 2,
			UpdateAccess = 3
		}

		[Translatable]
		static string rsVariableNotFound = "Proměnná {0} není v databázi nastavena.";
		[Translatable]
		static string rsNoConnectionString = "Není zadán připojovací řetězec databáze.";

		int _version;
		int _loginId;

		/// <param name="connectionString">The ADO.NET connection string, may be empty for now.</param>
		/// <param name="open">Open the database at once.</param>
		public IDDatabase(string connectionString, bool open)
		{
			ConnectionString = connectionString;
			if (open)
				Open();
		}

		public string ConnectionString { get; set; }

		/// <summary>
		/// A connection (not opened) to the database, for its DataSource.
		/// </summary>
		public SqlConnection Connection
		{
			get { return new SqlConnection(ConnectionString); }
		}

		/// <summary>
		/// The schema version (Promenne 'Verze') read by Open.
		/// </summary>
		public int Version
		{
			get { return _version; }
		}

		/// <summary>
		/// The operator logged in.
		/// </summary>
		public IDPerson LoggedInUser { get; set; }

		/// <summary>
		/// Connects to the database and reads its version; throws when it cannot.
		/// </summary>
		public void Open()
		{
			if (string.IsNullOrEmpty(ConnectionString))
				throw new InvalidOperationException(rsNoConnectionString);
			_version = ReadVersion();
		}

		int ReadVersion()
		{
			object v = RunScalar("select hodnota from Promenne where Nazev = 'Verze'");
			return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v);
		}

		/// <summary>
		/// Loads the translations of the database layer's messages.
		/// </summary>
		public void LoadStrings()
		{
			TranslationManager.LoadStrings(this);
		}

		#region Session

		/// <summary>
		/// The hash stored in Osoby.Heslo: SHA-256 of the UTF-8 password, upper-case hex.
		/// </summary>
		public static string HashPassword(string password)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hash)
					sb.Append(b.ToString("X2"));
				return sb.ToString();
			}
		}

		/// <summary>
		/// The operator with this login and password, or null.
		/// </summary>
		public IDPerson Login(string name, string password)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			List<IDPerson> list = RunReader("select " + _personColumns + _personFrom + "where O.Login = @Login and O.Heslo = @Heslo and O.Smazano = 0",
				r => ReadPerson(r, false), "@Login", name, "@Heslo", HashPassword(password));
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// Records the login of LoggedInUser.
		/// </summary>
		public void MarkLogin()
		{
			if (LoggedInUser == null)
				return;
			_loginId = RunInsert("insert into PrihlaseniObsluhy (ID_Osoba, Prihlaseni) values (@ID_Osoba, getdate())", "@ID_Osoba", LoggedInUser.Id);
		}

		/// <summary>
		/// Records the logout of the session MarkLogin started.
		/// </summary>
		public void MarkLogout()
		{
			if (_loginId == 0)
				return;
			RunNonQuery("update PrihlaseniObsluhy set Odhlaseni = getdate() where IDPrihlaseni = @IDPrihlaseni", "@IDPrihlaseni", _loginId);
			_loginId = 0;
		}

		/// <summary>
		/// The deployment (Promenne 'SystemCombination'; APS when not set). Combination2, which the
		/// program's licence check waives, counts only where the licence verification grants it.
		/// </summary>
		public SystemCombination GetSystemCombination()
		{
			SystemCombination combination = (SystemCombination)ReadPromennaValue("SystemCombination", (int)SystemCombination.APS);
			if (combination == SystemCombination.Combination2 && !Licensing.LicenceVerification.Verify(16 | 32))
				return SystemCombination.APS;
			return combination;
		}

		/// <summary>
		/// The licence check of an application: the database version against the minimum, the
		/// APS server's version against the same minimum, and the licence verification.
		/// </summary>
		public LltResult GetAPSLltResult(int appMask, int minDatabaseVersion)
		{
			_version = ReadVersion();
			bool db = _version >= minDatabaseVersion;
			object aps = RunScalar("select max(Verze) from APSServer");
			bool apsServer = aps != null && aps != DBNull.Value && Convert.ToInt32(aps) >= minDatabaseVersion;
			bool licenses = Licensing.LicenceVerification.Verify(appMask);
			return new LltResult(db, apsServer, licenses);
		}

		#endregion

		#region Configuration variables

		/// <summary>
		/// The variable's value; throws when it is not set. Names are matched without regard to case.
		/// </summary>
		public int ReadPromennaValue(string name)
		{
			int? v = ReadPromenna(name);
			if (v == null)
				throw new KeyNotFoundException(string.Format(rsVariableNotFound, name));
			return v.Value;
		}

		/// <summary>
		/// The variable's value, or the default when it is not set.
		/// </summary>
		public int ReadPromennaValue(string name, int defaultValue)
		{
			int? v = ReadPromenna(name);
			return v ?? defaultValue;
		}

		int? ReadPromenna(string name)
		{
			object v = RunScalar("select hodnota from Promenne where UPPER(Nazev) = UPPER(@Nazev)", "@Nazev", name);
			if (v == null || v == DBNull.Value)
				return null;
			return Convert.ToInt32(v);
		}

		/// <summary>
		/// Sets the variable, adding it when missing.
		/// </summary>
		public void SavePromennaValue(string name, int value)
		{
			if (RunNonQuery("update Promenne set hodnota = @hodnota where UPPER(Nazev) = UPPER(@Nazev)", "@Nazev", name, "@hodnota", value) == 0)
				RunNonQuery("insert into Promenne (Nazev, hodnota) values (@Nazev, @hodnota)", "@Nazev", name, "@hodnota", value);
		}

		#endregion

		#region Persons and operators

		/// <summary>The person's columns (0-15) and its folder's (16-19), over Osoby O and Strom S.</summary>
		const string _personColumns = "O.IDOsoba, O.ID_Strom, O.Prijmeni, O.Jmeno, O.Titul, O.Pracoviste, O.Funkce, O.OsobniCislo, O.Telefon, O.Mobil, O.EMail, O.PIN, O.Expirace, O.PlatnostOd, O.Prava, O.Smazano, "
			+ "S.ID_Rodic, S.Nazev, S.NazevFirmy, S.APSKeyCardGroup";
		const string _personFrom = " from Osoby O left join Strom S on S.IDStrom = O.ID_Strom ";

		static IDPerson ReadPerson(SqlDataReader r, bool portrait)
		{
			IDPerson p = new IDPerson();
			FillPerson(p, r, portrait);
			return p;
		}

		static void FillPerson(IDPerson p, SqlDataReader r, bool portrait)
		{
			p.Id = r.GetInt32(0);
			p.ParentFolder = new IDFolder()
			{
				Id = r.GetInt32(1),
				ParentId = r.IsDBNull(16) ? 0 : r.GetInt32(16),
				Name = ReadString(r, 17),
				CompanyName = ReadString(r, 18),
				APSKeyCardGroup = r.IsDBNull(19) ? 0 : r.GetInt32(19)
			};
			p.Family = ReadString(r, 2);
			p.Name = ReadString(r, 3);
			p.Title = ReadString(r, 4);
			p.Workplace = ReadString(r, 5);
			p.WorkFunction = ReadString(r, 6);
			p.PersonalNumber = ReadString(r, 7);
			p.Telephone = ReadString(r, 8);
			p.Mobile = ReadString(r, 9);
			p.EMail = ReadString(r, 10);
			p.Pin = ReadString(r, 11);
			p.CardExp = r.GetDateTime(12);
			p.PermissionValidFrom = r.IsDBNull(13) ? DateTime.MinValue : r.GetDateTime(13);
			p.Rights = r.GetInt32(14);
			p.Deleted = r.GetBoolean(15);
			if (portrait)
				p.Portrait = r.IsDBNull(20) ? null : (byte[])r.GetValue(20);
		}

		/// <summary>
		/// The person with its portrait, or null.
		/// </summary>
		public IDPerson GetIDPerson(int id)
		{
			return GetIDPerson(id, true);
		}

		/// <summary>
		/// The person (deleted ones too), with its portrait when asked, or null.
		/// </summary>
		public IDPerson GetIDPerson(int id, bool portrait)
		{
			List<IDPerson> list = RunReader("select " + _personColumns + (portrait ? ", O.Foto" : "") + _personFrom + "where O.IDOsoba = @IDOsoba",
				r => ReadPerson(r, portrait), "@IDOsoba", id);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// Reloads the person in place by its Id; false when it is not in the database.
		/// </summary>
		public bool LoadIDPerson(IDPerson person)
		{
			return RunReader("select " + _personColumns + ", O.Foto" + _personFrom + "where O.IDOsoba = @IDOsoba",
				r => { FillPerson(person, r, true); return person; }, "@IDOsoba", person.Id).Count > 0;
		}

		/// <summary>
		/// Inserts the person (Id 0, Id set afterwards) or updates it. Login and password stay.
		/// </summary>
		public void SaveIDPerson(IDPerson p)
		{
			object[] values = new object[] {
				"@IDOsoba", p.Id, "@ID_Strom", p.IdFolder, "@Prijmeni", p.Family, "@Jmeno", p.Name, "@Titul", p.Title,
				"@Pracoviste", p.Workplace, "@Funkce", p.WorkFunction, "@OsobniCislo", p.PersonalNumber, "@Telefon", p.Telephone,
				"@Mobil", p.Mobile, "@EMail", p.EMail, "@PIN", p.Pin, "@Expirace", p.CardExp,
				"@PlatnostOd", p.PermissionValidFrom == DateTime.MinValue ? (object)DBNull.Value : p.PermissionValidFrom,
				"@Prava", p.Rights, "@Smazano", p.Deleted };
			SqlParameter foto = Binary("@Foto", p.Portrait);
			if (p.Id == 0)
			{
				p.Id = Convert.ToInt32(RunWithBinary("insert into Osoby (ID_Strom, Prijmeni, Jmeno, Titul, Pracoviste, Funkce, OsobniCislo, Telefon, Mobil, EMail, PIN, Expirace, PlatnostOd, Foto, Prava, Smazano) "
					+ "values (@ID_Strom, @Prijmeni, @Jmeno, @Titul, @Pracoviste, @Funkce, @OsobniCislo, @Telefon, @Mobil, @EMail, @PIN, @Expirace, @PlatnostOd, @Foto, @Prava, @Smazano); select SCOPE_IDENTITY()",
					true, foto, values));
			}
			else
			{
				RunWithBinary("update Osoby set ID_Strom = @ID_Strom, Prijmeni = @Prijmeni, Jmeno = @Jmeno, Titul = @Titul, Pracoviste = @Pracoviste, Funkce = @Funkce, "
					+ "OsobniCislo = @OsobniCislo, Telefon = @Telefon, Mobil = @Mobil, EMail = @EMail, PIN = @PIN, Expirace = @Expirace, PlatnostOd = @PlatnostOd, "
					+ "Foto = @Foto, Prava = @Prava, Smazano = @Smazano where IDOsoba = @IDOsoba", false, foto, values);
			}
		}

		static SqlParameter Binary(string name, byte[] value)
		{
			SqlParameter p = new SqlParameter(name, SqlDbType.VarBinary, -1);
			p.Value = (object)value ?? DBNull.Value;
			return p;
		}

		/// <summary>
		/// Runs a statement with one typed binary parameter besides the others; the scalar result
		/// or the row count.
		/// </summary>
		object RunWithBinary(string sql, bool scalar, SqlParameter binary, params object[] nameValuePairs)
		{
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, sql, nameValuePairs))
				{
					cmd.Parameters.Add(binary);
					return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Visitors (persons of the visitor folder, not deleted) matching the WHERE fragment over
		/// Osoby O and their documents D, with their document numbers.
		/// </summary>
		public Dictionary<IDPerson, string> FindVisitor(string where, List<SqlParameter> parameters)
		{
			int visitorFolder = ReadPromennaValue("Navstevy_Slozka", 0);
			string sql = "select " + _personColumns + ", D.Cislo" + _personFrom + "left join Doklady D on D.ID_Osoba = O.IDOsoba and D.Smazano = 0 "
				+ "where O.IDOsoba in (select O.IDOsoba from Osoby O left join Doklady D on D.ID_Osoba = O.IDOsoba and D.Smazano = 0 "
				+ "where O.Smazano = 0 and O.ID_Strom = @IDSlozka and (" + where + ")) order by O.Prijmeni, O.Jmeno, O.IDOsoba, D.IDDoklad";
			Dictionary<IDPerson, string> result = new Dictionary<IDPerson, string>();
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, sql, "@IDSlozka", visitorFolder))
				{
					foreach (SqlParameter p in parameters)
						cmd.Parameters.Add(p);
					try
					{
						using (SqlDataReader r = cmd.ExecuteReader())
						{
							IDPerson last = null;
							while (r.Read())
							{
								if (last == null || last.Id != r.GetInt32(0))
								{
									last = ReadPerson(r, false);
									result.Add(last, string.Empty);
								}
								if (!r.IsDBNull(20))
									result[last] = result[last].Length == 0 ? r.GetString(20) : result[last] + ", " + r.GetString(20);
							}
						}
					}
					finally
					{
						cmd.Parameters.Clear();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Ids of the residents (persons outside the visitor folder) whose fields start with the
		/// given texts; an empty text, an empty state code and a docType of ' ' or '\0' do not
		/// filter. Deleted persons only with <paramref name="deleted"/>.
		/// </summary>
		public List<int> FindIdPersonList(string lastName, string firstName, string title, string personalNumber, string workplace, string function,
			string telephone, string mobile, string email, string documentNumber, string issuingStateCode, char documentType, bool deleted)
		{
			List<object> values = new List<object>() { "@IDSlozka", ReadPromennaValue("Navstevy_Slozka", 0), "@Smazano", deleted };
			StringBuilder sql = new StringBuilder("select IDOsoba from Osoby where ID_Strom <> @IDSlozka and (Smazano = 0 or @Smazano = 1)");
			string[][] fields = new string[][] {
				new string[] { "Prijmeni", lastName }, new string[] { "Jmeno", firstName }, new string[] { "Titul", title },
				new string[] { "OsobniCislo", personalNumber }, new string[] { "Pracoviste", workplace }, new string[] { "Funkce", function },
				new string[] { "Telefon", telephone }, new string[] { "Mobil", mobile }, new string[] { "EMail", email } };
			foreach (string[] f in fields)
			{
				if (!string.IsNullOrEmpty(f[1]))
				{
					sql.Append(" and ").Append(f[0]).Append(" like @").Append(f[0]);
					values.Add("@" + f[0]);
					values.Add(f[1] + "%");
				}
			}
			List<string> doc = new List<string>();
			if (!string.IsNullOrEmpty(documentNumber))
			{
				doc.Add("Cislo like @Cislo");
				values.Add("@Cislo");
				values.Add(documentNumber + "%");
			}
			if (!string.IsNullOrEmpty(issuingStateCode))
			{
				doc.Add("Stat = @Stat");
				values.Add("@Stat");
				values.Add(issuingStateCode);
			}
			if (documentType != ' ' && documentType != '\0')
			{
				doc.Add("Typ = @Typ");
				values.Add("@Typ");
				values.Add(documentType.ToString());
			}
			if (doc.Count > 0)
				sql.Append(" and IDOsoba in (select ID_Osoba from Doklady where Smazano = 0 and ").Append(string.Join(" and ", doc)).Append(")");
			sql.Append(" order by Prijmeni, Jmeno, IDOsoba");
			return RunReader(sql.ToString(), r => r.GetInt32(0), values.ToArray());
		}

		/// <summary>
		/// The titles persons have, for the title combo.
		/// </summary>
		public List<string> GetTitles()
		{
			return RunReader("select distinct Titul from Osoby where Titul is not null and Titul <> '' order by Titul", r => r.GetString(0));
		}

		/// <summary>
		/// The persons with the visitor system operator right.
		/// </summary>
		public List<IDPerson> LoadVisOperators()
		{
			return RunReader("select " + _personColumns + _personFrom + "where (O.Prava & @Pravo) = @Pravo and O.Smazano = 0 order by O.Prijmeni, O.Jmeno",
				r => ReadPerson(r, false), "@Pravo", (int)PersonRights.VisitorSystemOperator);
		}

		#endregion

		#region Assigned user events

		/// <summary>
		/// The operator's function buttons in their order.
		/// </summary>
		public List<AssignedUserEvent> GetAssignedUserEvents(IDPerson person)
		{
			return RunReader("select IDPridelenaUdalost, ID_Osoba, HWSystem, KodUdalosti, Nazev, Popis, Poradi from PrideleneUdalosti where ID_Osoba = @ID_Osoba order by Poradi, IDPridelenaUdalost",
				r =>
				{
					AssignedUserEvent e = new AssignedUserEvent()
					{
						Id = r.GetInt32(0),
						IdPerson = r.GetInt32(1),
						SystemId = r.GetInt32(2),
						EventCode = r.GetInt32(3),
						Name = ReadString(r, 4),
						Description = ReadString(r, 5),
						Order = r.GetInt32(6)
					};
					e.Changed = false;
					return e;
				}, "@ID_Osoba", person.Id);
		}

		/// <summary>
		/// Inserts (Id 0) or updates the button.
		/// </summary>
		public void Save(AssignedUserEvent e)
		{
			object[] values = new object[] { "@Id", e.Id, "@ID_Osoba", e.IdPerson, "@HWSystem", e.SystemId, "@KodUdalosti", e.EventCode,
				"@Nazev", e.Name, "@Popis", e.Description, "@Poradi", e.Order };
			if (e.Id == 0)
				e.Id = RunInsert("insert into PrideleneUdalosti (ID_Osoba, HWSystem, KodUdalosti, Nazev, Popis, Poradi) values (@ID_Osoba, @HWSystem, @KodUdalosti, @Nazev, @Popis, @Poradi)", values);
			else
				RunNonQuery("update PrideleneUdalosti set ID_Osoba = @ID_Osoba, HWSystem = @HWSystem, KodUdalosti = @KodUdalosti, Nazev = @Nazev, Popis = @Popis, Poradi = @Poradi where IDPridelenaUdalost = @Id", values);
			e.Changed = false;
		}

		/// <summary>
		/// Deletes the button; one not stored yet is matched by operator, controller and event.
		/// </summary>
		public void Delete(AssignedUserEvent e)
		{
			if (e.Id != 0)
				RunNonQuery("delete from PrideleneUdalosti where IDPridelenaUdalost = @Id", "@Id", e.Id);
			else
				RunNonQuery("delete from PrideleneUdalosti where ID_Osoba = @ID_Osoba and HWSystem = @HWSystem and KodUdalosti = @KodUdalosti",
					"@ID_Osoba", e.IdPerson, "@HWSystem", e.SystemId, "@KodUdalosti", e.EventCode);
		}

		public void DeleteAssignedUserEvents(IDPerson person)
		{
			RunNonQuery("delete from PrideleneUdalosti where ID_Osoba = @ID_Osoba", "@ID_Osoba", person.Id);
		}

		/// <summary>
		/// Queues the user event for the APS server.
		/// </summary>
		public decimal ExecuteAssignedUserEvent(AssignedUserEvent e)
		{
			return QueueCommand(ServerCommand.UserEvent, e.SystemId, e.EventCode);
		}

		#endregion

		#region Folders, areas, routes, access groups, workplaces

		const string _folderColumns = "IDStrom, ID_Rodic, Nazev, NazevFirmy, APSKeyCardGroup";

		static IDFolder ReadFolder(SqlDataReader r)
		{
			return new IDFolder()
			{
				Id = r.GetInt32(0),
				ParentId = r.IsDBNull(1) ? 0 : r.GetInt32(1),
				Name = ReadString(r, 2),
				CompanyName = ReadString(r, 3),
				APSKeyCardGroup = r.GetInt32(4)
			};
		}

		/// <summary>
		/// The folder, or null.
		/// </summary>
		public IDFolder LoadIDStromItem(int id)
		{
			List<IDFolder> list = RunReader("select " + _folderColumns + " from Strom where IDStrom = @IDStrom", ReadFolder, "@IDStrom", id);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// All folders that are not deleted.
		/// </summary>
		public IDFolderCollection LoadIDStromCollection()
		{
			IDFolderCollection c = new IDFolderCollection();
			c.AddRange(RunReader("select " + _folderColumns + " from Strom where Smazano = 0 order by Nazev", ReadFolder));
			return c;
		}

		public IDAreaCollection LoadIDAreaCollection()
		{
			IDAreaCollection c = new IDAreaCollection();
			c.AddRange(RunReader("select IDOblast, Nazev, Zkratka, BarvaPopredi, BarvaPozadi from Oblasti where Smazano = 0 order by Nazev",
				r => new IDArea() { Id = r.GetInt32(0), Name = r.GetString(1), Abbreviation = r.GetString(2), ForeColor = r.GetString(3), BackColor = r.GetString(4) }));
			return c;
		}

		public IDAreaHWRuleCollection LoadIDAreaHWRuleCollection()
		{
			IDAreaHWRuleCollection c = new IDAreaHWRuleCollection();
			c.AddRange(RunReader("select ID_Oblast, HWSystem, HWCtecka from OblastiHW", r => new IDAreaHWRule(r.GetInt32(0), r.GetInt32(1), r.GetInt32(2))));
			return c;
		}

		/// <summary>
		/// The routes in their order, with their groups; deleted ones only with <paramref name="deleted"/>.
		/// </summary>
		public IDTrasaList LoadIDTrasaList(bool deleted)
		{
			return LoadRoutes("select IDTrasa, Nazev, Poradi, Zakazana from Trasy where (Smazano = 0 or @Smazano = 1) order by Poradi, Nazev", "@Smazano", deleted);
		}

		/// <summary>
		/// The routes the attendant workplace offers; all routes when no workplace is set.
		/// </summary>
		public IDTrasaList LoadIDTrasaList(IDAttendantWorkplace attendantWorkplace, bool deleted)
		{
			if (attendantWorkplace == null || attendantWorkplace.Id == 0)
				return LoadIDTrasaList(deleted);
			return LoadRoutes("select IDTrasa, Nazev, Poradi, Zakazana from Trasy where (Smazano = 0 or @Smazano = 1) "
				+ "and IDTrasa in (select ID_Trasa from PracovisteObsluhyTrasy where ID_PracovisteObsluhy = @ID_PracovisteObsluhy) order by Poradi, Nazev",
				"@Smazano", deleted, "@ID_PracovisteObsluhy", attendantWorkplace.Id);
		}

		IDTrasaList LoadRoutes(string sql, params object[] values)
		{
			IDTrasaList list = new IDTrasaList();
			list.AddRange(RunReader(sql, r => new IDTrasa() { Id = r.GetInt32(0), Name = r.GetString(1), Order = r.GetInt32(2), IsDisabled = r.GetBoolean(3) }, values));
			if (list.Count > 0)
			{
				foreach (KeyValuePair<int, int> g in RunReader("select ID_Trasa, ID_Skupina from TrasySkupiny order by ID_Trasa, ID_Skupina", r => new KeyValuePair<int, int>(r.GetInt32(0), r.GetInt32(1))))
				{
					IDTrasa t = list.ContainsTrasaId(g.Key);
					if (t != null)
						t.Groups.Add(new IDTrasaSkupina(g.Value));
				}
			}
			return list;
		}

		/// <summary>
		/// Inserts (Id 0) or updates the route with its groups.
		/// </summary>
		public void SaveIDTrasa(IDTrasa trasa)
		{
			object[] values = new object[] { "@IDTrasa", trasa.Id, "@Nazev", trasa.Name, "@Poradi", trasa.Order, "@Zakazana", trasa.IsDisabled };
			if (trasa.Id == 0)
				trasa.Id = RunInsert("insert into Trasy (Nazev, Poradi, Zakazana, Smazano) values (@Nazev, @Poradi, @Zakazana, 0)", values);
			else
				RunNonQuery("update Trasy set Nazev = @Nazev, Poradi = @Poradi, Zakazana = @Zakazana where IDTrasa = @IDTrasa", values);
			RunNonQuery("delete from TrasySkupiny where ID_Trasa = @ID_Trasa", "@ID_Trasa", trasa.Id);
			foreach (int idSkupina in trasa.Groups.Select(g => g.IDSkupina).Distinct())
				RunNonQuery("insert into TrasySkupiny (ID_Trasa, ID_Skupina) values (@ID_Trasa, @ID_Skupina)", "@ID_Trasa", trasa.Id, "@ID_Skupina", idSkupina);
		}

		/// <summary>
		/// Marks the route deleted; persons keep the reference to it.
		/// </summary>
		public void DeleteIDTrasa(IDTrasa trasa)
		{
			RunNonQuery("update Trasy set Smazano = 1 where IDTrasa = @IDTrasa", "@IDTrasa", trasa.Id);
		}

		/// <summary>
		/// Records the route given to the person now; 0 clears it.
		/// </summary>
		public void PathAssigned(int idPerson, int idTrasa)
		{
			if (idTrasa == 0)
				RunNonQuery("update Osoby set ID_Trasa = NULL, TrasaPrirazena = NULL where IDOsoba = @IDOsoba", "@IDOsoba", idPerson);
			else
				RunNonQuery("update Osoby set ID_Trasa = @ID_Trasa, TrasaPrirazena = getdate() where IDOsoba = @IDOsoba", "@IDOsoba", idPerson, "@ID_Trasa", idTrasa);
		}

		/// <summary>
		/// The access group, or null.
		/// </summary>
		public IDAccessGroup LoadIDAccessGroup(int idSkupina)
		{
			List<IDAccessGroup> list = RunReader("select IDSkupina, Nazev, HWSystem from Skupiny where IDSkupina = @IDSkupina",
				r => new IDAccessGroup() { Id = r.GetInt32(0), Name = r.GetString(1), HWController = r.GetInt32(2) }, "@IDSkupina", idSkupina);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// All access groups.
		/// </summary>
		public List<IDAccessGroup> LoadIDAccessGroupCollection()
		{
			return RunReader("select IDSkupina, Nazev, HWSystem from Skupiny order by HWSystem, Nazev",
				r => new IDAccessGroup() { Id = r.GetInt32(0), Name = r.GetString(1), HWController = r.GetInt32(2) });
		}

		/// <summary>
		/// Gives the person the access group (once).
		/// </summary>
		public void SaveIDPersonIDGroupRelation(IDPerson person, IDAccessGroup group)
		{
			RunNonQuery("delete from OsobySkupiny where ID_Osoba = @ID_Osoba and ID_Skupina = @ID_Skupina; insert into OsobySkupiny (ID_Osoba, ID_Skupina) values (@ID_Osoba, @ID_Skupina)",
				"@ID_Osoba", person.Id, "@ID_Skupina", group.Id);
		}

		/// <summary>
		/// Takes all access groups from the person.
		/// </summary>
		public void ReleaseAccessGroups(IDPerson person)
		{
			RunNonQuery("delete from OsobySkupiny where ID_Osoba = @ID_Osoba", "@ID_Osoba", person.Id);
		}

		/// <summary>
		/// Queues the update of the person's access in the controllers for the APS server.
		/// </summary>
		public decimal UpdateAccessForPersonID(int idPerson)
		{
			return QueueCommand(ServerCommand.UpdateAccess, idPerson, null);
		}

		static IDAttendantWorkplace ReadWorkplace(SqlDataReader r)
		{
			return new IDAttendantWorkplace(r.GetInt32(0), r.GetString(1), ReadString(r, 2), r.GetInt32(3));
		}

		/// <summary>
		/// The workplace, or null (also when deleted, unless <paramref name="deleted"/>).
		/// </summary>
		public IDAttendantWorkplace LoadIDAttendanceWorkplace(int id, bool deleted)
		{
			List<IDAttendantWorkplace> list = RunReader("select IDPracovisteObsluhy, Nazev, Popis, ID_Oblast from PracovisteObsluhy where IDPracovisteObsluhy = @Id and (Smazano = 0 or @Smazano = 1)",
				ReadWorkplace, "@Id", id, "@Smazano", deleted);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// The areas of the attendant workplace (procedure GetIDOblast_PracovisteObsluhy, as the
		/// presence thread runs it).
		/// </summary>
		public List<int> GetAttendantWorkplaceAreaIds(int idAttendantWorkplace)
		{
			List<int> ids = new List<int>();
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, "GetIDOblast_PracovisteObsluhy", "@IDPracovisteObsluhy", idAttendantWorkplace))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					using (SqlDataReader r = cmd.ExecuteReader())
					{
						while (r.Read())
							ids.Add(r.GetInt32(0));
					}
				}
			}
			return ids;
		}

		public List<IDAttendantWorkplace> LoadIDAttendanceWorkplaceList(bool deleted)
		{
			return RunReader("select IDPracovisteObsluhy, Nazev, Popis, ID_Oblast from PracovisteObsluhy where (Smazano = 0 or @Smazano = 1) order by Nazev",
				ReadWorkplace, "@Smazano", deleted);
		}

		#endregion

		#region Cards and commands

		const string _cardSelect = "select K.IDKarta, K.Kod, K.Text, K.ID_Osoba, K.Priznaky, K.APSKeyData, O.Prijmeni, O.Jmeno, O.Titul from Karty K left join Osoby O on O.IDOsoba = K.ID_Osoba ";

		static IDCard ReadCard(SqlDataReader r)
		{
			IDCard c = new IDCard()
			{
				Id = r.GetInt32(0),
				Code = IDCardCode.Parse(r.GetString(1)),
				Text = ReadString(r, 2),
				IDPerson = r.IsDBNull(3) ? 0 : r.GetInt32(3),
				Flags = (IDCard.enStatusFlags)r.GetInt32(4),
				APSKeyData = r.IsDBNull(5) ? null : (byte[])r.GetValue(5)
			};
			c.PersonText = c.IDPerson == 0 ? string.Empty : new IDPerson() { Family = ReadString(r, 6), Name = ReadString(r, 7), Title = ReadString(r, 8) }.ToString();
			return c;
		}

		static IDCardCollection Cards(List<IDCard> list)
		{
			IDCardCollection c = new IDCardCollection();
			c.AddRange(list);
			return c;
		}

		/// <summary>
		/// The card with this code (a deleted one too, a card in use first), or null.
		/// </summary>
		public IDCard FindCardCode(string code)
		{
			List<IDCard> list = RunReader(_cardSelect + "where K.Kod = @Kod order by (K.Priznaky & 1), K.IDKarta desc", ReadCard, "@Kod", code);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// The card, or null.
		/// </summary>
		public IDCard LoadIDCard(int id)
		{
			List<IDCard> list = RunReader(_cardSelect + "where K.IDKarta = @IDKarta", ReadCard, "@IDKarta", id);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// Inserts (Id 0) or updates the card; IDPerson 0 leaves it free.
		/// </summary>
		public void SaveIDCard(IDCard card)
		{
			object[] values = new object[] { "@IDKarta", card.Id, "@Kod", card.Code.ToString(), "@Text", card.Text ?? string.Empty,
				"@ID_Osoba", card.IDPerson == 0 ? (object)DBNull.Value : card.IDPerson, "@Priznaky", (int)card.Flags };
			SqlParameter data = Binary("@APSKeyData", card.APSKeyData);
			if (card.Id == 0)
				card.Id = Convert.ToInt32(RunWithBinary("insert into Karty (Kod, Text, ID_Osoba, Priznaky, APSKeyData) values (@Kod, @Text, @ID_Osoba, @Priznaky, @APSKeyData); select SCOPE_IDENTITY()", true, data, values));
			else
				RunWithBinary("update Karty set Kod = @Kod, Text = @Text, ID_Osoba = @ID_Osoba, Priznaky = @Priznaky, APSKeyData = @APSKeyData where IDKarta = @IDKarta", false, data, values);
		}

		/// <summary>
		/// All cards; deleted ones only with <paramref name="deleted"/>.
		/// </summary>
		public IDCardCollection LoadIDCardCollection(bool deleted)
		{
			return Cards(RunReader(_cardSelect + "where ((K.Priznaky & 1) = 0 or @Smazano = 1) order by K.Text, K.Kod", ReadCard, "@Smazano", deleted));
		}

		public IDCardCollection LoadUnassignedCardsWithFlag(IDCard.enStatusFlags flags)
		{
			return LoadUnassignedCardsWithFlag((int)flags);
		}

		/// <summary>
		/// Free cards (not deleted) that have all the flag bits.
		/// </summary>
		public IDCardCollection LoadUnassignedCardsWithFlag(int flags)
		{
			return Cards(RunReader(_cardSelect + "where K.ID_Osoba is null and (K.Priznaky & @Priznaky) = @Priznaky and (K.Priznaky & 1) = 0 order by K.Text, K.Kod",
				ReadCard, "@Priznaky", flags));
		}

		public IDCardCollection LoadAssignedIDCardCollection(IDPerson person)
		{
			return LoadAssignedIDCardCollection(person.Id);
		}

		/// <summary>
		/// The person's cards that are not deleted.
		/// </summary>
		public IDCardCollection LoadAssignedIDCardCollection(int idPerson)
		{
			return Cards(RunReader(_cardSelect + "where K.ID_Osoba = @ID_Osoba and (K.Priznaky & 1) = 0 order by K.IDKarta", ReadCard, "@ID_Osoba", idPerson));
		}

		decimal QueueCommand(ServerCommand command, int? parameter1, int? parameter2)
		{
			return Convert.ToDecimal(RunScalar("insert into Prikazy (DatumACas, Prikaz, Parametr1, Parametr2, Stav) values (getdate(), @Prikaz, @Parametr1, @Parametr2, 0); select SCOPE_IDENTITY()",
				"@Prikaz", (int)command, "@Parametr1", (object)parameter1 ?? DBNull.Value, "@Parametr2", (object)parameter2 ?? DBNull.Value));
		}

		/// <summary>
		/// Queues the release of the card for the APS server, which frees it; the command's id.
		/// </summary>
		public decimal ReleaseCard(int idCard)
		{
			return QueueCommand(ServerCommand.ReleaseCard, idCard, null);
		}

		/// <summary>
		/// The state of a queued command: 0 queued (or unknown), above 0 done, below 0 failed.
		/// </summary>
		public int GetCommandStatus(decimal commandId)
		{
			object v = RunScalar("select Stav from Prikazy where IDPrikaz = @IDPrikaz", "@IDPrikaz", Convert.ToInt32(commandId));
			return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v);
		}

		/// <summary>
		/// Spare cards (not deleted) lent to persons outside the visitor folder: card id to person id.
		/// </summary>
		public Dictionary<int, int> GetAssignedSpareCards()
		{
			return RunReader("select K.IDKarta, K.ID_Osoba, O.ID_Strom from Karty K inner join Osoby O on O.IDOsoba = K.ID_Osoba "
				+ "where (K.Priznaky & 2) = 2 and (K.Priznaky & 1) = 0 and O.ID_Strom <> @IDSlozka order by K.IDKarta",
				r => new KeyValuePair<int, int>(r.GetInt32(0), r.GetInt32(1)), "@IDSlozka", ReadPromennaValue("Navstevy_Slozka", 0))
				.ToDictionary(kv => kv.Key, kv => kv.Value);
		}

		/// <summary>
		/// As GetAssignedSpareCards(), without the cards of persons in the EHS contractor folders.
		/// </summary>
		public Dictionary<int, int> GetAssignedSpareCards(IDFolderCollection folders, int ehsRoot)
		{
			Dictionary<int, int> cards = GetAssignedSpareCards();
			if (ehsRoot <= 0 || folders == null)
				return cards;
			Dictionary<int, int> folderOfPerson = RunReader("select IDOsoba, ID_Strom from Osoby where IDOsoba in (select ID_Osoba from Karty where (Priznaky & 2) = 2)",
				r => new KeyValuePair<int, int>(r.GetInt32(0), r.GetInt32(1))).ToDictionary(kv => kv.Key, kv => kv.Value);
			return cards.Where(kv => !(folderOfPerson.ContainsKey(kv.Value) && folders.IsEHSSubFolder(folderOfPerson[kv.Value], ehsRoot)))
				.ToDictionary(kv => kv.Key, kv => kv.Value);
		}

		#endregion

		#region Archive, events, presence

		/// <summary>
		/// Writes an archive mark of a controller module for a card code (with the card and its
		/// holder when the code is known).
		/// </summary>
		public void InsertArchiv2(int systemHWAddress, int moduleHWAddress, string cardCode, int eventCode, int keyCode)
		{
			IDCard card = string.IsNullOrEmpty(cardCode) ? null : FindCardCode(cardCode);
			InsertArchiv(systemHWAddress, moduleHWAddress, eventCode, keyCode, cardCode, card == null || card.IDPerson == 0 ? (int?)null : card.IDPerson, card == null ? (int?)null : card.Id, null);
		}

		/// <summary>
		/// Writes the "visit issued" mark (module 252) that the presence list reads back.
		/// </summary>
		public void SaveNavstevaIntoArchiv(int idPerson, int idCard, IDCardCode code, int hwController, int eventCode, int keyCode, string note)
		{
			InsertArchiv(hwController, VisitArchiveModule, eventCode, keyCode, code == null ? null : code.ToString(), idPerson, idCard == 0 ? (int?)null : idCard, note);
		}

		void InsertArchiv(int hwSystem, int hwModule, int eventCode, int keyCode, string cardCode, int? idPerson, int? idCard, string note)
		{
			RunNonQuery("insert into Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, KodKlavesy, KodKarty, ID_Osoba, ID_Karta, Poznamka) "
				+ "values (getdate(), @HWSystem, @HWSitovyModul, @KodUdalosti, @KodKlavesy, @KodKarty, @ID_Osoba, @ID_Karta, @Poznamka)",
				"@HWSystem", hwSystem, "@HWSitovyModul", hwModule, "@KodUdalosti", eventCode, "@KodKlavesy", keyCode,
				"@KodKarty", (object)cardCode ?? DBNull.Value, "@ID_Osoba", (object)idPerson ?? DBNull.Value, "@ID_Karta", (object)idCard ?? DBNull.Value,
				"@Poznamka", (object)note ?? DBNull.Value);
		}

		/// <summary>
		/// The archive event with its person's name, or null.
		/// </summary>
		public ArchiveEvent GetArchiveEvent(long idEvent)
		{
			List<ArchiveEvent> list = RunReader("select A.IDArchiv, A.DatumACas, A.HWSystem, A.HWSitovyModul, A.KodUdalosti, A.ID_Osoba, O.Prijmeni, O.Jmeno "
				+ "from Archiv A left join Osoby O on O.IDOsoba = A.ID_Osoba where A.IDArchiv = @IDArchiv",
				r => new ArchiveEvent(r.GetInt64(0), r.GetDateTime(1), r.GetInt32(2), r.GetInt32(3), r.GetInt32(4), r.IsDBNull(5) ? 0 : r.GetInt32(5),
					(ReadString(r, 6) + " " + ReadString(r, 7)).Trim()), "@IDArchiv", idEvent);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// Puts the person in the area from now; an area id of 0 or less means the person left.
		/// </summary>
		public void SavePresence(int idPerson, int idArea)
		{
			RunNonQuery("delete from Pritomnost where ID_Osoba = @ID_Osoba", "@ID_Osoba", idPerson);
			if (idArea > 0)
				RunNonQuery("insert into Pritomnost (ID_Osoba, ID_Oblast, DatumACas) values (@ID_Osoba, @ID_Oblast, getdate())", "@ID_Osoba", idPerson, "@ID_Oblast", idArea);
		}

		/// <summary>
		/// The area the person is present in, 0 when absent.
		/// </summary>
		public int GetPresentPersonAreaIdNoRightsSolving(int idPerson)
		{
			object v = RunScalar("select ID_Oblast from Pritomnost where ID_Osoba = @ID_Osoba", "@ID_Osoba", idPerson);
			return v == null || v == DBNull.Value ? 0 : Convert.ToInt32(v);
		}

		public List<EventRuleArg> LoadVISExitEventRules()
		{
			return RunReader("select HWSystem, HWModul, KodKlavesy from PravidlaOdchodu order by HWSystem, HWModul, KodKlavesy",
				r => new EventRuleArg(r.GetInt32(0), r.GetInt32(1), r.GetInt32(2)) { Changed = false });
		}

		/// <summary>
		/// Stores the rule (once).
		/// </summary>
		public void SaveVISExitEventRule(EventRuleArg rule)
		{
			object[] values = new object[] { "@HWSystem", rule.IdSystem, "@HWModul", rule.IdModule, "@KodKlavesy", rule.KeyCode };
			RunNonQuery("delete from PravidlaOdchodu where HWSystem = @HWSystem and HWModul = @HWModul and KodKlavesy = @KodKlavesy; "
				+ "insert into PravidlaOdchodu (HWSystem, HWModul, KodKlavesy) values (@HWSystem, @HWModul, @KodKlavesy)", values);
			rule.Changed = false;
		}

		public void DeleteVISExitEventRuleArg(EventRuleArg rule)
		{
			RunNonQuery("delete from PravidlaOdchodu where HWSystem = @HWSystem and HWModul = @HWModul and KodKlavesy = @KodKlavesy",
				"@HWSystem", rule.IdSystem, "@HWModul", rule.IdModule, "@KodKlavesy", rule.KeyCode);
		}

		#endregion

		#region Hardware and APS Key

		static IDController ReadController(SqlDataReader r)
		{
			return new IDController() { HWAddress = r.GetInt32(0), Name = r.GetString(1), Flags = r.GetInt32(2), SystemType = (SystemTypes)r.GetInt32(3), Deleted = r.GetBoolean(4) };
		}

		static IDModuleDefinition ReadModule(SqlDataReader r)
		{
			return new IDModuleDefinition()
			{
				HWController = r.GetInt32(0),
				HWAddress = r.GetInt32(1),
				Text = r.GetString(2),
				Flags = (IDModuleDefinition.IDModuleType)r.GetInt32(3),
				SerialNumber = r.GetInt64(4),
				PlainData = r.IsDBNull(5) ? null : (byte[])r.GetValue(5),
				Deleted = r.GetBoolean(6)
			};
		}

		const string _controllerColumns = "HWAdresa, Nazev, Priznaky, TypSystemu, Smazano";
		const string _moduleColumns = "HWSystem, HWAdresa, Nazev, Priznaky, VyrobniCislo, PlainData, Smazano";

		/// <summary>
		/// Adds the controllers' modules (not deleted) and user events.
		/// </summary>
		void FillControllers(List<IDController> controllers)
		{
			if (controllers.Count == 0)
				return;
			foreach (IDModuleDefinition m in RunReader("select " + _moduleColumns + " from Moduly where Smazano = 0 order by HWSystem, HWAdresa", ReadModule))
			{
				IDController c = controllers.Find(x => x.HWAddress == m.HWController);
				if (c != null)
					c.Modules.Add(m);
			}
			foreach (KeyValuePair<int, IDUserEvent> e in RunReader("select HWSystem, Kod, Nazev from UzivatelskeUdalosti order by HWSystem, Kod",
				r => new KeyValuePair<int, IDUserEvent>(r.GetInt32(0), new IDUserEvent(r.GetInt32(1), r.GetString(2)))))
			{
				IDController c = controllers.Find(x => x.HWAddress == e.Key);
				if (c != null)
					c.UserEvents.Add(e.Value);
			}
		}

		/// <summary>
		/// The controller with its modules and user events, or null.
		/// </summary>
		public IDController LoadIDController(int hwAddress)
		{
			List<IDController> list = RunReader("select " + _controllerColumns + " from Systemy where HWAdresa = @HWAdresa", ReadController, "@HWAdresa", hwAddress);
			FillControllers(list);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// The controllers that are not deleted.
		/// </summary>
		public IDControllerCollection LoadIDControllerCollection()
		{
			return LoadIDControllerCollection(false);
		}

		/// <summary>
		/// The controllers with their modules and user events; deleted ones only with <paramref name="deleted"/>.
		/// </summary>
		public IDControllerCollection LoadIDControllerCollection(bool deleted)
		{
			IDControllerCollection c = new IDControllerCollection();
			c.AddRange(RunReader("select " + _controllerColumns + " from Systemy where (Smazano = 0 or @Smazano = 1) order by HWAdresa", ReadController, "@Smazano", deleted));
			FillControllers(c);
			return c;
		}

		/// <summary>
		/// The module with its system events, or null.
		/// </summary>
		public IDModuleDefinition LoadIDModuleDefinition(int moduleHWAddress, int systemHWAddress)
		{
			List<IDModuleDefinition> list = RunReader("select " + _moduleColumns + " from Moduly where HWSystem = @HWSystem and HWAdresa = @HWAdresa",
				ReadModule, "@HWSystem", systemHWAddress, "@HWAdresa", moduleHWAddress);
			if (list.Count == 0)
				return null;
			list[0].SystemEvents = LoadIDSystemEventCollection(list[0]);
			return list[0];
		}

		/// <summary>
		/// All modules that are not deleted.
		/// </summary>
		public IDModuleDefinitionCollection LoadIDModuleDefinitionCollection()
		{
			IDModuleDefinitionCollection c = new IDModuleDefinitionCollection();
			c.AddRange(RunReader("select " + _moduleColumns + " from Moduly where Smazano = 0 order by HWSystem, HWAdresa", ReadModule));
			return c;
		}

		/// <summary>
		/// The controller's modules that are not deleted.
		/// </summary>
		public IDModuleDefinitionCollection LoadIDModuleDefinitionCollection(IDController controller)
		{
			IDModuleDefinitionCollection c = new IDModuleDefinitionCollection();
			c.AddRange(RunReader("select " + _moduleColumns + " from Moduly where Smazano = 0 and HWSystem = @HWSystem order by HWAdresa", ReadModule, "@HWSystem", controller.HWAddress));
			return c;
		}

		public IDSystemEventCollection LoadIDSystemEventCollection(IDModuleDefinition module)
		{
			IDSystemEventCollection c = new IDSystemEventCollection();
			c.AddRange(RunReader("select KodUdalosti, Popis from SystemoveUdalosti where HWSystem = @HWSystem and HWModul = @HWModul order by KodUdalosti",
				r => new IDSystemEvent(r.GetInt32(0), r.GetString(1)), "@HWSystem", module.HWController, "@HWModul", module.HWAddress));
			return c;
		}

		/// <summary>
		/// The card settings (Promenne rows named as the properties; a card code of 32 bits when
		/// CardLength is not set).
		/// </summary>
		public IDSystemProperties LoadSystemProperties()
		{
			return new IDSystemProperties()
			{
				CardLength = ReadPromennaValue("CardLength", 32),
				APSKeyIndexResident = ReadPromennaValue("APSKeyIndexResident", 0),
				APSKeyIndexHotel = ReadPromennaValue("APSKeyIndexHotel", 0),
				APSKeyIndexVisitor = ReadPromennaValue("APSKeyIndexVisitor", 0),
				APSKeyIndexSpecial = ReadPromennaValue("APSKeyIndexSpecial", 0),
				UseCardExpiration = ReadPromennaValue("UseCardExpiration", 0) == 1
			};
		}

		/// <summary>
		/// The time plans of the APS Key readers by id.
		/// </summary>
		public SortedList<int, byte[]> LoadIDTimePlanCollection()
		{
			SortedList<int, byte[]> plans = new SortedList<int, byte[]>();
			foreach (KeyValuePair<int, byte[]> p in RunReader("select IDCasovyPlan, Data from CasovePlany", r => new KeyValuePair<int, byte[]>(r.GetInt32(0), (byte[])r.GetValue(1))))
				plans.Add(p.Key, p.Value);
			return plans;
		}

		public List<DateTime> LoadIDHolidayCollection()
		{
			return RunReader("select Datum from Svatky order by Datum", r => r.GetDateTime(0));
		}

		/// <summary>
		/// The access groups the APS Key reader admits offline.
		/// </summary>
		public List<int> GetIDOfflineAccess(int hwController, int hwAddress)
		{
			return RunReader("select ID_Skupina from OfflinePristupy where HWSystem = @HWSystem and HWModul = @HWModul order by ID_Skupina",
				r => r.GetInt32(0), "@HWSystem", hwController, "@HWModul", hwAddress);
		}

		#endregion
	}
}
