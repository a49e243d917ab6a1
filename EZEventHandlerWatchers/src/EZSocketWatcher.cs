/*
 * Receives byte streams over TCP or UDP, cuts them into frames and hands each frame to handler
 * objects built from the same XML configuration. It receives as a listening server, as a client
 * that connects out and retries, or through port sniffers. Receive callbacks append bytes to
 * per-endpoint Client buffers in the shared clients list and signal prepareActionDataAutoEvent.
 * SearchForEOFCharachter then cuts frames at an end marker, at maxLength or at once, queues them
 * in bufferedActionData and signals processActionDataAutoEvent. RunAction takes the queue's head
 * and starts each handler on its own background thread, while sniffers feed that queue directly.
 * SetUp must run before Dispose, which sets the stop flags, wakes both threads and waits for them
 * before closing sockets.
 */
using EldeTro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml;
using System.Xml.Linq;
using ClassFactoryNamespace;
using EZEventHandler.Handlers;
using DalroLia;
using Timer = System.Timers.Timer;

namespace EZEventHandler.Watchers
{
    /// <summary>
    /// SetUp creates aliveTimer, which Dispose stops unconditionally, so an instance is expected to
    /// go through SetUp before Dispose or SetDown.
    /// </summary>
    public class EZSocketWatcher : IDisposable, IEventWatcher
    {
        public static readonly Logger LOGGER = Logger.Instance;

        #region Struct definition.

        /// <summary>
        /// Passed as the async state of each UDP BeginReceive so that ReceiveCallback can end that
        /// receive and start the next one on the same client.
        /// </summary>
        public class UdpState
        {
            public System.Net.Sockets.UdpClient Client;
            /// <summary>
            /// Holds the bound local endpoint; ReceiveCallback copies it into a local before
            /// EndReceive writes the sender there, so this field keeps the bound value.
            /// </summary>
            public System.Net.IPEndPoint EndPoint;
        }

        #endregion Struct definition.

        #region Privates.

        /// <summary>
        /// Source name attached to every log entry written by this class.
        /// </summary>
        public static readonly string RootName = @"EZEventHandler\SocketWatcher";

        /// <summary>
        /// Set by RunAction once its loop has ended; Dispose blocks on it.
        /// </summary>
        private readonly ManualResetEvent actionThreadDone;

        private readonly XmlNode baseXmlElement;

        /// <summary>
        /// FIFO of ActionData frames, filled by the EOF thread or by the sniffers and drained by
        /// RunAction; enqueue, peek and dequeue are done under a lock on the queue itself.
        /// </summary>
        private readonly Queue bufferedActionData;

        /// <summary>
        /// An idle client whose buffer is empty is marked for deletion after 30 seconds, but only
        /// when cutClientAfterTimeout is set.
        /// </summary>
        private readonly TimeSpan clientMaxQueuedTime;

        /// <summary>
        /// One Client per remote endpoint string ("address:port"); receive callbacks and the EOF
        /// thread share it under lock(clients).
        /// </summary>
        private readonly ClientList clients;

        private readonly ManualResetEvent eofThreadDone = new ManualResetEvent(false);

        /// <summary>
        /// Wakes the EOF thread. As an AutoResetEvent, several Sets before one wait count as one
        /// wake-up, which is why the EOF loop sets it again while a buffer still holds data.
        /// </summary>
        private readonly AutoResetEvent prepareActionDataAutoEvent;

        /// <summary>
        /// Wakes RunAction; it collapses repeated Sets the same way, so RunAction re-sets it while
        /// frames remain queued.
        /// </summary>
        private readonly AutoResetEvent processActionDataAutoEvent;

        private Thread actionThread;

        /// <summary>
        /// Milliseconds; the AliveInterval setter converts from seconds.
        /// </summary>
        private int aliveInterval;

        private Timer aliveTimer;

        /// <summary>
        /// Sequence number handed to each new Client as it is registered.
        /// </summary>
        private long clientsCounter;

        private bool cutClientAfterFirstFrame;

        private bool cutClientAfterTimeout;

        /// <summary>
        /// End markers decoded by ParseEOFChars from the EOFCharacter attribute.
        /// </summary>
        private string[] eofStrings;

        private Thread eofThread;

        private bool isConnected;

        /// <summary>
        /// Largest frame the EOF thread lets a buffer reach without a marker; -1 means no limit.
        /// </summary>
        private int maxLength;

        private Mode mode;

        private Timer reconnectTimer;

        /// <summary>
        /// Outgoing TCP connection in client mode; replaced on every successful reconnect and null
        /// after Disconnect.
        /// </summary>
        private Socket socket;

        private Socket socketListener;

        private System.Net.Sockets.UdpClient udpListener;

        /// <summary>
        /// Size of the buffer for each receive, so also the most bytes one OnDataReceived call can
        /// add.
        /// </summary>
        private int socketPacketSize;

        /// <summary>
        /// Set by Dispose; ends RunAction's loop and stops Reconnect from arming a new timer.
        /// </summary>
        private bool stopRunAction;

        private bool stopSearchForEof;

        private List<IFEHPortAction> _fehActions = new List<IFEHPortAction>();
        private List<ISEHAction> _sehActions = new List<ISEHAction>();

        /// <summary>
        /// One sniffer per local IPv4 address plus loopback, each run on its own thread in
        /// sniffersThreads.
        /// </summary>
        private List<PortSniffer> sniffers = new List<PortSniffer>();
        private List<Thread> sniffersThreads = new List<Thread>();
        /// <summary>
        /// When true, the EOF thread hands over whatever a buffer holds without looking for
        /// markers.
        /// </summary>
        private bool handleImmidiately;

        private bool enabled = true;

        private ProtocolType protocolType = ProtocolType.Tcp;

        #endregion Privates.

        /// <summary>
        /// Shared by every sniffer thread; SetUp sets it false before starting them and Dispose
        /// sets it true to stop them.
        /// </summary>
        private readonly MultithreadingControlBool sniffersStopper = 
            new MultithreadingControlBool();

