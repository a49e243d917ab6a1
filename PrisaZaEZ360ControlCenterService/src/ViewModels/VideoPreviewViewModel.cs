/*
 * Collects, for one controller, the location name, controller model, an integer UTC value, local
 * and external IPs, WebRTC service and video server versions, location, controller and system IDs,
 * motion availability and alive flags, and the camera list.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Video;
using System.Collections.Generic;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class VideoPreviewViewModel
    {
        public string LocationName { get; set; }

        public string ControllerModel { get; set; }

        public int UTC { get; set; }

        public string LocalIP { get; set; }

        public string ExternalIP { get; set; }

        public string WebRTCServiceVersion { get; set; }

        public string VideoServerVersion { get; set; }


        public long LocationID { get; set; }

        public long ControllerID { get; set; }

        public long SystemID { get; set; }

        public bool IsMotionAvailable { get; set; }

        public bool IsMotionAlive { get; set; }

        public List<CameraInfo> Cameras { get; set; }
    }
}
