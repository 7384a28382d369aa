// A small stand-in for Microsoft SQL Server for the ralvenia site (own code): it speaks TDS to
// System.Data.SqlClient and does the work on SQLite. This part is the TDS 7.4 side of one connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    sealed class TdsConnection
    {
        const byte DoneToken = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS

        readonly TcpClient client;
        readonly Stream net;
        readonly Engine engine;
        Session session = new Session();
        int packetSize = 4096;
        byte firstStatus;

        public TdsConnection(TcpClient client, Engine engine)
        {
            this.client = client;
            this.engine = engine;
            net = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = Read(out byte type);
                    if (msg == null) return;
                    // Both reset bits, 0x08 and 0x10, replace the whole session here. SQL Server
                    // keeps an open transaction when only the skip-transaction bit 0x10 is set.
                    if ((firstStatus & 0x18) != 0) session = new Session();   // sp_reset_connection
                    switch (type)
                    {
                        case 0x12: Prelogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: SqlBatch(msg); break;
                        case 0x03: Rpc(msg); break;
                        // An attention gets a DONE_ATTN reply at once. Each request is answered in
                        // full before the next one is read, so there is never a running request to
                        // cancel.
                        case 0x06: { var w = new W(); w.Done(DoneToken, DoneAttn, 0, 0); Send(w); break; }
                        // Transaction manager requests, bulk load and any other unlisted request
                        // type get error 50000 here, where SQL Server serves them.
                        default: { var w = new W(); w.Error(new SqlError(50000, "Request type not supported by the stand-in.")); w.Done(DoneToken, DoneError, 0, 0); Send(w); break; }
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { client.Close(); }
        }

        byte[] Read(out byte type)
        {
            var body = new MemoryStream();
            var h = new byte[8];
            type = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFull(h)) return null;
                type = h[0];
                if (first) firstStatus = h[1];
                first = false;
                var data = new byte[((h[2] << 8) | h[3]) - 8];
                if (!ReadFull(data)) return null;
                body.Write(data, 0, data.Length);
                if ((h[1] & 0x01) == 0) continue;
                if ((h[1] & 0x02) != 0) { body.SetLength(0); first = true; continue; }   // ignored message
                return body.ToArray();
            }
        }

        bool ReadFull(byte[] b)
        {
            int got = 0;
            while (got < b.Length)
            {
                int n = net.Read(b, got, b.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        void Send(W w, byte type = 0x04)
        {
            var data = w.ToArray();
            int max = packetSize - 8, off = 0;
            byte id = 1;
            var buf = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                int len = n + 8;
                // The SPID in every outgoing packet header is always 51, whatever the connection,
                // where SQL Server sends each session's own SPID.
                buf.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 51, id++, 0 }, 0, 8);
                buf.Write(data, off, n);
                off += n;
            } while (off < data.Length);
            var all = buf.ToArray();
            net.Write(all, 0, all.Length);
            net.Flush();
        }

        void Prelogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
            var opts = new (byte token, byte[] data)[]
            {
                (0x00, new byte[] { 16, 0, 0x10, 0x00, 0, 0 }), (0x01, new byte[] { 0x02 }), (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]), (0x04, new byte[] { 0x00 }),
            };
            var w = new W();
            int offset = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                w.Byte(o.token); w.U16BE(offset); w.U16BE(o.data.Length);
                offset += o.data.Length;
            }
            w.Byte(0xFF);
            foreach (var o in opts) w.Bytes(o.data);
            Send(w);
        }

        void Login(byte[] m)
        {
            // The login's user name and password are never read, so every login succeeds, unlike
            // SQL Server, which checks them. The database name is taken as sent, without checking
            // that it exists.
            int size = BitConverter.ToInt32(m, 8);
            string database = "ralvenia";
            if (m.Length >= 72)
            {
                int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
                if (cch > 0 && ib + cch * 2 <= m.Length) database = Encoding.Unicode.GetString(m, ib, cch * 2);
            }
            var w = new W();
            w.EnvChange(1, database, "master");
            w.Byte(0xE3); w.U16(8); w.Byte(7); w.Byte(5); w.Bytes(Collation); w.Byte(0);
            // LOGINACK: SQL_TSQL, TDS 7.4, program name, version 16.0
            var ack = new W();
            // The reported server version is always 16.0, whatever the client asks for.
            ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 16, 0, 0x10, 0x00 });
            var a = ack.ToArray();
            w.Byte(0xAD); w.U16(a.Length); w.Bytes(a);
            int newSize = size >= 512 && size <= 32767 ? size : 4096;
            w.EnvChange(4, newSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(DoneToken, 0, 0, 0);
            Send(w);
            packetSize = newSize;
        }

        static int SkipHeaders(byte[] m)
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length ? total : 0;
        }

        void SqlBatch(byte[] m)
        {
            int at = SkipHeaders(m);
            string sql = Encoding.Unicode.GetString(m, at, m.Length - at);
            List<Result> results;
            lock (engine.Lock) results = engine.Batch(sql, session);
            Log(results, sql);
            var w = new W();
            WriteResults(w, results, DoneToken);
            if (!w.CloseLastDone()) w.Done(DoneToken, 0, 0, 0);
            Send(w);
        }

        void Rpc(byte[] m)
        {
            var w = new W();
            var r = new R(m, SkipHeaders(m));
            string name;
            int nameLen = r.U16();
            if (nameLen == 0xFFFF)
            {
                int id = r.U16();
                // Of the well-known procedure ids, only 10 (sp_executesql) is mapped to a name.
                // Others, such as sp_prepare or sp_execute, become "#" plus the id and go to
                // engine.Call under that name.
                name = id == 10 ? "sp_executesql" : "#" + id;
            }
            else name = r.Unicode(nameLen);
            r.U16();   // option flags
            var args = new List<RpcArg>();
            while (r.More && r.Peek != 0x80 && r.Peek != 0xFF)
            {
                string pn = r.Unicode(r.Byte());
                byte status = r.Byte();
                args.Add(new RpcArg { Name = pn, Output = (status & 1) != 0, Value = r.Value() });
            }
            name = name.Trim();
            int dot = name.LastIndexOf('.');
            if (dot >= 0) name = name.Substring(dot + 1);
            name = name.Trim('[', ']');
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var vars = new Vars();
                foreach (var a in args.Skip(2)) vars.Set(a.Name, a.Value);
                List<Result> results;
                lock (engine.Lock) results = engine.Batch(args.Count > 0 ? args[0].Value as string ?? "" : "", session, vars);
                Log(results, args.Count > 0 ? args[0].Value as string : "");
                bool failed = WriteResults(w, results, DoneInProc);
                if (!failed) { w.Byte(0x79); w.I32(0); }
                w.Done(DoneProc, failed ? DoneError : (ushort)0, 0, 0);
            }
            else
            {
                ProcOutcome o;
                lock (engine.Lock) o = engine.Call(name, args, session);
                Log(o.Results, "EXEC " + name);
                bool failed = WriteResults(w, o.Results, DoneInProc);
                if (!failed)
                {
                    w.Byte(0x79); w.I32(o.Status);
                    for (int i = 0; i < args.Count; i++)
                    {
                        if (!args[i].Output || o.Proc == null) continue;
                        var pp = args[i].Name.Length == 0 ? o.Proc.Params[i] : o.Proc.Params.First(x => string.Equals(x.Name, args[i].Name, StringComparison.OrdinalIgnoreCase));
                        o.Vars.TryGet(pp.Name, out object v);
                        var col = Types.Column(pp.Name, pp.Type, new List<object[]> { new[] { v } }, 0);
                        w.Byte(0xAC); w.U16(i); w.BVarChar(pp.Name); w.Byte(0x01); w.U32(0); w.U16(0x0001);
                        w.TypeInfo(col); w.Value(col, v);
                    }
                }
                w.Done(DoneProc, failed ? DoneError : (ushort)0, 0, 0);
            }
            Send(w);
        }

        /// <summary>Failed statements go to standard error, for whoever reads the log.</summary>
        static void Log(List<Result> results, string sql)
        {
            foreach (var r in results.Where(x => x.Error != null))
                Console.Error.WriteLine($"error {r.Error.Number}: {r.Error.Message}\n  in: {sql}");
        }

        /// <summary>Writes result sets, counts and an error; true when an error ended the run.</summary>
        static bool WriteResults(W w, List<Result> results, byte done)
        {
            foreach (var r in results)
            {
                if (r.Error != null)
                {
                    w.Error(r.Error);
                    w.Done(done, DoneError | DoneMore, 0, 0);
                    return true;
                }
                if (r.Columns != null)
                {
                    w.Byte(0x81); w.U16(r.Columns.Count);
                    foreach (var c in r.Columns)
                    {
                        w.U32(0); w.U16(0x0001 | 0x0008);   // nullable, read/write unknown
                        w.TypeInfo(c);
                        w.BVarChar(c.Name);
                    }
                    foreach (var row in r.Rows)
                    {
                        w.Byte(0xD1);
                        for (int i = 0; i < r.Columns.Count; i++) w.Value(r.Columns[i], row[i]);
                    }
                }
                w.Done(done, (ushort)(DoneMore | (r.ShowCount ? DoneCount : 0)), r.CurCmd, r.Count < 0 ? 0 : r.Count);
            }
            return false;
        }
    }

    /// <summary>Writes TDS tokens (little-endian) into a message.</summary>
    sealed class W
    {
        readonly MemoryStream ms = new MemoryStream();
        int lastDone = -1;

        public byte[] ToArray() => ms.ToArray();
        public void Byte(byte b) => ms.WriteByte(b);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void U16(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void U16BE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void I32(int v) => Bytes(BitConverter.GetBytes(v));
        public void U32(uint v) => Bytes(BitConverter.GetBytes(v));
        public void U64(ulong v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string now, string before)
        {
            var e = new W();
            e.Byte(type); e.BVarChar(now); e.BVarChar(before);
            var b = e.ToArray();
            Byte(0xE3); U16(b.Length); Bytes(b);
        }

        public void Done(byte token, ushort status, byte curCmd, long count)
        {
            Byte(token);
            lastDone = (int)ms.Position;
            U16(status); U16(curCmd); U64((ulong)count);
        }

        /// <summary>Clears DONE_MORE on the last DONE token written; false when there is none.</summary>
        public bool CloseLastDone()
        {
            if (lastDone < 0) return false;
            var buf = ms.GetBuffer();
            buf[lastDone] &= unchecked((byte)~0x01);
            return true;
        }

        public void Error(SqlError e)
        {
            var x = new W();
            string msg = e.Message.Length > 2000 ? e.Message.Substring(0, 2000) : e.Message;
            x.I32(e.Number); x.Byte(1); x.Byte(16); x.USVarChar(msg); x.BVarChar("ralvenia"); x.BVarChar(""); x.I32(1);
            var b = x.ToArray();
            Byte(0xAA); U16(b.Length); Bytes(b);
        }

        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public void TypeInfo(ResultColumn c)
        {
            switch (c.Type)
            {
                case ColType.Int: Byte(0x26); Byte(4); break;
                case ColType.BigInt: Byte(0x26); Byte(8); break;
                case ColType.SmallInt: Byte(0x26); Byte(2); break;
                case ColType.TinyInt: Byte(0x26); Byte(1); break;
                case ColType.Bit: Byte(0x68); Byte(1); break;
                case ColType.Float: Byte(0x6D); Byte(8); break;
                case ColType.DateTime: Byte(0x6F); Byte(8); break;
                case ColType.Decimal: Byte(0x6A); Byte(17); Byte(c.Precision); Byte(c.Scale); break;
                case ColType.NVarChar: Byte(0xE7); U16(c.Length * 2); Bytes(Collation); break;
                case ColType.NVarCharMax: Byte(0xE7); U16(0xFFFF); Bytes(Collation); break;
            }
        }

        public void Value(ResultColumn c, object v)
        {
            bool isNull = v == null || v is DBNull;
            try
            {
                switch (c.Type)
                {
                    case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
                        {
                            if (isNull) { Byte(0); return; }
                            long l = Convert.ToInt64(Conv.To(v, "bigint"));
                            if (c.Type == ColType.Int) { Byte(4); I32((int)l); }
                            else if (c.Type == ColType.BigInt) { Byte(8); U64((ulong)l); }
                            else if (c.Type == ColType.SmallInt) { Byte(2); U16((int)l); }
                            else { Byte(1); Byte((byte)l); }
                            return;
                        }
                    case ColType.Bit:
                        if (isNull) { Byte(0); return; }
                        Byte(1); Byte((byte)(long)Conv.To(v, "bit"));
                        return;
                    case ColType.Float:
                        if (isNull) { Byte(0); return; }
                        Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(Conv.To(v, "float"))));
                        return;
                    case ColType.DateTime:
                        {
                            if (isNull) { Byte(0); return; }
                            var dt = DateTime.ParseExact((string)Conv.To(v, "datetime"), Conv.DateFormat, CultureInfo.InvariantCulture);
                            var epoch = new DateTime(1900, 1, 1);
                            int days = (int)Math.Floor((dt.Date - epoch).TotalDays);
                            uint ticks = (uint)Math.Min(Math.Round(dt.TimeOfDay.Ticks / 10000.0 * 0.3), 25919999);
                            Byte(8); I32(days); U32(ticks);
                            return;
                        }
                    case ColType.Decimal:
                        {
                            if (isNull) { Byte(0); return; }
                            decimal d = Math.Round(Convert.ToDecimal(Conv.To(v, "float"), CultureInfo.InvariantCulture), c.Scale);
                            var unscaled = new BigInteger(d * (decimal)Math.Pow(10, c.Scale));
                            var mag = BigInteger.Abs(unscaled).ToByteArray();
                            var bytes = new byte[16];
                            Array.Copy(mag, bytes, Math.Min(mag.Length, 16));
                            Byte(17); Byte((byte)(unscaled.Sign < 0 ? 0 : 1)); Bytes(bytes);
                            return;
                        }
                    case ColType.NVarChar:
                        {
                            if (isNull) { U16(0xFFFF); return; }
                            var b = Encoding.Unicode.GetBytes((string)Conv.To(v, "nvarchar"));
                            U16(b.Length); Bytes(b);
                            return;
                        }
                    case ColType.NVarCharMax:
                        {
                            if (isNull) { U64(ulong.MaxValue); return; }
                            var b = Encoding.Unicode.GetBytes((string)Conv.To(v, "nvarchar"));
                            U64((ulong)b.Length);
                            if (b.Length > 0) { U32((uint)b.Length); Bytes(b); }
                            U32(0);
                            return;
                        }
                }
            }
            catch (SqlError) { Value(c, null); }   // a stored value SQL Server could not hold: NULL
        }
    }

    /// <summary>Reads an RPC request (little-endian).</summary>
    sealed class R
    {
        readonly byte[] b;
        int p;
        public R(byte[] b, int p) { this.b = b; this.p = p; }
        public bool More => p < b.Length;
        public byte Peek => b[p];
        public byte Byte() => b[p++];
        public int U16() { int v = BitConverter.ToUInt16(b, p); p += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(b, p); p += 4; return v; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(b, p, chars * 2); p += chars * 2; return s; }
        byte[] Take(int n) { var x = new byte[n]; Array.Copy(b, p, x, 0, n); p += n; return x; }

        static string Date(DateTime d) => d.ToString(Conv.DateFormat, CultureInfo.InvariantCulture);

        /// <summary>Reads TYPE_INFO and the value of one parameter: long, double, string, byte[] or DBNull.</summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: return (long)Byte();                                   // tinyint
                case 0x34: { long v = BitConverter.ToInt16(b, p); p += 2; return v; }
                case 0x38: return (long)I32();
                case 0x7F: { long v = BitConverter.ToInt64(b, p); p += 8; return v; }
                case 0x32: return (long)(Byte() != 0 ? 1 : 0);
                case 0x3B: { double v = BitConverter.ToSingle(b, p); p += 4; return v; }
                case 0x3E: { double v = BitConverter.ToDouble(b, p); p += 8; return v; }
                case 0x3D: return DateTime8();
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:   // INTN BITN FLTN DATETIMN MONEYN GUID
                    {
                        Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        switch (type)
                        {
                            case 0x26:
                                long v = len == 1 ? Byte() : len == 2 ? BitConverter.ToInt16(b, p) : len == 4 ? BitConverter.ToInt32(b, p) : BitConverter.ToInt64(b, p);
                                if (len > 1) p += len;
                                return v;
                            case 0x68: return (long)(Byte() != 0 ? 1 : 0);
                            case 0x6D: { double d = len == 4 ? BitConverter.ToSingle(b, p) : BitConverter.ToDouble(b, p); p += len; return d; }
                            case 0x6F:
                                if (len == 8) return DateTime8();
                                { int days = BitConverter.ToUInt16(b, p), mins = BitConverter.ToUInt16(b, p + 2); p += 4; return Date(new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins)); }
                            case 0x6E:
                                {
                                    long raw = len == 4 ? BitConverter.ToInt32(b, p) : ((long)BitConverter.ToInt32(b, p) << 32) | BitConverter.ToUInt32(b, p + 4);
                                    // MONEY parameters become a double, not an exact decimal as in
                                    // SQL Server.
                                    p += len; return raw / 10000.0;
                                }
                            default: return new Guid(Take(16)).ToString();
                        }
                    }
                case 0x6A: case 0x6C:   // DECIMALN NUMERICN
                    {
                        Byte(); Byte(); int scale = Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        bool positive = Byte() == 1;
                        var mag = new BigInteger(Take(len - 1).Concat(new byte[] { 0 }).ToArray());
                        // DECIMAL and NUMERIC parameters become a double here. SQL Server keeps
                        // the exact decimal value, so digits beyond double precision differ.
                        double v = (double)mag / Math.Pow(10, scale);
                        return positive ? v : -v;
                    }
                case 0x28:   // date
                    {
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        int days = b[p] | (b[p + 1] << 8) | (b[p + 2] << 16); p += 3;
                        return Date(new DateTime(1, 1, 1).AddDays(days));
                    }
                case 0x29: case 0x2A: case 0x2B:   // time, datetime2, datetimeoffset
                    {
                        int scale = Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long t = 0;
                        for (int i = 0; i < tlen; i++) t |= (long)b[p + i] << (8 * i);
                        p += tlen;
                        var time = TimeSpan.FromTicks(t * (long)Math.Pow(10, 7 - scale));
                        if (type == 0x29) return time.ToString();
                        int days = b[p] | (b[p + 1] << 8) | (b[p + 2] << 16); p += 3;
                        // For datetimeoffset, the two offset bytes are skipped, so the value kept
                        // is the stored date and time without its offset.
                        if (type == 0x2B) p += 2;
                        return Date(new DateTime(1, 1, 1).AddDays(days).Add(time));
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = U16();
                        bool unicode = type == 0xE7 || type == 0xEF;
                        bool binary = type == 0xA5 || type == 0xAD;
                        if (!binary) p += 5;   // collation
                        byte[] data;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(b, p); p += 8;
                            if (total == ulong.MaxValue) return DBNull.Value;
                            var ms = new MemoryStream();
                            for (int n = I32(); n != 0; n = I32()) ms.Write(Take(n), 0, n);
                            data = ms.ToArray();
                        }
                        else
                        {
                            int len = U16();
                            if (len == 0xFFFF) return DBNull.Value;
                            data = Take(len);
                        }
                        if (binary) return data;
                        // Non-Unicode text is always decoded as Latin-1, whatever collation the
                        // client sent.
                        return unicode ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                    }
                case 0x63: case 0x23: case 0x22:   // ntext, text, image
                    {
                        I32();
                        if (type != 0x22) p += 5;
                        int len = I32();
                        if (len == -1) return DBNull.Value;
                        var data = Take(len);
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Encoding.Latin1.GetString(data) : (object)data;
                    }
                default:
                    // The exception is caught in Run, which closes the connection without a reply.
                    // SQL Server instead answers an unsupported parameter with an error message
                    // and keeps the connection open.
                    throw new IOException($"Parameter type 0x{type:X2} not supported by the stand-in.");
            }
        }

        string DateTime8()
        {
            int days = I32();
            uint ticks = BitConverter.ToUInt32(b, p); p += 4;
            return Date(new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)));
        }
    }
}
