/*
 * Extends VideoClientsLog with location, controller and service names as strings, shown beside its
 * IDs.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class VideoClientsLogForDisplay : VideoClientsLog
    {
        public string Location { get; set; }
        public string Controller { get; set; }
        public string Service { get; set; }
    }
}
