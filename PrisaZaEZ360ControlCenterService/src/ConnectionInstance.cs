/*
 * Describes one service connection by its controller-service, system, location, controller,
 * version and suffix IDs, with a nullable connection GUID and a connected flag.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ConnectionInstance
    {
        public long ControllerServiceID { get; set; }

        public Guid? ConnectionGUID { get; set; }

        public long SystemID { get; set; }

        public long LocationID { get; set; }

        public long ControllerID { get; set; }

        public long ServiceVersionID { get; set; }

        public long ServiceSuffixID { get; set; }

        public bool IsConnected { get; set; }

    }
}
