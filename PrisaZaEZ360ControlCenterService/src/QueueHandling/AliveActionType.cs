/*
 * Actions on service connections, from a single connect up to disconnecting every service or
 * synchronizing.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling
{
    public enum AliveActionType
    {
        Connect,
        Disconnect,
        Reconnect,
        Alive,
        Install, 
        DisconnectAllServicesForController,
        DisconnectAll,
        Synchronize
    }
}
