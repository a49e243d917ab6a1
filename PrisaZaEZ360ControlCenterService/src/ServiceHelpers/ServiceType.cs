/*
 * Service kinds; UNDEFINED is 0, so it is the default value.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers
{
    public enum ServiceType
    {
        UNDEFINED, CONNECTION, VIDEO, POSDATA, SENSORDATA, INSTALLER, CONFIG, MOTIONDATA, DATABASE, APPLICATION
    }
}
