/*
 * Returns a file path for the Windows service with the given name.
 */
namespace EldeTro.Services.WindowsService
{
    public interface IWinServiceFileLocatorService
    {
        string GetFilePath(string serviceName);
    }
}
