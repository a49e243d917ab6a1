/*
 * Carries a non-nullable connection GUID with a location's ID and name.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class LocationChange
    {
        public Guid ConnectionGUID { get; set; }

        public long LocationID { get; set; }

        public string LocationName { get; set; }
    }
}
