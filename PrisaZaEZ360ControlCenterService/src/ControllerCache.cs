/*
 * Plain record of a controller's ID, location ID, name, model ID, model name and interface URL
 * string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class ControllerCache
    {
        public long ControllerID { get; set; }

        public long LocationID { get; set; }

        public string Name { get; set; }

        public long ModelID { get; set; }

        public string Model { get; set; }

        public string ControllerInterfaceURL { get; set; }
    }
}
