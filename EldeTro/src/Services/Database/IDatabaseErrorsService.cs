/*
 * A database service whose Get takes a database name and returns a string.
 */
namespace EldeTro.Services.Database
{
    public interface IDatabaseErrorsService : IDatabaseService
    {
        string Get(string databaseName);
    }
}
