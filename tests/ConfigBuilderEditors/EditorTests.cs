/*
 * Tests that open the port, email, socket, unzip-archive and MSMQ editors on a new XML entry,
 * click Ok while a value is missing to read the refusal, fill the values, and check what was
 * written. Most tests then reopen an editor on the same node to confirm it shows the saved values
 * and saves a change back. Controls are reached through Editor, which selects their tab page.
 * Refusal messages are read through Ui.Messages.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ConfigBuilder;
using Xunit;

namespace Tests.ConfigBuilderEditors
{
    /// <summary>
    /// The seven editors MainForm opens from its Add menus and double-clicks: each seeds a new
    /// entry with its Class, refuses Ok while a required value is missing, writes what was entered,
    /// and shows an existing entry's values and saves them back.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Maps a class name to its port editor. "StoredProcedure" opens SerialPortStoredProcedure,
        /// and any other name not matched above opens ByteWriter.
        /// </summary>
        static Form Open(string className, XmlNode node)
        {
            switch (className)
            {
                // global:: makes ConfigBuilder refer to the top-level namespace. Written plainly
                // inside the Tests namespace, ConfigBuilder would name Tests.ConfigBuilder first.
                case "TextWriter": return Editor.Show(new global::ConfigBuilder.TextWriter(node));
                case "StoredProcedure": return Editor.Show(new SerialPortStoredProcedure(node));
                default: return Editor.Show(new ByteWriter(node));
            }
        }

        /// <summary>
        /// Each row gives the Class value the editor must write and its required attributes. Only
        /// the first one is expected in the refusal.
        /// </summary>
        [Theory]
        [InlineData("TextWriter", "FileName")]
        [InlineData("StoredProcedure", "StoredProcedureName", "ConnectionString", "FailedFolder")]
        [InlineData("ByteWriter", "FileName")]
        public void PortEditorSeedsItsClassAndSavesThePortAndClassSettings(string className, params string[] required)
        {
            var node = Editor.Entry("<Port/>");
            using (var form = Open(className, node))
            {
                // Only the first refusal is checked. All required values are then filled at once.
                Assert.Equal(required[0] + " value is missing", Editor.Ok(form));
                Assert.Equal(DialogResult.None, form.DialogResult);
                foreach (var attribute in required)
                    Editor.Set(form, attribute, "/tmp/" + attribute);
                Editor.Set(form, "PortNumber", "3");
                Assert.Null(Editor.Ok(form));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(className, node.GetAttribute("Class"));
            Assert.Equal("3", node.GetAttribute("PortNumber"));
            // Handshake is never set, yet it is expected to be written as "None".
            Assert.Equal("None", node.GetAttribute("Handshake"));
            Assert.Equal("/tmp/" + required[0], node.GetAttribute(required[0]));

            // Reopening on the same node must show the saved values. LineSpeed is then changed and
            // saved, and the Class stays the same.
            using (var form = Open(className, node))
            {
                Assert.Equal("/tmp/" + required[0], Editor.Get(form, required[0]).Text);
                Assert.Equal("3", Editor.Get(form, "PortNumber").Text);
                Editor.Set(form, "LineSpeed", "9600");
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("9600", node.GetAttribute("LineSpeed"));
            Assert.Equal(className, node.GetAttribute("Class"));
        }

        /// <summary>
        /// The email editor checks the folder first, then the server. The folder is entered in the
        /// control named "InnerText" and saved as the node's inner text.
        /// </summary>
        [Fact]
        public void EmailKeepsTheFolderAsTextAndWhereTheMailGoes()
        {
            var node = Editor.Entry("<Folder/>");
            using (var form = Editor.Show(new email(node)))
            {
                Assert.Equal("'Folder to watch' must be set !", Editor.Ok(form));
                Editor.Set(form, "InnerText", "/tmp/out");
                Assert.Equal("Server value is missing", Editor.Ok(form));
                Editor.Set(form, "Server", "127.0.0.1");
                Editor.Set(form, "From", "ez@localhost");
                Editor.Set(form, "To", "ops@localhost");
                Assert.Null(Editor.Ok(form));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("EmailSender", node.GetAttribute("Class"));
            Assert.Equal("/tmp/out", node.InnerText);
            // Port "25" and fileFilter "*.*" are expected to be written without being entered.
            Assert.Equal("25", node.GetAttribute("Port"));
            Assert.Equal("*.*", node.GetAttribute("fileFilter"));

            // On reopening, To shows the saved address. The new Subject is saved, and the inner
            // text is kept.
            using (var form = Editor.Show(new email(node)))
            {
                Assert.Equal("ops@localhost", Editor.Get(form, "To").Text);
                Editor.Set(form, "Subject", "new file");
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("new file", node.GetAttribute("Subject"));
            Assert.Equal("/tmp/out", node.InnerText);
        }

        [Fact]
        public void SocketByteWriterSeedsTheSocketSettingsTheWatcherReads()
        {
            var node = Editor.Entry("<Socket/>");
            using (var form = Editor.Show(new SocketByteWriterForm(node)))
            {
                Assert.Equal("FileName value is missing", Editor.Ok(form));
                // AddressIP stays disabled until ClientMode is checked. Set passes true because
                // ClientMode is a check box.
                Assert.False(Editor.Get(form, "AddressIP").Enabled);
                Editor.Set(form, "FileName", "/tmp/frames.bin");
                Editor.Set(form, "ClientMode", true);
                Assert.True(Editor.Get(form, "AddressIP").Enabled);
                Editor.Set(form, "ProtocolType", "Udp");
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("SEH.ByteWriter", node.GetAttribute("Class"));
            Assert.Equal("True", node.GetAttribute("ClientMode"));
            Assert.Equal("Udp", node.GetAttribute("ProtocolType"));
            // IPPort "8221" and EOFCharacter "<CR><LF>" are expected as written defaults, since
            // the test never entered them.
            Assert.Equal("8221", node.GetAttribute("IPPort"));
            Assert.Equal("<CR><LF>", node.GetAttribute("EOFCharacter"));

            using (var form = Editor.Show(new SocketByteWriterForm(node)))
            {
                Assert.Equal("/tmp/frames.bin", Editor.Get(form, "FileName").Text);
                Assert.Equal("Udp", Editor.Get(form, "ProtocolType").Text);
                // IPPort is a numeric editor, so the int 9000 is assigned to its Value and saved
                // as "9000".
                Editor.Set(form, "IPPort", 9000);
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("9000", node.GetAttribute("IPPort"));
        }

        [Fact]
        public void UnzipAndArchiveIsTheArchiveEditorWithItsOwnClass()
        {
            var node = Editor.Entry("<Folder/>");
            using (var form = Editor.Show(new UnzipAndArchive(node)))
            {
                // The first refusal names DestinationProcess, just as with the Archive editor.
                Assert.Equal("DestinationProcess value is missing", Editor.Ok(form));
                Editor.Set(form, "DestinationProcess", "import");
                Editor.Set(form, "ConnectionString", "c");
                Editor.Set(form, "FailedFolder", "/tmp/failed");
                Editor.Set(form, "FolderToWatch", "/tmp/zips");
                Assert.Null(Editor.Ok(form));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The Class written is "UNZIP&Archive" on creation, and it is still that value after
            // the resave below.
            Assert.Equal("UNZIP&Archive", node.GetAttribute("Class"));
            Assert.Equal("/tmp/zips", node.InnerText);

            using (var form = Editor.Show(new UnzipAndArchive(node)))
            {
                Assert.Equal("import", Editor.Get(form, "DestinationProcess").Text);
                Editor.Set(form, "FailedFolder", "/tmp/failed2");
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("/tmp/failed2", node.GetAttribute("FailedFolder"));
            Assert.Equal("UNZIP&Archive", node.GetAttribute("Class"));
        }

        [Fact]
        public void MSMQFormWritesTheFolderAndQueueThroughMSMQClass()
        {
            var node = Editor.Entry("<Folder/>");
            using (var form = Editor.Show(new global::ConfigBuilder.FEH.MSMQForm(node)))
            {
                // MSMQForm's button is "_okButton". It checks the folder, then the queue name, and
                // the node must stay without attributes until Ok succeeds.
                Assert.Equal("'Folder to watch' must be set !", Editor.Ok(form, "_okButton"));
                Editor.Set(form, "_folderToWatchTextEdit", "/tmp/queue-in");
                Assert.Equal("'Queue name' must be set !", Editor.Ok(form, "_okButton"));
                Assert.Equal(0, node.Attributes.Count);
                Editor.Set(form, "_queueNameTextEditor", @".\private$\orders");
                Assert.Null(Editor.Ok(form, "_okButton"));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("FEH.MSMQ", node.GetAttribute("Class"));
            // MessageCode is expected to be written without being entered.
            Assert.Equal("SFFF", node.GetAttribute("MessageCode"));
            Assert.Equal(@".\private$\orders", node.GetAttribute("QueueName"));
            Assert.Equal("/tmp/queue-in", node.InnerText);

            using (var form = Editor.Show(new global::ConfigBuilder.FEH.MSMQForm(node)))
            {
                Assert.Equal(@".\private$\orders", Editor.Get(form, "_queueNameTextEditor").Text);
                // Unchecking the check editor is expected to save DocumentElementOnly as "False".
                // The folder is also expected as the FolderToWatch attribute.
                Editor.Set(form, "_documentElementOnlyCheckEditor", false);
                Assert.Null(Editor.Ok(form, "_okButton"));
            }
            Assert.Equal("False", node.GetAttribute("DocumentElementOnly"));
            Assert.Equal("/tmp/queue-in", node.GetAttribute("FolderToWatch"));
        }
    }
}
