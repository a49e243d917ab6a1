/*
 * Exception type carrying only a message, which it hands unchanged to Exception.
 */
using System;

namespace EldeTro.Exceptions
{
    public class SqlConnectionStringModifierException : Exception
    {
        public SqlConnectionStringModifierException(string message)
            : base(message)
        {
        }
    }
}
