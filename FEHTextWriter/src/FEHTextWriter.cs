/*
 * Appends each port message as one line to the text file named in the configuring XML element,
 * then logs the result. Set the message property before calling ProcessMessage: if it is missing,
 * or the write fails, the error is logged rather than thrown. Either way the end event is raised
 * from the finally block.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using ClassFactoryNamespace;
using EldeTro;
using EZEventHandler.Handlers;

namespace FEHTextWriter
{
    [ClassNameAttribute("TextWriter")]
	public class FEHTextWriter : IFEHPortAction
	{
		private readonly string _fileName;
		private StreamWriter _file;
		private PortMessage _message;

		/// <summary>
		/// Construction throws when the FileName attribute is absent, so every instance has a
		/// target path.
		/// </summary>
		public FEHTextWriter(XmlNode baseXmlElement)
		{
			if (baseXmlElement.Attributes["FileName"] != null)
			{
				_fileName = baseXmlElement.Attributes["FileName"].Value;
			}
			else
				throw new Exception("'FileName' attribute is missing");
		}

	    public event EndEventHandler OnEndOfHandling;
	    public event EndEventWithParamHandler OnEndWithParmOfHandling;
	    public PortMessage message
		{
			get { return _message; }
			set { _message = value; }
		}

	    public void ProcessMessage()
	    {
	        try
	        {
                // Append mode keeps earlier lines, and the file is reopened for each message.
                using (_file = new StreamWriter(_fileName, true, AppConfiguration.Encoding) {AutoFlush = true})
                {
	                _file.WriteLine("PORT : " + _message.PortName + " MESSAGE NO : " +
	                                _message.MsgNumber + " DATA : " + _message.MessageString);

	                _file.Close();
                }
	            Logging.Log(this, "Message from port " + _message.PortName + " , msg# " + _message.MsgNumber
	                              + " saved to file: " + _fileName);
	        }
	        catch (Exception ex)
	        {
	            Logging.LogError(this, ex);
	        }
	        finally
	        {
	            EndOfHandling();
	        }
	    }

	    /// <summary>
	    /// The null check lets handling finish quietly when nothing has subscribed.
	    /// </summary>
	    private void EndOfHandling()
	    {
	        if (OnEndOfHandling != null)
	            OnEndOfHandling();
	    }
	}
}
