/*
 * Supplies a connection string through its one Obtain method.
 */
namespace EldeTro.Data
{
    public interface IConnectionStringProvider
    {
        string Obtain();
    }
}
