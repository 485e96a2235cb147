using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using APS400nAdministrator.Core;

namespace APS400nAdministrator.Database
{
	/// <summary>
	/// Personal documents, their types and issuing states (tables Doklady, TypyDokladu,
	/// StatyVydani), and the command helpers of this part. Every call opens its own connection.
	/// </summary>
	public partial class IDDatabase
	{
		#region Command helpers

		private SqlCommand NewCommand(SqlConnection cn, string sql, params object[] nameValuePairs)
		{
			SqlCommand cmd = new SqlCommand(sql, cn);
			for (int i = 0; i < nameValuePairs.Length; i += 2)
			{
				cmd.Parameters.AddWithValue((string)nameValuePairs[i], nameValuePairs[i + 1] ?? DBNull.Value);
			}
			return cmd;
		}

		private int RunNonQuery(string sql, params object[] nameValuePairs)
		{
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, sql, nameValuePairs))
				{
					return cmd.ExecuteNonQuery();
				}
			}
		}

		internal object RunScalar(string sql, params object[] nameValuePairs)
		{
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, sql, nameValuePairs))
				{
					return cmd.ExecuteScalar();
				}
			}
		}

		internal List<T> RunReader<T>(string sql, Func<SqlDataReader, T> read, params object[] nameValuePairs)
		{
			List<T> list = new List<T>();
			using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();
				using (SqlCommand cmd = NewCommand(cn, sql, nameValuePairs))
				using (SqlDataReader r = cmd.ExecuteReader())
				{
					while (r.Read())
					{
						list.Add(read(r));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Inserts a row and returns the identity the insert produced.
		/// </summary>
		private int RunInsert(string sql, params object[] nameValuePairs)
		{
			return Convert.ToInt32(RunScalar(sql + "; select cast(SCOPE_IDENTITY() as int)", nameValuePairs));
		}

		private static string ReadString(SqlDataReader r, int i)
		{
			return r.IsDBNull(i) ? string.Empty : r.GetString(i);
		}

		private static char ReadChar(SqlDataReader r, int i)
		{
			string s = ReadString(r, i);
			return s.Length > 0 ? s[0] : '\0';
		}

		private static string CharText(char c)
		{
			return c == '\0' ? string.Empty : c.ToString();
		}

		#endregion

		#region Personal documents

		private const string _documentColumns = "IDDoklad, ID_Osoba, Cislo, Typ, PodTyp, Stat, MRZPrijmeni, MRZJmeno, Smazano";

		private static PersonalDocument ReadPersonalDocument(SqlDataReader r)
		{
			return new PersonalDocument()
			{
				Id = r.GetInt32(0),
				IdPerson = r.GetInt32(1),
				Number = ReadString(r, 2),
				MRZPersonalDocumentType = ReadChar(r, 3),
				MRZPersonalDocumentSubType = ReadChar(r, 4),
				MRZPersonalDocumentIssuingState = ReadString(r, 5),
				MRZLastName = ReadString(r, 6),
				MRZFirstName = ReadString(r, 7),
				Deleted = r.GetBoolean(8)
			};
		}

		/// <summary>
		/// The documents of a person; deleted ones only when <paramref name="deleted"/> is true.
		/// </summary>
		public List<PersonalDocument> GetPersonalDocuments(bool deleted, IDPerson person)
		{
			return RunReader("select " + _documentColumns + " from Doklady where ID_Osoba = @ID_Osoba and (Smazano = 0 or @Smazano = 1) order by IDDoklad",
				ReadPersonalDocument, "@ID_Osoba", person.Id, "@Smazano", deleted);
		}

		/// <summary>
		/// Finds a stored document, deleted or not, with the number, type and issuing state of the
		/// given one; null when there is none.
		/// </summary>
		public PersonalDocument FindPersonalDocument(PersonalDocument document)
		{
			List<PersonalDocument> found = RunReader("select " + _documentColumns + " from Doklady where Cislo = @Cislo and Typ = @Typ and Stat = @Stat order by Smazano, IDDoklad",
				ReadPersonalDocument, "@Cislo", document.Number, "@Typ", CharText(document.MRZPersonalDocumentType), "@Stat", document.MRZPersonalDocumentIssuingState);
			return found.Count > 0 ? found[0] : null;
		}

		/// <summary>
		/// Inserts the document (Id 0, Id is set afterwards) or updates it. Its type and issuing
		/// state must be among the stored, not deleted ones.
		/// </summary>
		public void Save(PersonalDocument document)
		{
			if (Convert.ToInt32(RunScalar("select count(*) from StatyVydani where Kod = @Kod and Smazano = 0", "@Kod", document.MRZPersonalDocumentIssuingState)) == 0)
				throw new ArgumentException(string.Format("Unknown issuing state \"{0}\".", document.MRZPersonalDocumentIssuingState));
			if (Convert.ToInt32(RunScalar("select count(*) from TypyDokladu where Typ = @Typ and Smazano = 0", "@Typ", CharText(document.MRZPersonalDocumentType))) == 0)
				throw new ArgumentException(string.Format("Unknown document type \"{0}\".", document.MRZPersonalDocumentType));
			object[] values = new object[] {
				"@ID_Osoba", document.IdPerson, "@Cislo", document.Number, "@Typ", CharText(document.MRZPersonalDocumentType),
				"@PodTyp", CharText(document.MRZPersonalDocumentSubType), "@Stat", document.MRZPersonalDocumentIssuingState,
				"@MRZPrijmeni", document.MRZLastName, "@MRZJmeno", document.MRZFirstName, "@Smazano", document.Deleted, "@IDDoklad", document.Id };
			if (document.Id == 0)
			{
				document.Id = RunInsert("insert into Doklady (ID_Osoba, Cislo, Typ, PodTyp, Stat, MRZPrijmeni, MRZJmeno, Smazano) values (@ID_Osoba, @Cislo, @Typ, @PodTyp, @Stat, @MRZPrijmeni, @MRZJmeno, @Smazano)", values);
			}
			else
			{
				RunNonQuery("update Doklady set ID_Osoba = @ID_Osoba, Cislo = @Cislo, Typ = @Typ, PodTyp = @PodTyp, Stat = @Stat, MRZPrijmeni = @MRZPrijmeni, MRZJmeno = @MRZJmeno, Smazano = @Smazano where IDDoklad = @IDDoklad", values);
			}
		}

		/// <summary>
		/// Marks the document deleted; FindPersonalDocument still finds it, so a new scan can
		/// restore it.
		/// </summary>
		public void Delete(PersonalDocument document)
		{
			RunNonQuery("update Doklady set Smazano = 1 where IDDoklad = @IDDoklad", "@IDDoklad", document.Id);
			document.Deleted = true;
		}

		#endregion

		#region Document types

		public List<PersonalDocumentType> GetPersonalDocumentTypes(bool deleted)
		{
			return RunReader("select IDTypDokladu, Typ, Popis from TypyDokladu where Smazano = 0 or @Smazano = 1 order by Typ",
				r => new PersonalDocumentType(ReadChar(r, 1), ReadString(r, 2), r.GetInt32(0)) { Changed = false }, "@Smazano", deleted);
		}

		/// <summary>
		/// Stores the type under its code: a code stored before (even deleted) is updated and
		/// restored, a new code is inserted.
		/// </summary>
		public void Save(PersonalDocumentType documentType)
		{
			object[] values = new object[] { "@Typ", CharText(documentType.DocumentType), "@Popis", documentType.Description };
			if (RunNonQuery("update TypyDokladu set Popis = @Popis, Smazano = 0 where Typ = @Typ", values) == 0)
				RunNonQuery("insert into TypyDokladu (Typ, Popis, Smazano) values (@Typ, @Popis, 0)", values);
			documentType.Id = Convert.ToInt32(RunScalar("select IDTypDokladu from TypyDokladu where Typ = @Typ", values));
			documentType.Changed = false;
		}

		public void Delete(PersonalDocumentType documentType)
		{
			RunNonQuery("update TypyDokladu set Smazano = 1 where Typ = @Typ", "@Typ", CharText(documentType.DocumentType));
		}

		#endregion

		#region Issuing states

		public List<PersonalDocumentIssuingState> GetPersonalDocumentIssuingStates(bool deleted)
		{
			return RunReader("select IDStatVydani, Kod, Popis from StatyVydani where Smazano = 0 or @Smazano = 1 order by Kod",
				r => new PersonalDocumentIssuingState(ReadString(r, 1), ReadString(r, 2), r.GetInt32(0)) { Changed = false }, "@Smazano", deleted);
		}

		/// <summary>
		/// Stores the state under its code, as Save(PersonalDocumentType) does.
		/// </summary>
		public void Save(PersonalDocumentIssuingState state)
		{
			object[] values = new object[] { "@Kod", state.StateCode, "@Popis", state.Description };
			if (RunNonQuery("update StatyVydani set Popis = @Popis, Smazano = 0 where Kod = @Kod", values) == 0)
				RunNonQuery("insert into StatyVydani (Kod, Popis, Smazano) values (@Kod, @Popis, 0)", values);
			state.Id = Convert.ToInt32(RunScalar("select IDStatVydani from StatyVydani where Kod = @Kod", values));
			state.Changed = false;
		}

		public void Delete(PersonalDocumentIssuingState state)
		{
			RunNonQuery("update StatyVydani set Smazano = 1 where Kod = @Kod", "@Kod", state.StateCode);
		}

		#endregion
	}
}
