/*
 * Turns an XML logging configuration node into a list of logger objects and a table of code
 * attributes, then records which kinds of destination were configured. Load reads each element
 * child through ConfigHelper, whose getters remove each attribute from the element as they read it
 * and throw ConfigurationException when a required one is absent. The loggers and flags are
 * exposed as properties, and code lookups are passed on to the Codes instance.
 */
using System;
using System.Xml;
using System.Configuration;

using System.Collections;
using System.Collections.Generic;

using System.Diagnostics;
using DalroLia;

namespace dalroLia.Configuration
{

	/// <summary>
	/// Configuration section handler for logging configuration.
	/// </summary>
	internal class LoggerConfiguration
	{
		/// <summary>
		/// Holds the attribute tables collected from code elements; GetCodeAttr and IsCodeExists
		/// read from it.
		/// </summary>
		private Codes _codes = new Codes();
		/// <summary>
		/// Collection of loggers.
		/// </summary>
		private List<LogBase> _loggers = new List<LogBase>();
		/// <summary>
		/// Returns the field itself, not a copy, so callers can change what Load built.
		/// </summary>
		internal List<LogBase> Loggers { get { return _loggers; } }

		/// <summary>
		/// Both start true, and Load never changes them; only the setters alter them.
		/// </summary>
		private bool _logErrorsToConsole   = true;
		private bool _logErrorsToEventLog  = true;

		/// <summary>
		/// Destination flags start false and are only ever set to true, by the scan at the end of
		/// Load.
		/// </summary>
		private bool _isLogToConsole = false;
		private bool _isLogToFile    = false;
		private bool _isLogToEvent   = false;
		private bool _isLogToWeb     = false;
		private bool _isDebugLogToFile = false;


		#region Properties
		public LoggerConfiguration() { }

		/// <summary>
		/// Runs Load straight away; a null node leaves the list empty and every destination flag
		/// false.
		/// </summary>
		public LoggerConfiguration(XmlNode node)
		{
			Load(node);
		}

		/// <summary>
		/// Should errors be logged to the console
		/// </summary>
		public bool LogErrorsToConsole
		{
			get { return _logErrorsToConsole; }
			set { _logErrorsToConsole = value; }
		}

		/// <summary>
		/// Should errors be logged to the event log
		/// </summary>
		public bool LogErrorsToEventLog
		{
			get { return _logErrorsToEventLog; }
			set { _logErrorsToEventLog = value; }
		}

