using System;

namespace EldeTro.Exceptions
{
    /// <summary>
    /// Represents a error has occurred in the web service connection string provider.
    /// </summary>
    public class WebServiceConnectionStringProviderException : Exception
    {
        /// <summary>
        /// Used for failures inside the web service connection string provider.
        /// </summary>
        public WebServiceConnectionStringProviderException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps another exception with an empty message, so the details live in InnerException.
        /// </summary>
        public WebServiceConnectionStringProviderException(Exception innerException) : base(string.Empty, innerException)
        {
        }
    }
}
