/*
 * Runs a configured SQL Server stored procedure for each chunk of received data. The constructor
 * reads the connection string, procedure name and optional settings from the attributes of an XML
 * element. Process decodes the bytes to text and calls the procedure with the text and sender IP,
 * adding the listening port and custom name only when configured. Failures are logged instead of
 * thrown.
 */
using System;
using System.Data.SqlClient;
using System.Xml;

namespace EZEventHandler.Handlers
{
    [ClassFactoryNamespace.ClassNameAttribute("SEH.StoredProcedure")]
    public class SEHStoredProcedure : ISEHAction
    {
        public static readonly DalroLia.Logger LOGGER = DalroLia.Logger.Instance;
        /// <summary>
        /// Source tag passed to both the info and the error log calls below.
        /// </summary>
        private const string STR_EzEventHandler = "EZEventHandler\\SEHStoredProcedure";

        private XmlNode _baseXmlElement;

        private string _storedProcedureName;

        private string _connectionString;

        /// <summary>
        /// Stays false unless the ThirdParameterAvailable attribute parses as a boolean, such as
        /// "true" or "False".
        /// </summary>
        private bool _thirdParameterAvailable = false;

        private string _customName;


        public SEHStoredProcedure(XmlNode baseXmlElement)
        {
            _baseXmlElement = baseXmlElement;

            // ConnectionString and StoredProcedureName are required; if either attribute is
            // absent, the indexer returns null and reading Value throws out of the constructor.
            _connectionString = baseXmlElement.Attributes["ConnectionString"].Value;

            _storedProcedureName = baseXmlElement.Attributes["StoredProcedureName"].Value;
            
            // The bare catch treats a missing attribute and an unparseable value alike, both
            // leaving the flag false.
            try
            {
                _thirdParameterAvailable = bool.Parse(baseXmlElement.Attributes["ThirdParameterAvailable"].Value);
            }
            catch
            {
                // Optional parameter
            }

            // Null when the CustomName attribute is absent, which later suppresses the @customName
            // parameter.
            _customName = baseXmlElement.Attributes["CustomName"]?.Value;
        }

        /// <summary>
        /// Extract the data from the byte array and fire a stored procedure ready for processing
        /// </summary>
        /// <param name="bytes">array that contains the raw and complete data recieved</param>
        /// <param name="endPointIp">the ip this data was recieved from</param>
        /// <param name="listeningPort">the port this data was recived on</param>
        public void Process(byte[] bytes, string endPointIp, string listeningPort)
        {
            try
            {
                // With no configured encoding, data stays null and is passed on as the @data
                // value.
                string data = ClassFactoryNamespace.AppConfiguration.Encoding?.GetString(bytes);

                using (SqlConnection sqlConnection = new SqlConnection())
                {
                    sqlConnection.ConnectionString = _connectionString;

                    sqlConnection.Open();


                    SqlCommand command = new SqlCommand(_storedProcedureName, sqlConnection);

                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // Allows the procedure up to 180 seconds before the command times out.
                    command.CommandTimeout = 180;

                    System.Data.SqlClient.SqlParameter param = new System.Data.SqlClient.SqlParameter("@data", System.Data.SqlDbType.NVarChar);
                    param.Value = data;
                    command.Parameters.Add(param);

                    param = new System.Data.SqlClient.SqlParameter("@ipAddress", System.Data.SqlDbType.VarChar);
                    param.Value = endPointIp;
                    command.Parameters.Add(param);

                    // The procedure's parameters must match what is sent, so @listeningPort is
                    // added only when the configuration says the procedure accepts it.
                    if (_thirdParameterAvailable)
                    {
                        param = new System.Data.SqlClient.SqlParameter("@listeningPort", System.Data.SqlDbType.VarChar);
                        param.Value = listeningPort;
                        command.Parameters.Add(param);
                    }

                    // A null or empty custom name sends no @customName parameter.
                    if (!string.IsNullOrEmpty(_customName))
                    {
                        param = new System.Data.SqlClient.SqlParameter("@customName", System.Data.SqlDbType.VarChar);
                        param.Value = _customName;
                        command.Parameters.Add(param);
                    }

                    command.ExecuteNonQuery();

                    sqlConnection.Close();
                }

                // Reached only after the procedure succeeds; the log line shows the port even when
                // it was not sent.
                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(DalroLia.Logger.CODE_DEFAULT_INFO, STR_EzEventHandler, String.Format("@data={0} @ipAddress={1} @listeningPort={2}", data, endPointIp, listeningPort));
                }
            }
            catch (Exception ex)
            {
                // Every failure, including connection and timeout errors, is logged and swallowed,
                // so callers never see an exception.
                LOGGER.Log(DalroLia.Logger.CODE_DEFAULT_ERROR, STR_EzEventHandler, ex);
            }
        }
    }
}