		public bool IsLogToConsole
		{
			get { return _isLogToConsole; }
			set { _isLogToConsole = value; }
		}
		public bool IsLogToFile
		{
			get { return _isLogToFile; }
			set { _isLogToFile = value; }
		}
		public bool IsLogToEvent
		{
			get { return _isLogToEvent; }
			set { _isLogToEvent = value; }
		}
		public bool IsLogToWeb
		{
			get { return _isLogToWeb; }
			set { _isLogToWeb = value; }
		}
		public bool IsDebugLogToFile
		{
			get { return _isDebugLogToFile; }
			set { _isDebugLogToFile = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Appends one logger per recognised element child and one code table per code element,
		/// choosing the branch by comparing node.Name with each type's NODE_NAME. A second call
		/// adds to the existing list rather than replacing it. A missing or malformed required
		/// attribute ends the load with an exception, and the loggers added before it stay in the
		/// list.
		/// </summary>
		internal void Load(XmlNode node)
		{
			if (node == null)
				return;
			for (int i = 0; i < node.ChildNodes.Count; i++)
			{
				// Comments have no attributes; only elements are loggers or codes.
				if (node.ChildNodes[i].NodeType != XmlNodeType.Element)
					continue;
				//Log File
                if (node.Name == LogFile2.NODE_NAME)
				{
					string name     = string.Empty;
					string folderName = string.Empty;
					string fileName = string.Empty;
					string ext      = string.Empty;
					string logNum   = string.Empty;
					// These defaults survive only when the optional mapPath and maxSize attributes
					// are absent: mapPath stays the text "False" and maxSize stays 25 * 1024 *
					// 1024 = 26214400, both passed on as strings.
					string mapPath = false.ToString();
					string maxSize = (25 * 1024 * 1024).ToString();


					System.Array inclusiveCodeFilter;
					System.Array exclusiveCodeFilter;
					XmlNode xmlNode = node.ChildNodes[i];
		
					// These four are required, and because GetStringValue removes the attribute it
					// reads, a second read of the same attribute on this element would throw.
					ConfigHelper.GetStringValue(xmlNode, "name", ref name);
					ConfigHelper.GetStringValue(xmlNode, "folderName", ref folderName);
					ConfigHelper.GetStringValue(xmlNode, "fileName", ref fileName);
					ConfigHelper.GetStringValue(xmlNode, "ext", ref ext);

                    // The empty catch turns a missing attribute into "keep the default", but it
                    // also discards any other exception the read throws.
                    try
                    {
                        ConfigHelper.GetStringValue(xmlNode, "mapPath", ref mapPath);
                    }
                    catch { }
                    try
                    {
                        ConfigHelper.GetStringValue(xmlNode, "maxSize", ref maxSize);
                    }
                    catch { }
					

					ConfigHelper.GetStringValue(xmlNode, "logNum", ref logNum);

					// A missing filter attribute throws, while an empty one yields a zero-length
					// array; "A|B" becomes ["A", "B"].
					ConfigHelper.GetStringList(xmlNode, "inclusiveCodeFilter", out inclusiveCodeFilter);
					ConfigHelper.GetStringList(xmlNode, "exclusiveCodeFilter", out exclusiveCodeFilter);

                    _loggers.Add(new LogFile2(name, folderName, fileName, ext, logNum, mapPath, inclusiveCodeFilter, exclusiveCodeFilter, maxSize));
				}
                else if (node.Name == LogFile.NODE_NAME)
                {
                    string name = string.Empty;
                    string fileName = string.Empty;
                    string ext = string.Empty;
                    string maxSizeBeforeDeflate = string.Empty;
                    string maxArchFileSize = string.Empty;

                    System.Array inclusiveCodeFilter;
                    System.Array exclusiveCodeFilter;
                    XmlNode xmlNode = node.ChildNodes[i];

                    ConfigHelper.GetStringValue(xmlNode, "name", ref name);
                    ConfigHelper.GetStringValue(xmlNode, "fileName", ref fileName);
                    ConfigHelper.GetStringValue(xmlNode, "ext", ref ext);

                    ConfigHelper.GetStringValue(xmlNode, "maxSizeBeforeDeflate", ref maxSizeBeforeDeflate);
                    ConfigHelper.GetStringValue(xmlNode, "maxArchFileSize", ref maxArchFileSize);

                    ConfigHelper.GetStringList(xmlNode, "inclusiveCodeFilter", out inclusiveCodeFilter);
                    ConfigHelper.GetStringList(xmlNode, "exclusiveCodeFilter", out exclusiveCodeFilter);

                    // LogFile gets the name and extension joined, so fileName "app" with ext
                    // ".log" is passed as "app.log"; LogFile2 above receives them separately.
                    _loggers.Add(new LogFile(name, fileName + ext, maxSizeBeforeDeflate, maxArchFileSize, inclusiveCodeFilter, exclusiveCodeFilter));
                }
				//Event Log
				else if (node.Name == LogEvent.NODE_NAME)
				{
					string name            = string.Empty;
					string eventLogName    = string.Empty;
					string sourceName      = string.Empty;
					string maxLength = "30000";
					// Placeholder that GetEnumValue overwrites: it either stores the parsed
					// OverflowAction as an int or throws.
					int overFlowPolicy          = -1;
					// retentionDays and maximumKilobytes are read without a try block, so a
					// missing attribute throws and these starting values are always replaced.
					string retentionDays   = "7";
					string maximumKilobytes = "2048";
					
					Array inclusiveCodeFilter;
					Array exclusiveCodeFilter;
					Array inclusiveEventTypeFilter;
					Array exclusiveEventTypeFilter;

					XmlNode xmlNode = node.ChildNodes[i];

					ConfigHelper.GetStringValue(xmlNode, "name", ref name);
					ConfigHelper.GetStringValue(xmlNode, "eventLogName", ref eventLogName);
					ConfigHelper.GetStringValue(xmlNode, "sourceName", ref sourceName);

                    // maxLength is the only optional attribute in this branch; when it is absent
                    // the message limit stays at 30000.
                    try
                    {
                        ConfigHelper.GetStringValue(xmlNode, "maxLength", ref maxLength);
                    }
                    catch { }

					// The attribute must hold an OverflowAction member name; Enum.IsDefined
					// compares string names with case, so "OverwriteOlder" is accepted and
					// "overwriteolder" throws.
					ConfigHelper.GetEnumValue(xmlNode, "overFlowPolicy", typeof(OverflowAction), ref overFlowPolicy);
					ConfigHelper.GetStringValue(xmlNode, "retentionDays", 
						ref retentionDays);
					ConfigHelper.GetStringValue(xmlNode, "maximumKilobytes", 
						ref maximumKilobytes);

					ConfigHelper.GetStringList(xmlNode, "inclusiveCodeFilter",
						out inclusiveCodeFilter);
					ConfigHelper.GetStringList(xmlNode, "exclusiveCodeFilter",
						out exclusiveCodeFilter);
					
					// Each token must name an EventLogEntryType member, so "Error|Warning" gives
					// two entries; "*" alone selects every member, and an empty value gives none.
					ConfigHelper.GetEnumList(xmlNode, "inclusiveEventTypeFilter",
						typeof(EventLogEntryType), out inclusiveEventTypeFilter);
					ConfigHelper.GetEnumList(xmlNode, "exclusiveEventTypeFilter",
						typeof(EventLogEntryType), out exclusiveEventTypeFilter);

					_loggers.Add(new LogEvent(name, eventLogName, sourceName, 
						maxLength, overFlowPolicy, retentionDays, 
						maximumKilobytes, inclusiveCodeFilter, exclusiveCodeFilter, 
						inclusiveEventTypeFilter, exclusiveEventTypeFilter));
				}
				//Console
				else if (node.Name == LogConsole.NODE_NAME)
				{
					string name = string.Empty;
					Array inclusiveCodeFilter;
					Array exclusiveCodeFilter;

					XmlNode xmlNode = node.ChildNodes[i];
					
					ConfigHelper.GetStringValue(xmlNode, "name", ref name);
					ConfigHelper.GetStringList(xmlNode, "inclusiveCodeFilter", out inclusiveCodeFilter);
					ConfigHelper.GetStringList(xmlNode, "exclusiveCodeFilter", out exclusiveCodeFilter);

					_loggers.Add(new LogConsole(name, inclusiveCodeFilter, exclusiveCodeFilter));
				}
				//Web
				else if (node.Name == LogWeb.NODE_NAME)
				{
					string name = string.Empty;
					string connectionString = string.Empty;
					string command = string.Empty;

					Array inclusiveCodeFilter;
					Array exclusiveCodeFilter;

					XmlNode xmlNode = node.ChildNodes[i];

					ConfigHelper.GetStringValue(xmlNode, "name", ref name);
					ConfigHelper.GetStringValue(xmlNode, "connectionString", ref connectionString);
					ConfigHelper.GetStringValue(xmlNode, "command", ref command);
					ConfigHelper.GetStringList(xmlNode, "inclusiveCodeFilter", out inclusiveCodeFilter);
					ConfigHelper.GetStringList(xmlNode, "exclusiveCodeFilter", out exclusiveCodeFilter);

					_loggers.Add(new LogWeb(name, connectionString, command, 
						inclusiveCodeFilter, exclusiveCodeFilter));
				}
				//Codes
				else if (node.Name == Codes.NODE_NAME)
				{
					// A code element becomes a table mapping each of its attribute names to its
					// value, stored under the element's name. Attributes are read directly rather
					// than through ConfigHelper, so none are removed.
					XmlNode xmlNode = node.ChildNodes[i];
					Hashtable ht = new Hashtable();
					foreach (XmlAttribute attribute in xmlNode.Attributes)
					{
						ht.Add(attribute.Name, attribute.Value);
					}
					_codes.Add(xmlNode.Name, ht);
				}
			}

			//Set a values of properties to indicate in where a log to.
			foreach (LogBase logger in Loggers)
			{
				// The comparison is on the exact type, so an instance of a class derived from one
				// of these types sets no flag.
				Type t = logger.GetType();
				if( t == typeof(LogConsole) )
					_isLogToConsole = true;
				else if( t == typeof(LogFile) )
				{
					_isLogToFile = true;
					// Each file logger overwrites this flag, so with several file loggers the last
					// one in the list decides it.
					_isDebugLogToFile = logger.IsDebugLog;
				}
				else if (t == typeof(LogFile2))
				{
					_isLogToFile = true;
					_isDebugLogToFile = logger.IsDebugLog;
				}
				else if( t == typeof(LogEvent) )
					_isLogToEvent = true;
				else if( t == typeof(LogWeb) )
					_isLogToWeb = true;
			}
		}

		/// <summary>
		/// Both lookups pass straight through to the Codes table that Load fills from code
		/// elements.
		/// </summary>
		internal string GetCodeAttr(string name, string prop)
		{
			return _codes.GetCodeAttr(name, prop);
		}

		internal bool IsCodeExists(string name)
		{
			return _codes.IsCodeExists(name);
		}

		#endregion

	}
}
