using System.Data.SqlClient;

namespace EldeTro.DataEx
{
    /// <summary>
    ///     Implementation IDataContext interface for SQL server and 
    ///     Syste.Data.SqlClient.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataContextSqlEx<T> : DataContextEx<T>
        where T : class
    {
        /// <summary>
        ///     Data context 
        /// </summary>
        public DataContextSqlEx()
            : base(new SqlConnection(), new SqlCommand())
        {
        }
    }
}
