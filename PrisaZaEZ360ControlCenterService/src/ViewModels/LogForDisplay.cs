/*
 * Extends Log with a row ID, a creation time, and system, location, controller and service names
 * as strings.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Logging;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.ViewModels
{
    public class LogForDisplay : Log
    {
        public long LogID { get; set; }

        public string System { get; set; }

        public string Location { get; set; }

        public string Controller { get; set; }

        public string Service { get; set; }

        public DateTime CreatedOn { get; set; }
    }
}
