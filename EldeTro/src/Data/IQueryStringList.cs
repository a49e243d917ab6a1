/*
 * A query whose Execute yields a sequence of strings.
 */
using System.Collections.Generic;

namespace EldeTro.Data
{
    public interface IQueryStringList : IQuery
    {
        IEnumerable<string> Execute();
    }
}
