/*
 * Query text and timeout over rows of T, with scalar, list and non-query runs, and the
 * IDataContextEx it exposes as Context.
 */
using System.Collections.Generic;

namespace EldeTro.DataEx
{
    public interface IQueryEx<T> where T : class
    {
        string CommandText { get; set; }
        IDataContextEx<T> Context { get; }
        int Timeout { get; set; }

        T ExecuteScalar();
        IEnumerable<T> Execute();
        void ExecuteNonQuery(T o);
        void ExecuteNonQuery();
    }
}
