/*
 * Tests capture of loopback traffic by SocketSniffer and by EZSocketWatcher with EnableSniffing.
 * Each entry is a TextWriter that writes captured frames to a file as "DATA : " lines. The test
 * makes real TCP or UDP traffic on the entry's port and polls the file. Because capture starts
 * asynchronously after SetUp, frames are resent until they show up. SetDown runs in finally so
 * capture threads do not outlive a test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using EZEventHandler.Watchers;
using Xunit;

namespace Tests.Watchers
{
    /// <summary>
    /// Capture with raw sockets needs root (CI runs as root).
    /// </summary>
    public class SnifferTests
    {
        /// <summary>
        /// Builds a Socket entry with EnableSniffing and LoopbackAddressEnabled. The default end
        /// marker is CR LF, XML-escaped.
        /// </summary>
        static string SniffedEntry(int port, string protocol, string file, string eof = "&lt;CR&gt;&lt;LF&gt;")
        {
            return "<Socket Name=\"Sniff" + port + "\" Class=\"TextWriter\" FileName=\"" + file + "\" EnableSniffing=\"True\" IPPort=\"" + port
                + "\" ProtocolType=\"" + protocol + "\" LoopbackAddressEnabled=\"true\" EOFCharacter=\"" + eof + "\" Length=\"8000\""
                + " HandleImmidiately=\"False\" SocketPacketSize=\"8000\" />";
        }

        /// <summary>
        /// Sends text over a TCP connection on loopback to a listener of the test's own.
        /// </summary>
        static void SendTcp(int port, string text)
        {
            // The test's own listener on the entry's port gives a real TCP exchange on loopback
            // for the sniffer to see. The sniffer itself never listens on the port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                using (TcpClient accepted = listener.AcceptTcpClient())
                {
                    // text.Length serves as the byte count, which holds for ASCII text.
                    client.GetStream().Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
                    // Reading on the accepted side waits until the data has arrived before both
                    // ends close.
                    accepted.GetStream().Read(new byte[64], 0, 64);
                }
            }
            // The listener is stopped so the same port can be listened on again by the next send.
            listener.Stop();
        }

        /// <summary>
        /// Capture starts on threads of its own after SetUp, so the frame is sent again until it is captured.
        /// </summary>
        static bool SendUntil(Action send, Func<bool> captured)
        {
            // Up to 15 sends, each followed by a short Watch.Until wait for the captured text.
            for (int i = 0; i < 15; i++)
            {
                send();
                if (Watch.Until(captured, 1))
                    return true;
            }
            return false;
        }

        [Fact]
        public void SocketSniffer_CapturesTcpAndUdpFramesOnLoopback()
        {
            string dir = TestHost.NewTempDir(), tcpFile = Path.Combine(dir, "tcp.log"), udpFile = Path.Combine(dir, "udp.log");
            int tcpPort = Watch.FreePort(), udpPort = Watch.FreePort();
            var tcp = Watch.Entry(SniffedEntry(tcpPort, "Tcp", tcpFile));
            // An end marker that can't be read falls back to CR LF.
            var udp = Watch.Entry(SniffedEntry(udpPort, "UDP", udpFile, "&lt;X&gt;"));
            // A long AliveInterval, unlike the alive-notice test, which sets it to 1.
            SocketSniffer sniffer = new SocketSniffer { AliveInterval = 60 };
            sniffer.AddSniffer(tcp);
            sniffer.AddSniffer(udp);
            // SetUp starts capture for every added entry.
            sniffer.SetUp();
            try
            {
                Assert.True(SendUntil(() => SendTcp(tcpPort, "T1\r\n"), () => Watch.Read(tcpFile).Contains("DATA : T1\r\n")), "TCP frame not captured");
                // A UDP datagram needs no listener, so it is sent straight to the port.
                using (UdpClient sender = new UdpClient())
                    Assert.True(SendUntil(() => sender.Send(Encoding.ASCII.GetBytes("U1\r\n"), 4, new IPEndPoint(IPAddress.Loopback, udpPort)),
                        () => Watch.Read(udpFile).Contains("DATA : U1\r\n")), "UDP frame not captured");
            }
            finally
            {
                sniffer.SetDown();
            }
        }

        [Fact]
        public void SocketSniffer_HandsOnEveryFrame_PastAFailingEntry()
        {
            string dir = TestHost.NewTempDir(), file = Path.Combine(dir, "tcp.log");
            int port = Watch.FreePort(), failing = Watch.FreePort();
            // A class that is no handler, named by the lower-case attribute, beside a TextWriter.
            var entry = Watch.Entry(SniffedEntry(port, "Tcp", file).Replace("Class=\"TextWriter\"", "class=\"PlainPlugin\"")
                .Replace(" />", "><Log Class=\"TextWriter\" FileName=\"" + file + "\" /></Socket>"));
            // A comment in the entry: its actions can't be built.
            var broken = Watch.Entry(SniffedEntry(failing, "Tcp", Path.Combine(dir, "failing.log")).Replace(" />", "><!-- note --></Socket>"));
            // Both the working entry and the broken one go into the same sniffer.
            SocketSniffer sniffer = new SocketSniffer { AliveInterval = 60 };
            sniffer.AddSniffer(entry);
            sniffer.AddSniffer(broken);
            sniffer.SetUp();
            try
            {
                Assert.True(SendUntil(() => SendTcp(port, "A1\r\n"), () => Watch.Read(file).Contains("DATA : A1\r\n")), "frame not handed to TextWriter");
                // A frame for the broken entry is sent before the others, so it must not stop
                // later frames from reaching the working entry.
                SendTcp(failing, "F1\r\n");
                // Two messages in one packet, and nothing after them.
                SendTcp(port, "A2\r\nA3\r\n");
                // Waiting for A3 alone is enough to know the packet was handled. A2 is then
                // checked too, so both messages in the one packet became separate frames.
                Assert.True(Watch.Until(() => Watch.Read(file).Contains("DATA : A3\r\n")), "TextWriter wrote: " + Watch.Read(file));
                Assert.Contains("DATA : A2\r\n", Watch.Read(file));
            }
            finally
            {
                sniffer.SetDown();
            }
        }

        [Fact]
        public void SocketWatcherSniffingBranch_CapturesTcpFrameOnLoopback()
        {
            string file = Path.Combine(TestHost.NewTempDir(), "tcp.log");
            int port = Watch.FreePort();
            // The watcher takes the sniffing path because the entry has EnableSniffing="True".
            EZSocketWatcher watcher = new EZSocketWatcher(Watch.Entry(SniffedEntry(port, "Tcp", file))) { AliveInterval = 60 };
            watcher.SetUp();
            try
            {
                Assert.True(SendUntil(() => SendTcp(port, "S1\r\n"), () => Watch.Read(file).Contains("DATA : S1\r\n")), "TCP frame not captured");
            }
            finally
            {
                watcher.SetDown();
            }
        }
    }
}
