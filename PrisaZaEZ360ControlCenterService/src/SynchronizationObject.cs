/*
 * Groups a service, a URL and a suffix summary so they travel as one object.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class SynchronizationObject
    {
        public ServiceCache ServiceInfo { get; set; }

        public URLCache URLInfo { get; set; }

        public SuffixCache SuffixInfo { get; set; }
    }
}
