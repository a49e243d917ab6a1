using System;
using System.Xml;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a folder watcher that unzips and archives its files (Class
	/// "UNZIP&amp;Archive"). Its settings are those of Archive, so it is the Archive editor with
	/// its own Class and title.
	/// </summary>
	public class UnzipAndArchive : Archive
	{
		public UnzipAndArchive(XmlNode baseXmlElement) : base(baseXmlElement)
		{
			this.Text = "Unzip and Archive";
		}

		/// <summary>
		/// Archive's Load handler seeds a new entry with Class "Archive"; this class replaces it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			bool newEntry = baseXmlElement.Attributes.Count == 0;
			base.OnLoad(e);
			if (newEntry)
			{
				baseXmlElement.Attributes["Class"].Value = "UNZIP&Archive";
			}
		}
	}
}
