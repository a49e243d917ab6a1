/*
 * Row shape for a camera model: ID, name and display name.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Database
{
    public class CameraModel
    {
        public long ModelID { get; set; }

        public string Name { get; set; }

        public string DisplayAs { get; set; }
    }
}
