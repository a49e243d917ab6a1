/*
 * Runs a DataContext over ODBC, opening a new connection for each call. Execute turns CommandText
 * into an ODBC call escape for a stored procedure, binds copies of Parameters by position, runs it
 * and writes the returned values back into Parameters. ExecuteQueryString runs one or more plain
 * text queries instead and returns their results as XML, loading each reader through
 * ConvertDataReaderToDataSet. Both check the configuration first, so a missing connection string
 * or command text raises DataContextException before any connection opens.
 */
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;

namespace EldeTro.Data
{
    public class DataContextOdbc : DataContext
    {

        #region DataSet methods

        /// <summary>
        /// Reads the reader's result sets in order, one DataTable each, so two result sets give two
        /// tables. Each column takes its name and .NET type from the schema table; the type is
        /// looked up by name with Type.GetType.
        /// </summary>
        public DataSet ConvertDataReaderToDataSet(OdbcDataReader reader)
        {
            var dataSet = new DataSet();
            do
            {
                // Create new data table
                DataTable schemaTable = reader.GetSchemaTable();
                DataTable dataTable = new DataTable();
                // A null schema table ends the loop and returns the tables read so far, so any
                // later result sets are skipped.
                if (schemaTable == null)
                {
                    return dataSet;
                }

                // Loop through the column definitions to create data columns
                for (var i = 0; i < schemaTable.Rows.Count; i++)
                {
                    DataRow dataRow = schemaTable.Rows[i];
                    string columnName = dataRow["ColumnName"].ToString();
                    var column = new DataColumn(columnName, System.Type.GetType(dataRow["DataType"].ToString()));
                    dataTable.Columns.Add(column);
                }

                // Add the new DataTable to the DataSet
                dataSet.Tables.Add(dataTable);

                // Fill the data table we just created
                while (reader.Read())
                {
                    DataRow dataRow = dataTable.NewRow();
                    // Values are copied by ordinal, in the column order the schema table gave.
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        dataRow[i] = reader.GetValue(i);
                    }
                    dataTable.Rows.Add(dataRow);
                }

            }
            while (reader.NextResult());

            return dataSet;

        }

        public override void Execute()
        {
            ThrowIfDataContextNotConfigured();

            Logging.LogDebug(GetType().Name, "Opening connection.");

            using (var connection = new OdbcConnection())
            {
                connection.ConnectionString = ConnectionString;
                connection.Open();

                // CommandText must contain '@', because the text before the first one is the
                // procedure name. For example, "dbo.SaveItem @Id, @Name" gives "dbo.SaveItem",
                // called as "{call dbo.SaveItem(?,?)}": ODBC binds the parameters by position.
                // With no '@', IndexOf returns -1 and Substring throws.
                var cmd = new OdbcCommand
                              {
                                  CommandType = CommandType.StoredProcedure,
                                  CommandTimeout = 180,
                                  Connection = connection,
                                  CommandText = string.Format("{{call {0}({1})}}", CommandText.Substring(0, CommandText.IndexOf('@')).Trim(),
                                      string.Join(",", Parameters.Select(param => "?")))
                              };

                // Parameters must be non-null here, so AddParameter or ClearParams has to run
                // first. They are SqlParameters, so each is copied into an OdbcParameter.
                cmd.Parameters.AddRange(Parameters.Select(param => new OdbcParameter
                                                               {
                                                                   ParameterName = param.ParameterName,
                                                                   DbType = param.DbType,
                                                                   Size = param.Size,
                                                                   Direction = param.Direction,
                                                                   Value = param.Value
                                                               }).ToArray());

                Logging.LogDebug(this, "Executing: {0}.", this);

                // Reads no rows; only the parameter values can change afterward.
                cmd.ExecuteNonQuery();

                // Output values are copied back, so GetParameterValue reads them.
                foreach (OdbcParameter param in cmd.Parameters)
                {
                    // Every parameter is written back, inputs included, matched by name under
                    // SetParameterValue's first-match rule.
                    SetParameterValue(param.ParameterName, param.Value);
                }

            }
        }

        public override string ExecuteQueryString()
        {
            ThrowIfDataContextNotConfigured();

            Logging.LogDebug(GetType().Name, "Opening connection.");

            using (var connection = new OdbcConnection())
            {
                connection.ConnectionString = ConnectionString;
                connection.Open();
                var sb = new StringBuilder();
                var sw = new System.IO.StringWriter(sb);

                // Every '|' starts a new query, so no single query can contain that character.
                // Each piece runs as CommandType.Text on the same open connection, in order.
                var queries = CommandText.Split('|');

                foreach (var cmd in queries.Select(query => new OdbcCommand
                                                        {
                                                            CommandType = CommandType.Text,
                                                            CommandTimeout = 180,
                                                            Connection = connection,
                                                            CommandText = query
                                                        }))
                {
                    Logging.LogDebug(this, "Executing: {0}.", this);

                    using (cmd)
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        DataSet ds = ConvertDataReaderToDataSet(reader);
                        // All DataSets go to one StringWriter, so the result is each query's
                        // DataSet XML, one after another.
                        ds.WriteXml(sw);
                    }
                }
                return sb.ToString();
            }
        }

        public override System.Collections.Generic.IEnumerable<string> ExecuteQueryStringList()
        {
            // Only Execute and ExecuteQueryString run anything on this type; this method always
            // throws NotSupportedException.
            throw new System.NotSupportedException();
        }
        #endregion


    }
}
