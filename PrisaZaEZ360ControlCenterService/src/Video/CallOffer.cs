/*
 * Pairs the calling VideoUser with a VideoServiceControllerID value.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class CallOffer
    {
        public VideoUser Caller { get; set; }
        public long VideoServiceControllerID { get; set; }
    }
}
