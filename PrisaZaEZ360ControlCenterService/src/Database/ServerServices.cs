/*
 * Row shape for a service version running on a server in a data center and system, with internal
 * and external IPs, a liveness flag with its time and UTC offset, a nullable connection GUID and
 * audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class ServerServices
    {
        public long SystemID { get; set; }
        public long DataCenterID { get; set; }
        public long ServerID { get; set; }
        public long ServiceVersionID { get; set; }
        public long ServiceSuffixID { get; set; }
        public string InternalIP { get; set; }
        public string ExternalIP { get; set; }
        public bool Alive { get; set; }
        public DateTime AliveOn { get; set; }
        public int UTC { get; set; }
        public Guid? ConnectionGUID { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
    }
}
