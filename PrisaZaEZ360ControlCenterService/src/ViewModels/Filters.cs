/*
 * Holds a single Alive flag; MainViewModel creates one by default.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class Filters
    {
        public bool Alive { get; set; }
    }
}
