/*
 * Windows Forms editor for the XML configuration of the ezEventHandler Windows service. It has
 * four checkable lists (folders, serial ports, disk space and sockets) and a page of start, stop
 * and restart buttons. At load, GlobalConfiguration reads the configuration and its ezEventHandler
 * element becomes the XmlNode _root. Each list is filled from one container child of _root, and
 * every row keeps a reference to its XML element. Add, edit, replicate, delete and tick actions
 * change that tree in place; _SaveConfiguration then writes all of _root back and the list is
 * rebuilt. When the service is running, a tick also calls RAClient to load or unload that handler
 * by name, and an encrypted configuration removes the context menus and cancels edits and ticks.
 */
#region Using

using EldeTro.Extenstions;

using EZConfiguration;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

#endregion

namespace ConfigBuilder
{
    /// <summary>
    /// The form holds the loaded configuration, the XML tree being edited and the list views that
    /// mirror it. Each change is applied to the XML first, then saved, then the affected list is
    /// rebuilt from the XML rather than patched row by row.
    /// </summary>
    public class MainForm : Form
    {
        #region Constructors and Finalizers
        /// <summary>
        /// Caption of this form's message boxes: the startup error box, the closing confirmation
        /// and the handler load or unload results.
        /// </summary>
        private const string STR_EzEventHandler = "EZEventHandler\\ConfigBuidler";
        /// <summary>
        /// Built once per process and shared by all calls to IsGuid. RegexOptions.Compiled makes
        /// the first use slower in exchange for faster matching afterwards.
        /// </summary>
        private static readonly Regex isGuid = _CreateIsGuidRegex();

