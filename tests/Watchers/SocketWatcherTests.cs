/*
 * Tests EZSocketWatcher end to end. The theory runs a TCP server, a TCP client and UDP mode
 * against a SEH.StoredProcedure entry that also forwards each frame to a local listener and a
 * serial port. It checks how frames are cut, then builds a fresh watcher from the same entry, as
 * the service does on reload. The facts cover a negative Length with a client cut after a timeout,
 * a forward that is refused, alive notices while sniffing, and firewall ports opened through
 * FirewallManager. Every watcher is set down in finally so its port is free for the next step.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using EZEventHandler.Watchers;
using NetFwTypeLib;
using Xunit;

namespace Tests.Watchers
{
    /// <summary>
    /// Peer is the test's end of the connection, and Load runs one SetUp, send and wait, then
    /// SetDown cycle.
    /// </summary>
    public class SocketWatcherTests
    {
        /// <summary>
        /// The far end of one mode: a client that connects to the watcher, a server it connects to, or a UDP sender.
        /// </summary>
        class Peer : IDisposable
        {
            private readonly string mode;
            private readonly int port;
            private readonly TcpListener server;

            /// <summary>
            /// In Client mode the watcher connects out, so the peer listens on the port. Otherwise
            /// the peer connects or sends to it.
            /// </summary>
            public Peer(string mode, int port)
            {
                this.mode = mode;
                this.port = port;
                if (mode == "Client")
                {
                    server = new TcpListener(IPAddress.Loopback, port);
                    server.Start();
                }
            }

            public void Send(string text)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                // Each UDP send uses a new client and sends one datagram.
                if (mode == "Udp")
                {
                    using (UdpClient udp = new UdpClient())
                        udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, port));
                    return;
                }
                // A new TCP connection per send: the previous one is closed first, so a frame
                // can't be held back by an open connection.
                Connection?.Close();
                if (mode == "Client")
                {
                    // The watcher connected in SetUp; a watcher set up again connects anew.
                    var accept = server.AcceptTcpClientAsync();
                    // Waits up to 10000 ms for the watcher's outgoing connection.
                    Assert.True(accept.Wait(10000), "the watcher did not connect");
                    Connection = accept.Result;
                }
                else
                {
                    Connection = new TcpClient();
                    Connection.Connect(IPAddress.Loopback, port);
                }
                Connection.GetStream().Write(bytes, 0, bytes.Length);
            }

            /// <summary>
            /// Kept after Send so the test can check later whether the watcher closed it.
            /// </summary>
            public TcpClient Connection { get; private set; }

            public void Dispose()
            {
                Connection?.Close();
                server?.Stop();
            }
        }

        /// <summary>
        /// Server cuts at CR LF, giving F1 and F2 from one write. Client has no marker and Length
        /// 4, so AAAABBBB becomes AAAA and BBBB. Udp handles each datagram at once, so F1\r\nF2
        /// stays one frame. Frames are split on |, and again is sent after the reload.
        /// </summary>
        [Theory]
        [InlineData("Server", "EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"8000\" HandleImmidiately=\"False\"", "F1\r\nF2\r\n", "F1\r\n|F2\r\n", "F3\r\n")]
        [InlineData("Client", "EOFCharacter=\"\" Length=\"4\" HandleImmidiately=\"False\"", "AAAABBBB", "AAAA|BBBB", "CCCC")]
        [InlineData("Udp", "EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"8000\" HandleImmidiately=\"True\"", "F1\r\nF2", "F1\r\nF2", "F3")]
        public void SocketWatcher_CutsFramesForStoredProcedureSocketAndSerialPort_AndLoadsAgain(string mode, string cut, string sent, string frames, string again)
        {
            // A unique CustomName keeps rows from other runs out of the queries.
            string name = "Gate" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int port = Watch.FreePort(), forwardPort = Watch.FreePort();
            ConcurrentQueue<string> forwarded = new ConcurrentQueue<string>();
            TcpListener forward = new TcpListener(IPAddress.Loopback, forwardPort);
            forward.Start();
            // Each forward arrives on its own connection, read to its end as one frame. The loop
            // ends when forward.Stop makes AcceptTcpClient throw.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = forward.AcceptTcpClient())
                            forwarded.Enqueue(new StreamReader(c.GetStream(), Encoding.ASCII).ReadToEnd());
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();

            // Watch.Com supplies the SerialPort attributes through Xml and reads back what reached
            // the serial port.
            using (Watch.Com com = new Watch.Com())
            using (Peer peer = new Peer(mode, port))
            {
                // ClientMode is True only in Client mode, and ProtocolType is Udp only in Udp
                // mode. The Socket and SerialPort children receive every frame after the
                // procedure.
                var entry = Watch.Entry("<Socket Name=\"" + name + "\" Class=\"SEH.StoredProcedure\" IPPort=\"" + port + "\" ProtocolType=\"" + (mode == "Udp" ? "Udp" : "Tcp")
                    + "\" ClientMode=\"" + (mode == "Client") + "\" AddressIP=\"127.0.0.1\" " + cut + " SocketPacketSize=\"8000\" CutClientAfterFirstFrame=\"False\""
                    + " CutClientAfterTimeout=\"False\" EnablePortOnFirewall=\"False\" StoredProcedureName=\"dbo.ImportFrame\" ConnectionString=\"" + Watch.ConnectionString
                    + "\" ThirdParameterAvailable=\"True\" CustomName=\"" + name + "\">"
                    + "<OutputSocket Name=\"Socket\" Class=\"Socket\" AddressIP=\"127.0.0.1\" IPPort=\"" + forwardPort + "\" />"
                    + "<OutputPort Name=\"SerialPort\" Class=\"SerialPort\" " + com.Xml + " /></Socket>");
                // For Server this is F1, F2 and F3 with CR LF, three in all, so the first load
                // waits for 2 and the second for 3.
                string[] expected = frames.Split('|').Concat(new[] { again }).OrderBy(x => x).ToArray();
                try
                {
                    // The second time as the service loads the job again: a new watcher from the same entry, same port.
                    Load(entry, () => peer.Send(sent), name, expected.Length - 1, forwarded);
                    // Set down, a client watcher closes its connection (and doesn't connect again), a UDP one frees its port.
                    if (mode == "Client")
                    {
                        // A Read returning 0 means the watcher closed the connection during
                        // SetDown. The 10000 ms timeout keeps it from hanging.
                        peer.Connection.ReceiveTimeout = 10000;
                        Assert.Equal(0, peer.Connection.GetStream().Read(new byte[1], 0, 1));
                    }
                    // Binding the port exclusively throws if the set-down UDP watcher still holds
                    // it.
                    if (mode == "Udp")
                        using (Socket udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
                            udp.Bind(new IPEndPoint(IPAddress.Any, port));
                    // Counts are cumulative: the rows and the queue keep the first load's frames.
                    Load(entry, () => peer.Send(again), name, expected.Length, forwarded);
                }
                finally
                {
                    // Stopping the listener ends the forwarding thread.
                    forward.Stop();
                }
                Assert.Equal(expected, Watch.Rows("SELECT data FROM dbo.socketframes WHERE customname = @v", name).OrderBy(x => x));
                // Every row, from both watchers, holds the watched port as its listening port.
                Assert.Equal(new[] { port.ToString() }, Watch.Rows("SELECT DISTINCT listeningport FROM dbo.socketframes WHERE customname = @v", name));
                Assert.Equal(expected, forwarded.OrderBy(x => x));
                // Serial output may come in pieces, so the test reads until it holds every frame,
                // in any order.
                string serial = com.ReadUntil(t => expected.All(t.Contains));
                Assert.True(expected.All(serial.Contains), "serial port got: " + serial);
            }
        }

        /// <summary>
        /// Waits until both the rows for name and the forwarded queue reach frames, then always
        /// sets the watcher down.
        /// </summary>
        static void Load(System.Xml.Linq.XElement entry, Action send, string name, int frames, ConcurrentQueue<string> forwarded)
        {
            EZSocketWatcher watcher = new EZSocketWatcher(entry);
            watcher.SetUp();
            try
            {
                send();
                Assert.True(Watch.Until(() => Watch.Rows("SELECT data FROM dbo.socketframes WHERE customname = @v", name).Count == frames && forwarded.Count == frames),
                    "frames stored: " + Watch.Rows("SELECT data FROM dbo.socketframes WHERE customname = @v", name).Count + ", forwarded: " + forwarded.Count);
            }
            finally
            {
                watcher.SetDown();
            }
        }

        /// <summary>
        /// A TextWriter entry with CR LF as marker and Length -1. The extra attributes in more are
        /// spliced in before the tag closes.
        /// </summary>
        static string FramesTo(string name, string file, int port, string more)
        {
            return "<Socket Name=\"" + name + "\" Class=\"TextWriter\" FileName=\"" + file + "\" IPPort=\"" + port
                + "\" EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"-1\" HandleImmidiately=\"False\" SocketPacketSize=\"8000\" " + more + " />";
        }

        /// <summary>
        /// ASCII text, so text.Length is also the byte count.
        /// </summary>
        static void Send(TcpClient client, string text)
        {
            client.GetStream().Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
        }

        [Fact]
        public void SocketWatcher_NegativeLengthWaitsForTheMarker_AndAClientCutAfterTheTimeoutIsClosed()
        {
            string file = Path.Combine(TestHost.NewTempDir(), "frames.log");
            int port = Watch.FreePort();
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry(FramesTo("Cut" + port, file, port, "CutClientAfterFirstFrame=\"False\" CutClientAfterTimeout=\"True\"")));
            // The 30 seconds a client may stay, shortened.
            typeof(EZSocketWatcher).GetField("clientMaxQueuedTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(watcher, TimeSpan.FromSeconds(1));
            watcher.SetUp();
            try
            {
                // NoDelay makes "A" go out on its own, so the frame reaches the watcher in two
                // parts.
                using (TcpClient a = new TcpClient { NoDelay = true })
                using (TcpClient b = new TcpClient())
                {
                    a.Connect(IPAddress.Loopback, port);
                    Send(a, "A");
                    Thread.Sleep(300);
                    // With Length -1 the watcher waits for the marker, so A and 1\r\n are joined
                    // into the frame A1.
                    Send(a, "1\r\n");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : A1\r\n")), Watch.Read(file));
                    // Past the timeout, the next frame (of another client) cuts the idle one; when it sends again it is closed.
                    Thread.Sleep(1500);
                    b.Connect(IPAddress.Loopback, port);
                    Send(b, "B1\r\n");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : B1\r\n")), Watch.Read(file));
                    Send(a, "A2\r\n");
                    a.ReceiveTimeout = 10000;
                    // A Read of 0 bytes means client a was closed after it sent again.
                    Assert.Equal(0, a.GetStream().Read(new byte[1], 0, 1));
                    // Client b, which is not idle, keeps working after a was closed.
                    Send(b, "B2\r\n");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : B2\r\n")), Watch.Read(file));
                }
            }
            finally
            {
                watcher.SetDown();
            }
        }

        [Fact]
        public void SocketWatcher_GoesOnPastAForwardThatIsRefused()
        {
            string file = Path.Combine(TestHost.NewTempDir(), "frames.log");
            int port = Watch.FreePort(), forwardPort = Watch.FreePort();
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry(FramesTo("Refused" + port, file, port, "")
                .Replace(" />", "><OutputSocket Name=\"Socket\" Class=\"Socket\" AddressIP=\"127.0.0.1\" IPPort=\"" + forwardPort + "\" /></Socket>")));
            // Created but not started, so the first forward is refused.
            TcpListener forward = new TcpListener(IPAddress.Loopback, forwardPort);
            // The test host survives what a thread throws; the service doesn't.
            object unhandled = null;
            // An exception thrown on a watcher thread is recorded here rather than ending the test
            // host. It is checked once the handler has been removed.
            UnhandledExceptionEventHandler watch = (s, e) => unhandled = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += watch;
            watcher.SetUp();
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    // Nothing listens on the forward port yet: the refused forward must not end the process.
                    Send(client, "F1\r\n");
                    Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : F1\r\n")), Watch.Read(file));
                    // The pause gives the refused forward time to finish before the listener
                    // starts.
                    Thread.Sleep(500);
                    forward.Start();
                    Send(client, "F2\r\n");
                    // The forward comes from F2 only: the refused F1 is not sent again.
                    var accept = forward.AcceptTcpClientAsync();
                    Assert.True(accept.Wait(10000), "nothing forwarded");
                    using (TcpClient c = accept.Result)
                        Assert.Equal("F2\r\n", new StreamReader(c.GetStream(), Encoding.ASCII).ReadToEnd());
                }
            }
            finally
            {
                watcher.SetDown();
                forward.Stop();
                AppDomain.CurrentDomain.UnhandledException -= watch;
            }
            Assert.Null(unhandled);
        }

        [Fact]
        public void SocketWatcherSniffing_LogsAliveNotices()
        {
            string name = "Sniff" + Guid.NewGuid().ToString("N");
            // AliveInterval 1 makes an alive notice appear quickly in the log.
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry(FramesTo(name, Path.Combine(TestHost.NewTempDir(), "frames.log"), Watch.FreePort(), "EnableSniffing=\"True\"")))
                { AliveInterval = 1 };
            watcher.SetUp();
            try
            {
                // The log line carries the tag [I10], the source {EZEventHandler\SocketWatcher}
                // and the entry name, separated by two spaces.
                Assert.True(Watch.Until(() => Watch.Log().Contains("[I10]  {EZEventHandler\\SocketWatcher}  " + name)), "no alive notice");
            }
            finally
            {
                watcher.SetDown();
            }
        }

        [Fact]
        public void FirewallManager_OpensAndClosesOnlyThePortOfItsProtocol()
        {
            int port = Watch.FreePort(), closed = Watch.FreePort();
            // Lists the protocols open for a port, sorted and comma-joined, so a TCP-only port
            // gives NET_FW_IP_PROTOCOL_TCP.
            Func<int, string> open = p => string.Join(",", InMemoryFirewall.Instance.Cast<INetFwOpenPort>().Where(x => x.Port == p).Select(x => x.Protocol).OrderBy(x => x));
            // A TCP server opens its TCP port.
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry("<Socket Name=\"Firewall" + port + "\" Class=\"Socket\" IPPort=\"" + port
                + "\" EnablePortOnFirewall=\"True\" EOFCharacter=\"\" Length=\"10\" HandleImmidiately=\"True\" SocketPacketSize=\"10\" />"));
            // SetUp opens the TCP port, and it is still open after SetDown, as the next assertion
            // shows.
            watcher.SetUp();
            watcher.SetDown();
            Assert.Equal("NET_FW_IP_PROTOCOL_TCP", open(port));
            // A UDP port of the same number is opened and closed beside it.
            FirewallManager.OpenPort("EZEventHandler", port, true);
            Assert.Equal("NET_FW_IP_PROTOCOL_TCP,NET_FW_IP_PROTOCOL_UDP", open(port));
            // The two calls with false take the UDP entry away again, leaving TCP, and the second
            // call changes nothing more.
            FirewallManager.OpenPort("EZEventHandler", port, false);
            FirewallManager.OpenPort("EZEventHandler", port, false);
            Assert.Equal("NET_FW_IP_PROTOCOL_TCP", open(port));
            // Closing a port that isn't open leaves it closed.
            FirewallManager.OpenPort("EZEventHandler", closed, false);
            Assert.Equal("", open(closed));
        }
    }
}
