/*
 * Address contract that both Auth and DCAuthentication implement.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Authentication
{
    public interface IAuthenticationObject
    {
        string URLAddress { get; set; }
        string InternalIP { get; set; }
    }
}
