/*
 * Short service summary filled either from a Service row or from a QueueItem.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Database;
using PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers
{
    public class ServiceCache
    {
        public long ServiceID { get; set; }

        public long ServiceTypeID { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public long ServiceVersionID { get; set; }

        public ServiceCache()
        { }

        /// <summary>
        /// service must not be null. Version stays null and ServiceVersionID stays 0, because a
        /// Service row carries neither.
        /// </summary>
        public ServiceCache(Service service)
        {
            ServiceID = service.ServiceID;
            ServiceTypeID = service.ServiceTypeID;
            Name = service.Name;
        }

        public ServiceCache(QueueItem queueItem)
        {
            ServiceID = queueItem.ServiceID;
            // Stores the ServiceType enum's integer value in the long ServiceTypeID.
            ServiceTypeID = (int)queueItem.ServiceType;
            Name = queueItem.ServiceName;
            Version = queueItem.ServiceVersion;
            ServiceVersionID = queueItem.ServiceVersionID;
        }
    }
}
