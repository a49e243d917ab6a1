/*
 * Base for queries that return a list of strings: Execute returns whatever the data context's
 * ExecuteQueryStringList yields.
 */
using System.Collections;
using System.Collections.Generic;

namespace EldeTro.Data
{
    public abstract class QueryStringList : Query, IQueryStringList
    {
        protected QueryStringList(IDataContext dataContext)
            : base(dataContext)
        {
        }

        public virtual IEnumerable<string> Execute()
        {
            return _dataContext.ExecuteQueryStringList();
        }
    }
}
