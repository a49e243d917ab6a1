/*
 * Row shape for a video client log entry: log and user IDs, system, location, controller and
 * service-version IDs, a nullable connection GUID, message, integer level, source and creation
 * stamp.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Logging
{
    public class VideoClientsLog
    {
        public long LogID { get; set; }

        public long UserID { get; set; }

        public long SystemID { get; set; }

        public long LocationID { get; set; }

        public long ControllerID { get; set; }

        public long ServiceVersionID { get; set; }

        public Guid? ConnectionGUID { get; set; }

        public string Message { get; set; }

        public int Level { get; set; }

        public string Source { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }
    }
}
