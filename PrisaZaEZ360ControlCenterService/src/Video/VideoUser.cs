/*
 * Describes a video client: username, browser name and version, device name, connection ID string
 * and an InCall flag.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoUser
    {
        public string Username { get; set; }

        public string BrowserName { get; set; }

        public string BrowserVersion { get; set; }

        public string DeviceName { get; set; }

        public string ConnectionId { get; set; }

        public bool InCall { get; set; }
    }
}