        /// <summary>
        /// Only the controls are built here. The configuration is read in _Load, when the Load
        /// event fires before the form is first shown.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Load += _Load;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false and Guid.Empty for null or for any text the pattern rejects, and only a
        /// match reaches the Guid constructor. The pattern takes 32 hex digits grouped 8-4-4-4-12
        /// with hyphens: 36 characters, or 38 with braces around them.
        /// </summary>
        internal bool IsGuid(string candidate, out Guid output)
        {
            bool isValid = false;
            output = Guid.Empty;

            if (candidate != null)
            {
                if (isGuid.IsMatch(candidate))
                {
                    output = new Guid(candidate);
                    isValid = true;
                }
            }

            return isValid;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only what was registered with the container, here mainMenu.
            // Controls in the form's tree are disposed by base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Others

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. An exception that
        /// escapes the form's constructor or Application.Run is shown with its stack trace, and the
        /// process then returns from Main.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message + Environment.NewLine + ex.StackTrace,
                    STR_EzEventHandler,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Fields

        private MenuItem CMICOMReplicate;

        private MenuItem CMIdiskReplicate;

        private MenuItem CMIfolderReplicate;

        private MenuItem COMAdd;

        private MenuItem COMByteWriter;

        private ContextMenu COMContextMenu;

        private MenuItem COMDelete;

        private MenuItem COMStoredProcedure;

        private MenuItem COMTextWriter;

        /// <summary>
        /// Set in _Load and written by _SaveConfiguration. Its Encrypted flag is read by the
        /// context-menu setup, the double-click editors and the tick handler.
        /// </summary>
        private GlobalConfiguration _configuration;

        private MenuItem _deleteSocketMenuItem;

        /// <summary>
        /// Set by a mouse-down whose Clicks is 2 and consumed by the next ItemCheck, which it
        /// cancels. Any other mouse-down clears it.
        /// </summary>
        private bool _doubleClick;

        private MenuItem _folderToMSMQMenuItem;

        private MenuItem _folderToProcessMenuItem;

        /// <summary>
        /// The ezEventHandler element being edited; the four container fields below are children of
        /// it, and _SaveConfiguration serialises all of it. New elements are created in its
        /// OwnerDocument because XmlNode.AppendChild throws for a node that belongs to another
        /// document.
        /// </summary>
        private XmlNode _root;

        private MenuItem _socketReplicateMenuItem;

        private MenuItem _socketStoredProcedureMenuItem;

        private UltraButton btRestartOld;

        private UltraButton btStart;

        private UltraButton btStop;

        private UltraButton btnRefrashOld;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader2;

        private ColumnHeader columnHeader4;

        private ColumnHeader columnHeader5;

        private ColumnHeader columnHeaderName;

        private ColumnHeader EventHandlerClass;

        private ColumnHeader Disk;

        private ColumnHeader columnHeader6;

        private ColumnHeader columnHeader7;

        private ColumnHeader columnHeader8;

        private ColumnHeader columnHeader9;

        private IContainer components;

        private ContextMenu dickSpaceContextMenu;

        private ListView diskSpaceListView;

        /// <summary>
        /// Container of DiskSpace elements. It is null when the configuration has none, until
        /// AddDiskCleanup creates and attaches it.
        /// </summary>
        private XmlNode diskSpaceNode;

        private ToolStripStatusLabel encryptedConfigurationToolStrip;

        private MenuItem folderAdd;

        private MenuItem folderArchive;

        private ContextMenu folderContextMenu;

        private MenuItem folderDelete;

        private MenuItem folderEmail;

        private MenuItem folderFolder;

        private MenuItem folderFtp;

        private MenuItem folderStoredProcedure;

        private MenuItem folderUnzipNadArchive;

        /// <summary>
        /// Container of Folder elements; null until a folder add handler creates it if the
        /// configuration lacks one.
        /// </summary>
        private XmlNode foldersNode;

        private ToolStripStatusLabel idToolStripStatusLabel;

        /// <summary>
        /// Starts true so that ItemCheck events raised while controls are built and lists filled
        /// write nothing. _Load clears it only after all four lists are filled.
        /// </summary>
        private bool ignoreListViewItemCheckChanged = true;

        private ListView listViewCOM;

        private ListView listViewFolders;

        private MenuItem mainExitMenuItem;

        private MenuItem mainFile;

        private MainMenu mainMenu;

        private MenuItem menuC;

        private MenuItem menuD;

        private MenuItem menuDiskSpaceAdd;

        private MenuItem menuDiskSpaceAddDiskCleanup;

        private MenuItem menuDiskSpaceDelete;

        private MenuItem menuE;

        private MenuItem menuF;

        private MenuItem menuG;

        private MenuItem menuH;

        private MenuItem menuI;

        private MenuItem menuJ;

        private MenuItem menuK;

        private MenuItem menuL;

        private MenuItem menuM;

        private MenuItem menuN;

        private MenuItem menuO;

        private MenuItem menuP;

        private MenuItem menuQ;

        private MenuItem menuR;

        private MenuItem menuS;

        private MenuItem menuT;

        private MenuItem menuU;

        private MenuItem menuV;

        private MenuItem menuW;

        private MenuItem menuX;

        private MenuItem menuY;

        private MenuItem menuZ;

        private MenuItem newSocketMenuItem;

        /// <summary>
        /// Container of Port elements; null until a serial-port add handler creates it if the
        /// configuration lacks one.
        /// </summary>
        private XmlNode portsNode;

        /// <summary>
        /// Its Status is cached between Refresh calls, which is why the refresh button and the tick
        /// handler call Refresh before reading it.
        /// </summary>
        private ServiceController serviceController;

        private ToolStripStatusLabel serviceStatusToolStrip;

        private ToolStripStatusLabel serviceVersionToolStripStatusLabel;

        private MenuItem socketByteWriterMenuItem;

        private ContextMenu socketContextMenu;

        private ListView socketListView;

        /// <summary>
        /// Container of Socket elements; null until a socket add handler creates it if the
        /// configuration lacks one.
        /// </summary>
        private XmlNode socketsNode;

        private StatusStrip statusStrip;

        private UltraTabControl tabControl;

        private UltraTabPageControl tabPageDiskSapce;

        private UltraTabPageControl tabPageFolders;

        private ToolStripStatusLabel toolStripStatusLabel4;

        private UltraTabPageControl tpServiceStatus;

        private UltraTabPageControl ultraTabPageControl1;

        private UltraTabPageControl ultraTabPageControl2;

        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private ToolStripStatusLabel versionToolStripStatusLabel;

        #endregion

        #region Others

        /// <summary>
        /// Adds a disk cleanup watcher for one drive, for example "E:" from menuE. The new element
        /// goes through two dialogs in turn, DiskSpaceWatcherFrm and then DiskCleanup, and is
        /// appended, saved and listed only if both return OK. A missing container is attached to
        /// _root before either dialog, so it stays in the tree even when the add is cancelled.
        /// </summary>
        private void AddDiskCleanup(string disk)
        {
            if (diskSpaceNode == null)
            {
                diskSpaceNode = new XElement("ListOfDiskSpaceToWatch", new XAttribute("Name", "List Of Disk Space To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(diskSpaceNode);
            }

            // Created in _root's document but not attached, so a cancelled dialog leaves the list
            // unchanged.
            XmlNode diskSpace = new XElement("DiskSpace").AsXmlNode(_root.OwnerDocument);
            {
                XmlAttribute attribute = null;
                // Set before the dialogs open, so the node they receive already carries the drive
                // letter.
                attribute = diskSpace.OwnerDocument.CreateAttribute("DiskLetter");
                attribute.Value = disk;
                diskSpace.Attributes.Append(attribute);
            }

            DiskSpaceWatcherFrm diskSpaceFrm = new DiskSpaceWatcherFrm(diskSpace);
            if (diskSpaceFrm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            DiskCleanup da = new DiskCleanup(diskSpace);
            if (da.ShowDialog(this) == DialogResult.OK)
            {
                diskSpaceNode.AppendChild(diskSpace);
                _SaveConfiguration();
                FillListView(diskSpaceNode.SelectNodes("DiskSpace"), diskSpaceListView);
            }
        }

        /// <summary>
        /// Appends a deep copy of the first selected Port element, its Name included, so the list
        /// then shows two rows with the same name. Without a selection nothing happens.
        /// </summary>
        private void CMICOMReplicate_Click(object sender, EventArgs e)
        {
            if (listViewCOM.SelectedItems.Count > 0)
            {
                xmlListViewItem item = (xmlListViewItem)listViewCOM.SelectedItems[0];
                XmlNode copy = item.baseXmlElement.Clone();
                portsNode.AppendChild(copy);
                _SaveConfiguration();
                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }
        }

        /// <summary>
        /// Same as the port replicate, for the first selected DiskSpace element.
        /// </summary>
        private void CMIdiskReplicate_Click(object sender, EventArgs e)
        {
            if (diskSpaceListView.SelectedItems.Count > 0)
            {
                xmlListViewItem item = (xmlListViewItem)diskSpaceListView.SelectedItems[0];
                XmlNode copy = item.baseXmlElement.Clone();
                diskSpaceNode.AppendChild(copy);
                _SaveConfiguration();
                FillListView(diskSpaceNode.SelectNodes("DiskSpace"), diskSpaceListView);
            }
        }

        /// <summary>
        /// Same as the port replicate, for the first selected Folder element; the copy keeps its
        /// enabled flag and class.
        /// </summary>
        private void CMIfolderReplicate_Click(object sender, EventArgs e)
        {
            if (listViewFolders.SelectedItems.Count > 0)
            {
                xmlListViewItem item = (xmlListViewItem)listViewFolders.SelectedItems[0];
                XmlNode folder = item.baseXmlElement.Clone();
                foldersNode.AppendChild(folder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Greys out all three service buttons. DoEvents lets them repaint before the caller blocks
        /// the UI thread for up to 20 seconds in WaitForStatus.
        /// </summary>
        private void DisableServicePage()
        {
            btStop.Enabled = false;
            btRestartOld.Enabled = false;
            btStart.Enabled = false;
            Application.DoEvents();
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds a list from scratch. Each node becomes an xmlListViewItem that holds the node,
        /// and its three columns are the name attribute, the inner text and the class attribute. A
        /// node without a class shows an error box and throws, leaving only the rows before it in
        /// the list.
        /// </summary>
        private void FillListView(XmlNodeList nodeList, ListView listView)
        {
            // Check events are muted while the rows are re-added, so refilling never writes
            // enabled flags or contacts the service.
            bool muted = ignoreListViewItemCheckChanged;
            ignoreListViewItemCheckChanged = true;
            listView.Items.Clear();

            xmlListViewItem listViewItem;
            foreach (XmlNode node in nodeList)
            {
                // "name" is looked up as written and then as "Name" through _GetAttribute, so
                // either spelling fills the first column.
                listViewItem = new xmlListViewItem(node, _GetAtrributeValue(node, "name"));

                // InnerText joins the text of the node and all its descendants, so text inside
                // child elements shows in this column too.
                listViewItem.SubItems.Add(node.InnerText);

                // The class is also found as "Class" through the title-case fallback, so only a
                // node with neither spelling, or an empty value, stops the fill.
                if (string.IsNullOrEmpty(_GetAtrributeValue(node, "class")))
                {
                    MessageBox.Show(this, "Missing 'Class' attribute in one of nodes", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    throw new Exception("Attribute missing");
                }

                listViewItem.SubItems.Add(_GetAtrributeValue(node, "class"));
                listView.Items.Add(listViewItem);
            }
            ignoreListViewItemCheckChanged = muted;
        }

        /// <summary>
        /// With an encrypted configuration, the four lists lose their context menus, so add, delete
        /// and replicate cannot be reached. Otherwise the menus set in InitializeComponent stay.
        /// </summary>
        private void InitContextMenu()
        {
            if (_configuration.Encrypted)
            {
                listViewCOM.ContextMenu = null;
                listViewFolders.ContextMenu = null;
                socketListView.ContextMenu = null;
                diskSpaceListView.ContextMenu = null;
            }
        }

        /// <summary>
        /// Redraws the whole status bar from _configuration and the service. It is called at load,
        /// after each service button and when a tick's service call fails.
        /// </summary>
        private void InitStatusBar()
        {
            this.versionToolStripStatusLabel.Text = _configuration.Version;
            // _GetServiceVersion reads the file version of the running assembly.
            this.serviceVersionToolStripStatusLabel.Text = _GetServiceVersion();

            if (_configuration.Encrypted)
            {
                encryptedConfigurationToolStrip.Text = "Encrypted - limited version";
                encryptedConfigurationToolStrip.ForeColor = System.Drawing.Color.DarkRed;
                encryptedConfigurationToolStrip.BorderSides = ToolStripStatusLabelBorderSides.All;
            }
            else
            {
                encryptedConfigurationToolStrip.Text = string.Empty;
                encryptedConfigurationToolStrip.BorderSides = ToolStripStatusLabelBorderSides.None;
            }

            // Under a debugger, the configuration file path is appended. With an unencrypted
            // configuration the label becomes " debug: " followed by the path, with a leading
            // space from the empty text.
            if (Debugger.IsAttached)
            {
                encryptedConfigurationToolStrip.Text = string.Format("{0} debug: {1}", encryptedConfigurationToolStrip.Text, _configuration.FilePath);
            }

            Guid configId;
            // An Id that is null or not shaped like a GUID shows "ID is not set" in dark red; a
            // valid one is shown in the Guid's hyphenated form.
            if (this.IsGuid(_configuration.Id, out configId))
            {
                idToolStripStatusLabel.Text = configId.ToString();
                idToolStripStatusLabel.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                idToolStripStatusLabel.Text = @"ID is not set";
                idToolStripStatusLabel.ForeColor = System.Drawing.Color.DarkRed;
            }

            // Reading Status throws when the service is not installed or cannot be queried, and
            // the label then reads Unknown instead of the error reaching the caller.
            try
            {
                this.serviceStatusToolStrip.Text = this.serviceController.Status.ToString();
            }
            catch (Exception)
            {
                this.serviceStatusToolStrip.Text = @"Unknown";
            }
        }

        /// <summary>
        /// Builds every control, menu and tab and wires the event handlers of this class. The five
        /// tabs are, in order, Service control, Folders to watch, Serial ports to watch, Disk space
        /// to watch and Sockets to watch. All four ListViews use CheckBoxes, so ticks reach
        /// ListViewItemCheckChanged, and all but the socket list sort on a header click. The 24
        /// drive items of the disk cleanup submenu start hidden until dickSpaceContextMenu_Popup
        /// shows them, and serviceController is bound to the service named ezEventHandler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab serviceControlTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab foldersTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab serialPortsTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab diskSpaceTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab socketsTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.tpServiceStatus = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnRefrashOld = new Infragistics.Win.Misc.UltraButton();
            this.btStart = new Infragistics.Win.Misc.UltraButton();
            this.btStop = new Infragistics.Win.Misc.UltraButton();
            this.btRestartOld = new Infragistics.Win.Misc.UltraButton();
            this.tabPageFolders = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.listViewFolders = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.folderContextMenu = new System.Windows.Forms.ContextMenu();
            this.folderAdd = new System.Windows.Forms.MenuItem();
            this.folderArchive = new System.Windows.Forms.MenuItem();
            this.folderUnzipNadArchive = new System.Windows.Forms.MenuItem();
            this.folderEmail = new System.Windows.Forms.MenuItem();
            this.folderFtp = new System.Windows.Forms.MenuItem();
            this.folderStoredProcedure = new System.Windows.Forms.MenuItem();
            this.folderFolder = new System.Windows.Forms.MenuItem();
            this._folderToMSMQMenuItem = new System.Windows.Forms.MenuItem();
            this._folderToProcessMenuItem = new System.Windows.Forms.MenuItem();
            this.folderDelete = new System.Windows.Forms.MenuItem();
            this.CMIfolderReplicate = new System.Windows.Forms.MenuItem();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.listViewCOM = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.COMContextMenu = new System.Windows.Forms.ContextMenu();
            this.COMAdd = new System.Windows.Forms.MenuItem();
            this.COMTextWriter = new System.Windows.Forms.MenuItem();
            this.COMStoredProcedure = new System.Windows.Forms.MenuItem();
            this.COMByteWriter = new System.Windows.Forms.MenuItem();
            this.COMDelete = new System.Windows.Forms.MenuItem();
            this.CMICOMReplicate = new System.Windows.Forms.MenuItem();
            this.tabPageDiskSapce = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.diskSpaceListView = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.Disk = new System.Windows.Forms.ColumnHeader();
            this.EventHandlerClass = new System.Windows.Forms.ColumnHeader();
            this.dickSpaceContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuDiskSpaceAdd = new System.Windows.Forms.MenuItem();
            this.menuDiskSpaceAddDiskCleanup = new System.Windows.Forms.MenuItem();
            this.menuC = new System.Windows.Forms.MenuItem();
            this.menuD = new System.Windows.Forms.MenuItem();
            this.menuE = new System.Windows.Forms.MenuItem();
            this.menuF = new System.Windows.Forms.MenuItem();
            this.menuG = new System.Windows.Forms.MenuItem();
            this.menuH = new System.Windows.Forms.MenuItem();
            this.menuI = new System.Windows.Forms.MenuItem();
            this.menuJ = new System.Windows.Forms.MenuItem();
            this.menuK = new System.Windows.Forms.MenuItem();
            this.menuL = new System.Windows.Forms.MenuItem();
            this.menuM = new System.Windows.Forms.MenuItem();
            this.menuN = new System.Windows.Forms.MenuItem();
            this.menuO = new System.Windows.Forms.MenuItem();
            this.menuP = new System.Windows.Forms.MenuItem();
            this.menuQ = new System.Windows.Forms.MenuItem();
            this.menuR = new System.Windows.Forms.MenuItem();
            this.menuS = new System.Windows.Forms.MenuItem();
            this.menuT = new System.Windows.Forms.MenuItem();
            this.menuU = new System.Windows.Forms.MenuItem();
            this.menuV = new System.Windows.Forms.MenuItem();
            this.menuW = new System.Windows.Forms.MenuItem();
            this.menuZ = new System.Windows.Forms.MenuItem();
            this.menuX = new System.Windows.Forms.MenuItem();
            this.menuY = new System.Windows.Forms.MenuItem();
            this.menuDiskSpaceDelete = new System.Windows.Forms.MenuItem();
            this.CMIdiskReplicate = new System.Windows.Forms.MenuItem();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.socketListView = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.socketContextMenu = new System.Windows.Forms.ContextMenu();
            this.newSocketMenuItem = new System.Windows.Forms.MenuItem();
            this.socketByteWriterMenuItem = new System.Windows.Forms.MenuItem();
            this._socketStoredProcedureMenuItem = new System.Windows.Forms.MenuItem();
            this._deleteSocketMenuItem = new System.Windows.Forms.MenuItem();
            this._socketReplicateMenuItem = new System.Windows.Forms.MenuItem();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mainFile = new System.Windows.Forms.MenuItem();
            this.mainExitMenuItem = new System.Windows.Forms.MenuItem();
            this.serviceController = new System.ServiceProcess.ServiceController();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.serviceStatusToolStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.encryptedConfigurationToolStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.idToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.versionToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serviceVersionToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tpServiceStatus.SuspendLayout();
            this.tabPageFolders.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.tabPageDiskSapce.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpServiceStatus
            // 
            this.tpServiceStatus.Controls.Add(this.btnRefrashOld);
            this.tpServiceStatus.Controls.Add(this.btStart);
            this.tpServiceStatus.Controls.Add(this.btStop);
            this.tpServiceStatus.Controls.Add(this.btRestartOld);
            this.tpServiceStatus.Location = new System.Drawing.Point(-10000, -10000);
            this.tpServiceStatus.Name = "tpServiceStatus";
            this.tpServiceStatus.Size = new System.Drawing.Size(664, 293);
            // 
            // btnRefrashOld
            // 
            this.btnRefrashOld.Location = new System.Drawing.Point(236, 157);
            this.btnRefrashOld.Name = "btnRefrashOld";
            this.btnRefrashOld.Size = new System.Drawing.Size(75, 23);
            this.btnRefrashOld.TabIndex = 9;
            this.btnRefrashOld.Text = "R&efresh";
            this.btnRefrashOld.Click += new System.EventHandler(this.btnRefrashOld_Click);
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(236, 50);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(75, 23);
            this.btStart.TabIndex = 8;
            this.btStart.Text = "S&tart";
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btStop
            // 
            this.btStop.Location = new System.Drawing.Point(236, 79);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(75, 23);
            this.btStop.TabIndex = 7;
            this.btStop.Text = "&Stop";
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btRestartOld
            // 
            this.btRestartOld.Location = new System.Drawing.Point(236, 108);
            this.btRestartOld.Name = "btRestartOld";
            this.btRestartOld.Size = new System.Drawing.Size(75, 23);
            this.btRestartOld.TabIndex = 6;
            this.btRestartOld.Text = "&Restart";
            this.btRestartOld.Click += new System.EventHandler(this.btRestartOld_Click);
            // 
            // tabPageFolders
            // 
            this.tabPageFolders.Controls.Add(this.listViewFolders);
            this.tabPageFolders.Location = new System.Drawing.Point(-10000, -10000);
            this.tabPageFolders.Name = "tabPageFolders";
            this.tabPageFolders.Size = new System.Drawing.Size(664, 293);
            // 
            // listViewFolders
            // 
            this.listViewFolders.CheckBoxes = true;
            this.listViewFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeader1,
            this.columnHeader2});
            this.listViewFolders.ContextMenu = this.folderContextMenu;
            this.listViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFolders.FullRowSelect = true;
            this.listViewFolders.GridLines = true;
            this.listViewFolders.Location = new System.Drawing.Point(0, 0);
            this.listViewFolders.Name = "listViewFolders";
            this.listViewFolders.Size = new System.Drawing.Size(664, 293);
            this.listViewFolders.TabIndex = 0;
            this.listViewFolders.UseCompatibleStateImageBehavior = false;
            this.listViewFolders.View = System.Windows.Forms.View.Details;
            this.listViewFolders.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewFolders_ColumnClick);
            this.listViewFolders.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewFolders_ItemCheck);
            this.listViewFolders.DoubleClick += new System.EventHandler(this.listViewFolders_DoubleClick);
            this.listViewFolders.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewFolders_MouseDown);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 120;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Folder path";
            this.columnHeader1.Width = 330;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Event handler class";
            this.columnHeader2.Width = 133;
            // 
            // folderContextMenu
            // 
            this.folderContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.folderAdd,
            this.folderDelete,
            this.CMIfolderReplicate});
            // 
            // folderAdd
            // 
            this.folderAdd.Index = 0;
            this.folderAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.folderArchive,
            this.folderUnzipNadArchive,
            this.folderEmail,
            this.folderFtp,
            this.folderStoredProcedure,
            this.folderFolder,
            this._folderToMSMQMenuItem,
            this._folderToProcessMenuItem});
            this.folderAdd.Text = "Add...";
            // 
            // folderArchive
            // 
            this.folderArchive.Index = 0;
            this.folderArchive.Text = "Archive";
            this.folderArchive.Click += new System.EventHandler(this.menuItemArchive_Click);
            // 
            // folderUnzipNadArchive
            // 
            this.folderUnzipNadArchive.Index = 1;
            this.folderUnzipNadArchive.Text = "Unzip and Archive";
            this.folderUnzipNadArchive.Click += new System.EventHandler(this.menuItemUnzipAndArchive_Click);
            // 
            // folderEmail
            // 
            this.folderEmail.Index = 2;
            this.folderEmail.Text = "E-mail";
            this.folderEmail.Click += new System.EventHandler(this.menuItemEmail_Click);
            // 
            // folderFtp
            // 
            this.folderFtp.Index = 3;
            this.folderFtp.Text = "FTP";
            this.folderFtp.Click += new System.EventHandler(this.menuItemFtp_Click);
            // 
            // folderStoredProcedure
            // 
            this.folderStoredProcedure.Index = 4;
            this.folderStoredProcedure.Text = "Stored Procedure";
            this.folderStoredProcedure.Click += new System.EventHandler(this.folderStoredProcedure_Click);
            // 
            // folderFolder
            // 
            this.folderFolder.Index = 5;
            this.folderFolder.Text = "Folder";
            this.folderFolder.Click += new System.EventHandler(this.folderFolder_Click);
            // 
            // _folderToMSMQMenuItem
            // 
            this._folderToMSMQMenuItem.Index = 6;
            this._folderToMSMQMenuItem.Text = "MSMQ";
            this._folderToMSMQMenuItem.Click += new System.EventHandler(this._folderToMSMQMenuItem_Click);
            // 
            // _folderToProcessMenuItem
            // 
            this._folderToProcessMenuItem.Index = 7;
            this._folderToProcessMenuItem.Text = "Process";
            this._folderToProcessMenuItem.Click += new System.EventHandler(this._folderToProcessMenuItem_Click);
            // 
            // folderDelete
            // 
            this.folderDelete.Index = 1;
            this.folderDelete.Text = "Delete";
            this.folderDelete.Click += new System.EventHandler(this.folderDelete_Click);
            // 
            // CMIfolderReplicate
            // 
            this.CMIfolderReplicate.Index = 2;
            this.CMIfolderReplicate.Text = "Replicate";
            this.CMIfolderReplicate.Click += new System.EventHandler(this.CMIfolderReplicate_Click);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.listViewCOM);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(664, 293);
            // 
            // listViewCOM
            // 
            this.listViewCOM.CheckBoxes = true;
            this.listViewCOM.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            new System.Windows.Forms.ColumnHeader { Width = 0 }, // the element text FillListView puts second: a Port has none
            this.columnHeader4});
            this.listViewCOM.ContextMenu = this.COMContextMenu;
            this.listViewCOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewCOM.FullRowSelect = true;
            this.listViewCOM.GridLines = true;
            this.listViewCOM.Location = new System.Drawing.Point(0, 0);
            this.listViewCOM.Name = "listViewCOM";
            this.listViewCOM.Size = new System.Drawing.Size(664, 293);
            this.listViewCOM.TabIndex = 1;
            this.listViewCOM.UseCompatibleStateImageBehavior = false;
            this.listViewCOM.View = System.Windows.Forms.View.Details;
            this.listViewCOM.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCOM_ColumnClick);
            this.listViewCOM.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewCOM_ItemCheck);
            this.listViewCOM.DoubleClick += new System.EventHandler(this.listViewCOM_DoubleClick);
            this.listViewCOM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCOM_MouseDown);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 250;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Event handler class";
            this.columnHeader4.Width = 408;
            // 
            // COMContextMenu
            // 
            this.COMContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.COMAdd,
            this.COMDelete,
            this.CMICOMReplicate});
            // 
            // COMAdd
            // 
            this.COMAdd.Index = 0;
            this.COMAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.COMTextWriter,
            this.COMStoredProcedure,
            this.COMByteWriter});
            this.COMAdd.Text = "Add...";
            // 
            // COMTextWriter
            // 
            this.COMTextWriter.Index = 0;
            this.COMTextWriter.Text = "TextWriter";
            this.COMTextWriter.Click += new System.EventHandler(this.menuItemTextWriter_Click);
            // 
            // COMStoredProcedure
            // 
            this.COMStoredProcedure.Index = 1;
            this.COMStoredProcedure.Text = "StoredProcedure";
            this.COMStoredProcedure.Click += new System.EventHandler(this.menuItemComStoredProcedure_Click);
            // 
            // COMByteWriter
            // 
            this.COMByteWriter.Index = 2;
            this.COMByteWriter.Text = "ByteWriter";
            this.COMByteWriter.Click += new System.EventHandler(this.menuItemByteWriter_Click);
            // 
            // COMDelete
            // 
            this.COMDelete.Index = 1;
            this.COMDelete.Text = "Delete";
            this.COMDelete.Click += new System.EventHandler(this.COMDelete_Click);
            // 
            // CMICOMReplicate
            // 
            this.CMICOMReplicate.Index = 2;
            this.CMICOMReplicate.Text = "Replicate";
            this.CMICOMReplicate.Click += new System.EventHandler(this.CMICOMReplicate_Click);
            // 
            // tabPageDiskSapce
            // 
            this.tabPageDiskSapce.Controls.Add(this.diskSpaceListView);
            this.tabPageDiskSapce.Location = new System.Drawing.Point(-10000, -10000);
            this.tabPageDiskSapce.Name = "tabPageDiskSapce";
            this.tabPageDiskSapce.Size = new System.Drawing.Size(664, 293);
            // 
            // diskSpaceListView
            // 
            this.diskSpaceListView.CheckBoxes = true;
            this.diskSpaceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.Disk,
            this.EventHandlerClass});
            this.diskSpaceListView.ContextMenu = this.dickSpaceContextMenu;
            this.diskSpaceListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diskSpaceListView.FullRowSelect = true;
            this.diskSpaceListView.GridLines = true;
            this.diskSpaceListView.Location = new System.Drawing.Point(0, 0);
            this.diskSpaceListView.Name = "diskSpaceListView";
            this.diskSpaceListView.Size = new System.Drawing.Size(664, 293);
            this.diskSpaceListView.TabIndex = 2;
            this.diskSpaceListView.UseCompatibleStateImageBehavior = false;
            this.diskSpaceListView.View = System.Windows.Forms.View.Details;
            this.diskSpaceListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.diskSpaceListView_ColumnClick);
            this.diskSpaceListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.diskSpaceListView_ItemCheck);
            this.diskSpaceListView.DoubleClick += new System.EventHandler(this.diskSpaceListView_DoubleClick);
            this.diskSpaceListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.diskSpaceListView_MouseDown);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Name";
            this.columnHeader6.Width = 250;
            // 
            // Disk
            // 
            this.Disk.Text = "Disk";
            this.Disk.Width = 100;
            // 
            // EventHandlerClass
            // 
            this.EventHandlerClass.Text = "Event handler class";
            this.EventHandlerClass.Width = 133;
            // 
            // dickSpaceContextMenu
            // 
            this.dickSpaceContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuDiskSpaceAdd,
            this.menuDiskSpaceDelete,
            this.CMIdiskReplicate});
            this.dickSpaceContextMenu.Popup += new System.EventHandler(this.dickSpaceContextMenu_Popup);
            // 
            // menuDiskSpaceAdd
            // 
            this.menuDiskSpaceAdd.Index = 0;
            this.menuDiskSpaceAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuDiskSpaceAddDiskCleanup});
            this.menuDiskSpaceAdd.Text = "Add";
            // 
            // menuDiskSpaceAddDiskCleanup
            // 
            this.menuDiskSpaceAddDiskCleanup.Index = 0;
            this.menuDiskSpaceAddDiskCleanup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuC,
            this.menuD,
            this.menuE,
            this.menuF,
            this.menuG,
            this.menuH,
            this.menuI,
            this.menuJ,
            this.menuK,
            this.menuL,
            this.menuM,
            this.menuN,
            this.menuO,
            this.menuP,
            this.menuQ,
            this.menuR,
            this.menuS,
            this.menuT,
            this.menuU,
            this.menuV,
            this.menuW,
            this.menuZ,
            this.menuX,
            this.menuY});
            this.menuDiskSpaceAddDiskCleanup.Text = "Disk cleanup";
            // 
            // menuC
            // 
            this.menuC.Index = 0;
            this.menuC.Text = "C:";
            this.menuC.Visible = false;
            this.menuC.Click += new System.EventHandler(this.menuC_Click);
            // 
            // menuD
            // 
            this.menuD.Index = 1;
            this.menuD.Text = "D:";
            this.menuD.Visible = false;
            this.menuD.Click += new System.EventHandler(this.menuD_Click);
            // 
            // menuE
            // 
            this.menuE.Index = 2;
            this.menuE.Text = "E:";
            this.menuE.Visible = false;
            this.menuE.Click += new System.EventHandler(this.menuE_Click);
            // 
            // menuF
            // 
            this.menuF.Index = 3;
            this.menuF.Text = "F:";
            this.menuF.Visible = false;
            this.menuF.Click += new System.EventHandler(this.menuF_Click);
            // 
            // menuG
            // 
            this.menuG.Index = 4;
            this.menuG.Text = "G:";
            this.menuG.Visible = false;
            this.menuG.Click += new System.EventHandler(this.menuG_Click);
            // 
            // menuH
            // 
            this.menuH.Index = 5;
            this.menuH.Text = "H:";
            this.menuH.Visible = false;
            this.menuH.Click += new System.EventHandler(this.menuH_Click);
            // 
            // menuI
            // 
            this.menuI.Index = 6;
            this.menuI.Text = "I:";
            this.menuI.Visible = false;
            this.menuI.Click += new System.EventHandler(this.menuI_Click);
            // 
            // menuJ
            // 
            this.menuJ.Index = 7;
            this.menuJ.Text = "J:";
            this.menuJ.Visible = false;
            this.menuJ.Click += new System.EventHandler(this.menuJ_Click);
            // 
            // menuK
            // 
            this.menuK.Index = 8;
            this.menuK.Text = "K:";
            this.menuK.Visible = false;
            this.menuK.Click += new System.EventHandler(this.menuK_Click);
            // 
            // menuL
            // 
            this.menuL.Index = 9;
            this.menuL.Text = "L:";
            this.menuL.Visible = false;
            this.menuL.Click += new System.EventHandler(this.menuL_Click);
            // 
            // menuM
            // 
            this.menuM.Index = 10;
            this.menuM.Text = "M:";
            this.menuM.Visible = false;
            this.menuM.Click += new System.EventHandler(this.menuM_Click);
            // 
            // menuN
            // 
            this.menuN.Index = 11;
            this.menuN.Text = "N:";
            this.menuN.Visible = false;
            this.menuN.Click += new System.EventHandler(this.menuN_Click);
            // 
            // menuO
            // 
            this.menuO.Index = 12;
            this.menuO.Text = "O:";
            this.menuO.Visible = false;
            this.menuO.Click += new System.EventHandler(this.menuO_Click);
            // 
            // menuP
            // 
            this.menuP.Index = 13;
            this.menuP.Text = "P:";
            this.menuP.Visible = false;
            this.menuP.Click += new System.EventHandler(this.menuP_Click);
            // 
            // menuQ
            // 
            this.menuQ.Index = 14;
            this.menuQ.Text = "Q:";
            this.menuQ.Visible = false;
            this.menuQ.Click += new System.EventHandler(this.menuQ_Click);
            // 
            // menuR
            // 
            this.menuR.Index = 15;
            this.menuR.Text = "R:";
            this.menuR.Visible = false;
            this.menuR.Click += new System.EventHandler(this.menuR_Click);
            // 
            // menuS
            // 
            this.menuS.Index = 16;
            this.menuS.Text = "S:";
            this.menuS.Visible = false;
            this.menuS.Click += new System.EventHandler(this.menuS_Click);
            // 
            // menuT
            // 
            this.menuT.Index = 17;
            this.menuT.Text = "T:";
            this.menuT.Visible = false;
            this.menuT.Click += new System.EventHandler(this.menuT_Click);
            // 
            // menuU
            // 
            this.menuU.Index = 18;
            this.menuU.Text = "U:";
            this.menuU.Visible = false;
            this.menuU.Click += new System.EventHandler(this.menuU_Click);
            // 
            // menuV
            // 
            this.menuV.Index = 19;
            this.menuV.Text = "V:";
            this.menuV.Visible = false;
            this.menuV.Click += new System.EventHandler(this.menuV_Click);
            // 
            // menuW
            // 
            this.menuW.Index = 20;
            this.menuW.Text = "W:";
            this.menuW.Visible = false;
            this.menuW.Click += new System.EventHandler(this.menuW_Click);
            // 
            // menuZ
            // 
            this.menuZ.Index = 21;
            this.menuZ.Text = "Z:";
            this.menuZ.Visible = false;
            this.menuZ.Click += new System.EventHandler(this.menuZ_Click);
            // 
            // menuX
            // 
            this.menuX.Index = 22;
            this.menuX.Text = "X:";
            this.menuX.Visible = false;
            this.menuX.Click += new System.EventHandler(this.menuX_Click);
            // 
            // menuY
            // 
            this.menuY.Index = 23;
            this.menuY.Text = "Y:";
            this.menuY.Visible = false;
            this.menuY.Click += new System.EventHandler(this.menuY_Click);
            // 
            // menuDiskSpaceDelete
            // 
            this.menuDiskSpaceDelete.Index = 1;
            this.menuDiskSpaceDelete.Text = "Delete";
            this.menuDiskSpaceDelete.Click += new System.EventHandler(this.menuDiskSpaceDelete_Click);
            // 
            // CMIdiskReplicate
            // 
            this.CMIdiskReplicate.Index = 2;
            this.CMIdiskReplicate.Text = "Replicate";
            this.CMIdiskReplicate.Click += new System.EventHandler(this.CMIdiskReplicate_Click);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.socketListView);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(664, 293);
            // 
            // socketListView
            // 
            this.socketListView.CheckBoxes = true;
            this.socketListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.socketListView.ContextMenu = this.socketContextMenu;
            this.socketListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.socketListView.FullRowSelect = true;
            this.socketListView.GridLines = true;
            this.socketListView.Location = new System.Drawing.Point(0, 0);
            this.socketListView.Name = "socketListView";
            this.socketListView.Size = new System.Drawing.Size(664, 293);
            this.socketListView.TabIndex = 3;
            this.socketListView.UseCompatibleStateImageBehavior = false;
            this.socketListView.View = System.Windows.Forms.View.Details;
            this.socketListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.socketListView_ItemCheck);
            this.socketListView.DoubleClick += new System.EventHandler(this.socketListView_DoubleClick);
            this.socketListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.socketListView_MouseDown);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Name";
            this.columnHeader7.Width = 250;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "IP address";
            this.columnHeader8.Width = 137;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Event handler class";
            this.columnHeader9.Width = 133;
            // 
            // socketContextMenu
            // 
            this.socketContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.newSocketMenuItem,
            this._deleteSocketMenuItem,
            this._socketReplicateMenuItem});
            // 
            // newSocketMenuItem
            // 
            this.newSocketMenuItem.Index = 0;
            this.newSocketMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.socketByteWriterMenuItem,
            this._socketStoredProcedureMenuItem});
            this.newSocketMenuItem.Text = "Add...";
            // 
            // socketByteWriterMenuItem
            // 
            this.socketByteWriterMenuItem.Index = 0;
            this.socketByteWriterMenuItem.Text = "ByteWriter";
            this.socketByteWriterMenuItem.Click += new System.EventHandler(this.socketByteWriterMenuItem_Click);
            // 
            // _socketStoredProcedureMenuItem
            // 
            this._socketStoredProcedureMenuItem.Index = 1;
            this._socketStoredProcedureMenuItem.Text = "Stored Procedure";
            this._socketStoredProcedureMenuItem.Click += new System.EventHandler(this._socketStoredProcedureMenuItem_Click);
            // 
            // _deleteSocketMenuItem
            // 
            this._deleteSocketMenuItem.Index = 1;
            this._deleteSocketMenuItem.Text = "Delete";
            this._deleteSocketMenuItem.Click += new System.EventHandler(this._deleteSocketMenuItem_Click);
            // 
            // _socketReplicateMenuItem
            // 
            this._socketReplicateMenuItem.Index = 2;
            this._socketReplicateMenuItem.Text = "Replicate";
            this._socketReplicateMenuItem.Click += new System.EventHandler(this._socketReplicateMenuItem_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mainFile});
            // 
            // mainFile
            // 
            this.mainFile.Index = 0;
            this.mainFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mainExitMenuItem});
            this.mainFile.Text = "&File";
            // 
            // mainExitMenuItem
            // 
            this.mainExitMenuItem.Index = 0;
            this.mainExitMenuItem.Text = "&Exit";
            this.mainExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // serviceController
            // 
            this.serviceController.ServiceName = "ezEventHandler";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.tabPageFolders);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.tabPageDiskSapce);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.tpServiceStatus);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.Size = new System.Drawing.Size(668, 319);
            this.tabControl.TabIndex = 1;
            serviceControlTab.TabPage = this.tpServiceStatus;
            serviceControlTab.Text = "Service control";
            foldersTab.TabPage = this.tabPageFolders;
            foldersTab.Text = "Folders to watch";
            serialPortsTab.TabPage = this.ultraTabPageControl2;
            serialPortsTab.Text = "Serial ports to watch";
            diskSpaceTab.TabPage = this.tabPageDiskSapce;
            diskSpaceTab.Text = "Disk space to watch";
            socketsTab.TabPage = this.ultraTabPageControl1;
            socketsTab.Text = "Sockets to watch";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            serviceControlTab,
            foldersTab,
            serialPortsTab,
            diskSpaceTab,
            socketsTab});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(664, 293);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serviceStatusToolStrip,
            this.encryptedConfigurationToolStrip,
            this.toolStripStatusLabel4,
            this.idToolStripStatusLabel,
            this.versionToolStripStatusLabel,
            this.serviceVersionToolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 295);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(668, 24);
            this.statusStrip.TabIndex = 15;
            this.statusStrip.Text = "statusStrip1";
            // 
            // serviceStatusToolStrip
            // 
            this.serviceStatusToolStrip.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.serviceStatusToolStrip.Name = "serviceStatusToolStrip";
            this.serviceStatusToolStrip.Size = new System.Drawing.Size(62, 19);
            this.serviceStatusToolStrip.Text = "Unknown";
            // 
            // encryptedConfigurationToolStrip
            // 
            this.encryptedConfigurationToolStrip.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.encryptedConfigurationToolStrip.Name = "encryptedConfigurationToolStrip";
            this.encryptedConfigurationToolStrip.Size = new System.Drawing.Size(122, 19);
            this.encryptedConfigurationToolStrip.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(191, 19);
            this.toolStripStatusLabel4.Spring = true;
            this.toolStripStatusLabel4.Text = "toolStripStatusLabel1";
            // 
            // idToolStripStatusLabel
            // 
            this.idToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.idToolStripStatusLabel.Name = "idToolStripStatusLabel";
            this.idToolStripStatusLabel.Size = new System.Drawing.Size(72, 19);
            this.idToolStripStatusLabel.Text = "controllerId";
            // 
            // versionToolStripStatusLabel
            // 
            this.versionToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.versionToolStripStatusLabel.Name = "versionToolStripStatusLabel";
            this.versionToolStripStatusLabel.Size = new System.Drawing.Size(121, 19);
            this.versionToolStripStatusLabel.Text = "configurationVersion";
            // 
            // serviceVersionToolStripStatusLabel
            // 
            this.serviceVersionToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.serviceVersionToolStripStatusLabel.Name = "serviceVersionToolStripStatusLabel";
            this.serviceVersionToolStripStatusLabel.Size = new System.Drawing.Size(85, 19);
            this.serviceVersionToolStripStatusLabel.Text = "serviceVersion";
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(668, 319);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tabControl);
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(591, 295);
            this.Name = "MainForm";
            this.Text = "EZEventHandler Copyright © PrisaZa Inc. 2018";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.mainForm_Closing);
            this.tpServiceStatus.ResumeLayout(false);
            this.tabPageFolders.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.tabPageDiskSapce.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Enables only the buttons that fit the current state: Start when Stopped, Stop and
        /// Restart when Running. Pending and paused states enable none, and so does a Status read
        /// that throws.
        /// </summary>
        private void InitializeServiceControlPage()
        {
            try
            {
                switch (serviceController.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        btStop.Enabled = false;
                        btRestartOld.Enabled = false;
                        btStart.Enabled = true;
                        break;
                    case ServiceControllerStatus.Running:
                        btStop.Enabled = true;
                        btRestartOld.Enabled = true;
                        btStart.Enabled = false;
                        break;
                    default:
                        btStop.Enabled = false;
                        btRestartOld.Enabled = false;
                        btStart.Enabled = false;
                        break;
                }
            }
            catch
            {
                DisableServicePage();
            }
        }

        /// <summary>
        /// Shared ItemCheck handler for all four lists. ItemCheck fires before the box changes, so
        /// setting NewValue back to CurrentValue cancels the toggle. The guards run in order: muted
        /// refills, a read-only configuration, then a toggle caused by a double-click; only a plain
        /// click reaches the XML write.
        /// </summary>
        private void ListViewItemCheckChanged(ListView listView, ItemCheckEventArgs e)
        {
            if (ignoreListViewItemCheckChanged)
            {
                return;
            }

            // An encrypted configuration is read-only: the toggle is cancelled and nothing is saved.
            if (_configuration.Encrypted)
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            // A ListView with CheckBoxes also toggles an item on double-click, which here opens
            // the editor instead. The cancelled toggle keeps the box as it was, and clearing the
            // flag lets the next single click toggle normally.
            if (_doubleClick)
            {
                e.NewValue = e.CurrentValue;
                _doubleClick = false;
                return;
            }

            // Every row FillListView adds is an xmlListViewItem, so this holds for any row built
            // by this form.
            if (listView.Items[e.Index] is xmlListViewItem)
            {
                xmlListViewItem item = (xmlListViewItem)listView.Items[e.Index];
                // Unchecked writes "false" and any other state writes "true". An existing enabled
                // or Enabled attribute is updated; otherwise a lowercase enabled attribute is
                // added.
                _SetAtrributeValue(item.baseXmlElement, "enabled", (e.NewValue == CheckState.Unchecked) ? "false" : "true");

                // Saved before the service is contacted, so the new flag stays in the file even
                // when the load or unload below fails.
                _SaveConfiguration();

                bool serviceCalled = false;
                try
                {
                    // Refresh drops the cached status, so a service started or stopped outside
                    // this form is seen. Nothing is sent unless the service is Running.
                    serviceController.Refresh();
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        serviceCalled = true;
                        RAClient.Client raClient = new RAClient.Client();

                        switch (e.NewValue)
                        {
                            case CheckState.Checked:
                                // The handler is addressed by its Name attribute in exact case. An
                                // Error status becomes an exception, so the catch below reports it
                                // with the handler name.
                                if (raClient.Execute(item.baseXmlElement.Attributes["Name"].Value, RAKnownObjects.Action.Load) == RAKnownObjects.Status.Error)
                                    throw new Exception("Handler not loaded to service: " + item.baseXmlElement.Attributes["Name"].Value);
                                MessageBox.Show("Handler loaded to service: " + item.baseXmlElement.Attributes["Name"].Value, STR_EzEventHandler, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            case CheckState.Unchecked:
                            case CheckState.Indeterminate:
                                // Indeterminate is handled like Unchecked and unloads the handler.
                                if (raClient.Execute(item.baseXmlElement.Attributes["Name"].Value, RAKnownObjects.Action.Unload) == RAKnownObjects.Status.Error)
                                    throw new Exception("Handler not unloaded from service: " + item.baseXmlElement.Attributes["Name"].Value);
                                MessageBox.Show("Handler unloaded from service: " + item.baseXmlElement.Attributes["Name"].Value, STR_EzEventHandler, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The flag stays saved and the status bar is redrawn. A failed status read
                    // shows nothing more; a failed load or unload is shown.
                    InitStatusBar();
                    if (serviceCalled)
                        MessageBox.Show(ex.Message, STR_EzEventHandler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Order matters here. Remoting is configured before any tick can reach RAClient, check
        /// events stay muted while the lists fill, and the status bar and service page come last
        /// because they read _configuration.
        /// </summary>
        private void _Load(object sender, EventArgs e)
        {
            var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigBuilder.exe.config");
            // Reads the remoting settings from ConfigBuilder.exe.config in the application folder;
            // false turns off the ensureSecurity option.
            RemotingConfiguration.Configure(configPath, false);
            ignoreListViewItemCheckChanged = true;
            listViewFolders.Items.Clear();
            listViewCOM.Items.Clear();
            diskSpaceListView.Items.Clear();
            socketListView.Items.Clear();

            _configuration = new GlobalConfiguration();
            _configuration.Load();

            // _root is the tree that all later edits change and that _SaveConfiguration writes
            // back.
            _root = _configuration.Get("ezEventHandler").AsXmlNode();

            // Any container may be missing. It then stays null and its list empty until an add
            // handler creates it.
            foldersNode = _root.SelectSingleNode("ListOfFoldersToWatch");
            portsNode = _root.SelectSingleNode("ListOfPortsToWatch");
            diskSpaceNode = _root.SelectSingleNode("ListOfDiskSpaceToWatch");
            socketsNode = _root.SelectSingleNode("ListOfSocketsToWatch");

            if (foldersNode != null)
            {
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }

            if (portsNode != null)
            {
                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }

            if (diskSpaceNode != null)
            {
                FillListView(diskSpaceNode.SelectNodes("DiskSpace"), diskSpaceListView);
            }

            if (socketsNode != null)
            {
                FillListView(socketsNode.SelectNodes("Socket"), socketListView);
            }

            // From here on, a user tick writes the enabled flag and may call the service.
            ignoreListViewItemCheckChanged = false;

            InitContextMenu();
            InitStatusBar();
            InitializeServiceControlPage();
        }

        /// <summary>
        /// Clicks is 2 on the second press of a double-click. The tick handler relies on this press
        /// arriving before the ItemCheck it has to cancel.
        /// </summary>
        private void OnMouseDownHandler(MouseEventArgs e)
        {
            if (e.Clicks.Equals(2))
            {
                _doubleClick = true;
                return;
            }

            _doubleClick = false;
        }

        /// <summary>
        /// Re-parses _root's markup into an XElement, puts it in place of the EH section of
        /// _configuration and saves the whole configuration. The XElement is a copy, so later
        /// changes to _root reach the file only through another call here.
        /// </summary>
        private void _SaveConfiguration()
        {
            var section = XElement.Parse(_root.OuterXml);
            _configuration.Get(ConfigurationKind.EH).ReplaceWith(section);
            _configuration.Save();
        }

        /// <summary>
        /// Each header click flips the order: None or Ascending becomes Descending, and Descending
        /// becomes Ascending, so the first click sorts Z to A. No ListViewItemSorter is set in this
        /// class, so rows sort by their Text, the name column, whichever header was clicked.
        /// </summary>
        private void SortListView(ListView listView)
        {
            if (listView.Sorting == SortOrder.Ascending || listView.Sorting == SortOrder.None)
            {
                listView.Sorting = SortOrder.Descending;
            }
            else if (listView.Sorting == SortOrder.Descending)
            {
                listView.Sorting = SortOrder.Ascending;
            }
            listView.Sort();
        }

        /// <summary>
        /// Returns null when neither spelling of the attribute exists, and throws only for a null
        /// node.
        /// </summary>
        private string _GetAtrributeValue(XmlNode node, string attributeName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("_GetAtrributeValue.node");
            }

            XmlAttribute attribute = _GetAttribute(node, attributeName);
            if (attribute == null)
            {
                return null;
            }

            return attribute.Value;
        }

        /// <summary>
        /// Tries the exact name first, then its title-case form under the current culture: "class"
        /// becomes "Class" and "enabled" becomes "Enabled". Other spellings, such as "CLASS", are
        /// found by neither try.
        /// </summary>
        private XmlAttribute _GetAttribute(XmlNode node, string attributeName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("_GetAttribute.node");
            }

            if (node.Attributes[attributeName] != null)
            {
                return node.Attributes[attributeName];
            }

            string attributeNameAlt = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(attributeName);
            if (node.Attributes[attributeNameAlt] != null)
            {
                return node.Attributes[attributeNameAlt];
            }

            return null;
        }

        /// <summary>
        /// TryParse leaves false when parsing fails, so a missing attribute or text such as "yes"
        /// reads as false. bool.TryParse ignores case, so "True" reads as true.
        /// </summary>
        private bool _GetSafeBoolAtrributeValue(XmlNode node, string attributeName)
        {
            bool result;
            Boolean.TryParse(_GetAtrributeValue(node, attributeName), out result);
            return result;
        }

        /// <summary>
        /// Reads the FileVersion resource of the file of the executing assembly, which is this
        /// program. Any exception returns "Unknown".
        /// </summary>
        private string _GetServiceVersion()
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
            }
            catch
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Updates whichever spelling _GetAttribute finds, so an existing "Enabled" keeps its
        /// capital. When neither exists, the attribute is added under the name as passed, which
        /// needs node to be an element, as every list row is.
        /// </summary>
        private void _SetAtrributeValue(XmlNode node, string attributeName, string attributeValue)
        {
            if (node == null)
            {
                throw new ArgumentNullException("_SetAtrributeValue.node");
            }

            XmlAttribute attribute = _GetAttribute(node, attributeName);
            if (attribute == null)
            {
                ((XmlElement)node).SetAttribute(attributeName, attributeValue);
                return;
            }

            attribute.Value = attributeValue;
        }

        /// <summary>
        /// Asks first, then removes the element from the tree and only its row, without refilling,
        /// and saves. Without a selection or without a Yes answer, nothing changes.
        /// </summary>
        private void _deleteSocketMenuItem_Click(object sender, EventArgs e)
        {
            if (socketListView.SelectedItems.Count <= 0
                ||
                MessageBox.Show(this, "Are you sure, you want to remove this element ?", "Quetion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            xmlListViewItem item = (xmlListViewItem)socketListView.SelectedItems[0];

            socketsNode.RemoveChild(item.baseXmlElement);
            socketListView.Items.Remove(item);

            _SaveConfiguration();
        }

        /// <summary>
        /// Same add sequence as the other folder handlers: create the container if missing, build a
        /// detached Folder element, let the editor fill it, and attach, save and refill only on OK.
        /// </summary>
        private void _folderToMSMQMenuItem_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            FEH.MSMQForm ef = new FEH.MSMQForm(newFolder);
            if (ef.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Same folder add sequence, with FEH.ProcessForm as the editor.
        /// </summary>
        private void _folderToProcessMenuItem_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            FEH.ProcessForm ef = new FEH.ProcessForm(newFolder);
            if (ef.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Same as the port replicate, for the first selected Socket element.
        /// </summary>
        private void _socketReplicateMenuItem_Click(object sender, EventArgs e)
        {
            if (socketListView.SelectedItems.Count > 0)
            {
                xmlListViewItem item = (xmlListViewItem)socketListView.SelectedItems[0];
                XmlNode copy = item.baseXmlElement.Clone();
                socketsNode.AppendChild(copy);
                _SaveConfiguration();
                FillListView(socketsNode.SelectNodes("Socket"), socketListView);
            }
        }

        /// <summary>
        /// Socket version of the add sequence, with SocketStoredProcedureForm as the editor and a
        /// Socket element under ListOfSocketsToWatch.
        /// </summary>
        private void _socketStoredProcedureMenuItem_Click(object sender, EventArgs e)
        {
            if (socketsNode == null)
            {
                socketsNode = new XElement("ListOfSocketsToWatch", new XAttribute("Name", "List Of Sockets To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(socketsNode);
            }
            XmlNode newSocket = new XElement("Socket").AsXmlNode(_root.OwnerDocument);
            SocketStoredProcedureForm ef = new SocketStoredProcedureForm(newSocket);
            if (ef.ShowDialog(this) == DialogResult.OK)
            {
                socketsNode.AppendChild(newSocket);
                _SaveConfiguration();
                FillListView(socketsNode.SelectNodes("Socket"), socketListView);
            }
        }

        /// <summary>
        /// Shows a drive letter only if its root directory exists at the moment the menu opens, so
        /// drives attached after start appear. A and B have no item.
        /// </summary>
        private void dickSpaceContextMenu_Popup(object sender, EventArgs e)
        {
            menuC.Visible = Directory.Exists("C:\\");
            menuD.Visible = Directory.Exists("D:\\");
            menuE.Visible = Directory.Exists("E:\\");
            menuF.Visible = Directory.Exists("F:\\");
            menuG.Visible = Directory.Exists("G:\\");
            menuH.Visible = Directory.Exists("H:\\");
            menuI.Visible = Directory.Exists("I:\\");
            menuJ.Visible = Directory.Exists("J:\\");
            menuK.Visible = Directory.Exists("K:\\");
            menuL.Visible = Directory.Exists("L:\\");
            menuM.Visible = Directory.Exists("M:\\");
            menuN.Visible = Directory.Exists("N:\\");
            menuO.Visible = Directory.Exists("O:\\");
            menuP.Visible = Directory.Exists("P:\\");
            menuQ.Visible = Directory.Exists("Q:\\");
            menuR.Visible = Directory.Exists("R:\\");
            menuS.Visible = Directory.Exists("S:\\");
            menuT.Visible = Directory.Exists("T:\\");
            menuU.Visible = Directory.Exists("U:\\");
            menuV.Visible = Directory.Exists("V:\\");
            menuW.Visible = Directory.Exists("W:\\");
            menuZ.Visible = Directory.Exists("Z:\\");
            menuX.Visible = Directory.Exists("X:\\");
            menuY.Visible = Directory.Exists("Y:\\");
        }

        private void diskSpaceListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortListView(diskSpaceListView);
        }

        /// <summary>
        /// The DiskSpaceWatcherFrm result alone decides whether anything is saved. The DiskCleanup
        /// dialog's result is not checked, and the save and refill follow either way. Class is read
        /// in exact case here, not through _GetAttribute.
        /// </summary>
        private void diskSpaceListView_DoubleClick(object sender, EventArgs e)
        {
            if (_configuration.Encrypted)
            {
                return;
            }

            if (diskSpaceListView.SelectedItems.Count == 0)
            {
                return;
            }

            xmlListViewItem selectedItem = (xmlListViewItem)diskSpaceListView.SelectedItems[0];

            XmlNode currentXmlNode = selectedItem.baseXmlElement;

            DiskSpaceWatcherFrm frm = new DiskSpaceWatcherFrm(currentXmlNode);
            if (frm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Rows of any class other than DiskCleanup are saved after the first dialog alone.
            string elementClass = currentXmlNode.Attributes["Class"].Value;
            switch (elementClass)
            {
                case "DiskCleanup":
                    {
                        DiskCleanup da = new DiskCleanup(currentXmlNode);
                        da.ShowDialog();
                    }
                    break;
            }

            _SaveConfiguration();

            FillListView(diskSpaceNode.SelectNodes("DiskSpace"), diskSpaceListView);
        }

        private void diskSpaceListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItemCheckChanged(diskSpaceListView, e);
        }

        private void diskSpaceListView_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownHandler(e);
        }

        /// <summary>
        /// Same folder add sequence, with Folder as the editor.
        /// </summary>
        private void folderFolder_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            Folder ff = new Folder(newFolder);
            if (ff.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Same folder add sequence, with FolderStroredProcedure as the editor.
        /// </summary>
        private void folderStoredProcedure_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            FolderStroredProcedure ff = new FolderStroredProcedure(newFolder);
            if (ff.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        private void listViewCOM_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortListView(listViewCOM);
        }

        /// <summary>
        /// Opens the editor that matches the Port's Class attribute in exact case. A class not
        /// listed leaves dialogResult at None, so nothing is saved or refilled.
        /// </summary>
        private void listViewCOM_DoubleClick(object sender, EventArgs e)
        {
            if (_configuration.Encrypted)
            {
                return;
            }

            if (listViewCOM.SelectedItems.Count == 0)
            {
                return;
            }

            xmlListViewItem selectedItem = (xmlListViewItem)listViewCOM.SelectedItems[0];

            XmlNode currentXmlNode = selectedItem.baseXmlElement;

            DialogResult dialogResult = DialogResult.None;

            string elementClass = currentXmlNode.Attributes["Class"].Value;
            switch (elementClass)
            {
                case "TextWriter":
                    {
                        TextWriter na = new TextWriter(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "StoredProcedure":
                    {
                        SerialPortStoredProcedure na = new SerialPortStoredProcedure(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;

                case "ByteWriter":
                    {
                        ByteWriter na = new ByteWriter(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;
            }

            if (dialogResult == DialogResult.OK)
            {
                _SaveConfiguration();

                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }
        }

        private void listViewCOM_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItemCheckChanged(listViewCOM, e);
        }

        private void listViewCOM_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownHandler(e);
        }

        private void listViewFolders_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortListView(listViewFolders);
        }

        /// <summary>
        /// Chooses the editor from the Folder's Class attribute, for example "UNZIP&amp;Archive"
        /// opens UnzipAndArchive and "FEH.MSMQ" opens MSMQForm. An unlisted class opens nothing and
        /// saves nothing.
        /// </summary>
        private void listViewFolders_DoubleClick(object sender, EventArgs e)
        {
            if (_configuration.Encrypted)
            {
                return;
            }

            if (listViewFolders.SelectedItems.Count == 0)
            {
                return;
            }

            xmlListViewItem selectedItem = (xmlListViewItem)listViewFolders.SelectedItems[0];

            XmlNode currentXmlNode = selectedItem.baseXmlElement;

            DialogResult dialogResult = DialogResult.None;

            string elementClass = currentXmlNode.Attributes["Class"].Value;
            switch (elementClass)
            {
                case "Archive":
                    {
                        Archive na = new Archive(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "UNZIP&Archive":
                    {
                        UnzipAndArchive na = new UnzipAndArchive(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "EmailSender":
                    {
                        email na = new email(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "FTPSender":
                    {
                        FtpSettingsForm na = new FtpSettingsForm(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "FolderStoredProcedure":
                    {
                        FolderStroredProcedure na = new FolderStroredProcedure(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }

                    break;

                case "Folder":
                    {
                        Folder na = new Folder(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;
                case "ReportGenerator":
                    {
                        ReportGenerator na = new ReportGenerator(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;

                case "FEH.MSMQ":
                    {
                        FEH.MSMQForm na = new FEH.MSMQForm(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;

                case "FEH.Process":
                    {
                        FEH.ProcessForm na = new FEH.ProcessForm(currentXmlNode);
                        dialogResult = na.ShowDialog();
                    }
                    break;
            }

            if (dialogResult == DialogResult.OK)
            {
                _SaveConfiguration();

                // FillListView restores whatever flag it found, so the explicit false afterwards
                // is what re-enables ticks once the list is rebuilt.
                ignoreListViewItemCheckChanged = true;
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
                ignoreListViewItemCheckChanged = false;
            }
        }

        private void listViewFolders_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItemCheckChanged(listViewFolders, e);
        }

        private void listViewFolders_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownHandler(e);
        }

        /// <summary>
        /// Raised for every close, including the Exit menu item; answering No cancels it.
        /// </summary>
        private void mainForm_Closing(object sender, CancelEventArgs e)
        {
            if (MessageBox.Show(this, "Application will be closed, are you sure?", STR_EzEventHandler, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each drive item passes its letter with a colon and no backslash, the form stored in
        /// DiskLetter.
        /// </summary>
        private void menuC_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("C:");
        }

        private void menuD_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("D:");
        }

        /// <summary>
        /// Asks first, then removes the DiskSpace element and its row and saves, without refilling.
        /// </summary>
        private void menuDiskSpaceDelete_Click(object sender, EventArgs e)
        {
            if (diskSpaceListView.SelectedItems.Count <= 0
                ||
                MessageBox.Show(this, "Are you sure, you want to remove this element ?", "Quetion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            xmlListViewItem item = (xmlListViewItem)diskSpaceListView.SelectedItems[0];

            diskSpaceNode.RemoveChild(item.baseXmlElement);
            diskSpaceListView.Items.Remove(item);

            _SaveConfiguration();
        }

        private void menuE_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("E:");
        }

        private void menuF_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("F:");
        }

        private void menuG_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("G:");
        }

        private void menuH_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("H:");
        }

        private void menuI_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("I:");
        }

        /// <summary>
        /// Stops the service and waits up to 20 seconds. A timeout or any other failure shows one
        /// message, and finally redraws the status bar and buttons from the service's current
        /// state.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            try
            {
                DisableServicePage();
                serviceController.Stop();
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));
            }
            catch
            {
                MessageBox.Show(this, "Unable to stop service.\nService may be not installed or is already stopped.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                InitStatusBar();

                InitializeServiceControlPage();
            }
        }

        /// <summary>
        /// Starts the service and waits up to 20 seconds for Running. Failures are reported and
        /// cleaned up the same way as for Stop.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            try
            {
                DisableServicePage();
                serviceController.Start();
                serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 20));
            }
            catch
            {
                MessageBox.Show(this, "Unable to start service.\nService may be not installed or is already stopped.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                InitStatusBar();

                InitializeServiceControlPage();
            }
        }

        /// <summary>
        /// Stops a Running or Paused service and waits for it, saves the configuration, then starts
        /// the service and waits, allowing up to 20 seconds each way. A stopped service skips
        /// straight to the save and start.
        /// </summary>
        private void btRestartOld_Click(object sender, EventArgs e)
        {
            try
            {
                TimeSpan timeout = new TimeSpan(0, 0, 20);

                // Is service running???
                if (serviceController.Status == ServiceControllerStatus.Running
                    || serviceController.Status == ServiceControllerStatus.Paused)
                {
                    DisableServicePage();
                    serviceController.Stop();
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                // Was service stopped???
                if (serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    MessageBox.Show(
                        this,
                        "Unable to restart service.\nService may be not installed..",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                // Writes the current tree to the file between the stop and the start.
                _SaveConfiguration();

                serviceController.Start();
                serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch
            {
                MessageBox.Show(this, "Unable to restart service.\nService may be not installed..", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                InitStatusBar();

                InitializeServiceControlPage();
            }
        }

        /// <summary>
        /// Asks first, then removes the Port element and its row and saves, without refilling.
        /// </summary>
        private void COMDelete_Click(object sender, EventArgs e)
        {
            if (listViewCOM.SelectedItems.Count <= 0
                ||
                MessageBox.Show(this, "Are you sure, you want to remove this element ?", "Quetion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            xmlListViewItem item = (xmlListViewItem)listViewCOM.SelectedItems[0];

            portsNode.RemoveChild(item.baseXmlElement);
            listViewCOM.Items.Remove(item);

            _SaveConfiguration();
        }

        /// <summary>
        /// Asks first, then removes the Folder element and its row and saves, without refilling.
        /// </summary>
        private void folderDelete_Click(object sender, EventArgs e)
        {
            if (listViewFolders.SelectedItems.Count <= 0
                ||
                MessageBox.Show(this, "Are you sure, you want to remove this element ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            xmlListViewItem item = (xmlListViewItem)listViewFolders.SelectedItems[0];

            foldersNode.RemoveChild(item.baseXmlElement);
            listViewFolders.Items.Remove(item);

            _SaveConfiguration();
        }

        /// <summary>
        /// Same folder add sequence, with Archive as the editor.
        /// </summary>
        private void menuItemArchive_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            Archive fa = new Archive(newFolder);
            if (fa.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Port version of the add sequence: create ListOfPortsToWatch if missing, build a detached
        /// Port element, and attach, save and refill only when ByteWriter returns OK.
        /// </summary>
        private void menuItemByteWriter_Click(object sender, EventArgs e)
        {
            if (portsNode == null)
            {
                portsNode = new XElement("ListOfPortsToWatch", new XAttribute("Name", "List Of Ports To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(portsNode);
            }
            XmlNode newPort = new XElement("Port").AsXmlNode(_root.OwnerDocument);
            ByteWriter fba = new ByteWriter(newPort);
            if (fba.ShowDialog(this) == DialogResult.OK)
            {
                portsNode.AppendChild(newPort);
                _SaveConfiguration();
                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }
        }

        /// <summary>
        /// Same port add sequence, with SerialPortStoredProcedure as the editor.
        /// </summary>
        private void menuItemComStoredProcedure_Click(object sender, EventArgs e)
        {
            if (portsNode == null)
            {
                portsNode = new XElement("ListOfPortsToWatch", new XAttribute("Name", "List Of Ports To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(portsNode);
            }
            XmlNode newPort = new XElement("Port").AsXmlNode(_root.OwnerDocument);
            SerialPortStoredProcedure sp = new SerialPortStoredProcedure(newPort);
            if (sp.ShowDialog(this) == DialogResult.OK)
            {
                portsNode.AppendChild(newPort);
                _SaveConfiguration();
                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }
        }

        /// <summary>
        /// Same folder add sequence, with email as the editor.
        /// </summary>
        private void menuItemEmail_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            email fe = new email(newFolder);
            if (fe.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Same folder add sequence, with FtpSettingsForm as the editor.
        /// </summary>
        private void menuItemFtp_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            FtpSettingsForm ff = new FtpSettingsForm(newFolder);
            if (ff.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        /// <summary>
        /// Same port add sequence, with TextWriter as the editor.
        /// </summary>
        private void menuItemTextWriter_Click(object sender, EventArgs e)
        {
            if (portsNode == null)
            {
                portsNode = new XElement("ListOfPortsToWatch", new XAttribute("Name", "List Of Ports To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(portsNode);
            }
            XmlNode newPort = new XElement("Port").AsXmlNode(_root.OwnerDocument);
            TextWriter fc = new TextWriter(newPort);
            if (fc.ShowDialog(this) == DialogResult.OK)
            {
                portsNode.AppendChild(newPort);
                _SaveConfiguration();
                FillListView(portsNode.SelectNodes("Port"), listViewCOM);
            }
        }

        /// <summary>
        /// Same folder add sequence, with UnzipAndArchive as the editor.
        /// </summary>
        private void menuItemUnzipAndArchive_Click(object sender, EventArgs e)
        {
            if (foldersNode == null)
            {
                foldersNode = new XElement("ListOfFoldersToWatch", new XAttribute("Name", "List Of Folders To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(foldersNode);
            }
            XmlNode newFolder = new XElement("Folder").AsXmlNode(_root.OwnerDocument);
            UnzipAndArchive fz = new UnzipAndArchive(newFolder);
            if (fz.ShowDialog(this) == DialogResult.OK)
            {
                foldersNode.AppendChild(newFolder);
                _SaveConfiguration();
                FillListView(foldersNode.SelectNodes("Folder"), listViewFolders);
            }
        }

        private void menuJ_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("J:");
        }

        private void menuK_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("K:");
        }

        private void menuL_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("L:");
        }

        private void menuM_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("M:");
        }

        private void menuN_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("N:");
        }

        private void menuO_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("O:");
        }

        private void menuP_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("P:");
        }

        private void menuQ_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("Q:");
        }

        private void menuR_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("R:");
        }

        private void menuS_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("S:");
        }

        private void menuT_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("T:");
        }

        private void menuU_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("U:");
        }

        private void menuV_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("V:");
        }

        private void menuW_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("W:");
        }

        private void menuX_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("X:");
        }

        private void menuY_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("Y:");
        }

        private void menuZ_Click(object sender, EventArgs e)
        {
            AddDiskCleanup("Z:");
        }

        /// <summary>
        /// Same socket add sequence, with SocketByteWriterForm as the editor.
        /// </summary>
        private void socketByteWriterMenuItem_Click(object sender, EventArgs e)
        {
            if (socketsNode == null)
            {
                socketsNode = new XElement("ListOfSocketsToWatch", new XAttribute("Name", "List Of Sockets To Watch")).AsXmlNode(_root.OwnerDocument);
                _root.AppendChild(socketsNode);
            }
            XmlNode newSocket = new XElement("Socket").AsXmlNode(_root.OwnerDocument);
            SocketByteWriterForm fba = new SocketByteWriterForm(newSocket);
            if (fba.ShowDialog(this) == DialogResult.OK)
            {
                socketsNode.AppendChild(newSocket);
                _SaveConfiguration();
                FillListView(socketsNode.SelectNodes("Socket"), socketListView);
            }
        }

        /// <summary>
        /// Chooses the editor from the Socket's Class attribute: "SEH.ByteWriter" or
        /// "SEH.StoredProcedure". Any other class leaves dialogResult at None, so nothing is saved.
        /// </summary>
        private void socketListView_DoubleClick(object sender, EventArgs e)
        {
            if (_configuration.Encrypted)
            {
                return;
            }

            if (socketListView.SelectedItems.Count == 0)
            {
                return;
            }

            xmlListViewItem selectedItem = (xmlListViewItem)socketListView.SelectedItems[0];

            XmlNode currentSocket = selectedItem.baseXmlElement;

            DialogResult dialogResult = DialogResult.None;

            string elementClass = currentSocket.Attributes["Class"].Value;
            switch (elementClass)
            {
                case "SEH.ByteWriter":
                    {
                        SocketByteWriterForm na = new SocketByteWriterForm(currentSocket);
                        dialogResult = na.ShowDialog(this);
                    }

                    break;

                case "SEH.StoredProcedure":
                    {
                        SocketStoredProcedureForm na = new SocketStoredProcedureForm(currentSocket);
                        dialogResult = na.ShowDialog(this);
                    }

                    break;
            }

            if (dialogResult == DialogResult.OK)
            {
                _SaveConfiguration();

                FillListView(socketsNode.SelectNodes("Socket"), socketListView);
            }
        }

        private void socketListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItemCheckChanged(socketListView, e);
        }

        private void socketListView_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownHandler(e);
        }

        /// <summary>
        /// Refresh comes first so that the Status reads in the two calls below query the service
        /// again instead of using the cached value.
        /// </summary>
        private void btnRefrashOld_Click(object sender, EventArgs e)
        {
            serviceController.Refresh();

            InitStatusBar();

            InitializeServiceControlPage();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Builds the pattern used by IsGuid: 8, 4, 4 and 4 hex digits joined by hyphens, then 12
        /// more written as an 8 block followed by a 4 block, for 32 digits in all. The opening and
        /// closing braces are each optional on their own.
        /// </summary>
        private static Regex _CreateIsGuidRegex()
        {
            string hexIdChar = "[0-9a-fA-F]";
            string hexBlock8Pattern = hexIdChar + "{8}";
            string hexBlock4Pattern = hexIdChar + "{4}";

            string isGuidPattern =
                "^(\\{){0,1}" + // optional opening curly bracket
                hexBlock8Pattern + "\\-" +
                hexBlock4Pattern + "\\-" +
                hexBlock4Pattern + "\\-" +
                hexBlock4Pattern + "\\-" +
                hexBlock8Pattern +
                hexBlock4Pattern +
                "(\\}){0,1}$"; // >optional< closing curly bracket

            // Anchored by ^ and $, so text with anything before or after the GUID does not match.
            Regex result = new Regex(isGuidPattern, RegexOptions.Compiled);
            return result;
        }

        #endregion
    }
}
