/*
 * Carries an AllFrames flag, an integer SpeedIndex and string camera and stream IDs.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class FastMode
    {
        public bool AllFrames { get; set; }
        public string CameraID { get; set; }
        public int SpeedIndex { get; set; }
        public string StreamID { get; set; }
    }
}
