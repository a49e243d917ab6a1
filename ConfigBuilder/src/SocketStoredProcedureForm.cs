/*
 * Edits one XML configuration element, plus its OutputPort and OutputSocket child elements,
 * through a tabbed dialog. The constructor binds the mode and protocol combo boxes and keeps the
 * node. The Load handler first adds missing defaults: root attributes only when the root has none,
 * and each child only when it is absent. It then copies attribute values into the controls.
 * OkBtn_Click writes the control values back as attributes on the same node objects, so the
 * caller's document changes in place. EOF patterns pass through AdjustEOFStringFromXML when read
 * and AdjustEOFStringToXML when written, while the two Debug tab controls send custom commands to
 * a Windows service instead of touching the XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;

namespace ConfigBuilder
{
    public partial class SocketStoredProcedureForm : Form
    {
        /// <summary>
        /// The caller's own node, so every attribute or child added here lands directly in its
        /// owner document, including the defaults Load adds before the user confirms or cancels.
        /// </summary>
        private readonly XmlNode _baseXmlElement;

        /// <summary>
        /// Used with an existing element; the parameterless constructor below binds no lists and
        /// stores no node.
        /// </summary>
        public SocketStoredProcedureForm(XmlNode baseXmlElement)
        {
            InitializeComponent();
            // The display text and the value differ: SelectedValue is "ClientMode" or
            // "ServerMode", the strings InitializeView, Load and OkBtn_Click compare against,
            // never "Client" or "Server".
            _modeSource.DataSource = new List<SocketMode>
            {
                new SocketMode{Name="Client", Value="ClientMode"},
                new SocketMode{Name="Server", Value="ServerMode"}
            };
            // Values are the ProtocolType enum itself, so SelectedValue.ToString() yields "Tcp" or
            // "Udp", the same text Load compares with when reading back.
            _protocolSource.DataSource=new List<SocketProtocol>
            {
                new SocketProtocol{Name=ProtocolType.Tcp.ToString(), Value=ProtocolType.Tcp},
                new SocketProtocol{Name=ProtocolType.Udp.ToString(), Value=ProtocolType.Udp}
            };
            // The combos bind to the lists themselves rather than to the BindingSource objects,
            // and DisplayMember and ValueMember are set after DataSource.
            _modeComboBox.DataSource = _modeSource.DataSource;
            _protocolComboBox.DataSource = _protocolSource.DataSource;
            _modeComboBox.DisplayMember = "Name";
            _modeComboBox.ValueMember = "Value";
            _protocolComboBox.DisplayMember="Name";
            _protocolComboBox.ValueMember="Value";

            // Fresh list instances for the output tab: two combos bound to the same list would
            // share one position in the form's BindingContext, so choosing a mode on one tab would
            // move the other.
            outputModeSource.DataSource = new List<SocketMode>
            {
                new SocketMode{Name="Client", Value="ClientMode"},
                new SocketMode{Name="Server", Value="ServerMode"}
            };
            outputProtocolSource.DataSource = new List<SocketProtocol>
            {
                new SocketProtocol{Name=ProtocolType.Tcp.ToString(), Value=ProtocolType.Tcp},
                new SocketProtocol{Name=ProtocolType.Udp.ToString(), Value=ProtocolType.Udp}
            };
            outputModeComboBox.DataSource = outputModeSource.DataSource;
            outputProtocolComboBox.DataSource = outputProtocolSource.DataSource;
            outputModeComboBox.DisplayMember = "Name";
            outputModeComboBox.ValueMember = "Value";
            outputProtocolComboBox.DisplayMember = "Name";
            outputProtocolComboBox.ValueMember = "Value";

            _baseXmlElement = baseXmlElement;
        }

        /// <summary>
        /// Builds only the designer controls; _baseXmlElement stays null and the mode and protocol
        /// combos receive no item lists.
        /// </summary>
        public SocketStoredProcedureForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets an attribute, first creating it through the node's owner document if it is missing.
        /// Any exception is swallowed, so a null node (for example a child lookup that found
        /// nothing) leaves the document unchanged instead of stopping the save part way.
        /// </summary>
        private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
        {
            try
            {
                if (node.Attributes[AttribName] == null)
                {
                    // After Append the attribute is in the collection, so the indexer on the next
                    // line finds it whether it was just created or already existed.
                    node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
                }
                node.Attributes[AttribName].Value = Value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the attribute's text when present, else defaultValue; the default is never
        /// written back to the node. A null node throws here, which is why Load reads the children
        /// only after creating them.
        /// </summary>
        private string GetAttribValue(XmlNode node, string AttribName, string defaultValue)
        {
            if (node.Attributes[AttribName] != null)
            {
                return node.Attributes[AttribName].Value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Builds a detached attribute with its value set; it only appears in the document once the
        /// caller appends it to node.Attributes.
        /// </summary>
        private XmlAttribute CreateAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            return attribute;
        }

        /// <summary>
        /// The Address IP label and box are enabled only when the selected mode value is ServerMode
        /// and greyed out in client mode. Called from the mode combo's change handler and once more
        /// at the end of Load.
        /// </summary>
        private void InitializeView()
        {
            _ipLabel.Enabled = _modeComboBox.SelectedValue.ToString() == "ServerMode";
            _addressIPTextBox.Enabled = _modeComboBox.SelectedValue.ToString() == "ServerMode";
        }
        /// <summary>
        /// Copies every control back into attributes, overwriting whatever Load read: root
        /// attributes first, then the OutputPort child, then OutputSocket. Text boxes are written
        /// exactly as typed, with no number or range check.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            //Common tab
            ChangeAttribValue(_baseXmlElement, "Name", _nameTextBox.Text);
            //Socket tab
            ChangeAttribValue(_baseXmlElement, "IPPort", _ipPortTextBox.Text);
            // Check states are stored as bool.ToString(), giving "True" or "False"; bool.Parse in
            // Load accepts either case, so the round trip holds.
            ChangeAttribValue(_baseXmlElement, "EnablePortOnFirewall", _openPortOnFirewallCheckBox.Checked.ToString());
            ChangeAttribValue(_baseXmlElement, "EnableSniffing", sniffingEnabledCheckBox.Checked.ToString());
            // Example: "<CR><LF>" is stored unchanged, while "a/b" is stored as "a<47>b" (traced
            // in AdjustEOFStringToXML).
            ChangeAttribValue(_baseXmlElement, "EOFCharacter", AdjustEOFStringToXML(_endOfFileCharacterTextBox.Text));
            ChangeAttribValue(_baseXmlElement, "Length", _lengthTextBox.Text);
            //Class tab
            ChangeAttribValue(_baseXmlElement, "StoredProcedureName", _storedProcedureNameTextBox.Text);
            ChangeAttribValue(_baseXmlElement, "ConnectionString", _connectionStringTextBox.Text);
            ChangeAttribValue(_baseXmlElement, "HandleImmidiately", _handleIncomingDataImmidiatelyCheckBox.Checked.ToString());
            ChangeAttribValue(_baseXmlElement, "SocketPacketSize", _packetSizeTextBox.Text);
            ChangeAttribValue(_baseXmlElement, "CutClientAfterFirstFrame", _cutClientAfterFirstFrameCheckBox.Checked.ToString());
            ChangeAttribValue(_baseXmlElement, "CutClientAfterTimeout", _cutClientAfterTimeoutCheckBox.Checked.ToString());
            // Stored as a boolean rather than as the combo value: the client entry gives "True",
            // the server entry "False".
            ChangeAttribValue(_baseXmlElement, "ClientMode", (_modeComboBox.SelectedValue.ToString() == "ClientMode").ToString());
            // Enum name of the selected protocol, so "Tcp" or "Udp".
            ChangeAttribValue(_baseXmlElement, "ProtocolType", _protocolComboBox.SelectedValue.ToString());
            ChangeAttribValue(_baseXmlElement, "AddressIP", _addressIPTextBox.Text);
            ChangeAttribValue(_baseXmlElement, "ExtraDebugLog", _additionalDebuggingCheckBox.Checked.ToString());
            ChangeAttribValue(_baseXmlElement, "ThirdParameterAvailable", _thirdParamterInStoredProcedureAvailableCheckBox.Checked.ToString());
            ChangeAttribValue(_baseXmlElement, "CustomName", _customNameTextBox.Text);

            // First child whose name matches case-insensitively; Load has created it when missing,
            // and a null result would make every write below a no-op through ChangeAttribValue's
            // catch.
            var outputPortNode = _baseXmlElement.ChildNodes.Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputPort", StringComparison.InvariantCultureIgnoreCase));
            // The visible combo text is stored, so the saved value is the item label, e.g. "38400"
            // for line speed.
            ChangeAttribValue(outputPortNode, "PortNumber", outputPortNo.Text);
            ChangeAttribValue(outputPortNode, "LineSpeed", outputLineSpeed.Text);
            ChangeAttribValue(outputPortNode, "DataBits", outputDataBits.Text);
            ChangeAttribValue(outputPortNode, "StopBits", outputStopBits.Text);
            ChangeAttribValue(outputPortNode, "Parity", outputparity.Text);
            ChangeAttribValue(outputPortNode, "Handshake", outputHandshake.Text);
            ChangeAttribValue(outputPortNode, "ErrorReplacement", outputErrorReplacement.Checked.ToString());
            ChangeAttribValue(outputPortNode, "RecvQueueLength", outputRecvQueueLength.Value.ToString());
            ChangeAttribValue(outputPortNode, "AbortOnError", outputAbortOnError.Checked.ToString());
            ChangeAttribValue(outputPortNode, "NullDiscard", outputNullDiscard.Checked.ToString());
            ChangeAttribValue(outputPortNode, "Poling", outputpoling.Checked.ToString());
            // PolingInterval is updated only while polling is checked; otherwise the attribute
            // keeps its earlier value, 200 on a freshly created node.
            if ( outputpoling.Checked )
            {
                ChangeAttribValue(outputPortNode, "PolingInterval", outputPolingInterval.Value.ToString());
            }
            ChangeAttribValue(outputPortNode, "byByte", outputbyByte.Checked.ToString());
            // EOFCharacter is updated only when byte-by-byte reception is off; with byByte checked
            // the stored pattern is left as it was.
            if ( !outputbyByte.Checked )
            {
                ChangeAttribValue(outputPortNode, "EOFCharacter", AdjustEOFStringToXML(outputEOFCharacter.Text));
            }
            ChangeAttribValue(outputPortNode, "TxFlowCTS", outputTxFlowCTS.Checked.ToString());
            ChangeAttribValue(outputPortNode, "enabled", outputComEnabled.Checked.ToString());

            // Same lookup rule as OutputPort: first child named OutputSocket in any letter case.
            var outputSocketNode = _baseXmlElement.ChildNodes.Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputSocket", StringComparison.InvariantCultureIgnoreCase));

            ChangeAttribValue(outputSocketNode, "IPPort", outputIpPortTextBox.Text);
            ChangeAttribValue(outputSocketNode, "EnablePortOnFirewall", outputOpenPortOnFirewallCheckBox.Checked.ToString());
            ChangeAttribValue(outputSocketNode, "EOFCharacter", AdjustEOFStringToXML(outputEndOfFileCharacterTextBox.Text));
            ChangeAttribValue(outputSocketNode, "Length", outputLengthTextBox.Text);
            ChangeAttribValue(outputSocketNode, "HandleImmidiately", outputHandleIncomingDataImmidiatelyCheckBox.Checked.ToString());
            ChangeAttribValue(outputSocketNode, "SocketPacketSize", outputPacketSizeTextBox.Text);
            ChangeAttribValue(outputSocketNode, "CutClientAfterFirstFrame", outputCutClientAfterFirstFrameCheckBox.Checked.ToString());
            ChangeAttribValue(outputSocketNode, "CutClientAfterTimeout", outputCutClientAfterTimeoutCheckBox.Checked.ToString());
            // Same boolean encoding as the root ClientMode attribute.
            ChangeAttribValue(outputSocketNode, "ClientMode", (outputModeComboBox.SelectedValue.ToString() == "ClientMode").ToString());
            ChangeAttribValue(outputSocketNode, "ProtocolType", outputProtocolComboBox.SelectedValue.ToString());
            ChangeAttribValue(outputSocketNode, "AddressIP", outputAddressIPTextBox.Text);
            ChangeAttribValue(outputSocketNode, "enabled", outputSocketEnabled.Checked.ToString());

            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog;
            // Cancel needs no handler because the designer gives CancelBtn DialogResult.Cancel.
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Order matters: defaults are added first so the child lookups further down find
        /// OutputPort and OutputSocket, then values flow from attributes into controls, and
        /// InitializeView runs last.
        /// </summary>
        private void SocketStoredProcedureForm_Load(object sender, EventArgs e)
        {
            // Root defaults are added only when the element has no attributes at all; an element
            // with even one attribute gets none of them and relies on the per-call fallbacks
            // passed to GetAttribValue below.
            if (_baseXmlElement.Attributes.Count == 0)
            {
                // Each attribute is created from the owner document and appended; CustomName is
                // not among them, so it reads as an empty string through its fallback.
                XmlAttribute attribute = _baseXmlElement.OwnerDocument.CreateAttribute("Name");
                attribute.Value = "SocketStoredProcedure";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("Class");
                attribute.Value = "SEH.StoredProcedure";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("EOFCharacter");
                attribute.Value = "<CR><LF>";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("Length");
                attribute.Value = "8000";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("IPPort");
                attribute.Value = "8221";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("EnablePortOnFirewall");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("EnableSniffing");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureName");
                attribute.Value = "";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("ConnectionString");
                attribute.Value = "";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("HandleImmidiately");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("SocketPacketSize");
                attribute.Value = "8000";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("CutClientAfterFirstFrame");
                attribute.Value = "true";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("CutClientAfterTimeout");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                // ClientMode "false" means a new element starts in server mode, which also leaves
                // the Address IP fields enabled after InitializeView.
                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("ClientMode");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("ProtocolType");
                attribute.Value = "Tcp";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("AddressIP");
                attribute.Value = "127.0.0.1";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("ExtraDebugLog");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);

                attribute = _baseXmlElement.OwnerDocument.CreateAttribute("ThirdParameterAvailable");
                attribute.Value = "false";
                _baseXmlElement.Attributes.Append(attribute);
            }

            // Case-insensitive first match, so an existing child named "outputport" counts and no
            // default child is added.
            var foundNode = _baseXmlElement.ChildNodes
                .Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputPort", StringComparison.InvariantCultureIgnoreCase));
            if (foundNode == null)
            {
                // The third argument of CreateNode is the namespace URI; the element's Name is
                // still "OutputPort" with no prefix, so the name lookups elsewhere match it.
                XmlNode xmlNode = _baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "OutputPort", "OutputPort");
                // Attributes such as ReplaceSpecialChars, Static and SendResponse have no control
                // on the form and keep the values set here.
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Name", "SerialPort"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Class", "SerialPort"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "PortNumber", "1"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "ReplaceSpecialChars", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "LineSpeed", "38400"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "DataBits", "8"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "StopBits", "1"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Parity", "None"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Handshake", "None"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "ErrorReplacement", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "RecvQueueLength", "0"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "AbortOnError", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "NullDiscard", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "byByte", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Poling", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "PolingInterval", "200"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "EOFCharacter", "<CR><LF>"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Static", "True"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "SendResponse", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "TxFlowCTS", "true"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "enabled", "false"));
            
                // Appended as the last child of the root element.
                _baseXmlElement.AppendChild(xmlNode);
            }

            foundNode = _baseXmlElement.ChildNodes.Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputSocket", StringComparison.InvariantCultureIgnoreCase));
            if (foundNode == null)
            {
                // Built the same way as the OutputPort default, with socket settings that mirror
                // the root's defaults.
                XmlNode xmlNode = _baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "OutputSocket", "OutputSocket");
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Name", "Socket"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Class", "Socket"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "EOFCharacter", "<CR><LF>"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "Length", "8000"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "IPPort", "8221"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "EnablePortOnFirewall", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "HandleImmidiately", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "SocketPacketSize", "8000"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "CutClientAfterFirstFrame", "true"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "CutClientAfterTimeout", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "ClientMode", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "ProtocolType", "Tcp"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "AddressIP", "127.0.0.1"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "ExtraDebugLog", "false"));
                xmlNode.Attributes.Append(CreateAttribute(xmlNode, "enabled", "false"));
                _baseXmlElement.AppendChild(xmlNode);
            }

            // From here each control is filled from an attribute, using the fallback only when
            // that attribute is absent. Some fallbacks differ from the values created above. For
            // example, Name falls back to different text than "SocketStoredProcedure", and
            // CutClientAfterTimeout falls back to true rather than false, so these matter only for
            // elements that already had attributes.
            _nameTextBox.Text = GetAttribValue(_baseXmlElement, "Name", "SocketByteWriter");
            _ipPortTextBox.Text = GetAttribValue(_baseXmlElement, "IPPort", "8221");
            // bool.Parse throws FormatException for anything other than true or false
            // (case-insensitive, surrounding whitespace allowed), and this handler does not catch
            // it.
            _openPortOnFirewallCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "EnablePortOnFirewall", "false"));
            sniffingEnabledCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "EnableSniffing", "false"));
            // Stored tokens are turned back into visible characters, e.g. "a<47>b" shows as "a/b".
            _endOfFileCharacterTextBox.Text = AdjustEOFStringFromXML(GetAttribValue(_baseXmlElement, "EOFCharacter", "<CR><LF>"));
            _lengthTextBox.Text = GetAttribValue(_baseXmlElement, "Length", "8000");
            _storedProcedureNameTextBox.Text = GetAttribValue(_baseXmlElement, "StoredProcedureName", "");
            _connectionStringTextBox.Text = GetAttribValue(_baseXmlElement, "ConnectionString", "");
            // Setting Checked fires CheckedChanged when the value changes, so the EOF and length
            // boxes are enabled or disabled to match the loaded value.
            _handleIncomingDataImmidiatelyCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "HandleImmidiately", "false"));
            _packetSizeTextBox.Text = GetAttribValue(_baseXmlElement, "SocketPacketSize", "8000");
            _cutClientAfterFirstFrameCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "CutClientAfterFirstFrame", "true"));
            _cutClientAfterTimeoutCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "CutClientAfterTimeout", "true"));
            // "True" selects the client entry and "False" the server entry; the combo's
            // SelectedIndexChanged may already call InitializeView here, and the call at the end
            // of Load covers the case where the index did not change.
            if (bool.Parse(GetAttribValue(_baseXmlElement, "ClientMode", "true")) )
            {
                _modeComboBox.SelectedValue = "ClientMode";
            }
            else
            {
                _modeComboBox.SelectedValue = "ServerMode";
            }

            // Exact, case-sensitive comparison: only "Tcp" selects TCP, and any other text,
            // including "tcp", selects UDP.
            if (GetAttribValue(_baseXmlElement, "ProtocolType", "Tcp") == "Tcp")
            {
                _protocolComboBox.SelectedValue = ProtocolType.Tcp;
            }
            else
            {
                _protocolComboBox.SelectedValue = ProtocolType.Udp;
            }
            _addressIPTextBox.Text = GetAttribValue(_baseXmlElement, "AddressIP", "127.0.0.1");
            _additionalDebuggingCheckBox.Checked = bool.Parse(GetAttribValue(_baseXmlElement, "ExtraDebugLog", "false"));
            _thirdParamterInStoredProcedureAvailableCheckBox.Checked =
                bool.Parse(GetAttribValue(_baseXmlElement, "ThirdParameterAvailable", "false"));
            _customNameTextBox.Text = GetAttribValue(_baseXmlElement, "CustomName", "");

            // Not null here, because the block above created the child when it was missing.
            var outputSerialPortNode = _baseXmlElement.ChildNodes
                .Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputPort", StringComparison.InvariantCultureIgnoreCase));
            // Read directly instead of through GetAttribValue, so this relies on the node having a
            // PortNumber attribute, which the default node does.
            outputPortNo.Text = outputSerialPortNode.Attributes["PortNumber"].Value;

            outputLineSpeed.Text = GetAttribValue(outputSerialPortNode, "LineSpeed", "38400");
            outputDataBits.Text = GetAttribValue(outputSerialPortNode, "DataBits", "8");
            outputStopBits.Text = GetAttribValue(outputSerialPortNode, "StopBits", "1");
            outputparity.Text = GetAttribValue(outputSerialPortNode, "Parity", "None");
            outputHandshake.Text = GetAttribValue(outputSerialPortNode, "Handshake", "CtsRts");
            outputErrorReplacement.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "ErrorReplacement", "false"));
            // The designer disables these three character combos, so they only display the stored
            // or fallback value.
            outputErrorCharacter.Text = GetAttribValue(outputSerialPortNode, "ErrorCharacter", "#");
            outputXonCharacter.Text = GetAttribValue(outputSerialPortNode, "XonCharacter", "#");
            outputXoffCharacter.Text = GetAttribValue(outputSerialPortNode, "XoffCharacter", "#");
            // The editor receives the attribute string as read; its designer range is 0 to 255.
            outputRecvQueueLength.Value = GetAttribValue(outputSerialPortNode, "RecvQueueLength", "0");
            outputAbortOnError.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "AbortOnError", "false"));
            outputNullDiscard.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "NullDiscard", "false"));
            outputbyByte.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "byByte", "false"));
            outputEOFCharacter.Text = AdjustEOFStringFromXML(GetAttribValue(outputSerialPortNode, "EOFCharacter", "<CR><LF>"));
            outputpoling.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "Poling", "false"));
            // Parsed with int.Parse; the editor's designer range is 50 to 5000, with 200 as its
            // initial value.
            outputPolingInterval.Value = int.Parse(GetAttribValue(outputSerialPortNode, "PolingInterval", "200"));
            outputTxFlowCTS.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "TxFlowCTS", "true"));
            outputComEnabled.Checked = bool.Parse(GetAttribValue(outputSerialPortNode, "enabled", "false"));

            // Also present, because Load created it above when missing.
            var outputSocketNode = _baseXmlElement.ChildNodes
                .Cast<XmlNode>()
                .FirstOrDefault(n => n.Name.Equals("OutputSocket", StringComparison.InvariantCultureIgnoreCase));
            outputIpPortTextBox.Text = GetAttribValue(outputSocketNode, "IPPort", "8221");

            outputOpenPortOnFirewallCheckBox.Checked = bool.Parse(GetAttribValue(outputSocketNode, "EnablePortOnFirewall", "false"));
            outputEndOfFileCharacterTextBox.Text = AdjustEOFStringFromXML(GetAttribValue(outputSocketNode, "EOFCharacter", "<CR><LF>"));
            outputLengthTextBox.Text = GetAttribValue(outputSocketNode, "Length", "8000");

            outputHandleIncomingDataImmidiatelyCheckBox.Checked = bool.Parse(GetAttribValue(outputSocketNode, "HandleImmidiately", "false"));
            outputPacketSizeTextBox.Text = GetAttribValue(outputSocketNode, "SocketPacketSize", "8000");
            outputCutClientAfterFirstFrameCheckBox.Checked = bool.Parse(GetAttribValue(outputSocketNode, "CutClientAfterFirstFrame", "true"));
            outputCutClientAfterTimeoutCheckBox.Checked = bool.Parse(GetAttribValue(outputSocketNode, "CutClientAfterTimeout", "true"));
            outputSocketEnabled.Checked = bool.Parse(GetAttribValue(outputSocketNode, "enabled", "false"));
            if (bool.Parse(GetAttribValue(outputSocketNode, "ClientMode", "true")))
            {
                outputModeComboBox.SelectedValue = "ClientMode";
            }
            else
            {
                outputModeComboBox.SelectedValue = "ServerMode";
            }

            if (GetAttribValue(outputSocketNode, "ProtocolType", "Tcp") == "Tcp")
            {
                outputProtocolComboBox.SelectedValue = ProtocolType.Tcp;
            }
            else
            {
                outputProtocolComboBox.SelectedValue = ProtocolType.Udp;
            }
            outputAddressIPTextBox.Text = GetAttribValue(outputSocketNode, "AddressIP", "127.0.0.1");

            // Runs last so the Address IP enable state follows the mode now selected, even if
            // setting SelectedValue raised no change event.
            InitializeView();
        }

        /// <summary>
        /// Sends custom command 201 to the ezEventHandler service only while it is running, and
        /// shows any error from the status read or the command instead of rethrowing it.
        /// </summary>
        private void _executeSingleLoopButton_Click(object sender, EventArgs e)
        {
            ServiceController service = new ServiceController("ezEventHandler");
            try
            {
                // If the service is stopped or paused, nothing is sent and no message appears.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.ExecuteCommand(201);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// While checked, the EOF pattern and length boxes are disabled; when cleared they are
        /// enabled again. Their text is kept either way and is still saved by OkBtn_Click.
        /// </summary>
        private void _handleIncomingDataImmidiatelyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ( _handleIncomingDataImmidiatelyCheckBox.Checked )
            {
                _endOfFileCharacterTextBox.Enabled = false;
                _lengthTextBox.Enabled = false;
            }
            else
            {
                _endOfFileCharacterTextBox.Enabled = true;
                _lengthTextBox.Enabled = true;
            }
        }

        /// <summary>
        /// Sends custom command 200 to the same service as the single-loop button, only while it
        /// reports Running. The same command goes out on check and uncheck because the handler
        /// never reads Checked, and errors from the status read or the command are shown in a
        /// message box.
        /// </summary>
        private void _turnOffWorkerThreadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ServiceController service = new ServiceController("ezEventHandler");
            try
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.ExecuteCommand(200);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Keeps the Address IP enable state in step with the mode selection.
        /// </summary>
        private void _modeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitializeView();
        }

        /// <summary>
        /// Angle brackets are first marked as "&lt;60" and "62&gt;", then completed to "&lt;60&gt;"
        /// and "&lt;62&gt;", and a bracketed uppercase CR or LF is restored to "&lt;CR&gt;" or
        /// "&lt;LF&gt;". Trace for "&lt;CR&gt;": "&lt;60CR&gt;", "&lt;60CR62&gt;",
        /// "&lt;60&gt;CR62&gt;", "&lt;60&gt;CR&lt;62&gt;", "&lt;CR&gt;"; "x&gt;y" gives "x62&gt;y",
        /// then "x&lt;62&gt;y"; "&lt;cr&gt;" stays "&lt;60&gt;cr&lt;62&gt;". Slash, backslash and
        /// apostrophe are replaced last so the brackets they insert are not escaped again.
        /// </summary>
        private string AdjustEOFStringToXML(string text)
        {
            return text.Replace("<", "<60")
                .Replace(">", "62>")
                .Replace("<60", "<60>")
                .Replace("62>", "<62>")
                .Replace("<60>CR<62>", "<CR>")
                .Replace("<60>LF<62>", "<LF>")
                .Replace("/", "<47>")
                .Replace("\\", "<92>")
                .Replace("'", "<39>");
        }

        /// <summary>
        /// Reverses the escaping with one replacement per token, e.g. "&lt;60&gt;a&lt;62&gt;" gives
        /// "&lt;a&gt;" and "&lt;CR&gt;&lt;LF&gt;" passes through unchanged.
        /// </summary>
        private string AdjustEOFStringFromXML(string text)
        {
            return text.Replace("<60>", "<")
                .Replace("<62>", ">")
                .Replace("<47>", "/")
                .Replace("<92>", "\\")
                .Replace("<39>", "'");
        }
    }
}
