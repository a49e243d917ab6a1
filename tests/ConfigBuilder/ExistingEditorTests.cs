/*
 * Tests that open the folder, FTP, process and disk-space editors on an in-memory XML entry, as
 * MainForm's Add menus would. Each test fills controls through Editor.Set and clicks Ok through
 * Editor.Ok, which returns the text of any message box the click raised. A null result means the
 * form accepted, and the asserts then read the attributes and inner text it wrote back to the
 * node. The disk test runs two editors in turn on the same node, and the second one builds on what
 * the first wrote.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ConfigBuilder;
using ConfigBuilder.FEH;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Tests.ConfigBuilderEditors;
using Xunit;

namespace Tests.ConfigBuilder
{
    /// <summary>
    /// The editors of the first commit on a new entry, as MainForm's Add menus open them: Ok is refused with the
    /// form's message while a required value is missing, then writes the entry.
    /// </summary>
    public class ExistingEditorTests
    {
        /// <summary>
        /// Builds the named editor on the node and shows it without a modal loop, so a test can
        /// keep clicking on it after a refusal.
        /// </summary>
        static Form Open(string editor, XmlNode node)
        {
            switch (editor)
            {
                case "Archive": return Editor.Show(new Archive(node));
                case "FolderStroredProcedure": return Editor.Show(new FolderStroredProcedure(node));
                case "Folder": return Editor.Show(new Folder(node));
                case "FtpSettingsForm": return Editor.Show(new FtpSettingsForm(node));
                // Any name not matched above, "ReportGenerator" included, falls through to this
                // editor.
                default: return Editor.Show(new ReportGenerator(node));
            }
        }

        /// <summary>
        /// Each row gives the editor, the Class value it must write, and the attributes it
        /// requires, in the order the form checks them. The Folder, FtpSettingsForm and
        /// ReportGenerator rows have none, so the first Ok goes straight to the folder check.
        /// </summary>
        [Theory]
        [InlineData("Archive", "Archive", "DestinationProcess", "ConnectionString", "FailedFolder")]
        [InlineData("FolderStroredProcedure", "FolderStoredProcedure", "StoredProcedureName", "ConnectionString", "FailedFolder")]
        [InlineData("Folder", "Folder")]
        [InlineData("FtpSettingsForm", "FTPSender")]
        [InlineData("ReportGenerator", "ReportGenerator")]
        public void FolderEditorRefusesMissingValuesThenWritesTheEntry(string editor, string className, params string[] required)
        {
            // A bare "<Folder/>" with no attributes, so the editor treats it as a new entry.
            var node = Editor.Entry("<Folder/>");
            using (var form = Open(editor, node))
            {
                // Each pass clicks Ok before filling the next value, so the row's order must match
                // the form's. For Archive, the first click names DestinationProcess, the second
                // ConnectionString and the third FailedFolder.
                foreach (var attribute in required)
                {
                    Assert.Equal(attribute + " value is missing", Editor.Ok(form));
                    Editor.Set(form, attribute, "/tmp/" + attribute);
                }
                // Once the listed values are filled, the folder is the only value still missing.
                // The refusal leaves DialogResult at None, so the form stays open for the next
                // try.
                Assert.Equal("'Folder to watch' must be set !", Editor.Ok(form));
                Assert.Equal(DialogResult.None, form.DialogResult);
                Editor.Set(form, "FolderToWatch", "/tmp/in");
                // MaxThreads is a numeric editor, so Set assigns the int 7 to its Value, and the
                // asserts below expect it written as the text "7".
                Editor.Set(form, "MaxThreads", 7);
                Assert.Null(Editor.Ok(form));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // These asserts run after the using block has disposed the form. The folder goes to
            // the node's inner text, not to an attribute, and Process is expected as "None"
            // although the test never sets it.
            Assert.Equal(className, node.GetAttribute("Class"));
            Assert.Equal("/tmp/in", node.InnerText);
            Assert.Equal("7", node.GetAttribute("MaxThreads"));
            Assert.Equal("None", node.GetAttribute("Process"));
            foreach (var attribute in required)
                Assert.Equal("/tmp/" + attribute, node.GetAttribute(attribute));
        }

        /// <summary>
        /// The key tab of each editor: with decrypt chosen and an executable path that does not
        /// exist, the AddKey click must report the failure in a message box.
        /// </summary>
        [Theory]
        [InlineData("Archive")]
        [InlineData("FolderStroredProcedure")]
        [InlineData("Folder")]
        [InlineData("FtpSettingsForm")]
        [InlineData("ReportGenerator")]
        public void AddKeyShowsAnExecutableThatDoesNotStart(string editor)
        {
            // Editor.Get brings each control's tab page to the front before returning the control.
            using (var form = Open(editor, Editor.Entry("<Folder/>")))
            {
                ((RadioButton)Editor.Get(form, "rbDecrypt")).Checked = true;
                Editor.Set(form, "Exec", "/nonexistent/gpg");
                Editor.Set(form, "Home", "/tmp");
                Editor.Set(form, "KeyFile", "/tmp/key.asc");
                // Only the prefix is checked, because the rest of the message comes from the
                // failed start.
                Assert.StartsWith("Failed to add key >> ", Editor.Ok(form, "AddKey"));
            }
        }

        [Fact]
        public void FtpEntryWithoutPortLoadsItsOtherSettings()
        {
            // An FTP entry with no Port attribute. Loading it must raise no message box, must
            // still show its file filter, and must show 21 in the Port control.
            var node = Editor.Entry("<Folder Class='FTPSender' Name='upload' fileFilter='*.txt'>/tmp/out</Folder>");
            // Declared outside the lambda so that the form built inside Ui.Messages can be
            // disposed by the using below.
            Form form = null;
            Assert.Empty(Ui.Messages(() => form = Editor.Show(new FtpSettingsForm(node))));
            using (form)
            {
                Assert.Equal("*.txt", Editor.Get(form, "FileFilter").Text);
                Assert.Equal(21, ((UltraNumericEditor)Editor.Get(form, "Port")).Value);
            }
        }

        /// <summary>
        /// Option sets, the check box and the custom-parameters choice are assigned directly,
        /// because Editor.Set only handles numeric editors, check boxes and text.
        /// </summary>
        [Fact]
        public void FtpOptionSetsWriteTheCheckedItem()
        {
            var node = Editor.Entry("<Folder/>");
            using (var form = Editor.Show(new FtpSettingsForm(node)))
            {
                Editor.Set(form, "FolderToWatch", "/tmp/out");
                ((UltraOptionSet)Editor.Get(form, "PassiveMode")).CheckedIndex = 1;
                ((CheckBox)Editor.Get(form, "cbLogToDB")).Checked = true;
                ((UltraOptionSet)Editor.Get(form, "osParameters")).Value = "Custom";
                Editor.Set(form, "StoredProcedureParameters", "<p/>");
                Editor.Set(form, "neDebugLevel", "3");
                Assert.Null(Editor.Ok(form));
            }
            // CheckedIndex 1 is expected to be saved as PassiveMode "true", and the custom
            // parameter text under StoredProcedureCustomParameter.
            Assert.Equal("true", node.GetAttribute("PassiveMode"));
            Assert.Equal("<p/>", node.GetAttribute("StoredProcedureCustomParameter"));
            Assert.Equal("3", node.GetAttribute("DebugLevel"));
        }

        /// <summary>
        /// ProcessForm's Ok button is "_okButton", so the test passes that name instead of the
        /// default "OkBtn".
        /// </summary>
        [Fact]
        public void ProcessFormRefusesAMissingFolderThenWritesTheProcessEntry()
        {
            var node = Editor.Entry("<Folder/>");
            using (var form = Editor.Show(new ProcessForm(node)))
            {
                Assert.Equal("'Folder to watch' must be set !", Editor.Ok(form, "_okButton"));
                // The refused Ok must leave the node without any attribute.
                Assert.False(node.HasAttributes);
                Editor.Set(form, "_folderToWatchTextEdit", "/tmp/conv");
                Editor.Set(form, "_fileNamePathTextEditor", "/bin/cat");
                Editor.Set(form, "_watchingNoWindowsShareCheckBox", true);
                Assert.Null(Editor.Ok(form, "_okButton"));
            }
            Assert.Equal("FEH.Process", node.GetAttribute("Class"));
            Assert.Equal("/tmp/conv", node.GetAttribute("FolderToWatch"));
            // The folder is expected both as the FolderToWatch attribute and as the inner text.
            Assert.Equal("/tmp/conv", node.InnerText);
            Assert.Equal("/bin/cat", node.GetAttribute("ProcessName"));
            // Arguments and CreateNoWindow were never set, yet they are expected as "" and
            // "False". The checked box is expected as "True".
            Assert.Equal("", node.GetAttribute("Arguments"));
            Assert.Equal("True", node.GetAttribute("WatchingNonWindowsShare"));
            Assert.Equal("False", node.GetAttribute("CreateNoWindow"));
        }

        /// <summary>MainForm's Add > Disk cleanup: DiskSpaceWatcherFrm, then DiskCleanup on the same new entry.</summary>
        [Fact]
        public void DiskSpaceAndCleanupRefuseMissingValuesThenWriteTheEntry()
        {
            // One node is shared by both editors, as in MainForm's Add > Disk cleanup. DiskLetter
            // 'C:' is preset on it.
            var node = Editor.Entry("<DiskSpace DiskLetter='C:'/>");
            using (var form = Editor.Show(new DiskSpaceWatcherFrm(node)))
            {
                // With the name cleared, the watcher form's refusal text is just "Name".
                Editor.Set(form, "textBoxName", "");
                Assert.Equal("Name", Editor.Ok(form));
                Editor.Set(form, "textBoxName", "Disk C");
                Editor.Set(form, "minFreeSpace", 700);
                Assert.Null(Editor.Ok(form));
            }
            // DiskCleanup opens on the node the watcher has just written.
            using (var form = Editor.Show(new DiskCleanup(node)))
            {
                // With the paths grid empty, Ok is refused. The row is then added straight to the
                // grid's DataTable as path "/tmp/old" with search tree true.
                Assert.Equal("'Paths list' must have one or more rows !", Editor.Ok(form));
                ((DataTable)((Infragistics.Win.UltraWinGrid.UltraGrid)Editor.Get(form, "pathsList")).DataSource).Rows.Add("/tmp/old", true);
                ((UltraExpandableGroupBox)Editor.Get(form, "grupUseFilterFileName")).Expanded = true;
                // With the file-name filter group expanded, the private menu item adds one mask
                // row, which is expected to be saved as "*.*" with Use="True".
                Ui.Field<MenuItem>(form, "menuFileAdd").PerformClick();
                ((UltraComboEditor)Editor.Get(form, "timeMode")).Value = "OLDERS";
                Editor.Set(form, "timeDays", 30);
                Assert.Null(Editor.Ok(form));
            }
            // The inner text "C:" is the first child of the node. InnerXml therefore begins with
            // those two characters, and Substring(2) drops them so only the lists are compared.
            Assert.Equal("Disk C|700|C:|DiskCleanup", node.GetAttribute("Name") + "|" + node.GetAttribute("MinFreeSpace") + "|" + node.InnerText + "|" + node.GetAttribute("Class"));
            Assert.Equal("<PathList><Path SearchTree=\"True\" PathValue=\"/tmp/old\" /></PathList><FileMaskList Use=\"True\"><FileMask Mask=\"*.*\" /></FileMaskList>"
                + "<TimeFilter Use=\"False\" SpanDays=\"30\" SpanHours=\"0\" SpanMinutes=\"0\" Mode=\"OLDERS\" />", node.InnerXml.Substring(2));
        }
    }
}
