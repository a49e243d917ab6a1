/*
 * URL kinds; only Controller exists, valued 1, so 0 has no name.
 */
using System.Runtime.CompilerServices;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public enum URLTypes
    {
        Controller = 1,
    }
}
