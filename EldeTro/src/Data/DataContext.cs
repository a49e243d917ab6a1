/*
 * Abstract base for database commands. It holds the command text, a connection string set directly
 * or fetched from a provider, a timeout that starts at 60, and a list of SqlParameter objects that
 * is created on first use. Callers build parameters with AddParameter. A subclass runs them in
 * Execute, ExecuteQueryString or ExecuteQueryStringList after calling
 * ThrowIfDataContextNotConfigured. Output values are then read back by name with
 * GetParameterValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using EldeTro.Exceptions;
using EldeTro.Utils;

namespace EldeTro.Data
{
    public abstract class DataContext : IDataContext
    {
        private string _connectionString;

        protected DataContext()
        {
            Timeout = 60;
        }


        #region Interface

        public string CommandText { get; set; }
        public string ConnectionString
        {
            get
            {
                // An explicit string wins over the provider. With the field empty and a provider
                // set, Obtain() runs on every read. With neither set, the empty or null field
                // comes back, and ThrowIfDataContextNotConfigured rejects it.
                return string.IsNullOrEmpty(_connectionString)
                           ? ConnectionStringProvider == null ? _connectionString : ConnectionStringProvider.Obtain()
                           : _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }
        public IConnectionStringProvider ConnectionStringProvider { get; set; }
        /// <summary>
        /// Null until AddParameter or ClearParams creates it. The lookup methods below call Where
        /// on it, so they throw ArgumentNullException while it is null.
        /// </summary>
        public List<DbParameter> Parameters { get; private set; }

        public int Timeout { get; set; }

        public override string ToString()
        {
            var parameters = new StringBuilder();
            if (Parameters != null)
            {
                for (var paramIdx = 0; paramIdx < Parameters.Count; paramIdx++)
                {
                    DbParameter dbParameter = Parameters[paramIdx];
                    // Each entry reads "name DbType Direction value", with null or empty-text
                    // values shown as NULL. Example: "@Id Int32 Input 5, @Name String Input NULL",
                    // with no separator after the last entry.
                    parameters.AppendFormat("{0} {1} {2} {3}", dbParameter.ParameterName, dbParameter.DbType, dbParameter.Direction,
                        dbParameter.Value == null || string.IsNullOrEmpty(dbParameter.Value.ToString()) ? "NULL" : dbParameter.Value);
                    if (paramIdx < Parameters.Count - 1) parameters.Append(", ");
                }
            }
            return string.Format("ConnectionString: {0}; Command: {1}; Parameters: {2}", ConnectionStrings.GetSafeConnectionString(ConnectionString), CommandText, parameters);
        }

        /// <summary>
        /// Always builds a SqlParameter holding a string or null value; the ODBC subclass copies
        /// these into OdbcParameters. A null or empty name throws before anything is added.
        /// </summary>
        public DbParameter AddParameter(string name, SqlDbType type, int size, ParameterDirection dir, string value = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception("Adding parameter without name is not allowed.");
            }
            if (Parameters == null)
            {
                Parameters = new List<DbParameter>();
            }
            var param = new System.Data.SqlClient.SqlParameter
                            {
                                ParameterName = name,
                                Direction = dir,
                                SqlDbType = type,
                                Size = size,
                                Value = value
                            };
            Parameters.Add(param);
            return param;
        }

        public DbParameter AddParameter(string name, SqlDbType type)
        {
            return AddParameter(name, type, 0, ParameterDirection.Input, null);
        }

        public DbParameter AddParameter(string name, SqlDbType type, int size)
        {
            return AddParameter(name, type, size, ParameterDirection.Input, null);
        }

        public void ClearParams()
        {
            // Replaces the list rather than clearing it, and also creates an empty list when no
            // parameter is needed.
            Parameters = new List<DbParameter>();
        }

        public object GetParameterValue(string name)
        {
            // Names match exactly and case-sensitively. Returns the first match's value, or null
            // when no parameter has that name.
            return Parameters.Where(param => param.ParameterName.Equals(name)).Select(param => param.Value).FirstOrDefault();
        }

        public bool SetParameterDirection(string name, ParameterDirection parameterDirection)
        {
            // The loop returns on its first pass, so only the first parameter with the name
            // changes and later duplicates keep their direction. False means no parameter matched.
            foreach (var param in Parameters.Where(param => param.ParameterName.Equals(name)))
            {
                param.Direction = parameterDirection;
                return true;
            }
            return false;
        }

        public bool SetParameterValue(string name, object value)
        {
            // Same first-match rule as SetParameterDirection; the ODBC subclass calls this to copy
            // values back after execution.
            foreach (var param in Parameters.Where(param => param.ParameterName.Equals(name)))
            {
                param.Value = value;
                return true;
            }
            return false;
        }
        #endregion


        public abstract void Execute();
        public abstract string ExecuteQueryString();

        public abstract IEnumerable<string> ExecuteQueryStringList();


        /// <summary>
        /// Throws exception when DataContext not configured correctly.
        /// </summary>
        /// <exception cref="DataContextException" />
        protected void ThrowIfDataContextNotConfigured()
        {
            // Goes through the ConnectionString getter, so a provider that returns text counts as
            // configured.
            if (string.IsNullOrEmpty(ConnectionString))
            {
                throw new DataContextException("ConnectionString was not initialized.");
            }
            if (string.IsNullOrEmpty(CommandText))
            {
                throw new DataContextException("Command was not initialized.");
            }
        }
    }
}
