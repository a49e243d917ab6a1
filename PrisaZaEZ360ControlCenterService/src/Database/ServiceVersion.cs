/*
 * Row shape for one version of a service: its own ID, the parent ServiceID, a version string, a
 * description and created/modified audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class ServiceVersion
    {
        public long ServiceVersionID { get; set; }

        public long ServiceID { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long ModifiedBy { get; set; }
    }
}
