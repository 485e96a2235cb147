// Stand-in for Microsoft SQL Server for this project's tests and tries: runs T-SQL on SQLite.
// One SQLite connection is shared by all client connections; requests run one at a time.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace APS.Stubs.SqlServer
{
	/// State of one client connection.
	class Session
	{
		public bool NoCount, FmtOnly;
		public object Identity;
		public long RowCount;
		public int TryDepth;
		public SqlError LastError;
		public int TranCount;
		public IOut Out;
	}

	class Engine
	{
		public readonly SqliteConnection Db;
		public readonly object Lock = new object();
		// Declared T-SQL type of every table column, by table, and by column name alone (for expressions).
		readonly Dictionary<string, Dictionary<string, SqlType>> _tables = new Dictionary<string, Dictionary<string, SqlType>>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, SqlType> _byColumn = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Proc> _procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);

		public Engine(string file)
		{
			Db = new SqliteConnection("Data Source=" + file + ";Pooling=False");
			Db.Open();
			Db.CreateFunction("getdate", () => TSql.FormatDate(DateTime.Now), false);
			Db.CreateFunction("getutcdate", () => TSql.FormatDate(DateTime.UtcNow), false);
			Db.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
			Db.CreateFunction("datediff", (string unit, object a, object b) => a == null || b == null ? (long?)null : DateDiff(unit, TSql.ParseDate(a), TSql.ParseDate(b)), true);
			Db.CreateFunction("dateadd", (string unit, object n, object d) => n == null || d == null ? null : TSql.FormatDate(DateAdd(unit, Convert.ToDouble(n, CultureInfo.InvariantCulture), TSql.ParseDate(d))), true);
			Db.CreateFunction("datepart", (string unit, object d) => d == null ? (long?)null : DatePart(unit, TSql.ParseDate(d)), true);
			Db.CreateFunction("year", (object d) => d == null ? (long?)null : TSql.ParseDate(d).Year, true);
			Db.CreateFunction("month", (object d) => d == null ? (long?)null : TSql.ParseDate(d).Month, true);
			Db.CreateFunction("day", (object d) => d == null ? (long?)null : TSql.ParseDate(d).Day, true);
			Db.CreateFunction("len", (object s) => s == null ? (long?)null : Convert.ToString(s, CultureInfo.InvariantCulture).TrimEnd(' ').Length, true);
			Db.CreateFunction("charindex", (object a, object b) => a == null || b == null ? (long?)null : Convert.ToString(b, CultureInfo.InvariantCulture).IndexOf(Convert.ToString(a, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) + 1, true);
			Db.CreateFunction("t_left", (object s, long n) => s == null ? null : Left(Convert.ToString(s, CultureInfo.InvariantCulture), n), true);
			Db.CreateFunction("t_right", (object s, long n) => { if (s == null) return null; string x = Convert.ToString(s, CultureInfo.InvariantCulture); return n >= x.Length ? x : x.Substring(x.Length - (int)n); }, true);
			Db.CreateFunction("t_datestyle", (object d, long style) => d == null ? null : !(d is string) ? Convert.ToString(d, CultureInfo.InvariantCulture) :
				TSql.ParseDate(d).ToString(style switch { 104 => "dd.MM.yyyy", 103 => "dd/MM/yyyy", 101 => "MM/dd/yyyy", 108 => "HH:mm:ss", 112 => "yyyyMMdd", 23 => "yyyy-MM-dd", 120 => "yyyy-MM-dd HH:mm:ss", _ => TSql.DateFormat }, CultureInfo.InvariantCulture), true);
			Db.CreateFunction("t_dateonly", (object d) => d == null ? null : TSql.FormatDate(TSql.ParseDate(d).Date), true);
			// Text compares as in a case-insensitive SQL Server collation: any letter case, trailing spaces ignored.
			Db.CreateCollation("CI", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase));
			Db.CreateFunction("like", (string pattern, object value) => Like(pattern, value, null), true);
			Db.CreateFunction("like", (string pattern, object value, string escape) => Like(pattern, value, escape), true);
			Exec("CREATE TABLE IF NOT EXISTS _coltypes (tbl TEXT, col TEXT, type TEXT, ord INTEGER)");
			Exec("CREATE TABLE IF NOT EXISTS _procs (name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
			using (SqliteCommand c = Db.CreateCommand())
			{
				c.CommandText = "SELECT tbl, col, type FROM _coltypes ORDER BY tbl, ord";
				using (SqliteDataReader r = c.ExecuteReader())
					while (r.Read()) Register(r.GetString(0), r.GetString(1), SqlType.Parse(r.GetString(2)), false);
				c.CommandText = "SELECT body FROM _procs";
				using (SqliteDataReader r = c.ExecuteReader())
					while (r.Read()) { Proc p = TSql.ParseProc(r.GetString(0)); _procs[p.Name] = p; }
			}
		}

		static readonly Dictionary<string, System.Text.RegularExpressions.Regex> _likes = new Dictionary<string, System.Text.RegularExpressions.Regex>();

		/// T-SQL LIKE: % _ [abc] [^a-z], case-insensitive.
		static bool? Like(string pattern, object value, string escape)
		{
			if (pattern == null || value == null) return null;
			string key = pattern + "\0" + escape;
			System.Text.RegularExpressions.Regex re;
			lock (_likes)
				if (!_likes.TryGetValue(key, out re))
				{
					StringBuilder sb = new StringBuilder("^");
					for (int i = 0; i < pattern.Length; i++)
					{
						char c = pattern[i];
						if (escape != null && escape.Length > 0 && c == escape[0] && i + 1 < pattern.Length) sb.Append(System.Text.RegularExpressions.Regex.Escape(pattern[++i].ToString()));
						else if (c == '%') sb.Append(".*");
						else if (c == '_') sb.Append('.');
						else if (c == '[' && pattern.IndexOf(']', i + 1) > i + 1)
						{
							int e = pattern.IndexOf(']', i + 1);
							string set = pattern.Substring(i + 1, e - i - 1);
							sb.Append('[').Append(set.StartsWith("^") ? "^" + set.Substring(1).Replace("\\", "\\\\") : set.Replace("\\", "\\\\")).Append(']');
							i = e;
						}
						else sb.Append(System.Text.RegularExpressions.Regex.Escape(c.ToString()));
					}
					re = new System.Text.RegularExpressions.Regex(sb.Append("$").ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
					_likes[key] = re;
				}
			return re.IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		static string Left(string s, long n) => n >= s.Length ? s : s.Substring(0, (int)Math.Max(0, n));

		void Exec(string sql)
		{
			using (SqliteCommand c = Db.CreateCommand()) { c.CommandText = sql; Run(c, () => c.ExecuteNonQuery()); }
		}

		void Register(string table, string col, SqlType t, bool store)
		{
			if (!_tables.TryGetValue(table, out var cols)) _tables[table] = cols = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
			cols[col] = t;
			if (!_byColumn.ContainsKey(col)) _byColumn[col] = t;
			if (store)
				using (SqliteCommand c = Db.CreateCommand())
				{
					c.CommandText = "INSERT INTO _coltypes (tbl, col, type, ord) VALUES (@t, @c, @y, @o)";
					c.Parameters.AddWithValue("@t", table); c.Parameters.AddWithValue("@c", col);
					c.Parameters.AddWithValue("@y", t.ToString()); c.Parameters.AddWithValue("@o", cols.Count);
					c.ExecuteNonQuery();
				}
		}

		/// Runs every *.sql of the folder in name order, batch by batch.
		public void RunScripts(string dir)
		{
			Session s = new Session { Out = new NullOut() };
			foreach (string f in Directory.GetFiles(dir, "*.sql").OrderBy(x => x, StringComparer.Ordinal))
				foreach (string batch in TSql.SplitGo(File.ReadAllText(f)))
				{
					try { RunBatch(s, batch, new Scope()); }
					catch (SqlError e) { throw new Exception(Path.GetFileName(f) + ": " + e.Message + "\n" + batch); }
				}
		}

		class NullOut : IOut
		{
			public void Result(ResultSet rs, bool inProc) { }
			public void Done(bool inProc, bool count, long rows, int curCmd) { }
			public void Message(SqlError e, bool error) { if (error) throw e; }
			public void ReturnStatus(int status) { }
			public void ProcDone() { }
		}

		public void RunBatch(Session s, string sql, Scope sc)
		{
			List<Tok> t = TSql.Lex(sql);
			Block b = TSql.Parse(t);
			Run(s, b, sc);
		}

		public Proc FindProc(string name)
		{
			name = name.Trim().Trim('[', ']');
			int dot = name.LastIndexOf('.');
			if (dot >= 0) name = name.Substring(dot + 1).Trim('[', ']');
			return _procs.TryGetValue(name, out Proc p) ? p : null;
		}

		/// Calls a procedure with the given arguments (by name, or by position when the name is null).
		public int Call(Session s, Proc p, List<(string name, object value)> args, Scope outer, Dictionary<string, object> outputs)
		{
			if (outer.Depth > 30) throw new SqlError(217, 16, 1, "Maximum stored procedure nesting level exceeded (limit 32).");
			Scope sc = new Scope { Proc = p.Name, InProc = true, Depth = outer.Depth + 1 };
			// Arguments that name no parameter, and positional ones beyond the parameter list, are
			// ignored by this stub, while SQL Server rejects such a call with an error.
			for (int i = 0; i < p.Params.Count; i++)
			{
				ProcParam pp = p.Params[i];
				int a = args.FindIndex(x => x.name != null && string.Equals(x.name, pp.Name, StringComparison.OrdinalIgnoreCase));
				if (a < 0 && i < args.Count && args[i].name == null) a = i;
				object v;
				if (a >= 0 && !(args[a].value is DefaultArg)) v = args[a].value;
				else if (pp.Default != null) v = Eval(s, pp.Default, sc);
				else throw new SqlError(201, 16, 4, "Procedure or function '" + p.Name + "' expects parameter '" + pp.Name + "', which was not supplied.") { Proc = p.Name };
				sc.Vars[pp.Name] = new Var(pp.T, Coerce(v, pp.T));
			}
			int status = 0;
			bool noCount = s.NoCount;
			try { Run(s, p.Body, sc); }
			catch (ReturnEx r) { status = r.Status; }
			catch (SqlError e) { if (e.Proc == null) e.Proc = p.Name; throw; }
			finally { s.NoCount = noCount; }
			if (outputs != null)
				foreach (ProcParam pp in p.Params)
					if (pp.Output) outputs[pp.Name] = sc.Vars[pp.Name].V;
			return status;
		}

		public class DefaultArg { }

		void Run(Session s, Stmt st, Scope sc)
		{
			switch (st)
			{
				case Block b:
					foreach (Stmt x in b.L) Run(s, x, sc);
					break;
				case IfStmt i:
					if (!i.Loop)
					{
						if (Cond(s, i.Cond, sc)) Run(s, i.Then, sc);
						else if (i.Else != null) Run(s, i.Else, sc);
						break;
					}
					for (int guard = 0; Cond(s, i.Cond, sc); guard++)
					{
						// A WHILE loop stops with error 50000 after a little over a million rounds
						// in this stub; SQL Server sets no such limit.
						if (guard > 1000000) throw new SqlError(50000, 16, 1, "WHILE loop does not end.");
						try { Run(s, i.Then, sc); }
						catch (BreakEx e) { if (!e.Continue) break; }
					}
					break;
				case TryStmt ts:
					s.TryDepth++;
					try { Run(s, ts.Try, sc); }
					catch (SqlError e)
					{
						s.LastError = e;
						s.TryDepth--;
						if (ts.Catch != null) Run(s, ts.Catch, sc);
						break;
					}
					s.TryDepth--;
					break;
				case Simple x:
					RunSimple(s, x.T, sc);
					break;
			}
		}

		bool Cond(Session s, List<Tok> cond, Scope sc)
		{
			List<Tok> t = new List<Tok> { new Tok(K.Word, "CASE"), new Tok(K.Word, "WHEN") };
			t.AddRange(cond);
			t.AddRange(TSql.Lex("THEN 1 ELSE 0 END"));
			return Convert.ToInt64(Eval(s, t, sc) ?? 0L) != 0;
		}

		/// Value of an expression.
		public object Eval(Session s, List<Tok> expr, Scope sc)
		{
			if (expr.Count == 1 && expr[0].Is("NULL")) return null;
			List<Tok> t = new List<Tok> { new Tok(K.Word, "SELECT") };
			t.AddRange(expr);
			ResultSet rs = Query(s, t, sc, false);
			return rs.Rows.Count > 0 ? rs.Rows[0][0] : null;
		}

		void RunSimple(Session s, List<Tok> t, Scope sc)
		{
			string w = t[0].U;
			switch (w)
			{
				case "SELECT":
					if (t.Count > 2 && t[1].K == K.Var && t[2].K == K.Op && t[2].S == "=") { SelectAssign(s, t, sc); return; }
					if (t.Any(x => x.Is("INTO")) && t.Any(x => x.Is("FROM")) && t.FindIndex(x => x.Is("INTO")) < t.FindIndex(x => x.Is("FROM")))
						throw new SqlError(50000, 16, 1, "SELECT INTO is not supported by the stand-in.");
					ResultSet rs = Query(s, t, sc, true);
					if (!s.FmtOnly || rs.Cols.Count > 0)
					{
						s.Out.Result(rs, sc.InProc);
						s.RowCount = rs.Rows.Count;
						s.Out.Done(sc.InProc, !s.NoCount, rs.Rows.Count, 0xC1);
					}
					return;
				case "INSERT": case "UPDATE": case "DELETE": case "TRUNCATE":
					if (s.FmtOnly) return;
					Dml(s, t, sc);
					return;
				case "DECLARE":
					foreach (List<Tok> d in TSql.SplitCommas(t, 1))
					{
						if (d.Count < 2 || d[0].K != K.Var) throw new SqlError(102, 15, 1, "Incorrect syntax near 'DECLARE'.");
						int j = 1;
						if (d[j].Is("AS")) j++;
						if (d[j].Is("TABLE") || d[j].Is("CURSOR")) throw new SqlError(50000, 16, 1, "Table variables and cursors are not supported by the stand-in.");
						int e = d.FindIndex(x => x.K == K.Op && x.S == "=");
						SqlType ty = SqlType.Parse(d.GetRange(j, (e < 0 ? d.Count : e) - j));
						sc.Vars[d[0].S] = new Var(ty, null);
						if (e > 0) sc.Vars[d[0].S].V = Coerce(Eval(s, d.GetRange(e + 1, d.Count - e - 1), sc), ty);
					}
					return;
				case "SET":
					if (t.Count > 2 && t[1].K == K.Var)
					{
						Var v = GetVar(sc, t[1].S);
						List<Tok> ex = t.GetRange(3, t.Count - 3);
						if (t[2].S == "+=" || t[2].S == "-=")
						{
							ex.Insert(0, t[1]); ex.Insert(1, new Tok(K.Op, t[2].S.Substring(0, 1)));
							ex.Insert(2, new Tok(K.LParen, "(")); ex.Add(new Tok(K.RParen, ")"));
						}
						v.V = Coerce(Eval(s, ex, sc), v.T);
						return;
					}
					if (t.Count > 2 && t[1].Is("NOCOUNT")) s.NoCount = t[2].Is("ON");
					if (t.Count > 2 && t[1].Is("FMTONLY")) s.FmtOnly = t[2].Is("ON");
					return;
				case "RETURN":
					throw new ReturnEx(t.Count > 1 ? Convert.ToInt32(Eval(s, t.GetRange(1, t.Count - 1), sc) ?? 0L) : 0);
				case "BREAK": throw new BreakEx();
				case "CONTINUE": throw new BreakEx { Continue = true };
				case "PRINT":
					s.Out.Message(new SqlError(0, 0, 1, Convert.ToString(Eval(s, t.GetRange(1, t.Count - 1), sc), CultureInfo.InvariantCulture)) { Proc = sc.Proc }, false);
					return;
				case "RAISERROR": RaisError(s, t, sc); return;
				case "THROW":
					// LastError is kept after a CATCH block ends, so a bare THROW outside CATCH
					// rethrows the last caught error here, while SQL Server always refuses it with
					// error 10704.
					if (t.Count == 1) throw s.LastError ?? new SqlError(10704, 16, 1, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
					var ta = TSql.SplitCommas(t, 1);
					throw new SqlError(Convert.ToInt32(Eval(s, ta[0], sc)), 16, Convert.ToInt32(Eval(s, ta[2], sc)), Convert.ToString(Eval(s, ta[1], sc), CultureInfo.InvariantCulture)) { Proc = sc.Proc };
				case "EXEC": case "EXECUTE": ExecStmt(s, t, sc); return;
				case "BEGIN": case "COMMIT": case "ROLLBACK":
					Tran(s, w);
					return;
				// USE and GRANT are accepted and ignored in this stub: no database is switched and
				// no permission is recorded, unlike SQL Server.
				case "USE": case "GRANT":
					return;
				case "CREATE": case "ALTER": case "DROP":
					if (!s.FmtOnly) Ddl(s, t, sc);
					return;
			}
			// A batch may start with a procedure name alone.
			if (FindProc(t[0].S) != null) { ExecStmt(s, new[] { new Tok(K.Word, "EXEC") }.Concat(t).ToList(), sc); return; }
			throw new SqlError(156, 15, 1, "Incorrect syntax near the keyword '" + t[0].S + "'.");
		}

		public void Tran(Session s, string w)
		{
			// A COMMIT with no open transaction is ignored here, whereas SQL Server raises error
			// 3902.
			if (w == "BEGIN") { if (s.TranCount++ == 0) Exec("BEGIN"); }
			else if (w == "COMMIT") { if (s.TranCount > 0 && --s.TranCount == 0) Exec("COMMIT"); }
			else if (s.TranCount > 0) { s.TranCount = 0; Exec("ROLLBACK"); }
		}

		Var GetVar(Scope sc, string name)
		{
			if (sc.Vars.TryGetValue(name, out Var v)) return v;
			throw new SqlError(137, 15, 2, "Must declare the scalar variable \"" + name + "\".") { Proc = sc.Proc };
		}

		void SelectAssign(Session s, List<Tok> t, Scope sc)
		{
			int from = ClauseEnd(t, 1);
			List<List<Tok>> items = TSql.SplitCommas(t, 1, from);
			List<Tok> q = new List<Tok> { t[0] };
			List<Var> vars = new List<Var>();
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0) q.Add(new Tok(K.Comma, ","));
				vars.Add(GetVar(sc, items[i][0].S));
				q.AddRange(items[i].Skip(2));
			}
			q.AddRange(t.Skip(from));
			ResultSet rs = Query(s, q, sc, false);
			if (rs.Rows.Count > 0)
				for (int i = 0; i < vars.Count; i++) vars[i].V = Coerce(rs.Rows[rs.Rows.Count - 1][i], vars[i].T);
			s.RowCount = rs.Rows.Count;
		}

		/// Index of the end of the select list (FROM, INTO, WHERE, ... at depth 0).
		static int ClauseEnd(List<Tok> t, int start)
		{
			int depth = 0, caseDepth = 0;
			for (int i = start; i < t.Count; i++)
			{
				if (t[i].K == K.LParen) depth++;
				else if (t[i].K == K.RParen) depth--;
				else if (depth == 0 && t[i].Is("CASE")) caseDepth++;
				else if (depth == 0 && t[i].Is("END") && caseDepth > 0) caseDepth--;
				else if (depth == 0 && caseDepth == 0 && t[i].K == K.Word && (t[i].Is("FROM") || t[i].Is("INTO") || t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER") || t[i].Is("UNION") || t[i].Is("HAVING") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT")))
					return i;
			}
			return t.Count;
		}

		void RaisError(Session s, List<Tok> t, Scope sc)
		{
			int open = t.FindIndex(x => x.K == K.LParen);
			List<List<Tok>> a = TSql.SplitCommas(t, open + 1, TSql.Match(t, open));
			// The first argument is always taken as message text, so a message number such as
			// 50001 is shown as its digits under error number 50000, while SQL Server looks such a
			// number up among its stored messages.
			string msg = Convert.ToString(Eval(s, a[0], sc), CultureInfo.InvariantCulture) ?? "";
			int sev = Convert.ToInt32(Eval(s, a[1], sc) ?? 16L), state = a.Count > 2 ? Convert.ToInt32(Eval(s, a[2], sc) ?? 1L) : 1;
			int argi = 3;
			msg = System.Text.RegularExpressions.Regex.Replace(msg, @"%[-+ 0#]*\d*(?:\.\d+)?(?:l|h|I64)?([sdiuxXo])", m =>
				argi < a.Count ? Convert.ToString(Eval(s, a[argi++], sc), CultureInfo.InvariantCulture) : "(null)");
			SqlError e = new SqlError(50000, sev, state, msg) { Proc = sc.Proc };
			if (sev >= 11 && s.TryDepth > 0) throw e;
			s.Out.Message(e, sev >= 11);
		}

		void ExecStmt(Session s, List<Tok> t, Scope sc)
		{
			int i = 1;
			Var rc = null;
			if (t.Count > 3 && t[1].K == K.Var && t[2].S == "=") { rc = GetVar(sc, t[1].S); i = 3; }
			if (t[i].K == K.LParen)
			{
				RunBatch(s, Convert.ToString(Eval(s, t.GetRange(i + 1, TSql.Match(t, i) - i - 1), sc), CultureInfo.InvariantCulture), new Scope { InProc = sc.InProc, Depth = sc.Depth + 1 });
				return;
			}
			string name = t[i].S;
			i++;
			while (i + 1 < t.Count && t[i].K == K.Dot) { name = t[i + 1].S; i += 2; }
			List<(string, object)> args = new List<(string, object)>();
			List<(string param, Var target, int arg)> outs = new List<(string, Var, int)>();
			List<List<Tok>> parts = i < t.Count ? TSql.SplitCommas(t, i) : new List<List<Tok>>();
			foreach (List<Tok> p in parts)
			{
				List<Tok> x = p;
				string pn = null;
				if (x.Count > 2 && x[0].K == K.Var && x[1].S == "=") { pn = x[0].S; x = x.GetRange(2, x.Count - 2); }
				bool output = x.Count > 1 && (x[x.Count - 1].Is("OUTPUT") || x[x.Count - 1].Is("OUT"));
				if (output) { x = x.GetRange(0, x.Count - 1); outs.Add((pn, GetVar(sc, x[0].S), args.Count)); }
				args.Add((pn, x.Count == 1 && x[0].Is("DEFAULT") ? new DefaultArg() : Eval(s, x, sc)));
			}
			if (string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				ExecuteSql(s, args.Select(a => a.Item2).ToList(), args.Skip(2).ToList(), new Scope { InProc = sc.InProc, Depth = sc.Depth + 1 }, null);
				return;
			}
			Proc pr = FindProc(name);
			if (pr == null) throw new SqlError(2812, 16, 62, "Could not find stored procedure '" + name + "'.") { Proc = sc.Proc };
			Dictionary<string, object> outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			int status = Call(s, pr, args, sc, outputs);
			for (int k = 0; k < outs.Count; k++)
			{
				string pname = outs[k].param ?? (outs[k].arg < pr.Params.Count ? pr.Params[outs[k].arg].Name : "");
				if (outputs.TryGetValue(pname, out object ov)) outs[k].target.V = Coerce(ov, outs[k].target.T);
			}
			if (rc != null) rc.V = (long)status;
			s.Out.ReturnStatus(status);
			s.Out.ProcDone();
		}

		/// sp_executesql: statement, parameter declarations, then the values by name.
		public void ExecuteSql(Session s, List<object> all, List<(string name, object value)> values, Scope sc, Dictionary<string, object> outputs)
		{
			string stmt = Convert.ToString(all[0], CultureInfo.InvariantCulture);
			List<ProcParam> decl = all.Count > 1 && all[1] != null ? TSql.ParseParams(TSql.Lex(Convert.ToString(all[1], CultureInfo.InvariantCulture))) : new List<ProcParam>();
			sc.InProc = true;
			for (int i = 0; i < decl.Count; i++)
			{
				int a = values.FindIndex(x => string.Equals(x.name, decl[i].Name, StringComparison.OrdinalIgnoreCase));
				if (a < 0 && i < values.Count && values[i].name == null) a = i;
				if (a < 0) throw new SqlError(8178, 16, 1, "The parameterized query '(" + all[1] + ")' expects the parameter '" + decl[i].Name + "', which was not supplied.");
				sc.Vars[decl[i].Name] = new Var(decl[i].T, Coerce(values[a].value, decl[i].T));
			}
			bool noCount = s.NoCount;
			try { RunBatch(s, stmt, sc); }
			catch (ReturnEx) { }
			finally { s.NoCount = noCount; }
			if (outputs != null)
				foreach (ProcParam p in decl)
					if (p.Output) outputs[p.Name] = sc.Vars[p.Name].V;
		}

		/// A value in the form SQLite keeps for the type: long, double, string (dates as text) or byte[].
		public static object Coerce(object v, SqlType t)
		{
			if (v == null || v is DBNull || v is DefaultArg) return null;
			if (v is bool b) v = b ? 1L : 0L;
			if (v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint) v = Convert.ToInt64(v);
			if (v is float f) v = (double)f;
			// Decimal and money values with a fraction are kept as double from here on, so they
			// lose the exact decimal arithmetic SQL Server keeps for these types.
			if (v is decimal dm) v = dm == decimal.Truncate(dm) && Math.Abs(dm) < long.MaxValue ? (object)(long)dm : (double)dm;
			if (v is DateTime d) v = TSql.FormatDate(d);
			if (v is Guid g) v = g.ToString().ToUpperInvariant();
			if (t == null) return v;
			try
			{
				if (t.IsInt) return v is string si ? long.Parse(si.Trim(), CultureInfo.InvariantCulture) : v is double dd ? (long)dd : v;
				if (t.Name == "float" || t.Name == "real" || t.Name == "decimal" || t.Name == "numeric" || t.Name.Contains("money"))
					return v is string sf ? double.Parse(sf, CultureInfo.InvariantCulture) : v is long l && t.Scale == 0 && t.Name != "float" ? v : Convert.ToDouble(v, CultureInfo.InvariantCulture);
				if (t.IsDate) return TSql.FormatDate(TSql.ParseDate(v));
				if (t.IsString) return v is byte[] by ? Encoding.UTF8.GetString(by) : v is double dv ? dv.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
			}
			catch (FormatException) { throw new SqlError(245, 16, 1, "Conversion failed when converting the value '" + v + "' to data type " + t.Name + "."); }
			return v;
		}

		void Dml(Session s, List<Tok> t, Scope sc)
		{
			string w = t[0].U;
			t = new List<Tok>(t);
			if (w == "TRUNCATE") { t = t.Skip(2).ToList(); t.Insert(0, new Tok(K.Word, "DELETE")); t.Insert(1, new Tok(K.Word, "FROM")); w = "DELETE"; }
			if (w == "INSERT" && !t[1].Is("INTO")) t.Insert(1, new Tok(K.Word, "INTO"));
			if (w == "DELETE" && !t[1].Is("FROM")) t.Insert(1, new Tok(K.Word, "FROM"));
			int fromAt = w == "DELETE" || w == "UPDATE" ? t.FindIndex(2, x => x.Is("FROM")) : -1;
			// T-SQL's DELETE ... FROM and UPDATE ... FROM with the target repeated in the join have no SQLite form.
			if (fromAt >= 0 && (w == "DELETE" || TargetRepeated(t, fromAt)) && ClauseDepth0(t, fromAt))
				throw new SqlError(50000, 16, 1, "UPDATE/DELETE with FROM joins is not supported by the stand-in; use WHERE ... IN (SELECT ...).");
			using (SqliteCommand c = Command(s, t, sc, out _))
			{
				long n = Run(c, () => c.ExecuteNonQuery());
				s.RowCount = n;
				// last_insert_rowid is read after every INSERT that adds rows, so SCOPE_IDENTITY
				// and @@IDENTITY change even for a table without an IDENTITY column, which in SQL
				// Server produces no identity value.
				if (w == "INSERT" && n > 0)
					using (SqliteCommand c2 = Db.CreateCommand()) { c2.CommandText = "SELECT last_insert_rowid()"; s.Identity = c2.ExecuteScalar(); }
				s.Out.Done(sc.InProc, !s.NoCount, n, w == "INSERT" ? 0xC3 : w == "DELETE" ? 0xC4 : 0xC5);
			}
		}

		static bool ClauseDepth0(List<Tok> t, int at)
		{
			int depth = 0;
			for (int i = 0; i < at; i++) { if (t[i].K == K.LParen) depth++; if (t[i].K == K.RParen) depth--; }
			return depth == 0;
		}

		static bool TargetRepeated(List<Tok> t, int fromAt)
		{
			string target = t[1].S;
			for (int i = fromAt + 1; i < t.Count && !t[i].Is("WHERE"); i++)
				if ((t[i].K == K.Word || t[i].K == K.Quoted) && string.Equals(t[i].S, target, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		static T Run<T>(SqliteCommand c, Func<T> f)
		{
			try { return f(); }
			catch (SqliteException e) { throw Translate(e, c.CommandText); }
		}

		static SqlError Translate(SqliteException e, string sql)
		{
			string m = e.Message;
			// Every uniqueness failure becomes error 2627 here, even for a unique index, where SQL
			// Server reports 2601.
			if (m.Contains("UNIQUE constraint failed")) return new SqlError(2627, 14, 1, "Violation of PRIMARY KEY or UNIQUE KEY constraint. " + m);
			if (m.Contains("NOT NULL constraint failed")) return new SqlError(515, 16, 2, "Cannot insert the value NULL into column. " + m);
			int at = m.IndexOf("no such table: ", StringComparison.Ordinal);
			if (at >= 0) return new SqlError(208, 16, 1, "Invalid object name '" + m.Substring(at + 15).TrimEnd('.', '\'') + "'.");
			at = m.IndexOf("no such column: ", StringComparison.Ordinal);
			if (at >= 0) return new SqlError(207, 16, 1, "Invalid column name '" + m.Substring(at + 16).TrimEnd('.', '\'') + "'.");
			if (m.Contains("syntax error")) return new SqlError(102, 15, 1, "Incorrect syntax. " + m + " in: " + sql);
			return new SqlError(50000, 16, 1, m + " in: " + sql);
		}

		/// Runs a query and returns its rows with the T-SQL column types.
		ResultSet Query(Session s, List<Tok> t, Scope sc, bool names)
		{
			ResultSet rs = new ResultSet();
			using (SqliteCommand c = Command(s, t, sc, out _))
			using (SqliteDataReader r = Run(c, () => c.ExecuteReader()))
			{
				var hints = SelectHints(t, sc);
				DataTable schema = r.GetSchemaTable();
				while (Run(c, () => r.Read()))
				{
					object[] row = new object[r.FieldCount];
					for (int i = 0; i < row.Length; i++) { object v = r.GetValue(i); row[i] = v is DBNull ? null : v; }
					if (!s.FmtOnly || !names) rs.Rows.Add(row);
				}
				for (int i = 0; i < r.FieldCount; i++)
				{
					DataRow sr = schema.Rows[i];
					string tbl = sr["BaseTableName"] as string, col = sr["BaseColumnName"] as string;
					SqlType ty = null;
					if (tbl != null && col != null && _tables.TryGetValue(tbl, out var cols)) cols.TryGetValue(col, out ty);
					bool alias = hints != null && i < hints.Count && hints[i].alias;
					if (ty == null && hints != null && i < hints.Count) ty = hints[i].type;
					if (ty == null) ty = FromValues(rs.Rows, i);
					rs.Cols.Add(new Column { Name = col != null || alias || hints == null ? r.GetName(i) : "", T = ty });
				}
			}
			return rs;
		}

		static SqlType FromValues(List<object[]> rows, int i)
		{
			SqlType t = null;
			foreach (object[] row in rows)
			{
				object v = row[i];
				if (v == null) continue;
				if (v is long l) { if (t == null || t.Name == "int") t = l < int.MinValue || l > int.MaxValue ? SqlType.BigInt : SqlType.Int; }
				else if (v is double) t = SqlType.Float;
				else if (v is byte[]) t = SqlType.VarBinary;
				else t = SqlType.NVarChar;
				if (t.Name != "int" && t.Name != "bigint") break;
			}
			return t ?? SqlType.Int;
		}

		static readonly Dictionary<string, SqlType> FuncTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase) {
			{ "COUNT", SqlType.Int }, { "COUNT_BIG", SqlType.BigInt }, { "DATEDIFF", SqlType.Int }, { "LEN", SqlType.Int }, { "CHARINDEX", SqlType.Int },
			{ "DATEPART", SqlType.Int }, { "YEAR", SqlType.Int }, { "MONTH", SqlType.Int }, { "DAY", SqlType.Int }, { "DATALENGTH", SqlType.Int },
			{ "GETDATE", SqlType.DateTime }, { "GETUTCDATE", SqlType.DateTime }, { "DATEADD", SqlType.DateTime }, { "SCOPE_IDENTITY", SqlType.Identity },
			{ "NEWID", SqlType.Guid }, { "ERROR_MESSAGE", new SqlType("nvarchar", 4000) }, { "ERROR_NUMBER", SqlType.Int }, { "ERROR_SEVERITY", SqlType.Int }, { "ERROR_STATE", SqlType.Int }, { "UPPER", SqlType.NVarChar }, { "LOWER", SqlType.NVarChar }, { "LTRIM", SqlType.NVarChar }, { "RTRIM", SqlType.NVarChar },
			{ "SUBSTRING", SqlType.NVarChar }, { "LEFT", SqlType.NVarChar }, { "RIGHT", SqlType.NVarChar }, { "REPLACE", SqlType.NVarChar }, { "TRIM", SqlType.NVarChar } };

		/// Type and alias of each select-list item, from the T-SQL text; null when the list has '*'.
		List<(SqlType type, bool alias)> SelectHints(List<Tok> t, Scope sc)
		{
			int start = 1;
			if (start < t.Count && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
			if (start < t.Count && t[start].Is("TOP")) start += t[start + 1].K == K.LParen ? TSql.Match(t, start + 1) - start + 1 : 2;
			List<(SqlType, bool)> r = new List<(SqlType, bool)>();
			foreach (List<Tok> item in TSql.SplitCommas(t, start, ClauseEnd(t, start)))
			{
				if (item.Count > 0 && item[item.Count - 1].S == "*") return null;
				List<Tok> e = item;
				bool alias = false;
				if (e.Count >= 3 && e[e.Count - 2].Is("AS")) { e = e.GetRange(0, e.Count - 2); alias = true; }
				else if (e.Count >= 3 && (e[0].K == K.Word || e[0].K == K.Quoted || e[0].K == K.Str) && e[1].K == K.Op && e[1].S == "=") { e = e.GetRange(2, e.Count - 2); alias = true; }
				else if (e.Count >= 2 && (e[e.Count - 1].K == K.Word || e[e.Count - 1].K == K.Quoted || e[e.Count - 1].K == K.Str) && !e[e.Count - 1].Is("END")
					&& (e[e.Count - 2].K == K.Word || e[e.Count - 2].K == K.Quoted || e[e.Count - 2].K == K.RParen || e[e.Count - 2].K == K.Num || e[e.Count - 2].K == K.Str || e[e.Count - 2].K == K.NStr || e[e.Count - 2].K == K.Var))
				{ e = e.GetRange(0, e.Count - 1); alias = true; }
				r.Add((TypeOf(e, sc), alias));
			}
			return r;
		}

		SqlType TypeOf(List<Tok> e, Scope sc)
		{
			if (e.Count == 0) return null;
			if (e.Count == 2 && e[0].S == "-" && e[1].K == K.Num) e = e.GetRange(1, 1);
			if (e.Count == 1)
			{
				Tok k = e[0];
				switch (k.K)
				{
					case K.Num:
						if (!k.S.Contains('.')) return long.TryParse(k.S, out long l) && l <= int.MaxValue ? SqlType.Int : new SqlType("numeric", 0, Math.Min(38, k.S.Length), 0);
						return new SqlType("numeric", 0, Math.Min(38, k.S.Length - 1), k.S.Length - k.S.IndexOf('.') - 1);
					case K.Str: return new SqlType("varchar", Math.Max(1, k.S.Length));
					case K.NStr: return new SqlType("nvarchar", Math.Max(1, k.S.Length));
					case K.Hex: return new SqlType("varbinary", Math.Max(1, (k.S.Length - 2) / 2));
					case K.Var:
						if (k.S.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) return SqlType.Identity;
						if (k.S.StartsWith("@@")) return SqlType.Int;
						return sc.Vars.TryGetValue(k.S, out Var v) ? v.T : null;
					case K.Word: case K.Quoted:
						if (k.Is("NULL")) return SqlType.Int;
						return _byColumn.TryGetValue(k.S, out SqlType ct) ? ct : null;
				}
				return null;
			}
			if (e.Count == 3 && e[1].K == K.Dot) return TypeOf(e.GetRange(2, 1), sc);
			if (e[0].K == K.LParen && TSql.Match(e, 0) == e.Count - 1)
				return e[1].Is("SELECT") ? null : TypeOf(e.GetRange(1, e.Count - 2), sc);
			if (e[0].Is("CASE"))
			{
				int th = e.FindIndex(x => x.Is("THEN"));
				int end = th < 0 ? -1 : e.FindIndex(th, x => x.Is("WHEN") || x.Is("ELSE") || x.Is("END"));
				return th < 0 || end < 0 ? null : TypeOf(e.GetRange(th + 1, end - th - 1), sc);
			}
			if (e[0].K == K.Word && e.Count > 2 && e[1].K == K.LParen && TSql.Match(e, 1) == e.Count - 1)
			{
				List<List<Tok>> args = TSql.SplitCommas(e, 2, e.Count - 1);
				string f = e[0].U;
				if (f == "CAST")
				{
					List<Tok> a = args[0];
					int asAt = a.FindLastIndex(x => x.Is("AS"));
					return asAt < 0 ? null : SqlType.Parse(a.GetRange(asAt + 1, a.Count - asAt - 1));
				}
				if (f == "CONVERT") return SqlType.Parse(args[0]);
				if (FuncTypes.TryGetValue(f, out SqlType ft)) return ft;
				if (args.Count > 0 && (f == "ISNULL" || f == "COALESCE" || f == "MAX" || f == "MIN" || f == "SUM" || f == "AVG" || f == "ABS" || f == "NULLIF" || f == "ROUND" || f == "FLOOR" || f == "CEILING"))
				{
					SqlType at = TypeOf(args[0], sc);
					if (at == null && args.Count > 1 && f != "NULLIF") at = TypeOf(args[1], sc);
					return at;
				}
				return null;
			}
			if (e.Any(x => x.K == K.Op && (x.S == "+" || x.S == "||")) && IsStringExpr(e, sc)) return SqlType.NVarChar;
			return null;
		}

		bool IsStringExpr(List<Tok> e, Scope sc)
		{
			for (int i = 0; i < e.Count; i++)
				if (e[i].K == K.Op && e[i].S == "+" && (IsStringTok(e, i - 1, sc) || IsStringTok(e, i + 1, sc))) return true;
			return false;
		}

		bool IsStringTok(List<Tok> t, int i, Scope sc)
		{
			if (i < 0 || i >= t.Count) return false;
			Tok k = t[i];
			if (k.K == K.Str || k.K == K.NStr) return true;
			if (k.K == K.Var) return sc.Vars.TryGetValue(k.S, out Var v) && v.T != null && v.T.IsString;
			if (k.K == K.Word || k.K == K.Quoted)
			{
				if (i + 1 < t.Count && t[i + 1].K == K.LParen)
				{
					if (k.Is("ISNULL") || k.Is("COALESCE") || k.Is("MAX") || k.Is("MIN") || k.Is("NULLIF")) return IsStringTok(t, i + 2, sc);
					if (k.Is("CAST") || k.Is("CONVERT"))
					{
						int close = TSql.Match(t, i + 1), asAt = t.FindLastIndex(close, close - i, x => x.Is("AS"));
						int at = k.Is("CAST") ? asAt + 1 : i + 2;
						return at > i && at < close && t[at].K == K.Word && SqlType.Parse(t[at].S).IsString;
					}
					return FuncTypes.TryGetValue(k.S, out SqlType ft) && ft.IsString;
				}
				return _byColumn.TryGetValue(k.S, out SqlType ct) && ct.IsString;
			}
			if (k.K == K.RParen)
			{
				int depth = 0, j = i;
				for (; j >= 0; j--) { if (t[j].K == K.RParen) depth++; if (t[j].K == K.LParen && --depth == 0) break; }
				if (j > 0 && t[j - 1].K == K.Word) return IsStringTok(t, j - 1, sc);
			}
			return false;
		}

		static readonly HashSet<string> SqliteOnlyKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"LIMIT", "NOTNULL", "ISNULL", "AUTOINCREMENT", "RETURNING", "RAISE", "NOTHING" };

		static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READUNCOMMITTED", "TABLOCK", "PAGLOCK", "XLOCK" };

		/// A SQLite command for T-SQL tokens: rewritten text and the variables it uses bound as parameters.
		SqliteCommand Command(Session s, List<Tok> t, Scope sc, out string sql)
		{
			SqliteCommand c = Db.CreateCommand();
			HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			sql = Rewrite(s, t, sc, used);
			c.CommandText = sql;
			foreach (string v in used)
			{
				object val;
				if (v == "@__identity") val = s.Identity;
				else if (v == "@__rowcount") val = s.RowCount;
				else if (v.StartsWith("@__error_")) val = s.LastError == null ? null : v == "@__error_message" ? s.LastError.Message : v == "@__error_number" ? s.LastError.Number
					: v == "@__error_severity" ? s.LastError.Class : v == "@__error_state" ? s.LastError.State : (object)s.LastError.Proc;
				else val = GetVar(sc, v).V;
				c.Parameters.AddWithValue(v.ToLowerInvariant(), val ?? DBNull.Value);
			}
			return c;
		}

		string Rewrite(Session s, List<Tok> t, Scope sc, HashSet<string> used)
		{
			StringBuilder sb = new StringBuilder();
			// LIMITs to close: (paren depth, limit text)
			Stack<(int depth, string limit)> limits = new Stack<(int, string)>();
			int depth = 0;
			for (int i = 0; i < t.Count; i++)
			{
				Tok k = t[i];
				Tok next = i + 1 < t.Count ? t[i + 1] : null;
				switch (k.K)
				{
					case K.Word:
						string u = k.U;
						if (u == "DBO" && next != null && next.K == K.Dot) { i++; continue; }
						if (u == "SELECT")
						{
							sb.Append("SELECT ");
							int j = i + 1;
							if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) { sb.Append(t[j].S).Append(' '); j++; }
							if (j < t.Count && t[j].Is("TOP"))
							{
								int e = t[j + 1].K == K.LParen ? TSql.Match(t, j + 1) : j + 1;
								limits.Push((depth, " LIMIT " + Rewrite(s, t.GetRange(j + 1, e - j), sc, used)));
								j = e + 1;
							}
							i = j - 1;
							continue;
						}
						if (next != null && next.K == K.LParen)
						{
							if (u == "ISNULL") { sb.Append("ifnull"); continue; }
							if (u == "SUBSTRING") { sb.Append("substr"); continue; }
							if (u == "LEFT" || u == "RIGHT") { sb.Append("t_" + k.S.ToLowerInvariant()); continue; }
							if (u == "SCOPE_IDENTITY") { sb.Append("@__identity "); used.Add("@__identity"); i += 2; continue; }
							if (u == "ERROR_MESSAGE" || u == "ERROR_NUMBER" || u == "ERROR_SEVERITY" || u == "ERROR_STATE" || u == "ERROR_PROCEDURE")
							{
								string p = "@__" + u.ToLowerInvariant();
								sb.Append(p).Append(' ');
								used.Add(p);
								i += 2;
								continue;
							}
							if ((u == "DATEDIFF" || u == "DATEADD" || u == "DATEPART") && i + 3 < t.Count && t[i + 3].K == K.Comma)
							{
								sb.Append(u.ToLowerInvariant()).Append("('").Append(t[i + 2].S.ToLowerInvariant()).Append("'");
								i += 2;
								depth++;
								continue;
							}
							if (u == "CONVERT")
							{
								int e = TSql.Match(t, i + 1);
								List<List<Tok>> a = TSql.SplitCommas(t, i + 2, e);
								SqlType ct = SqlType.Parse(a[0]);
								string inner = Rewrite(s, a[1], sc, used);
								if (a.Count > 2 && ct.IsString) sb.Append("t_datestyle(").Append(inner).Append(", ").Append(Rewrite(s, a[2], sc, used)).Append(") ");
								else sb.Append(CastTo(inner, ct)).Append(' ');
								i = e;
								continue;
							}
							if (u == "CAST")
							{
								int e = TSql.Match(t, i + 1);
								int asAt = t.FindLastIndex(e - 1, e - i - 1, x => x.Is("AS"));
								SqlType ct = SqlType.Parse(t.GetRange(asAt + 1, e - asAt - 1));
								sb.Append(CastTo(Rewrite(s, t.GetRange(i + 2, asAt - i - 2), sc, used), ct)).Append(' ');
								i = e;
								continue;
							}
						}
						if (u == "WITH" && next != null && next.K == K.LParen && i + 2 < t.Count && TableHints.Contains(t[i + 2].S)) { i = TSql.Match(t, i + 1); continue; }
						if (SqliteOnlyKeywords.Contains(u) && (next == null || next.K != K.LParen)) { sb.Append('"').Append(k.S).Append("\" "); continue; }
						sb.Append(k.S).Append(' ');
						break;
					case K.Quoted:
						if (k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next != null && next.K == K.Dot) { i++; continue; }
						sb.Append('"').Append(k.S.Replace("\"", "\"\"")).Append("\" ");
						break;
					case K.Str: case K.NStr:
						sb.Append('\'').Append(TSql.NormDate(k.S).Replace("'", "''")).Append("' ");
						break;
					case K.Hex:
						if (k.S.Length > 2 && k.S.Length <= 18) sb.Append(k.S).Append(' ');
						else sb.Append("X'").Append(k.S.Substring(2).Length % 2 == 1 ? "0" + k.S.Substring(2) : k.S.Substring(2)).Append("' ");
						break;
					case K.Var:
						string vu = k.U;
						// @@ERROR always reads 0 in this stub, while SQL Server gives the number
						// of the error raised by the statement before.
						if (vu == "@@IDENTITY") { sb.Append("@__identity "); used.Add("@__identity"); }
						else if (vu == "@@ROWCOUNT") { sb.Append("@__rowcount "); used.Add("@__rowcount"); }
						else if (vu == "@@ERROR") sb.Append("0 ");
						else if (vu == "@@TRANCOUNT") sb.Append(s.TranCount).Append(' ');
						else if (vu == "@@VERSION") sb.Append("'Microsoft SQL Server stand-in' ");
						else
						{
							GetVar(sc, k.S);
							sb.Append(k.S.ToLowerInvariant()).Append(' ');
							used.Add(k.S.ToLowerInvariant());
						}
						break;
					case K.Op:
						if (k.S == "+" && (IsStringTok(t, i - 1, sc) || IsStringTok(t, i + 1, sc))) sb.Append("|| ");
						else sb.Append(k.S).Append(' ');
						break;
					case K.LParen:
						if (next != null && next.Is("max") && i > 0 && t[i - 1].K == K.Word && i + 2 < t.Count && t[i + 2].K == K.RParen) { i += 2; continue; }
						if (next != null && i + 2 < t.Count && TableHints.Contains(next.S) && t[i + 2].K == K.RParen) { i += 2; continue; }
						depth++;
						sb.Append("( ");
						break;
					case K.RParen:
						while (limits.Count > 0 && limits.Peek().depth == depth) sb.Append(limits.Pop().limit).Append(' ');
						depth--;
						sb.Append(") ");
						break;
					case K.Dot:
						if (sb.Length > 0 && sb[sb.Length - 1] == ' ') sb.Length--;
						sb.Append('.');
						break;
					case K.Comma: sb.Append(", "); break;
					case K.Num: sb.Append(k.S).Append(' '); break;
					case K.Semi: break;
				}
			}
			while (limits.Count > 0) sb.Append(limits.Pop().limit);
			return sb.ToString();
		}

		static string CastTo(string inner, SqlType t)
		{
			if (t.IsDate) return t.Name == "date" ? "t_dateonly(" + inner + ")" : "dateadd('day', 0, " + inner + ")";
			if (t.IsInt) return "CAST(" + inner + " AS INTEGER)";
			if (t.IsString) return "CAST(" + inner + " AS TEXT)";
			if (t.IsBinary) return "CAST(" + inner + " AS BLOB)";
			if (t.Name == "float" || t.Name == "real") return "CAST(" + inner + " AS REAL)";
			if (t.Name == "decimal" || t.Name == "numeric" || t.Name.Contains("money")) return t.Scale == 0 ? "CAST(" + inner + " AS INTEGER)" : "round(CAST(" + inner + " AS REAL), " + t.Scale + ")";
			return inner;
		}

		/// <summary>
		/// quarter, dayofyear, weekday, microsecond and nanosecond raise error 155 in this stub,
		/// though SQL Server's DATEDIFF accepts them all.
		/// </summary>
		long DateDiff(string unit, DateTime a, DateTime b)
		{
			switch (unit)
			{
				case "year": case "yy": case "yyyy": return b.Year - a.Year;
				case "month": case "mm": case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
				case "day": case "dd": case "d": return (long)(b.Date - a.Date).TotalDays;
				case "hour": case "hh": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours);
				case "minute": case "mi": case "n": return (long)Math.Round((Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes);
				case "second": case "ss": case "s": return (long)Math.Round((Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds);
				case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
				case "week": case "wk": case "ww": return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
			}
			throw new SqlError(155, 15, 1, "'" + unit + "' is not a recognized datediff option.");
		}

		static DateTime Trunc(DateTime d, long ticks) => new DateTime(d.Ticks - d.Ticks % ticks);

		/// <summary>
		/// quarter, dayofyear, weekday, microsecond and nanosecond raise error 155 in this stub,
		/// though SQL Server's DATEADD accepts them.
		/// </summary>
		static DateTime DateAdd(string unit, double n, DateTime d)
		{
			switch (unit)
			{
				case "year": case "yy": case "yyyy": return d.AddYears((int)n);
				case "month": case "mm": case "m": return d.AddMonths((int)n);
				case "day": case "dd": case "d": return d.AddDays((int)n);
				case "week": case "wk": case "ww": return d.AddDays(7 * (int)n);
				case "hour": case "hh": return d.AddHours((int)n);
				case "minute": case "mi": case "n": return d.AddMinutes((int)n);
				case "second": case "ss": case "s": return d.AddSeconds((int)n);
				case "millisecond": case "ms": return d.AddMilliseconds((int)n);
			}
			throw new SqlError(155, 15, 1, "'" + unit + "' is not a recognized dateadd option.");
		}

		/// <summary>
		/// weekday always counts Sunday as 1 here, which SQL Server does only under DATEFIRST 7,
		/// the us_english default; quarter, week, iso_week, microsecond and nanosecond raise error
		/// 155 here, while SQL Server's DATEPART accepts them.
		/// </summary>
		static long DatePart(string unit, DateTime d)
		{
			switch (unit)
			{
				case "year": case "yy": case "yyyy": return d.Year;
				case "month": case "mm": case "m": return d.Month;
				case "day": case "dd": case "d": return d.Day;
				case "weekday": case "dw": return (int)d.DayOfWeek + 1;
				case "hour": case "hh": return d.Hour;
				case "minute": case "mi": case "n": return d.Minute;
				case "second": case "ss": case "s": return d.Second;
				case "millisecond": case "ms": return d.Millisecond;
				case "dayofyear": case "dy": case "y": return d.DayOfYear;
			}
			throw new SqlError(155, 15, 1, "'" + unit + "' is not a recognized datepart option.");
		}

		void Ddl(Session s, List<Tok> t, Scope sc)
		{
			int i = 1;
			if (t[0].Is("CREATE") || t[0].Is("ALTER"))
			{
				if (t[1].Is("PROC") || t[1].Is("PROCEDURE"))
				{
					string text = string.Join(" ", t.Select(Untok));
					Proc p = TSql.ParseProc(text);
					_procs[p.Name] = p;
					using (SqliteCommand c = Db.CreateCommand())
					{
						c.CommandText = "INSERT OR REPLACE INTO _procs (name, body) VALUES (@n, @b)";
						c.Parameters.AddWithValue("@n", p.Name); c.Parameters.AddWithValue("@b", text);
						c.ExecuteNonQuery();
					}
					return;
				}
				if (t[0].Is("CREATE") && t[1].Is("TABLE")) { CreateTable(s, t, sc); return; }
				if (t[0].Is("ALTER") && t[1].Is("TABLE"))
				{
					int addAt = t.FindIndex(x => x.Is("ADD"));
					if (addAt < 0) throw new SqlError(50000, 16, 1, "Only ALTER TABLE ... ADD column is supported by the stand-in.");
					string table = Name(t, 2);
					foreach (List<Tok> col in TSql.SplitCommas(t, addAt + 1))
						Exec("ALTER TABLE \"" + table + "\" ADD COLUMN " + ColumnDef(s, table, col, sc, out _));
					return;
				}
				if (t[0].Is("CREATE") && (t[1].Is("FUNCTION") || t[1].Is("TRIGGER")))
					throw new SqlError(50000, 16, 1, "CREATE FUNCTION/TRIGGER is not supported by the stand-in.");
			}
			if (t[0].Is("DROP") && (t[1].Is("PROC") || t[1].Is("PROCEDURE")))
			{
				string n = Name(t, 2 + (t[2].Is("IF") ? 2 : 0));
				_procs.Remove(n);
				Exec("DELETE FROM _procs WHERE name = '" + n.Replace("'", "''") + "'");
				return;
			}
			List<Tok> x = t.Where(k => !k.Is("CLUSTERED") && !k.Is("NONCLUSTERED")).ToList();
			using (SqliteCommand c = Command(s, x, sc, out _))
				Run(c, () => c.ExecuteNonQuery());
		}

		static string Untok(Tok k)
		{
			switch (k.K)
			{
				case K.Str: return "'" + k.S.Replace("'", "''") + "'";
				case K.NStr: return "N'" + k.S.Replace("'", "''") + "'";
				case K.Quoted: return "[" + k.S + "]";
				default: return k.S;
			}
		}

		static string Name(List<Tok> t, int i)
		{
			string n = t[i].S;
			while (i + 2 < t.Count && t[i + 1].K == K.Dot) { i += 2; n = t[i].S; }
			return n;
		}

		void CreateTable(Session s, List<Tok> t, Scope sc)
		{
			int open = t.FindIndex(k => k.K == K.LParen);
			string table = Name(t, 2);
			int close = TSql.Match(t, open);
			List<string> defs = new List<string>();
			string identity = null;
			List<(string, SqlType)> cols = new List<(string, SqlType)>();
			List<List<Tok>> items = TSql.SplitCommas(t, open + 1, close);
			foreach (List<Tok> item in items)
			{
				if (item.Count == 0) continue;
				if (item[0].Is("CONSTRAINT") || item[0].Is("PRIMARY") || item[0].Is("UNIQUE") || item[0].Is("FOREIGN") || item[0].Is("CHECK") || item[0].Is("INDEX"))
					continue;
				string def = ColumnDef(s, table, item, sc, out SqlType ty, false);
				if (def.Contains("AUTOINCREMENT")) identity = item[0].S;
				defs.Add(def);
				cols.Add((item[0].S, ty));
			}
			foreach (List<Tok> item in items)
			{
				if (item.Count == 0 || !(item[0].Is("CONSTRAINT") || item[0].Is("PRIMARY") || item[0].Is("UNIQUE") || item[0].Is("FOREIGN") || item[0].Is("CHECK"))) continue;
				List<Tok> c = item.Where(k => !k.Is("CLUSTERED") && !k.Is("NONCLUSTERED") && !k.Is("ASC")).ToList();
				int pk = c.FindIndex(k => k.Is("PRIMARY"));
				int po = pk < 0 ? -1 : c.FindIndex(pk, k => k.K == K.LParen);
				if (po >= 0 && identity != null)
				{
					var pkCols = TSql.SplitCommas(c, po + 1, TSql.Match(c, po));
					if (pkCols.Count == 1 && string.Equals(pkCols[0][0].S, identity, StringComparison.OrdinalIgnoreCase)) continue;
				}
				int w = c.FindIndex(k => k.Is("WITH"));
				if (w > 0) c = c.GetRange(0, w);
				defs.Add(Rewrite(s, c, sc, new HashSet<string>()));
			}
			Exec("CREATE TABLE \"" + table + "\" (" + string.Join(", ", defs) + ")");
			foreach (var (n, ty) in cols) Register(table, n, ty, true);
		}

		string ColumnDef(Session s, string table, List<Tok> item, Scope sc, out SqlType ty, bool register = true)
		{
			int j = 1;
			while (j < item.Count && item[j].K != K.Word) j++;
			int e = j + 1;
			if (e < item.Count && item[e].K == K.LParen) e = TSql.Match(item, e) + 1;
			ty = SqlType.Parse(item.GetRange(j, e - j));
			List<Tok> rest = item.Skip(e).Where(k => !k.Is("CLUSTERED") && !k.Is("NONCLUSTERED")).ToList();
			int id = rest.FindIndex(k => k.Is("IDENTITY"));
			StringBuilder sb = new StringBuilder("\"" + item[0].S + "\" ");
			if (id >= 0)
			{
				// The IDENTITY seed and increment are dropped, so numbering always starts at 1 and
				// steps by 1, whatever seed and increment the definition gives, unlike SQL Server.
				if (id + 1 < rest.Count && rest[id + 1].K == K.LParen) rest.RemoveRange(id, TSql.Match(rest, id + 1) - id + 1);
				else rest.RemoveAt(id);
				int pk = rest.FindIndex(k => k.Is("PRIMARY"));
				if (pk >= 0) rest.RemoveRange(pk, 2);
				sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT ");
			}
			else
			{
				// The column gets only the type name, so lengths such as varchar(20) are not
				// enforced: longer values are stored whole, where SQL Server rejects them with a
				// truncation error.
				sb.Append(ty.Name).Append(' ');
				if (ty.IsString) sb.Append("COLLATE CI ");
			}
			sb.Append(Rewrite(s, rest, sc, new HashSet<string>()));
			if (register) Register(table, item[0].S, ty, true);
			return sb.ToString();
		}
	}
}
