using System.Xml;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a socket whose frames are written to a file (Class "SEH.ByteWriter"): the
	/// socket settings of SocketStoredProcedureForm's Socket tab, with its defaults, and the file.
	/// </summary>
	public class SocketByteWriterForm : EntryForm
	{
		private UltraCheckEditor clientMode;
		private UltraTextEditor addressIP;
		private UltraCheckEditor handleImmidiately;
		private UltraTextEditor endOfFileCharacter;
		private UltraNumericEditor length;

		public SocketByteWriterForm(XmlNode baseXmlElement) : base(baseXmlElement, "SEH.ByteWriter", "Socket byte writer")
		{
			UltraTabPageControl page = AddTab("Common");
			AddField(page, "Name", "Name", "SocketByteWriter", true, new UltraTextEditor());
			page = AddTab("Socket");
			clientMode = AddField(page, "Client mode (connect to the address)", "ClientMode", "False", false, new UltraCheckEditor());
			// The watcher parses the exact enum name, so only these two can be picked.
			AddField(page, "Protocol", "ProtocolType", "Tcp", true, Combo("Tcp", "Udp")).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			AddField(page, "Port", "IPPort", "8221", true, Numeric(1, 65535));
			addressIP = AddField(page, "Address IP", "AddressIP", "127.0.0.1", false, new UltraTextEditor());
			AddField(page, "Open on firewall", "EnablePortOnFirewall", "False", false, new UltraCheckEditor());
			AddField(page, "Enable sniffing", "EnableSniffing", "False", false, new UltraCheckEditor());
			AddField(page, "Max packet size (bytes)", "SocketPacketSize", "8000", true, Numeric(1, 65535));
			handleImmidiately = AddField(page, "Handle what you've got", "HandleImmidiately", "False", false, new UltraCheckEditor());
			// Alternatives are separated by "|"; <CR>, <LF> and <NN> (a byte code) stand for bytes.
			endOfFileCharacter = AddField(page, "EOF chars pattern", "EOFCharacter", "<CR><LF>", false, new UltraTextEditor());
			length = AddField(page, "Frame length (bytes)", "Length", "8000", true, Numeric(1, int.MaxValue));
			AddField(page, "Cut client after first frame", "CutClientAfterFirstFrame", "True", false, new UltraCheckEditor());
			AddField(page, "Cut client after timeout", "CutClientAfterTimeout", "False", false, new UltraCheckEditor());
			page = AddTab("Class");
			AddField(page, "File name", "FileName", "", true, new UltraTextEditor());

			// The watcher connects to the address only in client mode, and frames by EOF pattern
			// or length only when it doesn't hand on what it got at once.
			addressIP.Enabled = false;
			clientMode.CheckedChanged += delegate { addressIP.Enabled = clientMode.Checked; };
			handleImmidiately.CheckedChanged += delegate { endOfFileCharacter.Enabled = length.Enabled = !handleImmidiately.Checked; };
		}
	}
}
