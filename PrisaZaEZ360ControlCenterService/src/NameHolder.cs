/*
 * Pairs a long ID with a name string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class NameHolder
    {
        public long ID { get; set; }

        public string Name { get; set; }
    }
}
