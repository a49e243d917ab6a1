/*
 * Row shape for a controller at a location: model ID, name and display name, VSWebSocketPort and
 * VSTCPPort, a status character, the interface URL string and a GUID that may be null.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class LocationController
    {
        public long ControllerID { get; set; }
        public long LocationID { get; set; }
        public long ModelID { get; set; }
        public string Name { get; set; }
        public string DisplayAs { get; set; }
        public int VSWebSocketPort { get; set; }
        public int VSTCPPort { get; set; }
        public char Status { get; set; }
        public string ControllerInterfaceURL { get; set; }
        public Guid? ControllerGUID { get; set; }
    }
}
