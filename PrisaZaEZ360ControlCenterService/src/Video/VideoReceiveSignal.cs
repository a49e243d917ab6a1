/*
 * Pairs a signal string with the VideoUser it concerns.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoReceiveSignal
    {
        public VideoUser User { get; set; }

        public string Signal { get; set; }
    }
}
