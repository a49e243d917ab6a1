/*
 * Turns a service's registry image path into the path of its executable file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace EldeTro.Services.WindowsService
{
    public class WinServiceFileLocatorService : IWinServiceFileLocatorService
    {
        private readonly IServiceImagePathService _serviceImagePathService;

        public WinServiceFileLocatorService(IServiceImagePathService serviceImagePathService)
        {
            _serviceImagePathService = serviceImagePathService;
        }

        public string GetFilePath(string serviceName)
        {
            var serviceImagePath = _serviceImagePathService.GetServiceImagePath(serviceName);
            if (string.IsNullOrEmpty(serviceImagePath))
                throw new Exception(string.Format("{0} => empty service image path.", serviceName));

            // Environment variables are expanded and quotes dropped first, so a quoted path
            // containing spaces is matched as one executable path.
            serviceImagePath = Environment.ExpandEnvironmentVariables(serviceImagePath);
            serviceImagePath = serviceImagePath.Replace("\"", string.Empty);

            // The executable ends at the first extension followed by a space (its arguments) or the end.
            var executable = Regex.Match(serviceImagePath, @"^.*?\.[^.\\/\s]{3}(?=\s|$)").Value;
            var ext = Path.GetExtension(executable);
            // No match gives an empty string and so an empty extension, which is rejected here.
            // Example: "C:\Apps\My Svc\run.exe" /x becomes C:\Apps\My Svc\run.exe /x, the match is
            // C:\Apps\My Svc\run.exe, ext ".exe" keeps its four characters and that path is
            // returned.
            if (string.IsNullOrEmpty(ext) || ext.Length < 4)
                throw new Exception(string.Format("{0} => unsupported service image path '{1}'.", serviceName, serviceImagePath));

            ext = ext.Substring(0, 4);
            return Path.ChangeExtension(executable, ext);
        }
    }
}
