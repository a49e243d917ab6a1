/*
 * Returns a version string for the file at the given path.
 */
namespace EldeTro.Services.File
{
    public interface IFileVersionService
    {
        string Get(string filepath);
    }
}
