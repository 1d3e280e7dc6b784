/*
 * Imitates SQL Server's implicit conversion to column types on SQLite values, raising SqlError
 * with SQL Server's error numbers on failure.
 */
using System.Globalization;

namespace FreeManPlan.SqlServerStub;

/// <summary>A SQL Server error to send to the client as an ERROR token.</summary>
class SqlError : Exception
{
    public readonly int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

/// <summary>
/// SQL Server data types as far as the stand-in needs them. Values are kept the SQLite way:
/// null, long, double or string; a datetime is the text "yyyy-MM-dd HH:mm:ss.fff".
/// </summary>
static class Types
{
    public enum F { Str, Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Date }
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

    public static string BaseName(string t)
    {
        t = (t ?? "").Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
        int i = t.IndexOfAny(new[] { '(', ' ' });
        return i < 0 ? t : t.Substring(0, i);
    }

    /// <summary>
    /// Unlisted types, decimal, numeric and money among them, fall to Str, so their values are kept
    /// as text, unlike SQL Server.
    /// </summary>
    public static F Family(string t) => BaseName(t) switch
    {
        "int" or "integer" => F.Int,
        "bigint" => F.BigInt,
        "smallint" => F.SmallInt,
        "tinyint" => F.TinyInt,
        "bit" => F.Bit,
        "float" or "double" => F.Float,
        "real" => F.Real,
        "datetime" or "smalldatetime" or "date" or "datetime2" => F.Date,
        _ => F.Str,
    };

    public static string Canon(DateTime d) => d.ToString(DateFormat, Inv);

    public static DateTime ToDate(object v) => DateTime.ParseExact((string)Conv(v, "datetime"), DateFormat, Inv);

    static readonly string[] DateFormats = {
        DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss.fffffff" };
    static readonly string[] TimeFormats = { "H:mm", "H:mm:ss", "H:mm:ss.fff" };

    static string ParseDate(string s)
    {
        s = s.Trim();
        if (s == "") return Canon(Base1900);
        if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out var d)) return Canon(d);
        if (DateTime.TryParseExact(s, TimeFormats, Inv, DateTimeStyles.None, out d)) return Canon(Base1900 + d.TimeOfDay);
        if (DateTime.TryParse(s, Inv, DateTimeStyles.None, out d)) return Canon(d);
        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
    }

    /// <summary>Converts a value to a column or variable type the way SQL Server converts implicitly.</summary>
    public static object Conv(object v, string type)
    {
        if (v == null || v is DBNull) return null;
        var f = Family(type);
        if (v is string s)
        {
            string t = s.Trim();
            switch (f)
            {
                // The string passes whole, so no varchar length is checked, unlike SQL Server,
                // which rejects or truncates longer text.
                case F.Str: return s;
                // A date column keeps the time of day, unlike SQL Server's date, and datetime
                // keeps exact milliseconds where SQL Server rounds to steps of about 3 ms.
                case F.Date: return ParseDate(s);
                case F.Bit:
                    if (t.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                    if (t.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
                    if (double.TryParse(t, NumberStyles.Float, Inv, out double bd)) return bd != 0 ? 1L : 0L;
                    break;
                case F.Float or F.Real:
                    if (t == "") return 0.0;
                    if (double.TryParse(t, NumberStyles.Float, Inv, out double dd)) return dd;
                    break;
                default:
                    if (t == "") return 0L;
                    if (long.TryParse(t, NumberStyles.Integer, Inv, out long l)) return Range(l, f, type);
                    break;
            }
            throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type {BaseName(type)}.");
        }
        if (v is bool bo) v = bo ? 1L : 0L;
        if (v is DateTime dt) return f == F.Str || f == F.Date ? Canon(dt) : v;
        if (v is decimal m) v = (double)m;
        if (v is int or short or byte) v = Convert.ToInt64(v);
        if (v is float fl) v = (double)fl;
        switch (f)
        {
            case F.Str: return v is double x ? x.ToString("R", Inv) : Convert.ToString(v, Inv);
            case F.Bit: return Convert.ToDouble(v) != 0 ? 1L : 0L;
            case F.Float or F.Real: return Convert.ToDouble(v);
            case F.Date: return Canon(Base1900.AddDays(Convert.ToDouble(v)));
            default: return Range(v is double dv ? (long)Math.Truncate(dv) : (long)v, f, type);
        }
    }

    static long Range(long l, F f, string type)
    {
        bool ok = f switch
        {
            F.Int => l >= int.MinValue && l <= int.MaxValue,
            F.SmallInt => l >= short.MinValue && l <= short.MaxValue,
            F.TinyInt => l >= 0 && l <= 255,
            _ => true
        };
        if (!ok) throw new SqlError(8115, $"Arithmetic overflow error converting expression to data type {BaseName(type)}.");
        return l;
    }

    /// <summary>The type of a result column SQLite gives no declared type for, from its values.</summary>
    public static string Infer(IEnumerable<object> values)
    {
        bool any = false, allLong = true, allNum = true, allDate = true, fitsInt = true;
        foreach (var v in values)
        {
            if (v == null) continue;
            any = true;
            if (v is long l) { allDate = false; if (l < int.MinValue || l > int.MaxValue) fitsInt = false; }
            else if (v is double) { allLong = false; allDate = false; }
            else
            {
                allLong = allNum = false;
                if (!DateTime.TryParseExact((string)v, DateFormat, Inv, DateTimeStyles.None, out _)) allDate = false;
            }
        }
        if (!any) return "int";
        if (allLong) return fitsInt ? "int" : "bigint";
        if (allNum) return "float";
        return allDate ? "datetime" : "nvarchar";
    }
}
