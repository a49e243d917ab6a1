/*
 * Row shape for a service: ID, service type ID, name, status character and audit stamps.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class Service
    {
        public long ServiceID { get; set; }

        /// <summary>
        /// ServiceCache's Service constructor copies this value unchanged.
        /// </summary>
        public long ServiceTypeID { get; set; }

        public string Name { get; set; }

        public DateTime CreatedOn { get; set; }

        public long CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public long ModifiedBy { get; set; }

        public char Status { get; set; }
    }
}
