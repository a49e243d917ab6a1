using System;
using System.Text;
using ClassFactoryNamespace;

namespace EZEventHandler.Handlers
{
    /// <summary>
    /// One message cut from a port or socket, as handed to the port handlers.
    /// </summary>
    public class PortMessage
    {
        public string PortName { get; set; }
        public long MsgNumber { get; set; }
        public DateTime ReceivedOn { get; set; }
        public byte[] MessageData { get; set; }
        public bool ReplaceSpecialChars { get; set; }

        /// <summary>
        /// The data decoded with the application encoding. With ReplaceSpecialChars, control
        /// characters are written in the end-marker notation: "\r" as &lt;CR&gt;, "\n" as
        /// &lt;LF&gt; and any other as &lt;n&gt;, e.g. "A\u0002\r\n" gives "A&lt;2&gt;&lt;CR&gt;&lt;LF&gt;".
        /// </summary>
        public string MessageString
        {
            get
            {
                string text = AppConfiguration.Encoding?.GetString(MessageData ?? new byte[0]);
                if (!ReplaceSpecialChars || text == null)
                {
                    return text;
                }

                StringBuilder sb = new StringBuilder();
                foreach (char c in text)
                {
                    if (c == '\r')
                        sb.Append("<CR>");
                    else if (c == '\n')
                        sb.Append("<LF>");
                    else if (c < ' ')
                        sb.Append("<" + (int)c + ">");
                    else
                        sb.Append(c);
                }
                return sb.ToString();
            }
        }
    }
}
