// Stand-in for Microsoft SQL Server (see Program.cs): the TDS data types that the project's calls use, both ways.
// RPC parameters (int, bigint, bit, datetime, varchar, nvarchar, text, ntext) are read from their TYPE_INFO and
// value and become Npgsql parameters; PostgreSQL values go back as result columns and output values: integer,
// bigint, boolean and timestamp as int, bigint, bit and datetime, anything else as its text in nvarchar(max).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using NpgsqlTypes;

namespace SqlServer
{
    /// <summary>
    /// The TYPE_INFO of one RPC parameter, and the reading of its value.
    /// </summary>
    internal class TdsParamType
    {
        // The code page of the collation that the login announces (SQL_Latin1_General_CP1_CI_AS).
        public static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        private byte _type;
        private int _maxLength;

        public NpgsqlDbType PgType { get; private set; }

        public static TdsParamType Read(BinaryReader r)
        {
            TdsParamType t = new TdsParamType { _type = r.ReadByte() };
            switch (t._type)
            {
                case 0x26: case 0x68: case 0x6F:                                        // intn, bitn, datetimn
                    t._maxLength = r.ReadByte();
                    break;
                case 0xA7: case 0xE7:                                                   // varchar, nvarchar
                    t._maxLength = r.ReadUInt16();
                    r.ReadBytes(5);
                    break;
                case 0x23: case 0x63:                                                   // text, ntext
                    t._maxLength = r.ReadInt32();
                    r.ReadBytes(5);
                    break;
                default:
                    throw new NotSupportedException(string.Format("TDS type 0x{0:X2} is not supported by the SQL Server stand-in.", t._type));
            }
            switch (t._type)
            {
                case 0x26: t.PgType = t._maxLength == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer; break;
                case 0x68: t.PgType = NpgsqlDbType.Boolean; break;
                case 0x6F: t.PgType = NpgsqlDbType.Timestamp; break;
                // Text goes as "unknown", so PostgreSQL gives it the type its place asks for, as SQL Server converts.
                default: t.PgType = NpgsqlDbType.Unknown; break;
            }
            return t;
        }

        /// <summary>
        /// Reads the parameter's value: DBNull or the .NET value that its PostgreSQL type takes.
        /// </summary>
        public object ReadValue(BinaryReader r)
        {
            byte[] data;
            switch (_type)
            {
                case 0xA7: case 0xE7:
                    if (_maxLength == 0xFFFF)
                    {
                        data = ReadPlp(r);
                    }
                    else
                    {
                        int length = r.ReadUInt16();
                        data = length == 0xFFFF ? null : r.ReadBytes(length);
                    }
                    break;
                case 0x23: case 0x63:
                    {
                        int length = r.ReadInt32();
                        data = length == -1 ? null : r.ReadBytes(length);
                    }
                    break;
                default:
                    {
                        int length = r.ReadByte();
                        data = length == 0 ? null : r.ReadBytes(length);
                    }
                    break;
            }
            return data == null ? DBNull.Value : Convert(data);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream data = new MemoryStream();
            for (int chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32())
            {
                data.Write(r.ReadBytes(chunk), 0, chunk);
            }
            return data.ToArray();
        }

        private object Convert(byte[] d)
        {
            switch (_type)
            {
                case 0x26:
                    return d.Length == 8 ? BitConverter.ToInt64(d, 0) : (object)BitConverter.ToInt32(d, 0);
                case 0x68:
                    return d[0] != 0;
                case 0x6F:
                    // Days since 1900-01-01, then 1/300 seconds since midnight.
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case 0xA7: case 0x23:
                    return Ansi.GetString(d);
                default:
                    return Encoding.Unicode.GetString(d);
            }
        }
    }

    /// <summary>
    /// The TDS type that a PostgreSQL column or output value goes back in, and the writing of its values.
    /// </summary>
    internal class TdsColumnType
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409 with its flags, sort id 52 (code page 1252).
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private enum Kind { Int32, Int64, Bit, DateTime, NVarChar }

        private Kind _kind;

        /// <param name="type">The .NET type that Npgsql reads the column as.</param>
        public TdsColumnType(Type type)
        {
            if (type == typeof(int)) _kind = Kind.Int32;
            else if (type == typeof(long)) _kind = Kind.Int64;
            else if (type == typeof(bool)) _kind = Kind.Bit;
            else if (type == typeof(DateTime)) _kind = Kind.DateTime;
            else _kind = Kind.NVarChar;
        }

        public void WriteTypeInfo(BinaryWriter w)
        {
            switch (_kind)
            {
                case Kind.Int32: w.Write((byte)0x26); w.Write((byte)4); break;
                case Kind.Int64: w.Write((byte)0x26); w.Write((byte)8); break;
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
        }

        public void WriteValue(BinaryWriter w, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                if (_kind == Kind.NVarChar)
                    w.Write(ulong.MaxValue);
                else
                    w.Write((byte)0);
                return;
            }
            switch (_kind)
            {
                case Kind.Int32: w.Write((byte)4); w.Write((int)value); break;
                case Kind.Int64: w.Write((byte)8); w.Write((long)value); break;
                case Kind.Bit: w.Write((byte)1); w.Write((byte)((bool)value ? 1 : 0)); break;
                case Kind.DateTime:
                    {
                        DateTime t = (DateTime)value;
                        int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(t.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                        if (ticks == 300L * 86400)
                        {
                            days++;
                            ticks = 0;
                        }
                        w.Write((byte)8);
                        w.Write(days);
                        w.Write((uint)ticks);
                    }
                    break;
                default:
                    {
                        // nvarchar(max): the whole text as one PLP chunk.
                        byte[] data = Encoding.Unicode.GetBytes(System.Convert.ToString(value, CultureInfo.InvariantCulture));
                        w.Write((ulong)data.Length);
                        if (data.Length > 0)
                        {
                            w.Write(data.Length);
                            w.Write(data);
                        }
                        w.Write(0);
                    }
                    break;
            }
        }
    }
}
