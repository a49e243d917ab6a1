using System.Xml;
using Infragistics.Win.UltraWinEditors;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a serial port whose received bytes are written to a file (Class
	/// "ByteWriter").
	/// </summary>
	public class ByteWriter : PortForm
	{
		public ByteWriter(XmlNode baseXmlElement) : base(baseXmlElement, "ByteWriter", "Byte writer")
		{
			AddField(ClassPage, "File name", "FileName", "", true, new UltraTextEditor());
		}
	}
}
