/*
 * Names a target connection ID, a video server version string and a CamerasToInitiate list of long
 * camera IDs.
 */
using System.Collections.Generic;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoAnswerCall
    {
        public string TargetConnectionId { get; set; }

        public string VideoServerVersion { get; set; }

        public List<long> CamerasToInitiate { get; set; }
    }
}
