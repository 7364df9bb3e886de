// TDS tokens the SQL Server stand-in writes and reads (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// A result column: its name and SQL type ("int", "bigint", "bit", "float", "datetime", "nvarchar").
    /// </summary>
    internal class Column
    {
        public readonly string Name, SqlType;

        public Column(string name, Type type, string sqlType)
        {
            Name = name;
            SqlType = sqlType;
        }

        /// <summary>
        /// The type of a SQLite result column: from its declared type, else from its values.
        /// </summary>
        public static Column Of(string name, string declared, string sql, List<object[]> rows, int i)
        {
            string d = (declared ?? string.Empty).ToLowerInvariant();
            object sample = rows.Select(r => r[i]).FirstOrDefault(v => v != null && !(v is DBNull));
            // The type comes from the SQLite declared type or from a sample value, so decimal,
            // numeric and money columns go out as float and any other declared type as nvarchar,
            // whereas SQL Server reports decimal, money and binary column types as such.
            string type =
                d.Contains("bigint") ? "bigint" : d.Contains("int") ? "int" : d.Contains("bit") ? "bit"
                : d.Contains("date") || d.Contains("time") ? "datetime"
                : d.Contains("float") || d.Contains("real") || d.Contains("double") || d.Contains("dec") || d.Contains("num") || d.Contains("money") ? "float"
                : d.Length > 0 ? "nvarchar"
                : name.IndexOf(" AS BIT", StringComparison.OrdinalIgnoreCase) > 0 ? "bit"
                : name.IndexOf("count(", StringComparison.OrdinalIgnoreCase) >= 0 ? "int"
                : sample is long || sample is int ? "bigint" : sample is double ? "float" : "nvarchar";
            return new Column(name, null, type);
        }
    }

    internal class Tokens
    {
        private readonly MemoryStream _data = new MemoryStream();
        private readonly BinaryWriter _out;

        /// <summary>
        /// Inside an RPC the statements end with DONEINPROC.
        /// </summary>
        public bool InProc;

        public Tokens()
        {
            _out = new BinaryWriter(_data, Encoding.Unicode);
        }

        public byte[] ToArray() { return _data.ToArray(); }

        public void Bytes(byte[] bytes) { _out.Write(bytes); }

        private void BString(string s)
        {
            _out.Write((byte)s.Length);
            _out.Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string value)
        {
            _out.Write((byte)0xE3);
            _out.Write((ushort)(3 + value.Length * 2));
            _out.Write(type);
            BString(value);
            _out.Write((byte)0);
        }

        public void EnvChangeBytes(byte type, byte[] value)
        {
            _out.Write((byte)0xE3);
            _out.Write((ushort)(3 + value.Length));
            _out.Write(type);
            _out.Write((byte)value.Length);
            _out.Write(value);
            _out.Write((byte)0);
        }

        public void LoginAck()
        {
            // LoginAck always sends this fixed program name and fixed version bytes, where SQL
            // Server reports its own name and version.
            const string name = "SqlServerStandIn";
            _out.Write((byte)0xAD);
            _out.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            _out.Write((byte)1);
            _out.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BString(name);
            _out.Write(new byte[] { 16, 0, 0, 0 });
        }

        public void Done(ushort status, ushort command, long count)
        {
            _out.Write(InProc ? (byte)0xFF : (byte)0xFD);
            _out.Write(status);
            _out.Write(command);
            _out.Write(count);
        }

        public void DoneInProc()
        {
            _out.Write((byte)0x79);
            _out.Write(0);
            _out.Write((byte)0xFE);
            _out.Write((ushort)0);
            _out.Write((ushort)0);
            _out.Write(0L);
        }

        public void Error(int number, string message, byte severity = 16)
        {
            _out.Write((byte)0xAA);
            _out.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 16 + 1 + 4));
            _out.Write(number);
            _out.Write((byte)1);
            _out.Write(severity);
            _out.Write((ushort)message.Length);
            _out.Write(Encoding.Unicode.GetBytes(message));
            BString("SqlServerStand");
            _out.Write((byte)0);
            _out.Write(1);
            _out.Write((byte)0xFD);
            _out.Write((ushort)0x02);
            _out.Write((ushort)0);
            _out.Write(0L);
        }

        public void Result(Column[] columns, object[][] rows, ushort status)
        {
            _out.Write((byte)0x81);
            _out.Write((ushort)columns.Length);
            foreach (Column c in columns)
            {
                _out.Write(0);
                _out.Write((ushort)0x0009);
                switch (c.SqlType)
                {
                    case "int": _out.Write(new byte[] { 0x26, 4 }); break;
                    case "bigint": _out.Write(new byte[] { 0x26, 8 }); break;
                    case "bit": _out.Write(new byte[] { 0x68, 1 }); break;
                    case "float": _out.Write(new byte[] { 0x6D, 8 }); break;
                    case "datetime": _out.Write(new byte[] { 0x6F, 8 }); break;
                    default: _out.Write((byte)0xE7); _out.Write((ushort)8000); _out.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                }
                BString(c.Name);
            }
            foreach (object[] row in rows)
            {
                _out.Write((byte)0xD1);
                for (int i = 0; i < columns.Length; i++)
                    Value(columns[i].SqlType, row[i]);
            }
            Done(status, 0xC1, rows.Length);
        }

        private void Value(string type, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type)
            {
                case "int":
                case "bigint":
                    if (isNull) { _out.Write((byte)0); break; }
                    if (type == "int") { _out.Write((byte)4); _out.Write(Convert.ToInt32(value)); }
                    else { _out.Write((byte)8); _out.Write(Convert.ToInt64(value)); }
                    break;
                case "bit":
                    if (isNull) _out.Write((byte)0); else { _out.Write((byte)1); _out.Write(Convert.ToBoolean(value) ? (byte)1 : (byte)0); }
                    break;
                case "float":
                    if (isNull) _out.Write((byte)0); else { _out.Write((byte)8); _out.Write(Convert.ToDouble(value)); }
                    break;
                case "datetime":
                    if (isNull) { _out.Write((byte)0); break; }
                    DateTime t = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString());
                    _out.Write((byte)8);
                    _out.Write((t.Date - new DateTime(1900, 1, 1)).Days);
                    _out.Write((uint)(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                default:
                    if (isNull) { _out.Write((ushort)0xFFFF); break; }
                    // Byte arrays go out as hyphenated hex text in an nvarchar column, where SQL
                    // Server would send varbinary data.
                    string s = value is byte[] ? BitConverter.ToString((byte[])value) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                    // Every nvarchar column is declared with at most 8000 bytes, so longer text is
                    // cut to 4000 characters, where SQL Server sends an nvarchar(max) value whole.
                    if (s.Length > 4000) s = s.Substring(0, 4000);
                    _out.Write((ushort)(s.Length * 2));
                    _out.Write(Encoding.Unicode.GetBytes(s));
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the client's tokens: RPC parameters and bulk-load metadata and rows.
    /// </summary>
    internal class Reader
    {
        public struct Type
        {
            public byte Id, Precision, Scale;
            public int Length;
            public bool Plp;
        }

        private readonly byte[] _m;
        private int _at;

        public Reader(byte[] message, int at)
        {
            _m = message;
            _at = at;
        }

        public bool End { get { return _at >= _m.Length; } }
        public byte Byte() { return _m[_at++]; }
        public ushort UShort() { _at += 2; return BitConverter.ToUInt16(_m, _at - 2); }
        public void Skip(int n) { _at += n; }

        private byte[] Take(int n)
        {
            byte[] bytes = new byte[n];
            Array.Copy(_m, _at, bytes, 0, n);
            _at += n;
            return bytes;
        }

        public string BString()
        {
            int n = Byte();
            return Encoding.Unicode.GetString(Take(n * 2));
        }

        public Type TypeInfo()
        {
            Type t = new Type { Id = Byte() };
            switch (t.Id)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    t.Length = UShort(); t.Plp = t.Length == 0xFFFF; Skip(5); break;
                case 0xA5: case 0xAD:
                    t.Length = UShort(); t.Plp = t.Length == 0xFFFF; break;
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                    t.Length = Byte(); break;
                case 0x6C: case 0x6A:
                    t.Length = Byte(); t.Precision = Byte(); t.Scale = Byte(); break;
                case 0x29: case 0x2A: case 0x2B:
                    t.Scale = Byte(); break;
            }
            return t;
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(_m, _at);
            _at += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream data = new MemoryStream();
            for (uint chunk = BitConverter.ToUInt32(_m, _at); ; chunk = BitConverter.ToUInt32(_m, _at))
            {
                _at += 4;
                if (chunk == 0)
                    return data.ToArray();
                data.Write(Take((int)chunk), 0, (int)chunk);
            }
        }

        public object Value(Type t)
        {
            byte[] b;
            switch (t.Id)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    if (t.Plp)
                        b = Plp();
                    else
                    {
                        ushort n = UShort();
                        b = n == 0xFFFF ? null : Take(n);
                    }
                    if (b == null) return null;
                    if (t.Id == 0xA5 || t.Id == 0xAD) return b;
                    // Char and varchar bytes are decoded as UTF-8, and the collation that TypeInfo
                    // skips is never used, unlike SQL Server, which decodes them with the
                    // collation's code page.
                    return t.Id == 0xE7 || t.Id == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.UTF8.GetString(b);
                case 0x38: return BitConverter.ToInt32(Take(4), 0);
                case 0x7F: return BitConverter.ToInt64(Take(8), 0);
                case 0x30: return (int)Byte();
                case 0x34: return (int)BitConverter.ToInt16(Take(2), 0);
                case 0x32: return Byte() != 0;
                case 0x3E: return BitConverter.ToDouble(Take(8), 0);
                case 0x3B: return (double)BitConverter.ToSingle(Take(4), 0);
                case 0x3D: return DateTimeOf(Take(8));
            }
            int length = Byte();
            if (length == 0)
                return null;
            b = Take(length);
            switch (t.Id)
            {
                case 0x26: return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                case 0x68: return b[0] != 0;
                case 0x6D: return length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x6F: return length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)) : DateTimeOf(b);
                case 0x6C: case 0x6A:
                    decimal value = 0;
                    for (int i = length - 1; i >= 1; i--)
                        value = value * 256 + b[i];
                    for (int i = 0; i < t.Scale; i++)
                        value /= 10;
                    return b[0] == 1 ? value : -value;
                case 0x24: return new Guid(b).ToString();
                // Any other length-prefixed type comes back as hyphenated hex text of its bytes
                // rather than as a typed value.
                default: return BitConverter.ToString(b);
            }
        }

        private static DateTime DateTimeOf(byte[] b)
        {
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) / 0.3);
        }
    }
}
