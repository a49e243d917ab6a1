using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EldeTro.Data
{

    /// <summary>
    ///     This class executes Transact-SQL statements and stored procedures
    ///     against MS SQL Server.
    /// </summary>
    public class DataContextSql : DataContext
    {
        /// <summary>
        ///     Execute Transact-SQL statements on database.
        /// </summary>
        public override void Execute()
        {
            ThrowIfDataContextNotConfigured();

            using (var connection = new SqlConnection())
            {
                // Connect to database.
                connection.ConnectionString = ConnectionString;
                connection.Open();

                // Anything from the first '@' onward is dropped, so "proc @a=1" runs as "proc";
                // parameters must come through Parameters.
                if (CommandText.Contains("@"))
                {
                    // The shortened text is written back to CommandText, so it stays changed for
                    // later calls.
                    CommandText = CommandText.Substring(0, CommandText.IndexOf('@')).Trim();
                }

                // Prepare sql command
                var command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandTimeout = Timeout,
                    Connection = connection,
                    CommandText = CommandText
                };

                // Parameter objects can belong to only one SqlParameterCollection, so this works
                // only if no other command still holds them.
                command.Parameters.AddRange(Parameters.ToArray());
                // Execute command.

                Logging.LogDebug(this, "Executing: {0}.", this);

                // Output parameter values are filled in on these same parameter objects once the
                // call returns.
                command.ExecuteNonQuery();
                // Releases the parameters, so that the next Execute can add them to its own command.
                command.Parameters.Clear();
            }
        }

        /// <summary>
        /// Runs each of the '|'-separated queries and returns their result sets as DataSet XML,
        /// as DataContextOdbc does.
        /// </summary>
        public override string ExecuteQueryString()
        {
            ThrowIfDataContextNotConfigured();

            using (var connection = new SqlConnection())
            {
                connection.ConnectionString = ConnectionString;
                connection.Open();
                var sw = new System.IO.StringWriter();

                foreach (var query in CommandText.Split('|'))
                {
                    var command = new SqlCommand
                    {
                        CommandType = CommandType.Text,
                        CommandTimeout = Timeout,
                        Connection = connection,
                        CommandText = query
                    };

                    Logging.LogDebug(this, "Executing: {0}.", this);

                    var ds = new DataSet();
                    new SqlDataAdapter(command).Fill(ds);
                    ds.WriteXml(sw);
                }
                return sw.ToString();
            }
        }

        /// <summary>
        /// Execute specified query and returns collection of values.
        /// </summary>
        /// <returns>Query result</returns>
        public override IEnumerable<string> ExecuteQueryStringList()
        {
            ThrowIfDataContextNotConfigured();

            using (var connection = new SqlConnection())
            {
                // Connect to database.
                connection.ConnectionString = ConnectionString;
                connection.Open();

                // Prepare sql command
                var command = new SqlCommand
                {
                    CommandType = CommandType.Text,
                    CommandTimeout = 180,
                    Connection = connection,
                    CommandText = CommandText
                };

                Logging.LogDebug(this, "Executing: {0}.", this);

                var result = new List<string>();
                var reader = command.ExecuteReader();
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Only the first column is read; a database NULL becomes an empty string.
                        result.Add(reader[0].ToString());
                    }
                }

                // The reader is left open, but disposing the connection at the end of the using
                // block closes it.
                return result;
            }
        }
    }
}
