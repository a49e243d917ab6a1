/*
 * Sends a PortMessage's text out over a serial port that is configured from XML. The constructor
 * only stores the XML node, and every ProcessMessage call re-reads it through LoadXml to set the
 * port name, enable flag, baud rate, data bits, stop bits, parity and handshake. If the port is
 * enabled, it is then opened, DTR is raised, the message string is written and the port is closed.
 * Failures are logged and rethrown, and once the send attempt starts, OnEndOfHandling is raised
 * even on failure.
 */
using System;
using System.Xml;
using System.IO.Ports;
using EldeTro;
using EZEventHandler.Handlers;
using EZEventHandler;
using ClassFactoryNamespace;

namespace FEHDefaultPlugins
{
  /// <summary>
  /// A handles to send a message to a Serial Port.
  ///
  /// Input: Port message
  /// Output: SerialPort
  /// </summary>
  [ClassName("SerialPort")]
  public class FEHSerialPort : IFEHPortAction
  {
    #region EVENTS
    public event EndEventHandler OnEndOfHandling;
    public event EndEventWithParamHandler OnEndWithParmOfHandling;
    #endregion

    #region FIELDS

    /// <summary>
    /// LoadXml can only set this to false, never back to true.
    /// </summary>
    private bool enabled = true;

    /// <summary>
    /// A single SerialPort is reused across calls, and each LoadXml overwrites its settings.
    /// </summary>
    private readonly System.IO.Ports.SerialPort _port = new System.IO.Ports.SerialPort();

    private PortMessage _message;

    private XmlNode _baseXmlElement;
    #endregion

    #region CONSTRUCTORS
    public FEHSerialPort(XmlNode baseXmlElement)
    {
      _baseXmlElement = baseXmlElement;
    }
    #endregion

    #region METHODS

    public void ProcessMessage()
    {
      // LoadXml runs before the try block, so a configuration error propagates without raising
      // OnEndOfHandling.
      LoadXml(_baseXmlElement);
      // Closes a port left open by an earlier failed write, so that the Open below does not fail
      // on an already open port.
      if(_port.IsOpen){
        _port.Close();
      }
      try
      {
       if(enabled==true){
          _port.Open();
          _port.DtrEnable=true;
          // If message was never set, this throws, and the exception is logged and rethrown like
          // any other failure.
          _port.Write(message.MessageString);
          _port.Close();
        }

      }
      catch (Exception ex)
      {
        Logging.LogError(this, ex);
        throw;
      }
      finally { EndOfHandling(); }
    }

    public PortMessage message
    {
      get { return _message; }
      set { _message = value; }
    }

    public void LoadXml(XmlNode node)
    {
      XmlNode portNode = node;
      // Any other node name returns quietly and leaves the port with its previous or default
      // settings.
      if (node.Name.ToUpper() != "PORT" && node.Name.ToUpper() != "OUTPUTPORT") return;

      if (node.HasChildNodes)
      {
        // A nested OutputPort child takes precedence. For example, <Port><OutputPort
        // PortNumber="3" .../></Port> gives COM3.
        XmlNode outputPortNode = node.SelectSingleNode("OutputPort");
        if (outputPortNode != null)
          portNode= outputPortNode;
      }

      if (portNode.Attributes["PortNumber"] != null)
      {
        try
        {
          _port.PortName = "COM" + portNode.Attributes["PortNumber"].Value;
        }
        catch (Exception ex)
        {
          throw new Exception("'Output PortNumber' attribute has incorect value", ex);
        }
      }
      else
      {
        throw new Exception("'Output PortNumber' to watch not specified !");
      }

      // Either spelling is accepted. Any value other than a case-insensitive "true", such as "0",
      // disables sending. A missing attribute leaves the flag unchanged.
      if ((portNode.Attributes["enabled"]!=null && portNode.Attributes["enabled"].Value.ToLower()!="true")
      ||  (portNode.Attributes["Enabled"]!=null && portNode.Attributes["Enabled"].Value.ToLower()!="true"))
      enabled=false;
  
      try
      {
        // A missing LineSpeed attribute throws a NullReferenceException, and non-numeric text
        // throws a FormatException. Both are logged and rethrown.
        _port.BaudRate = Int32.Parse(portNode.Attributes["LineSpeed"].Value);
      }
      catch (Exception)
      {
        Logging.LogError(this, "Could not set BaudRate.");
        throw;
      }

      try
      {
        _port.DataBits = Int32.Parse(portNode.Attributes["DataBits"].Value);
      }
      catch (Exception)
      {
        Logging.LogError(this, "Could not set DataBits.");
        throw;
      }

      String strTemp;

      if (portNode.Attributes["StopBits"] != null)
      {
        strTemp = portNode.Attributes["StopBits"].Value;
        // Matching is by exact text, so "1.0" is rejected.
        switch (strTemp)
        {
          case "1":
            _port.StopBits = StopBits.One;
            break;
          case "1.5":
            _port.StopBits = StopBits.OnePointFive;
            break;
          case "2":
            _port.StopBits = StopBits.Two;
            break;
          default:
            throw new Exception("'StopBits' has incorrect value !");
        }
      }
      else
      {
        throw new Exception("'StopBits' not specified !");
      }

      if (portNode.Attributes["Parity"] != null)
      {
        strTemp = portNode.Attributes["Parity"].Value;
        // Matching is case-sensitive, so "even" is rejected.
        switch (strTemp)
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
        // An unlisted value leaves the handshake unchanged. A missing attribute throws, and the
        // error is logged and rethrown. DsrDtr maps to None.
        switch (portNode.Attributes["Handshake"].Value)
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
    }
    #endregion

    #region PRIVATE METHODS
    private void EndOfHandling()
    {
      if (OnEndOfHandling != null)
      {
        OnEndOfHandling();
      }
    }
    #endregion
  }
}
