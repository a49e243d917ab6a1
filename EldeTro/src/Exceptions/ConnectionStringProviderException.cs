/*
 * Exception for connection string provider failures, built from either a message or a wrapped
 * cause.
 */
using System;

namespace EldeTro.Exceptions
{
    public class ConnectionStringProviderException : Exception
    {
        public ConnectionStringProviderException(
            string message
            )
            : base(message)
        { }


        /// <summary>
        /// Wraps the cause with an empty message.
        /// </summary>
        public ConnectionStringProviderException(
            Exception innerException
            )
            : base(string.Empty, innerException)
        { }


    }
}
