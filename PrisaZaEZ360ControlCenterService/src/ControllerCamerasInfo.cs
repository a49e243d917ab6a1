/*
 * Bundles a controller's camera list, with display names, with its VSTCPPort and VSWebSocketPort
 * numbers.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.ViewModels;
using System.Collections.Generic;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ControllerCamerasInfo
    {
        public List<CameraForDisplay> Cameras { get; set; }
        public int VSTCPPort { get; set; }
        public int VSWebSocketPort { get; set; }
    }
}
