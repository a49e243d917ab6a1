/*
 * Pairs a controller's location, controller and system IDs with a DCConnectionURL string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ControllerState
    {
        public long LocationID { get; set; }
        public long ControllerID { get; set; }
        public long SystemID { get; set; }
        public string DCConnectionURL { get; set; }
    }
}
