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
                var result = key.GetValue("ImagePath").ToString();
                key.Close();

                return result;
            }

            return null;
        }
    }
}
