/*
 * Extends a ControllerService row with location and controller names, controller model ID, service
 * name, version and suffix, URL address, service ID, state, installation status, service type and
 * extended status. QueueItem derives from it, and its copy constructor moves many of these fields
 * from one instance to another.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Database;
using PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class ControllerServiceForDisplay : ControllerService
    {
        public string LocationName { get; set; }

        public string ControllerName { get; set; }

        public long ControllerModelID { get; set; }

        public string ServiceName { get; set; }

        public string ServiceVersion { get; set; }

        public string ServiceSuffix { get; set; }

        public string URLAddress { get; set; }

        public long ServiceID { get; set; }

        public ServiceState ServiceState { get; set; }

        public string InstallationStatus { get; set; }

        public ServiceType ServiceType { get; set; }

        public string ExtendedStatus { get; set; }
    }
}
