// Stand-in for Microsoft SQL Server for this project's tests and tries: the T-SQL part.
// Splits T-SQL into statements, runs control flow (IF, WHILE, BEGIN/END, DECLARE, SET, RETURN,
// RAISERROR, EXEC) itself and hands each data statement to SQLite, rewritten only where SQLite
// needs it. Column types of results follow the declared T-SQL types of the tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace APS.Stubs.SqlServer
{
	enum K { Word, Quoted, Str, NStr, Num, Hex, Var, Op, LParen, RParen, Comma, Semi, Dot }

	class Tok
	{
		public K K;
		public string S;
		public Tok(K k, string s) { K = k; S = s; }
		public string U => S.ToUpperInvariant();
		public bool Is(string word) => K == K.Word && string.Equals(S, word, StringComparison.OrdinalIgnoreCase);
		public override string ToString() => S;
	}

	/// A T-SQL type as declared: name, length (-1 = max), precision and scale.
	class SqlType
	{
		public string Name;
		public int Len, Prec, Scale;
		public SqlType(string name, int len = 0, int prec = 0, int scale = 0) { Name = name.ToLowerInvariant(); Len = len; Prec = prec; Scale = scale; }

		public static SqlType Parse(List<Tok> t)
		{
			if (t.Count == 0)
				return null;
			string name = t[0].S;
			int i = 1;
			if (i < t.Count && t[i].K == K.Dot) { name = t[2].S; i = 3; }
			List<int> args = new List<int>();
			if (i < t.Count && t[i].K == K.LParen)
			{
				for (i++; i < t.Count && t[i].K != K.RParen; i++)
					if (t[i].K == K.Num) args.Add(int.Parse(t[i].S, CultureInfo.InvariantCulture));
					else if (t[i].Is("max")) args.Add(-1);
			}
			SqlType st = new SqlType(name);
			switch (st.Name)
			{
				case "decimal": case "numeric": st.Prec = args.Count > 0 ? args[0] : 18; st.Scale = args.Count > 1 ? args[1] : 0; break;
				case "money": st.Prec = 19; st.Scale = 4; break;
				case "smallmoney": st.Prec = 10; st.Scale = 4; break;
				default: st.Len = args.Count > 0 ? args[0] : (st.Name.Contains("var") ? 1 : st.Name.EndsWith("char") || st.Name == "binary" ? 1 : 0); break;
			}
			if (st.Name == "text" || st.Name == "ntext" || st.Name == "image" || st.Name == "xml")
				st.Len = -1;
			if (st.Name == "sysname") { st.Name = "nvarchar"; st.Len = 128; }
			return st;
		}

		public static SqlType Parse(string text) => Parse(TSql.Lex(text));
		public bool IsString => Name.Contains("char") || Name == "text" || Name == "ntext" || Name == "xml";
		public bool IsBinary => Name.Contains("binary") || Name == "image" || Name == "timestamp" || Name == "rowversion";
		public bool IsDate => Name.Contains("date") || Name == "time";
		public bool IsInt => Name == "int" || Name == "bigint" || Name == "smallint" || Name == "tinyint" || Name == "bit";
		public override string ToString() => Name + (Prec > 0 ? "(" + Prec + "," + Scale + ")" : Len != 0 ? "(" + (Len < 0 ? "max" : Len.ToString()) + ")" : "");
		public static readonly SqlType Int = new SqlType("int"), BigInt = new SqlType("bigint"), DateTime = new SqlType("datetime"),
			Float = new SqlType("float"), Identity = new SqlType("numeric", 0, 38, 0), NVarChar = new SqlType("nvarchar", 4000),
			VarBinary = new SqlType("varbinary", -1), Guid = new SqlType("uniqueidentifier");
	}

	/// An error the client gets as a TDS ERROR token.
	class SqlError : Exception
	{
		public int Number, Class, State;
		public string Proc;
		public SqlError(int number, int cls, int state, string message) : base(message) { Number = number; Class = cls; State = state; }
	}

	class ReturnEx : Exception { public int Status; public ReturnEx(int s) { Status = s; } }
	class BreakEx : Exception { public bool Continue; }

	class Var { public SqlType T; public object V; public Var(SqlType t, object v) { T = t; V = v; } }

	class Column { public string Name; public SqlType T; }

	class ResultSet { public List<Column> Cols = new List<Column>(); public List<object[]> Rows = new List<object[]>(); }

	/// Where the statements' results go (the TDS layer).
	interface IOut
	{
		void Result(ResultSet rs, bool inProc);
		void Done(bool inProc, bool count, long rows, int curCmd);
		void Message(SqlError e, bool error);
		void ReturnStatus(int status);
		void ProcDone();
	}

	abstract class Stmt { }
	class Simple : Stmt { public List<Tok> T; }
	class Block : Stmt { public List<Stmt> L = new List<Stmt>(); }
	class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then, Else; public bool Loop; }
	class TryStmt : Stmt { public Block Try, Catch; }

	class ProcParam { public string Name; public SqlType T; public List<Tok> Default; public bool Output; }

	class Proc
	{
		public string Name;
		public List<ProcParam> Params = new List<ProcParam>();
		public Block Body;
	}

	/// Variables of one batch or procedure call.
	class Scope
	{
		public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
		public string Proc;
		public bool InProc;
		public int Depth;
	}

	static class TSql
	{
		public static List<Tok> Lex(string s)
		{
			List<Tok> r = new List<Tok>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < n && s[i + 1] == '*')
				{
					int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = e < 0 ? n : e + 2;
					continue;
				}
				if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
				{
					bool nstr = c != '\'';
					i += nstr ? 2 : 1;
					StringBuilder sb = new StringBuilder();
					while (i < n)
					{
						if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
						sb.Append(s[i++]);
					}
					r.Add(new Tok(nstr ? K.NStr : K.Str, sb.ToString()));
					continue;
				}
				if (c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : '"';
					// The quoted name ends at the first closing ] or ", so a doubled ]] or ""
					// inside the name is not read as one escaped character, unlike SQL Server.
					int e = s.IndexOf(close, i + 1);
					if (e < 0) e = n;
					r.Add(new Tok(K.Quoted, s.Substring(i + 1, e - i - 1)));
					i = e + 1;
					continue;
				}
				if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
				{
					int st = i; i += 2;
					while (i < n && Uri.IsHexDigit(s[i])) i++;
					r.Add(new Tok(K.Hex, s.Substring(st, i - st)));
					continue;
				}
				if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
				{
					int st = i;
					while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
					if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
					{ i += 2; while (i < n && char.IsDigit(s[i])) i++; }
					r.Add(new Tok(K.Num, s.Substring(st, i - st)));
					continue;
				}
				if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
				{
					int st = i; i++;
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
					string w = s.Substring(st, i - st);
					r.Add(new Tok(c == '@' ? K.Var : K.Word, w));
					continue;
				}
				switch (c)
				{
					case '(': r.Add(new Tok(K.LParen, "(")); i++; continue;
					case ')': r.Add(new Tok(K.RParen, ")")); i++; continue;
					case ',': r.Add(new Tok(K.Comma, ",")); i++; continue;
					case ';': r.Add(new Tok(K.Semi, ";")); i++; continue;
					case '.': r.Add(new Tok(K.Dot, ".")); i++; continue;
				}
				string two = i + 1 < n ? s.Substring(i, 2) : "";
				if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "+=" || two == "-=" || two == "||")
				{ r.Add(new Tok(K.Op, two)); i += 2; continue; }
				r.Add(new Tok(K.Op, c.ToString()));
				i++;
			}
			return r;
		}

		/// The batches of a script: split on lines that are GO.
		public static List<string> SplitGo(string script)
		{
			List<string> r = new List<string>();
			StringBuilder sb = new StringBuilder();
			foreach (string line in script.Replace("\r", "").Split('\n'))
			{
				// Only a bare GO line splits batches. A count after it, such as GO 5, which sqlcmd
				// accepts to run the batch that many times, does not match, so that line stays
				// inside the batch text.
				if (Regex.IsMatch(line, @"^\s*GO\s*(--.*)?$", RegexOptions.IgnoreCase))
				{
					if (sb.ToString().Trim().Length > 0) r.Add(sb.ToString());
					sb.Clear();
				}
				else
					sb.Append(line).Append('\n');
			}
			if (sb.ToString().Trim().Length > 0) r.Add(sb.ToString());
			return r;
		}

		static readonly HashSet<string> StmtStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "WHILE", "BEGIN", "END", "RETURN", "EXEC", "EXECUTE",
			"RAISERROR", "PRINT", "THROW", "CREATE", "ALTER", "DROP", "TRUNCATE", "USE", "COMMIT", "ROLLBACK", "BREAK", "CONTINUE", "GRANT" };

		/// Index after the end of the simple statement or condition that starts at s.
		static int StmtEnd(List<Tok> t, int s, bool cond)
		{
			string first = cond ? "" : t[s].U;
			if ((first == "CREATE" || first == "ALTER") && s + 1 < t.Count && (t[s + 1].Is("PROC") || t[s + 1].Is("PROCEDURE") || t[s + 1].Is("VIEW") || t[s + 1].Is("FUNCTION") || t[s + 1].Is("TRIGGER")))
				return t.Count;
			int depth = 0, caseDepth = 0;
			bool partSeen = false;
			for (int j = cond ? s : s + 1; j < t.Count; j++)
			{
				Tok k = t[j];
				if (k.K == K.LParen) depth++;
				else if (k.K == K.RParen) depth--;
				else if (k.K == K.Semi && depth == 0) return j;
				else if (k.K == K.Word && depth == 0)
				{
					if (k.Is("CASE")) { caseDepth++; continue; }
					if (k.Is("END") && caseDepth > 0) { caseDepth--; continue; }
					if (caseDepth > 0 || !StmtStart.Contains(k.S)) continue;
					string prev = j > 0 ? t[j - 1].U : "";
					if (k.Is("SELECT") && (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT")) continue;
					if (k.Is("SELECT") && first == "INSERT" && !partSeen && !t.Skip(s).Take(j - s).Any(x => x.Is("VALUES"))) { partSeen = true; continue; }
					if (k.Is("SET") && first == "UPDATE" && !partSeen) { partSeen = true; continue; }
					if ((k.Is("DROP") || k.Is("ALTER")) && first == "ALTER") continue;
					if (first == "BEGIN" || first == "COMMIT" || first == "ROLLBACK") { if (k.Is("TRAN") || k.Is("TRANSACTION")) continue; }
					return j;
				}
			}
			return t.Count;
		}

		public static Block Parse(List<Tok> t)
		{
			int i = 0;
			Block b = new Block();
			while (true)
			{
				while (i < t.Count && t[i].K == K.Semi) i++;
				if (i >= t.Count) break;
				b.L.Add(ParseStmt(t, ref i));
			}
			return b;
		}

		static Stmt ParseStmt(List<Tok> t, ref int i)
		{
			while (i < t.Count && t[i].K == K.Semi) i++;
			if (i >= t.Count) return new Block();
			Tok k = t[i];
			if (k.Is("BEGIN") && i + 1 < t.Count && !t[i + 1].Is("TRAN") && !t[i + 1].Is("TRANSACTION"))
			{
				if (t[i + 1].Is("TRY"))
				{
					i += 2;
					TryStmt ts = new TryStmt { Try = ParseBlock(t, ref i) };
					if (i < t.Count && t[i].Is("TRY")) i++;
					if (i + 1 < t.Count && t[i].Is("BEGIN") && t[i + 1].Is("CATCH"))
					{
						i += 2;
						ts.Catch = ParseBlock(t, ref i);
						if (i < t.Count && t[i].Is("CATCH")) i++;
					}
					return ts;
				}
				i++;
				return ParseBlock(t, ref i);
			}
			if (k.Is("IF") || k.Is("WHILE"))
			{
				int e = StmtEnd(t, i + 1, true);
				IfStmt s = new IfStmt { Cond = t.GetRange(i + 1, e - i - 1), Loop = k.Is("WHILE") };
				i = e;
				s.Then = ParseStmt(t, ref i);
				int save = i;
				while (i < t.Count && t[i].K == K.Semi) i++;
				if (!s.Loop && i < t.Count && t[i].Is("ELSE")) { i++; s.Else = ParseStmt(t, ref i); }
				else i = save;
				return s;
			}
			int end = StmtEnd(t, i, false);
			if (end == i) throw new SqlError(156, 15, 1, "Incorrect syntax near the keyword '" + k.S + "'.");
			Simple st = new Simple { T = t.GetRange(i, end - i) };
			i = end;
			return st;
		}

		static Block ParseBlock(List<Tok> t, ref int i)
		{
			Block b = new Block();
			while (true)
			{
				while (i < t.Count && t[i].K == K.Semi) i++;
				if (i >= t.Count) throw new SqlError(102, 15, 1, "Incorrect syntax: BEGIN without END.");
				if (t[i].Is("END")) { i++; return b; }
				b.L.Add(ParseStmt(t, ref i));
			}
		}

		/// Splits tokens on commas at paren depth 0.
		public static List<List<Tok>> SplitCommas(List<Tok> t, int from = 0, int to = -1)
		{
			if (to < 0) to = t.Count;
			List<List<Tok>> r = new List<List<Tok>>();
			List<Tok> cur = new List<Tok>();
			int depth = 0;
			for (int i = from; i < to; i++)
			{
				if (t[i].K == K.LParen) depth++;
				if (t[i].K == K.RParen) depth--;
				if (t[i].K == K.Comma && depth == 0) { r.Add(cur); cur = new List<Tok>(); continue; }
				cur.Add(t[i]);
			}
			if (cur.Count > 0 || r.Count > 0) r.Add(cur);
			return r;
		}

		public static int Match(List<Tok> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].K == K.LParen) depth++;
				if (t[i].K == K.RParen && --depth == 0) return i;
			}
			return t.Count - 1;
		}

		/// Parameter declarations "@a int, @b nvarchar(50) = N'x' OUTPUT" (procedure headers, sp_executesql).
		public static List<ProcParam> ParseParams(List<Tok> t)
		{
			List<ProcParam> r = new List<ProcParam>();
			foreach (List<Tok> p in SplitCommas(t))
			{
				if (p.Count == 0 || p[0].K != K.Var) continue;
				ProcParam pp = new ProcParam { Name = p[0].S };
				int j = 1;
				if (j < p.Count && p[j].Is("AS")) j++;
				int e = j;
				while (e < p.Count && !(p[e].K == K.Op && p[e].S == "=") && !p[e].Is("OUTPUT") && !p[e].Is("OUT") && !p[e].Is("READONLY")) e++;
				pp.T = SqlType.Parse(p.GetRange(j, e - j));
				if (e < p.Count && p[e].S == "=")
				{
					int d = e + 1, de = d;
					while (de < p.Count && !p[de].Is("OUTPUT") && !p[de].Is("OUT")) de++;
					pp.Default = p.GetRange(d, de - d);
					e = de;
				}
				if (e < p.Count && (p[e].Is("OUTPUT") || p[e].Is("OUT"))) pp.Output = true;
				r.Add(pp);
			}
			return r;
		}

		public static Proc ParseProc(string text)
		{
			List<Tok> t = Lex(text);
			// The name is taken from the third token, so CREATE OR ALTER PROCEDURE, which SQL
			// Server accepts, yields the word ALTER here instead of the procedure's name.
			int i = 2;
			Proc p = new Proc();
			p.Name = t[i].S;
			i++;
			// Only the last dotted part is kept, so the schema is dropped. Procedures with the
			// same name in different schemas share one name here, while SQL Server keeps them
			// apart.
			while (i + 1 < t.Count && t[i].K == K.Dot) { p.Name = t[i + 1].S; i += 2; }
			int asAt = i, depth = 0;
			for (; asAt < t.Count; asAt++)
			{
				if (t[asAt].K == K.LParen) depth++;
				if (t[asAt].K == K.RParen) depth--;
				if (depth == 0 && t[asAt].Is("AS")) break;
			}
			List<Tok> head = t.GetRange(i, asAt - i);
			int w = head.FindIndex(x => x.Is("WITH"));
			if (w >= 0) head = head.GetRange(0, w);
			if (head.Count > 0 && head[0].K == K.LParen && head[head.Count - 1].K == K.RParen) head = head.GetRange(1, head.Count - 2);
			p.Params = ParseParams(head);
			p.Body = Parse(t.GetRange(asAt + 1, t.Count - asAt - 1));
			return p;
		}

		public static readonly Regex IsoDate = new Regex(@"^(\d{4})-(\d{2})-(\d{2})(?:[T ](\d{2}):(\d{2})(?::(\d{2})(\.\d+)?)?)?$");

		public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

		/// Date literals and parameters are kept as text in one sortable form.
		public static string NormDate(string s)
		{
			Match m = IsoDate.Match(s.Trim());
			if (!m.Success) return s;
			string frac = m.Groups[7].Success ? (m.Groups[7].Value + "000").Substring(0, 4) : ".000";
			return m.Groups[1].Value + "-" + m.Groups[2].Value + "-" + m.Groups[3].Value + " " +
				(m.Groups[4].Success ? m.Groups[4].Value : "00") + ":" + (m.Groups[5].Success ? m.Groups[5].Value : "00") + ":" +
				(m.Groups[6].Success ? m.Groups[6].Value : "00") + frac;
		}

		public static DateTime ParseDate(object v)
		{
			if (v is DateTime d) return d;
			if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, CultureInfo.InvariantCulture));
			string s = NormDate(Convert.ToString(v, CultureInfo.InvariantCulture));
			if (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			throw new SqlError(241, 16, 1, "Conversion failed when converting date and/or time from character string.");
		}

		public static string FormatDate(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);
	}
}
