/*
 * Holds the identity and address a service presents when it authenticates. The URL constructors
 * pass zero system, location and controller IDs, and the four-argument one adds a suffix on top.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.ServiceHelpers;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Authentication
{
    public class Auth : Alive, IAuthenticationObject
    {
        public string URLAddress { get; set; }
        public string ExternalIP { get; set; }
        public string InternalIP { get; set; }
        public ServiceType ServiceType { get; set; }

        /// <summary>
        /// Leaves every property at its default, so ServiceType is still UNDEFINED, its first
        /// member.
        /// </summary>
        public Auth()
        {
        }

        /// <summary>
        /// The constructors below chain to this one; ServiceType starts as UNDEFINED either way.
        /// </summary>
        public Auth(Int64 systemID, Int64 locationId, Int64 controllerID, string serviceName, string serviceVersion)
        {
            // These IDs, ServiceName, ServiceVersion and ServiceSuffix are not declared in this
            // class, so they come from Alive.
            this.SystemID = systemID;
            this.LocationID = locationId;
            this.ControllerID = controllerID;
            ServiceName = serviceName;
            ServiceVersion = serviceVersion;
            ServiceType = ServiceType.UNDEFINED;
        }

        public Auth(string serviceName, string serviceVersion, string urlAddress)
            : this(0, 0, 0, serviceName, serviceVersion)
        {
            URLAddress = urlAddress;
        }

        public Auth(string serviceName, string serviceVersion, string urlAddress, string serviceSuffix)
            : this(serviceName, serviceVersion, urlAddress)
        {
            ServiceSuffix = serviceSuffix;
        }
    }
}
