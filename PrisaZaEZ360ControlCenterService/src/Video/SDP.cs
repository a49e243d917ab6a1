/*
 * Holds a session description's type and its sdp text, both strings.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class SDP
    {
        public string type { get; set; }

        public string sdp { get; set; }
    }
}
