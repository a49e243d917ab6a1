/*
 * Identifies a file by a GUID string together with a part number within it.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Video
{
    public class GetVideoFile
    {
        public string FileGuid { get; set; }

        public int FilePartNumber { get; set; }
    }
}
