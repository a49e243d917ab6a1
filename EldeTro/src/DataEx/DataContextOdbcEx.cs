/*
 * Binds DataContextEx to a new OdbcConnection and OdbcCommand, so ExecuteNonQuery(T) writes '?'
 * placeholders.
 */
using System.Data.Odbc;

namespace EldeTro.DataEx
{
    public class DataContextOdbcEx<T> : DataContextEx<T> where T : class
    {
        public DataContextOdbcEx() : base(new OdbcConnection(), new OdbcCommand())
        {
        }
    }
}
