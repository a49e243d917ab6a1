/*
 * Carries a controller, location and system ID with a service name, version and suffix, and stamps
 * itself at construction with the current UTC time and the machine's UTC offset.
 */
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class Alive
    {
        public long ControllerID { get; set; }

        public long LocationID { get; set; }

        public long SystemID { get; set; }

        public string ServiceName { get; set; }

        public string ServiceVersion { get; set; }

        public string ServiceSuffix { get; set; }

        public DateTime AliveOn { get; set; }

        public int UTC { get; set; }

        public Alive()
        {
            AliveOn = DateTime.UtcNow;
            // Offset of local time from UTC in whole minutes, taken at the current local time so
            // daylight saving counts; e.g. UTC+2 stores 120 and UTC-3:30 stores -210.
            UTC = (int)System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
        }

        public Alive(long controllerID, long locationID, long systemID, string serviceName, string serviceVersion)
        {
            AliveOn = DateTime.UtcNow;
            UTC = (int)System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
            ControllerID = controllerID;
            LocationID = locationID;
            SystemID = systemID;
            ServiceVersion = serviceVersion;
            ServiceName = serviceName;
        }
    }
}
