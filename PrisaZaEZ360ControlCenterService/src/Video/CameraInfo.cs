/*
 * Camera summary: long ID, int number, and model, profile and display name strings.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class CameraInfo
    {
        public long Id { get; set; }
        public int Number { get; set; }
        public string Model { get; set; }
        public string Profile { get; set; }
        public string DisplayAs { get; set; }
    }
}
