/*
 * A database service whose Get takes a name and returns a string.
 */
namespace EldeTro.Services.Database
{
    public interface IDatabaseVersionService : IDatabaseService
    {
        string Get(string name);
    }
}
