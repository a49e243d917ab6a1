/*
 * Opens configuration editor forms on XML entries, changes a field, confirms, and then checks what
 * the entry holds, plus one check of the main form's port list. Each editor test builds its
 * element with Editor.Entry, opens a form on it and expects Editor.Ok to return null. The
 * assertions then read that same element, so any attribute or child the form drops shows up there.
 * The port-list test reaches a private list and a private fill method through reflection.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ConfigBuilder;
using Xunit;

namespace Tests.ConfigBuilderEditors
{
    /// <summary>Editors and lists that lost or misplaced configuration.</summary>
    public class SlipTests
    {
        [Fact]
        public void EditedDiskEntryKeepsItsCleanupSections()
        {
            // The entry carries child sections and a text value that the form has no field for.
            // The later asserts require that saving the changed MinFreeSpace leaves them in place.
            var node = Editor.Entry("<DiskSpace DiskLetter='C:' Name='d' CheckInterval='5' MinFreeSpace='500' LogInfo='True' Class='DiskCleanup'>C:"
                + "<PathList><Path SearchTree='False' PathValue='/tmp/x' /></PathList><FileMaskList Use='True'><FileMask Mask='*.tmp' /></FileMaskList>"
                + "<TimeFilter Use='False' SpanDays='0' SpanHours='0' SpanMinutes='0' Mode='OLDERS' /></DiskSpace>");
            using (var form = Editor.Show(new DiskSpaceWatcherFrm(node)))
            {
                Editor.Set(form, "minFreeSpace", 700);
                Assert.Null(Editor.Ok(form));
            }
            Assert.Equal("700", node.GetAttribute("MinFreeSpace"));
            Assert.Equal("/tmp/x", ((XmlElement)node.SelectSingleNode("PathList/Path")).GetAttribute("PathValue"));
            Assert.Equal("*.tmp", ((XmlElement)node.SelectSingleNode("FileMaskList/FileMask")).GetAttribute("Mask"));
            Assert.NotNull(node.SelectSingleNode("TimeFilter"));
            Assert.Equal("C:", node.InnerText);
        }

        [Fact]
        public void SocketEntryKeepsRecvQueueLengthAndSeedsProtocolType()
        {
            // Starts from an empty Socket element: the first confirm must seed ProtocolType as Tcp
            // and write no ProtocolMode on either the element or its OutputSocket child.
            var node = Editor.Entry("<Socket/>");
            using (var form = Editor.Show(new SocketStoredProcedureForm(node)))
                Assert.Null(Editor.Ok(form));
            Assert.Equal("Tcp", node.GetAttribute("ProtocolType"));
            Assert.False(node.HasAttribute("ProtocolMode"));
            // local-name() matches the OutputSocket child whatever namespace it is written in.
            Assert.False(((XmlElement)node.SelectSingleNode("*[local-name()='OutputSocket']")).HasAttribute("ProtocolMode"));

            using (var form = Editor.Show(new SocketStoredProcedureForm(node)))
            {
                Editor.Set(form, "outputRecvQueueLength", 7);
                Assert.Null(Editor.Ok(form));
            }
            // A fresh form over the same element must read 7 back, so the value went through the
            // XML rather than staying on the earlier form.
            using (var form = Editor.Show(new SocketStoredProcedureForm(node)))
                Assert.Equal(7, ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)Editor.Get(form, "outputRecvQueueLength")).Value);
        }

        [Fact]
        public void ExecuteSingleLoopLeavesTheSocketEditorOpen()
        {
            using (var form = Editor.Show(new SocketStoredProcedureForm(Editor.Entry("<Socket/>"))))
            {
                // Confirming through the single-loop button must not close the dialog, so
                // DialogResult stays None.
                Assert.Null(Editor.Ok(form, "_executeSingleLoopButton"));
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
        }

        [Fact]
        public void PortListShowsTheClassUnderItsHeader()
        {
            var ports = Editor.Entry("<ListOfPortsToWatch><Port Name='COM3 to file' Class='TextWriter' PortNumber='3' /></ListOfPortsToWatch>");
            using (var form = new MainForm())
            {
                var list = (ListView)typeof(MainForm).GetField("listViewCOM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                typeof(MainForm).GetMethod("FillListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { ports.ChildNodes, list });
                // Finding the column by its header text keeps the test independent of column
                // order. A missing header leaves -1, and the indexing below then throws.
                int column = -1;
                foreach (ColumnHeader header in list.Columns)
                    if (header.Text == "Event handler class")
                        column = header.Index;
                Assert.Equal("TextWriter", list.Items[0].SubItems[column].Text);
            }
        }
    }
}
