// Stand-in for Microsoft SQL Server for this project's tests and local runs (TDS on 127.0.0.1 over SQLite).
// This file: TDS 7.4 wire format - packets, incoming RPC parameter values, outgoing tokens and column types.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

enum K { TinyInt, SmallInt, Int, BigInt, Bit, Decimal, Float, Real, DateTime, NVarChar, VarBinary }

/// <summary>A T-SQL column type as sent in COLMETADATA. Len: chars/bytes, -1 = max.</summary>
sealed record ColType(K Kind, int Len = 0, byte Prec = 0, byte Scale = 0)
{
    public static ColType Parse(string t)
    {
        if (string.IsNullOrWhiteSpace(t)) return null;
        t = t.ToLowerInvariant().Replace("[", "").Replace("]", "").Replace(" ", "");
        string name = t, a = null, b = null;
        int p = t.IndexOf('(');
        if (p >= 0)
        {
            name = t[..p];
            var args = t[(p + 1)..].TrimEnd(')').Split(',');
            a = args[0]; b = args.Length > 1 ? args[1] : null;
        }
        int n = a == null ? 1 : a == "max" || a == "-1" ? -1 : int.TryParse(a, out var v) ? v : 4000;
        switch (name)
        {
            case "tinyint": return new(K.TinyInt);
            case "smallint": return new(K.SmallInt);
            case "int": case "integer": return new(K.Int);
            case "bigint": return new(K.BigInt);
            case "bit": case "boolean": return new(K.Bit);
            case "decimal": case "numeric":
                return new(K.Decimal, 0, (byte)(a == null ? 18 : Math.Clamp(n, 1, 38)), (byte)(b == null ? 0 : int.Parse(b)));
            // money and smallmoney go out as decimal(19,4) and decimal(10,4), whereas SQL Server
            // sends them as its own money types.
            case "money": return new(K.Decimal, 0, 19, 4);
            case "smallmoney": return new(K.Decimal, 0, 10, 4);
            case "float": case "double": case "real": return new(name == "real" ? K.Real : K.Float);
            // All five date and time types go out as 8-byte datetime, whereas SQL Server sends
            // date, datetime2 and datetimeoffset as their own types with their own ranges and
            // precision.
            case "datetime": case "smalldatetime": case "date": case "datetime2": case "datetimeoffset": return new(K.DateTime);
            // varchar and char go out as nvarchar, and char values are not padded to the declared
            // length as SQL Server pads fixed-length columns.
            case "nvarchar": case "varchar": case "nchar": case "char": return new(K.NVarChar, a == null ? 1 : n);
            case "text": case "ntext": case "xml": case "clob": return new(K.NVarChar, -1);
            // uniqueidentifier columns go out as nvarchar(36) text rather than as SQL Server's
            // 16-byte GUID type.
            case "uniqueidentifier": return new(K.NVarChar, 36);
            case "sysname": return new(K.NVarChar, 128);
            case "varbinary": case "binary": return new(K.VarBinary, a == null ? 1 : n);
            case "image": case "blob": return new(K.VarBinary, -1);
            case "timestamp": case "rowversion": return new(K.VarBinary, 8);
        }
        return null;
    }
    public bool IsNumeric => Kind <= K.Real;
}

