/*
 * Work item derived from ControllerServiceForDisplay, adding an action type, an enqueue time and
 * an extended URL. Constructors fill it from an Auth, an AwaitingAuth, an Alive heartbeat or
 * another display item, and each stamps EnqueueDate with local time. GetAuth and GetAwaitingAuth
 * convert it back, and the twelve fields SetAuth copies in are exactly the ones GetAuth copies
 * out, so a round trip keeps them.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Authentication;
using PrisaZa.EZ360ControlCenterService.DataModel.ViewModels;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling
{
    public class QueueItem : ControllerServiceForDisplay
    {
        public AliveActionType ActionType { get; set; }

        /// <summary>
        /// Local time from DateTime.Now, whereas AliveOn copied from an Alive is UTC.
        /// </summary>
        public DateTime EnqueueDate { get; set; }

        public string ExtendedURLAddress { get; set; }

        /// <summary>
        /// Only EnqueueDate is set; ActionType stays at the enum default.
        /// </summary>
        public QueueItem()
        {
            EnqueueDate = DateTime.Now;
        }

        public QueueItem(AliveActionType actionType)
        {
            ActionType = actionType;
            EnqueueDate = DateTime.Now;
        }

        /// <summary>
        /// A null auth leaves the auth fields at their defaults. A blank or whitespace connectionID
        /// gives a null GUID, and any other string that is not a GUID makes the Guid constructor
        /// throw. ActionType is always Connect.
        /// </summary>
        public QueueItem(Auth auth, string connectionID)
        {
            SetAuth(auth);
            ConnectionGUID = string.IsNullOrWhiteSpace(connectionID) ? null : (Guid?)new Guid(connectionID);
            ActionType = AliveActionType.Connect;
            EnqueueDate = DateTime.Now;
        }

        /// <summary>
        /// awaitingAuth must not be null because it is dereferenced. Its ConnectionGUID is not
        /// carried over, so the GUID is null even if one was set.
        /// </summary>
        public QueueItem(AwaitingAuth awaitingAuth)
        {
            SetAuth(awaitingAuth.Auth);
            ActionType = awaitingAuth.ActionType;
            ConnectionGUID = null;
            EnqueueDate = DateTime.Now;
        }

        /// <summary>
        /// Copies the heartbeat's identity and timing only; ServiceVersionID, ServiceID, URL and IP
        /// fields stay at their defaults. Blank connectionID gives a null GUID, and a non-GUID
        /// string throws.
        /// </summary>
        public QueueItem(Alive alive, string connectionID)
        {
            AliveOn = alive.AliveOn;
            ControllerID = alive.ControllerID;
            LocationID = alive.LocationID;
            ServiceName = alive.ServiceName;
            ServiceVersion = alive.ServiceVersion;
            ServiceSuffix = alive.ServiceSuffix;
            SystemID = alive.SystemID;
            UTC = alive.UTC;
            ConnectionGUID = string.IsNullOrWhiteSpace(connectionID) ? null : (Guid?)new Guid(connectionID);
            ActionType = AliveActionType.Alive;
            EnqueueDate = DateTime.Now;
        }

        /// <summary>
        /// Copies the service identity, network, liveness, URL and GUID fields plus
        /// InstallationStatus. LocationName, ControllerName, ControllerModelID, ServiceState,
        /// ExtendedStatus and the audit stamps are not copied.
        /// </summary>
        public QueueItem(ControllerServiceForDisplay item, AliveActionType actionType)
        {
            ControllerServiceID = item.ControllerServiceID;
            AliveOn = item.AliveOn;
            Alive = item.Alive;
            ControllerID = item.ControllerID;
            ExternalIP = item.ExternalIP;
            InternalIP = item.InternalIP;
            LocationID = item.LocationID;
            ServiceName = item.ServiceName;
            ServiceVersion = item.ServiceVersion;
            ServiceVersionID = item.ServiceVersionID;
            ServiceSuffixID = item.ServiceSuffixID;
            ServiceID = item.ServiceID;
            ServiceType = item.ServiceType;
            SystemID = item.SystemID;
            UTC = item.UTC;
            URLAddress = item.URLAddress;
            URLID = item.URLID;
            ConnectionGUID = item.ConnectionGUID;
            ActionType = actionType;
            EnqueueDate = DateTime.Now;
            InstallationStatus = item.InstallationStatus;
            ServiceSuffix = item.ServiceSuffix;
        }

        /// <summary>
        /// Builds a new Auth from just the twelve values SetAuth reads, so IDs such as
        /// ServiceVersionID, URLID and ConnectionGUID are not included.
        /// </summary>
        public Auth GetAuth()
        {
            return new Auth()
            {
                AliveOn = AliveOn,
                ControllerID = ControllerID,
                ExternalIP = ExternalIP,
                InternalIP = InternalIP,
                LocationID = LocationID,
                ServiceName = ServiceName,
                ServiceVersion = ServiceVersion,
                ServiceType = ServiceType,
                SystemID = SystemID,
                URLAddress = URLAddress,
                UTC = UTC,
                ServiceSuffix = ServiceSuffix
            };
        }

        /// <summary>
        /// The constructor clears ConnectionGUID first, then the object initializer sets it to this
        /// item's GUID, so the result keeps the GUID.
        /// </summary>
        public AwaitingAuth GetAwaitingAuth()
        {
            return new AwaitingAuth(GetAuth(), ActionType)
            {
                ConnectionGUID = ConnectionGUID
            };
        }

        /// <summary>
        /// A null auth is ignored and leaves every field unchanged.
        /// </summary>
        private void SetAuth(Auth auth)
        {
            if (auth != null)
            {
                AliveOn = auth.AliveOn;
                ControllerID = auth.ControllerID;
                ExternalIP = auth.ExternalIP;
                InternalIP = auth.InternalIP;
                LocationID = auth.LocationID;
                ServiceName = auth.ServiceName;
                ServiceVersion = auth.ServiceVersion;
                ServiceType = auth.ServiceType;
                SystemID = auth.SystemID;
                UTC = auth.UTC;
                URLAddress = auth.URLAddress;
                ServiceSuffix = auth.ServiceSuffix;
            }
        }
    }
}
