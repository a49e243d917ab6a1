using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EZEventHandler.Watchers;
using Xunit;

namespace Tests.Watchers
{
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
                if (mode == "Udp")
                {
                    using (UdpClient udp = new UdpClient())
                        udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, port));
                    return;
                }
                Connection?.Close();
                if (mode == "Client")
                {
                    // The watcher connected in SetUp; a watcher set up again connects anew.
                    var accept = server.AcceptTcpClientAsync();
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

            public TcpClient Connection { get; private set; }

            public void Dispose()
            {
                Connection?.Close();
                server?.Stop();
            }
        }

        [Theory]
        [InlineData("Server", "EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"8000\" HandleImmidiately=\"False\"", "F1\r\nF2\r\n", "F1\r\n|F2\r\n", "F3\r\n")]
        [InlineData("Client", "EOFCharacter=\"\" Length=\"4\" HandleImmidiately=\"False\"", "AAAABBBB", "AAAA|BBBB", "CCCC")]
        [InlineData("Udp", "EOFCharacter=\"&lt;CR&gt;&lt;LF&gt;\" Length=\"8000\" HandleImmidiately=\"True\"", "F1\r\nF2", "F1\r\nF2", "F3")]
        public void SocketWatcher_CutsFramesForStoredProcedureSocketAndSerialPort_AndLoadsAgain(string mode, string cut, string sent, string frames, string again)
        {
            string name = "Gate" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int port = Watch.FreePort(), forwardPort = Watch.FreePort();
            ConcurrentQueue<string> forwarded = new ConcurrentQueue<string>();
            TcpListener forward = new TcpListener(IPAddress.Loopback, forwardPort);
            forward.Start();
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

            using (Watch.Com com = new Watch.Com())
            using (Peer peer = new Peer(mode, port))
            {
                var entry = Watch.Entry("<Socket Name=\"" + name + "\" Class=\"SEH.StoredProcedure\" IPPort=\"" + port + "\" ProtocolType=\"" + (mode == "Udp" ? "Udp" : "Tcp")
                    + "\" ClientMode=\"" + (mode == "Client") + "\" AddressIP=\"127.0.0.1\" " + cut + " SocketPacketSize=\"8000\" CutClientAfterFirstFrame=\"False\""
                    + " CutClientAfterTimeout=\"False\" EnablePortOnFirewall=\"False\" StoredProcedureName=\"dbo.ImportFrame\" ConnectionString=\"" + Watch.ConnectionString
                    + "\" ThirdParameterAvailable=\"True\" CustomName=\"" + name + "\">"
                    + "<OutputSocket Name=\"Socket\" Class=\"Socket\" AddressIP=\"127.0.0.1\" IPPort=\"" + forwardPort + "\" />"
                    + "<OutputPort Name=\"SerialPort\" Class=\"SerialPort\" " + com.Xml + " /></Socket>");
                string[] expected = frames.Split('|').Concat(new[] { again }).OrderBy(x => x).ToArray();
                try
                {
                    // The second time as the service loads the job again: a new watcher from the same entry, same port.
                    Load(entry, () => peer.Send(sent), name, expected.Length - 1, forwarded);
                    // Set down, a client watcher closes its connection (and doesn't connect again), a UDP one frees its port.
                    if (mode == "Client")
                    {
                        peer.Connection.ReceiveTimeout = 10000;
                        Assert.Equal(0, peer.Connection.GetStream().Read(new byte[1], 0, 1));
                    }
                    if (mode == "Udp")
                        using (Socket udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
                            udp.Bind(new IPEndPoint(IPAddress.Any, port));
                    Load(entry, () => peer.Send(again), name, expected.Length, forwarded);
                }
                finally
                {
                    forward.Stop();
                }
                Assert.Equal(expected, Watch.Rows("SELECT data FROM dbo.socketframes WHERE customname = @v", name).OrderBy(x => x));
                Assert.Equal(new[] { port.ToString() }, Watch.Rows("SELECT DISTINCT listeningport FROM dbo.socketframes WHERE customname = @v", name));
                Assert.Equal(expected, forwarded.OrderBy(x => x));
                string serial = com.ReadUntil(t => expected.All(t.Contains));
                Assert.True(expected.All(serial.Contains), "serial port got: " + serial);
            }
        }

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
    }
}
