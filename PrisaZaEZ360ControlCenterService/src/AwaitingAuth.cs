/*
 * Holds an Auth together with either a nullable connection GUID or an action type.
 */
using PrisaZa.EZ360ControlCenterService.DataModel.Authentication;
using PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling;
using System;

namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class AwaitingAuth
    {
        public Auth Auth { get; set; }

        public Guid? ConnectionGUID { get; set; }

        public AliveActionType ActionType { get; set; }

        public AwaitingAuth()
        { }

        public AwaitingAuth(Auth auth, string connectionID)
        {
            Auth = auth;
            // Throws if connectionID is null or not a GUID string.
            ConnectionGUID = new Guid(connectionID);
        }

        /// <summary>
        /// ActionType is not set here and stays at the enum default.
        /// </summary>
        public AwaitingAuth(Auth auth, Guid connectionGUID)
        {
            Auth = auth;
            ConnectionGUID = connectionGUID;
        }

        /// <summary>
        /// The connection GUID is cleared here, so only the action type identifies what follows;
        /// GetAwaitingAuth in QueueItem sets it again afterwards.
        /// </summary>
        public AwaitingAuth(Auth auth, AliveActionType actionType)
        {
            Auth = auth;
            ActionType = actionType;
            ConnectionGUID = null;
        }
    }
}
