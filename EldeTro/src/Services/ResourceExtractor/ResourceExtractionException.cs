/*
 * Exception that wraps the cause of a resource extraction failure, with an empty message.
 */
using System;

namespace EldeTro.Services.ResourceExtractor
{
    public class ResourceExtractionException : Exception
    {

        public ResourceExtractionException(
            Exception innerException
            )
            : base(string.Empty, innerException)
        { }


    }
}
