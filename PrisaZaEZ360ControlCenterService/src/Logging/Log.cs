/*
 * Builds log entries: every constructor except the parameterless one chains to the eight-argument
 * constructor, which copies the values, sets CreatedBy to 1 and derives Error from the level. The
 * shorter overloads pass zero for the controller, location, system and service-version IDs.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Logging
{
    public class Log
    {
        public string Source { get; set; }

        public int Level { get; set; }

        public string Message { get; set; }

        public bool Error { get; set; }

        public string ErrorDescription { get; set; }

        public long CreatedBy { get; set; }

        public long ControllerID { get; set; }

        public long LocationID { get; set; }

        public long SystemID { get; set; }

        public long ServiceVersionID { get; set; }

        public Guid? ConnectionGUID { get; set; }

        public Log()
        { }

        /// <summary>
        /// Passes null as the error description, so ErrorDescription stays null.
        /// </summary>
        public Log(LogLevel logLevel, string message): this(logLevel, message, null, 0, 0,0,0, null)
        {
        }

        public Log(LogLevel logLevel, string message, string errorDescription) : this(logLevel, message, errorDescription, 0, 0,0,0, null)
        {
        }

        /// <summary>
        /// Unlike the two overloads above, passes an empty string rather than null as the error
        /// description.
        /// </summary>
        public Log(LogLevel logLevel, string message, Guid connectionGUID) : this(logLevel, message, string.Empty, 0,0,0,0, connectionGUID)
        {
        }

        public Log(LogLevel logLevel, string message, string errorDescription, Guid? connectionGUID) : this(logLevel, message, errorDescription, 0,0,0,0, connectionGUID)
        {
        }

        /// <summary>
        /// Source is set only by this overload, after the chained constructor has run; all others
        /// leave it null.
        /// </summary>
        public Log(string source, LogLevel logLevel, string message, string errorDescription, Guid? connectionGUID) : this(logLevel, message, errorDescription, 0,0,0,0, connectionGUID)
        {
            Source = source;
        }

        public Log(LogLevel logLevel, string message, string errorDescription, long controllerID, long locationID, long systemID, long serviceVersionID, Guid? connectionGUID)
        {
            // Stores the enum's integer value, not its name.
            Level = (int)logLevel;
            Message = message;
            ErrorDescription = errorDescription;
            CreatedBy = 1; // service user
            ControllerID = controllerID;
            LocationID = locationID;
            SystemID = systemID;
            ServiceVersionID = serviceVersionID;
            ConnectionGUID = connectionGUID;

            // Only LogLevel.Error marks the entry as an error; every other level gives false.
            if (logLevel == LogLevel.Error)
                Error = true;
            else
                Error = false;
        }
    }
}