        /// <summary>
        /// Sets defaults that LoadFromXml later overwrites. The XElement is reloaded into an
        /// XmlDocument whose FirstChild is the copied root element, since XElement.ToString writes
        /// no XML declaration; all attribute reads and ClassFactory calls use that node.
        /// </summary>
        public EZSocketWatcher(XElement baseXmlElement)
        {
            this.socketPacketSize = 1;
            this.processActionDataAutoEvent = new AutoResetEvent(false);
            this.prepareActionDataAutoEvent = new AutoResetEvent(false);
            this.clients = new ClientList();
            this.aliveInterval = int.MaxValue;
            this.bufferedActionData = new Queue();
            this.clientMaxQueuedTime = new System.TimeSpan(0, 0, 30);
            this.actionThreadDone = new ManualResetEvent(false);
            this.Port = string.Empty;
            this.Name = string.Empty;
            this.mode = Mode.Server;
            this.maxLength = -1;
            this.IP = string.Empty;
            var newXml = new XmlDocument();
            newXml.LoadXml(baseXmlElement.ToString());
            this.baseXmlElement = newXml.FirstChild;
        }

        /// <summary>
        /// The setter takes seconds and stores milliseconds, e.g. 60 becomes 60000, which SetUp
        /// hands to the alive timer; the product must fit in an int.
        /// </summary>
        public int AliveInterval
        {
            get { return this.aliveInterval; }
            set { this.aliveInterval = 1000 * value; }
        }

        /// <summary>
        /// False when either the enabled or Enabled attribute holds anything but "true"; a disabled
        /// watcher opens no socket but still runs its worker threads and alive timer.
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
        }

        public string IP 
        {
            get;
            private set;
        }

        public bool EnablePortOnFirewall 
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// LoadFromXml overwrites this only when EnableSniffing parses as a bool, so a value set
        /// before SetUp survives a missing attribute.
        /// </summary>
        public bool SniffingEnabled
        {
            get;
            set;
        }

        public string Port
        {
            get;
            private set;
        }

        /// <summary>
        /// Accept callback for the TCP listener: registers the new peer, starts its receive chain
        /// and then re-arms the accept, so one accept is pending at a time.
        /// </summary>
        public void OnClientConnect(IAsyncResult asyn)
        {
            try
            {
                // Once Dispose has closed the listener this throws ObjectDisposedException, which
                // is only logged.
                var newClient = this.socketListener.EndAccept(asyn);
                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, RootName, string.Format("New client connected from {0}", newClient.RemoteEndPoint));
                }

                lock (clients)
                {
                    clientsCounter++;
                    // The remote endpoint string is the key OnDataReceived and WaitForData later
                    // use to find this client.
                    clients.Add(new Client(newClient.RemoteEndPoint.ToString(), DateTime.Now, clientsCounter));
                }

