using System;
using System.Net.Sockets;
using DalroLia;

using System.Xml.Linq;
using EZEventHandler.Watchers.Headers;

namespace EZEventHandler.Watchers
{
    public class FirewallManager
    {
        /// <summary>
        /// With enable true, adds a port of the protocol (UDP unless given) unless one with that
        /// number and protocol is already listed; with enable false, removes it only if found. Does
        /// nothing while the firewall is off.
        /// </summary>
        public static void OpenPort(string name, int port, bool enable, ProtocolType protocol = ProtocolType.Udp)
        {
            var fwProtocol = protocol == ProtocolType.Udp
                ? NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP
                : NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;

            // retrieve instance
            NetFwTypeLib.INetFwMgr netFwMgr = GetInstance("INetFwMgr") as NetFwTypeLib.INetFwMgr;

            // check for null
            if (netFwMgr == null)
                throw new NullReferenceException("mgr");

            // get the current profile
            NetFwTypeLib.INetFwProfile fwProfile = netFwMgr.LocalPolicy.CurrentProfile;

            // check for firewall status
            if (!fwProfile.FirewallEnabled) return;

            NetFwTypeLib.INetFwOpenPort fwOpenPort;

            // check if port exist, I use a little trick here
            // when removing a port that is not found an exception is thrown
            // so when port is found I just remove it
            // when disabling firewall I don't want to add a port to close
            // since its the state I want to leave it in
            if (IsPortFound(fwProfile, port, fwProtocol, out fwOpenPort))
            {
                // An existing port is left as is when enabling, so its name and settings are not
                // updated.
                if (!enable)
                    // remove port by number and protocol
                    fwProfile.GloballyOpenPorts.Remove(port, fwProtocol);
                return;
            }

            // With enable false and no port found there is nothing to remove (removing a missing
            // port throws) and nothing to add.
            if (!enable) return;

            // get instance of open port class
            fwOpenPort = (NetFwTypeLib.INetFwOpenPort)GetInstance("INetOpenPort");

            // modify settings
            fwOpenPort.Port = port;
            fwOpenPort.Protocol = fwProtocol;
            fwOpenPort.Name = name;

            // add to authorized ports
            fwProfile.GloballyOpenPorts.Add(fwOpenPort);
        }

        /// <summary>
        /// Creates the firewall COM objects by class ID; an unknown name returns null, and a null
        /// open port would fail at the cast's first use.
        /// </summary>
        private static object GetInstance(string typeName)
        {
            // Where the firewall's COM classes can't be created (not Windows), a firewall held in memory answers.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return NetFwTypeLib.InMemoryFirewall.CreateInstance(typeName);
            if (typeName == "INetFwMgr")
                return Activator.CreateInstance(
                    Type.GetTypeFromCLSID(
                        new Guid("{304CE942-6E39-40D8-943A-B913C40C9CD4}")));
            if (typeName == "INetAuthApp")
                return Activator.CreateInstance(
                    Type.GetTypeFromCLSID(
                        new Guid("{EC9846B3-2762-4A6B-A214-6ACB603462D2}")));

            if (typeName == "INetOpenPort")
                return Activator.CreateInstance(
                    Type.GetTypeFromCLSID(
                        new Guid("{0CA545C6-37AD-4A6C-BF92-9F7610067EF5}")));

            return null;
        }

        private static bool IsPortFound(
            NetFwTypeLib.INetFwProfile fwProfile,
            int portNumber, NetFwTypeLib.NET_FW_IP_PROTOCOL_ protocol, out NetFwTypeLib.INetFwOpenPort port)
        {
            port = null;
            var found = false;

            // Matches on port number and protocol, so a TCP entry with the same number is not
            // taken for a UDP one.
            var portEnum = fwProfile.GloballyOpenPorts.GetEnumerator();
            while (portEnum.MoveNext())
            {
                var currPort = portEnum.Current as NetFwTypeLib.INetFwOpenPort;
                if (currPort == null) continue;
                if (currPort.Port != portNumber || currPort.Protocol != protocol) continue;
                port = currPort;
                found = true;
                break;
            }

            return found;
        }
    }
}
