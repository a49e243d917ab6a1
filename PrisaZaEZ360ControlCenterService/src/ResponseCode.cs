/*
 * Result codes using HTTP-style numbers: 200 for success, 500 and up for failures.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public enum ResponseCode
    {
        OK = 200, 
        ERROR = 500,
        NO_CONNECTION = 501, 
        INVALID_DATA = 502,
    }
}