/// <summary>Builds a TDS token stream and sends it as packets of the negotiated size.</summary>
sealed class TdsWriter
{
    public readonly MemoryStream Ms = new();
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
    public void U8(int v) => Ms.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
    public void U64(ulong v) { U32((long)(v & 0xFFFFFFFF)); U32((long)(v >> 32)); }
    public void Bytes(byte[] b) => Ms.Write(b, 0, b.Length);
    public void BVarChar(string s) { s ??= ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public int Pos => (int)Ms.Length;
    public void Patch16(int at, int v) { var buf = Ms.GetBuffer(); buf[at] = (byte)v; buf[at + 1] = (byte)(v >> 8); }

    public void EnvChange(int type, string nv, string ov)
    {
        U8(0xE3); int at = Pos; U16(0); U8(type); BVarChar(nv); BVarChar(ov); Patch16(at, Pos - at - 2);
    }
    public void EnvChangeBin(int type, byte[] nv, byte[] ov)
    {
        U8(0xE3); int at = Pos; U16(0); U8(type); U8(nv.Length); Bytes(nv); U8(ov.Length); Bytes(ov); Patch16(at, Pos - at - 2);
    }
    public void LoginAck()
    {
        U8(0xAD); int at = Pos; U16(0); U8(1); Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar("Microsoft SQL Server"); Bytes(new byte[] { 15, 0, 0x08, 0x34 }); Patch16(at, Pos - at - 2);
    }
    public void Message(bool error, int number, byte cls, string msg, string proc = "")
    {
        // The error state and line number are always 1 and the server name is fixed, whereas SQL
        // Server reports the actual state and the line in the batch.
        U8(error ? 0xAA : 0xAB); int at = Pos; U16(0); U32(number); U8(1); U8(cls);
        UsVarChar(msg.Length > 4000 ? msg[..4000] : msg); BVarChar("SqlServerStandIn"); BVarChar(proc); U32(1); Patch16(at, Pos - at - 2);
    }
    public const int DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
    public void Done(int token, int status, int curCmd, long rows) { U8(token); U16(status); U16(curCmd); U64((ulong)rows); }
    public void ReturnStatus(int v) { U8(0x79); U32(v); }

    public void ColMetadata(IList<(string Name, ColType T)> cols)
    {
        U8(0x81); U16(cols.Count);
        foreach (var (name, t) in cols)
        {
            U32(0); U16(0x0009); // nullable, updateable unknown
            switch (t.Kind)
            {
                case K.TinyInt: U8(0x26); U8(1); break;
                case K.SmallInt: U8(0x26); U8(2); break;
                case K.Int: U8(0x26); U8(4); break;
                case K.BigInt: U8(0x26); U8(8); break;
                case K.Bit: U8(0x68); U8(1); break;
                // Every decimal column declares the 17-byte maximum length, whereas SQL Server
                // declares 5, 9, 13 or 17 bytes depending on the precision.
                case K.Decimal: U8(0x6A); U8(17); U8(t.Prec); U8(t.Scale); break;
                case K.Float: U8(0x6D); U8(8); break;
                case K.Real: U8(0x6D); U8(4); break;
                case K.DateTime: U8(0x6F); U8(8); break;
                case K.NVarChar: U8(0xE7); U16(t.Len < 0 || t.Len > 4000 ? 0xFFFF : Math.Max(t.Len, 1) * 2); Bytes(Collation); break;
                case K.VarBinary: U8(0xA5); U16(t.Len < 0 || t.Len > 8000 ? 0xFFFF : Math.Max(t.Len, 1)); break;
            }
            BVarChar(name);
        }
    }

    /// <summary>Writes one value (SQLite storage value: null, long, double, string or byte[]) in the column's type.</summary>
    public void Value(ColType t, object v)
    {
        switch (t.Kind)
        {
            case K.TinyInt: case K.SmallInt: case K.Int: case K.BigInt:
                {
                    int len = t.Kind switch { K.TinyInt => 1, K.SmallInt => 2, K.Int => 4, _ => 8 };
                    long? l = ToLong(v);
                    if (l == null) { U8(0); break; }
                    U8(len); for (int i = 0; i < len; i++) U8((int)(l.Value >> (8 * i)));
                    break;
                }
            case K.Bit: { long? l = ToLong(v); if (l == null) U8(0); else { U8(1); U8(l != 0 ? 1 : 0); } break; }
            case K.Float: case K.Real:
                {
                    double? d = ToDouble(v);
                    if (d == null) U8(0);
                    else if (t.Kind == K.Real) { U8(4); Bytes(BitConverter.GetBytes((float)d.Value)); }
                    else { U8(8); Bytes(BitConverter.GetBytes(d.Value)); }
                    break;
                }
            case K.Decimal:
                {
                    decimal? m = ToDecimal(v);
                    if (m == null) { U8(0); break; }
                    decimal r = Math.Round(m.Value, Math.Min((int)t.Scale, 28), MidpointRounding.AwayFromZero);
                    int[] bits = decimal.GetBits(r);
                    var mant = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                    int sc = (bits[3] >> 16) & 0xFF;
                    if (sc < t.Scale) mant *= BigInteger.Pow(10, t.Scale - sc);
                    else if (sc > t.Scale) mant /= BigInteger.Pow(10, sc - t.Scale);
                    U8(17); U8(bits[3] < 0 && !mant.IsZero ? 0 : 1);
                    var mb = mant.ToByteArray(isUnsigned: true, isBigEndian: false);
                    for (int i = 0; i < 16; i++) U8(i < mb.Length ? mb[i] : 0);
                    break;
                }
            case K.DateTime:
                {
                    DateTime? d = ToDateTime(v);
                    if (d == null) { U8(0); break; }
                    var dt = d.Value;
                    if (dt < new DateTime(1753, 1, 1)) dt = new DateTime(1753, 1, 1);
                    int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(dt.TimeOfDay.Ticks / 10000.0 * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    U8(8); U32(days); U32(ticks);
                    break;
                }
            case K.NVarChar:
                {
                    string s = ToText(v);
                    byte[] b = s == null ? null : Encoding.Unicode.GetBytes(s);
                    if (t.Len < 0 || t.Len > 4000) Plp(b); else if (b == null) U16(0xFFFF); else { U16(b.Length); Bytes(b); }
                    break;
                }
            case K.VarBinary:
                {
                    byte[] b = v switch { null => null, byte[] x => x, string s => Encoding.UTF8.GetBytes(s), long l => BitConverter.GetBytes(l), double d => BitConverter.GetBytes(d), _ => null };
                    if (t.Len < 0 || t.Len > 8000) Plp(b); else if (b == null) U16(0xFFFF); else { U16(b.Length); Bytes(b); }
                    break;
                }
        }
    }
    void Plp(byte[] b)
    {
        if (b == null) { U64(ulong.MaxValue); return; }
        U64((ulong)b.Length);
        for (int off = 0; off < b.Length; off += 0x4000)
        {
            int n = Math.Min(0x4000, b.Length - off); U32(n); Ms.Write(b, off, n);
        }
        U32(0);
    }

    public static long? ToLong(object v) => v switch
    {
        long l => l, double d => (long)Math.Round(d, MidpointRounding.AwayFromZero),
        string s => long.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var l) ? l
                   : double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? (long)d : 0,
        _ => null
    };
    public static double? ToDouble(object v) => v switch
    {
        long l => l, double d => d,
        string s => double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0, _ => null
    };
    public static decimal? ToDecimal(object v)
    {
        try
        {
            return v switch
            {
                long l => l, double d => (decimal)d,
                string s => decimal.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var m) ? m
                           : double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? (decimal)d : 0,
                _ => null
            };
        }
        catch (OverflowException) { return 0; }
    }
    public static DateTime? ToDateTime(object v) => v switch
    {
        string s => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null,
        double d => DateTime.FromOADate(d - 2), // SQL Server style number = days since 1900-01-01
        long l => new DateTime(1900, 1, 1).AddDays(l),
        _ => null
    };
    public static string ToText(object v) => v switch
    {
        null => null, string s => s, long l => l.ToString(CultureInfo.InvariantCulture),
        double d => d.ToString("R", CultureInfo.InvariantCulture), byte[] b => Convert.ToHexString(b), _ => v.ToString()
    };

