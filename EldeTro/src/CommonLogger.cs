/*
 * Implements ILogger by forwarding every call to the shared Logger.Instance with a fixed code for
 * each level. Information, warning and error text go through Log with the matching
 * EventLogEntryType, and exceptions go through the exception overload of Log. Debug text goes
 * through LogToFile instead. Overloads without a source use the "General" source, so callers only
 * pass a source when they want to tell entries apart.
 */
using System;
using System.Diagnostics;

using DalroLia;

namespace EldeTro
{
    public class CommonLogger : ILogger
    {
        private const string DefaultLogSource = "General";
        public void Log(string text)
        {
            Log(DefaultLogSource, text);
        }

        public void Log(string source, string text)
        {
            Logger.Instance.Log(Logger.CODE_DEFAULT_INFO, source, text, EventLogEntryType.Information);
        }

        public void LogDebug(string source, string text)
        {
            Logger.Instance.LogToFile(Logger.CODE_DEFAULT_DEBUG, source, text);
        }

        public void LogError(string text)
        {
            LogError(DefaultLogSource, text);
        }

        public void LogError(string source, string text)
        {
            Logger.Instance.Log(Logger.CODE_DEFAULT_ERROR, source, text, EventLogEntryType.Error);
        }

        public void LogError(Exception exception)
        {
            LogError(DefaultLogSource, exception);
        }

        public void LogError(string source, Exception exception)
        {
            Logger.Instance.Log(Logger.CODE_DEFAULT_ERROR, source, exception);
        }
        public void LogWarning(string text)
        {
            LogWarning(DefaultLogSource, text);
        }

        public void LogWarning(string source, string text)
        {
            Logger.Instance.Log(Logger.CODE_DEFAULT_WARNING, source, text, EventLogEntryType.Warning);
        }

    }
}
