/*
 * Wraps an IDataContextEx with its own CommandText and a Timeout that starts at 180 seconds. Each
 * execute method copies both values into the context and then delegates to the matching context
 * method. The calling query's values are the ones used, even when several queries share one
 * context.
 */
using System.Collections.Generic;

namespace EldeTro.DataEx
{
    public abstract class QueryEx<T> : IQueryEx<T> where T : class
    {
        private readonly IDataContextEx<T> _context;

        #region Constructors

        public QueryEx(IDataContextEx<T> context)
        {
            _context = context;
            Timeout = 180;
        }

        #endregion


        #region Properties


        public string CommandText{ get; set;}

        public IDataContextEx<T> Context
        {
            get { return _context; }
        }

        public int Timeout { get; set; }


        #endregion


        public T ExecuteScalar()
        {
            _context.CommandText = CommandText;
            _context.CommandTimeout = Timeout;
            return _context.ExecuteScalar();
        }


        public IEnumerable<T> Execute()
        {
            _context.CommandText = CommandText;
            _context.CommandTimeout = Timeout;
            return _context.ExecuteList();
        }

        public void ExecuteNonQuery(T o)
        {
            _context.CommandText = CommandText;
            _context.CommandTimeout = Timeout;
            _context.ExecuteNonQuery(o);
        }


        public void ExecuteNonQuery()
        {
            _context.CommandText = CommandText;
            _context.CommandTimeout = Timeout;
            _context.ExecuteNonQuery();
        }


    }
}
