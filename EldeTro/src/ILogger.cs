using System;

namespace EldeTro
{
    /// <summary>
    /// Logs text and exceptions under a source name; CommonLogger forwards to the DalroLia logger.
    /// </summary>
    public interface ILogger
    {
        void Log(string text);
        void Log(string source, string text);
        void LogDebug(string source, string text);
        void LogError(string text);
        void LogError(string source, string text);
        void LogError(Exception exception);
        void LogError(string source, Exception exception);
        void LogWarning(string text);
        void LogWarning(string source, string text);
    }
}
