using System.Xml;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

namespace ConfigBuilder
{
	/// <summary>
	/// Base of the serial port editors (TextWriter, SerialPortStoredProcedure, ByteWriter): the
	/// "Port" tab holds the settings SerialPortWatcher reads from a Port entry, with the defaults
	/// the output port of SocketStoredProcedureForm gets; each editor puts the settings of its
	/// handler class on the "Class" tab.
	/// </summary>
	public class PortForm : EntryForm
	{
		protected UltraTabPageControl ClassPage;

		protected PortForm(XmlNode baseXmlElement, string className, string title) : base(baseXmlElement, className, title)
		{
			UltraTabPageControl page = AddTab("Port");
			AddField(page, "Name", "Name", className, true, new UltraTextEditor());
			AddField(page, "Port number", "PortNumber", "1", true, Combo("1", "2", "3", "4", "5", "6", "7", "8", "9", "10"));
			AddField(page, "Line speed (b/s)", "LineSpeed", "38400", true, Combo("110", "300", "1200", "2400", "4800", "9600", "14400", "19200", "38400", "56000", "57600", "115200", "128000", "256000"));
			AddField(page, "Data bits", "DataBits", "8", true, Combo("5", "6", "7", "8"));
			AddField(page, "Stop bits", "StopBits", "1", true, Combo("1", "1.5", "2"));
			AddField(page, "Parity", "Parity", "None", true, Combo("Even", "Mark", "None", "Odd", "Space"));
			AddField(page, "Handshake", "Handshake", "None", true, Combo("CtsRts", "DsrDtr", "None", "XonXoff"));
			// Alternatives are separated by "|"; <CR>, <LF> and <NN> (a byte code) stand for bytes.
			AddField(page, "EOF chars pattern", "EOFCharacter", "<CR><LF>", false, Combo("<CR>", "<LF>", "<CR><LF>"));
			AddField(page, "Byte by byte", "byByte", "False", false, new UltraCheckEditor());
			AddField(page, "Replace special characters", "ReplaceSpecialChars", "False", false, new UltraCheckEditor());
			AddField(page, "Static (one handler for all messages)", "Static", "True", false, new UltraCheckEditor());
			AddField(page, "Send the handler's response to the port", "SendResponse", "False", false, new UltraCheckEditor());
			ClassPage = AddTab("Class");
		}
	}
}
