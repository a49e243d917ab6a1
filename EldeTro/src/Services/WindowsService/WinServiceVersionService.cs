/*
 * Gets a Windows service's version by locating its executable through the file locator and asking
 * the file version service for that file's version. Exceptions from the locator, such as for an
 * empty image path, reach the caller unchanged.
 */
using EldeTro.Services.File;

namespace EldeTro.Services.WindowsService
{
    public class WinServiceVersionService : IWinServiceVersionService
    {
        private readonly IWinServiceFileLocatorService _fileLocatorService;
        private readonly IFileVersionService _fileVersionService;

        public WinServiceVersionService(IWinServiceFileLocatorService fileLocatorService, IFileVersionService fileVersionService)
        {
            _fileLocatorService = fileLocatorService;
            _fileVersionService = fileVersionService;
        }

        public string Get(string serviceName)
        {
            var filePath = _fileLocatorService.GetFilePath(serviceName);

            return _fileVersionService.Get(filePath);
        }
    }
}
