using System;
using System.Net.Sockets;
using DalroLia;
using ClassFactoryNamespace.Creational;
using FireOrExecuteActionInterface;

using System.Xml.Linq;
using EZEventHandler.Watchers.Headers;

namespace EZEventHandler.Watchers
{
    public class FirewallManager
    {
        /// <summary>
        /// With enable true, adds a UDP port unless one with that number is already listed; with
        /// enable false, removes it only if found. Does nothing while the firewall is off.
        /// </summary>
        public static void OpenUdpPort(string name, int port, bool enable)
        {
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
            if (IsPortFound(fwProfile, port, out fwOpenPort))
            {
                // An existing port is left as is when enabling, so its name and settings are not
                // updated.
                if (!enable)
                    // remove port by number and protocol
                    fwProfile.GloballyOpenPorts.Remove(port,
                        NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP);
                // Returning here also covers enable false with no port found, since removing a
                // missing port throws.
                return;
            }

            // get instance of open port class
            fwOpenPort = (NetFwTypeLib.INetFwOpenPort)GetInstance("INetOpenPort");

            // modify settings
            fwOpenPort.Port = port;
            fwOpenPort.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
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
            int portNumber, out NetFwTypeLib.INetFwOpenPort port)
        {
            port = null;
            var found = false;

            // Matches on port number only, so a TCP entry with the same number also counts as
            // found and may be removed as UDP.
            var portEnum = fwProfile.GloballyOpenPorts.GetEnumerator();
            while (portEnum.MoveNext())
            {
                var currPort = portEnum.Current as NetFwTypeLib.INetFwOpenPort;
                if (currPort == null) continue;
                if (currPort.Port != portNumber) continue;
                port = currPort;
                found = true;
                break;
            }

            return found;
        }
    }
}
