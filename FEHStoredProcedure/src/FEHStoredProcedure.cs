/*
 * Configures itself from an XML node and sends each port message it is given to a SQL Server
 * stored procedure. It passes the port name, the message text, the message number and an optional
 * custom name. The caller sets the message property and then calls ProcessMessage, which opens or
 * reuses the connection through Connect and runs the procedure. On an escaping error it saves the
 * message text to a file in the failed folder instead. In either case it ends by raising one end
 * event, passing the @Response output when that parameter exists.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using EZEventHandler;

namespace FEHStoredProcedure
{
    /// <summary>
    /// The constructor reads the whole configuration; the only later state is the connection, the
    /// command and its parameters, which Connect builds together and reuses while the connection
    /// stays open.
    /// </summary>
    [ClassFactoryNamespace.ClassName("StoredProcedure")]
    public class FEHStoredProcedure : EZEventHandler.Handlers.IFEHPortAction
    {
        /// <summary>
        /// Raised without arguments at the end of handling, but only when OnEndWithParmOfHandling
        /// has no subscribers.
        /// </summary>
        public event EZEventHandler.Handlers.EndEventHandler OnEndOfHandling;
        public event EZEventHandler.Handlers.EndEventWithParamHandler OnEndWithParmOfHandling;

        private readonly string _connectionString;
        private SqlConnection _sqlConnection;

        private readonly string _spName;
        private SqlCommand _sqlCommand;

        private readonly string _customName;

        private SqlParameter _portParam;
        private SqlParameter _dataParam;
        private SqlParameter _responseParam;
        private SqlParameter _statusParam;
        private SqlParameter _debugParam;
        private SqlParameter _customNameParam;

        private readonly int _maxDataLength = 500;
        /// <summary>
        /// True leaves the connection open after each successful call; false closes it, so the next
        /// Connect builds a new connection and command.
        /// </summary>
        private readonly bool _static;

        /// <summary>
        /// Must be set through the message property before each ProcessMessage call.
        /// </summary>
        private EZEventHandler.Handlers.PortMessage _message;
        private string _failedFolder;

        #region Constructor to initialize SqlCommand and SqlConnection

        public FEHStoredProcedure(XmlNode node)
        {
            // Static defaults to true when absent; any value other than "true", in any letter
            // case, gives false.
            if (node.Attributes["Static"] != null)
            {
                //Do we keep connection open till we finish, or each time open and close the connection
                if (node.Attributes["Static"].Value.ToLower() == "true")
                    _static = true;
                else
                    _static = false;
            }
            else
                _static = true;

            if (node.Attributes["StoredProcedureName"] != null)
                _spName = node.Attributes["StoredProcedureName"].Value;
            else
                throw new Exception("'StoredProcedureName' attribute is missing");


            if (node.Attributes["ConnectionString"] != null)
                _connectionString = node.Attributes["ConnectionString"].Value;
            else
                throw new Exception("'ConnectionString' attribute is missing");

            if (node.Attributes["MaxDataLength"] != null)
            {
                try
                {
                    // int.Parse rejects non-numeric text and values outside the Int32 range; the
                    // cause is kept as the inner exception.
                    _maxDataLength = int.Parse(node.Attributes["MaxDataLength"].Value);
                }
                catch (Exception ex)
                {
                    throw new Exception("'MaxDataLength' is not a proper integer value", ex);
                }
            }
            else
                EldeTro.Logging.LogDebug(this, "'MaxDataLength' attribute not found, taking default '500'");

            if (node.Attributes["FailedFolder"] != null)
            {
                // The setter rejects an empty string and strips one trailing backslash, so
                // "C:\Failed\" is stored as "C:\Failed".
                FailedFolder = node.Attributes["FailedFolder"].Value;
            }
            else
            {
                // PortNumber is optional and used only for context; when it is missing, the text
                // ends with "COM".
                throw new Exception("'FailedFolder' argument missing for port to watch: COM" + node.Attributes["PortNumber"]?.Value);
            }
            //Check for CustomName attribute
            if (node.Attributes["CustomName"] != null)
                _customName = node.Attributes["CustomName"].Value;
        }
        #endregion Constructor to initialize SqlCommand and SqlConnection

        public EZEventHandler.Handlers.PortMessage message
        {
            get { return _message; }
            set { _message = value; }
        }
        private string FailedFolder
        {
            set
            {
                _failedFolder = value;
                if (_failedFolder == "")
                    throw new Exception("'FailedFolder' argument for port to watch cannot be empty string!");

                if (_failedFolder[_failedFolder.Length - 1] == '\\')
                    _failedFolder = _failedFolder.Remove(_failedFolder.Length - 1, 1);
            }
        }
        /// <summary>
        /// Database failures are logged and the message is saved to a file rather than rethrown;
        /// the finally block raises the end event whether or not the call succeeded.
        /// </summary>
        public void ProcessMessage()
        {
            try
            {
                //Try to put message in database
                putIntoDatabase(_message);
                //Everything is ok
                EldeTro.Logging.LogDebug(this, "Message from port " + _message.PortName + " msg# " + _message.MsgNumber + " uploaded to database.");
            }
            catch (Exception ex)
            {
                //Log exception and put message in a file as a backup
                EldeTro.Logging.LogError(this, ex);
                // After a SqlException #22022, which putIntoDatabase swallows, no file is written.
                putInFailedDirectory(_message);
            }
            finally
            {
                // _responseParam stays null unless Connect added @Response, and the empty string
                // is then reported.
                if ((_responseParam != null) && (_responseParam.Value != null))
                {
                    EldeTro.Logging.LogDebug(this, "Message from port " + _message.PortName + " " + _responseParam.Value + " returned from database.");
                    EndOfHandling(_responseParam.Value.ToString());
                }
                else
                {
                    EldeTro.Logging.LogDebug(this, "Message from port " + _message.PortName + " NULL returned from database.");
                    EndOfHandling(string.Empty);
                }
            }
        }

        protected void EndOfHandling(string response)
        {
            if (OnEndWithParmOfHandling != null)
                OnEndWithParmOfHandling(response);
            else if (OnEndOfHandling != null)
                OnEndOfHandling();
        }
        #region private methods

        #region Connect - initializes SqlConnection and SqlCommand
        private void Connect()
        {
            // An open connection is reused together with the existing command and parameters, so
            // nothing below runs.
            if (_sqlConnection != null)
            {
                if (_sqlConnection.State == System.Data.ConnectionState.Open)
                    return;
                else
                {
                    // A connection that is neither open nor closed is closed first, with any
                    // failure only logged; a new connection replaces it in either case.
                    if (_sqlConnection.State != ConnectionState.Closed)
                    {
                        try
                        {
                            _sqlConnection.Close();
                        }
                        catch (SqlException ex)
                        {
                            EldeTro.Logging.LogError(this, ex);
                        }
                    }
                }
            }
            // Reached on the first call, or whenever the previous connection is not open, such as
            // after a non-static close.
            _sqlConnection = new System.Data.SqlClient.SqlConnection(_connectionString);
            _sqlCommand = new System.Data.SqlClient.SqlCommand(_spName, _sqlConnection);
            _sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

            //FIRST PARAMETERS

            _portParam = _sqlCommand.Parameters.Add("@Port", System.Data.SqlDbType.VarChar, 6);
            _dataParam = _sqlCommand.Parameters.Add("@Data", System.Data.SqlDbType.VarChar, _maxDataLength);
            _statusParam = _sqlCommand.Parameters.Add("@Status", System.Data.SqlDbType.VarChar, 10);
            _debugParam = _sqlCommand.Parameters.Add("@DebugParam", System.Data.SqlDbType.BigInt);

            //SECOND PARAMETERS
            if (_customName != null)
                _customNameParam = _sqlCommand.Parameters.Add("@CustomName", System.Data.SqlDbType.VarChar, 50);

            //THIRD PARAMETERS
            if (OnEndWithParmOfHandling != null)
            {
                // Whether @Response exists is fixed when the command is built, so handlers must
                // subscribe to OnEndWithParmOfHandling before the connection is first opened.
                _responseParam = _sqlCommand.Parameters.Add("@Response", System.Data.SqlDbType.VarChar, _maxDataLength);
                _responseParam.Direction = System.Data.ParameterDirection.Output;
            }
            _statusParam.Direction = System.Data.ParameterDirection.Output;
            _sqlCommand.CommandTimeout = 180;
            // Opening comes last, so if it fails the new command and parameters are already
            // assigned and the next Connect rebuilds them.
            _sqlConnection.Open();
        }
        #endregion Connect - initializes SqlCommand and SqlConnection

        private void putInFailedDirectory(EZEventHandler.Handlers.PortMessage msg)
        {
            try
            {
                // The empty case skips directory creation, and the file is then written relative
                // to the current directory.
                if (_failedFolder == null)
                    _failedFolder = "";

                if (!(_failedFolder.Equals(""))) //If don't specify failed folder, don't create any directory.
                    Directory.CreateDirectory(_failedFolder);
            }
            catch (Exception ex)
            {
                EldeTro.Logging.LogError(this, ex);
            }

            // Adds back the separator that the setter stripped; the field keeps it, and this check
            // stops a second one being added on later calls.
            if (!(_failedFolder.EndsWith(@"\")))
                _failedFolder += @"\";

            // Colons become semicolons because Windows file names cannot contain them; for
            // example, port "COM3:" with message 17 gives "FailedMessage-COM3;-17.txt".
            string failedFileName = "FailedMessage-" + msg.PortName.Replace(':', ';') + "-" + msg.MsgNumber + ".txt";

            try
            {
                // File.CreateText overwrites an existing file of the same name; write errors are
                // only logged, so nothing reaches the caller.
                StreamWriter sw = File.CreateText(_failedFolder + failedFileName);
                sw.WriteLine(msg.MessageString);
                sw.Close();
                EldeTro.Logging.Log(this, "Message from port " + msg.PortName + ", msg# " + msg.MsgNumber + " saved to failed file: " + failedFileName);
            }
            catch (Exception ex)
            {
                EldeTro.Logging.LogError(this, ex);
            }
        }

        #region PutToDatabase

        /// <summary>
        /// Runs the procedure once for msg; exceptions from Connect that are not SqlExceptions pass
        /// straight through to ProcessMessage.
        /// </summary>
        private void putIntoDatabase(EZEventHandler.Handlers.PortMessage msg)
        {
            try
            {
                Connect();

                #region Debug code
                EldeTro.Logging.LogDebug(this, String.Format("Port: {0} MessageString: {1} MessageNumber: {2} -> {3}", msg.PortName, msg.MessageString, msg.MsgNumber, "Stored procedure invoke"));
                #endregion

                _portParam.Value = msg.PortName;
                _dataParam.Value = msg.MessageString;
                _debugParam.Value = msg.MsgNumber;
                //check if custom name specified
                if (_customName != null)
                    _customNameParam.Value = _customName;

                // SqlExceptions other than #22022 are rethrown below, so they reach ProcessMessage's
                // catch and cause a failed-message file as other exceptions do.
                _sqlCommand.ExecuteNonQuery();

                // @Status is an output parameter; a DBNull result is logged as an error but does
                // not make the call fail.
                if (_statusParam.Value != null && _statusParam.Value != DBNull.Value)
                    EldeTro.Logging.LogDebug(this, "Port : " + message.PortName + " -> Stored procedure returned value : " + (string)_statusParam.Value);
                else
                    EldeTro.Logging.LogError(this, "Port : " + message.PortName + " -> Stored procedure returned empty value.");


                //For dynamic connection close connection after operation
                if (!_static)
                    _sqlConnection.Close();
            }
            catch (SqlException sqle)
            {
                // Only the first error in the collection decides whether the exception is ignored.
                int errid = sqle.Errors[0].Number;
                if (errid == 22022)
                    EldeTro.Logging.LogDebug(this, "Ignored exception occured (#22022). --> " + sqle.Message);
                else
                {
                    EldeTro.Logging.LogError(this, sqle);
                    throw;
                }
            }
        }

        #endregion PutToDatabase

        #endregion private methods
    }
}
