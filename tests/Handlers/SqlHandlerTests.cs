/*
 * Exercises the database handlers against the SQL Server used by HandlerXml. One test feeds a
 * PortMessage through a StoredProcedure entry and reads the stored row back, then makes the call
 * fail both ways to check that the data lands in FailedFolder. Another passes a frame, sender and
 * listening port to SEH.StoredProcedure. A third checks that entries missing a required attribute
 * yield null from HandlerXml.Create and leave a message in ClassFactory.Errors.
 */
using System;
using System.IO;
using System.Text;
using ClassFactoryNamespace;
using EZEventHandler.Handlers;
using Xunit;

namespace Tests.Handlers
{
    public class SqlHandlerTests
    {
        /// <summary>
        /// An unclosed opening tag: each test appends ConnectionString, FailedFolder or both, and
        /// then " /&gt;".
        /// </summary>
        const string Sp = "<Port Class=\"StoredProcedure\" PortNumber=\"3\" StoredProcedureName=\"dbo.ImportMessage\" CustomName=\"Scale\" Static=\"false\" ";

        /// <summary>
        /// Returns the last string raised through OnEndWithParmOfHandling, or null if it was never
        /// raised. Because it is read straight after ProcessMessage, the test relies on the event
        /// firing before that call returns.
        /// </summary>
        static string Call(string xml, string data)
        {
            IFEHPortAction sp = (IFEHPortAction)HandlerXml.Create(xml);
            string response = null;
            sp.OnEndWithParmOfHandling += r => response = r;
            sp.message = new PortMessage { PortName = "COM3", MsgNumber = 42, ReceivedOn = DateTime.Now, MessageData = Encoding.ASCII.GetBytes(data) };
            sp.ProcessMessage();
            return response;
        }

        [Fact]
        public void StoredProcedure_CallsItsProcedure_AndEndsWithResponse_OrWritesFailedMessage()
        {
            string failed = TestHost.NewTempDir();
            // A Guid makes the data unique, so the row and the failed file can be matched to this
            // run.
            string data = "W=" + Guid.NewGuid().ToString("N");

            string response = Call(Sp + "ConnectionString=\"" + HandlerXml.ConnectionString + "\" FailedFolder=\"" + failed + "\" />", data);

            // The response reads "ACK " followed by the new row id, so Substring(4) is the id
            // parsed below. msgnumber comes back as a long, hence 42L.
            Assert.StartsWith("ACK ", response);
            Assert.Equal(new object[] { "COM3", data, 42L, "Scale" },
                HandlerXml.Row("SELECT port, data, msgnumber, customname FROM dbo.portmessages WHERE id = @v", int.Parse(response.Substring(4))));

            // An error other than SQL Server's own keeps the message in FailedFolder.
            Assert.Equal("", Call(Sp + "ConnectionString=\"Nonsense=1\" FailedFolder=\"" + failed + "\\\" />", data));
            // The failed file is named from the port name and message number: COM3 and 42 give
            // FailedMessage-COM3-42.txt. It holds the raw message data.
            Assert.Equal(data, File.ReadAllText(Path.Combine(failed, "FailedMessage-COM3-42.txt")).TrimEnd());

            // So does an error of SQL Server's own, e.g. a procedure that doesn't exist.
            failed = TestHost.NewTempDir();
            Call(Sp.Replace("dbo.ImportMessage", "dbo.NoSuchProcedure") + "ConnectionString=\"" + HandlerXml.ConnectionString + "\" FailedFolder=\"" + failed + "\" />", data);
            Assert.Equal(data, File.ReadAllText(Path.Combine(failed, "FailedMessage-COM3-42.txt")).TrimEnd());
        }

        [Fact]
        public void SehStoredProcedure_CallsItsProcedureWithFrameSenderAndListeningPort()
        {
            string data = "FRAME " + Guid.NewGuid().ToString("N");
            // With ThirdParameterAvailable the listening port is passed to the procedure as well,
            // and it is read back in the listeningport column.
            ISEHAction seh = (ISEHAction)HandlerXml.Create("<Socket Class=\"SEH.StoredProcedure\" ConnectionString=\"" + HandlerXml.ConnectionString
                + "\" StoredProcedureName=\"dbo.ImportFrame\" ThirdParameterAvailable=\"True\" CustomName=\"Gate\" />");

            seh.Process(Encoding.ASCII.GetBytes(data), "127.0.0.1:40001", "8221");

            Assert.Equal(new object[] { "127.0.0.1:40001", "8221", "Gate" },
                HandlerXml.Row("SELECT ipaddress, listeningport, customname FROM dbo.socketframes WHERE data = @v", data));
        }

        [Fact]
        public void SqlHandlers_WithoutARequiredAttribute_AreNotCreated()
        {
            string failed = TestHost.NewTempDir();
            // The error names COM3, matching PortNumber 3, even though no message has been set.
            Assert.Null(HandlerXml.Create(Sp + "ConnectionString=\"x\" />"));
            Assert.Contains("'FailedFolder' argument missing for port to watch: COM3", ClassFactory.Errors);
            Assert.Null(HandlerXml.Create(Sp + "ConnectionString=\"x\" FailedFolder=\"\" />"));
            Assert.Contains("'FailedFolder' argument for port to watch cannot be empty string!", ClassFactory.Errors);

            // In a FolderStoredProcedure entry the watched folder is the element's text, not an
            // attribute.
            Assert.Null(HandlerXml.Create("<Folder Class=\"FolderStoredProcedure\" ConnectionString=\"x\" FailedFolder=\"" + failed + "\">" + failed + "</Folder>"));
            Assert.Contains("'StoredProcedureName' attribute is missing", ClassFactory.Errors);

            // With no ConnectionString attribute, the SEH handler is not created either.
            Assert.Null(HandlerXml.Create("<Socket Class=\"SEH.StoredProcedure\" StoredProcedureName=\"dbo.ImportFrame\" />"));
        }
    }
}
