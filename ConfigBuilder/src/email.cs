using System.Xml;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing a folder watcher that mails each new file (Class "EmailSender"): the
	/// Common and Folder settings of the other folder editors, and where the mail goes.
	/// </summary>
	public class email : EntryForm
	{
		public email(XmlNode baseXmlElement) : base(baseXmlElement, "EmailSender", "E-mail")
		{
			UltraTabPageControl page = AddTab("Common");
			AddField(page, "Log information", "LogInfo", "True", false, new UltraCheckEditor());
			AddField(page, "Maximum threads", "MaxThreads", "10", true, Numeric(1, 100));
			page = AddTab("Folder");
			AddField(page, "Name", "Name", "Folder", true, new UltraTextEditor());
			// The watched folder is the element's text, as in the other folder editors.
			AddField(page, "Folder to watch", null, "", true, new UltraTextEditor());
			AddField(page, "Failed folder", "FailedFolder", "", false, new UltraTextEditor());
			AddField(page, "File filter", "fileFilter", "*.*", true, new UltraTextEditor());
			page = AddTab("E-mail");
			AddField(page, "SMTP server", "Server", "", true, new UltraTextEditor());
			AddField(page, "Port", "Port", "25", true, Numeric(1, 65535));
			AddField(page, "From", "From", "", true, new UltraTextEditor());
			AddField(page, "To", "To", "", true, new UltraTextEditor());
			AddField(page, "Subject", "Subject", "", false, new UltraTextEditor());
		}
	}
}
