/*
 * Reads bytes from a serial port set up from an XML Port element, cuts them into messages and
 * hands each message to handler objects that ClassFactory builds from that element and its
 * children. SetUp parses the stored XML again, opens the port and listens for data. It uses the
 * DataReceived event, or a polling thread on Mono. It creates the handlers once when the port is
 * static and starts an alive timer; SetDown undoes the timer and port parts. Incoming bytes
 * collect in a ByteArray until a byte-mode or end-string rule closes a message. A message that
 * arrives while _actionThread marks a running port handler is queued. The handlers' end events
 * then write an optional reply and run the next queued message, or clear the marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ClassFactoryNamespace;
using EldeTro;
using EZEventHandler.Handlers;
using DalroLia;
using Timer = System.Timers.Timer;

namespace EZEventHandler.Watchers
{
    /// <summary>
    /// Growable byte buffer that holds the bytes of one message until an end rule closes it.
    /// </summary>
    class ByteArray
    {
        /// <summary>
        /// Backing store; only the first _currSize bytes are data, the rest is spare room or stale
        /// bytes left by Clear.
        /// </summary>
        private byte[] _byteArray;

        /// <summary>
        /// Capacity of _byteArray, raised on growth; _currSize is the count of bytes in use and
        /// starts at 0.
        /// </summary>
        private long _maxSize;
        private long _currSize;

        /// <summary>
        /// Starts with room for exactly maxSize bytes; the buffer grows past it when needed.
        /// </summary>
        public ByteArray(int maxSize)
        {
            _maxSize = maxSize;
            _byteArray = new byte[maxSize];
        }

        /// <summary>
        /// Default capacity of 8000 bytes, the size the watcher's message buffer uses.
        /// </summary>
        public ByteArray()
        {
            _maxSize = 8000;
            _byteArray = new byte[_maxSize];
        }

        /// <summary>
        /// Returns a fresh copy of the bytes in use, so a caller can keep it after the buffer is
        /// cleared and refilled.
        /// </summary>
        public byte[] byteArray
        {
            get { return getActBytes(); }
        }

        public long size
        {
            get { return _currSize; }
        }

        /// <summary>
        /// Appends one byte and doubles the capacity when full. Example: with capacity 8000 and
        /// 8000 bytes stored, the next byte moves all 8000 into a 16000-byte array and lands at
        /// index 8000. Returns false only if growing throws.
        /// </summary>
        public bool Add(byte b)
        {
            if (_currSize < _maxSize)
            {
                _byteArray[_currSize] = b;
                _currSize++;
                return true;
            }

            // If the larger array can't be allocated, the catch returns false before any field has
            // changed, so the old contents stay intact.
            try
            {
                var newByteArray = new byte[_maxSize * 2];

                for (int i = 0; i < _currSize; i++)
                {
                    newByteArray[i] = _byteArray[i];
                }

                _maxSize = _maxSize * 2;

                newByteArray[_currSize] = b;
                _currSize++;
                _byteArray = newByteArray;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends a whole array. If it fits, it is copied in place; otherwise the capacity is
        /// multiplied by the smallest factor of at least 2 that fits every byte.
        /// </summary>
        public bool Add(byte[] b)
        {
            int howManyTimesToBigger;

            if ((_currSize + b.Length) <= _maxSize)
            {
                foreach (var oneByte in b)
                {
                    _byteArray[_currSize] = oneByte;
                    _currSize++;
                }
                return true;
            }

            // Example: capacity 8000, 7000 bytes stored, 20000 to add, 27000 needed. Factor 2
            // gives 16000 and 3 gives 24000, both too small, so 4 gives 32000.
            howManyTimesToBigger = 2;
            while ((_maxSize * howManyTimesToBigger) < (_currSize + b.Length))
            {
                howManyTimesToBigger++;
            }

            try
            {
                var newByteArray = new byte[_maxSize * howManyTimesToBigger];

                for (int i = 0; i < _currSize; i++)
                {
                    newByteArray[i] = _byteArray[i];
                }

                _maxSize = _maxSize * howManyTimesToBigger;

                foreach (var oneByte in b)
                {
                    newByteArray[_currSize] = oneByte;
                    _currSize++;
                }
                _byteArray = newByteArray;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only the count is reset; the array keeps its size and old bytes, which later Adds
        /// overwrite.
        /// </summary>
        public void Clear()
        {
            _currSize = 0;
        }

        /// <summary>
        /// True when any of the end strings matches the tail of the buffer; the strings are tried
        /// in order and the first match stops the search.
        /// </summary>
        public bool checkIfEnds(string[] EOAstrings)
        {
            foreach (string str in EOAstrings)
            {
                if (checkIfEnds(str)) return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the string into bytes with the application's configured encoding, so the check is
        /// byte for byte. For characters above 127 the bytes depend on that encoding.
        /// </summary>
        public bool checkIfEnds(string EOAstring)
        {
            var b = AppConfiguration.Encoding?.GetBytes(EOAstring);
            return checkIfEnds(b);
        }

        /// <summary>
        /// True when the last EOAarray.Length bytes in use equal EOAarray. A buffer shorter than
        /// the pattern never matches, and an empty pattern always matches.
        /// </summary>
        public bool checkIfEnds(byte[] EOAarray)
        {
            if (_currSize < EOAarray.Length) return false;

            // Example: buffer "AB\r\n" (size 4) and pattern "\r\n": i runs 2..3 and compares
            // buffer[2] with pattern[0] and buffer[3] with pattern[1].
            for (var i = (_currSize - EOAarray.Length); i < _currSize; i++)
            {
                if (_byteArray[i] != EOAarray[i - _currSize + EOAarray.Length]) return false;
            }
            return true;
        }

        /// <summary>
        /// Copies element by element into an array sized to _currSize, so no spare capacity is
        /// returned.
        /// </summary>
        private byte[] getActBytes()
        {
            var b = new byte[_currSize];
            for (var i = 0; i < _currSize; i++)
            {
                b[i] = _byteArray[i];
            }
            return b;
        }
    }

    public class SerialPortWatcher: IEventWatcher
    {
        public static readonly Logger LOGGER = Logger.Instance;

        /// <summary>
        /// The Port element, kept so that each SetUp can parse it again and CreateAction can hand
        /// it and its children to ClassFactory.
        /// </summary>
        private readonly XmlNode _baseXmlElement;
        /// <summary>
        /// Collects bytes across DataReceived calls, because one read may hold part of a message or
        /// several messages.
        /// </summary>
        private readonly ByteArray _messageBytes = new ByteArray();
        private readonly SerialPort _port = new SerialPort();
        /// <summary>
        /// Pending messages, guarded by lock(this) on Enqueue and Dequeue, since the port events
        /// and handler end events run on different threads.
        /// </summary>
        private readonly Queue _queue = new Queue();
        private List<IFEHPortAction> _fehActions = new List<IFEHPortAction>();
        private List<ISEHAction> _sehActions = new List<ISEHAction>();

        /// <summary>
        /// Busy marker: non-null while a port handler thread started by RunProcessMessage counts as
        /// running; MakeAction queues instead of running while it is set.
        /// </summary>
        private Thread _actionThread;
        private Thread _readThread;
        /// <summary>
        /// Milliseconds between alive notifications; the setter takes seconds and multiplies by
        /// 1000, so 30 becomes 30000.
        /// </summary>
        private int _aliveInterval = Int32.MaxValue;
        private Timer _aliveTimer;
        private bool _byByte;
        private string[] _eofStrings;
        private bool _replaceSpecialChars;
        private bool _sendResponse;
        private bool _static;
        private long _totalMsg;
        private bool enabled = true;

        /// <summary>
        /// The XElement is rewritten as text and loaded into an XmlDocument, so the rest of the
        /// class works with XmlNode; FirstChild is the Port element itself.
        /// </summary>
        public SerialPortWatcher(XElement node)
        {
            var serialWatcherDocument = new XmlDocument();
            serialWatcherDocument.LoadXml(node.ToString());
            this._baseXmlElement = serialWatcherDocument.FirstChild;
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public int AliveInterval
        {
            get { return _aliveInterval; }
            set { this._aliveInterval = 1000 * value; }
        }

        public string Class { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// Applies the Port element's attributes to the port and the watcher's flags. Missing or
        /// bad PortNumber, Class, StopBits, Parity, LineSpeed, DataBits or Handshake attributes
        /// throw, which makes SetUp fail before the port is opened.
        /// </summary>
        public void LoadXml(XmlNode node)
        {
            // A node not named Port (any case) is ignored and all earlier settings stay as they
            // were.
            if (node.Name.ToUpper() != "PORT") return;

            Name = node.Attributes["Name"] != null ? node.Attributes["Name"].Value : "('Name' argument missing in this port tag)";

            if (node.Attributes["PortNumber"] != null)
            {
                try
                {
                    // The number is appended to "COM", so PortNumber="3" gives port name "COM3";
                    // an invalid name is wrapped in a new exception.
                    _port.PortName = "COM" + node.Attributes["PortNumber"].Value;
                }
                catch (Exception e)
                {
                    throw new Exception("'PortNumber' attribute has incorect value", e);
                }
            }
            else
            {
                throw new Exception("'PortNumber' to watch not specified !");
            }

            // Either spelling of the attribute, with any value other than "true" in any case,
            // disables the watcher, and SetUp then opens nothing.
            if (node.Attributes["enabled"] != null && node.Attributes["enabled"].Value.ToLower() != "true")
            {
                enabled = false;
            }

            if (node.Attributes["Enabled"] != null && node.Attributes["Enabled"].Value.ToLower() != "true")
            {
                enabled = false;
            }

            if (node.Attributes["Class"] != null) Class = node.Attributes["Class"].Value;
            else throw new Exception("'Class' argument missing for port to watch: " + _port.PortName + "!\nPort will not be watched.");

            // Static defaults to true: handlers are built once in SetUp and reused for every
            // message; false builds them again for each message.
            if (node.Attributes["Static"] != null)
            {
                _static = node.Attributes["Static"].Value.ToLower() == "true";
            }else
            {
                _static = true;
            }

            if (node.Attributes["SendResponse"] != null)
            {
                _sendResponse = node.Attributes["SendResponse"].Value.ToLower() == "true";
            }else
            {
                _sendResponse = false;
            }

            try
            {
                // A missing LineSpeed attribute gives a NullReferenceException and a non-number a
                // FormatException; both are logged and rethrown. DataBits below works the same
                // way.
                _port.BaudRate = int.Parse(node.Attributes["LineSpeed"].Value);
            }
            catch (Exception)
            {
                Logging.LogError(this, "Could not set BaudRate.");
                throw;
            }

            try
            {
                _port.DataBits = int.Parse(node.Attributes["DataBits"].Value);
            }
            catch (Exception)
            {
                Logging.LogError(this, "Could not set DataBits.");
                throw;
            }

            // Only the exact texts "1", "1.5" and "2" are accepted.
            if (node.Attributes["StopBits"] != null)
            {
                switch (node.Attributes["StopBits"].Value)
                {
                    case "1":
                        _port.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    case "1.5":
                        _port.StopBits = System.IO.Ports.StopBits.OnePointFive;
                        break;
                    case "2":
                        _port.StopBits = System.IO.Ports.StopBits.Two;
                        break;
                    default:
                        throw new Exception("'StopBits' has incorrect value !");
                }
            }
            else
            {
                throw new Exception("'StopBits' not specified !");
            }

            // Parity names are matched case-sensitively, so "even" is rejected.
            if (node.Attributes["Parity"] != null)
            {
                switch (node.Attributes["Parity"].Value)
                {
                    case "Even":
                        _port.Parity = System.IO.Ports.Parity.Even;
                        break;
                    case "Mark":
                        _port.Parity = System.IO.Ports.Parity.Mark;
                        break;
                    case "None":
                        _port.Parity = System.IO.Ports.Parity.None;
                        break;
                    case "Odd":
                        _port.Parity = System.IO.Ports.Parity.Odd;
                        break;
                    case "Space":
                        _port.Parity = System.IO.Ports.Parity.Space;
                        break;
                    default:
                        throw new Exception("'Parity' has incorrect value !");
                }
            }
            else
            {
                throw new Exception("'Parity' not specified !");
            }

            try
            {
                // CtsRts maps to RequestToSend, and DsrDtr sets no handshake, as None does. An
                // unlisted value leaves the port's handshake unchanged, while a missing attribute
                // throws and is logged.
                switch (node.Attributes["Handshake"].Value)
                {
                    case "CtsRts":
                        _port.Handshake = Handshake.RequestToSend;
                        break;
                    case "XonXoff":
                        _port.Handshake = Handshake.XOnXOff;
                        break;

                    case "DsrDtr":
                        _port.Handshake = Handshake.None;
                        break;

                    case "None":
                        _port.Handshake = Handshake.None;
                        break;
                }
            }
            catch (Exception)
            {
                Logging.LogError(this, "Could not set Handshake.");
                throw;
            }

            // Both spellings are checked; "true" turns byte mode on, anything else turns it off.
            if (node.Attributes["byByte"] != null)
            {
                _byByte = node.Attributes["byByte"].Value.ToLower() == "true";
            }

            // Read after the lower-case spelling, so when both are present ByByte decides.
            if (node.Attributes["ByByte"] != null)
            {
                _byByte = node.Attributes["ByByte"].Value.ToLower() == "true";
            }

            // Without this attribute _eofStrings keeps its earlier value; any parsing failure
            // becomes one generic exception.
            if (node.Attributes["EOFCharacter"] != null)
            {
                try
                {
                    parseEOFChar(node.Attributes["EOFCharacter"].Value);
                }
                catch
                {
                    throw new Exception("EOF Character parsing error !");
                }
            }

            // This only ever turns the flag on; the value is copied into each PortMessage.
            if (node.Attributes["ReplaceSpecialChars"] != null && node.Attributes["ReplaceSpecialChars"].Value.ToLower() == "true")
            {
                _replaceSpecialChars = true;
            }
        }

        /// <summary>
        /// Stops the alive timer and detaches and closes the port. Closing also ends the Mono read
        /// loop, which checks IsOpen. Queued messages and handler lists are left as they are.
        /// </summary>
        public void SetDown()
        {
            if (_aliveTimer != null)
            {
                _aliveTimer.Stop();
                _aliveTimer.Elapsed -= aliveTimer_Elapsed;
                _aliveTimer = null;
                if (LOGGER.IsDebugLogToFile)
                {
                    Logging.LogDebug(this, "Alert alive timer stopped.");
                }
            }
            if (_port != null)
            {
                _port.DataReceived -= _port_DataReceived;
                _port.ErrorReceived -= _port_ErrorReceived;
                _port.Close();
                Logging.Log(this, "Serial port {0} closed successfully.", _port.PortName);
            }
            Logging.LogDebug(this, "Set down: " + Name);
        }

        /// <summary>
        /// Order matters: settings are loaded before Open because PortName and line settings come
        /// from the XML; the events are attached after Open; handlers and the timer come last, only
        /// once the port is open.
        /// </summary>
        public void SetUp()
        {
            // Clears the busy marker so the first message after a restart runs at once instead of
            // waiting in the queue.
            _actionThread = null;
            // Closing first lets SetUp run again on a port that is still open from an earlier
            // call: LoadXml can't set the name of an open port.
            if (_port.IsOpen)
            {
                _port.Close();
            }
            LoadXml(_baseXmlElement);
            if (Enabled)
            {
                try
                {
                    // If Open throws, the error is logged and rethrown, and no events, handlers or
                    // timer are set up.
                    _port.Open();
                    _port.DtrEnable = true;
                }
                catch (Exception e)
                {
                    Logging.LogError(this, e);
                    throw;
                }
                _port.DataReceived += _port_DataReceived;
                _port.ErrorReceived += _port_ErrorReceived;
                // Mono never raises DataReceived: there the port is read on a thread of its own.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    _readThread = new Thread(ReadPort) { IsBackground = true };
                    _readThread.Start();
                }
                Logging.Log(this, "Serial port {0} has beend successfully opened.", _port.PortName);
                Logging.LogDebug(this, "Baudrate: " + _port.BaudRate);
                Logging.LogDebug(this, "Data: " + _port.DataBits);
                Logging.LogDebug(this, "Parity: " + _port.Parity);
                Logging.LogDebug(this, "Stop bits: " + _port.StopBits);
                Logging.LogDebug(this, "Flow control: " + _port.Handshake);
                if (_static)
                {
                    // Handlers of an earlier SetUp are dropped, so each message runs once.
                    _fehActions.Clear();
                    _sehActions.Clear();
                    CreateAction(null);
                }
                // A new timer is made on each SetUp with the current AliveInterval in
                // milliseconds; SetDown stops and drops it.
                _aliveTimer = new Timer(AliveInterval);
                _aliveTimer.Elapsed += aliveTimer_Elapsed;
                _aliveTimer.Enabled = true;
                _aliveTimer.Start();
                Logging.LogDebug(this, "Set up: " + Name);
            }
        }

        private void AliveNotification()
        {
            LOGGER.Log(Logger.ALERT_ALIVE, GetType().Name, Name);
        }

        /// <summary>
        /// Builds handler objects from the Port element and each child node, and sorts them into
        /// port handlers, which get an end event, and simple handlers. The message is used only for
        /// the port name in log text and may be null.
        /// </summary>
        private void CreateAction(PortMessage message)
        {
            try
            {
                var handlers = new List<Object>();
                try
                {
                    // Contains skips an object equal to one already collected; a ClassFactory
                    // exception is logged and ends the build with no handlers added.
                    object o = ClassFactory.CreateObject(_baseXmlElement);
                    if (!handlers.Contains(o)) handlers.Add(o);
                    if (_baseXmlElement.HasChildNodes)
                    {
                        foreach (XmlNode node in _baseXmlElement.ChildNodes.Cast<XmlNode>())
                        {
                            o = ClassFactory.CreateObject(node);
                            if (!handlers.Contains(o)) handlers.Add(o);
                        }
                    }                    
                }
                catch (Exception e)
                {
                    Logging.LogError(this, e);
                    _actionThread = null;
                    return;
                }

                // Stops at the first null or unsupported handler, so handlers already added to the
                // lists stay registered and later ones are not added.
                foreach (object handler in handlers)
                {
                    if (handler == null)
                    {
                        Logging.LogError(this, "Handling class for port " + (message == null ? _port.PortName : message.PortName ) + " not found. --> " + ClassFactory.Errors);
                        _actionThread = null;
                        return;
                    }

                    // A handler that is not a port handler but is an ISEHAction joins _sehActions;
                    // those get no end event and so never advance the queue.
                    if (!(handler is IFEHPortAction))
                    {
                        if (handler is ISEHAction)
                        {
                            _sehActions.Add(handler as ISEHAction);
                            continue;
                        }
                        Logging.LogError(this, "Handling class for port " + (message == null ? _port.PortName : message.PortName) + " do not inherit IFEHPortAction interface!");
                        _actionThread = null;
                        return;
                    }
                    // With SendResponse the handler's end event carries a reply string; otherwise
                    // the plain end event is used. Both lead to OnEndOfHandler.
                    if (!_sendResponse)
                    {
                        (handler as IFEHPortAction).OnEndOfHandling += action_OnEndOfHandling;
                    }
                    else
                    {
                        (handler as IFEHPortAction).OnEndWithParmOfHandling += action_OnEndWithParmOfHandling;
                    }
                    _fehActions.Add(handler as IFEHPortAction);
                }
            }
            catch (Exception e)
            {
                Logging.LogError(this, e);
                _actionThread = null;
                throw;
            }
        }

        /// <summary>
        /// Runs the message now if no port handler is marked busy, else queues it for
        /// OnEndOfHandler. If no port handler exists, _actionThread stays null and every message
        /// runs at once.
        /// </summary>
        private void MakeAction(PortMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            if (LOGGER.IsDebugLogToFile)
            {
                Logging.LogDebug(this, "Invoking action on port " + message.PortName + ", msg # " + message.MsgNumber);
            }

            if (_actionThread != null)
            {
                if (LOGGER.IsDebugLogToFile)
                {
                    Logging.LogDebug(this, "Waiting for previus action to finish. Port : " + message.PortName + ", msg # " + message.MsgNumber);
                }
                lock (this)
                {
                    _queue.Enqueue(message);
                }
            }
            else
            {
                RunProcessMessage(message);
            }
        }

        /// <summary>
        /// Called when a port handler ends. It writes the reply to the port when it is non-empty
        /// and SendResponse is on. It then starts the next queued message, or clears the busy
        /// marker when the queue is empty.
        /// </summary>
        private void OnEndOfHandler(string param)
        {
            try
            {
                if (!string.IsNullOrEmpty(param))
                {
                    if (_sendResponse)
                    {
                        try
                        {
                            if (LOGGER.IsDebugLogToFile)
                            {
                                Logging.LogDebug(this, "OnEndOfHandler before send.");
                            }
                            // Write(string) encodes the text with the port's own Encoding; a
                            // failed write is only logged and the queue is still served.
                            _port.Write(param);
                            if (LOGGER.IsDebugLogToFile)
                            {
                                Logging.LogDebug(this, "OnEndOfHandler after send.");
                            }
                        }
                        catch (Exception e)
                        {
                            Logging.LogError(this, e);
                        }
                    }
                }
                // Only one queued message is started here; the rest wait for later end events.
                if (_queue.Count > 0)
                {
                    Logging.LogDebug(this, "OnEndOfHandler messageQueue > 0");
                    PortMessage message;
                    lock (this)
                    {
                        message = _queue.Dequeue() as PortMessage;
                    }
                    RunProcessMessage(message);
                }
                else
                {
                    Logging.LogDebug(this, "OnEndOfHandler messageQueue = 0");
                    _actionThread = null;
                }
            }
            catch (Exception e)
            {
                Logging.LogError(this, e);
                _actionThread = null;
            }
        }

        /// <summary>
        /// Starts every port handler and every simple handler for the message on background threads
        /// and returns without waiting.
        /// </summary>
        private void RunProcessMessage(PortMessage message)
        {
            if (LOGGER.IsDebugLogToFile)
            {
                Logging.LogDebug(this, "RunProcessMessage on port " + message.PortName + ", msg # " + message.MsgNumber);
            }
            try
            {
                if (!_static)
                {
                    // Handlers are made afresh for this message, then run as the static ones are.
                    _fehActions = new List<IFEHPortAction>();
                    _sehActions = new List<ISEHAction>();
                    CreateAction(message);
                }
                {
                    // Multiple handlers
                    foreach (var action in _fehActions)
                    {
                        action.message = message;
                        // Each port handler gets its own background thread. The marker keeps only
                        // the last thread started. A handler that fails logs and rethrows; caught here, it
                        // does not end the process.
                        _actionThread = new Thread(() => { try { action.ProcessMessage(); } catch (Exception ex) { Logging.LogError(this, ex); } }) { IsBackground = true };
                        _actionThread.Start();
                    }

                    // Multiple handlers
                    foreach (var action in _sehActions)
                    {
                        // Each simple handler gets the raw message bytes and two null arguments;
                        // exceptions are logged on its own thread.
                        new Thread(() => { try { action.Process(message.MessageData, null, null); } catch (Exception ex) { Logging.LogError(this, ex); } }) { IsBackground = true }.Start();
                    }

                }
            }
            catch (Exception e)
            {
                Logging.LogError(this, e);
            }
        }

        /// <summary>
        /// Reads whatever bytes are waiting and adds them one by one to the message buffer. A
        /// message is closed after a byte when byte mode is on or the buffer ends with an end
        /// string. The argument is null when ReadPort calls in.
        /// </summary>
        private void _port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (LOGGER.IsDebugLogToFile)
            {
                Logging.LogDebug(this, "Event received {0}, from {1}.", e?.EventType, _port.PortName);
            }

            // Only the bytes already waiting are read, so one call may see part of a message; the
            // rest is kept in _messageBytes for later calls.
            var bufLength = _port.BytesToRead;
            var buf = new byte[bufLength];
            _port.Read(buf, 0, bufLength);

            if (LOGGER.IsDebugLogToFile)
            {
                var chars = AppConfiguration.Encoding?.GetString(buf);
                Logging.LogDebug(this, "Data received from {0}: {1} ({2}).", _port.PortName, chars, chars);
            }

            foreach (var b in buf)
            {
                if (!_messageBytes.Add(b))
                {
                    throw new Exception("Out of memory for interal buffer.");
                }
                // Example: with end string "\r\n", chunks "AB\r" then "\n" close one message
                // "AB\r\n", end string included. In byte mode each byte is its own one-byte
                // message.
                if (_byByte || _messageBytes.checkIfEnds(_eofStrings))
                {
                    // MsgNumber counts messages on this watcher from 1; MessageData is a copy, so
                    // clearing the buffer below leaves it intact.
                    var message = new PortMessage
                    {
                        PortName = _port.PortName,
                        MsgNumber = ++_totalMsg,
                        ReceivedOn = DateTime.Now,
                        MessageData = _messageBytes.byteArray,
                        ReplaceSpecialChars = _replaceSpecialChars
                    };

                    MakeAction(message);
                    _messageBytes.Clear();
                }
            }
        }

        /// <summary>
        /// Hands the bytes that arrive to _port_DataReceived, as the DataReceived event does, until
        /// the port is closed or a later SetUp starts another reader.
        /// </summary>
        private void ReadPort()
        {
            while (_port.IsOpen && _readThread == Thread.CurrentThread)
            {
                try
                {
                    // Polls every 20 ms when nothing is waiting; errors are logged only while the
                    // port is still open, so a close during a read stays silent.
                    if (_port.BytesToRead > 0) _port_DataReceived(_port, null);
                    else Thread.Sleep(20);
                }
                catch (Exception e)
                {
                    if (_port.IsOpen) Logging.LogError(this, e);
                }
            }
        }

        /// <summary>
        /// Serial line errors are only logged; the buffer and queue are not touched.
        /// </summary>
        private void _port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Logging.LogError(this, "Error received: {0}.", e.EventType);
        }

        #region Handler Events

        private void action_OnEndOfHandling()
        {
            OnEndOfHandler(null);
        }

        private void action_OnEndWithParmOfHandling(string param)
        {
            OnEndOfHandler(param);
        }

        #endregion

        /// <summary>
        /// Runs on a timer thread every AliveInterval ms and logs an alive alert with the class
        /// name and Name.
        /// </summary>
        private void aliveTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            AliveNotification();
        }

        /// <summary>
        /// Parses the EOFCharacter text into end strings. Alternatives are split on '|'; inside
        /// each one, plain text is taken literally, &lt;CR&gt; gives "\r", &lt;LF&gt; gives "\n"
        /// and &lt;n&gt; gives the character with code n (0-255). Example:
        /// "&lt;CR&gt;&lt;LF&gt;|END&lt;3&gt;" gives "\r\n" and "END" followed by char 3.
        /// </summary>
        private void parseEOFChar(string xmlEOFChar)
        {
            var eofs = new ArrayList();

            var withinTags = false;
            var buf = "";
            var eof = "";

            // A trailing '|' yields an empty alternative, and an empty end string matches after
            // every byte, so "<CR>|" closes a message at each byte.
            var eofses = xmlEOFChar.Split('|');

            foreach (string actEOFS in eofses)
            {
                for (var i = 0; i < actEOFS.Length; i++)
                {
                    var letter = actEOFS[i];

                    switch (letter)
                    {
                        case '<':
                            if (withinTags)
                            {
                                throw new Exception("Parsing error");
                            }
                            withinTags = true;
                            break;
                        case '>':
                            if (!withinTags)
                            {
                                throw new Exception("Parsing error");
                            }
                            withinTags = false;
                            // Tag names are case-sensitive; anything besides CR and LF must be a
                            // decimal byte, else byte.Parse throws and LoadXml reports a parsing
                            // error.
                            switch (buf)
                            {
                                case "CR":
                                    eof += "\r";
                                    break;
                                case "LF":
                                    eof += "\n";
                                    break;
                                default:
                                    var zn = byte.Parse(buf);
                                    eof += ((Char)zn).ToString();
                                    break;
                            }
                            buf = "";
                            break;
                        default:
                            if (withinTags)
                            {
                                buf += letter;
                            }
                            else
                            {
                                eof += letter;
                            }
                            break;
                    }
                }
                // The built string is stored and reset for the next alternative.
                eofs.Add(eof);
                eof = "";
            }

            // The ArrayList is turned into a typed string array; it replaces any end strings from
            // an earlier load.
            _eofStrings = (string[])eofs.ToArray(Type.GetType("System.String"));
        }
    }
}
