// Stand-in for Microsoft SQL Server for this project's tests and tries: the TDS 7.4 wire protocol
// (MS-TDS) without encryption: PRELOGIN, LOGIN7, SQL_BATCH, RPC, ATTENTION, transaction requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace APS.Stubs.SqlServer
{
	/// Reads the payload of one client message.
	class TdsReader
	{
		readonly byte[] _b;
		public int Pos;
		public TdsReader(byte[] b) { _b = b; }
		public bool More => Pos < _b.Length;
		public byte Byte() => _b[Pos++];
		public byte[] Bytes(int n) { byte[] r = new byte[n]; Array.Copy(_b, Pos, r, 0, n); Pos += n; return r; }
		public ushort UShort() { ushort v = BitConverter.ToUInt16(_b, Pos); Pos += 2; return v; }
		public int Int() { int v = BitConverter.ToInt32(_b, Pos); Pos += 4; return v; }
		public uint UInt() { uint v = BitConverter.ToUInt32(_b, Pos); Pos += 4; return v; }
		public long Long() { long v = BitConverter.ToInt64(_b, Pos); Pos += 8; return v; }
		public string Unicode(int chars) { string s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
		public string BVarChar() => Unicode(Byte());
		public ulong ULong() { ulong v = BitConverter.ToUInt64(_b, Pos); Pos += 8; return v; }

		public byte[] Plp()
		{
			ulong total = ULong();
			if (total == ulong.MaxValue) return null;
			MemoryStream m = new MemoryStream();
			while (true)
			{
				uint n = UInt();
				if (n == 0) break;
				m.Write(_b, Pos, (int)n);
				Pos += (int)n;
			}
			return m.ToArray();
		}
	}

	/// How a T-SQL type goes on the wire.
	class Wire
	{
		public byte Type;
		public int MaxLen, Pad;
		public byte Prec, Scale;
		public bool Plp => MaxLen == -1;

		public static Wire For(SqlType t, IEnumerable<object> values)
		{
			Wire w = new Wire();
			string n = t.Name;
			switch (n)
			{
				case "tinyint": w.Type = 0x26; w.MaxLen = 1; return w;
				case "smallint": w.Type = 0x26; w.MaxLen = 2; return w;
				case "int": w.Type = 0x26; w.MaxLen = 4; return w;
				case "bigint": w.Type = 0x26; w.MaxLen = 8; return w;
				case "bit": w.Type = 0x68; w.MaxLen = 1; return w;
				case "float": w.Type = 0x6D; w.MaxLen = 8; return w;
				case "real": w.Type = 0x6D; w.MaxLen = 4; return w;
				case "uniqueidentifier": w.Type = 0x24; w.MaxLen = 16; return w;
			}
			// Every date and time type goes out as 8-byte datetime, so a client sees datetime even
			// for date, time, datetime2 or datetimeoffset columns, where SQL Server sends each
			// with its own wire type.
			if (t.IsDate) { w.Type = 0x6F; w.MaxLen = 8; return w; }
			if (n == "decimal" || n == "numeric" || n.Contains("money"))
			{
				w.Type = 0x6A;
				w.Prec = (byte)Math.Max(1, Math.Min(38, t.Prec));
				w.Scale = (byte)Math.Min(w.Prec, t.Scale);
				w.MaxLen = w.Prec <= 9 ? 5 : w.Prec <= 19 ? 9 : w.Prec <= 28 ? 13 : 17;
				return w;
			}
			if (t.IsBinary)
			{
				w.Type = 0xA5;
				w.MaxLen = n == "timestamp" || n == "rowversion" ? 8 : t.Len > 0 && t.Len <= 8000 ? t.Len : -1;
				if (w.MaxLen > 0 && values.Any(v => v != null && Bytes(v).Length > w.MaxLen)) w.MaxLen = -1;
				return w;
			}
			w.Type = 0xE7;
			// varchar, char and text are sent as nvarchar or nchar (Unicode) here, while SQL
			// Server sends non-Unicode strings with their own single-byte wire types.
			w.MaxLen = t.Len > 0 && t.Len <= 4000 ? t.Len * 2 : -1;
			if ((n == "char" || n == "nchar") && w.MaxLen > 0) { w.Type = 0xEF; w.Pad = t.Len; }
			if (w.MaxLen > 0 && values.Any(v => v != null && Text(v).Length * 2 > w.MaxLen)) { w.MaxLen = -1; w.Type = 0xE7; w.Pad = 0; }
			return w;
		}

		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

		public void TypeInfo(BinaryWriter o)
		{
			o.Write(Type);
			switch (Type)
			{
				case 0x6A: o.Write((byte)MaxLen); o.Write(Prec); o.Write(Scale); break;
				case 0xE7: case 0xEF: o.Write((ushort)(Plp ? 0xFFFF : MaxLen)); o.Write(Collation); break;
				case 0xA5: o.Write((ushort)(Plp ? 0xFFFF : MaxLen)); break;
				default: o.Write((byte)MaxLen); break;
			}
		}

		static string Text(object v) => v is byte[] b ? Encoding.UTF8.GetString(b) : v is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
		static byte[] Bytes(object v) => v is byte[] b ? b : v is long l ? BitConverter.GetBytes(l).Reverse().ToArray() : Encoding.UTF8.GetBytes(Text(v));

		public void Value(BinaryWriter o, object v)
		{
			if (Type == 0xE7 || Type == 0xEF || Type == 0xA5)
			{
				byte[] data = v == null ? null : Type == 0xA5 ? Bytes(v) : Encoding.Unicode.GetBytes(Pad > 0 ? Text(v).PadRight(Pad) : Text(v));
				if (Plp)
				{
					if (data == null) { o.Write(ulong.MaxValue); return; }
					o.Write((ulong)data.Length);
					if (data.Length > 0) { o.Write((uint)data.Length); o.Write(data); }
					o.Write(0u);
					return;
				}
				if (data == null) { o.Write((ushort)0xFFFF); return; }
				o.Write((ushort)data.Length);
				o.Write(data);
				return;
			}
			if (v == null) { o.Write((byte)0); return; }
			switch (Type)
			{
				case 0x26:
					long l = v is string s ? long.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
					o.Write((byte)MaxLen);
					if (MaxLen == 1) o.Write((byte)l); else if (MaxLen == 2) o.Write((short)l); else if (MaxLen == 4) o.Write((int)l); else o.Write(l);
					break;
				case 0x68: o.Write((byte)1); o.Write((byte)(Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0 ? 1 : 0)); break;
				case 0x6D:
					double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
					o.Write((byte)MaxLen);
					if (MaxLen == 4) o.Write((float)d); else o.Write(d);
					break;
				case 0x24:
					o.Write((byte)16);
					o.Write(v is byte[] gb && gb.Length == 16 ? gb : Guid.Parse(Text(v)).ToByteArray());
					break;
				case 0x6F:
					DateTime dt = TSql.ParseDate(v);
					int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
					long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
					if (ticks >= 25920000) { days++; ticks = 0; }
					o.Write((byte)8); o.Write(days); o.Write((uint)ticks);
					break;
				case 0x6A:
					decimal m = v is string ms ? decimal.Parse(ms, NumberStyles.Float, CultureInfo.InvariantCulture) : Convert.ToDecimal(v, CultureInfo.InvariantCulture);
					m = decimal.Round(m, Scale, MidpointRounding.AwayFromZero);
					decimal whole = Math.Abs(m);
					for (int i = 0; i < Scale; i++) whole *= 10;
					int[] bits = decimal.GetBits(decimal.Truncate(whole));
					o.Write((byte)MaxLen);
					o.Write((byte)(m < 0 ? 0 : 1));
					byte[] mag = new byte[16];
					Buffer.BlockCopy(bits, 0, mag, 0, 12);
					o.Write(mag, 0, MaxLen - 1);
					break;
			}
		}

		/// Reads a parameter's TYPE_INFO and value (RPC) as a .NET value.
		public static object ReadParam(TdsReader r, out SqlType st)
		{
			byte type = r.Byte();
			st = null;
			int fixedLen = type switch { 0x30 => 1, 0x34 => 2, 0x38 => 4, 0x7F => 8, 0x32 => 1, 0x3E => 8, 0x3B => 4, 0x3D => 8, 0x3A => 4, 0x3C => 8, 0x7A => 4, 0x1F => 0, _ => -1 };
			int len;
			switch (type)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
				case 0x30: case 0x34: case 0x38: case 0x7F: case 0x32: case 0x3E: case 0x3B: case 0x3D: case 0x3A: case 0x3C: case 0x7A: case 0x1F:
					int max = fixedLen >= 0 ? fixedLen : r.Byte();
					len = fixedLen >= 0 ? fixedLen : r.Byte();
					byte kind = type switch { 0x30 or 0x34 or 0x38 or 0x7F => 0x26, 0x32 => 0x68, 0x3E or 0x3B => 0x6D, 0x3D or 0x3A => 0x6F, 0x3C or 0x7A => 0x6E, _ => type };
					st = kind switch
					{
						0x26 => new SqlType(max == 1 ? "tinyint" : max == 2 ? "smallint" : max == 4 ? "int" : "bigint"),
						0x68 => new SqlType("bit"), 0x6D => new SqlType(max == 4 ? "real" : "float"), 0x6E => new SqlType("money"),
						0x6F => new SqlType("datetime"), 0x24 => SqlType.Guid, _ => null
					};
					if (st != null && st.Name == "money") { st.Prec = 19; st.Scale = 4; }
					if (len == 0 || type == 0x1F) return null;
					byte[] b = r.Bytes(len);
					switch (kind)
					{
						case 0x26: return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
						case 0x68: return b[0] != 0;
						case 0x6D: return len == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
						case 0x6E: return len == 4 ? BitConverter.ToInt32(b, 0) / 10000m : (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
						case 0x24: return new Guid(b);
						case 0x6F:
							if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
							return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
					}
					return null;
				case 0x6A: case 0x6C:
					r.Byte();
					byte prec = r.Byte(), scale = r.Byte();
					st = new SqlType("decimal", 0, prec, scale);
					len = r.Byte();
					if (len == 0) return null;
					bool pos = r.Byte() == 1;
					byte[] mag = new byte[16];
					Array.Copy(r.Bytes(len - 1), mag, len - 1);
					decimal dv = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !pos, scale);
					return dv;
				case 0x28:
					st = new SqlType("date");
					len = r.Byte();
					return len == 0 ? null : (object)Date3(r.Bytes(3));
				case 0x29: case 0x2A: case 0x2B:
					byte sc = r.Byte();
					// A time parameter is kept as text typed nvarchar(16), and datetime2 and
					// datetimeoffset both become datetime2, unlike SQL Server, which keeps each
					// declared type.
					st = type == 0x29 ? new SqlType("nvarchar", 16) : new SqlType("datetime2");
					len = r.Byte();
					if (len == 0) return null;
					byte[] tb = r.Bytes(len);
					int tl = sc <= 2 ? 3 : sc <= 4 ? 4 : 5;
					byte[] t8 = new byte[8];
					Array.Copy(tb, t8, tl);
					long tt = BitConverter.ToInt64(t8, 0);
					for (int i = sc; i < 7; i++) tt *= 10;
					if (type == 0x29) return new TimeSpan(tt).ToString();
					DateTime dd = Date3(tb.Skip(tl).Take(3).ToArray()).AddTicks(tt);
					// The offset minutes are added to the UTC value and then dropped, so the
					// offset itself is lost, while SQL Server keeps a datetimeoffset value with
					// its offset.
					if (type == 0x2B) dd = dd.AddMinutes(BitConverter.ToInt16(tb, tl + 3));
					return dd;
				case 0xE7: case 0xEF: case 0xA7: case 0xAF:
					{
						int ml = r.UShort();
						r.Bytes(5);
						bool uni = type == 0xE7 || type == 0xEF;
						st = new SqlType(uni ? "nvarchar" : "varchar", ml == 0xFFFF ? -1 : uni ? ml / 2 : ml);
						byte[] data = ml == 0xFFFF ? r.Plp() : ReadUShortData(r);
						return data == null ? null : uni ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
					}
				case 0xA5: case 0xAD:
					{
						int ml = r.UShort();
						st = new SqlType("varbinary", ml == 0xFFFF ? -1 : ml);
						return ml == 0xFFFF ? r.Plp() : ReadUShortData(r);
					}
				case 0x63: case 0x23: case 0x22:
					{
						r.Int();
						if (type != 0x22) r.Bytes(5);
						st = new SqlType(type == 0x63 ? "ntext" : type == 0x23 ? "text" : "image");
						int n = r.Int();
						if (n < 0) return null;
						byte[] data = r.Bytes(n);
						return type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Encoding.Latin1.GetString(data) : (object)data;
					}
				case 0xF1:
					{
						if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.Unicode(r.UShort()); }
						st = new SqlType("xml");
						byte[] data = r.Plp();
						return data == null ? null : Encoding.Unicode.GetString(data);
					}
			}
			throw new SqlError(8016, 16, 1, "The incoming RPC has a parameter of TDS type 0x" + type.ToString("X2") + " that the stand-in does not read.");
		}

		static DateTime Date3(byte[] b) => new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);

		static byte[] ReadUShortData(TdsReader r)
		{
			int n = r.UShort();
			return n == 0xFFFF ? null : r.Bytes(n);
		}
	}

	/// One client connection.
	class TdsSession : IOut
	{
		readonly Socket _sock;
		readonly Engine _e;
		readonly Session _s = new Session();
		readonly int _spid;
		int _packetSize = 4096;
		byte _packetId;
		MemoryStream _buf = new MemoryStream();
		BinaryWriter _o;
		bool _error;
		readonly List<(object stmt, object decl)> _prepared = new List<(object, object)>();

		public TdsSession(Socket sock, Engine e, int spid)
		{
			_sock = sock; _e = e; _spid = spid;
			_s.Out = this;
			_o = new BinaryWriter(_buf, Encoding.Unicode);
		}

		public void Run()
		{
			try
			{
				while (true)
				{
					byte type;
					byte[] msg = ReadMessage(out type);
					if (msg == null) break;
					Handle(type, msg);
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (Exception e) { Console.Error.WriteLine("SqlServer stand-in: connection closed: " + e); }
			finally
			{
				lock (_e.Lock) { if (_s.TranCount > 0) _e.Tran(_s, "ROLLBACK"); }
				_sock.Close();
			}
		}

		byte[] ReadMessage(out byte type)
		{
			MemoryStream m = new MemoryStream();
			type = 0;
			while (true)
			{
				byte[] h = ReadExactly(8);
				if (h == null) return null;
				type = h[0];
				// RESETCONNECTION (a pooled connection is reused): session settings start again.
				if ((h[1] & 0x18) != 0 && m.Length == 0) { _s.NoCount = false; _s.FmtOnly = false; _s.Identity = null; _s.RowCount = 0; }
				int len = h[2] << 8 | h[3];
				byte[] body = ReadExactly(len - 8);
				if (body == null) return null;
				m.Write(body, 0, body.Length);
				if ((h[1] & 0x01) != 0) return m.ToArray();
			}
		}

		byte[] ReadExactly(int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n)
			{
				int k = _sock.Receive(b, got, n - got, SocketFlags.None);
				if (k <= 0) return null;
				got += k;
			}
			return b;
		}

		void Send()
		{
			byte[] data = _buf.ToArray();
			_buf.SetLength(0);
			int chunk = _packetSize - 8, off = 0;
			do
			{
				int n = Math.Min(chunk, data.Length - off);
				byte[] p = new byte[n + 8];
				p[0] = 0x04;
				p[1] = (byte)(off + n >= data.Length ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				p[4] = (byte)(_spid >> 8); p[5] = (byte)_spid;
				p[6] = ++_packetId;
				Array.Copy(data, off, p, 8, n);
				_sock.Send(p);
				off += n;
			} while (off < data.Length);
		}

		void Handle(byte type, byte[] msg)
		{
			switch (type)
			{
				case 0x12: PreLogin(); break;
				case 0x10: Login(msg); break;
				// Attention is only acknowledged with a DONE token. Each request is answered in
				// full before the next message is read, so nothing is running that could be
				// stopped.
				case 0x06: DoneToken(0xFD, 0x20, 0, 0); Send(); break;
				case 0x01: case 0x03: case 0x0E:
					TdsReader r = new TdsReader(msg);
					int headers = r.Int();
					r.Pos = headers;
					_error = false;
					lock (_e.Lock)
					{
						try
						{
							if (type == 0x01) Batch(r.Unicode((msg.Length - r.Pos) / 2));
							else if (type == 0x03) Rpc(r);
							else Transaction(r);
						}
						catch (Exception e)
						{
							Message(e as SqlError ?? Internal(e), true);
							DoneToken(0xFD, 0x02, 0, 0);
						}
					}
					Send();
					break;
				default:
					// Any other message type, such as bulk load, ends the connection here, while
					// SQL Server serves it.
					throw new IOException("unexpected TDS packet type " + type);
			}
		}

		void PreLogin()
		{
			byte[] opts = { 0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 0, 0x04, 0, 34, 0, 1, 0xFF };
			_o.Write(opts);
			_o.Write(new byte[] { 12, 0, 0x07, 0xD0, 0, 0 });
			// Encryption is refused, where SQL Server normally offers TLS, so a client that
			// requires encryption cannot log in.
			_o.Write((byte)0x02); // ENCRYPT_NOT_SUP
			_o.Write((byte)0);
			_o.Write((byte)0);
			Send();
		}

		void Login(byte[] msg)
		{
			TdsReader r = new TdsReader(msg);
			r.Pos = 8;
			int ps = r.Int();
			if (ps >= 512 && ps <= 32767) _packetSize = ps;
			// The user name and password in LOGIN7 are never read, so every login is accepted,
			// unlike SQL Server, which checks them.
			r.Pos = 68;
			int dbOff = r.UShort(), dbLen = r.UShort();
			r.Pos = dbOff;
			string db = dbLen > 0 ? r.Unicode(dbLen) : "master";
			EnvChange(1, db, "master");
			_o.Write((byte)0xE3); _o.Write((ushort)8); _o.Write((byte)7); _o.Write((byte)5);
			_o.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); _o.Write((byte)0);
			EnvChange(2, "us_english", "");
			string prog = "Microsoft SQL Server";
			_o.Write((byte)0xAD);
			_o.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
			_o.Write((byte)1);
			_o.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarChar(prog);
			_o.Write(new byte[] { 12, 0, 0x07, 0xD0 });
			EnvChange(4, _packetSize.ToString(CultureInfo.InvariantCulture), "4096");
			DoneToken(0xFD, 0, 0, 0);
			Send();
		}

		void EnvChange(byte type, string nv, string ov)
		{
			_o.Write((byte)0xE3);
			_o.Write((ushort)(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2));
			_o.Write(type);
			BVarChar(nv);
			BVarChar(ov);
		}

		void BVarChar(string s) { if (s.Length > 128) s = s.Substring(0, 128); _o.Write((byte)s.Length); _o.Write(Encoding.Unicode.GetBytes(s)); }
		void UsVarChar(string s) { _o.Write((ushort)s.Length); _o.Write(Encoding.Unicode.GetBytes(s)); }

		void DoneToken(byte token, int status, int curCmd, long rows)
		{
			_o.Write(token);
			_o.Write((ushort)status);
			_o.Write((ushort)curCmd);
			_o.Write(rows);
		}

		void Batch(string sql)
		{
			try { _e.RunBatch(_s, sql, new Scope()); }
			catch (SqlError e) { Message(e, true); }
			catch (ReturnEx) { }
			catch (BreakEx) { }
			catch (Exception e) { Message(Internal(e), true); }
			DoneToken(0xFD, _error ? 0x02 : 0, 0, 0);
		}

		void Rpc(TdsReader r)
		{
			while (r.More)
			{
				int nameLen = r.UShort();
				string name;
				if (nameLen == 0xFFFF)
				{
					int id = r.UShort();
					name = id == 10 ? "sp_executesql" : id == 11 ? "sp_prepare" : id == 12 ? "sp_execute" : id == 13 ? "sp_prepexec" : id == 15 ? "sp_unprepare" : "#" + id;
				}
				else name = r.Unicode(nameLen);
				r.UShort();
				List<(string name, object value, SqlType type, bool output)> ps = new List<(string, object, SqlType, bool)>();
				while (r.More)
				{
					byte next = r.Byte();
					r.Pos--;
					if (next == 0x80 || next == 0xFF || next == 0xFE) { r.Pos++; break; }
					string pn = r.BVarChar();
					byte status = r.Byte();
					object v = Wire.ReadParam(r, out SqlType st);
					ps.Add((pn.Length > 0 ? pn : null, v, st, (status & 1) != 0));
				}
				RunRpc(name, ps);
			}
		}

		void RunRpc(string name, List<(string name, object value, SqlType type, bool output)> ps)
		{
			int status = 0;
			Dictionary<string, object> outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			Dictionary<string, SqlType> types = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
			try
			{
				string n = name.ToLowerInvariant();
				if (n == "sp_executesql" || n == "sp_prepexec" || n == "sp_prepare" || n == "sp_execute")
				{
					// sp_prepare/sp_prepexec (@handle OUTPUT, @params, @stmt, values...) keep the statement for sp_execute (@handle, values...).
					List<object> all = ps.Select(p => p.value).ToList();
					int skip = 2;
					if (n == "sp_prepexec" || n == "sp_prepare")
					{
						_prepared.Add((all[2], all[1]));
						outputs["#0"] = (long)_prepared.Count;
						if (n == "sp_prepare") all = null;
						else { all = new List<object> { all[2], all[1] }; skip = 3; }
					}
					else if (n == "sp_execute")
					{
						var pr = _prepared[Convert.ToInt32(all[0]) - 1];
						all = new List<object> { pr.stmt, pr.decl };
						skip = 1;
					}
					if (all != null)
					{
						if (all.Count > 1)
							foreach (ProcParam p in TSql.ParseParams(TSql.Lex(Convert.ToString(all[1], CultureInfo.InvariantCulture) ?? ""))) types[p.Name] = p.T;
						_e.ExecuteSql(_s, all, ps.Skip(skip).Select(p => (p.name, p.value)).ToList(), new Scope { InProc = true }, outputs);
					}
				}
				else if (n == "sp_unprepare") { }
				else
				{
					Proc p = _e.FindProc(name);
					if (p == null) throw new SqlError(2812, 16, 62, "Could not find stored procedure '" + name + "'.");
					foreach (ProcParam pp in p.Params) types[pp.Name] = pp.T;
					status = _e.Call(_s, p, ps.Select(x => (x.name, x.value)).ToList(), new Scope(), outputs);
				}
			}
			catch (SqlError e) { Message(e, true); status = -6; }
			catch (BreakEx) { }
			catch (Exception e) { Message(Internal(e), true); status = -6; }
			_o.Write((byte)0x79);
			_o.Write(status);
			for (int i = 0; i < ps.Count; i++)
			{
				if (!ps[i].output) continue;
				string key = ps[i].name ?? "#" + i;
				outputs.TryGetValue(ps[i].name == null || !outputs.ContainsKey(ps[i].name) ? "#" + i : ps[i].name, out object v);
				SqlType t = types.TryGetValue(key, out SqlType dt) && dt != null ? dt : ps[i].type ?? SqlType.NVarChar;
				Wire w = Wire.For(t, new[] { v });
				_o.Write((byte)0xAC);
				_o.Write((ushort)i);
				BVarChar(ps[i].name ?? "");
				_o.Write((byte)1);
				_o.Write(0);
				_o.Write((ushort)1);
				w.TypeInfo(_o);
				w.Value(_o, v);
			}
			DoneToken(0xFE, _error ? 0x02 : 0, 0, 0);
		}

		/// A fault of the stand-in itself (T-SQL it does not understand) goes to the client as an error too.
		static SqlError Internal(Exception e)
		{
			Console.Error.WriteLine("SqlServer stand-in: " + e);
			return new SqlError(50000, 16, 1, "SQL Server stand-in: " + e.GetType().Name + ": " + e.Message);
		}

		void Transaction(TdsReader r)
		{
			int req = r.UShort();
			byte[] desc = BitConverter.GetBytes((long)_spid);
			if (req == 5)
			{
				_e.Tran(_s, "BEGIN");
				// The isolation level and transaction name in the request are not read.
				_o.Write((byte)0xE3); _o.Write((ushort)11); _o.Write((byte)8); _o.Write((byte)8); _o.Write(desc); _o.Write((byte)0);
			}
			else if (req == 7 || req == 8)
			{
				if (req == 7) { while (_s.TranCount > 0) _e.Tran(_s, "COMMIT"); } else _e.Tran(_s, "ROLLBACK");
				_o.Write((byte)0xE3); _o.Write((ushort)11); _o.Write((byte)(req == 7 ? 9 : 10)); _o.Write((byte)0); _o.Write((byte)8); _o.Write(desc);
			}
			DoneToken(0xFD, 0, 0, 0);
		}

		public void Result(ResultSet rs, bool inProc)
		{
			// Written aside first, so a value that does not convert leaves no half result set.
			BinaryWriter main = _o;
			MemoryStream aside = new MemoryStream();
			_o = new BinaryWriter(aside, Encoding.Unicode);
			try { ResultTokens(rs); }
			finally { _o = main; }
			aside.WriteTo(_buf);
		}

		void ResultTokens(ResultSet rs)
		{
			List<Wire> ws = new List<Wire>();
			_o.Write((byte)0x81);
			_o.Write((ushort)rs.Cols.Count);
			for (int i = 0; i < rs.Cols.Count; i++)
			{
				Wire w = Wire.For(rs.Cols[i].T, rs.Rows.Select(row => row[i]));
				ws.Add(w);
				_o.Write(0);
				_o.Write((ushort)0x0009);
				w.TypeInfo(_o);
				BVarChar(rs.Cols[i].Name);
			}
			foreach (object[] row in rs.Rows)
			{
				_o.Write((byte)0xD1);
				for (int i = 0; i < row.Length; i++) ws[i].Value(_o, row[i]);
			}
		}

		public void Done(bool inProc, bool count, long rows, int curCmd) => DoneToken(inProc ? (byte)0xFF : (byte)0xFD, 0x01 | (count ? 0x10 : 0), curCmd, rows);

		public void Message(SqlError e, bool error)
		{
			if (error) { _error = true; Console.Error.WriteLine("SqlServer stand-in: error " + e.Number + (e.Proc != null ? " in " + e.Proc : "") + ": " + e.Message); }
			string server = "127.0.0.1", proc = e.Proc ?? "", text = e.Message.Length > 4000 ? e.Message.Substring(0, 4000) : e.Message;
			_o.Write(error ? (byte)0xAA : (byte)0xAB);
			_o.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + proc.Length * 2 + 4));
			_o.Write(e.Number);
			_o.Write((byte)e.State);
			_o.Write((byte)e.Class);
			UsVarChar(text);
			BVarChar(server);
			BVarChar(proc);
			// The line number is always written as 1, while SQL Server reports the line the
			// message came from.
			_o.Write(1);
		}

		public void ReturnStatus(int status) { _o.Write((byte)0x79); _o.Write(status); }

		public void ProcDone() => DoneToken(0xFE, 0x01, 0, 0);
	}
}
