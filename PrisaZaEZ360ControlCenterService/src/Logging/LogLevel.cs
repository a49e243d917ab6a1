/*
 * Service connection events and log severities; the LogLevel values are spaced, e.g. Info is 5 and
 * Critical 9.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Logging
{
    public enum ServiceEventType
    {
        UNDEFINED, 
        SERVICE_CONNECTED,
        SERVICE_DISCONNECTED
    }

    public enum LogLevel
    {
        Trace = 0,

        Debug = 1,

        Info = 5,

        Warning = 6,

        Error = 7,

        Critical = 9, 
    }
}
