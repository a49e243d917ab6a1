using System.Xml;
using Infragistics.Win.UltraWinEditors;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a serial port whose messages are passed to a stored procedure (Class
	/// "StoredProcedure"); a message that fails is written to the failed folder.
	/// </summary>
	public class SerialPortStoredProcedure : PortForm
	{
		public SerialPortStoredProcedure(XmlNode baseXmlElement) : base(baseXmlElement, "StoredProcedure", "Serial port to StoredProcedure")
		{
			AddField(ClassPage, "Stored procedure name", "StoredProcedureName", "", true, new UltraTextEditor());
			AddField(ClassPage, "Connection string", "ConnectionString", "", true, new UltraTextEditor());
			// The size of the procedure's @Data and @Response parameters, varchar(MaxDataLength).
			AddField(ClassPage, "Max data length (bytes)", "MaxDataLength", "500", true, Numeric(1, 8000));
			AddField(ClassPage, "Custom name", "CustomName", "", false, new UltraTextEditor());
			AddField(ClassPage, "Failed folder", "FailedFolder", "", true, new UltraTextEditor());
		}
	}
}
