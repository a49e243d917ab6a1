/*
 * Carries a connection ID, message text and a username, all as strings.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class VideoEndSignal
    {
        public string ConnectionID { get; set; }
        public string Message { get; set; }
        public string Username { get; set; }
    }
}
