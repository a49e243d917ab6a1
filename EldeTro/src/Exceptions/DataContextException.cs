using System;

namespace EldeTro.Exceptions
{
    /// <summary>
    ///     Represents a common error has occured in the data context.
    /// </summary>
    public class DataContextException : Exception
    {
        /// <summary>
        /// Used for errors raised by the data context itself, carrying a message.
        /// </summary>
        public DataContextException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps another exception with an empty message, so the details live in InnerException.
        /// </summary>
        public DataContextException(Exception ex)
            : base(string.Empty, ex)
        {
        }
    }


}
