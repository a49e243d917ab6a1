// Stand-in for Microsoft SQL Server (see Program.cs): the TDS data types, both ways. RPC parameters are read from
// their TYPE_INFO and value and become Npgsql parameters; PostgreSQL values go back as result columns and output
// values in the TDS type that fits their .NET type.
using System;
using System.Data.SqlTypes;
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
        private byte _precision;
        private byte _scale;

        public NpgsqlDbType PgType { get; private set; }

        public static TdsParamType Read(BinaryReader r)
        {
            TdsParamType t = new TdsParamType { _type = r.ReadByte() };
            switch (t._type)
            {
                case 0x30: case 0x32: t._maxLength = 1; break;                          // tinyint, bit
                case 0x34: t._maxLength = 2; break;                                     // smallint
                case 0x38: case 0x3A: case 0x3B: case 0x7A: t._maxLength = 4; break;    // int, smalldatetime, real, smallmoney
                case 0x7F: case 0x3C: case 0x3D: case 0x3E: t._maxLength = 8; break;    // bigint, money, datetime, float
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:      // guid, intn, bitn, fltn, moneyn, datetimn
                    t._maxLength = r.ReadByte();
                    break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:                             // decimal, numeric
                    t._maxLength = r.ReadByte();
                    t._precision = r.ReadByte();
                    t._scale = r.ReadByte();
                    break;
                case 0x28: break;                                                       // date
                case 0x29: case 0x2A: case 0x2B: t._scale = r.ReadByte(); break;        // time, datetime2, datetimeoffset
                case 0xA5: case 0xAD:                                                   // varbinary, binary
                    t._maxLength = r.ReadUInt16();
                    break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:                             // varchar, char, nvarchar, nchar
                    t._maxLength = r.ReadUInt16();
                    r.ReadBytes(5);
                    break;
                case 0x23: case 0x63:                                                   // text, ntext
                    t._maxLength = r.ReadInt32();
                    r.ReadBytes(5);
                    break;
                case 0x22: t._maxLength = r.ReadInt32(); break;                         // image
                default:
                    throw new NotSupportedException(string.Format("TDS type 0x{0:X2} is not supported by the SQL Server stand-in.", t._type));
            }
            t.PgType = t.PgTypeOf();
            return t;
        }

        private NpgsqlDbType PgTypeOf()
        {
            switch (_type)
            {
                case 0x30: case 0x34: return NpgsqlDbType.Smallint;
                case 0x38: return NpgsqlDbType.Integer;
                case 0x7F: return NpgsqlDbType.Bigint;
                case 0x26: return _maxLength == 8 ? NpgsqlDbType.Bigint : _maxLength == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint;
                case 0x32: case 0x68: return NpgsqlDbType.Boolean;
                case 0x3B: return NpgsqlDbType.Real;
                case 0x3E: return NpgsqlDbType.Double;
                case 0x6D: return _maxLength == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double;
                case 0x3C: case 0x7A: case 0x6E: case 0x37: case 0x3F: case 0x6A: case 0x6C: return NpgsqlDbType.Numeric;
                case 0x3A: case 0x3D: case 0x6F: case 0x2A: return NpgsqlDbType.Timestamp;
                case 0x28: return NpgsqlDbType.Date;
                case 0x29: return NpgsqlDbType.Time;
                case 0x2B: return NpgsqlDbType.TimestampTz;
                case 0x24: return NpgsqlDbType.Uuid;
                case 0xA5: case 0xAD: case 0x22: return NpgsqlDbType.Bytea;
                // Text goes as "unknown", so PostgreSQL gives it the type its place asks for, as SQL Server converts.
                default: return NpgsqlDbType.Unknown;
            }
        }

        /// <summary>
        /// Reads the parameter's value: DBNull or the .NET value that its PostgreSQL type takes.
        /// </summary>
        public object ReadValue(BinaryReader r)
        {
            byte[] data;
            switch (_type)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x7A: case 0x7F: case 0x3C: case 0x3D: case 0x3E:
                    data = r.ReadBytes(_maxLength);
                    break;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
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
                case 0x23: case 0x63: case 0x22:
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
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                    switch (d.Length)
                    {
                        case 1: return (short)d[0];
                        case 2: return BitConverter.ToInt16(d, 0);
                        case 4: return BitConverter.ToInt32(d, 0);
                        default: return BitConverter.ToInt64(d, 0);
                    }
                case 0x32: case 0x68:
                    return d[0] != 0;
                case 0x3B: case 0x3E: case 0x6D:
                    return d.Length == 4 ? BitConverter.ToSingle(d, 0) : BitConverter.ToDouble(d, 0);
                case 0x3C: case 0x7A: case 0x6E:
                    return d.Length == 4 ? BitConverter.ToInt32(d, 0) / 10000m
                        : (((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
                case 0x3A: case 0x3D: case 0x6F:
                    return d.Length == 4
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    {
                        byte[] magnitude = new byte[16];
                        Array.Copy(d, 1, magnitude, 0, d.Length - 1);
                        int[] bits = new int[4];
                        Buffer.BlockCopy(magnitude, 0, bits, 0, 16);
                        return new SqlDecimal(_precision, _scale, d[0] == 1, bits).Value;
                    }
                case 0x28:
                    return ReadDate(d, 0);
                case 0x29:
                    return TimeSpan.FromTicks(ReadTime(d, 0, d.Length));
                case 0x2A:
                    return ReadDate(d, d.Length - 3).AddTicks(ReadTime(d, 0, d.Length - 3));
                case 0x2B:
                    {
                        TimeSpan offset = TimeSpan.FromMinutes(BitConverter.ToInt16(d, d.Length - 2));
                        DateTime utc = ReadDate(d, d.Length - 5).AddTicks(ReadTime(d, 0, d.Length - 5));
                        return new DateTimeOffset(utc + offset, offset);
                    }
                case 0x24:
                    return new Guid(d);
                case 0xA7: case 0xAF: case 0x23:
                    return Ansi.GetString(d);
                case 0xE7: case 0xEF: case 0x63:
                    return Encoding.Unicode.GetString(d);
                default:
                    return d;
            }
        }

        private static DateTime ReadDate(byte[] d, int offset)
        {
            return DateTime.MinValue.AddDays(d[offset] | (d[offset + 1] << 8) | (d[offset + 2] << 16));
        }

        private long ReadTime(byte[] d, int offset, int length)
        {
            long units = 0;
            for (int i = length - 1; i >= 0; i--)
            {
                units = (units << 8) | d[offset + i];
            }
            for (int i = _scale; i < 7; i++)
            {
                units *= 10;
            }
            return units;
        }
    }

    /// <summary>
    /// The TDS type that a PostgreSQL column or output value goes back in, and the writing of its values.
    /// </summary>
    internal class TdsColumnType
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409 with its flags, sort id 52 (code page 1252).
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private enum Kind { Int16, Int32, Int64, Bit, Real, Float, Decimal, DateTime, Date, Time, Guid, Binary, NVarChar }

        private Kind _kind;
        private byte _scale;

        /// <param name="type">The .NET type that Npgsql reads the column as.</param>
        /// <param name="pgTypeName">PostgreSQL's name of the column's type.</param>
        /// <param name="values">The values that will be written, for the scale of a numeric.</param>
        public TdsColumnType(Type type, string pgTypeName, params object[] values)
        {
            if (type == typeof(short)) _kind = Kind.Int16;
            else if (type == typeof(int)) _kind = Kind.Int32;
            else if (type == typeof(long)) _kind = Kind.Int64;
            else if (type == typeof(bool)) _kind = Kind.Bit;
            else if (type == typeof(float)) _kind = Kind.Real;
            else if (type == typeof(double)) _kind = Kind.Float;
            else if (type == typeof(decimal)) _kind = Kind.Decimal;
            else if (type == typeof(DateTime)) _kind = pgTypeName == "date" ? Kind.Date : Kind.DateTime;
            else if (type == typeof(TimeSpan) && pgTypeName.StartsWith("time")) _kind = Kind.Time;
            else if (type == typeof(Guid)) _kind = Kind.Guid;
            else if (type == typeof(byte[])) _kind = Kind.Binary;
            else _kind = Kind.NVarChar;

            if (_kind == Kind.Decimal)
            {
                foreach (object value in values)
                {
                    if (value is decimal)
                    {
                        _scale = Math.Max(_scale, (byte)(decimal.GetBits((decimal)value)[3] >> 16));
                    }
                }
            }
        }

        public void WriteTypeInfo(BinaryWriter w)
        {
            switch (_kind)
            {
                case Kind.Int16: w.Write((byte)0x26); w.Write((byte)2); break;
                case Kind.Int32: w.Write((byte)0x26); w.Write((byte)4); break;
                case Kind.Int64: w.Write((byte)0x26); w.Write((byte)8); break;
                case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case Kind.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
                case Kind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case Kind.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(_scale); break;
                case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case Kind.Date: w.Write((byte)0x28); break;
                case Kind.Time: w.Write((byte)0x29); w.Write((byte)7); break;
                case Kind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
                case Kind.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
        }

        public void WriteValue(BinaryWriter w, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                if (_kind == Kind.Binary || _kind == Kind.NVarChar)
                    w.Write(ulong.MaxValue);
                else
                    w.Write((byte)0);
                return;
            }
            switch (_kind)
            {
                case Kind.Int16: w.Write((byte)2); w.Write((short)value); break;
                case Kind.Int32: w.Write((byte)4); w.Write((int)value); break;
                case Kind.Int64: w.Write((byte)8); w.Write((long)value); break;
                case Kind.Bit: w.Write((byte)1); w.Write((byte)((bool)value ? 1 : 0)); break;
                case Kind.Real: w.Write((byte)4); w.Write((float)value); break;
                case Kind.Float: w.Write((byte)8); w.Write((double)value); break;
                case Kind.Decimal:
                    {
                        SqlDecimal d = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)value), 38, _scale);
                        w.Write((byte)17);
                        w.Write((byte)(d.IsPositive ? 1 : 0));
                        foreach (int part in d.Data)
                            w.Write(part);
                    }
                    break;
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
                case Kind.Date:
                    {
                        int days = (((DateTime)value).Date - DateTime.MinValue).Days;
                        w.Write((byte)3);
                        w.Write((byte)days);
                        w.Write((byte)(days >> 8));
                        w.Write((byte)(days >> 16));
                    }
                    break;
                case Kind.Time:
                    {
                        long ticks = ((TimeSpan)value).Ticks;
                        w.Write((byte)5);
                        for (int i = 0; i < 5; i++)
                            w.Write((byte)(ticks >> (8 * i)));
                    }
                    break;
                case Kind.Guid: w.Write((byte)16); w.Write(((Guid)value).ToByteArray()); break;
                case Kind.Binary: WritePlp(w, (byte[])value); break;
                default:
                    WritePlp(w, Encoding.Unicode.GetBytes(System.Convert.ToString(value, CultureInfo.InvariantCulture)));
                    break;
            }
        }

        private static void WritePlp(BinaryWriter w, byte[] data)
        {
            w.Write((ulong)data.Length);
            if (data.Length > 0)
            {
                w.Write(data.Length);
                w.Write(data);
            }
            w.Write(0);
        }
    }
}
