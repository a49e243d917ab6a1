/*
 * Connection groups, numbered from 1, so the default value 0 matches no member.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public enum ConnectionGroup 
    {
        Controller = 1, 
        Manager = 2, 
        Service = 3
    }
}
