/*
 * Pairs a signal string with a target connection ID string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoSendSignal
    {
        public string Signal { get; set; }

        public string TargetConnectionId { get; set; }
    }
}
