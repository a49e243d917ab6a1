/*
 * Extends the Camera row with model, controller and location names to show alongside its IDs.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Database;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class CameraForDisplay : Camera
    {
        public string ModelName { get; set; }

        public string ControllerName { get; set; }

        public string LocationName { get; set; }
    }
}
