using System.Xml;
using Infragistics.Win.UltraWinEditors;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a serial port whose messages are written to a text file, a line each
	/// (Class "TextWriter"). Declared in this namespace, so MainForm's TextWriter is this one
	/// rather than System.IO.TextWriter.
	/// </summary>
	public class TextWriter : PortForm
	{
		public TextWriter(XmlNode baseXmlElement) : base(baseXmlElement, "TextWriter", "Text writer")
		{
			AddField(ClassPage, "File name", "FileName", "", true, new UltraTextEditor());
		}
	}
}
