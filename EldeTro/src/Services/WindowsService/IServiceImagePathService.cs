/*
 * Returns the image path of the Windows service with the given name.
 */
namespace EldeTro.Services.WindowsService
{
    public interface IServiceImagePathService
    {
        string GetServiceImagePath(string serviceName);
    }
}
