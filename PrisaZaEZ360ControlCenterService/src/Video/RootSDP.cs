/*
 * Wraps an SDP with a camera ID, a historic flag, a date string, a quality flag, a nullable
 * isSilent flag and a session ID.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class RootSDP
    {
        public SDP sdp { get; set; }

        public string cameraID { get; set; }

        public bool historic { get; set; }

        public string date { get; set; }

        public bool highQuality { get; set; }

        public bool? isSilent { get; set; }

        public string sessionID { get; set; }

        public RootSDP()
        { }

        /// <summary>
        /// Builds the nested SDP from data and type; historic and highQuality stay false, and
        /// isSilent, date and sessionID stay null.
        /// </summary>
        public RootSDP(string data, string type, string camID)
        {
            sdp = new SDP();
            sdp.sdp = data;
            sdp.type = type;
            cameraID = camID;
        }
    }
}
