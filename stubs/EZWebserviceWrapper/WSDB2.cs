// Stand-in for EZWebserviceWrapper.WSDB2, the client of the company's web SQL proxy (cannot be had): only the
// members DalroLia's LogWeb and EldeTro's DataContextWebSql call. It does the proxy's work itself: runs the named
// stored procedure with Parameters through System.Data.SqlClient on the connection string it is given, then copies
// the Output, InputOutput and ReturnValue values back into Parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EZWebserviceWrapper
{
    public class WSDB2
    {
        private readonly string _connectionString;
        private readonly string _command;
        private readonly int _commandTimeout;
        private readonly List<WSDBParameter> _parameters = new List<WSDBParameter>();

        /// <param name="command">A procedure name, optionally after "EXEC" and before its "@" argument list.</param>
        /// <param name="timeout">The proxy call's timeout; there is no web hop here, so it is not used.</param>
        /// <param name="commandTimeout">The command's timeout in seconds.</param>
        public WSDB2(string connectionString, string command, int timeout, int commandTimeout)
        {
            _connectionString = connectionString;
            _command = command;
            _commandTimeout = commandTimeout;
        }

        /// <param name="flag">The meaning of this flag is unknown; it changes nothing here.</param>
        public WSDB2(string connectionString, string command, int timeout, int commandTimeout, bool flag)
            : this(connectionString, command, timeout, commandTimeout)
        {
        }

        public List<WSDBParameter> Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Clears the result of the previous call before the next one. No result set is kept here.
        /// </summary>
        public void InitializeWSDataSet()
        {
        }

        public void Execute()
        {
            string procedure = _command.Trim();
            if (procedure.StartsWith("EXEC ", StringComparison.OrdinalIgnoreCase))
            {
                procedure = procedure.Substring(5).Trim();
            }
            if (procedure.Contains("@"))
            {
                procedure = procedure.Substring(0, procedure.IndexOf('@')).Trim();
            }

            using (SqlConnection connection = new SqlConnection(_connectionString))
            using (SqlCommand command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = _commandTimeout;
                foreach (WSDBParameter p in _parameters)
                {
                    SqlParameter sqlParameter = command.Parameters.Add(new SqlParameter(p.Name, p.Value ?? DBNull.Value));
                    sqlParameter.Direction = p.Direction;
                    DbType dbType;
                    // Callers send a DbType name ("AnsiString", "Int32") or a lower-case one ("string").
                    if (Enum.TryParse(p.Type, true, out dbType))
                    {
                        sqlParameter.DbType = dbType;
                    }
                    if (p.Size > 0)
                    {
                        sqlParameter.Size = p.Size;
                    }
                }

                connection.Open();
                command.ExecuteNonQuery();

                for (int i = 0; i < _parameters.Count; i++)
                {
                    if (_parameters[i].Direction != ParameterDirection.Input)
                    {
                        _parameters[i].Value = command.Parameters[i].Value;
                    }
                }
            }
        }
    }
}