                // Starts the per-socket receive chain; each completed receive issues the next one.
                this.WaitForData(newClient);
            }
            catch (ObjectDisposedException)
            {
                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, RootName, "Socket is closed");
                }
            }
            catch (SocketException sEx)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, sEx);
            }
            catch (Exception ex)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
            }

            try
            {
                // Re-armed whether or not the accept above succeeded, so one failed client does
                // not stop the listener; after the listener is closed this throws and the chain
                // ends.
                this.socketListener.BeginAccept(this.OnClientConnect, null);
            }
            catch (SocketException socketException)
            {                
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, socketException);
            }
            catch (ObjectDisposedException objectException)
            {
                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, RootName, objectException);
                }
            }
            catch (Exception exception)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, exception);
            }
        }

        /// <summary>
        /// Receive callback for a TCP socket: ends the pending receive, appends the bytes to that
        /// endpoint's Client buffer, wakes the EOF thread and, through WaitForData, starts the next
        /// receive. Any failure marks the client for deletion and, in client mode, starts
        /// reconnecting.
        /// </summary>
        public void OnDataReceived(IAsyncResult asyn)
        {
            // Initialised so the catch blocks can still do a lookup, which finds nothing, if the
            // failure happens before the endpoint is read.
            var clientEndpoint = string.Empty;
            try
            {

                var theSockId = (CSocketPacket)asyn.AsyncState;
                clientEndpoint = theSockId.ThisSocket.RemoteEndPoint.ToString();
                // Number of bytes received; zero means the peer closed its side.
                var iRx = theSockId.ThisSocket.EndReceive(asyn);
                lock (this.clients)
                {
                    // A client cut after the timeout is no longer listed: what it sends is dropped
                    // and its socket closed below, as when the peer closes.
                    if (this.clients.GetClient(clientEndpoint) == null) iRx = 0;
                }
                if (iRx > 0)
                {
                    lock (this.clients)
                    {
                        var client = this.clients.GetClient(clientEndpoint);
                        // Only the first iRx bytes of the packet buffer are valid, e.g. with
                        // SocketPacketSize 1024 and 10 bytes received, a 10-byte copy is stored.
                        var buffer = new byte[iRx];
                        Array.Copy(theSockId.DataBuffer, buffer, iRx);

                        client.AddData(buffer);
                        // When no encoding is configured, the logged message is null; the stored
                        // bytes are unaffected.
                        var receivedMessage = AppConfiguration.Encoding?.GetString(buffer);
                        if (LOGGER.IsLogToFile)
                        {
                            LogToFile(
                                string.Format(
                                    "Data received from {0}: {1}",
                                    clientEndpoint,
                                    receivedMessage
                                ));
                        }
                        if (LOGGER.IsDebugLogToFile)
                        {
                            LogToFileDebug(
                                string.Format(
                                    "Data received from {0}: {1}",
                                    clientEndpoint,
                                    receivedMessage
                                    ));
                        }
                    }

                    // Set after the clients lock is released, because the EOF thread takes that
                    // same lock on waking.
                    this.prepareActionDataAutoEvent.Set();
                }

                // The socket is closed after the first frame when CutClientAfterFirstFrame is set,
                // when the peer closed (zero bytes), or when it was cut after the timeout. The
                // following WaitForData on the closed socket then ends in its
                // ObjectDisposedException branch, which flags the client for deletion.
                if ((iRx > 0 && this.cutClientAfterFirstFrame) || iRx <= 0)
                {
                    theSockId.ThisSocket.Shutdown(SocketShutdown.Both);

                    if (theSockId.ThisSocket.Connected)
                    {
                        theSockId.ThisSocket.Disconnect(true);
                    }

                    theSockId.ThisSocket.Close();
                }

                this.WaitForData(theSockId.ThisSocket);
            }
            catch (ObjectDisposedException)
            {
                lock (this.clients)
                {
                    // A client cut after the timeout is no longer listed.
                    var client = this.clients.GetClient(clientEndpoint);
                    if (client != null) client.MarkForDeletion = true;
                }

                if (LOGGER.IsLogToFile)
                {
                    LogToFile(
                        string.Format(
                            "Client {0} disconnected.",
                            clientEndpoint));
                }

                // In client mode this socket is the only connection, so Reconnect closes it and
                // starts the five-second retry timer.
                if (this.mode == Mode.Client)
                {
                    this.Reconnect();
                }
            }
            catch (SocketException ex)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                lock (clients)
                {
                    var client = this.clients.GetClient(clientEndpoint);
                    if (client != null) client.MarkForDeletion = true;
                }
                if (this.mode == Mode.Client)
                {
                    this.Reconnect();
                }
            }
            catch(Exception ex)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                lock (clients)
                {
                    var client = this.clients.GetClient(clientEndpoint);
                    if (client != null) client.MarkForDeletion = true;
                }
                if (this.mode == Mode.Client)
                {
                    this.Reconnect();
                }
            }
        }

        /// <summary>
        /// Starts one receive on the socket with a new buffer of socketPacketSize bytes; the
        /// CSocketPacket carries buffer and socket to OnDataReceived. With the default size of 1,
        /// each callback brings one byte and wakes the EOF thread once per byte.
        /// </summary>
        public void WaitForData(System.Net.Sockets.Socket soc)
        {
            try
            {
                var workerCallBack = new AsyncCallback(this.OnDataReceived);

                var theSocPkt = new CSocketPacket { DataBuffer = new byte[this.socketPacketSize], ThisSocket = soc };

                soc.BeginReceive(theSocPkt.DataBuffer, 0, theSocPkt.DataBuffer.Length, SocketFlags.None, workerCallBack, theSocPkt);
            }
            catch (SocketException se)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, se);
                lock (this.clients)
                {
                    this.clients.GetClient(soc.RemoteEndPoint.ToString()).MarkForDeletion = true;
                }

                if (this.mode == Mode.Client)
                {
                    this.isConnected = false;
                    this.Reconnect();
                }
            }
            catch (ObjectDisposedException)
            {
                lock (this.clients)
                {
                    this.clients.GetClient(soc.RemoteEndPoint.ToString()).MarkForDeletion = true;
                }
                if (this.mode == Mode.Client)
                {
                    this.isConnected = false;
                }

                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, RootName, string.Format("Client {0} disconnected.", soc.RemoteEndPoint));
                }
            }
            catch (Exception e)
            {
                lock (this.clients)
                {
                    this.clients.GetClient(soc.RemoteEndPoint.ToString()).MarkForDeletion = true;
                }
                if (this.mode == Mode.Client)
                {
                    this.isConnected = false;
                }
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, e);
            }

        }

        /// <summary>
        /// Shutdown order matters: stop flags are set and both worker threads woken before waiting
        /// for them, and only then are sockets closed, so no thread is left blocked on an event.
        /// </summary>
        public void Dispose()
        {
            // Every sniffer thread polls this shared flag.
            this.sniffersStopper.SetValue(true);

            this.aliveTimer.Stop();
            this.aliveTimer.Elapsed -= this.AliveTimerElapsed;
            this.stopSearchForEof = true;
            this.stopRunAction = true;
            // Both worker threads may be blocked in WaitOne; these Sets let them run once more,
            // see the stop flags and exit, without which the waits below would last until new data
            // arrived.
            this.prepareActionDataAutoEvent.Set();
            this.processActionDataAutoEvent.Set();

            // In sniffing mode eofThread is never created, so this wait is skipped.
            if (this.eofThread != null && this.eofThreadDone != null)
            {
                WaitHandle.WaitAll(new WaitHandle[] { this.eofThreadDone });
            }
            if (this.actionThread != null && this.actionThreadDone != null)
            {
                WaitHandle.WaitAll(new WaitHandle[] { this.actionThreadDone });
            }            
            // Closing the listener completes its pending BeginAccept, whose EndAccept then throws
            // ObjectDisposedException. Shutdown, Disconnect and Close each sit in their own try so
            // a failure in one step still lets the next run.
            if(socketListener!=null)
            {
                try
                {
                    this.socketListener.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                }
                try
                {
                    if (this.socketListener.Connected)
                    {
                        this.socketListener.Disconnect(false);
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                }
                try
                {
                    this.socketListener.Close();
                }
                catch (Exception ex)
                {
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                }
            }
            // The UDP listener is closed too, and in client mode the reconnect timer is stopped and
            // the socket shut down: its pending receive then closes it, and Reconnect sees the stop.
            this.udpListener?.Close();
            this.reconnectTimer?.Stop();
            try
            {
                this.socket?.Shutdown(SocketShutdown.Both);
            }
            catch (Exception ex)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Same as Dispose, plus an info entry naming the watcher.
        /// </summary>
        public void SetDown()
        {
            this.Dispose();
            LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, "Set down: " + this.Name);
        }

        /// <summary>
        /// Loads the configuration, then starts either the socket path (connection or listener, EOF
        /// thread, action thread) or the sniffers with only the action thread, and in both cases
        /// the alive timer. Call it once per instance.
        /// </summary>
        public void SetUp()
        {
            // Runs first because every step below reads its fields; a missing required attribute
            // throws here before any thread starts.
            this.LoadFromXml();

            if (!SniffingEnabled)
            {
                if (this.enabled)
                {
                    int port = 0;
                    // The firewall is asked to open the port only when IPPort parses as an
                    // integer.
                    if(int.TryParse(this.Port, out port))
                    {
                        FirewallManager.OpenPort("EZEventHandler", port, EnablePortOnFirewall, this.protocolType);
                    }
                    switch (this.mode)
                    {
                        case Mode.Client:
                            this.InitializeInClientMode();
                            break;
                        case Mode.Server:
                            this.InitializeInServerMode();
                            break;
                    }
                }

                // Both threads start even when the watcher is disabled, so alive alerts keep being
                // logged for it.
                this.eofThread = new Thread(this.SearchForEOFCharachter);
                this.eofThread.Start();

                this.actionThread = new Thread(this.RunAction);
                this.actionThread.Start();

                this.aliveTimer = new Timer(this.AliveInterval);
                this.aliveTimer.Elapsed += this.AliveTimerElapsed;
                this.aliveTimer.Start();

                LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, "Set up: " + this.Name);
            }
            else
            {
                // Cleared so sniffers start running, even after an earlier Dispose left it true.
                sniffersStopper.SetValue(false);

                // One sniffer per IPv4 address of this host plus loopback. Sniffers get
                // processActionDataAutoEvent and bufferedActionData directly, bypassing the
                // clients list and the EOF thread.
                var ips = Dns.GetHostAddresses(Dns.GetHostName()).Where(x => x.AddressFamily == AddressFamily.InterNetwork).ToList();
                ips.Add(IPAddress.Parse("127.0.0.1"));
                foreach (var ip in ips)
                {
                    var sniffer = new PortSniffer(ip, this.Port, processActionDataAutoEvent,
                        bufferedActionData, eofStrings, maxLength, this.handleImmidiately);

                    this.sniffers.Add(sniffer);
                    // Each lambda captures its own loop iteration's sniffer, so every thread runs
                    // a different one.
                    this.sniffersThreads.Add(new Thread(x => sniffer.StartCapturingData(this.sniffersStopper)));
                }

                this.actionThread = new Thread(this.RunAction);
                this.actionThread.Start();

                foreach (var thread in this.sniffersThreads)
                {
                    thread.Start();
                }

                this.aliveTimer = new Timer(this.AliveInterval);
                this.aliveTimer.Elapsed += this.AliveTimerElapsed;
                this.aliveTimer.Start();

                LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, "Set up as sniffer: " + this.Name);
            }
        }

        /// <summary>
        /// True only when both arrays have the same length and every byte matches. The empty loop
        /// stops at the first mismatch, e.g. {0x0D,0x0A} against {0x0D,0x0B} stops at i = 1, so i
        /// never reaches the length; two empty arrays match.
        /// </summary>
        private static bool Compare(byte[] bytes1, byte[] bytes2)
        {
            bool match = false;
            if (bytes1.Length == bytes2.Length)
            {
                int i = 0;
                for (; i < bytes1.Length && bytes1[i] == bytes2[i]; i++)
                {
                }

                if (i == bytes2.Length)
                {
                    match = true;
                }
            }
            return match;
        }            
        /// <summary>
        /// Finds the first position at or after startIndex where the whole pattern occurs in the
        /// client's buffer, or -1. Any exception during the search is logged and also gives -1.
        /// </summary>
        private static long IndexOf(Client client, byte[] bytes, long startIndex)
        {
            if (LOGGER.IsDebugLogToFile)
            {
                LogToFileDebug(string.Format("Matching the following character pattern {0} in {1}",
                    BitConverter.ToString(bytes),
                    BitConverter.ToString(client.Buffer.ToArray())));
            }
            try
            {
                if (bytes == null || bytes.Length == 0)
                {
                    return -1;
                }

                // Returns -1 when the start is at or past the buffer's last index.
                if (startIndex >= client.Buffer.Count - 1)
                {
                    return -1;
                }

                if (client.Buffer.Count < bytes.Length)
                {
                    if (LOGGER.IsDebugLogToFile)
                    {
                        LogToFileDebug(string.Format("Pattern was not found in {0}",
                            client.RemoteEndPoint));
                    }
                    return -1;
                }

                var index = -1;
                // Jumps to each occurrence of the pattern's first byte, then checks the full slice
                // there. E.g. buffer "AB\r\nC" and pattern "\r\n": the first '\r' is at 2, 2 + 2
                // fits in 5 bytes, the slice matches, and 2 is returned.
                while (
                    (index = client.Buffer.IndexOf(bytes[0], (int)startIndex)) >= 0
                    )
                {
                    // A candidate running past the buffer end cannot match, and any later one
                    // would run further past, so the search stops.
                    if (index + bytes.Length > client.Buffer.Count)
                    {
                        break;
                    }

                    var subArray = client.Buffer.GetRange(index, bytes.Length).ToArray();
                    if (Compare(bytes, subArray))
                    {
                        if (LOGGER.IsDebugLogToFile)
                        {
                            LogToFileDebug(string.Format("Found the pattern on the position {0} in {1}",
                            index, client.RemoteEndPoint));
                        }
                        return index;
                    }
                    // Restarts just after the failed candidate, so overlapping occurrences are
                    // still found.
                    startIndex = index + 1;
                }
                if (LOGGER.IsDebugLogToFile)
                {
                    LogToFileDebug(string.Format("Pattern was not found in {0}",
                        client.RemoteEndPoint));
                }
                return -1;
            }
            catch (Exception ex)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
            }

            return -1;
        }
        /// <summary>
        /// Tries every end marker and returns the earliest position found, with that marker's bytes
        /// in eofBytes so the caller can include the marker in the frame. E.g. markers "\r\n" and
        /// "\n" on buffer "ab\r\n": "\r\n" is found at 2 and "\n" at 3, so 2 is returned with the
        /// "\r\n" bytes.
        /// </summary>
        private static long IndexOf(Client client, IEnumerable<string> eofList, long startIndex, ref byte[] eofBytes)
        {
            long smallest = -1;
            foreach (var eofString in eofList)
            {
                var eofStringBytes = AppConfiguration.Encoding?.GetBytes(eofString);
                var index = IndexOf(client, eofStringBytes, startIndex);
                if (index >= 0)
                {
                    // The strict comparison keeps the earlier marker in the list when two start at
                    // the same index.
                    if (smallest != -1 && smallest > index || smallest == -1)
                    {
                        smallest = index;
                        eofBytes = eofStringBytes;
                    }
                }
            }

            return smallest;
        }

        private static void LogToFile(string logMessage)
        {
            LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, RootName, logMessage);
        }
        private static void LogToFileDebug(string logMessage)
        {
            LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, RootName, logMessage);
        }
        /// <summary>
        /// Decodes the EOFCharacter attribute into marker strings: segments are split on '|', text
        /// inside &lt;...&gt; becomes one character and other characters are taken literally. E.g.
        /// "&lt;CR&gt;&lt;LF&gt;|;" gives "\r\n" and ";", and "&lt;13&gt;" gives '\r'.
        /// </summary>
        private static string[] ParseEOFChars(string xmlEOFChar)
        {
            var eofCharList = new ArrayList();
            bool eofParse = false;
            string tmpChar = string.Empty;
            string eofChar = string.Empty;
            string[] eofCharArray = xmlEOFChar.Split('|');
            foreach (var eofChars in eofCharArray)
            {
                for (int i = 0; i < eofChars.Length; i++)
                {
                    char currentChar = eofChars[i];

                    switch (currentChar)
                    {
                        case '<':
                            // A nested '<' or a '>' with no open '<' aborts SetUp with this
                            // exception.
                            if (eofParse == true)
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, "Configuration EOFCharacter format error.");
                                throw new Exception("Parsing error");
                            }
                            eofParse = true;
                            break;
                        case '>':

                            if (eofParse != true)
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, "Configuration EOFCharacter format error.");
                                throw new Exception("Parsing error");
                            }
                            eofParse = false;

                            switch (tmpChar)
                            {
                                case "CR":
                                    eofChar += '\r';
                                    break;

                                case "LF":
                                    eofChar += '\n';
                                    break;

                                default:
                                    // Any other token must be a decimal value from 0 to 255;
                                    // otherwise byte.Parse throws and SetUp fails.
                                    var byteChar = byte.Parse(tmpChar);
                                    eofChar += ((char)byteChar).ToString();
                                    break;
                            }
                            tmpChar = string.Empty;
                            break;
                        default:
                            if (eofParse)
                            {
                                tmpChar += currentChar.ToString();
                            }
                            else
                            {
                                eofChar += currentChar.ToString();
                            }
                            break;
                    }
                }

                eofCharList.Add(eofChar);
                eofChar = string.Empty;
            }
            // Turns the untyped ArrayList into the string[] that eofStrings holds.
            return (string[])eofCharList.ToArray(Type.GetType("System.String"));
        }

        private void AliveNotification()
        {
            // The alive alert is logged only when both worker threads are running. In sniffing
            // mode eofThread is never created, so only the action thread counts.
            if ((this.SniffingEnabled || this.eofThread.IsAlive) && this.actionThread.IsAlive)
            {
                LOGGER.Log(Logger.ALERT_ALIVE, RootName, this.Name);
            }
        }

        private void AliveTimerElapsed(object sender, ElapsedEventArgs e)
        {
            this.AliveNotification();
        }

        /// <summary>
        /// Opens a blocking TCP connection to IP:Port and registers the server's endpoint as a
        /// client, so OnDataReceived finds a buffer for the received data. Failures only clear
        /// isConnected and log.
        /// </summary>
        private void ConnectToClient()
        {
            if (this.protocolType == ProtocolType.Udp)
            {
                // Thrown outside the try, so it reaches the caller; from SetUp it aborts the
                // setup.
                throw new Exception("UDP protocol is not supported it Client mode.");
            }
            try
            {
                this.socket = new Socket(
                    AddressFamily.InterNetwork,
                    SocketType.Stream,
                    ProtocolType.Tcp);
                // IP must be a literal address for IPAddress.Parse and Port an integer; both come
                // from LoadFromXml.
                this.socket.Connect(
                    new IPEndPoint(
                        IPAddress.Parse(this.IP),
                        Convert.ToInt32(this.Port)));
                this.isConnected = true;
                lock (this.clients)
                {
                    this.clientsCounter++;
                    this.clients.Add(
                        new Client(
                            this.socket.RemoteEndPoint.ToString(),
                            DateTime.Now,
                            this.clientsCounter));
                }
                LOGGER.Log(Logger.CODE_DEFAULT_SUCCESS, RootName, "Connected to server", EventLogEntryType.SuccessAudit);
            }
            catch (SocketException se)
            {
                this.isConnected = false;
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, se);
            }
            catch (ObjectDisposedException ode)
            {
                this.isConnected = false;
                if (LOGGER.IsLogToFile)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, RootName, ode);
                }
            }
            catch (Exception ex)
            {
                this.isConnected = false;
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
            }
        }

        /// <summary>
        /// Closes and forgets the outgoing socket, so the next connect attempt creates a new one.
        /// </summary>
        private void Disconnect()
        {
            if (this.socket != null)
            {
                this.socket.Close();
                this.socket = null;
            }

            this.isConnected = false;
        }

        /// <summary>
        /// One synchronous attempt during SetUp; on failure retries move to the timer instead of
        /// failing SetUp.
        /// </summary>
        private void InitializeInClientMode()
        {
            this.ConnectToClient();

            if (this.isConnected)
            {
                this.WaitForData(this.socket);
            }
            else
            {
                this.Reconnect();
            }
        }

        /// <summary>
        /// Starts the server side: for UDP one pending receive on all interfaces, for TCP a
        /// listener with one pending accept. The callbacks keep these chains going.
        /// </summary>
        private void InitializeInServerMode()
        {
            try
            {
                if (this.protocolType == ProtocolType.Udp)
                {
                    IPEndPoint ipep = new IPEndPoint(IPAddress.Any, int.Parse(this.Port));
                    // Kept in udpListener so Dispose can close it; closing it ends the receive
                    // chain.
                    System.Net.Sockets.UdpClient newsock = this.udpListener = new System.Net.Sockets.UdpClient(ipep);
                    var state = new UdpState();
                    state.EndPoint = ipep;
                    state.Client = newsock;
                    newsock.BeginReceive(new AsyncCallback(this.ReceiveCallback), state);
                }
                else
                {
                    this.socketListener = new Socket(
                            AddressFamily.InterNetwork,
                            SocketType.Stream,
                            ProtocolType.Tcp);

                    this.socketListener.Bind(new IPEndPoint(IPAddress.Any, int.Parse(this.Port)));
                    // Up to 4 connections may wait in the backlog before being accepted.
                    this.socketListener.Listen(4);
                    this.socketListener.BeginAccept(this.OnClientConnect, null);
                }

                LOGGER.Log(Logger.CODE_DEFAULT_INFO, RootName, string.Format("Socket listener started {0}, {1}", this.Port, this.protocolType));
                
            }
            catch (SocketException se)
            {
                // Only socket errors, such as a port already in use, are caught; the watcher then
                // runs with no listener. A non-numeric IPPort throws FormatException out of SetUp.
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, se);
            }
        }
        /// <summary>
        /// Reads every setting from the root element. Name, IPPort, HandleImmidiately,
        /// EOFCharacter, Length and SocketPacketSize are required, and AddressIP too in client
        /// mode; a missing one throws a NullReferenceException and a bad value a parse exception.
        /// </summary>
        private void LoadFromXml()
        {
            this.Name = this.baseXmlElement.Attributes["Name"].Value;
            // Reset on each load, so client mode holds only while ClientMode says "true" (any
            // case).
            this.mode = Mode.Server;
            if (this.baseXmlElement.Attributes["ClientMode"] != null &&
                this.baseXmlElement.Attributes["ClientMode"].Value.ToLower() == "true")
            {
                this.mode = Mode.Client;
                this.IP = this.baseXmlElement.Attributes["AddressIP"].Value;
            }

            if (this.baseXmlElement.Attributes["ProtocolType"] != null)
            {
                // Enum.Parse by name and case-sensitive, e.g. "Udp"; an unknown name throws
                // ArgumentException.
                this.protocolType = (ProtocolType)Enum.Parse(typeof(ProtocolType), this.baseXmlElement.Attributes["ProtocolType"].Value);
            }


            // Both spellings are checked, and either one holding anything but "true" (any case)
            // disables the watcher.
            this.enabled = true;
            if (this.baseXmlElement.Attributes["enabled"] != null)
            {
                if (this.baseXmlElement.Attributes["enabled"].Value.ToLower() != "true")
                {
                    this.enabled = false;
                }
            }
            if (this.baseXmlElement.Attributes["Enabled"] != null)
            {
                if (this.baseXmlElement.Attributes["Enabled"].Value.ToLower() != "true")
                {
                    this.enabled = false;
                }
            }

            this.Port = this.baseXmlElement.Attributes["IPPort"].Value;
            if (this.baseXmlElement.Attributes["EnablePortOnFirewall"] != null)
            {
                if (this.baseXmlElement.Attributes["EnablePortOnFirewall"].Value.ToLower() == "true")
                {
                    this.EnablePortOnFirewall = true;
                }
            }
            

            this.handleImmidiately = bool.Parse(this.baseXmlElement.Attributes["HandleImmidiately"].Value);
            this.eofStrings = ParseEOFChars(
                this.baseXmlElement.Attributes["EOFCharacter"].Value);
            this.maxLength = int.Parse(this.baseXmlElement.Attributes["Length"].Value);
            this.socketPacketSize = int.Parse(this.baseXmlElement.Attributes["SocketPacketSize"].Value);

            // A missing or invalid value is logged and leaves the flag as it was, false for a new
            // instance.
            try
            {
                this.cutClientAfterFirstFrame = bool.Parse(this.baseXmlElement.Attributes["CutClientAfterFirstFrame"].Value);
            }
            catch (Exception e)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, "LoadFromXml.cutClientAfterFirstFrame: " + e.Message);
            }

            try
            {
                this.cutClientAfterTimeout = bool.Parse(this.baseXmlElement.Attributes["CutClientAfterTimeout"].Value);
            }
            catch (Exception e)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, "LoadFromXml.cutClientAfterTimeout: " + e.Message);
            }

            // TryParse on a missing attribute (null) returns false, so SniffingEnabled keeps its
            // current value.
            if (bool.TryParse(baseXmlElement.Attributes["EnableSniffing"]?.Value, out var sniff))
            {
                this.SniffingEnabled = sniff;
            }
        }

        /// <summary>
        /// UDP receive callback: each datagram is appended to the buffer of the Client keyed by its
        /// sender's endpoint, creating that Client on first contact, and the EOF thread is woken;
        /// the next receive is then started with the same state.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            System.Net.Sockets.UdpClient c = ((UdpState)(ar.AsyncState)).Client;
            // A local copy: EndReceive replaces it with the sender's endpoint, so state.EndPoint
            // keeps the bound address.
            IPEndPoint ip = ((UdpState)(ar.AsyncState)).EndPoint;
            try
            {
                byte[] indata = c.EndReceive(ar,ref ip);

                LogToFile(string.Format("Data received from {0}: {1} bytes",
                                 ip.ToString(),
                                 indata.Length));

                lock (clients)
                {
                    // Each sender "address:port" gets its own buffer, so datagrams from different
                    // senders never mix in one frame.
                    var client = this.clients.GetClient(ip.ToString());

                    if (client == null)
                    {
                        client = new Client(ip.ToString(), DateTime.Now, this.clientsCounter);
                        this.clientsCounter++;
                        this.clients.Add(client);
                    }

                    client.AddData(indata);
                    this.prepareActionDataAutoEvent.Set();
                }
                if (LOGGER.IsDebugLogToFile)
                {
                    var receivedMessage = AppConfiguration.Encoding?.GetString(indata);
                    LogToFileDebug(
                        string.Format(
                            "Data received from {0}: {1}",
                            ip.ToString(),
                            receivedMessage));
                }
                
            }
            catch (ObjectDisposedException)
            {
                // The listener was closed by SetDown.
                return;
            }
            catch (Exception e)
            {
                LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, e);
            }
            // Re-armed after every datagram and after any error except disposal, so one failing
            // datagram does not stop reception.
            c.BeginReceive(new AsyncCallback(ReceiveCallback), ar.AsyncState);
        }

        /// <summary>
        /// Closes the current connection and, unless Dispose has run, starts a timer that retries
        /// ConnectToClient every 5 seconds.
        /// </summary>
        private void Reconnect()
        {
            this.Disconnect();
            if (this.stopRunAction) return;
            this.reconnectTimer = new Timer();
            this.reconnectTimer.Elapsed += this.ReconnectTimerElapsed;
            this.reconnectTimer.Interval = 5000;
            this.reconnectTimer.Start();
        }

        /// <summary>
        /// Each tick makes one blocking connect attempt; on success the timer is torn down and the
        /// receive chain restarts on the new socket.
        /// </summary>
        private void ReconnectTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is disabled during the blocking connect so that attempts do not overlap.
            // It is re-enabled only on failure, unless the watcher was set down meanwhile.
            this.reconnectTimer.Enabled = false;
            this.ConnectToClient();
            if (this.stopRunAction)
            {
                // Set down during this attempt: its connection is closed and no attempt follows.
                this.Disconnect();
            }
            else if (this.isConnected)
            {
                this.reconnectTimer.Stop();
                this.reconnectTimer.Elapsed -= this.ReconnectTimerElapsed;
                this.reconnectTimer.Dispose();
                this.WaitForData(this.socket);
            }
            else
            {
                this.reconnectTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Action loop: waits for a frame, builds the handler objects anew for it, starts each on a
        /// background thread, then removes the frame from the queue.
        /// </summary>
        private void RunAction()
        {
            while (this.stopRunAction == false)
            {
                try
                {
                    this.processActionDataAutoEvent.WaitOne();

                    // Wake-ups without data, such as the Set from Dispose, fall through to the
                    // stop-flag check.
                    if (this.bufferedActionData.Count <= 0)
                    {
                        continue;
                    }
                    ActionData actionData;
                    lock (this.bufferedActionData)
                    {
                        // Peek rather than Dequeue: the frame stays at the head until all handlers
                        // are started, and an exception before the Dequeue below leaves it to be
                        // tried again on the next signal.
                        actionData = (ActionData)this.bufferedActionData.Peek();
                    }

                    var objectList = new List<object>();

                    // New handler instances are created for every frame, from the root element and
                    // then each child node; Contains uses Equals, so an object already in the list
                    // is not added twice.
                    var obj = ClassFactory.CreateObject(this.baseXmlElement);
                    if (obj != null)
                    {
                        if (!objectList.Contains(obj))
                        {
                            objectList.Add(obj);
                        }
                    }
                    else
                    {
                        // A failure on the root is only logged; handlers built from child nodes
                        // still run.
                        var className = string.Empty;
                        if (this.baseXmlElement.Attributes["Class"] != null)
                        {
                            className = this.baseXmlElement.Attributes["Class"].Value;
                        }
                        else if (this.baseXmlElement.Attributes["class"] != null)
                        {
                            className = this.baseXmlElement.Attributes["class"].Value;
                        }

                        if (!string.IsNullOrEmpty(className))
                        {
                            LOGGER.Log(Logger.CODE_DEFAULT_ERROR, string.Format("Not able to create: {0} action.", className));
                        }
                        else
                        {
                            LOGGER.Log(
                                Logger.CODE_DEFAULT_WARNING,
                                string.Format(
                                    "Not able to create action without class name attribiute."));
                        }
                    }

                    if (this.baseXmlElement.HasChildNodes)
                    {
                        foreach (XmlNode node in this.baseXmlElement.ChildNodes.Cast<XmlNode>())
                        {
                            obj = ClassFactory.CreateObject(node);

                            if (!objectList.Contains(obj) && obj != null)
                            {
                                objectList.Add(obj);
                            }
                        }
                    }

                    foreach (var instance in objectList)
                    {
                        if (instance == null)
                        {
                            throw new Exception(
                                string.Format(
                                    "Handling class {0} for {1} not found. --> {2}",
                                    this.baseXmlElement.Attributes["Class"].Value,
                                    this.Name,
                                    ClassFactory.Errors
                                ));
                        }

                        // ISEHAction is tried first, so an object implementing both interfaces
                        // gets only Process.
                        var sehAction = instance as ISEHAction;
                        if (sehAction == null)
                        {
                            var fehPortAction = instance as IFEHPortAction;
                            if (fehPortAction != null)
                            {
                                // The frame is set on the instance before its thread starts, and
                                // each frame gets its own instance.
                                fehPortAction.message = new PortMessage { MessageData = actionData.Data };
                                // A handler that fails logs and rethrows; caught here, it does not end the process.
                                new Thread(() => { try { fehPortAction.ProcessMessage(); } catch (Exception ex) { LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex); } }) { IsBackground = true }.Start();
                            }
                            else
                            {
                                // Reached when the object implements neither interface.
                                EldeTro.Logging.LogError($"Action not found (missing dll file?): {this.baseXmlElement.Attributes["Class"].Value}");
                            }
                            continue;
                        }

                        // The lambda captures actionData and sehAction from this iteration, and
                        // Port as it is read when the thread runs. A failing handler is caught as above.
                        new Thread(() => { try { sehAction.Process(actionData.Data, actionData.EndPointIp, Port); } catch (Exception ex) { LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex); } }) { IsBackground = true }.Start();
                    }

                    lock (this.bufferedActionData)
                    {
                        this.bufferedActionData.Dequeue();
                    }

                    // Because the event collapses repeated Sets, re-signalling after each Dequeue
                    // lets every queued frame be handled, e.g. three frames queued during one
                    // handling leave one pending signal but are still drained one by one.
                    if (this.bufferedActionData.Count > 0)
                    {
                        this.processActionDataAutoEvent.Set();
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Log(Logger.CODE_DEFAULT_ERROR, RootName, ex);
                }

                // Yields the rest of the time slice before the next wait.
                Thread.Sleep(0);
            }

            // Lets Dispose's wait on actionThreadDone return.
            this.actionThreadDone.Set();
        }

        /// <summary>
        /// Framing loop: on each wake it walks every client under the clients lock, cuts at most
        /// one frame per client from the front of its buffer, and queues it for RunAction. Receive
        /// callbacks block on that lock until the pass ends.
        /// </summary>
        private void SearchForEOFCharachter()
        {
            while (this.stopSearchForEof == false)
            {
                var eofPosition = (long)-1;
                
                this.prepareActionDataAutoEvent.WaitOne();
                lock (this.clients)
                {
                    // The list is sorted with its own ordering before each pass, so the visiting
                    // order comes from ClientList and Client.
                    this.clients.Sort();
                    for (var i = 0; i < this.clients.Count; i++)
                    {
                        var client = this.clients[i];

                        // An empty buffer has nothing to frame; it is only checked for the idle
                        // timeout.
                        if (client.Buffer.Count <= 0)
                        {
                            if (this.cutClientAfterTimeout && client.WaitingMoreThen(this.clientMaxQueuedTime))
                            {
                                LOGGER.Log(Logger.CODE_DEFAULT_WARNING, RootName, string.Format("Forcing markForDeletion for endpoint {0}", client.RemoteEndPoint), EventLogEntryType.Warning);
                                client.MarkForDeletion = true;
                            }

                            continue;
                        }
                        
                        byte[] eofBytes = null;
                        if(!this.handleImmidiately)
                        {
                            if (this.eofStrings != null && this.eofStrings.Length > 0)
                            {
                                // Markers are searched from the start of the buffer, since earlier
                                // frames have already been cut off its front.
                                eofPosition = IndexOf(client, this.eofStrings, 0, ref eofBytes);
                            }
                        }

                        // With handleImmidiately the whole buffer is taken at once; otherwise a
                        // frame is cut when an end marker is found or the buffer reaches
                        // maxLength. A negative maxLength sets no limit, so a frame without a
                        // marker waits for it.
                        if (handleImmidiately || (this.maxLength >= 0 && client.Buffer.Count >= this.maxLength || eofPosition >= 0))
                        {
                            int dataLen;
                            if(this.handleImmidiately)
                            {
                                dataLen = client.GetDataLen();
                            }
                            else if (eofPosition >= 0 && eofBytes != null)
                            {
                                // The marker is part of the frame. E.g. buffer "PING\r\nPO" with
                                // marker "\r\n" at 4 gives dataLen 6, the frame "PING\r\n", and
                                // leaves "PO" for a later pass.
                                dataLen = (int)eofPosition + eofBytes.Length;
                            }
                            else
                            {                                
                                var error = string.Format(
                                    "Data buffer was overloaded: {0} bytes (client address: {1}).",
                                    client.Buffer.Count,
                                    client.RemoteEndPoint);
                                LOGGER.Log(Logger.CODE_DEFAULT_WARNING, RootName, error);
                                // No marker but the buffer has reached maxLength, e.g. Length 100
                                // and 120 buffered bytes: the first 100 are cut as a frame and the
                                // warning is logged.
                                dataLen = this.maxLength;
                            }

                            // Guards the GetData call; that client is skipped for this pass.
                            if (dataLen > client.Buffer.Count)
                            {
                                var error = string.Format(
                                    "Data buffer does not contain that much data: asked for {0} but has only {1} bytes (client address: {2}).", 
                                    dataLen, client.Buffer.Count,
                                    client.RemoteEndPoint);
                                LOGGER.Log(Logger.CODE_DEFAULT_WARNING, RootName, error);
                                continue;
                            }
                            
                            var bytes = client.GetData(0, dataLen);
                            if (LOGGER.IsDebugLogToFile)
                            {
                                var dataInString = AppConfiguration.Encoding?.GetString(bytes);
                                LogToFileDebug(
                                    string.Format(
                                        "Preparing action data {0} from {1}",
                                        dataInString,
                                        client.RemoteEndPoint));

                                LogToFileDebug(
                                    string.Format(
                                        "Preparing action data {0} from {1}",
                                        BitConverter.ToString(bytes),
                                        client.RemoteEndPoint));
                            }

                            // The endpoint string travels with the frame so ISEHAction handlers
                            // receive it.
                            var actionData = new ActionData { Data = bytes, EndPointIp = client.RemoteEndPoint };
                            lock (this.bufferedActionData)
                            {
                                this.bufferedActionData.Enqueue(actionData);
                            }

                            this.processActionDataAutoEvent.Set();
                            if (client.Buffer.Count > 0)
                            {
                                // Bytes left after this cut may already hold another frame, so the
                                // loop is woken again instead of waiting for new data.
                                this.prepareActionDataAutoEvent.Set();
                            }
                        }
                    }

                    // Runs after the pass, once this pass's MarkForDeletion flags have been set.
                    this.clients.Clean();
                    if (LOGGER.IsDebugLogToFile)
                    {
                        LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, RootName, string.Format("Client list count: {0}", this.clients.Count));
                    }
                    
                    // Yields while still holding the clients lock, before the next wait.
                    Thread.Sleep(0);
                }
            }

            // Lets Dispose's wait on eofThreadDone return.
            this.eofThreadDone.Set();
        }

        /// <summary>
        /// Client connects out to AddressIP and retries; Server listens on IPPort.
        /// </summary>
        private enum Mode
        {
            Client = 0,
            Server = 1
        }
    }
}
