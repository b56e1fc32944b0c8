// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the TDS 7.4 messages that
// System.Data.SqlClient exchanges with it: packets, the pre-login and login records, the parameters of an RPC,
// and the tokens of an answer (login acknowledgement, environment changes, column metadata, rows, errors, done).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>The packet types of TDS.</summary>
    internal static class PacketType
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    }

    /// <summary>Reads the messages of a client: whole messages made of one or more packets.</summary>
    internal sealed class PacketStream
    {
        private readonly Stream stream;
        public int PacketSize = 4096;

        public PacketStream(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>The next message's type and payload, or null where the client has closed the connection.</summary>
        public Tuple<byte, byte[]> Read()
        {
            var payload = new MemoryStream();
            byte type;
            bool last;
            do
            {
                byte[] header = ReadExactly(8);
                if (header == null)
                    return null;
                type = header[0];
                last = (header[1] & 1) != 0;
                int length = (header[2] << 8) | header[3];
                byte[] body = ReadExactly(length - 8);
                if (body == null)
                    return null;
                payload.Write(body, 0, body.Length);
            } while (!last);
            return Tuple.Create(type, payload.ToArray());
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>Sends a message as packets of the negotiated size, the last one marked end of message.</summary>
        public void Write(byte type, byte[] message)
        {
            int chunk = PacketSize - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(chunk, message.Length - offset);
                bool last = offset + length >= message.Length;
                var packet = new byte[length + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < message.Length);
            stream.Flush();
        }
    }

    /// <summary>Reads the little-endian fields of a client message.</summary>
    internal sealed class TdsReader
    {
        private readonly byte[] data;
        public int Position;

        public TdsReader(byte[] data, int position = 0)
        {
            this.data = data;
            Position = position;
        }

        public bool More { get { return Position < data.Length; } }

        public byte Byte() { return data[Position++]; }
        public ushort UShort() { ushort v = BitConverter.ToUInt16(data, Position); Position += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, Position); Position += 4; return v; }
        public uint UInt() { uint v = BitConverter.ToUInt32(data, Position); Position += 4; return v; }
        public ulong ULong() { ulong v = BitConverter.ToUInt64(data, Position); Position += 8; return v; }

        public byte[] Bytes(int count)
        {
            var v = new byte[count];
            Buffer.BlockCopy(data, Position, v, 0, count);
            Position += count;
            return v;
        }

        public string Unicode(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

        /// <summary>A string given by its offset and length in characters (the login record's fields).</summary>
        public string UnicodeAt(int offset, int chars) { return Encoding.Unicode.GetString(data, offset, chars * 2); }

        /// <summary>Skips the ALL_HEADERS block (transaction descriptor, notifications) that leads a batch or RPC.</summary>
        public void SkipAllHeaders() { Position += (int)BitConverter.ToUInt32(data, Position); }

        /// <summary>A value of a partially length-prefixed type (a MAX type): its chunks, or null.</summary>
        public byte[] Plp()
        {
            ulong total = ULong();
            if (total == ulong.MaxValue)
                return null;
            var value = new MemoryStream();
            for (uint chunk = UInt(); chunk != 0; chunk = UInt())
                value.Write(Bytes((int)chunk), 0, (int)chunk);
            return value.ToArray();
        }
    }

    /// <summary>
    /// One parameter type as the client describes it (TYPE_INFO), and the reading of its values. A value comes
    /// back as the .NET value that SQLite is given: a number, a string, bytes, or a date or GUID as text.
    /// </summary>
    internal sealed class TypeInfo
    {
        private byte type;
        private int maxLength;
        private byte scale;

        public static TypeInfo Read(TdsReader reader)
        {
            var info = new TypeInfo { type = reader.Byte() };
            switch (info.type)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                    info.maxLength = FixedLength(info.type);
                    break;
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    info.maxLength = reader.Byte();
                    break;
                case 0x6A: case 0x6C: // decimal, numeric: length, precision, scale
                    info.maxLength = reader.Byte();
                    reader.Byte();
                    info.scale = reader.Byte();
                    break;
                case 0x28: // date
                    break;
                case 0x29: case 0x2A: case 0x2B: // time, datetime2, datetimeoffset: scale
                    info.scale = reader.Byte();
                    break;
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: // nvarchar, varchar, nchar, char: length, collation
                    info.maxLength = reader.UShort();
                    reader.Bytes(5);
                    break;
                case 0xA5: case 0xAD: // varbinary, binary
                    info.maxLength = reader.UShort();
                    break;
                case 0x63: case 0x23: // ntext, text: length, collation
                    info.maxLength = reader.Int();
                    reader.Bytes(5);
                    break;
                case 0x22: // image
                    info.maxLength = reader.Int();
                    break;
                default:
                    throw new NotSupportedException("The stand-in does not read parameters of TDS type 0x" + info.type.ToString("X2"));
            }
            return info;
        }

        private static int FixedLength(byte type)
        {
            switch (type)
            {
                case 0x30: case 0x32: return 1;
                case 0x34: return 2;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: return 4;
                default: return 8;
            }
        }

        public object ReadValue(TdsReader reader)
        {
            switch (type)
            {
                case 0xE7: case 0xEF:
                    return maxLength == 0xFFFF ? Text(reader.Plp(), Encoding.Unicode) : Text(ShortBytes(reader), Encoding.Unicode);
                case 0xA7: case 0xAF:
                    return maxLength == 0xFFFF ? Text(reader.Plp(), Latin) : Text(ShortBytes(reader), Latin);
                case 0xA5: case 0xAD:
                    return maxLength == 0xFFFF ? reader.Plp() : ShortBytes(reader);
                case 0x63: case 0x23: case 0x22:
                {
                    int length = reader.Int();
                    if (length == -1)
                        return null;
                    byte[] bytes = reader.Bytes(length);
                    return type == 0x22 ? bytes : Text(bytes, type == 0x63 ? Encoding.Unicode : Latin);
                }
                case 0x28: case 0x29: case 0x2A: case 0x2B:
                {
                    int length = reader.Byte();
                    return length == 0 ? null : Values.Text(DateAndTime(reader.Bytes(length)));
                }
            }
            int size = maxLength;
            if (!IsFixed)
            {
                size = reader.Byte();
                if (size == 0)
                    return null;
            }
            byte[] v = reader.Bytes(size);
            switch (type)
            {
                case 0x30: return (long)v[0];
                case 0x32: return (long)v[0];
                case 0x68: return (long)v[0];
                case 0x34: return (long)BitConverter.ToInt16(v, 0);
                case 0x38: return (long)BitConverter.ToInt32(v, 0);
                case 0x7F: return BitConverter.ToInt64(v, 0);
                case 0x26: return size == 1 ? v[0] : size == 2 ? BitConverter.ToInt16(v, 0) : size == 4 ? BitConverter.ToInt32(v, 0) : BitConverter.ToInt64(v, 0);
                case 0x3B: return (double)BitConverter.ToSingle(v, 0);
                case 0x3E: return BitConverter.ToDouble(v, 0);
                case 0x6D: return size == 4 ? (double)BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0);
                case 0x3C: case 0x7A: case 0x6E: return (double)Money(v);
                case 0x3A: case 0x3D: case 0x6F:
                    return Values.Text(size == 4
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) * 10 / 3.0)));
                case 0x24: return new Guid(v).ToString();
                case 0x6A: case 0x6C:
                {
                    byte[] units = Pad(v, 1, 12);
                    var exact = new decimal(BitConverter.ToInt32(units, 0), BitConverter.ToInt32(units, 4), BitConverter.ToInt32(units, 8), v[0] == 0, scale);
                    // A whole number (decimal(18,0) ticks and the like) is stored exactly; SQLite keeps others as REAL.
                    return decimal.Truncate(exact) == exact && Math.Abs(exact) <= long.MaxValue ? (object)(long)exact : (double)exact;
                }
            }
            throw new NotSupportedException("The stand-in does not read parameters of TDS type 0x" + type.ToString("X2"));
        }

        private bool IsFixed { get { return type != 0x26 && type != 0x68 && type != 0x6D && type != 0x6E && type != 0x6F && type != 0x24 && type != 0x6A && type != 0x6C; } }

        private static readonly Encoding Latin = Encoding.GetEncoding(1252);

        private static byte[] ShortBytes(TdsReader reader)
        {
            ushort length = reader.UShort();
            return length == 0xFFFF ? null : reader.Bytes(length);
        }

        private static string Text(byte[] bytes, Encoding encoding)
        {
            return bytes == null ? null : encoding.GetString(bytes);
        }

        private static byte[] Pad(byte[] v, int from, int length)
        {
            var padded = new byte[length];
            Buffer.BlockCopy(v, from, padded, 0, Math.Min(length, v.Length - from));
            return padded;
        }

        private static decimal Money(byte[] v)
        {
            long units = v.Length == 4 ? BitConverter.ToInt32(v, 0) : ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4);
            return units / 10000m;
        }

        /// <summary>date (3 bytes of days), time (scaled units), or both, of the types SQL Server 2008 added.</summary>
        private DateTime DateAndTime(byte[] v)
        {
            DateTime value = DateTime.MinValue;
            int timeLength = v.Length;
            if (type == 0x28 || type == 0x2A || type == 0x2B)
            {
                int dateAt = type == 0x28 ? 0 : type == 0x2A ? v.Length - 3 : v.Length - 5;
                value = value.AddDays(v[dateAt] | (v[dateAt + 1] << 8) | (v[dateAt + 2] << 16));
                timeLength = dateAt;
            }
            if (type != 0x28)
            {
                long units = 0;
                for (int i = timeLength - 1; i >= 0; i--)
                    units = (units << 8) | v[i];
                for (int i = scale; i < 7; i++)
                    units *= 10;
                value = value.AddTicks(units);
            }
            return value;
        }
    }

    /// <summary>Builds the tokens of an answer.</summary>
    internal sealed class TdsWriter
    {
        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray() { return buffer.ToArray(); }
        public int Length { get { return (int)buffer.Length; } }

        public void Byte(byte v) { buffer.WriteByte(v); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void UInt(uint v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void Bytes(byte[] v) { buffer.Write(v, 0, v.Length); }

        public void BVarChar(string v) { Byte((byte)v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }
        public void UsVarChar(string v) { UShort(v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }

        /// <summary>A token whose first field is its length (USHORT), written by the body.</summary>
        public void Token(byte token, Action<TdsWriter> body)
        {
            var content = new TdsWriter();
            body(content);
            Byte(token);
            UShort(content.Length);
            Bytes(content.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, w =>
            {
                w.Byte(type);
                w.Byte((byte)newValue.Length);
                w.Bytes(newValue);
                w.Byte((byte)oldValue.Length);
                w.Bytes(oldValue);
            });
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Token(0xE3, w =>
            {
                w.Byte(type);
                w.BVarChar(newValue);
                w.BVarChar(oldValue);
            });
        }

        public void Error(int number, byte severity, string message, string server)
        {
            Token(0xAA, w =>
            {
                w.Int(number);
                w.Byte(1);
                w.Byte(severity);
                w.UsVarChar(message);
                w.BVarChar(server);
                w.BVarChar(string.Empty);
                w.Int(1);
            });
        }

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(rows);
        }
    }

    /// <summary>The done tokens and their status bits.</summary>
    internal static class Done
    {
        public const byte Final = 0xFD, Proc = 0xFE, InProc = 0xFF;
        public const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
        public const ushort Select = 0xC1, Insert = 0xC3, Delete = 0xC4, Update = 0xC5;
    }
}
