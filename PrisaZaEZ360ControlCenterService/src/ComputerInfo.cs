/*
 * Holds a computer's name, an HDD space figure and a system version string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ComputerInfo
    {
        public string ComputerName { get; set; }

        public int HddSpace { get; set; }

        public string SystemVersion { get; set; }
    }
}
