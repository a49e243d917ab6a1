/*
 * Runs a stored procedure through the EZWebserviceWrapper web service instead of a direct database
 * connection. Execute builds a WSDB2 call from the inherited connection string, command text and
 * timeout, and copies each DbParameter across as a WSDBParameter. After the call it writes output
 * values back onto the matching context parameters. Both query methods throw
 * NotSupportedException.
 */
using System;
using System.Data.Common;
using EZWebserviceWrapper;

namespace EldeTro.Data
{
    /// <summary>
    ///     This class provides the capability to execute T-SQL code through web services.
    /// </summary>
    public class DataContextWebSql : DataContext
    {
        private const string LogSource = "EldeTro\\DataContextWebSql";

        #region Public methods.

        /// <summary>
        ///     Execute the T-SQL code on the server.
        /// </summary>
        public override void Execute()
        {
            ThrowIfDataContextNotConfigured();

            // The command text is sent as an EXEC statement, so it must name a procedure: for
            // example, CommandText "dbo.Check" becomes "EXEC dbo.Check". Timeout is passed for
            // both timeout arguments.
            var wsdb = new WSDB2(ConnectionString, string.Format("EXEC {0}", CommandText), Timeout, Timeout);

            // Parameters are converted in their existing order, and each one gets a new
            // WSDBParameter.
            foreach (var parameter in Parameters)
            {
                var wsdbParameter = _GetWsdbParameter(parameter);
                wsdb.Parameters.Add(wsdbParameter);
            }

            Logging.LogDebug(LogSource, string.Format("Executing: {0}.", this));

            wsdb.Execute();

            // Only Output and InputOutput parameters are read back; Input and ReturnValue
            // parameters are skipped.
            foreach (WSDBParameter wsParam in wsdb.Parameters)
            {
                if (wsParam.Direction != System.Data.ParameterDirection.Output &&
                    wsParam.Direction != System.Data.ParameterDirection.InputOutput)
                {
                    continue;
                }
                foreach (var p in Parameters)
                {
                    // Names are compared exactly and case-sensitively, so "@Result" does not match
                    // "@result". Every context parameter with a matching name receives the value.
                    if (p.ParameterName.Equals(wsParam.Name))
                    {
                        p.Value = wsParam.Value;
                    }
                }
            }
        }

        /// <summary>
        ///     The web service runs procedures only; it returns no result sets.
        /// </summary>
        public override string ExecuteQueryString()
        {
            throw new NotSupportedException();
        }

        public override System.Collections.Generic.IEnumerable<string> ExecuteQueryStringList()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Statics.

        /// <summary>
        ///     Convert DbParamter to WSDBParameter.
        /// </summary>
        /// <param name="parameter">Input parameter.</param>
        /// <returns></returns>
        private static WSDBParameter _GetWsdbParameter(DbParameter parameter)
        {
            // DbType is sent as its enum name, so DbType.Boolean becomes "Boolean". Name,
            // direction, size and value are copied as they are.
            var wsdbParameter = new WSDBParameter
            {
                Name = parameter.ParameterName,
                Direction = parameter.Direction,
                Size = parameter.Size,
                Type = parameter.DbType.ToString(),
                Value = parameter.Value
            };
            return wsdbParameter;
        }

        #endregion
    }
}
