// Stand-in for SQL Server: the TDS side of one client connection. It answers pre-login (no
// encryption), login (as SQL Server 2008, TDS 7.3), SQL batches, sp_executesql RPCs,
// transaction-manager requests and attention, and writes results as TDS tokens.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    class TdsConnection
    {
        const byte Batch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        const byte DoneToken = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case-insensitive, sort id 52.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        static int lastSpid = 50;
        static long lastTransaction;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly ushort spid = (ushort)Interlocked.Increment(ref lastSpid);
        Session session;
        int packetSize = 4096;
        byte[] transaction = new byte[8];

        public TdsConnection(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                using (client)
                using (session = new Session())
                {
                    byte type, status;
                    byte[] msg;
                    while ((msg = Read(out type, out status)) != null)
                    {
                        // RESETCONNECTION (0x08) / RESETCONNECTIONSKIPTRAN (0x10) on a reused pooled connection.
                        if ((status & 0x18) != 0) session.Reset((status & 0x10) != 0);
                        switch (type)
                        {
                            case PreLogin: PreLoginReply(); break;
                            case Login7: LoginReply(msg); break;
                            case Batch:
                                var sql = Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg));
                                Respond(false, emit => session.Execute(sql, null, emit));
                                break;
                            case Rpc: RpcRequest(msg); break;
                            case TransactionManager: TransactionRequest(msg); break;
                            // The attention is acknowledged with a DONE carrying the attention
                            // flag and nothing is stopped, because each request here has already
                            // been answered before the next message is read. SQL Server cancels
                            // the running request first.
                            case Attention:
                                var w = new TdsWriter();
                                Done(w, DoneToken, DoneAttn, 0, 0);
                                Send(w);
                                break;
                        }
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine("session " + spid + ": " + e); }
        }

        #region Packets

        /// <summary>One message (all its packets) with the type and status of its first packet; null at end of stream.</summary>
        byte[] Read(out byte type, out byte status)
        {
            var ms = new MemoryStream();
            var h = new byte[8];
            type = status = 0;
            for (bool first = true; ; first = false)
            {
                if (!Fill(h)) return null;
                if (first) { type = h[0]; status = h[1]; }
                var body = new byte[((h[2] << 8) | h[3]) - 8];
                if (!Fill(body)) return null;
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }

        bool Fill(byte[] b)
        {
            for (int o = 0, n; o < b.Length; o += n)
                if ((n = stream.Read(b, o, b.Length - o)) <= 0) return false;
            return true;
        }

        /// <summary>Sends a reply message, split into packets of the negotiated size.</summary>
        void Send(TdsWriter w)
        {
            byte[] data = w.ToArray();
            int off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - off);
                var p = new byte[n + 8];
                p[0] = 4;
                p[1] = (byte)(off + n >= data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[4] = (byte)(spid >> 8);
                p[5] = (byte)spid;
                p[6] = id++;
                Buffer.BlockCopy(data, off, p, 8, n);
                stream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
        }

        /// <summary>The length of the ALL_HEADERS block that starts batches, RPCs and transaction requests.</summary>
        static int Headers(byte[] m) { return BitConverter.ToInt32(m, 0); }

        #endregion

        #region Requests

        void PreLoginReply()
        {
            // VERSION 10.0.1600, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS off.
            byte[][] data = { new byte[] { 10, 0, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var w = new TdsWriter();
            int off = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Bytes((byte)i, (byte)(off >> 8), (byte)off, 0, (byte)data[i].Length);
                off += data[i].Length;
            }
            w.Byte(0xFF);
            foreach (var d in data) w.Bytes(d);
            Send(w);
        }

        /// <summary>
        /// This stub accepts any login. It checks no user name or password and never rejects the
        /// requested database. SQL Server answers a bad login or an unknown database with an error
        /// instead of LOGINACK.
        /// </summary>
        void LoginReply(byte[] m)
        {
            int size = BitConverter.ToInt32(m, 8);
            string db = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), 2 * BitConverter.ToUInt16(m, 70));
            var w = new TdsWriter();
            EnvChange(w, 1, db.Length > 0 ? db : "master", "master");
            EnvChange(w, 7, Collation, new byte[0]);
            int p = w.Begin(0xAD);
            w.Byte(1);
            w.Bytes(0x73, 0x0B, 0x00, 0x03); // TDS 7.3B
            w.BVarChar("Microsoft SQL Server");
            w.Bytes(10, 0, 0x06, 0x40); // 10.00.1600: SQL Server 2008
            w.End(p);
            if (size >= 512 && size <= 32767) packetSize = size;
            EnvChange(w, 4, packetSize.ToString(), "4096");
            Done(w, DoneToken, 0, 0, 0);
            Send(w);
        }

        void RpcRequest(byte[] m)
        {
            var r = new TdsReader(m, Headers(m));
            int nameLength = r.UShort();
            // Only procedure id 10 is recognised. Any other well-known id, such as those of
            // sp_prepare or sp_prepexec, becomes "?" here, whereas SQL Server runs those
            // procedures.
            string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
            name = name.Split('.').Last().Trim('[', ']');
            r.UShort(); // option flags
            var ps = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string pn = r.BVarChar();
                r.Byte(); // status flags: output parameters are not used by the callers
                // Output parameters never come back in this stub. SQL Server sends a RETURNVALUE
                // token for each one.
                ps.Add(new KeyValuePair<string, object>(pn.Length > 0 ? pn : null, r.Value()));
            }
            if (string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var args = ps.Skip(2).ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase);
                Respond(true, emit => session.Execute((string)ps[0].Value, args, emit));
            }
            else
                Respond(true, emit => emit(session.Call(name, ps)));
        }

        void TransactionRequest(byte[] m)
        {
            var w = new TdsWriter();
            int type = new TdsReader(m, Headers(m)).UShort();
            try
            {
                if (type == 5) // TM_BEGIN_XACT
                {
                    session.Begin();
                    transaction = BitConverter.GetBytes(Interlocked.Increment(ref lastTransaction));
                    EnvChange(w, 8, transaction, new byte[0]);
                }
                else if (type == 7 || type == 8) // TM_COMMIT_XACT, TM_ROLLBACK_XACT
                {
                    if (type == 7) session.Commit(); else session.Rollback();
                    EnvChange(w, (byte)(type == 7 ? 9 : 10), new byte[0], transaction);
                }
                else
                    throw new SqlError(8009, "Transaction manager request " + type + " is not supported.");
                Done(w, DoneToken, 0, 0, 0);
            }
            catch (Exception e)
            {
                Error(w, e as SqlError ?? new SqlError(50000, e.Message));
                Done(w, DoneToken, DoneError, 0, 0);
            }
            Send(w);
        }

        /// <summary>
        /// Runs a request and replies with each statement's result set and DONE (DONEINPROC
        /// inside an RPC), then the error if one stopped it, then the closing DONE / DONEPROC.
        /// </summary>
        void Respond(bool rpc, Action<Action<Result>> run)
        {
            var w = new TdsWriter();
            SqlError error = null;
            try
            {
                run(r => WriteResult(w, r, rpc ? DoneInProc : DoneToken));
            }
            catch (SqlError e) { error = e; }
            catch (Exception e) { error = new SqlError(50000, e.Message); }
            if (error != null)
            {
                if (Session.Log) Console.Error.WriteLine("  !! " + error.Number + ": " + error.Message);
                Error(w, error);
            }
            if (rpc)
            {
                // The return status is always 0 here, whereas SQL Server reports the procedure's
                // own RETURN value.
                w.Byte(0x79); // RETURNSTATUS
                w.Int(0);
                Done(w, DoneProc, error != null ? DoneError : 0, 0, 0);
            }
            else
                Done(w, DoneToken, error != null ? DoneError : 0, 0, 0);
            Send(w);
        }

        #endregion

        #region Tokens

        static void EnvChange(TdsWriter w, byte type, string now, string old)
        {
            int p = w.Begin(0xE3);
            w.Byte(type);
            w.BVarChar(now);
            w.BVarChar(old);
            w.End(p);
        }

        static void EnvChange(TdsWriter w, byte type, byte[] now, byte[] old)
        {
            int p = w.Begin(0xE3);
            w.Byte(type);
            w.Byte((byte)now.Length);
            w.Bytes(now);
            w.Byte((byte)old.Length);
            w.Bytes(old);
            w.End(p);
        }

        static void Done(TdsWriter w, byte token, int status, int command, long count)
        {
            w.Byte(token);
            w.UShort(status);
            w.UShort(command);
            w.Long(count);
        }

        static void Error(TdsWriter w, SqlError e)
        {
            // State, severity, procedure name and line are fixed values in this stub. SQL Server
            // sends the real state, a severity that depends on the error, and the procedure and
            // line where the error was raised.
            int p = w.Begin(0xAA);
            w.Int(e.Number);
            w.Byte(1); // state
            w.Byte(16); // severity: a user error, raised as SqlException
            w.UShort(e.Message.Length);
            w.Bytes(Encoding.Unicode.GetBytes(e.Message));
            w.BVarChar("SqlServerStandIn");
            w.BVarChar("");
            w.Int(1); // line
            w.End(p);
        }

        static void WriteResult(TdsWriter w, Result r, byte done)
        {
            if (r.Columns != null)
            {
                // A text or binary column too long for (n)varchar(8000 bytes) goes as (MAX), in chunks.
                var plp = r.Columns.Select((c, i) => r.Rows.Any(row => (row[i] as string)?.Length > 4000 || (row[i] as byte[])?.Length > 8000)).ToArray();
                w.Byte(0x81); // COLMETADATA
                w.UShort(r.Columns.Count);
                for (int i = 0; i < r.Columns.Count; i++)
                {
                    var t = r.Columns[i].Type;
                    w.Int(t.Kind == SqlKind.Timestamp ? 80 : 0); // user type 80: timestamp
                    // Every column is declared nullable here. SQL Server flags each column by its
                    // actual nullability.
                    w.UShort(1); // nullable
                    TypeInfo(w, t, plp[i]);
                    w.BVarChar(r.Columns[i].Name);
                }
                foreach (var row in r.Rows)
                {
                    w.Byte(0xD1); // ROW
                    for (int i = 0; i < row.Length; i++) Value(w, r.Columns[i].Type, plp[i], row[i]);
                }
            }
            int command = r.Kind == StmtKind.Insert ? 0xC3 : r.Kind == StmtKind.Delete ? 0xC4 : r.Kind == StmtKind.Update ? 0xC5
                : r.Kind == StmtKind.Select || r.Kind == StmtKind.SelectInto ? 0xC1 : 0;
            Done(w, done, DoneMore | (r.Count >= 0 ? DoneCount : 0), command, Math.Max(r.Count, 0));
        }

        static void TypeInfo(TdsWriter w, ColType t, bool plp)
        {
            switch (t.Kind)
            {
                case SqlKind.Int: w.Bytes(0x26, 4); break;
                case SqlKind.BigInt: w.Bytes(0x26, 8); break;
                case SqlKind.SmallInt: w.Bytes(0x26, 2); break;
                case SqlKind.TinyInt: w.Bytes(0x26, 1); break;
                case SqlKind.Bit: w.Bytes(0x68, 1); break;
                case SqlKind.DateTime: w.Bytes(0x6F, 8); break;
                case SqlKind.Float: w.Bytes(0x6D, 8); break;
                case SqlKind.Real: w.Bytes(0x6D, 4); break;
                case SqlKind.Decimal: w.Bytes(0x6A, 17, t.Precision, t.Scale); break;
                case SqlKind.Guid: w.Bytes(0x24, 16); break;
                case SqlKind.NVarChar:
                    w.Byte(0xE7);
                    // An nvarchar column is always declared as 8000 bytes or MAX in this stub, not
                    // with the length the column was defined with, as SQL Server does; varbinary
                    // at 344 likewise.
                    w.UShort(plp ? 0xFFFF : 8000);
                    w.Bytes(Collation);
                    break;
                default: // varbinary; timestamp is binary(8)
                    w.Byte(0xA5);
                    w.UShort(plp ? 0xFFFF : t.Kind == SqlKind.Timestamp ? 8 : 8000);
                    break;
            }
        }

        static void Value(TdsWriter w, ColType t, bool plp, object v)
        {
            if (t.Kind == SqlKind.NVarChar || t.Kind == SqlKind.VarBinary || t.Kind == SqlKind.Timestamp)
            {
                byte[] b = v is string ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
                if (!plp)
                {
                    w.UShort(b == null ? 0xFFFF : b.Length);
                    if (b != null) w.Bytes(b);
                    return;
                }
                w.Long(b == null ? -1 : b.Length);
                if (b == null) return;
                if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
                w.Int(0);
                return;
            }
            if (v == null) { w.Byte(0); return; }
            switch (t.Kind)
            {
                case SqlKind.Int: w.Byte(4); w.Int((int)v); break;
                case SqlKind.BigInt: w.Byte(8); w.Long((long)v); break;
                case SqlKind.SmallInt: w.Byte(2); w.UShort((short)v); break;
                case SqlKind.TinyInt: w.Bytes(1, (byte)v); break;
                case SqlKind.Bit: w.Bytes(1, (byte)((bool)v ? 1 : 0)); break;
                case SqlKind.Float: w.Byte(8); w.Bytes(BitConverter.GetBytes((double)v)); break;
                case SqlKind.Real: w.Byte(4); w.Bytes(BitConverter.GetBytes((float)v)); break;
                case SqlKind.Guid: w.Byte(16); w.Bytes(((Guid)v).ToByteArray()); break;
                case SqlKind.DateTime:
                    {
                        // Days since 1900-01-01 and 1/300 seconds since midnight.
                        var d = (DateTime)v;
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks -= 300L * 86400; }
                        w.Byte(8);
                        w.Int(days);
                        w.Int((int)ticks);
                        break;
                    }
                case SqlKind.Decimal:
                    {
                        var sd = new SqlDecimal(Math.Round((decimal)v, t.Scale));
                        sd = SqlDecimal.AdjustScale(sd, t.Scale - sd.Scale, true);
                        w.Bytes(17, (byte)(sd.IsPositive ? 1 : 0));
                        foreach (int part in sd.Data) w.Int(part);
                        break;
                    }
            }
        }

        #endregion
    }

    /// <summary>Little-endian token writer; Begin/End wrap a token with a 2-byte length.</summary>
    class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();

        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(params byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes((byte)v, (byte)(v >> 8)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public byte[] ToArray() { return ms.ToArray(); }

        public int Begin(byte token)
        {
            Byte(token);
            UShort(0);
            return (int)ms.Position - 2;
        }

        public void End(int lengthAt)
        {
            long end = ms.Position;
            ms.Position = lengthAt;
            UShort((int)(end - lengthAt - 2));
            ms.Position = end;
        }
    }

    /// <summary>Reads a request body, including the typed values of RPC parameters.</summary>
    class TdsReader
    {
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);
        readonly byte[] d;
        int p;

        public TdsReader(byte[] data, int offset) { d = data; p = offset; }

        public bool End { get { return p >= d.Length; } }
        public byte Byte() { return d[p++]; }
        public int UShort() { p += 2; return BitConverter.ToUInt16(d, p - 2); }
        public int Int() { p += 4; return BitConverter.ToInt32(d, p - 4); }
        public long Long() { p += 8; return BitConverter.ToInt64(d, p - 8); }
        public string Chars(int n) { p += 2 * n; return Encoding.Unicode.GetString(d, p - 2 * n, 2 * n); }
        public string BVarChar() { return Chars(Byte()); }

        public byte[] Bytes(int n)
        {
            var b = new byte[n];
            Buffer.BlockCopy(d, p, b, 0, n);
            p += n;
            return b;
        }

        /// <summary>A parameter's TYPE_INFO and value, as a CLR value (null for NULL).</summary>
        public object Value()
        {
            byte t = Byte();
            switch (t)
            {
                case 0x30: return Byte(); // tinyint
                case 0x34: return (short)UShort();
                case 0x38: return Int();
                case 0x7F: return Long();
                case 0x32: return Byte() != 0; // bit
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3B: return BitConverter.ToSingle(Bytes(4), 0);
                case 0x3D: return DateTimeValue(8);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // intn, bitn, floatn, moneyn, datetimen, guid
                    {
                        Byte();
                        int n = Byte();
                        return n == 0 ? null : Fixed(t, n);
                    }
                case 0x6A: case 0x6C: // decimal, numeric
                    {
                        Byte();
                        byte precision = Byte(), scale = Byte();
                        int n = Byte();
                        if (n == 0) return null;
                        bool positive = Byte() == 1;
                        var parts = new int[4];
                        for (int i = 0; i < (n - 1) / 4; i++) parts[i] = Int();
                        return new SqlDecimal(precision, scale, positive, parts).Value;
                    }
                case 0x28: return Byte() == 0 ? null : (object)Date3(); // date
                case 0x29: // time
                    {
                        int scale = Byte(), n = Byte();
                        return n == 0 ? null : new TimeSpan(Time(n, scale)).ToString();
                    }
                case 0x2A: case 0x2B: // datetime2, datetimeoffset (stored as the local time it names)
                    {
                        int scale = Byte(), n = Byte();
                        if (n == 0) return null;
                        long ticks = Time(n - (t == 0x2A ? 3 : 5), scale);
                        var dt = Date3().AddTicks(ticks);
                        return t == 0x2A ? dt : dt.AddMinutes((short)UShort());
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: // varchar, char, nvarchar, nchar
                    {
                        int max = UShort();
                        Bytes(5); // collation
                        var b = max == 0xFFFF ? Plp() : Short();
                        return b == null ? null : (t == 0xE7 || t == 0xEF ? Encoding.Unicode : Ansi).GetString(b);
                    }
                case 0xA5: case 0xAD: // varbinary, binary
                    return UShort() == 0xFFFF ? Plp() : Short();
                case 0x23: case 0x63: case 0x22: // text, ntext, image
                    {
                        Int();
                        if (t != 0x22) Bytes(5);
                        int n = Int();
                        if (n < 0) return null;
                        var b = Bytes(n);
                        return t == 0x22 ? (object)b : (t == 0x63 ? Encoding.Unicode : Ansi).GetString(b);
                    }
            }
            // Several parameter types that SQL Server accepts end here with error 8016. These
            // include fixed-length money, smallmoney, smalldatetime, xml, CLR user-defined types
            // and table-valued parameters.
            throw new SqlError(8016, "The incoming RPC has a parameter of unsupported type 0x" + t.ToString("X2") + ".");
        }

        object Fixed(byte t, int n)
        {
            switch (t)
            {
                case 0x26: return n == 1 ? Byte() : n == 2 ? (short)UShort() : n == 4 ? Int() : (object)Long();
                case 0x68: return Byte() != 0;
                case 0x6D: return n == 4 ? (object)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                case 0x6E:
                    if (n == 4) return Int() / 10000m;
                    long hi = Int();
                    return ((hi << 32) | (uint)Int()) / 10000m;
                case 0x6F: return DateTimeValue(n);
                default: return new Guid(Bytes(16));
            }
        }

        object DateTimeValue(int n)
        {
            var basis = new DateTime(1900, 1, 1);
            if (n == 4) return basis.AddDays(UShort()).AddMinutes(UShort());
            int days = Int();
            uint ticks = (uint)Int();
            return basis.AddDays(days).AddTicks((long)Math.Round(ticks * (double)TimeSpan.TicksPerSecond / 300));
        }

        DateTime Date3() { return new DateTime(1, 1, 1).AddDays(Byte() | (Byte() << 8) | (Byte() << 16)); }

        /// <summary>n little-endian bytes counting 10^-scale seconds, as ticks.</summary>
        long Time(int n, int scale)
        {
            long v = 0;
            for (int i = 0; i < n; i++) v |= (long)Byte() << (8 * i);
            for (; scale < 7; scale++) v *= 10;
            return v;
        }

        byte[] Short()
        {
            int n = UShort();
            return n == 0xFFFF ? null : Bytes(n);
        }

        /// <summary>A partially length-prefixed value: total length, then chunks up to a zero-length one.</summary>
        byte[] Plp()
        {
            if (Long() == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = Int()) != 0; ) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }
    }
}