    /// <summary>Sends the buffered tokens as type-4 packets of at most packetSize bytes.</summary>
    public void Flush(Stream s, int packetSize)
    {
        var data = Ms.GetBuffer(); int len = (int)Ms.Length, off = 0; byte id = 1;
        int max = packetSize - 8;
        do
        {
            int n = Math.Min(max, len - off);
            bool last = off + n >= len;
            var hdr = new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, id++, 0 };
            s.Write(hdr, 0, 8); s.Write(data, off, n); off += n;
        } while (off < len);
        s.Flush();
        Ms.SetLength(0);
    }
}

/// <summary>Reads values from a request payload.</summary>
sealed class TdsReader
{
    readonly byte[] b; public int Pos;
    public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
    public bool Eof => Pos >= b.Length;
    public byte U8() => b[Pos++];
    public byte Peek => b[Pos];
    public int U16() { int v = b[Pos] | b[Pos + 1] << 8; Pos += 2; return v; }
    public uint U32() { uint v = BitConverter.ToUInt32(b, Pos); Pos += 4; return v; }
    public ulong U64() { ulong v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var r = b.AsSpan(Pos, n).ToArray(); Pos += n; return r; }
    public string Chars(int n) { var s = Encoding.Unicode.GetString(b, Pos, n * 2); Pos += n * 2; return s; }
    public string BVarChar() => Chars(U8());
    public void SkipAllHeaders() { if (b.Length >= 4) { uint n = BitConverter.ToUInt32(b, 0); if (n >= 4 && n <= b.Length) Pos = (int)n; } }

