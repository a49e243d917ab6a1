/*
 * A query whose Execute yields one string.
 */
namespace EldeTro.Data
{
    public interface IQueryString : IQuery
    {
        string Execute();
    }
}
