/*
 * Makes sure an event source is registered under the wanted event log. If the source is not
 * registered it is created. If it is registered under a different log, it is deleted and created
 * again.
 */
using System.Diagnostics;

namespace DalroLia
{
	public class Helper
	{
		#region Public Methods
		public static void CreateEventLog(string eventLogName, string sourceName)
		{
			if (!EventLog.SourceExists(sourceName))
			{
				EventLog.CreateEventSource(sourceName, eventLogName);
			}
			else 
			{
				if (!EventLog.Exists(eventLogName))
				{
					// If the target log does not exist, a source carrying the log's own name is
					// removed.
					if (EventLog.SourceExists(eventLogName))
					{
						EventLog.DeleteEventSource(eventLogName);
					}
				}
				
				string currEventLogName = EventLog.LogNameFromSourceName(sourceName, ".");
				
				// An event source belongs to exactly one log, so moving it means a delete followed
				// by a create.
				if (currEventLogName != eventLogName)
				{
					EventLog.DeleteEventSource(sourceName);
					EventLog.CreateEventSource(sourceName, eventLogName);
				}
			}
		}
		#endregion
	}
}
