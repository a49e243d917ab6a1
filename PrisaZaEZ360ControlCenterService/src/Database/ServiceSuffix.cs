/*
 * Row shape for a suffix string tied to a service by ServiceID, with its own SuffixID and
 * created/modified audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class ServiceSuffix
    {
        public long SuffixID { get; set; }

        public long ServiceID { get; set; }

        public string Suffix { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long ModifiedBy { get; set; }
    }
}
