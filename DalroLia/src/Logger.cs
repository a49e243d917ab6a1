/*
 * Routes log calls to sinks chosen by configuration. Instance lazily builds a shared Logger whose
 * config comes from the "dalroLia" section through LoggerConfigSectionHandler. Each public Log
 * method checks the IsLogTo flags and calls _Log once per sink type. _Log walks the singleton's
 * Loggers list and forwards to each logger of exactly that type, after translating the code
 * through GetCodeAttr. When a sink throws, the error is reported to the console and to the
 * Application event log instead of reaching the caller. The flags, GetCodeAttr, IsCodeExists,
 * Dispose and _Log all read the static singleton, so a Logger built from an XmlNode still logs
 * through Instance's configuration.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Xml;

using dalroLia.Configuration;
namespace DalroLia
{
	/// <summary>
	///	Routes log messages to the configured event log, file,
	///	console and web loggers.
	/// </summary>
    public sealed class Logger : System.IDisposable
    {
        //--------------------------------------//

        private const string ErrorLogName = "Application";
        /// <summary>
        /// This source is used only for reports of the logger's own failures. It is registered
        /// under ErrorLogName when first needed.
        /// </summary>
        private const string ErrorSourceLogName = ".DalroLia.PrisaZa";

        /// <summary>
        /// These names are passed as codes, and _Log replaces each one by its "value" attribute
        /// before any sink sees it.
        /// </summary>
        public static readonly string ALERT_ALIVE = "alertAlive";
        public static readonly string ALERT_ASSEMBLY_VERSION = "alertAssemblyVersion";
        public static readonly string ALERT_ERROR = "alertError";
        public static readonly string ALERT_SECURITY = "alertSecurity";
        public static readonly string ALERT_SECURITY_ERROR = "alertSecurityError";
        public static readonly string ALERT_SECURITY_LICENSE = "alertSecurityLicense";
        public static readonly string ALERT_SECURITY_SIGNATURE = "alertSecuritySignature";
        public static readonly string ALERT_UNKNOWN = "alertUnknown";
        public static readonly string ALERT_VERSION = "alertVersion";
        public static readonly string CODE_DEFAULT_DEBUG = "defaultDebug";
        public static readonly string CODE_DEFAULT_ERROR = "defaultError";
        public static readonly string CODE_DEFAULT_FAILED = "defaultFailed";
        public static readonly string CODE_DEFAULT_INFO = "defaultInfo";
        public static readonly string CODE_DEFAULT_IO_ERROR = "defaultIOError";
        public static readonly string CODE_DEFAULT_SQL_ERROR = "defaultSqlError";
        public static readonly string CODE_DEFAULT_SUCCESS = "defaultSuccess";
        public static readonly string CODE_DEFAULT_WARNING = "defaultWarning";
        public static readonly string CODE_UNHANDLED_EXCEPTION = "unhandledException";

        //--------------------------------------//

        dalroLia.Configuration.LoggerConfiguration config;
        /// <summary>
        /// Shared by every Logger object; it is created on the first read of Instance.
        /// </summary>
        static Logger instance;

        //--------------------------------------//

        public Logger(XmlNode xmlNode)
        {
            // This configuration is read only by GetEventLogs; every other member uses Instance's
            // config.
            config = new dalroLia.Configuration.LoggerConfiguration(xmlNode);
        }

        //--------------------------------------//

        private Logger()
        {
        }

        //--------------------------------------//

        public static Logger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Logger();
					// GetConfig returns the object built by LoggerConfigSectionHandler; without an
					// "dalroLia" section config stays null and all logging is skipped.
					instance.config = (LoggerConfiguration) ConfigurationSettings.GetConfig("dalroLia");
                }
                return instance;
            }
        }

        //--------------------------------------//

        public bool IsDebugLogToFile
        {
            get
            {
                // Each IsLogTo flag reads the static singleton rather than this object, and is
                // false until Instance has run with a loaded section.
                if ((instance == null) || (instance.config == null))
                {
                    return false;
                }
                return instance.config.IsDebugLogToFile;
            }
        }

        public bool IsLogToConsole
        {
            get
            {
                if ((instance == null) || (instance.config == null))
                {
                    return false;
                }
                return instance.config.IsLogToConsole;
            }
        }

        public bool IsLogToEvent
        {
            get
            {
                if ((instance == null) || (instance.config == null))
                {
                    return false;
                }
                return instance.config.IsLogToEvent;
            }
        }

        public bool IsLogToFile
        {
            get
            {
                if ((instance == null) || (instance.config == null))
                {
                    return false;
                }
                return instance.config.IsLogToFile;
            }
        }

        /// <summary>
        /// Only the LogToWeb overloads consult this flag, so the plain Log methods never reach
        /// LogWeb.
        /// </summary>
        public bool IsLogToWeb
        {
            get
            {
                if ((instance == null) || (instance.config == null))
                {
                    return false;
                }
                return instance.config.IsLogToWeb;
            }
        }

        //--------------------------------------//

        public static string GetExceptionMessage(Exception ex)
        {
            // The chain is flattened outer to inner, and the trace is taken from the innermost
            // exception because ex has been reassigned by then. For an InvalidOperationException
            // "outer" wrapping an IOException "disk", the result is "outer
            // (InvalidOperationException)  => disk (IOException)", then a blank line, "TRACE
            // INFO:", the inner trace and a final period.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0} ({1})", ex.Message, ex.GetType().Name);
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                sb.AppendFormat("  => {0} ({1})", ex.Message, ex.GetType().Name);
            }

            return string.Format("{0}\n\nTRACE INFO:\n{1}.", sb, ex.StackTrace);
        }

        //--------------------------------------//

        public string GetCodeAttr(string name, string attr)
        {
            // This delegates to the singleton's configuration, not to this object's.
            return Instance.config.GetCodeAttr(name, attr);
        } // GetCodeAttr

        //--------------------------------------//

        public string GetEventLogs()
        {
            // It returns an empty string when there is no config or no event logger, and otherwise
            // one name per line.
            string eventLogNames = string.Empty;
            if (config != null)
            {
                foreach (LogBase logger in config.Loggers)
                {
                    // Exact type equality, so only loggers whose runtime type is LogEvent itself
                    // are listed.
                    if (logger.GetType() == typeof(LogEvent))
                    {
                        eventLogNames += ((LogEvent)logger).EventLogName + Environment.NewLine;
                    }
                }
            }
            return eventLogNames;
        } // GetEventLogs

        //--------------------------------------//

        public bool IsCodeExists(string name)
        {
            return Instance.config.IsCodeExists(name);
        } // IsCodeExists

        //--------------------------------------//

        public void Log(string code, string msg)
        {
            // The same sink order is used throughout: event log, both file kinds, console. The
            // entry type defaults to Information.
            if (IsLogToEvent)
            {
                _Log(code,
                    msg,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogEvent));
            }
            // One file flag covers both LogFile and LogFile2.
            if (IsLogToFile)
            {
                _Log(code,
                    msg,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // Log

        //--------------------------------------//

        public void Log(
            string code,
            string msg,
            EventLogEntryType type)
        {
            if (IsLogToEvent)
            {
                _Log(code, msg, string.Empty, type, typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code, msg, string.Empty, type, typeof(LogFile));
                _Log(code, msg, string.Empty, type, typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code, msg, string.Empty, type, typeof(LogConsole));
            }
        } // Log

        //--------------------------------------//

        public void Log(
            string code,
            string msg1,
            string msg2,
            EventLogEntryType type)
        {
            if (IsLogToEvent)
            {
                _Log(code, msg1, msg2, type, typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code, msg1, msg2, type, typeof(LogFile));
                _Log(code, msg1, msg2, type, typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code, msg1, msg2, type, typeof(LogConsole));
            }
        } // Log

        //--------------------------------------//

		public void Log(string code, string msg1, string msg2)
        {
            if (IsLogToEvent)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
		} // Log

        //--------------------------------------//

        public void Log(string code, string msg1, Exception ex)
        {
            // The exception chain becomes msg2 and every entry is written as Error.
            string msg2 = GetExceptionMessage(ex);
            if (IsLogToEvent)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogConsole));
            }
        } // Log

        //--------------------------------------//

        public void LogToConsole(string code, string msg1, string msg2)
        {
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // LogToConsole

        //--------------------------------------//

        public void LogToFile(string code, string msg1)
        {
            // Despite the name, this also writes to the console when console logging is on.
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    string.Empty,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // LogToFile

        //--------------------------------------//

        public void LogToFile(string code, string msg1, StackTrace st)
        {
            // The StackTrace is converted to text once and reused for every sink.
            string msg2 = st.ToString();
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // LogToFile

        //--------------------------------------//

		public void LogToFile(string code, string msg1, Exception ex)
        {
            string msg2 = GetExceptionMessage(ex);
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogConsole));
            }
        } // LogToFile

        //--------------------------------------//

        public void LogToFile(string code, string msg1, string msg2)
        {
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // LogToFile

        //--------------------------------------//

        public void LogToFileB(string code, string msg1, string msg2, byte[] bytes, System.Text.Encoding encoding)
        {
            var msg2WithBytes = string.Empty;
            if (IsLogToFile)
            {
                // The bytes are decoded with the caller's encoding and appended to msg2. The text
                // is built only when some sink will use it.
                msg2WithBytes = string.Format("{0} bytesString:{1}", msg2, encoding.GetString(bytes));
                _Log(code,
                    msg1,
                    msg2WithBytes,
                    EventLogEntryType.Information,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2WithBytes,
                    EventLogEntryType.Information,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                // The string is still empty only when the file branch was skipped, since the
                // format always yields at least " bytesString:".
                if (string.IsNullOrEmpty(msg2WithBytes))
                {
                    msg2WithBytes = string.Format("{0} bytesString:{1}", msg2, encoding.GetString(bytes));
                }

                _Log(code,
                    msg1,
                    msg2WithBytes,
                    EventLogEntryType.Information,
                    typeof(LogConsole));
            }
        } // LogToFileB

        //--------------------------------------//

        public void LogToWeb(string code,
                            string msg1,
                            string msg2,
                            EventLogEntryType type)
        {
            // The web sink comes first, then the same sinks as Log. LogWeb queues only msg2.
            if (IsLogToWeb)
            {
                _Log(code, msg1, msg2, type, typeof(LogWeb));
            }
            if (IsLogToEvent)
            {
                _Log(code, msg1, msg2, type, typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code, msg1, msg2, type, typeof(LogFile));
                _Log(code, msg1, msg2, type, typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code, msg1, msg2, type, typeof(LogConsole));
            }
        } // LogToWeb

        //--------------------------------------//


        public void LogToWeb(string code, string msg1, Exception ex)
        {
            string msg2 = GetExceptionMessage(ex);
            if (IsLogToWeb)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogWeb));
            }
            if (IsLogToEvent)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogEvent));
            }
            if (IsLogToFile)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile));
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogFile2));
            }
            if (IsLogToConsole)
            {
                _Log(code,
                    msg1,
                    msg2,
                    EventLogEntryType.Error,
                    typeof(LogConsole));
            }
        } // LogToWeb

        //--------------------------------------//

        public void Dispose()
        {
            // Disposal acts on the singleton's loggers whatever object it is called on.
            if (Instance.config == null)
            {
                return;
            }
            foreach (LogBase logger in Instance.config.Loggers)
            {
                logger.Dispose();
            }
        }

        //--------------------------------------//

        private void _Log(
            string code,
            string msg1,
            string msg2,
            EventLogEntryType type,
            Type logType)
        {
            // Without a loaded section, every log call returns here and writes nothing.
            if (Instance.config == null)
            {
                return;
            }
            foreach (LogBase logger in Instance.config.Loggers)
            {
                // Exact type match, so every configured logger of that type receives the message,
                // and subclasses do not.
                if (logger.GetType() == logType)
                {
                    try
                    {
                        // The sink sees the translated code, so console colouring and the code
                        // filters act on the "value" attribute, not the name passed in.
                        logger.Log(Instance.GetCodeAttr(code, "value"), msg1, msg2, type);
                    }
                    catch (Exception eX)
                    {
                        // The exception is caught per logger, so one failing sink does not stop
                        // the loop over the others.
                        if (Instance.config.LogErrorsToConsole)
                        {
                            Console.WriteLine(GetExceptionMessage(eX));
                        }
                        if (Instance.config.LogErrorsToEventLog)
                        {
                            try
                            {
                                // The source is registered on first use, and any failure while
                                // registering falls into the catch below.
                                if (!EventLog.SourceExists(ErrorSourceLogName))
                                {
                                    DalroLia.Helper.CreateEventLog(ErrorLogName, ErrorSourceLogName);
                                }
                                using (EventLog source = new EventLog(ErrorLogName, ".", ErrorSourceLogName))
                                {
                                    // Only the exception message is written, not the chain built
                                    // by GetExceptionMessage.
                                    source.WriteEntry(eX.Message, EventLogEntryType.Error);
                                }
                            }
                            catch
                            {
                                // Leave eating exceptions here since this is a logger!!
                            }
                        }
                    }
                }
            }
        } // _Log
    } // class Logger
} // namespace DalroLia
