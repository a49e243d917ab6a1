/*
 * Holds a URL's ID, type ID, name and address.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class URLCache
    {
        public long URLID { get; set; }

        public long URLTypeID { get; set; }

        public string Name { get; set; }

        public string URLAddress { get; set; }

        public URLCache()
        {}

        /// <summary>
        /// Copies only the ID and address from the queue item; URLTypeID stays 0 and Name stays
        /// null.
        /// </summary>
        public URLCache(QueueItem item)
        {
            URLID = item.URLID;
            URLAddress = item.URLAddress;
        }
    }
}
