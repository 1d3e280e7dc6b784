/*
 * Serves one client connection: it reads whole TDS messages, answers pre-login and login, and runs
 * batches, RPCs and transaction requests on the shared engine under its lock. The buffered tokens
 * go out as one reply per message.
 */
using System.Net.Sockets;
using System.Text;

namespace FreeManPlan.SqlServerStub;

/// <summary>
/// One client connection speaking TDS 7.4 as System.Data.SqlClient uses it: pre-login (no
/// encryption), login7, SQL batches, RPC calls (sp_executesql and stored procedures), attention and
/// the begin, commit and rollback of a local transaction.
/// </summary>
class TdsSession : IOutput
{
    // SQL_Latin1_General_CP1_CI_AS
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Engine eng;
    readonly MemoryStream buf = new();
    readonly BinaryWriter w;
    int packetSize = 4096;
    byte doneToken = 0xFD;
    (ushort status, ushort cmd, long count)? pending;

    public TdsSession(TcpClient c, Engine e)
    {
        client = c;
        net = c.GetStream();
        eng = e;
        w = new BinaryWriter(buf, Encoding.Unicode);
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = Receive();
                if (data == null) return;
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Request(status, () => eng.RunScript(Encoding.Unicode.GetString(data, HeadersLength(data), data.Length - HeadersLength(data)), NewScope()), true); break;
                    case 0x03: Rpc(status, data); break;
                    case 0x06: Done(0xFD, 0x20, 0, 0); break;
                    case 0x0E: Request(status, () => Transaction(BitConverter.ToUInt16(data, HeadersLength(data))), true); break;
                    default: Request(status, () => throw new SqlError(50000, $"TDS message type {type} is not supported by the SQL Server stand-in."), true); break;
                }
                if (buf.Length > 0) Send(0x04);
            }
        }
        catch (IOException) { }
        finally { client.Close(); }
    }

    Scope NewScope() => new Scope { Out = this };

    // ---------------------------------------------------------------- packets

    (byte type, byte status, byte[] data) Receive()
    {
        var msg = new MemoryStream();
        var head = new byte[8];
        byte type = 0, status = 0;
        do
        {
            int got = 0;
            while (got < 8)
            {
                int n = net.Read(head, got, 8 - got);
                if (n == 0) { if (got == 0 && msg.Length == 0) return (0, 0, null); throw new EndOfStreamException(); }
                got += n;
            }
            if (msg.Length == 0) { type = head[0]; status = head[1]; }
            var body = new byte[(head[2] << 8 | head[3]) - 8];
            net.ReadExactly(body);
            msg.Write(body);
        } while ((head[1] & 0x01) == 0);
        return (type, status, msg.ToArray());
    }

    void Send(byte type)
    {
        var data = buf.ToArray();
        buf.SetLength(0);
        int max = packetSize - 8, off = 0;
        byte id = 1;
        do
        {
            int len = Math.Min(max, data.Length - off);
            bool last = off + len >= data.Length;
            net.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, id++, 0 });
            net.Write(data, off, len);
            off += len;
        } while (off < data.Length);
        net.Flush();
    }

    static int HeadersLength(byte[] data) => BitConverter.ToInt32(data, 0);

    // ---------------------------------------------------------------- login

    void PreLogin()
    {
        // VERSION 15.0.2000, ENCRYPTION = not supported, INSTOPT = 0, MARS = off.
        var opts = new (byte token, byte[] data)[] { (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (token, data) in opts)
        {
            w.Write(token); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)data.Length);
            off += data.Length;
        }
        w.Write((byte)0xFF);
        foreach (var (_, data) in opts) w.Write(data);
    }

    void Login(byte[] d)
    {
        // The login name and password are never read, so every login succeeds, unlike SQL Server,
        // which authenticates it.
        packetSize = Math.Clamp((int)BitConverter.ToUInt32(d, 8), 512, 32767);
        string dbName = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        // An empty name becomes FreeManPlan instead of the login's default database, and any name
        // is accepted for the one SQLite file, where SQL Server rejects an unknown database.
        if (dbName == "") dbName = "FreeManPlan";
        EnvChange(1, BVarChar(dbName), BVarChar("master"));
        EnvChange(7, BVarByte(Collation), BVarByte(Array.Empty<byte>()));
        var ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Write(BVarChar("Microsoft SQL Server"));
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Write((byte)0xAD); w.Write((ushort)ack.Length); w.Write(ack.ToArray());
        EnvChange(4, BVarChar(packetSize.ToString()), BVarChar("4096"));
        Done(0xFD, 0, 0, 0);
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3); w.Write((ushort)(1 + newValue.Length + oldValue.Length)); w.Write(type); w.Write(newValue); w.Write(oldValue);
    }

    static byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
    static byte[] BVarByte(byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();

    // ---------------------------------------------------------------- requests

    /// <summary>Runs a request under the engine lock and ends it with DONE (batch) or DONEPROC (RPC).</summary>
    void Request(byte status, Action work, bool batch, Action after = null)
    {
        if ((status & 0x08) != 0) EnvChange(18, new byte[] { 0 }, new byte[] { 0 }); // reset connection: acknowledged, nothing to reset
        lock (eng.Lock)
        {
            doneToken = batch ? (byte)0xFD : (byte)0xFF;
            try
            {
                work();
                if (batch && pending == null) Done(0xFD, 0, 0, 0);
                Flush(!batch);
                after?.Invoke();
                if (!batch) Done(0xFE, 0, 0, 0);
            }
            catch (Exception e)
            {
                Flush(true);
                var se = e as SqlError;
                Console.Error.WriteLine(se != null ? $"error {se.Number}: {se.Message}" : e.ToString());
                string msg = se?.Message ?? e.Message;
                int number = se?.Number ?? 50000;
                var m = new MemoryStream();
                m.Write(BitConverter.GetBytes(number)); m.WriteByte(1); m.WriteByte(16);
                m.Write(BitConverter.GetBytes((ushort)msg.Length)); m.Write(Encoding.Unicode.GetBytes(msg));
                m.Write(BVarChar("FreeManPlan")); m.Write(BVarChar("")); m.Write(BitConverter.GetBytes(1));
                w.Write((byte)0xAA); w.Write((ushort)m.Length); w.Write(m.ToArray());
                Done(batch ? (byte)0xFD : (byte)0xFE, 0x02, 0, 0);
            }
        }
    }

    /// <summary>
    /// A transaction manager request (SqlConnection.BeginTransaction, Commit, Rollback), run on the
    /// one SQLite connection that all sessions share: statements of other sessions made meanwhile
    /// join the transaction.
    /// </summary>
    void Transaction(ushort request)
    {
        // The descriptor is always 1, while SQL Server gives each transaction its own.
        byte[] id = BVarByte(BitConverter.GetBytes(1L)), none = BVarByte(Array.Empty<byte>());
        switch (request)
        {
            case 5: eng.Transaction("BEGIN"); EnvChange(8, id, none); break;
            case 7: eng.Transaction("COMMIT"); EnvChange(9, none, id); break;
            case 8: eng.Transaction("ROLLBACK"); EnvChange(10, none, id); break;
            default: throw new SqlError(50000, $"Transaction manager request {request} is not supported by the SQL Server stand-in.");
        }
    }

    void Rpc(byte status, byte[] d)
    {
        int pos = HeadersLength(d);
        ushort nameLen = BitConverter.ToUInt16(d, pos); pos += 2;
        string name;
        // Only procedure ID 10 is recognised; any other ID becomes a name such as #11 for
        // CallProc, where SQL Server runs the matching system procedure.
        if (nameLen == 0xFFFF) { name = BitConverter.ToUInt16(d, pos) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(d, pos); pos += 2; }
        else { name = Encoding.Unicode.GetString(d, pos, nameLen * 2); pos += nameLen * 2; }
        pos += 2; // option flags
        var ps = new List<Arg>();
        while (pos < d.Length && d[pos] != 0x80 && d[pos] != 0xFF)
        {
            int nl = d[pos++];
            string pn = Encoding.Unicode.GetString(d, pos, nl * 2); pos += nl * 2;
            bool output = (d[pos++] & 0x01) != 0;
            var (type, value) = ReadValue(d, ref pos);
            ps.Add(new Arg { Name = pn == "" ? null : pn, Type = type, Value = value, Output = output });
        }
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var sc = NewScope();
            // The parameter declaration string in the second argument is not parsed, so each
            // variable keeps the type sent in its TDS type info, unlike SQL Server, which applies
            // the declaration.
            foreach (var p in ps.Skip(2)) sc.Vars[p.Name] = new Var { Type = p.Type, Value = p.Value };
            Request(status, () => eng.RunScript((string)ps[0].Value, sc), false, () =>
            {
                ReturnStatus(0);
                for (int i = 2; i < ps.Count; i++)
                    if (ps[i].Output) ReturnValue(i, ps[i].Name, ps[i].Type, sc.Vars[ps[i].Name].Value);
            });
        }
        else
        {
            int ret = 0;
            Request(status, () => ret = eng.CallProc(name, ps, this), false, () =>
            {
                ReturnStatus(ret);
                for (int i = 0; i < ps.Count; i++)
                    if (ps[i].Output) ReturnValue(i, ps[i].Name, ps[i].Type, ps[i].Value);
            });
        }
    }

    /// <summary>Reads an RPC parameter's TYPE_INFO and value; returns the SQL type name and the value.</summary>
    static (string type, object value) ReadValue(byte[] d, ref int pos)
    {
        byte t = d[pos++];
        int p = pos;
        (string, object) R(string type, object value) => (type, value);
        (string, object) result;
        switch (t)
        {
            case 0x26: // INTN
            {
                byte max = d[p++], l = d[p++];
                object v = l switch { 0 => null, 1 => (long)d[p], 2 => (long)BitConverter.ToInt16(d, p), 4 => (long)BitConverter.ToInt32(d, p), _ => BitConverter.ToInt64(d, p) };
                p += l;
                result = R(max switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" }, v);
                break;
            }
            case 0x68: // BITN
            {
                p++; byte l = d[p++];
                result = R("bit", l == 0 ? null : (object)(d[p] != 0 ? 1L : 0L));
                p += l;
                break;
            }
            case 0x6D: // FLTN
            {
                byte max = d[p++], l = d[p++];
                result = R(max == 4 ? "real" : "float", l == 0 ? null : l == 4 ? (double)BitConverter.ToSingle(d, p) : BitConverter.ToDouble(d, p));
                p += l;
                break;
            }
            case 0x6F: // DATETIMN
            {
                p++; byte l = d[p++];
                object v = null;
                if (l == 8) v = Types.Canon(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, p + 4) * 10 / 3.0)));
                else if (l == 4) v = Types.Canon(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, p)).AddMinutes(BitConverter.ToUInt16(d, p + 2)));
                p += l;
                result = R("datetime", v);
                break;
            }
            case 0xE7 or 0xA7 or 0xEF or 0xAF: // NVARCHAR, VARCHAR, NCHAR, CHAR
            {
                ushort max = BitConverter.ToUInt16(d, p); p += 7; // max length, collation
                bool unicode = t == 0xE7 || t == 0xEF;
                byte[] raw = null;
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(d, p); p += 8;
                    if (total != ulong.MaxValue)
                    {
                        var ms = new MemoryStream();
                        for (uint n; (n = BitConverter.ToUInt32(d, p)) != 0; p += 4 + (int)n) ms.Write(d, p + 4, (int)n);
                        p += 4;
                        raw = ms.ToArray();
                    }
                }
                else
                {
                    ushort l = BitConverter.ToUInt16(d, p); p += 2;
                    if (l != 0xFFFF) raw = d.AsSpan(p, l).ToArray();
                    p += l == 0xFFFF ? 0 : l;
                }
                object v = raw == null ? null : unicode ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
                result = R(unicode ? "nvarchar" : "varchar", v);
                break;
            }
            // Decimal, binary, GUID, datetime2 and other types that SQL Server accepts are
            // rejected here.
            default:
                throw new SqlError(50000, $"Parameter type 0x{t:X2} is not supported by the SQL Server stand-in.");
        }
        pos = p;
        return result;
    }

    // ---------------------------------------------------------------- results

    public void Rows(ResultSet rs)
    {
        Flush(true);
        int n = rs.Names.Length;
        var rows = rs.Rows.Select(r => Enumerable.Range(0, n).Select(c => Clr(r[c], rs.Types[c])).ToArray()).ToList();
        w.Write((byte)0x81); w.Write((ushort)n);
        for (int c = 0; c < n; c++)
        {
            // Each column is flagged nullable with user type 0, whatever the table defines.
            w.Write(0u); w.Write((ushort)0x0001);
            TypeInfo(rs.Types[c]);
            w.Write(BVarChar(rs.Names[c] ?? ""));
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int c = 0; c < n; c++) Value(rs.Types[c], row[c]);
        }
    }

    public void Done(ushort curCmd, long count, bool withCount)
    {
        Flush(true);
        pending = ((ushort)(withCount ? 0x10 : 0), curCmd, withCount ? count : 0);
    }

    void Flush(bool more)
    {
        if (pending is { } p) Done(doneToken, (ushort)(p.status | (more ? 1 : 0)), p.cmd, p.count);
        pending = null;
    }

    void Done(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

    void ReturnValue(int ordinal, string name, string type, object value)
    {
        w.Write((byte)0xAC); w.Write((ushort)ordinal); w.Write(BVarChar(name ?? "")); w.Write((byte)0x01);
        w.Write(0u); w.Write((ushort)0);
        TypeInfo(type);
        Value(type, Clr(value, type));
    }

    static object Clr(object v, string type)
    {
        if (v == null) return null;
        return Types.Family(type) switch
        {
            Types.F.Date => Types.ToDate(v),
            Types.F.Float or Types.F.Real => Types.Conv(v, "float"),
            _ => Types.Conv(v, type)
        };
    }

    void TypeInfo(string type)
    {
        switch (Types.Family(type))
        {
            case Types.F.Int: w.Write((byte)0x26); w.Write((byte)4); break;
            case Types.F.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
            case Types.F.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
            case Types.F.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
            case Types.F.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
            case Types.F.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
            case Types.F.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
            case Types.F.Date: w.Write((byte)0x6F); w.Write((byte)8); break;
            // Strings and every other type are described as nvarchar(max) with one fixed
            // collation, so clients never see the varchar, char or lengths SQL Server would
            // report.
            default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
        }
    }

    void Value(string type, object v)
    {
        var f = Types.Family(type);
        if (f == Types.F.Str)
        {
            if (v == null) { w.Write(ulong.MaxValue); return; }
            var b = Encoding.Unicode.GetBytes((string)v);
            w.Write((ulong)b.Length);
            if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
            w.Write(0u);
            return;
        }
        if (v == null) { w.Write((byte)0); return; }
        switch (f)
        {
            case Types.F.Int: w.Write((byte)4); w.Write((int)(long)v); break;
            case Types.F.BigInt: w.Write((byte)8); w.Write((long)v); break;
            case Types.F.SmallInt: w.Write((byte)2); w.Write((short)(long)v); break;
            case Types.F.TinyInt: w.Write((byte)1); w.Write((byte)(long)v); break;
            case Types.F.Bit: w.Write((byte)1); w.Write((byte)(long)v); break;
            case Types.F.Float: w.Write((byte)8); w.Write((double)v); break;
            case Types.F.Real: w.Write((byte)4); w.Write((float)(double)v); break;
            case Types.F.Date:
            {
                var dt = (DateTime)v;
                int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                uint ticks = (uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write(ticks);
                break;
            }
        }
    }
}
