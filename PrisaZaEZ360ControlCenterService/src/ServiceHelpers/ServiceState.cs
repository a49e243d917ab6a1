/*
 * Lifecycle states of a service, from running through stopping to stopped.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers
{
    public enum ServiceState
    {
        Running,
        Stopping,
        Stopped
    }
}
