/*
 * Groups a service's name, version and suffix with a connection ID and URL, all as strings.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers
{
    public class ServiceAwaitingID
    {
        public string ServiceName { get; set; }
        public string ServiceVersion { get; set; }
        public string ServiceSuffix { get; set; }
        public string ConnectionID { get; set; }
        public string UrlAddres { get; set; }
    }
}
