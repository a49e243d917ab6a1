/*
 * Pairs a VideoUser with a VideoSourceControllerServiceID value.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class UserCall
    {
        public VideoUser User { get; set; }

        public long VideoSourceControllerServiceID { get; set; }
    }
}