    /// <summary>Reads TYPE_INFO and the value of an RPC parameter, returning a SQLite-ready value (null, long, double, string, byte[]).</summary>
    public object ParamValue()
    {
        byte type = U8();
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (long)U8();
            case 0x32: return (long)U8();
            case 0x34: return (long)(short)U16();
            case 0x38: return (long)(int)U32();
            case 0x7F: return (long)U64();
            case 0x3B: return (double)BitConverter.ToSingle(Bytes(4));
            case 0x3E: return BitConverter.ToDouble(Bytes(8));
            case 0x3D: return FixedValue(0x6F, 8);
            case 0x3A: return FixedValue(0x6F, 4);
            case 0x3C: return FixedValue(0x6E, 8);
            case 0x7A: return FixedValue(0x6E, 4);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                { U8(); int len = U8(); return len == 0 ? null : FixedValue(type, len); }
            case 0x6A: case 0x6C:
                {
                    U8(); U8(); int scale = U8(); int len = U8();
                    if (len == 0) return null;
                    bool positive = U8() == 1;
                    var mag = new BigInteger(Bytes(len - 1), isUnsigned: true);
                    if (scale == 0 && mag <= long.MaxValue) return positive ? (long)mag : -(long)mag;
                    decimal m = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                    // Decimal and numeric parameters with a scale come back as double, so digits
                    // beyond double precision are lost, unlike SQL Server, which keeps the exact
                    // value.
                    return (double)(positive ? m : -m);
                }
            case 0x28: { int len = U8(); return len == 0 ? null : Fmt(DateTime.MinValue.AddDays(U24())); }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = U8(); int len = U8();
                    if (len == 0) return null;
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    ulong t = 0; for (int i = 0; i < tl; i++) t |= (ulong)U8() << (8 * i);
                    long ticks = (long)t * (long)Math.Pow(10, 7 - scale);
                    if (type == 0x29) return Fmt(new DateTime(1900, 1, 1).AddTicks(ticks)).Substring(11);
                    var d = DateTime.MinValue.AddDays(U24()).AddTicks(ticks);
                    // The offset is added to the time and then dropped, so the value keeps no
                    // offset, unlike SQL Server's datetimeoffset.
                    if (type == 0x2B) { short off = (short)U16(); d = d.AddMinutes(off); }
                    return Fmt(d);
                }
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    int max = U16();
                    if (type == 0xA7 || type == 0xAF || type == 0xE7 || type == 0xEF) Pos += 5;
                    byte[] data;
                    if (max == 0xFFFF) data = Plp();
                    else { int len = U16(); data = len == 0xFFFF ? null : Bytes(len); }
                    if (data == null) return null;
                    return type switch { 0xE7 or 0xEF => Encoding.Unicode.GetString(data), 0xA7 or 0xAF => Encoding.Latin1.GetString(data), _ => data };
                }
            case 0x22: case 0x23: case 0x63:
                {
                    U32(); if (type != 0x22) Pos += 5;
                    uint len = U32(); if (len == 0xFFFFFFFF) return null;
                    var data = Bytes((int)len);
                    return type switch { 0x63 => Encoding.Unicode.GetString(data), 0x23 => Encoding.Latin1.GetString(data), _ => data };
                }
            case 0xF1: { if (U8() != 0) { BVarChar(); BVarChar(); Chars(U16()); } var d = Plp(); return d == null ? null : Encoding.Unicode.GetString(d); }
        }
        // Types that are not listed, such as table-valued parameters and sql_variant, raise an
        // error here, whereas SQL Server accepts them.
        throw new NotSupportedException($"parameter type 0x{type:X2} is not supported by the SQL Server stand-in");
    }
    int U24() { int v = b[Pos] | b[Pos + 1] << 8 | b[Pos + 2] << 16; Pos += 3; return v; }
    byte[] Plp()
    {
        ulong total = U64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (uint n; (n = U32()) != 0;) { ms.Write(b, Pos, (int)n); Pos += (int)n; }
        return ms.ToArray();
    }
    object FixedValue(byte type, int len)
    {
        switch (type)
        {
            case 0x26: return len switch { 1 => (long)U8(), 2 => (long)(short)U16(), 4 => (long)(int)U32(), _ => (long)U64() };
            case 0x68: return (long)(U8() != 0 ? 1 : 0);
            case 0x6D: return len == 4 ? (double)BitConverter.ToSingle(Bytes(4)) : BitConverter.ToDouble(Bytes(8));
            case 0x6E:
                {
                    long raw = len == 4 ? (int)U32() : ((long)(int)U32() << 32) | U32();
                    return raw % 10000 == 0 ? raw / 10000 : (object)(double)(raw / 10000m);
                }
            case 0x6F:
                {
                    if (len == 4) { int d4 = U16(), m4 = U16(); return Fmt(new DateTime(1900, 1, 1).AddDays(d4).AddMinutes(m4)); }
                    int days = (int)U32(); uint t = U32();
                    return Fmt(new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round((long)t * 100000 / 3.0)));
                }
            case 0x24: return new Guid(Bytes(16)).ToString().ToUpperInvariant();
        }
        return null;
    }
    public static string Fmt(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
}
