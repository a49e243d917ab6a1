/*
 * Adds nothing to VideoClientsConnected; it is a separate type with the same fields.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Database;
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class VideoClientsConnectedForDisplay : VideoClientsConnected
    {

    }
}
