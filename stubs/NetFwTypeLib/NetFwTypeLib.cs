// Stand-in for NetFwTypeLib, the COM interop of the Windows Firewall (hnetcfg.dll), which can't be had
// here: only the interfaces and members FirewallManager calls, and InMemoryFirewall, a plain firewall held
// in memory (enabled, with its open ports) for where the firewall's COM classes can't be created.
using System.Collections;
using System.Collections.Generic;

namespace NetFwTypeLib
{
    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }
        INetFwOpenPorts GloballyOpenPorts { get; }
    }

    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort port);
        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
    }

    /// <summary>
    /// The machine's firewall as one process-wide object: manager, policy and profile at once.
    /// </summary>
    public class InMemoryFirewall : INetFwMgr, INetFwPolicy, INetFwProfile, INetFwOpenPorts
    {
        public static readonly InMemoryFirewall Instance = new InMemoryFirewall();

        private readonly List<INetFwOpenPort> openPorts = new List<INetFwOpenPort>();

        public INetFwPolicy LocalPolicy { get { return this; } }
        public INetFwProfile CurrentProfile { get { return this; } }
        public bool FirewallEnabled { get; set; } = true;
        public INetFwOpenPorts GloballyOpenPorts { get { return this; } }

        /// <summary>
        /// Creates the object FirewallManager names: "INetFwMgr" (the firewall) or "INetOpenPort" (a new port).
        /// </summary>
        public static object CreateInstance(string typeName)
        {
            if (typeName == "INetFwMgr") return Instance;
            if (typeName == "INetOpenPort") return new OpenPort();
            return null;
        }

        /// <summary>
        /// A port already open with the same number and protocol is replaced.
        /// </summary>
        public void Add(INetFwOpenPort port)
        {
            lock (openPorts)
            {
                openPorts.RemoveAll(x => x.Port == port.Port && x.Protocol == port.Protocol);
                openPorts.Add(port);
            }
        }

        /// <summary>
        /// Removing a port that isn't open throws, as the firewall does.
        /// </summary>
        public void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol)
        {
            lock (openPorts)
            {
                if (openPorts.RemoveAll(x => x.Port == portNumber && x.Protocol == ipProtocol) == 0)
                    throw new KeyNotFoundException("Port " + portNumber + " " + ipProtocol + " is not open.");
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (openPorts)
            {
                return openPorts.ToArray().GetEnumerator();
            }
        }

        private class OpenPort : INetFwOpenPort
        {
            public string Name { get; set; }
            public int Port { get; set; }
            public NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        }
    }
}
