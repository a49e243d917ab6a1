/*
 * Plain record of a suffix ID, its service ID and the suffix text.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class SuffixCache
    {
        public long SuffixID { get; set; }

        public long ServiceID { get; set; }

        public string Suffix { get; set; }
    }
}
