/*
 * Reads the ImagePath value of a Windows service from its key under
 * HKLM\SYSTEM\CurrentControlSet\Services, returning null when either the key or the value is
 * missing.
 */
using Microsoft.Win32;

namespace EldeTro.Services.WindowsService
{
    public class ServiceImagePathService : IServiceImagePathService
    {
        public string GetServiceImagePath(string serviceName)
        {
            var subKey = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);
            if (key != null)
            {
                var result = key.GetValue("ImagePath");
                key.Close();

                return result == null ? null : result.ToString();
            }

            return null;
        }
    }
}
