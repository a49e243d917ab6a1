/*
 * Captures raw IP traffic on one local address, keeps the TCP payloads sent to one port, and cuts
 * them into frames that it queues for another thread. StartCapturingData opens the socket and
 * starts an asynchronous receive. Each completed receive parses the IP and TCP headers, appends
 * the payload to one shared byte buffer and tries to cut a frame. A frame ends at the earliest
 * configured end marker or at maxLength bytes, or it takes the whole buffer in immediate mode.
 * Frames are queued as ActionData under a lock on the caller's queue, and the caller's event is
 * then signalled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EZEventHandler.Watchers.Headers;
using DalroLia;

namespace EZEventHandler.Watchers
{
    internal class PortSniffer
    {

        public static readonly Logger LOGGER = Logger.Instance;

        /// <summary>
        /// The number of unexpected receive errors in a row that are tolerated. Each one restarts
        /// capture, and any successful receive resets the count, so five errors in a row each
        /// restart and the sixth stops capture.
        /// </summary>
        private const int POSSIBLE_REPEATING_ERRORS = 5;

        private byte[] _byteData = new byte[8192];
        private Socket _mainSocket;
        private int _errorCount = POSSIBLE_REPEATING_ERRORS;
        private bool _continueCapturing = true;
        private string[] eofStrings;
        private int maxLength;
        private bool handleImmediately;

        /// <summary>
        /// Bytes received but not yet cut into frames; one buffer serves every sender to this port.
        /// </summary>
        private List<byte> Buffer { get; set; }

        private readonly AutoResetEvent processActionDataAutoEvent;
        /// <summary>
        /// Enqueues lock on this queue object itself, so a consumer needs the same lock.
        /// </summary>
        private readonly Queue bufferedActionData;
        private readonly IPAddress address;
        /// <summary>
        /// Compared as text against each packet's destination port.
        /// </summary>
        private readonly string port;

        public PortSniffer(IPAddress address, string port, AutoResetEvent processActionDataAutoEvent, Queue bufferedActionData, 
            string[] eofStrings, int maxLength, bool handleImmediately)
        {
            Buffer = new List<byte>();
            this.address = address;
            this.port = port;
            this.processActionDataAutoEvent = processActionDataAutoEvent;
            this.bufferedActionData = bufferedActionData;
            this.eofStrings = eofStrings;
            this.maxLength = maxLength;
            this.handleImmediately = handleImmediately;
        }

        public void StartCapturingData(MultithreadingControlBool stopSniffer)
        {
            _continueCapturing = true;
            SetSocket(stopSniffer);
        }

        public void StopCapturingData()
        {
            _continueCapturing = false;
            _mainSocket?.Close();
        }

        internal void SetSocket(MultithreadingControlBool stopSniffer)
        {
            // If either flag is set, no socket is opened, so a restart after a stop request does
            // nothing.
            if (stopSniffer.GetValue()) return;
            if (!_continueCapturing) return;

            byte[] byTrue = { 1, 0, 0, 0 };
            byte[] byOut = { 1, 0, 0, 0 };

            // A raw IP socket with ReceiveAll sees every packet on the bound address, not just one
            // port; filtering by destination port happens in ParseTcpData. This usually needs
            // administrator rights. ReceiveAll is Windows only; elsewhere a raw TCP socket gets the
            // TCP packets to the address (as root).
            bool receiveAll = Environment.OSVersion.Platform == PlatformID.Win32NT;
            _mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, receiveAll ? ProtocolType.IP : ProtocolType.Tcp);
            // Raw sockets have no ports, so port 0 is bound and the wanted port is checked on each
            // packet.
            _mainSocket.Bind(new IPEndPoint(address, 0));

            _mainSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.HeaderIncluded, true);

            if (receiveAll) _mainSocket.IOControl(IOControlCode.ReceiveAll, byTrue, byOut);

            // The stop flag travels as the async state, so each callback can check it and pass it
            // on.
            _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, stopSniffer);

            LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, $"Started sniffer on {address}:{port}");
        }

        private void OnReceive(IAsyncResult ar)
        {
            try
            {
                int nReceived = _mainSocket.EndReceive(ar);

                ParseData(_byteData, nReceived);

                // The next receive is armed only while neither the shared stop flag nor
                // StopCapturingData has ended capture; otherwise the receive chain ends here.
                if (!((MultithreadingControlBool)ar.AsyncState).GetValue() && _continueCapturing)
                {
                    _byteData = new byte[8192];
                    _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, ar.AsyncState);
                }

                _errorCount = POSSIBLE_REPEATING_ERRORS;
            }
            catch (ObjectDisposedException)
            {
                // Reached when the socket was closed, as by StopCapturingData; the chain ends
                // without a restart.
                LOGGER.LogToFile(Logger.CODE_DEFAULT_INFO, $"Stopped sniffer on {address}:{port}");
                return;
            }
            catch (SocketException ex)
                when (ex.SocketErrorCode == SocketError.MessageSize)
            {
                // A packet larger than the 8192-byte buffer is skipped and the next receive is
                // armed, without counting as an error.
                if (!((MultithreadingControlBool)ar.AsyncState).GetValue() && _continueCapturing)
                {
                    _byteData = new byte[8192];
                    _mainSocket.BeginReceive(_byteData, 0, _byteData.Length, SocketFlags.None, OnReceive, ar.AsyncState);
                }
                return;
            }
            catch (Exception ex)
            {
                // Closes the socket and clears the flag first, since StartCapturingData opens a
                // new socket and sets the flag again.
                StopCapturingData();
                if (_errorCount != 0)
                {
                    _errorCount--;
                    try
                    {
                        // Restarts with the same stop flag; if that flag is already set, SetSocket
                        // returns without opening a socket.
                        StartCapturingData((MultithreadingControlBool)ar.AsyncState);
                    }
                    catch (Exception restartException)
                    {
                        // A restart that fails, e.g. on an address no longer there, stops capture.
                        StopCapturingData();
                        LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, $"Stopped sniffer on {address}:{port} due to {restartException.Message}");
                    }
                }
                else
                {
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_ERROR, $"Stopped sniffer on {address}:{port} due to {POSSIBLE_REPEATING_ERRORS} repeating errors");
                }
            }
        }

        private void ParseData(byte[] byteData, int nReceived)
        {
            var ipHeader = new IPHeader(byteData, nReceived);

            // The received bytes are parsed from offset 0 as an IP packet; only TCP is handled and
            // other protocols are dropped.
            switch (ipHeader.ProtocolType)
            {
                case Protocol.TCP:
                    ParseTcpData(ipHeader, byteData);
                    break;
                default:
                    break;
            }

        }

        private void ParseTcpData(IPHeader ipHeader, byte[] byteData)
        {
            var tcpHeader = new TCPHeader(ipHeader.Data,
                                            ipHeader.MessageLength);


            // Packets sent to any other port on the address are ignored.
            if (!string.Equals(port, tcpHeader.DestinationPort)) return;

            var data = tcpHeader.Data;

            // Trailing zero bytes are dropped. For the payload 41 42 00 00 the last non-zero index
            // is 1, so two bytes remain; an all-zero payload gives index -1 and adds nothing.
            var lastNonZeroIndex = Array.FindLastIndex(data, b => b != 0);
            Array.Resize(ref data, lastNonZeroIndex + 1);
            Buffer.AddRange(data);

            // The key pairs the sniffer's own bound address with the sender's source port.
            var remoteEndPoint = address + ":" + tcpHeader.SourcePort;
            // Each packet triggers one attempt to cut a frame, so at most one frame leaves the
            // buffer per packet.
            ParseData(remoteEndPoint);
        }

        private void ParseData(string remoteEndPoint)
        {
            long endOfFileIndex = -1;
	        byte[] eofBytes = null;
            // Markers are searched only when frames are not taken immediately and at least one
            // marker is set; otherwise endOfFileIndex stays -1.
            if (handleImmediately == false && eofStrings != null && eofStrings.Length > 0)
            {
                endOfFileIndex = IndexOf(Buffer, eofStrings, 0, ref eofBytes);
            }
            
            // A negative maxLength sets no limit, so a frame without a marker waits for it.
            if (handleImmediately || (maxLength >= 0 && Buffer.Count >= maxLength || endOfFileIndex >= 0))
            {

                // The && binds before the ||, so a frame is cut in immediate mode, once a
                // non-negative maxLength is reached, or once a marker is found. The index is the
                // frame length, and a found marker wins even if maxLength was also reached.
                int index = 0;
                if (handleImmediately)
                {
                    index = Buffer.Count;
                }
                else
                {
                    if (endOfFileIndex >= 0 && eofBytes != null)
                    {
                        // Example: for the buffer "AB\r\nC" with the marker "\r\n" in a
                        // one-byte-per-character encoding, the marker is at 2 with length 2, so
                        // index 4 cuts "AB\r\n" and "C" stays.
                        index = (int) endOfFileIndex + eofBytes.Length;
                    }
                    else
                    {
                        var logMessage = $"Data buffer was overloaded: {Buffer.Count} bytes (client address: {remoteEndPoint}).";
                        LOGGER.Log(Logger.CODE_DEFAULT_WARNING, logMessage);
                        // The overflowing frame is cut at exactly maxLength bytes, and any rest
                        // stays buffered.
                        index = maxLength;
                    }
                }



                var returnData = Buffer.GetRange(0, index).ToArray();
                Buffer.RemoveRange(0, index);

                // Text in the configured encoding and hex forms are both built and logged only
                // when debug file logging is on.
                if (LOGGER.IsDebugLogToFile)
                {
                    var stringData = ClassFactoryNamespace.AppConfiguration.Encoding?.GetString(returnData);

                    LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG,
                        $"Preparing action data {stringData} from {remoteEndPoint}");
                    LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG,
                        $"Preparing action data {BitConverter.ToString(returnData)} from {remoteEndPoint}");
                }
               
                var actionData = new ActionData()
                {
                    Data = returnData,
                    EndPointIp = remoteEndPoint
                };

                lock (bufferedActionData)
                {
                    bufferedActionData.Enqueue(actionData);
                }

                // An AutoResetEvent releases one waiting thread per Set and then resets itself.
                processActionDataAutoEvent.Set();
            }
        }

        /// <summary>
        /// Encodes each marker with the configured encoding, searches the buffer for it and returns
        /// the earliest match, setting eofBytes to that marker's bytes. On equal positions the
        /// earlier-listed marker is kept. When no marker matches, the method returns -1 and leaves
        /// eofBytes untouched.
        /// </summary>
        private static long IndexOf(List<byte> buffer, IEnumerable<string> eofList, long startIndex, ref byte[] eofBytes)
        {
            long index = -1;

            foreach (string eof in eofList)
            {
                byte[] eofBytesLocal = ClassFactoryNamespace.AppConfiguration.Encoding?.GetBytes(eof);
                long indexLocal = IndexOf(buffer, eofBytesLocal, startIndex);
                if (indexLocal < 0) continue;

                if ((index != -1 && index > indexLocal) || index == -1)
                {
                    index = indexLocal;
                    eofBytes = eofBytesLocal;
                }
            }

            return index;
        }

        /// <summary>
        /// Finds the first occurrence of the pattern at or after startIndex by jumping to each
        /// match of its first byte and comparing the window there. The result is -1 when the
        /// pattern is absent or on any exception, which is logged.
        /// </summary>
        private static long IndexOf(List<byte> buffer, byte[] bytes, long startIndex)
        {
            if (LOGGER.IsDebugLogToFile)
            {
                LOGGER.LogToFile(Logger.CODE_DEFAULT_DEBUG, $"Matching the following character pattern {BitConverter.ToString(bytes)} in {BitConverter.ToString(buffer.ToArray())}");
            }

	        try
	        {
	            if (bytes == null || bytes.Length == 0) return -1;
	            // With startIndex 0, this means a buffer of fewer than two bytes never matches.
	            if (startIndex >= buffer.Count - 1) return -1;

	            if (buffer.Count >= bytes.Length)
	            {
	                int i;
	                while ((i = buffer.IndexOf(bytes[0], (int) startIndex)) >= 0)
	                {
	                    startIndex = i + 1;
	                    // A candidate that would run past the end means no later candidate fits
	                    // either, so the search stops.
	                    if (i + bytes.Length > buffer.Count)
	                    {
	                        break;
	                    }
	                    var tempBits = buffer.GetRange(i, bytes.Length).ToArray();
	                    var result = Compare(bytes, tempBits);
	                    if (result)
	                    {
	                        return i;
	                    }
	                }
	            }

	            return -1;
	        }
	        catch (Exception ex)
	        {
	            LOGGER.Log(Logger.CODE_DEFAULT_ERROR, "Exception:", ex);
	        }

	        return -1;
        }

        /// <summary>
        /// True only for arrays of equal length whose bytes all match; the loop stops at the first
        /// difference.
        /// </summary>
        private static bool Compare(byte[] bytes1, byte[] bytes2)
        {
            var result = false;

            if (bytes1.Length == bytes2.Length)
            {
                var i = 0;
                while (i < bytes1.Length && bytes1[i] == bytes2[i])
                    i++;
                if (i == bytes2.Length)
                    result = true;
            }

            return result;
        }
    }
}
