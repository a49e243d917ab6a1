using System;

using System.Collections.Generic;


using System.Diagnostics;

using EZWebserviceWrapper;

namespace DalroLia
{
	/// <summary>
	/// Represents a windows event log logger.
	/// </summary>
	internal class LogEvent : LogBase
	{
		public static string NODE_NAME = "eventLog";

		#region Instance variables
		private string _eventLogName;
		private string _sourceName;
		private int _maxLogLength;
		private OverflowAction _overFlowPolicy;
		private int _retentionDays;
		private int _maximumKilobytes;

		private List<EventLogEntryType> _inclusiveEventTypeFilter = new List<EventLogEntryType>();
		private List<EventLogEntryType> _exclusiveEventTypeFilter = new List<EventLogEntryType>();
		#endregion

		#region Properties

		/// <summary>
		/// Name of the event log to write events to.
		/// </summary>
		public string EventLogName
		{
			get { return _eventLogName; }
		}

		/// <summary>
		/// Error messages source
		/// </summary>
		public string SourceName
		{
			get { return _sourceName; }
		}

        public int MaxMessageLength
		{
            get { return _maxLogLength; }
		}

        public OverflowAction OverFlowPolicy
		{
			get { return _overFlowPolicy; }
		}

		public int RetentionDays
		{
			get { return _retentionDays; }
		}

		public int MaximumKilobytes
		{
			get { return _maximumKilobytes; }
		}

		/// <summary>
		/// Error messages filter
		/// </summary>
		public List<EventLogEntryType> InclusiveEventTypeFilter
		{
			get { return _inclusiveEventTypeFilter; }
		}
		/// <summary>
		/// Debug messages filter
		/// </summary>
		public List<EventLogEntryType> ExclusiveEventTypeFilter
		{
			get { return _exclusiveEventTypeFilter; }
		}
		#endregion


		#region Public Methods
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of a log</param>
		/// <param name="eventLogName">Name of the event log to write events to.</param>
		/// <param name="sourceName">Error messages source</param>
        /// <param name="maxLogLength">Max log entry length</param>
		/// <param name="overFlowPolicy">Event log overflow strategy <see cref="OverflowAction"/></param>
		/// <param name="retentionDays">Event log overflow strategy retion time in days</param>
		/// <param name="maximumKilobytes">Event log file size in Kb</param>
		/// <param name="inclusiveCodeFilter">Array of code names to log</param>
		/// <param name="exclusiveCodeFilter">Array of code names which should not to log</param>
		/// <param name="inclusiveEventTypeFilter">Array of <see cref="EventLogEntryType"/> to log</param>
		/// <param name="exclusiveEventTypeFilter">Array of <see cref="EventLogEntryType"/> which should not to log</param>
		public LogEvent(string name,
						string eventLogName,
						string sourceName,
		                string maxLogLength,
					    int overFlowPolicy,
						string retentionDays,
						string maximumKilobytes,
                        System.Array inclusiveCodeFilter,
                        System.Array exclusiveCodeFilter,
                        System.Array inclusiveEventTypeFilter,
                        System.Array exclusiveEventTypeFilter)
            : base(name, inclusiveCodeFilter, exclusiveCodeFilter)
		{
			_eventLogName          = eventLogName;
			_sourceName            = sourceName;
			// int.Parse throws on non-numeric text, so a bad value from configuration fails
			// construction.
			_maxLogLength          = int.Parse(maxLogLength);
            _overFlowPolicy        = (OverflowAction)overFlowPolicy;
			_retentionDays         = int.Parse(retentionDays);
			_maximumKilobytes		= int.Parse(maximumKilobytes);

			EventLogEntryType[] a;
			if (inclusiveEventTypeFilter != null)
			{
				a = new EventLogEntryType[inclusiveEventTypeFilter.Length];
				inclusiveEventTypeFilter.CopyTo(a, 0);
				_inclusiveEventTypeFilter.InsertRange(0, a);
			}
			if (exclusiveEventTypeFilter != null)
			{
				a = new EventLogEntryType[exclusiveEventTypeFilter.Length];
				exclusiveEventTypeFilter.CopyTo(a, 0);
				_exclusiveEventTypeFilter.InsertRange(0, a);
			}
			// Setup failures here are reported to the Application log instead of propagating, so
			// the logger is still created.
			try
			{
				Helper.CreateEventLog(eventLogName, sourceName);
				EventLog el = new EventLog(eventLogName);
				// ModifyOverflowPolicy uses retentionDays only for OverwriteOlder; other policies
				// ignore it.
				el.ModifyOverflowPolicy(_overFlowPolicy, _retentionDays);
				el.MaximumKilobytes = _maximumKilobytes;
			}
			catch (Exception x)
			{
				EventLog.WriteEntry("Application", x.Message, EventLogEntryType.Error);
			}
		}

		public override void Log(string code, string msg1, string msg2, EventLogEntryType type)
		{
            // Serializes writes per instance so concurrent callers do not interleave entries.
            lock (this)
            {
                if (!MatchInclusiveCodeFilter(code) || MatchExclusiveCodeFilter(code)) 
                    return;
                // The type must be in the inclusive list, so an empty inclusive filter suppresses
                // every entry.
                if (!InclusiveEventTypeFilter.Contains(type) || ExclusiveEventTypeFilter.Contains(type))
                    return;

                // Example: code "E1", msg1 "a", msg2 "b" gives "[E1] {a} b".
                string msg = string.Format("[{0}] {1}{2}{3} {4}", code, "{", msg1, "}", msg2);
                // Truncates to the configured maximum; with the 30000 default, a 30010 character
                // message keeps its first 30000 characters.
                if (msg.Length > _maxLogLength)
                    msg = msg.Substring(0, _maxLogLength);

                EventLog.WriteEntry(SourceName, msg, type);
            }
		}
		#endregion
	}
}
