/*
 * Controller kinds; UNDEFINED is 0 and the others leave gaps between groups.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Controller
{
    public enum ControllerType
    {
        UNDEFINED = 00,
        EZUDVR = 01,
        MARCHNETWORKSNVR = 10,
        MARCHNETWORKSPOS = 11,
        FDVUNIT = 20,
        SERVER = 100
    }

}
