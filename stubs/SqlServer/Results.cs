// Stand-in for SQL Server (a host program that is not here and is not rebuilt): a statement's result and its
// TDS form. Each column takes the SQL type of its declared column type (int, bigint, bit, datetime, nvarchar,
// uniqueidentifier, decimal, money, float, varbinary ...); a column with no declared type (an expression) takes
// the type of its values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    /// <summary>A statement's outcome: its columns and rows where it returns rows, the rows it touched, or its error.</summary>
    internal sealed class Result
    {
        public string[] Columns;
        public string[] DeclaredTypes;
        public List<object[]> Values = new List<object[]>();
        public long Rows = -1;
        public ushort Command;
        public SqlError Error;
    }

    /// <summary>A statement refused: the SQL Server error number and SQLite's message.</summary>
    internal sealed class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    /// <summary>The values that SQLite stores for dates: sortable text, as GETDATE() gives it.</summary>
    internal static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static string Text(DateTime value)
        {
            return value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }
    }

    internal static class Results
    {
        private enum Kind { TinyInt, SmallInt, Int, BigInt, Bit, Float, Money, Decimal, DateTime, Guid, NVarChar, VarBinary }

        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private static Kind Declared(string type, out byte scale)
        {
            scale = 0;
            string t = (type ?? string.Empty).ToLowerInvariant();
            if (t.Contains("bigint")) return Kind.BigInt;
            if (t.Contains("smallint")) return Kind.SmallInt;
            if (t.Contains("tinyint")) return Kind.TinyInt;
            if (t.Contains("int")) return Kind.Int;
            if (t == "bit" || t.StartsWith("bool")) return Kind.Bit;
            if (t.Contains("money")) return Kind.Money;
            if (t.StartsWith("decimal") || t.StartsWith("numeric"))
            {
                Match m = Regex.Match(t, @",\s*(\d+)");
                scale = m.Success ? byte.Parse(m.Groups[1].Value) : (byte)0;
                return Kind.Decimal;
            }
            // The real type maps to Float here and is sent as an 8-byte float. SQL Server sends
            // real as a 4-byte float.
            if (t.Contains("float") || t.Contains("real") || t.Contains("double")) return Kind.Float;
            // date, time, datetime2 and smalldatetime all become DateTime here. SQL Server sends
            // each of these with its own TDS type.
            if (t.Contains("date") || t.Contains("time")) return Kind.DateTime;
            if (t.Contains("uniqueidentifier")) return Kind.Guid;
            if (t.Contains("binary") || t.Contains("image") || t.Contains("blob")) return Kind.VarBinary;
            // char and varchar columns fall through to NVarChar and go out as Unicode text. SQL
            // Server sends them as single-byte varchar.
            return Kind.NVarChar;
        }

        /// <summary>The kind of an expression column, from its values (SQL Server's COUNT and the like are int).</summary>
        private static Kind OfValues(IEnumerable<object> values)
        {
            object first = values.FirstOrDefault(v => v != null && !(v is DBNull));
            if (first == null) return Kind.Int;
            if (first is long || first is int || first is short || first is byte)
                return values.All(v => v == null || v is DBNull || (Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue)) ? Kind.Int : Kind.BigInt;
            if (first is bool) return Kind.Bit;
            if (first is double || first is float) return Kind.Float;
            // Decimal values in an expression column go out as float here. SQL Server would type
            // such an expression as decimal.
            if (first is decimal) return Kind.Float;
            if (first is DateTime) return Kind.DateTime;
            if (first is Guid) return Kind.Guid;
            if (first is byte[]) return Kind.VarBinary;
            return Kind.NVarChar;
        }

        public static void Write(TdsWriter answer, Result result)
        {
            int count = result.Columns.Length;
            var kinds = new Kind[count];
            var scales = new byte[count];
            var max = new bool[count];
            for (int i = 0; i < count; i++)
            {
                int column = i;
                kinds[i] = string.IsNullOrEmpty(result.DeclaredTypes[i]) ? OfValues(result.Values.Select(r => r[column])) : Declared(result.DeclaredTypes[i], out scales[i]);
                // A text column becomes nvarchar(max) here only when some value is longer than
                // 4000 characters. SQL Server takes max from the declared type, and otherwise
                // reports the declared length rather than the fixed 8000 bytes written below.
                max[i] = result.Values.Any(r => r[column] is string && ((string)r[column]).Length > 4000);
            }
            answer.Byte(0x81);
            answer.UShort(count);
            for (int i = 0; i < count; i++)
            {
                answer.UInt(0);
                answer.UShort(0x0001);
                TypeInfo(answer, kinds[i], scales[i], max[i]);
                answer.BVarChar(result.Columns[i]);
            }
            foreach (object[] row in result.Values)
            {
                answer.Byte(0xD1);
                for (int i = 0; i < count; i++)
                    Value(answer, kinds[i], scales[i], max[i], row[i] is DBNull ? null : row[i]);
            }
        }

        private static void TypeInfo(TdsWriter answer, Kind kind, byte scale, bool max)
        {
            switch (kind)
            {
                case Kind.TinyInt: answer.Byte(0x26); answer.Byte(1); break;
                case Kind.SmallInt: answer.Byte(0x26); answer.Byte(2); break;
                case Kind.Int: answer.Byte(0x26); answer.Byte(4); break;
                case Kind.BigInt: answer.Byte(0x26); answer.Byte(8); break;
                case Kind.Bit: answer.Byte(0x68); answer.Byte(1); break;
                case Kind.Float: answer.Byte(0x6D); answer.Byte(8); break;
                case Kind.Money: answer.Byte(0x6E); answer.Byte(8); break;
                // Precision is always sent as 38. SQL Server sends the column's declared
                // precision.
                case Kind.Decimal: answer.Byte(0x6A); answer.Byte(17); answer.Byte(38); answer.Byte(scale); break;
                case Kind.DateTime: answer.Byte(0x6F); answer.Byte(8); break;
                case Kind.Guid: answer.Byte(0x24); answer.Byte(16); break;
                // Binary columns always go out as varbinary(max) with PLP values, whatever length
                // is declared. SQL Server keeps a declared length such as varbinary(16).
                case Kind.VarBinary: answer.Byte(0xA5); answer.UShort(0xFFFF); break;
                default: answer.Byte(0xE7); answer.UShort(max ? 0xFFFF : 8000); answer.Bytes(Collation); break;
            }
        }

        private static void Value(TdsWriter answer, Kind kind, byte scale, bool max, object value)
        {
            if (value == null)
            {
                if (kind == Kind.VarBinary || (kind == Kind.NVarChar && max))
                    answer.Long(-1);
                else if (kind == Kind.NVarChar)
                    answer.UShort(0xFFFF);
                else
                    answer.Byte(0);
                return;
            }
            switch (kind)
            {
                case Kind.TinyInt: answer.Byte(1); answer.Byte((byte)Number(value)); break;
                case Kind.SmallInt: answer.Byte(2); answer.UShort((short)Number(value)); break;
                case Kind.Int: answer.Byte(4); answer.Int((int)Number(value)); break;
                case Kind.BigInt: answer.Byte(8); answer.Long(Number(value)); break;
                case Kind.Bit: answer.Byte(1); answer.Byte((byte)(Number(value) != 0 ? 1 : 0)); break;
                case Kind.Float: answer.Byte(8); answer.Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture))); break;
                case Kind.Money:
                {
                    long units = (long)Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture) * 10000m);
                    answer.Byte(8);
                    answer.Int((int)(units >> 32));
                    answer.UInt((uint)units);
                    break;
                }
                case Kind.Decimal:
                {
                    decimal d = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    decimal units = Math.Abs(d);
                    for (int i = 0; i < scale; i++)
                        units *= 10;
                    int[] bits = decimal.GetBits(Math.Round(units, 0));
                    answer.Byte(17);
                    answer.Byte((byte)(d < 0 ? 0 : 1));
                    answer.Int(bits[0]);
                    answer.Int(bits[1]);
                    answer.Int(bits[2]);
                    answer.Int(0);
                    break;
                }
                case Kind.DateTime:
                {
                    DateTime d = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
                    answer.Byte(8);
                    answer.Int((d.Date - new DateTime(1900, 1, 1)).Days);
                    answer.UInt((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 3 / 10));
                    break;
                }
                case Kind.Guid:
                {
                    Guid g = value is Guid ? (Guid)value : value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
                    answer.Byte(16);
                    answer.Bytes(g.ToByteArray());
                    break;
                }
                case Kind.VarBinary:
                    Plp(answer, value is byte[] ? (byte[])value : Encoding.UTF8.GetBytes(value.ToString()));
                    break;
                default:
                {
                    byte[] text = Encoding.Unicode.GetBytes(Text(value));
                    if (max)
                        Plp(answer, text);
                    else
                    {
                        answer.UShort(text.Length);
                        answer.Bytes(text);
                    }
                    break;
                }
            }
        }

        private static long Number(object value)
        {
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is string)
            {
                string s = (string)value;
                if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) return 1;
                if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) return 0;
                return (long)decimal.Parse(s, CultureInfo.InvariantCulture);
            }
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        private static string Text(object value)
        {
            if (value is DateTime)
                return Values.Text((DateTime)value);
            if (value is bool)
                return (bool)value ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static void Plp(TdsWriter answer, byte[] value)
        {
            answer.Long(value.Length);
            if (value.Length > 0)
            {
                answer.Int(value.Length);
                answer.Bytes(value);
            }
            answer.Int(0);
        }
    }
}
