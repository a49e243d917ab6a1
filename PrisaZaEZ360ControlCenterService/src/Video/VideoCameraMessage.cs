/*
 * Message text for a camera ID, addressed by a non-nullable connection GUID.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoCameraMessage
    {
        public Guid ConnectionID { get; set; }
        public string CameraID { get; set; }
        public string Message { get; set; }
    }
}
