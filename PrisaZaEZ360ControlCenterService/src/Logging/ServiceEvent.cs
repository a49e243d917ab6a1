/*
 * Records a ServiceEventType for a service identified by its location, controller, system and
 * service-version IDs.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel.Logging
{
    public class ServiceEvent
    {
        public long LocationID { get; set; }
        public long ControllerID { get; set; }
        public long SystemID { get; set; }
        public long ServiceVersionID { get; set; }

        public ServiceEventType ServiceEventType { get; set; }
       

        /// <summary>
        /// The only constructor, so all five values must be supplied; there is no parameterless
        /// form.
        /// </summary>
        public ServiceEvent(long locationID, long controllerID, long systemID, long serviceVersionID, ServiceEventType eventType)
        {
            LocationID = locationID;
            ControllerID = controllerID;
            SystemID = systemID;
            ServiceVersionID = serviceVersionID;
            ServiceEventType = eventType;
        }
    }
}
