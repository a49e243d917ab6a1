/*
 * Watches network traffic on the host's IPv4 addresses for configured TCP and UDP ports and turns
 * each captured item into handler calls built from XML. AddSniffer runs once per config node
 * before SetUp: it records ports and creates a SnifferDataParser that shares this class's queue
 * and auto-reset event. SetUp starts one action thread, one capture thread per address and an
 * alive timer. RunAction takes queued items one at a time and runs each created handler on its own
 * background thread. SetDown or Dispose sets the stop flag shared with the capture threads, then
 * waits only for the action thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml.Linq;
using EZEventHandler.Handlers;
using DalroLia;
using PrisaZa.EventBasedCommunication;

namespace EZEventHandler.Watchers
{
    public class SocketSniffer: IDisposable, IEventWatcher
    { 
        public string Name { get; private set; } = "Socket Sniffer";

        /// <summary>
        /// Set by the action thread as its last step. It is manual-reset so it stays signalled for
        /// Dispose once set.
        /// </summary>
        private readonly ManualResetEvent actionThreadDone;
        /// <summary>
        /// Items waiting for RunAction, which removes one item per wake-up. Each parser is given
        /// this queue together with the event when it is built.
        /// </summary>
        private readonly LockedQueue<SnifferData> bufferedActionData;
        /// <summary>
        /// Wakes RunAction. Because it is auto-reset, several Set calls made before one wait count
        /// as a single wake-up, which is why RunAction re-signals while items remain.
        /// </summary>
        private readonly AutoResetEvent processActionDataAutoEvent;
        private bool EnableLoopbackAddress;
        /// <summary>
        /// One capture thread per address, each running its own Sniffer; filled and started only in
        /// SetUp.
        /// </summary>
        private Dictionary<Thread, Sniffer> sniffersAll = new Dictionary<Thread, Sniffer>();

        private Thread actionThread;
        private System.Timers.Timer aliveTimer;
        /// <summary>
        /// Held in milliseconds; the int.MaxValue default is still a valid Timer interval.
        /// </summary>
        private int aliveInterval;
        /// <summary>
        /// Checked once per loop pass in RunAction; Dispose sets it before waking the thread, so
        /// that wake-up is taken as a stop.
        /// </summary>
        private bool stopRunAction;

        /// <summary>
        /// Shared by every capture thread; Dispose sets it to true.
        /// </summary>
        private MultithreadingControlBool sniffersStopper = new MultithreadingControlBool();

        /// <summary>
        /// Ports are kept as the configured text, so duplicates are matched by string: "80" and
        /// "080" are both added.
        /// </summary>
        private List<string> PortsTCP = new List<string>();
        private List<string> PortsUDP = new List<string>();

        /// <summary>
        /// Holds one parser per accepted node, so a port named by several nodes has several
        /// parsers.
        /// </summary>
        private List<SnifferDataParser> snifferDataParsers = new List<SnifferDataParser>(); 
        
        public static readonly Logger LOGGER = Logger.Instance;
        public static readonly string RootName = @"EZEventHandler\SocketSniffer";

        public SocketSniffer()
        {
            processActionDataAutoEvent = new AutoResetEvent(false);
            aliveInterval = int.MaxValue;
            bufferedActionData = new LockedQueue<SnifferData>();
            actionThreadDone = new ManualResetEvent(false);
        }
        
        /// <summary>
        /// Counts parsers, that is accepted nodes that have a port, not capture threads.
        /// </summary>
        public int ConfiguredSniffersCount => snifferDataParsers.Count;

        public int AliveInterval
        {
            get => aliveInterval;
            // Assigned in seconds, then stored and read back in milliseconds: setting 30 gives
            // 30000, so assigning the read value back multiplies it again.
            set { aliveInterval = 1000 * value; }
        }
        
        private void SetUpSnifferDataParsers()
        {
            foreach (var e in snifferDataParsers)
            {
                e.SetUp();
            }
        }

        public void SetUp()
        {
            // With no ports nothing starts and actionThread stays null, so Dispose skips its wait.
            if (PortsTCP.Any() || PortsUDP.Any())
            {
                // Started before the parsers are set up; with nothing queued yet, it blocks on the
                // event.
                actionThread = new Thread(RunAction);
                actionThread.Start();
                SetUpSnifferDataParsers();
                
                // find local IPv4 address
                var ips = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()).Where(x => x.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToList();
                if (EnableLoopbackAddress)
                {
                    var localIP = System.Net.IPAddress.Parse("127.0.0.1");
                    if (!ips.Any(x => Equals(x, localIP)))
                    {
                        ips.Add(localIP);
                    }
                }
                foreach (var ip in ips)
                {
                    // Every sniffer gets the full TCP and UDP port lists.
                    var sniffer = new Sniffer(ip, PortsTCP, PortsUDP);

                    // The lambda captures this iteration's sniffer and the shared stop flag.
                    var task = new Thread(x => sniffer.StartCapturingData(sniffersStopper));
                    sniffersAll.Add(task, sniffer);
                }
                foreach (var s in sniffersAll)
                {
                    s.Key.Start();
                }

                // Uses the millisecond value from AliveInterval; logging starts only after the
                // capture threads are running.
                aliveTimer = new System.Timers.Timer(AliveInterval);
                aliveTimer.Elapsed += AliveTimerElapsed;
                aliveTimer.Start();

                LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, $"Set up: {Name}");
            }
        }
        
        private void SetDownSnifferDataParsers()
        {
            foreach (var e in snifferDataParsers)
            {
                e.SetDown();
            }
        }

        public void Dispose()
        {
            // Capture threads are only signalled here, not joined; only the action thread is
            // waited for below.
            sniffersStopper.SetValue(true);
            if (aliveTimer != null)
            {
                // The timer is null when SetUp found no ports.
                aliveTimer.Stop();
                aliveTimer.Elapsed -= AliveTimerElapsed;
            }

            stopRunAction = true; // complete thread using the flag
            // Without this Set, the action thread could stay blocked in WaitOne and the wait below
            // would never return.
            processActionDataAutoEvent.Set();
            if (actionThread != null && actionThreadDone != null)
            {
                // Blocks until RunAction leaves its loop. After waking, the thread may still
                // handle one more queued item first.
                WaitHandle.WaitAll(new WaitHandle[] { actionThreadDone });
            }
        }

        public void SetDown()
        {
            // Parsers are set down before the threads they feed are stopped.
            SetDownSnifferDataParsers();
            Dispose();
            LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, $"Set down: {Name}");
        }

        private void AliveNotification()
        {
            // Only the action thread is checked; capture threads that have stopped do not suppress
            // the alert.
            if (actionThread.IsAlive)
            {
                LOGGER.Log(Logger.ALERT_ALIVE, RootName, Name);
            }
        }
        
        private void AliveTimerElapsed(object sender, ElapsedEventArgs e)
        {
            AliveNotification();
        }
        
        public void AddSniffer(XElement node)
        {
            // The node is parsed again into an XmlDocument because parsers and RunAction read
            // XmlNode attributes.
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(node.ToString());
            var xmlNode = doc.FirstChild;
            if (xmlNode != null)
            {
                var enabled = true;
                // Either spelling can disable the node. A missing attribute counts as enabled, and
                // any value other than "true" in any case, such as "yes", disables it.
                if (xmlNode.Attributes["enabled"] != null && xmlNode.Attributes["enabled"].Value.ToLower() != "true")
                {
                    enabled = false;
                }
                if (xmlNode.Attributes["Enabled"] != null && xmlNode.Attributes["Enabled"].Value.ToLower() != "true")
                {
                    enabled = false;
                }
                if (enabled)
                {
                    SnifferType snifferType;
                    // A missing or non-UDP ProtocolType, such as "tcp" or "raw", gives TCP.
                    var protocolType = xmlNode.Attributes["ProtocolType"]?.Value;
                    if (protocolType != null && protocolType.ToUpperInvariant() == "UDP")
                    {
                        snifferType = SnifferType.UDP;
                    }
                    else
                    {
                        snifferType = SnifferType.TCP;
                    }
                    var port = xmlNode.Attributes["IPPort"]?.Value;
                    // A node without IPPort creates no parser and adds no port, but it can still
                    // turn loopback on below.
                    if (!String.IsNullOrEmpty(port))
                    {
                        var parser = new SnifferDataParser(xmlNode, processActionDataAutoEvent, bufferedActionData, snifferType);
                        snifferDataParsers.Add( parser );

                        if (snifferType == SnifferType.TCP)
                        {
                            // The port lists stay unique, but a parser has already been added for
                            // the repeated port.
                            if (PortsTCP.Any(x => x == port) == false)
                            {
                                PortsTCP.Add(port);
                            }
                        }
                        else if (snifferType == SnifferType.UDP)
                        {
                            if (PortsUDP.Any(x => x == port) == false)
                            {
                                PortsUDP.Add(port);
                            }
                        }
                    }

                    // Once loopback is true, the attribute is no longer read, so no later node can
                    // switch it off.
                    if (!EnableLoopbackAddress)
                    {
                        var loopbackAddressEnabled = xmlNode.Attributes["LoopbackAddressEnabled"]?.Value;
                        if (!String.IsNullOrEmpty(loopbackAddressEnabled) && loopbackAddressEnabled.ToUpperInvariant() == "TRUE")
                        {
                            EnableLoopbackAddress = true;
                        }
                    }
                }
            }
        }
        
        private void RunAction()
        {
            while (!stopRunAction)
            {
                try
                {
                    // Blocks until a parser or Dispose signals.
                    processActionDataAutoEvent.WaitOne();
                    if (bufferedActionData.Count > 0)
                    {
                        // Removed before its actions are built, so an item whose actions fail is
                        // not handled again; the re-signal lets the items behind it follow.
                        SnifferData snifferData = bufferedActionData.Dequeue();
                        if (bufferedActionData.Count > 0)
                            processActionDataAutoEvent.Set();
                        var actions = new List<object>();

                        // The node's own class comes first; its child nodes below can add further
                        // handlers.
                        var obj = ClassFactoryNamespace.ClassFactory.CreateObject(snifferData.XmlNode);
                        if (obj != null)
                        {
                            if (actions.Contains(obj) == false)
                                actions.Add(obj);
                        }
                        else
                        {
                            // Used only for the log message, and Class is looked up before class.
                            string className = String.Empty;
                            if (snifferData.XmlNode.Attributes["Class"] != null)
                            {
                                className = snifferData.XmlNode.Attributes["Class"].Value;
                            }
                            else if (snifferData.XmlNode.Attributes["class"] != null)
                            {
                                className = snifferData.XmlNode.Attributes["class"].Value;
                            }

                            if (!string.IsNullOrEmpty(className))
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, $"Not able to create: {className} action.");
                            }
                            else
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_WARNING, $"Not able to create action without class name attribiute.");
                            }
                        }

                        if (snifferData.XmlNode.HasChildNodes)
                        {
                            // Each child node is passed to the factory; null results, and objects
                            // equal to an action already listed, are skipped.
                            foreach (System.Xml.XmlNode xe in snifferData.XmlNode.ChildNodes.Cast<System.Xml.XmlNode>())
                            {
                                var subAction = ClassFactoryNamespace.ClassFactory.CreateObject(xe);
                                if (!actions.Contains(subAction) && subAction != null)
                                    actions.Add(subAction);
                            }
                        }


                        foreach (object action in actions)
                        {
                            if (action == null)
                                throw new Exception(string.Format("Handling class {0} for {1} not found. --> {2}", snifferData.XmlNode.Attributes["Class"].Value, Name, ClassFactoryNamespace.ClassFactory.Errors));

                            // ISEHAction is tried first and receives the data with the endpoint IP
                            // and port. An IFEHPortAction receives only the data, wrapped in a
                            // PortMessage.
                            ISEHAction seHandler = action as ISEHAction;
                            if (seHandler == null)
                            {
                                IFEHPortAction feHandler = action as IFEHPortAction;
                                if (feHandler != null)
                                {
                                    // The message is set on the handler object before its thread
                                    // starts, so ProcessMessage reads this item's data.
                                    feHandler.message = new PortMessage { MessageData = snifferData.Data };
                                    // A handler that fails logs and rethrows; caught here, it does not end the process.
                                    (new Thread(() => { try { feHandler.ProcessMessage(); } catch (Exception ex) { LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex); } })
                                    { IsBackground = true }
                                    ).Start();
                                }
                                else
                                {
                                    // Objects of neither interface are logged using the node's
                                    // Class or class attribute and are skipped.
                                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, $"Action not found (missing dll file?): {(snifferData.XmlNode.Attributes["Class"] ?? snifferData.XmlNode.Attributes["class"]).Value}");
                                }
                            }
                            else
                            {
                                (new Thread(() => { try { seHandler.Process((snifferData).Data, snifferData.EndPointIp, snifferData.Port); } catch (Exception ex) { LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex); } })
                                {
                                    // Background threads do not keep the process alive, and
                                    // Dispose does not wait for them.
                                    IsBackground = true
                                }
                                ).Start();
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Any failure on this item is logged, and the loop goes back to waiting.
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, exc);
                }

                // Yields the rest of the time slice before the stop flag is checked again.
                Thread.Sleep(0);
            }
            // Releases Dispose; items still queued at this point are left unprocessed.
            actionThreadDone.Set();
        }
    }
    
    /// <summary>
    /// Numbered 0 and 1, unlike Protocol's IP values, so a cast between the two enums does not
    /// match names.
    /// </summary>
    public enum SnifferType
    {
        TCP,
        UDP
    }
}
