/*
 * Runs text commands through a DbConnection and DbCommand the caller supplies, and maps rows to
 * objects of type T and back by reflection. Each execute method sets the connection string,
 * preferring ConnectionStringProvider, then loads CommandText and CommandTimeout into the command.
 * It then opens the connection inside a using block and runs the command. ExecuteList fills one T
 * per row by matching column names to property names or ColumnMapping names, and ExecuteScalar
 * takes the first item of that list. ExecuteNonQuery(T) replaces @names in the text with
 * parameters taken from the object's properties, written as '?' for ODBC and OLE DB.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EldeTro.Data;
using EldeTro.Utils;

namespace EldeTro.DataEx
{
    public class DataContextEx<T> : IDataContextEx<T> where T : class
    {
        /// <summary>
        /// Reused by every call: its connection, text, type, timeout and parameters are overwritten
        /// each time.
        /// </summary>
        private readonly DbCommand _command;
        private readonly DbConnection _connection;

        #region Constructors

        public DataContextEx(DbConnection connection, DbCommand command)
        {
            _connection = connection;
            _command = command;
        }

        #endregion



        #region Properties
        public string CommandText { get; set; }
        public int CommandTimeout { get; set; }
        public string ConnectionString { get; set; }

        public IConnectionStringProvider ConnectionStringProvider { get; set; }
        #endregion



        #region Methods


        /// <summary>
        /// Reads the command's connection, which the execute methods assign before they log. A
        /// command created without a connection has a null Connection until then.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Class:{0}; ConnectionString:{1}; CommandText: {2};",
                                 GetType().Name,
                                 ConnectionStrings.GetSafeConnectionString(_command.Connection.ConnectionString),
                                 _command.CommandText);
        }

        public IEnumerable<T> ExecuteList()
        {
            // The using block disposes the constructor's connection when this call ends.
            using (_connection)
            {
                _ObtainConnectionString();
                _command.Connection = _connection;
                _command.CommandType = CommandType.Text;
                _command.CommandText = CommandText;
                _command.CommandTimeout = CommandTimeout;

                Logging.Log(this, "Executing: {0}.", this);
                _connection.Open();

                var list = new List<T>();

                DbDataReader reader = _command.ExecuteReader();


                if (reader != null)
                {
                    while (reader.Read())
                    {
                        Logging.LogDebug(this, "reader.Read()");

                        // T needs a public parameterless constructor, or CreateInstance throws.
                        var item = (T)Activator.CreateInstance(typeof(T));

                        PropertyInfo[] itemProps = typeof(T).GetProperties();

                        for (var i = 0; i < reader.FieldCount; i++)
                        {

                            // Every property whose name or ColumnMapping name equals the column
                            // name, case-sensitively, gets the value. One column can fill several
                            // properties, and a column with no match is skipped. Example: column
                            // "cust_id" fills a property declared as [ColumnMapping("cust_id")]
                            // Id.
                            foreach (
                                PropertyInfo prop in
                                    itemProps.Where(
                                        prop =>
                                        prop.Name == reader.GetName(i) ||
                                        _GetColumnMappingNames(prop)
                                            .Any(x => x == reader.GetName(i))))
                            {
                                object value = reader.GetValue(i);

                                // DBNull becomes null. Any other value is set without conversion,
                                // so its runtime type must be assignable to the property or
                                // SetValue throws ArgumentException.
                                prop.SetValue(item, value == DBNull.Value ? null : value, null);
                            }
                        }

                        list.Add(item);
                    }
                }
                return list;
            }
        }

        public void ExecuteNonQuery(T o)
        {
            string queryTextMapped = CommandText;
            var parameters = new List<DbParameter>();

            // With a null object the text runs unchanged with no parameters.
            if (o != null)
            {
                if (string.IsNullOrEmpty(CommandText))
                {
                    throw new Exception("_GetQueryValues: CommandText not set.");
                }

                PropertyInfo[] itemProps = o.GetType().GetProperties();
                bool positional = _UsesPositionalParameters();

                // The pattern matches '@' plus word characters when no word character comes before
                // it. "@Id" matches, but the "@host" in "user@host" does not.
                queryTextMapped = Regex.Replace(CommandText, @"(?<!\w)@\w+", match =>
                {
                    string queryValueName = match.Value;
                    string onlyValueName = queryValueName.Replace("@", "");

                    // Only the first matching property is used, because the body returns on its
                    // first pass.
                    foreach (
                        PropertyInfo prop in
                            itemProps.Where(
                                prop => prop.Name == onlyValueName || _GetColumnMappingNames(prop).Any(x => x == onlyValueName)))
                    {
                        object value = prop.GetValue(o, null);

                        // Only a non-nullable DateTime equal to MinValue is sent as null; a
                        // DateTime? property never passes this type test.
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            if ((DateTime)value == DateTime.MinValue)
                            {
                                value = null;
                            }
                        }

                        // Positional providers bind by order, so each occurrence gets its own
                        // parameter and becomes '?'. Named providers get one parameter per
                        // distinct name and keep the name in the text. Example: "SET a=@Name WHERE
                        // b=@Name" becomes "SET a=? WHERE b=?" with two parameters on ODBC, and
                        // stays as written with one @Name parameter otherwise.
                        if (positional || parameters.All(p => p.ParameterName != queryValueName))
                        {
                            DbParameter parameter = _command.CreateParameter();
                            parameter.ParameterName = queryValueName;
                            parameter.DbType = DbType.String;
                            parameter.Direction = ParameterDirection.Input;
                            // Every value is sent as DbType.String through ToString; null becomes
                            // DBNull.Value.
                            parameter.Value = value == null ? (object)DBNull.Value : value.ToString();
                            parameters.Add(parameter);
                        }

                        Logging.LogDebug(this, "Binding query value: {0} to {1}.",
                                queryValueName, value);

                        return positional ? "?" : queryValueName;
                    }

                    // An unmatched name stays in the text and no parameter is added for it, in
                    // positional mode too.
                    Logging.LogWarning(this, "Could not find property for {0} query value.", queryValueName);
                    return queryValueName;
                });
            }

            using (_connection)
            {
                _ObtainConnectionString();
                _command.Connection = _connection;
                _command.CommandType = CommandType.Text;
                _command.CommandText = queryTextMapped;
                _command.CommandTimeout = CommandTimeout;
                // Clearing first keeps parameters from an earlier call off this command.
                _command.Parameters.Clear();
                foreach (DbParameter parameter in parameters)
                {
                    _command.Parameters.Add(parameter);
                }

                Logging.Log(this, "Executing: {0}.", this);
                _connection.Open();

                _command.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Runs CommandText as it stands, binding no object's values.
        /// </summary>
        public void ExecuteNonQuery()
        {
            using (_connection)
            {
                _ObtainConnectionString();
                _command.Connection = _connection;
                _command.CommandType = CommandType.Text;
                _command.CommandText = CommandText;
                _command.CommandTimeout = CommandTimeout;

                Logging.Log(this, "Executing: {0}.", this);

                _connection.Open();

                _command.ExecuteNonQuery();
            }
        }



        /// <summary>
        /// Reads the whole result through ExecuteList and returns its first item, or null when no
        /// row came back.
        /// </summary>
        public T ExecuteScalar()
        {
            IEnumerable<T> list = ExecuteList();
            if (!list.Any())
            {
                return null;
            }
            return list.FirstOrDefault();
        }

        #endregion


        #region Static

        /// <summary>
        /// Returns the names from the first ColumnMappingAttribute declared directly on the
        /// property, or an empty array when there is none.
        /// </summary>
        private static IEnumerable<string> _GetColumnMappingNames(PropertyInfo prop)
        {
            for (var i = 0; i < prop.GetCustomAttributes(typeof(ColumnMappingAttribute), false).Length; i++)
            {
                object attribute = prop.GetCustomAttributes(typeof(ColumnMappingAttribute), false)[i];
                var attr = attribute as ColumnMappingAttribute;
                if (attr == null)
                {
                    continue;
                }
                return attr.ColumnNames;
            }
            return new string[] { };
        }

        #endregion



        #region Query methods

        private IEnumerable<string> _GetQueryValues()
        {
            if (string.IsNullOrEmpty(CommandText))
            {
                throw new Exception("_GetQueryValues: CommandText not set.");
            }
            // Lists every @name in CommandText in order, repeats included, using the same pattern
            // as ExecuteNonQuery(T).
            return Regex.Matches(CommandText, @"(?<!\w)@\w+").Cast<Match>().Select(match => match.Value).ToArray();
        }


        private bool _UsesPositionalParameters()
        {
            // ODBC and OLE DB commands take '?' placeholders bound by position instead of named
            // parameters.
            return _command is OdbcCommand || _command is OleDbCommand;
        }

        private void _ObtainConnectionString()
        {
            // Unlike DataContext, a non-null provider wins here even when ConnectionString is set.
            _connection.ConnectionString = ConnectionStringProvider == null ? ConnectionString : ConnectionStringProvider.Obtain();
        }

        #endregion
    }
}
