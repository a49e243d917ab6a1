/*
 * Row shape for a connected video client: user ID, nullable connection GUID, browser name and
 * version, device name, an Active flag and created/modified audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class VideoClientsConnected
    {
        public long ConnectedID { get; set; }

        public long UserID { get; set; }

        public Guid? ConnectionGUID { get; set; }

        public string BrowserName { get; set; }

        public string BrowserVersion { get; set; }

        public string DeviceName { get; set; }

        public bool Active { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long ModifiedBy { get; set; }
    }
}
