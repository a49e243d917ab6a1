/*
 * Row shape tying a service version, and optionally a suffix, to a controller, location and
 * system, with its URL ID, both IP addresses, a liveness flag and time, a UTC offset, audit stamps
 * and a connection GUID.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class ControllerService
    {
        public long ControllerServiceID { get; set; }
        public long SystemID { get; set; }
        public long LocationID { get; set; }
        public long ControllerID { get; set; }
        public long ServiceVersionID { get; set; }
        /// <summary>
        /// Nullable unlike the other ID columns, so a row may have no suffix.
        /// </summary>
        public long? ServiceSuffixID { get; set; }
        public long URLID { get; set; }
        public string ExternalIP { get; set; }
        public string InternalIP {get; set;}
        public bool Alive { get; set; }
        public DateTime AliveOn { get; set; }
        public int UTC { get; set; }
        public DateTime CreatedOn { get; set; }
        public long CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public long ModifiedBy { get; set; }
        public Guid? ConnectionGUID { get; set; }
    }
}
