/*
 * One database call: CommandText, ConnectionString or its provider, Timeout and a Parameters list
 * addressed by name; Execute returns nothing, ExecuteQueryString one string,
 * ExecuteQueryStringList a sequence of strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace EldeTro.Data
{
    /// <summary>
    /// Command text, connection string, parameters and timeout of one database call, and the ways
    /// to run it.
    /// </summary>
    public interface IDataContext
    {
        string CommandText { get; set; }
        string ConnectionString { get; set; }
        IConnectionStringProvider ConnectionStringProvider { get; set; }
        List<DbParameter> Parameters { get; }
        int Timeout { get; set; }

        /// <summary>
        /// The fullest overload: size, direction and an optional value given as a string, null when
        /// omitted.
        /// </summary>
        DbParameter AddParameter(string name, SqlDbType type, int size, ParameterDirection dir, string value = null);
        DbParameter AddParameter(string name, SqlDbType type);
        DbParameter AddParameter(string name, SqlDbType type, int size);
        void ClearParams();
        object GetParameterValue(string name);
        /// <summary>
        /// Both setters look the parameter up by name and answer with a bool.
        /// </summary>
        bool SetParameterDirection(string name, ParameterDirection parameterDirection);
        bool SetParameterValue(string name, object value);

        void Execute();
        string ExecuteQueryString();
        IEnumerable<string> ExecuteQueryStringList();
    }
}
