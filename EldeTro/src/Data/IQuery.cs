/*
 * Command text and connection string shared by the two query interfaces.
 */
namespace EldeTro.Data
{
    public interface IQuery
    {
        string CommandText { get; set; }
        string ConnectionString { get; set; }
    }
}
