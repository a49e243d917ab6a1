/*
 * Static facade that forwards every log call to one shared CommonLogger, created on first use.
 * Overloads taking a sender use that object's runtime type name as the source, and the format
 * overloads run string.Format before forwarding, so all overloads end in the same few CommonLogger
 * methods.
 */
using System;

namespace EldeTro
{
    /// <summary>
    /// The private constructor leaves the static members as the only way to use the class.
    /// </summary>
    public class Logging
    {
        private static CommonLogger instance;
        private static readonly object Padlock = new object();

        private Logging()
        {
        }

        /// <summary>
        /// Every access takes the lock, so concurrent first calls create exactly one CommonLogger
        /// and later calls only read the field under the lock.
        /// </summary>
        private static CommonLogger Instance
        {
            get
            {
                lock (Padlock)
                {
                    return instance ?? (instance = new CommonLogger());
                }
            }
        }

        public static void Log(string text)
        {
            Instance.Log(text);
        }

        public static void Log(string source, string text)
        {
            Instance.Log(source, text);
        }

        /// <summary>
        /// A null sender throws NullReferenceException from GetType before anything is logged.
        /// </summary>
        public static void Log(object sender, string text)
        {
            Instance.Log(sender.GetType().Name, text);
        }

        /// <summary>
        /// A bad format, such as "{1}" with one argument, throws FormatException here before the
        /// logger is reached.
        /// </summary>
        public static void Log(object sender, string format, params object[] args)
        {
            Instance.Log(sender.GetType().Name, string.Format(format, args));
        }

        public static void LogDebug(string source, string text)
        {
            Instance.LogDebug(source, text);
        }

        public static void LogDebug(object sender, string text)
        {
            Instance.LogDebug(sender.GetType().Name, text);
        }

        public static void LogDebug(object sender, string format, params object[] args)
        {
            Instance.LogDebug(sender.GetType().Name, string.Format(format, args));
        }

        public static void LogError(string text)
        {
            Instance.LogError(text);
        }

        public static void LogError(string source, string text)
        {
            Instance.LogError(source, text);
        }

        public static void LogError(Exception exception)
        {
            Instance.LogError(exception);
        }

        public static void LogError(string source, Exception exception)
        {
            Instance.LogError(source, exception);
        }

        /// <summary>
        /// The source is the runtime type name, so a subclass logs under its own name rather than
        /// the declaring class's.
        /// </summary>
        public static void LogError(object sender, Exception exception)
        {
            Instance.LogError(sender.GetType().Name, exception);
        }

        public static void LogError(object sender, string text)
        {
            Instance.LogError(sender.GetType().Name, text);
        }

        public static void LogError(object sender, string format, params object[] args)
        {
            Instance.LogError(sender.GetType().Name, string.Format(format, args));
        }

        public static void LogWarning(string text)
        {
            Instance.LogWarning(text);
        }

        public static void LogWarning(string source, string text)
        {
            Instance.LogWarning(source, text);
        }

        public static void LogWarning(object sender, string text)
        {
            Instance.LogWarning(sender.GetType().Name, text);
        }

        public static void LogWarning(object sender, string format, params object[] args)
        {
            Instance.LogWarning(sender.GetType().Name, string.Format(format, args));
        }
    }
}
