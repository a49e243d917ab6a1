/*
 * Checks the handler built from an OutputSocket entry. A local listener on a free port stands in
 * for the target, and the test expects the frame to arrive there byte for byte. It also checks
 * that an entry without AddressIP and enabled, processed with a null sender and port, throws
 * NullReferenceException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EZEventHandler.Handlers;
using Xunit;

namespace Tests.Handlers
{
    public class SocketHandlerTests
    {
        [Fact]
        public void Socket_SendsTheFrameToItsTarget()
        {
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                ISEHAction socket = (ISEHAction)HandlerXml.Create("<OutputSocket Class=\"Socket\" AddressIP=\"127.0.0.1\" IPPort=\"" + port + "\" enabled=\"True\" />");
                byte[] frame = Encoding.ASCII.GetBytes("FRAME 1\r\n");
                // The accept is started before Process so the handler's connection is taken as
                // soon as it arrives.
                Task<TcpClient> accept = listener.AcceptTcpClientAsync();

                socket.Process(frame, "127.0.0.1:40000", "8221");

                Assert.True(accept.Wait(5000), "no connection");
                using (TcpClient client = accept.Result)
                using (MemoryStream received = new MemoryStream())
                {
                    client.ReceiveTimeout = 5000;
                    // CopyTo returns only when the handler closes its end, so this also checks
                    // that the connection is closed after one frame. The 5000 ms receive timeout
                    // bounds the wait.
                    client.GetStream().CopyTo(received);
                    Assert.Equal(frame, received.ToArray());
                }

                // The same port with no AddressIP and no enabled attribute.
                socket = (ISEHAction)HandlerXml.Create("<OutputSocket Class=\"Socket\" IPPort=\"" + port + "\" />");
                Assert.Throws<NullReferenceException>(() => socket.Process(frame, null, null));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
