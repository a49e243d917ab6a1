using System.Collections.Generic;
using EldeTro.Data;

namespace EldeTro.DataEx
{
    /// <summary>
    /// Runs text commands and maps result rows to T.
    /// </summary>
    public interface IDataContextEx<T> where T : class
    {
        string CommandText { get; set; }
        int CommandTimeout { get; set; }
        string ConnectionString { get; set; }
        IConnectionStringProvider ConnectionStringProvider { get; set; }

        IEnumerable<T> ExecuteList();
        void ExecuteNonQuery(T o);
        void ExecuteNonQuery();
        T ExecuteScalar();
    }
}
