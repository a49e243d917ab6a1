/*
 * Returns a version string for the Windows service with the given name.
 */
namespace EldeTro.Services.WindowsService
{
    public interface IWinServiceVersionService
    {
        string Get(string serviceName);
    }
}
