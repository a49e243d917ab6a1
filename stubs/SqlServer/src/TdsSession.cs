// Stand-in for Microsoft SQL Server (see Program.cs): one client connection. It speaks TDS 7.4 as far as
// System.Data.SqlClient needs it (PRELOGIN without encryption, LOGIN7, SQL batches, RPC calls, attention) and hands
// every request on to its own PostgreSQL connection:
// - an RPC call of a stored procedure becomes SELECT * FROM the PostgreSQL function of the same name, each parameter
//   passed by name without its @ (names unquoted in SQL Server's sense, so they fold to lower case); the output
//   parameters take their values from the columns of the same name in the function's first row (its INOUT
//   parameters), the return status is 0;
// - a SQL batch, and sp_executesql with its parameters, run as SQL on PostgreSQL; result sets go back with their
//   columns and rows, and the rows that INSERT, UPDATE and DELETE touch are counted;
// - a PostgreSQL error goes back as a SQL Server error (number 2812 for a missing function, 50000 otherwise).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServer
{
    internal class TdsSession
    {
        private const byte TabularResult = 0x04;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly string _postgreSql;
        private readonly ushort _spid;
        private int _packetSize = 4096;
        private NpgsqlConnection _connection;

        public TdsSession(TcpClient client, string postgreSql, ushort spid)
        {
            _client = client;
            _stream = client.GetStream();
            _postgreSql = postgreSql;
            _spid = spid;
        }

        public void Run()
        {
            try
            {
                byte type;
                for (byte[] message = ReadMessage(out type); message != null; message = ReadMessage(out type))
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(message); break;
                        case 0x01: Answer(w => Batch(w, message)); break;
                        case 0x03: Answer(w => Rpc(w, message)); break;
                        // Requests are handled one at a time on this thread, so an attention is
                        // read only after the previous response has gone out and cancels nothing;
                        // it is only acknowledged, whereas SQL Server stops the request still
                        // running.
                        case 0x06: Answer(w => WriteDone(w, Done, DoneAttention, 0, 0)); break;
                        default:
                            // Transaction manager requests (0x0E), which SQL Server carries out,
                            // end here with an error, like every other type not listed above.
                            Answer(w => { throw new NotSupportedException(string.Format("TDS request 0x{0:X2} is not supported by the SQL Server stand-in.", type)); });
                            break;
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            finally
            {
                if (_connection != null)
                    _connection.Dispose();
                _client.Close();
            }
        }

        #region Packets

        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(header))
                    return null;
                type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(data))
                    return null;
                message.Write(data, 0, data.Length);
                // Only the end-of-message bit is looked at: the reset-connection bit (0x08) that
                // SqlClient sets when it reuses a pooled connection is ignored, so the PostgreSQL
                // session keeps its state, while SQL Server resets the session.
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = _stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                    return false;
            }
            return true;
        }

        private void Send(byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(_packetSize - 8, payload.Length - offset);
                byte[] packet = new byte[length + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(offset + length == payload.Length ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[4] = (byte)(_spid >> 8);
                packet[5] = (byte)_spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < payload.Length);
        }

        /// <summary>
        /// Builds one response and sends it; an exception becomes an error token and a final DONE with its error bit.
        /// </summary>
        private void Answer(Action<BinaryWriter> write)
        {
            MemoryStream response = new MemoryStream();
            BinaryWriter w = new BinaryWriter(response);
            try
            {
                write(w);
            }
            catch (Exception ex)
            {
                response.SetLength(0);
                PostgresException pgError = ex as PostgresException;
                WriteError(w, pgError == null ? 50000 : pgError.SqlState == "42883" ? 2812 : 50000, 16,
                    pgError == null ? ex.Message : pgError.MessageText);
                WriteDone(w, Done, DoneError, 0, 0);
            }
            w.Flush();
            Send(response.ToArray());
        }

        #endregion

        #region Login

        private void PreLogin()
        {
            // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID and MARS (off), as offset and length pairs.
            byte[] payload =
            {
                0x00, 0, 26, 0, 6,
                0x01, 0, 32, 0, 1,
                0x02, 0, 33, 0, 1,
                0x03, 0, 34, 0, 0,
                0x04, 0, 34, 0, 1,
                0xFF,
                11, 0, 0x08, 0x34, 0, 0,
                0x02,
                0x00,
                0x00
            };
            Send(payload);
        }

        private void Login(byte[] login)
        {
            int requested = BitConverter.ToInt32(login, 8);
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), 2 * BitConverter.ToUInt16(login, 70));
            bool extension = (login[27] & 0x10) != 0;

            MemoryStream response = new MemoryStream();
            BinaryWriter w = new BinaryWriter(response);
            try
            {
                // The login's user name and password are never checked, and any login succeeds
                // once the PostgreSQL connection opens, whereas SQL Server authenticates the login
                // itself.
                Connect();
            }
            catch (Exception ex)
            {
                WriteError(w, 18456, 14, "Login failed: " + ex.Message);
                WriteDone(w, Done, DoneError, 0, 0);
                w.Flush();
                Send(response.ToArray());
                return;
            }

            // The database asked for is only echoed back; work still goes to the PostgreSQL
            // database of the connection string, while SQL Server switches to that database or
            // fails the login.
            WriteEnvChange(w, 1, database == "" ? "master" : database, "master");
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(TdsColumnType.Collation);
            w.Write((byte)0);
            WriteEnvChange(w, 2, "us_english", "");

            // LOGINACK: interface T-SQL, TDS 7.4 (in network order), program name, version 11.0.2100.
            string program = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(w, program);
            w.Write(new byte[] { 11, 0, 0x08, 0x34 });

            int packetSize = requested >= 512 && requested <= 32767 ? requested : 4096;
            WriteEnvChange(w, 4, packetSize.ToString(), _packetSize.ToString());
            if (extension)
            {
                // No feature is acknowledged.
                w.Write((byte)0xAE);
                w.Write((byte)0xFF);
            }
            WriteDone(w, Done, 0, 0, 0);
            w.Flush();
            Send(response.ToArray());
            _packetSize = packetSize;
        }

        private void Connect()
        {
            if (_connection != null && _connection.State == ConnectionState.Open)
                return;
            if (_connection != null)
                _connection.Dispose();
            _connection = new NpgsqlConnection(_postgreSql);
            _connection.Open();
        }

        #endregion

        #region Requests

        private void Batch(BinaryWriter w, byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            Execute(w, sql, new List<NpgsqlParameter>(), Done);
            WriteDone(w, Done, 0, 0, 0);
        }

        private void Rpc(BinaryWriter w, byte[] message)
        {
            // One call (SqlClient's commands send one): the procedure's name or id, option flags, then the parameters.
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(r.ReadInt32() - 4);
            int nameLength = r.ReadUInt16();
            int procId = nameLength == 0xFFFF ? r.ReadUInt16() : 0;
            string procedure = nameLength == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(2 * nameLength));
            r.ReadUInt16();

            // Parameters: name, status (1 = output), TYPE_INFO and value.
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            List<string> outputs = new List<string>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadByte()));
                bool output = (r.ReadByte() & 0x01) != 0;
                TdsParamType type = TdsParamType.Read(r);
                parameters.Add(new NpgsqlParameter(name.TrimStart('@'), type.PgType) { Value = type.ReadValue(r) });
                outputs.Add(output ? name : null);
            }

            Connect();
            if (procedure == null)
            {
                if (procId != 10)
                    throw new NotSupportedException("Only sp_executesql (procedure id 10) is supported by the SQL Server stand-in, not id " + procId + ".");
                // sp_executesql: @stmt, @params (the declarations, not needed here), then the statement's parameters.
                Execute(w, (string)parameters[0].Value, parameters.Skip(2).ToList(), DoneInProc);
                w.Write((byte)0x79);
                w.Write(0);
            }
            else
            {
                CallFunction(w, procedure, parameters, outputs);
            }
            WriteDone(w, DoneProc, 0, 0, 0);
        }

        private void CallFunction(BinaryWriter w, string procedure, List<NpgsqlParameter> parameters, List<string> outputs)
        {
            // [db].[schema].[name] keeps schema and name.
            string[] parts = procedure.Split('.').Select(part => part.Trim().Trim('[', ']')).ToArray();
            string function = string.Join(".", parts.Skip(Math.Max(0, parts.Length - 2)).Select(Quote));
            string arguments = string.Join(", ", parameters.Select(p => Quote(p.ParameterName) + " => @" + p.ParameterName));

            List<string> columns = new List<string>();
            object[] row = null;
            List<TdsColumnType> types = null;
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT * FROM " + function + "(" + arguments + ")", _connection))
            {
                command.CommandTimeout = 0;
                command.Parameters.AddRange(parameters.ToArray());
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    if (outputs.Any(o => o != null) && reader.Read())
                    {
                        row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        for (int i = 0; i < reader.FieldCount; i++)
                            columns.Add(reader.GetName(i));
                        types = columns.Select((c, i) => new TdsColumnType(reader.GetFieldType(i))).ToList();
                    }
                }
            }

            // The status written here is 0 whatever the function did, whereas SQL Server sends the
            // value the procedure returns.
            w.Write((byte)0x79);
            w.Write(0);
            for (int ordinal = 0; row != null && ordinal < outputs.Count; ordinal++)
            {
                int column = outputs[ordinal] == null ? -1
                    : columns.FindIndex(c => string.Equals(c, outputs[ordinal].TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (column < 0)
                    continue;
                // RETURNVALUE: ordinal, name, status 1 (output parameter), user type, flags, TYPE_INFO, value.
                w.Write((byte)0xAC);
                w.Write((ushort)ordinal);
                WriteBVarChar(w, outputs[ordinal]);
                w.Write((byte)0x01);
                w.Write(0);
                w.Write((ushort)0x0001);
                types[column].WriteTypeInfo(w);
                types[column].WriteValue(w, row[column]);
            }
        }

        /// <summary>
        /// Runs SQL text with its parameters: every result set with a DONE of its own, then the counts of the
        /// statements that change rows.
        /// </summary>
        private void Execute(BinaryWriter w, string sql, List<NpgsqlParameter> parameters, byte done)
        {
            Connect();
            using (NpgsqlCommand command = new NpgsqlCommand(sql, _connection))
            {
                command.CommandTimeout = 0;
                command.Parameters.AddRange(parameters.ToArray());
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                            WriteResultSet(w, reader, done);
                    } while (reader.NextResult());

                    foreach (NpgsqlStatement statement in reader.Statements)
                    {
                        ushort curCmd;
                        switch (statement.StatementType)
                        {
                            case Npgsql.StatementType.Insert: curCmd = 0xC3; break;
                            case Npgsql.StatementType.Delete: curCmd = 0xC4; break;
                            case Npgsql.StatementType.Update: curCmd = 0xC5; break;
                            default: continue;
                        }
                        WriteDone(w, done, DoneMore | DoneCount, curCmd, (long)statement.Rows);
                    }
                }
            }
        }

        private static void WriteResultSet(BinaryWriter w, NpgsqlDataReader reader, byte done)
        {
            List<int> columns = Enumerable.Range(0, reader.FieldCount).Where(i => reader.GetDataTypeName(i) != "void").ToList();
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            if (columns.Count == 0)
                return;

            List<TdsColumnType> types = columns.Select(i => new TdsColumnType(reader.GetFieldType(i))).ToList();
            // COLMETADATA: count, then user type, flags (nullable), TYPE_INFO and name of each column.
            w.Write((byte)0x81);
            w.Write((ushort)columns.Count);
            for (int c = 0; c < columns.Count; c++)
            {
                w.Write(0);
                // Every column is marked nullable; SQL Server marks only the columns that allow
                // null.
                w.Write((ushort)0x0001);
                types[c].WriteTypeInfo(w);
                WriteBVarChar(w, reader.GetName(columns[c]));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < columns.Count; c++)
                    types[c].WriteValue(w, row[columns[c]]);
            }
            // 0xC1: SELECT, whose count SqlClient does not add to the rows affected.
            WriteDone(w, done, DoneMore | DoneCount, 0xC1, rows.Count);
        }

        private static string Quote(string name)
        {
            return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region Tokens

        private static void WriteDone(BinaryWriter w, byte token, ushort status, ushort curCmd, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(curCmd);
            w.Write(count);
        }

        private static void WriteError(BinaryWriter w, int number, byte severity, string message)
        {
            string server = "127.0.0.1";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            w.Write(number);
            w.Write((byte)1);
            w.Write(severity);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            WriteBVarChar(w, server);
            WriteBVarChar(w, "");
            // The line number is always 1 and the procedure name is empty; SQL Server reports the
            // batch line and procedure where the error arose.
            w.Write(1);
        }

        private static void WriteEnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + 2 * newValue.Length + 1 + 2 * oldValue.Length));
            w.Write(type);
            WriteBVarChar(w, newValue);
            WriteBVarChar(w, oldValue);
        }

        private static void WriteBVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }

        #endregion
    }
}
