/*
 * Returns a connection string changed for the given database name.
 */
namespace EldeTro.Services.Database
{
    public interface ISqlConnectionStringModifier
    {
        string Modify(string connectionString, string databaseName);
    }
}
