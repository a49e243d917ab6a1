/*
 * Captures IPv4 packets sent to one local address through raw sockets and publishes their payloads
 * on the shared EventAggregator as SnifferTCPData or SnifferUDPData, but only for packets whose
 * destination port is in the configured lists. StartCapturingData calls SetSocket, which opens the
 * main socket and starts an asynchronous receive loop in OnReceive. Outside Windows, CaptureUdp
 * reads UDP on a second raw socket on a background thread. Each received packet flows through
 * ParseData into ParseTcpData or ParseUdpData. Capture continues while the shared stop flag is
 * false and _continueCapturing is true, and unexpected receive errors restart capture up to a
 * fixed number of times.
 */
using EZEventHandler.Watchers.Headers;
using DalroLia;
using PrisaZa.EventBasedCommunication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace EZEventHandler.Watchers
{
    internal class Sniffer
    {
        public static readonly Logger LOGGER = Logger.Instance;
        /// <summary>
        /// Number of restarts allowed after consecutive unexpected receive errors; any successful
        /// receive restores the full count.
        /// </summary>
        private const int POSSIBLE_REPEATING_ERRORS = 5;

        private IPAddress address;
        /// <summary>
        /// Ports are kept as text and are matched by exact string equality against the header's
        /// DestinationPort.
        /// </summary>
        private List<string> portsTCP;
        private List<string> portsUDP;

        private List<byte> Buffer { get; set; }

        private Socket _mainSocket;
        private Socket _udpSocket;

        private EventAggregator EventAggregator = EventAggregator.Instance;

        /// <summary>
        /// Receive buffer for the main socket. A fresh array is allocated before each re-armed
        /// receive.
        /// </summary>
        byte[] _byteData = new byte[8192];
        private bool _udpEnabled;
        /// <summary>
        /// Counts down the restarts that remain.
        /// </summary>
        private int _errorCount = POSSIBLE_REPEATING_ERRORS;
        private bool _continueCapturing = true;

        public Sniffer(IPAddress address, List<string> portsTCP, List<string> portsUDP)
        {
            Buffer = new List<byte>();
            this.address = address;
            this.portsTCP = portsTCP;
            this.portsUDP = portsUDP;
            // UDP capture and UDP parsing are switched on only when at least one UDP port is
            // configured.
            if (this.portsUDP.Any())
            {
                _udpEnabled = true;
            }
        }

        public void StartCapturingData(MultithreadingControlBool stopSniffer)
        {
            // Resetting the flag lets capture run again after StopCapturingData, which is how
            // OnReceive restarts it.
            _continueCapturing = true;
            SetSocket(stopSniffer);
        }

        public void StopCapturingData()
        {
            _continueCapturing = false;
            // Closing the main socket makes its pending receive complete with
            // ObjectDisposedException in OnReceive. Closing the UDP socket makes the UDP thread's
            // Poll or Receive throw, which that thread catches and logs.
            _mainSocket?.Close();
            _udpSocket?.Close();
        }

        /// <summary>
        /// Reads UDP packets to the address from a raw socket of their own, on a thread of its own,
        /// until capture stops.
        /// </summary>
        private void CaptureUdp(MultithreadingControlBool stopSniffer)
        {
            // Also stored in _udpSocket so that StopCapturingData can close it; the thread itself
            // uses the local copy.
            var udpSocket = _udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Udp);
            udpSocket.Bind(new IPEndPoint(address, 0));
            new System.Threading.Thread(() =>
            {
                var buffer = new byte[8192];
                try
                {
                    while (!stopSniffer.GetValue() && _continueCapturing)
                    {
                        // The timeout is 500000 microseconds, half a second, so the loop rechecks
                        // both stop conditions at least twice a second even when nothing arrives.
                        if (udpSocket.Poll(500000, SelectMode.SelectRead))
                            ParseData(buffer, udpSocket.Receive(buffer));
                    }
                }
                catch (Exception e)
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, string.Format("Stopped UDP sniffer on {0}: {1}", address, e.Message));
                }
                udpSocket.Close();
            }) { IsBackground = true }.Start();
        }

        internal void SetSocket(MultithreadingControlBool stopSniffer)
        {
            // If a stop is already requested, no socket is opened and nothing is logged.
            if (!stopSniffer.GetValue() && _continueCapturing)
            {
                byte[] byTrue = new byte[4] { 1, 0, 0, 0 }; //Should be true
                byte[] byOut = new byte[4] { 1, 0, 0, 0 }; //Should be out
                // Receive-all is Windows only; elsewhere a raw socket per protocol (TCP here, UDP in
                // CaptureUdp) gets that protocol's packets to the address. Both need root.
                bool receiveAll = Environment.OSVersion.Platform == PlatformID.Win32NT;

                //Create the raw Socket
                _mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, receiveAll ? ProtocolType.IP : ProtocolType.Tcp);

                //Bind the socket to the local endpoint
                _mainSocket.Bind(new IPEndPoint(address, 0));

                // Set the socket  options
                _mainSocket.SetSocketOption(SocketOptionLevel.IP,            //Applies only to IP packets
                                           SocketOptionName.HeaderIncluded,   //Set the include the header
                                           true);                          //option to true

                // With receive-all, the IP-level socket gets both TCP and UDP packets, so
                // CaptureUdp is not needed. Otherwise the main socket gets only TCP.
                if (receiveAll)
                    _mainSocket.IOControl(IOControlCode.ReceiveAll,              //Equivalent to SIO_RCVALL constant
                                       byTrue,
                                       byOut);
                else if (_udpEnabled)
                    CaptureUdp(stopSniffer);

                // The stop flag travels as the async state, so each OnReceive can check it and
                // hand it on to the next receive.
                _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, new AsyncCallback(OnReceive), stopSniffer);
                LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, string.Format("Started sniffer on {0}", address));
            }
        }

        /// <summary>
        /// Finishes one receive, parses it, and re-arms if capture should go on.
        /// ObjectDisposedException means the socket was closed by a stop. MessageSize means the
        /// packet did not fit, and the packet is skipped by re-arming. Any other error stops
        /// capture and restarts it while restarts remain: starting from 5, the first five
        /// consecutive failures each restart capture, and the sixth logs and ends capture.
        /// </summary>
        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                MultithreadingControlBool param = (MultithreadingControlBool)ar.AsyncState;
                int nReceived = _mainSocket.EndReceive(ar);
                ParseData(_byteData, nReceived);

                if (!param.GetValue() && _continueCapturing)
                {
                    _byteData = new byte[8192];
                    _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, new AsyncCallback(OnReceive), ar.AsyncState);
                }
                // Reached only when the receive and the parse both succeeded.
                _errorCount = POSSIBLE_REPEATING_ERRORS;
            }
            catch(ObjectDisposedException)
            {
                LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, string.Format("Stopped sniffer on {0}", address));
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.MessageSize)
            {
                MultithreadingControlBool param = (MultithreadingControlBool)ar.AsyncState;
                if (!param.GetValue() && _continueCapturing)
                {
                    _byteData = new byte[8192];
                    _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, new AsyncCallback(OnReceive), ar.AsyncState);
                }
            }
            catch (Exception)
            {
                bool isErrorCountZero = _errorCount == 0;

                // Closes both sockets before StartCapturingData opens new ones on the same
                // address.
                StopCapturingData();
                if (!isErrorCountZero)
                {
                    _errorCount--;
                    StartCapturingData((MultithreadingControlBool)ar.AsyncState);
                }
                else
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, string.Format("Stopped sniffer on {0} due to {1} repeating errors", address, POSSIBLE_REPEATING_ERRORS));
                }
            }
        }

        private void ParseData(byte[] byteData, int nReceived)
        {
            // Reads the protocol from the IP header; packets of any protocol other than TCP or UDP
            // are ignored.
            IPHeader ipHeader = new IPHeader(byteData, nReceived);
            Protocol protocol = ipHeader.ProtocolType;
            switch (protocol)
            {
                case Protocol.TCP:
                    ParseTcpData(ipHeader, byteData);
                    break;
                case Protocol.UDP:
                    // With receive-all on Windows, UDP packets arrive even when no UDP port is
                    // configured; this check drops them.
                    if (_udpEnabled)
                    {
                        ParseUdpData(ipHeader, byteData);
                    }
                    break;
            }  
        }

        private void ParseTcpData(IPHeader ipHeader, byte[] byteData)
        {
            TCPHeader tcpHeader = new TCPHeader(ipHeader.Data, ipHeader.MessageLength);
            if (portsTCP.Any(x => string.Equals(x, tcpHeader.DestinationPort)))
            {
                byte[] output = tcpHeader.Data;
                // Trailing zero bytes are stripped, so zero-valued bytes at the end of a real
                // payload are dropped as well. For {0x41, 0x42, 0, 0} the last nonzero index is 1,
                // so the new length is 2. An all-zero payload gives -1, is resized to length 0,
                // and is not published.
                int lastIndxDataByte = Array.FindLastIndex(output, b => b != 0);
                Array.Resize(ref output, lastIndxDataByte + 1);
                if (output.Length > 0)
                {
                    EventAggregator.Publish(new SnifferTCPData(output, address, tcpHeader.DestinationPort));
                }
            }
        }

        /// <summary>
        /// Works the same way as ParseTcpData, but reads a UDPHeader, checks portsUDP and publishes
        /// SnifferUDPData.
        /// </summary>
        private void ParseUdpData(IPHeader ipHeader, byte[] byteData)
        {
            UDPHeader udpHeader = new UDPHeader(ipHeader.Data, ipHeader.MessageLength);
            if (portsUDP.Any(x => string.Equals(x, udpHeader.DestinationPort)))
            {
                byte[] output = udpHeader.Data;
                int lastIndxDataByte = Array.FindLastIndex(output, b => b != 0);
                Array.Resize(ref output, lastIndxDataByte + 1);
                if (output.Length > 0)
                {
                    EventAggregator.Publish(new SnifferUDPData(output, address, udpHeader.DestinationPort));
                }
            }
        }
    }
}
