/*
 * Tests that write a services file beside the EZConfiguration assembly through
 * Ui.WithConfiguration, open MainForm on it, and read its private list views, status labels and
 * handlers by reflection. Entries and Socket build the XML that fills the four lists. The effects
 * of a check box or an editor's Ok are checked by reloading the file from disk, not by reading the
 * form. The service test starts and stops the real service and polls ports to see whether its
 * socket job listens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ConfigBuilder;
using ConfigBuilder.FEH;
using Tests.ConfigBuilderEditors;
using Xunit;

namespace Tests.ConfigBuilder
{
    /// <summary>The main window on services.xml: its lists, check boxes, edits, encrypted mode and service tab.</summary>
    public class MainFormTests
    {
        /// <summary>
        /// Two folders (one enabled, one not), one port and one disk-space entry. The DiskSpace
        /// element has no enabled attribute, and its row is expected unchecked.
        /// </summary>
        const string Entries = "<ListOfFoldersToWatch Name='List Of Folders To Watch'>"
            + "<Folder Class='Archive' Name='Archive inbox' enabled='true' FailedFolder='/tmp/f' DestinationProcess='a' ConnectionString='c' fileFilter='*.*'>/tmp/in</Folder>"
            + "<Folder Class='FEH.Process' Name='Run converter' enabled='false' FolderToWatch='/tmp/conv' ProcessName='/bin/cat'>/tmp/conv</Folder></ListOfFoldersToWatch>"
            + "<ListOfPortsToWatch Name='List Of Ports To Watch'><Port Class='TextWriter' Name='COM3 to file' enabled='true' PortNumber='3' FileName='/tmp/c.txt' /></ListOfPortsToWatch>"
            + "<ListOfDiskSpaceToWatch Name='List Of Disk Space To Watch'><DiskSpace DiskLetter='C:' Name='Disk C' Class='DiskCleanup' CheckInterval='5' MinFreeSpace='500'>C:</DiskSpace></ListOfDiskSpaceToWatch>";

        /// <summary>
        /// Wraps the lists in the root and ezEventHandler elements. The id and version on the root
        /// are what the status bar is expected to show.
        /// </summary>
        static string Configuration(string entries)
        {
            return "<prisaZa id='3f2504e0-4f89-11d3-9a0c-0305e82c3301' version='1.7'><ezEventHandler>" + entries + "</ezEventHandler></prisaZa>";
        }

        static string Socket(int port, bool enabled)
        {
            // bool.ToString gives "True", so it is lowercased to match the other entries. The
            // escaped EOFCharacter reads as <CR><LF> once parsed.
            return "<ListOfSocketsToWatch Name='List Of Sockets To Watch'><Socket Name='Socket " + port + "' Class='SEH.StoredProcedure' enabled='" + enabled.ToString().ToLower()
                + "' IPPort='" + port + "' ProtocolType='Tcp' ClientMode='False' AddressIP='127.0.0.1' EOFCharacter='&lt;CR&gt;&lt;LF&gt;' Length='8000' SocketPacketSize='8000'"
                + " StoredProcedureName='p' ConnectionString='c' EnablePortOnFirewall='False' EnableSniffing='False' HandleImmidiately='False' CutClientAfterFirstFrame='True'"
                + " CutClientAfterTimeout='False' /></ListOfSocketsToWatch>";
        }

        /// <summary>
        /// The form is disposed inside the test callback, before WithConfiguration deletes the file
        /// and puts the previous services.xml back.
        /// </summary>
        static void WithMainForm(string fileName, Action<string> write, Action<MainForm, string> test)
        {
            Ui.WithConfiguration(fileName, write, path =>
            {
                using (var form = new MainForm())
                {
                    // Show raises the form's load, which reads the configuration into the lists.
                    form.Show();
                    test(form, path);
                }
            });
        }

        /// <summary>
        /// One string per row: "+" if checked, else "-", then the sub-item texts joined by "|". For
        /// example, "+Archive inbox|/tmp/in|Archive".
        /// </summary>
        static string[] Rows(MainForm form, string list)
        {
            return Ui.Field<ListView>(form, list).Items.Cast<ListViewItem>()
                .Select(i => (i.Checked ? "+" : "-") + string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        static XElement Saved(string path, string name)
        {
            // Reads the saved file, not the form. Single throws if no entry, or more than one, has
            // that Name.
            return XElement.Load(path).Descendants().Single(e => (string)e.Attribute("Name") == name);
        }

        [Fact]
        public void LoadsServicesXmlIntoTheFourLists()
        {
            WithMainForm("services.xml", path => File.WriteAllText(path, Configuration(Entries + Socket(8221, true))), (form, path) =>
            {
                Assert.Equal(new[] { "+Archive inbox|/tmp/in|Archive", "-Run converter|/tmp/conv|FEH.Process" }, Rows(form, "listViewFolders"));
                Assert.Equal("+COM3 to file", Rows(form, "listViewCOM").Single().Split('|')[0]);
                // Disk rows show name, letter and class. Socket rows leave the middle column
                // empty, as in "+Socket 8221||SEH.StoredProcedure".
                Assert.Equal(new[] { "-Disk C|C:|DiskCleanup" }, Rows(form, "diskSpaceListView"));
                Assert.Equal(new[] { "+Socket 8221||SEH.StoredProcedure" }, Rows(form, "socketListView"));
                Assert.Equal("3f2504e0-4f89-11d3-9a0c-0305e82c3301", Ui.Field<ToolStripStatusLabel>(form, "idToolStripStatusLabel").Text);
                Assert.Equal("1.7", Ui.Field<ToolStripStatusLabel>(form, "versionToolStripStatusLabel").Text);
                // A plain XML file leaves the encrypted-mode label empty.
                Assert.Equal("", Ui.Field<ToolStripStatusLabel>(form, "encryptedConfigurationToolStrip").Text);
            });
        }

        [Fact]
        public void CheckBoxSavesEnabled()
        {
            WithMainForm("services.xml", path => File.WriteAllText(path, Configuration(Entries)), (form, path) =>
            {
                // Items[1] is "Run converter", disabled in Entries. Each toggle is expected to be
                // written to the file at once, and the other entry keeps its "true".
                var item = Ui.Field<ListView>(form, "listViewFolders").Items[1];
                item.Checked = true;
                Assert.Equal("true", (string)Saved(path, "Run converter").Attribute("enabled"));
                item.Checked = false;
                Assert.Equal("false", (string)Saved(path, "Run converter").Attribute("enabled"));
                Assert.Equal("true", (string)Saved(path, "Archive inbox").Attribute("enabled"));
            });
        }

        [Fact]
        public void DoubleClickOpensTheEditorOfTheClassAndSavesItsOk()
        {
            WithMainForm("services.xml", path => File.WriteAllText(path, Configuration(Entries)), (form, path) =>
            {
                ((ListView)Editor.Get(form, "listViewFolders")).Items[1].Selected = true;
                // The double-click handler is private, so it is invoked by reflection. The editor
                // it opens is answered inside its modal loop: the working directory is set and Ok
                // is clicked with no message box. Answer returns every form the call opened.
                var editors = Ui.Answer(() => Ui.Call(form, "listViewFolders_DoubleClick"), editor =>
                {
                    Editor.Set(editor, "_workingDirTextEditor", "/tmp");
                    Assert.Empty(Ui.Messages(() => ((Button)Editor.Get(editor, "_okButton")).PerformClick()));
                });
                Assert.IsType<ProcessForm>(editors.Single());
                var saved = Saved(path, "Run converter");
                Assert.Equal("/tmp", (string)saved.Attribute("WorkingDirectory"));
                Assert.Equal("/bin/cat", (string)saved.Attribute("ProcessName"));
                Assert.Equal("FEH.Process", (string)saved.Attribute("Class"));
                // Folder, list, ezEventHandler, root: saving is expected to stamp a timestamp
                // attribute on the root.
                Assert.NotNull(saved.Parent.Parent.Parent.Attribute("timestamp"));
            });
        }

        [Fact]
        public void EncryptedConfigurationOpensReadOnly()
        {
            // A .apppc file holding the same entries, encrypted. It still loads both folder rows.
            WithMainForm("services.apppc", path => global::EZCryptoZipper.EZCryptoZipper.EncryptAndSave(path, Configuration(Entries), ""), (form, path) =>
            {
                Assert.Equal(2, Rows(form, "listViewFolders").Length);
                Assert.Equal("Encrypted - limited version", Ui.Field<ToolStripStatusLabel>(form, "encryptedConfigurationToolStrip").Text);
                // In encrypted mode no list may have a context menu, so no entry can be added or
                // removed.
                foreach (var list in new[] { "listViewFolders", "listViewCOM", "diskSpaceListView", "socketListView" })
                    Assert.Null(Ui.Field<ListView>(form, list).ContextMenu);
                foreach (var list in new[] { "listViewFolders", "diskSpaceListView" })
                {
                    ((ListView)Editor.Get(form, list)).Items[0].Selected = true;
                    Assert.Single(Ui.Field<ListView>(form, list).SelectedItems);
                    // A double click must open no editor. Closing any editor that does appear
                    // keeps the modal loop from blocking the test.
                    Assert.Empty(Ui.Answer(() => Ui.Call(form, list + "_DoubleClick"), editor => editor.Close()));
                }
                // Checking a box must leave the file byte for byte unchanged.
                var file = File.ReadAllBytes(path);
                Ui.Field<ListView>(form, "listViewFolders").Items[1].Checked = true;
                Assert.Equal(file, File.ReadAllBytes(path));
            });
        }

        /// <summary>
        /// Start runs the service program; a check box then loads its socket job (the port listens) and unloads it;
        /// Stop ends the service.
        /// </summary>
        [Fact]
        public void ServiceTabStartsAndStopsTheServiceAndTogglesLoadAndUnloadItsJobs()
        {
            // Port 0 lets the system pick a free port. It is read and released so that the socket
            // entry uses a port nothing listens on yet.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The socket entry starts disabled, so the service does not open the port when it
            // starts.
            WithMainForm("services.xml", path => File.WriteAllText(path, Configuration(Socket(port, false))), (form, path) =>
            {
                // The finally block stops the service if an assert failed while it was still
                // running.
                try
                {
                    Assert.Empty(Ui.Messages(() => ((Button)Editor.Get(form, "btStart")).PerformClick()));
                    Assert.Equal("Running", Ui.Field<ToolStripStatusLabel>(form, "serviceStatusToolStrip").Text);
                    Assert.False(Ui.Field<Button>(form, "btStart").Enabled);
                    Assert.True(Ui.Field<Button>(form, "btStop").Enabled);

                    // mono-service writes its lock file before the service's OnStart has published RAServer.rem
                    Assert.True(Listens(new Uri(System.Configuration.ConfigurationSettings.AppSettings["RemoteHostUri"]).Port, true));
                    var item = Ui.Field<ListView>(form, "socketListView").Items[0];
                    // Checking the row is expected to load the handler into the running service,
                    // with one message box naming the socket. Unchecking it unloads the handler,
                    // and Listens(port, false) waits for the port to refuse connections.
                    Assert.Equal(new[] { "Handler loaded to service: Socket " + port }, Ui.Messages(() => item.Checked = true));
                    Assert.True(Listens(port, true));
                    Assert.Equal(new[] { "Handler unloaded from service: Socket " + port }, Ui.Messages(() => item.Checked = false));
                    Assert.False(Listens(port, false));

                    Assert.Empty(Ui.Messages(() => ((Button)Editor.Get(form, "btStop")).PerformClick()));
                    Assert.Equal("Stopped", Ui.Field<ToolStripStatusLabel>(form, "serviceStatusToolStrip").Text);
                    Assert.True(Ui.Field<Button>(form, "btStart").Enabled);
                }
                finally
                {
                    // Refresh reloads the controller's status before it is read.
                    var service = Ui.Field<System.ServiceProcess.ServiceController>(form, "serviceController");
                    service.Refresh();
                    if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                        service.Stop();
                }
            });
        }

        /// <summary>Whether the port takes connections, polled for up to 10 s until it does as expected.</summary>
        static bool Listens(int port, bool expected)
        {
            // Tries a connection every 100 ms. It returns as soon as the result matches expected,
            // or after 10 s with the last result, so the caller's assert then fails.
            for (var end = DateTime.UtcNow.AddSeconds(10); ; Thread.Sleep(100))
            {
                bool listens;
                try
                {
                    // A successful connect means something listens. Disposing the client closes
                    // the connection at once.
                    using (new TcpClient("127.0.0.1", port))
                        listens = true;
                }
                catch (SocketException)
                {
                    listens = false;
                }
                // The deadline is checked after each attempt, so at least one attempt is always
                // made.
                if (listens == expected || DateTime.UtcNow > end)
                    return listens;
            }
        }
    }
}
