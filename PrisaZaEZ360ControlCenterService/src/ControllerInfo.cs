/*
 * Identifies a controller's service by controller, location, system and service-version IDs.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ControllerInfo
    {
        public long ControllerID { get; set; }

        public long LocationID { get; set; }

        public long SystemID { get; set; }

        public long ServiceVersionID { get; set; }
    }
}
