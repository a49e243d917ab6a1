/*
 * Flat summary of a controller service: its ID, name, version, Alive flag and alive time.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class ServiceForDisplay
    {
        public long ControllerServiceID { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public bool Alive { get; set; }

        public DateTime AliveOn { get; set; }
    }
}
