/*
 * A modal dialog that edits one XML configuration node through three tabs. On load it seeds a node
 * that has no attributes with defaults, then copies attributes and the node's inner text into the
 * controls. The PGP tab shows or hides its fields according to the chosen process radio button. On
 * Ok, control values are written back as attributes, the password confirmation is checked, PGP
 * attributes are written, and a non-empty watch folder (stored as inner text) is required before
 * DialogResult.OK is set. Add Key runs the chosen executable with home-directory and import
 * arguments and waits for it to exit.
 */
#region Using directives

using System.Xml;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;
using System.Diagnostics;

#endregion



namespace ConfigBuilder
{
	/// <summary>
	/// Summary description for ReportGenerator.
	/// </summary>
	public class ReportGenerator : System.Windows.Forms.Form
	{
		#region Member Variables

        private UltraTabControl ultraTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage;
        private UltraTabPageControl ultraTabPageControl1;
        private Label label1;
        /// <summary>
        /// Bounded to 1..100 in InitializeComponent; Load parses the "MaxThreads" attribute into
        /// it, defaulting to 10.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxThreads;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor LogInfo;
        private UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraButton CancelBtn;
        private Infragistics.Win.Misc.UltraButton OkBtn;
        private Label label13;
        private Label label14;
        /// <summary>
        /// Unlike the other folder fields, this value is stored as the node's inner text, not as an
        /// attribute.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToWatch;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Bound to the "Name" attribute.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor NameTE;
        private FolderBrowserDialog FolderBrowser;
        private Button BrowseWatch;
        private Button BrowseFailed;
        private Button BrowseDump;
        private Label label2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToDump;
        private Label label12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FailedFolder;
        private UltraTabPageControl ultraTabPageControl3;
        private GroupBox gbProcess;
        private RadioButton rbNone;
        private RadioButton rbDecrypt;
        private RadioButton rbEncrypt;
        private OpenFileDialog FileBrowser;
        private Label ExecLb;
        private Label KeyPassLb;
        /// <summary>
        /// Shared by both PGP modes: it holds a key user ID when encrypting and a masked password
        /// when decrypting, and both are saved to the same "KeyPass" attribute.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyPass;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Exec;
        private Button OpenExec;
        private Button BrowseHome;
        private Label HomeLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Home;
        private Label ConfirmPassLb;
        /// <summary>
        /// Shown only in Decryption mode; CheckPGPValues compares it with KeyPass.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ConfirmPass;
        private Button OpenKeyFile;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyFile;
        private Button AddKey;
        private Label KeyFileLb;
        /// <summary>
        /// Hidden until Encryption or Decryption is selected.
        /// </summary>
        private System.Windows.Forms.GroupBox GBKeyFileAdd;


        /// THIS IS A MUST ; else the form will not function !
        public XmlNode baseXmlElement;
        private Label label17;
        /// <summary>
        /// Persisted under the lowercase attribute "fileFilter", with a default of "*.*".
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FileFilter;


		#endregion

        /// <summary>
        /// The node must be non-null and belong to a document, because Load and Ok dereference it
        /// and create attributes through its OwnerDocument.
        /// </summary>
        public ReportGenerator(XmlNode baseXmlElement)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


            this.baseXmlElement = baseXmlElement;
		}
        
        
		/// <summary>
		/// Releases designer components before the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label1 = new System.Windows.Forms.Label();
            this.MaxThreads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.LogInfo = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label17 = new System.Windows.Forms.Label();
            this.FileFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BrowseFailed = new System.Windows.Forms.Button();
            this.BrowseDump = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.FolderToDump = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label12 = new System.Windows.Forms.Label();
            this.FailedFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BrowseWatch = new System.Windows.Forms.Button();
            this.NameTE = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label14 = new System.Windows.Forms.Label();
            this.FolderToWatch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.GBKeyFileAdd = new System.Windows.Forms.GroupBox();
            this.AddKey = new System.Windows.Forms.Button();
            this.OpenKeyFile = new System.Windows.Forms.Button();
            this.KeyFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.KeyFileLb = new System.Windows.Forms.Label();
            this.ConfirmPassLb = new System.Windows.Forms.Label();
            this.ConfirmPass = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.BrowseHome = new System.Windows.Forms.Button();
            this.HomeLb = new System.Windows.Forms.Label();
            this.Home = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.OpenExec = new System.Windows.Forms.Button();
            this.ExecLb = new System.Windows.Forms.Label();
            this.Exec = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.gbProcess = new System.Windows.Forms.GroupBox();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbDecrypt = new System.Windows.Forms.RadioButton();
            this.rbEncrypt = new System.Windows.Forms.RadioButton();
            this.KeyPassLb = new System.Windows.Forms.Label();
            this.KeyPass = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
            this.OkBtn = new Infragistics.Win.Misc.UltraButton();
            this.FolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.FileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToDump)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.GBKeyFileAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfirmPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Home)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Exec)).BeginInit();
            this.gbProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).BeginInit();
            this.ultraTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.label1);
            this.ultraTabPageControl1.Controls.Add(this.MaxThreads);
            this.ultraTabPageControl1.Controls.Add(this.LogInfo);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(508, 259);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Maximum threads";
            // 
            // MaxThreads
            // 
            this.MaxThreads.Location = new System.Drawing.Point(112, 40);
            this.MaxThreads.MaskInput = "nnnnnnnnn";
            this.MaxThreads.MaxValue = 100;
            this.MaxThreads.MinValue = 1;
            this.MaxThreads.Name = "MaxThreads";
            this.MaxThreads.PromptChar = ' ';
            this.MaxThreads.Size = new System.Drawing.Size(100, 21);
            this.MaxThreads.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.MaxThreads.TabIndex = 1;
            // 
            // LogInfo
            // 
            this.LogInfo.BackColor = System.Drawing.Color.Transparent;
            this.LogInfo.Checked = true;
            this.LogInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LogInfo.Location = new System.Drawing.Point(16, 16);
            this.LogInfo.Name = "LogInfo";
            this.LogInfo.Size = new System.Drawing.Size(192, 20);
            this.LogInfo.TabIndex = 0;
            this.LogInfo.Text = "Log information";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.label17);
            this.ultraTabPageControl2.Controls.Add(this.FileFilter);
            this.ultraTabPageControl2.Controls.Add(this.BrowseFailed);
            this.ultraTabPageControl2.Controls.Add(this.BrowseDump);
            this.ultraTabPageControl2.Controls.Add(this.label2);
            this.ultraTabPageControl2.Controls.Add(this.FolderToDump);
            this.ultraTabPageControl2.Controls.Add(this.label12);
            this.ultraTabPageControl2.Controls.Add(this.FailedFolder);
            this.ultraTabPageControl2.Controls.Add(this.BrowseWatch);
            this.ultraTabPageControl2.Controls.Add(this.NameTE);
            this.ultraTabPageControl2.Controls.Add(this.label14);
            this.ultraTabPageControl2.Controls.Add(this.FolderToWatch);
            this.ultraTabPageControl2.Controls.Add(this.label13);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(508, 259);
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(13, 128);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 16);
            this.label17.TabIndex = 36;
            this.label17.Text = "Filter";
            // 
            // FileFilter
            // 
            this.FileFilter.Location = new System.Drawing.Point(120, 128);
            this.FileFilter.Name = "FileFilter";
            this.FileFilter.Size = new System.Drawing.Size(296, 21);
            this.FileFilter.TabIndex = 35;
            this.FileFilter.Text = "*.*";
            // 
            // BrowseFailed
            // 
            this.BrowseFailed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BrowseFailed.Location = new System.Drawing.Point(424, 80);
            this.BrowseFailed.Name = "BrowseFailed";
            this.BrowseFailed.Size = new System.Drawing.Size(80, 20);
            this.BrowseFailed.TabIndex = 11;
            this.BrowseFailed.Text = "Browse ...";
            this.BrowseFailed.Click += new System.EventHandler(this.BrowseFailed_Click);
            // 
            // BrowseDump
            // 
            this.BrowseDump.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BrowseDump.Location = new System.Drawing.Point(424, 56);
            this.BrowseDump.Name = "BrowseDump";
            this.BrowseDump.Size = new System.Drawing.Size(80, 20);
            this.BrowseDump.TabIndex = 9;
            this.BrowseDump.Text = "Browse ...";
            this.BrowseDump.Click += new System.EventHandler(this.BrowseDump_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(13, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 22;
            this.label2.Text = "Folder to dump";
            // 
            // FolderToDump
            // 
            this.FolderToDump.Location = new System.Drawing.Point(120, 56);
            this.FolderToDump.Name = "FolderToDump";
            this.FolderToDump.Size = new System.Drawing.Size(296, 21);
            this.FolderToDump.TabIndex = 8;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(13, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 16);
            this.label12.TabIndex = 20;
            this.label12.Text = "Failed folder";
            // 
            // FailedFolder
            // 
            this.FailedFolder.Location = new System.Drawing.Point(120, 80);
            this.FailedFolder.Name = "FailedFolder";
            this.FailedFolder.Size = new System.Drawing.Size(296, 21);
            this.FailedFolder.TabIndex = 10;
            // 
            // BrowseWatch
            // 
            this.BrowseWatch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BrowseWatch.Location = new System.Drawing.Point(424, 32);
            this.BrowseWatch.Name = "BrowseWatch";
            this.BrowseWatch.Size = new System.Drawing.Size(80, 20);
            this.BrowseWatch.TabIndex = 7;
            this.BrowseWatch.Text = "Browse ...";
            this.BrowseWatch.Click += new System.EventHandler(this.BrowseWatch_Click);
            // 
            // NameTE
            // 
            this.NameTE.Location = new System.Drawing.Point(120, 8);
            this.NameTE.Name = "NameTE";
            this.NameTE.Size = new System.Drawing.Size(296, 21);
            this.NameTE.TabIndex = 5;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(13, 32);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 16);
            this.label14.TabIndex = 6;
            this.label14.Text = "Folder to watch";
            // 
            // FolderToWatch
            // 
            this.FolderToWatch.Location = new System.Drawing.Point(120, 32);
            this.FolderToWatch.Name = "FolderToWatch";
            this.FolderToWatch.Size = new System.Drawing.Size(296, 21);
            this.FolderToWatch.TabIndex = 6;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(13, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 16);
            this.label13.TabIndex = 4;
            this.label13.Text = "Name";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.GBKeyFileAdd);
            this.ultraTabPageControl3.Controls.Add(this.ConfirmPassLb);
            this.ultraTabPageControl3.Controls.Add(this.ConfirmPass);
            this.ultraTabPageControl3.Controls.Add(this.BrowseHome);
            this.ultraTabPageControl3.Controls.Add(this.HomeLb);
            this.ultraTabPageControl3.Controls.Add(this.Home);
            this.ultraTabPageControl3.Controls.Add(this.OpenExec);
            this.ultraTabPageControl3.Controls.Add(this.ExecLb);
            this.ultraTabPageControl3.Controls.Add(this.Exec);
            this.ultraTabPageControl3.Controls.Add(this.gbProcess);
            this.ultraTabPageControl3.Controls.Add(this.KeyPassLb);
            this.ultraTabPageControl3.Controls.Add(this.KeyPass);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(508, 264);
            // 
            // GBKeyFileAdd
            // 
            this.GBKeyFileAdd.BackColor = System.Drawing.Color.Transparent;
            this.GBKeyFileAdd.Controls.Add(this.AddKey);
            this.GBKeyFileAdd.Controls.Add(this.OpenKeyFile);
            this.GBKeyFileAdd.Controls.Add(this.KeyFile);
            this.GBKeyFileAdd.Controls.Add(this.KeyFileLb);
            this.GBKeyFileAdd.Location = new System.Drawing.Point(0, 184);
            this.GBKeyFileAdd.Name = "GBKeyFileAdd";
            this.GBKeyFileAdd.Size = new System.Drawing.Size(504, 72);
            this.GBKeyFileAdd.TabIndex = 50;
            this.GBKeyFileAdd.TabStop = false;
            this.GBKeyFileAdd.Text = "Add Key from File (optional)";
            this.GBKeyFileAdd.Visible = false;
            // 
            // AddKey
            // 
            this.AddKey.Location = new System.Drawing.Point(216, 48);
            this.AddKey.Name = "AddKey";
            this.AddKey.Size = new System.Drawing.Size(80, 20);
            this.AddKey.TabIndex = 48;
            this.AddKey.Text = "Add Key";
            this.AddKey.Click += new System.EventHandler(this.AddKey_Click);
            // 
            // OpenKeyFile
            // 
            this.OpenKeyFile.Location = new System.Drawing.Point(416, 16);
            this.OpenKeyFile.Name = "OpenKeyFile";
            this.OpenKeyFile.Size = new System.Drawing.Size(80, 20);
            this.OpenKeyFile.TabIndex = 45;
            this.OpenKeyFile.Text = "Open File ...";
            this.OpenKeyFile.Click += new System.EventHandler(this.OpenKeyFile_Click);
            // 
            // KeyFile
            // 
            this.KeyFile.Location = new System.Drawing.Point(112, 16);
            this.KeyFile.Name = "KeyFile";
            this.KeyFile.Size = new System.Drawing.Size(296, 21);
            this.KeyFile.TabIndex = 46;
            // 
            // KeyFileLb
            // 
            this.KeyFileLb.BackColor = System.Drawing.Color.Transparent;
            this.KeyFileLb.Location = new System.Drawing.Point(0, 16);
            this.KeyFileLb.Name = "KeyFileLb";
            this.KeyFileLb.Size = new System.Drawing.Size(104, 16);
            this.KeyFileLb.TabIndex = 49;
            this.KeyFileLb.Text = "Key File";
            // 
            // ConfirmPassLb
            // 
            this.ConfirmPassLb.BackColor = System.Drawing.Color.Transparent;
            this.ConfirmPassLb.Location = new System.Drawing.Point(0, 144);
            this.ConfirmPassLb.Name = "ConfirmPassLb";
            this.ConfirmPassLb.Size = new System.Drawing.Size(104, 16);
            this.ConfirmPassLb.TabIndex = 44;
            this.ConfirmPassLb.Text = "Confirm Password";
            this.ConfirmPassLb.Visible = false;
            // 
            // ConfirmPass
            // 
            this.ConfirmPass.Location = new System.Drawing.Point(112, 144);
            this.ConfirmPass.Name = "ConfirmPass";
            this.ConfirmPass.PasswordChar = '*';
            this.ConfirmPass.Size = new System.Drawing.Size(296, 21);
            this.ConfirmPass.TabIndex = 43;
            this.ConfirmPass.Visible = false;
            // 
            // BrowseHome
            // 
            this.BrowseHome.Location = new System.Drawing.Point(416, 96);
            this.BrowseHome.Name = "BrowseHome";
            this.BrowseHome.Size = new System.Drawing.Size(80, 20);
            this.BrowseHome.TabIndex = 41;
            this.BrowseHome.Text = "Browse ...";
            this.BrowseHome.Visible = false;
            this.BrowseHome.Click += new System.EventHandler(this.BrowseHome_Click);
            // 
            // HomeLb
            // 
            this.HomeLb.BackColor = System.Drawing.Color.Transparent;
            this.HomeLb.Location = new System.Drawing.Point(0, 96);
            this.HomeLb.Name = "HomeLb";
            this.HomeLb.Size = new System.Drawing.Size(104, 16);
            this.HomeLb.TabIndex = 42;
            this.HomeLb.Text = "Home Directory";
            this.HomeLb.Visible = false;
            // 
            // Home
            // 
            this.Home.Location = new System.Drawing.Point(112, 96);
            this.Home.Name = "Home";
            this.Home.Size = new System.Drawing.Size(296, 21);
            this.Home.TabIndex = 40;
            this.Home.Visible = false;
            // 
            // OpenExec
            // 
            this.OpenExec.Location = new System.Drawing.Point(416, 72);
            this.OpenExec.Name = "OpenExec";
            this.OpenExec.Size = new System.Drawing.Size(80, 20);
            this.OpenExec.TabIndex = 37;
            this.OpenExec.Text = "Open File ...";
            this.OpenExec.Visible = false;
            this.OpenExec.Click += new System.EventHandler(this.OpenExec_Click);
            // 
            // ExecLb
            // 
            this.ExecLb.BackColor = System.Drawing.Color.Transparent;
            this.ExecLb.Location = new System.Drawing.Point(0, 72);
            this.ExecLb.Name = "ExecLb";
            this.ExecLb.Size = new System.Drawing.Size(104, 16);
            this.ExecLb.TabIndex = 39;
            this.ExecLb.Text = "Executable";
            this.ExecLb.Visible = false;
            // 
            // Exec
            // 
            this.Exec.Location = new System.Drawing.Point(112, 72);
            this.Exec.Name = "Exec";
            this.Exec.Size = new System.Drawing.Size(296, 21);
            this.Exec.TabIndex = 38;
            this.Exec.Text = "C:\\Program Files\\prisaZa\\ezEventHandler\\GPG\\gpg.exe";
            this.Exec.Visible = false;
            // 
            // gbProcess
            // 
            this.gbProcess.BackColor = System.Drawing.Color.Transparent;
            this.gbProcess.Controls.Add(this.rbNone);
            this.gbProcess.Controls.Add(this.rbDecrypt);
            this.gbProcess.Controls.Add(this.rbEncrypt);
            this.gbProcess.Location = new System.Drawing.Point(88, 8);
            this.gbProcess.Name = "gbProcess";
            this.gbProcess.Size = new System.Drawing.Size(344, 56);
            this.gbProcess.TabIndex = 30;
            this.gbProcess.TabStop = false;
            this.gbProcess.Text = "Choose File Process";
            // 
            // rbNone
            // 
            this.rbNone.Checked = true;
            this.rbNone.Location = new System.Drawing.Point(232, 24);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(104, 24);
            this.rbNone.TabIndex = 5;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "None";
            this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
            // 
            // rbDecrypt
            // 
            this.rbDecrypt.Location = new System.Drawing.Point(120, 24);
            this.rbDecrypt.Name = "rbDecrypt";
            this.rbDecrypt.Size = new System.Drawing.Size(104, 24);
            this.rbDecrypt.TabIndex = 4;
            this.rbDecrypt.Text = "Decryption";
            this.rbDecrypt.CheckedChanged += new System.EventHandler(this.rbDecrypt_CheckedChanged);
            // 
            // rbEncrypt
            // 
            this.rbEncrypt.Location = new System.Drawing.Point(8, 24);
            this.rbEncrypt.Name = "rbEncrypt";
            this.rbEncrypt.Size = new System.Drawing.Size(104, 24);
            this.rbEncrypt.TabIndex = 3;
            this.rbEncrypt.Text = "Encryption";
            this.rbEncrypt.CheckedChanged += new System.EventHandler(this.rbEncrypt_CheckedChanged);
            // 
            // KeyPassLb
            // 
            this.KeyPassLb.BackColor = System.Drawing.Color.Transparent;
            this.KeyPassLb.Location = new System.Drawing.Point(0, 120);
            this.KeyPassLb.Name = "KeyPassLb";
            this.KeyPassLb.Size = new System.Drawing.Size(104, 16);
            this.KeyPassLb.TabIndex = 36;
            this.KeyPassLb.Text = "Key User ID";
            this.KeyPassLb.Visible = false;
            // 
            // KeyPass
            // 
            this.KeyPass.Location = new System.Drawing.Point(112, 120);
            this.KeyPass.Name = "KeyPass";
            this.KeyPass.Size = new System.Drawing.Size(296, 21);
            this.KeyPass.TabIndex = 31;
            this.KeyPass.Visible = false;
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl.Location = new System.Drawing.Point(8, 8);
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
            this.ultraTabControl.Size = new System.Drawing.Size(512, 290);
            this.ultraTabControl.TabIndex = 1;
            ultraTab5.TabPage = this.ultraTabPageControl1;
            ultraTab5.Text = "Common";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "Folder";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "PGP";
            this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab5,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage
            // 
            this.ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(508, 264);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(272, 314);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 6;
            this.CancelBtn.Text = "&Cancel";
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.OkBtn.Location = new System.Drawing.Point(192, 314);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 5;
            this.OkBtn.Text = "&Ok";
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ReportGenerator
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(530, 345);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.ultraTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportGenerator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Generator";
            this.Load += new System.EventHandler(this.ReportGenerator_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToDump)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.GBKeyFileAdd.ResumeLayout(false);
            this.GBKeyFileAdd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfirmPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Home)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Exec)).EndInit();
            this.gbProcess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.KeyPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).EndInit();
            this.ultraTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		

		#region Event Handlers

        /// <summary>
        /// Fills the controls from the node. Any parse failure aborts the remaining bindings, so
        /// later controls keep their designer defaults.
        /// </summary>
        private void ReportGenerator_Load(object sender, EventArgs e)
        {
            // A node with no attributes at all is treated as new and given starting attributes; a
            // node with even one attribute is left as is.
            if (this.baseXmlElement.Attributes.Count == 0)
            {
                XmlAttribute attrib;

                attrib = this.baseXmlElement.OwnerDocument.CreateAttribute("Class");
                attrib.Value = "ReportGenerator";
                this.baseXmlElement.Attributes.Append(attrib);

                attrib = this.baseXmlElement.OwnerDocument.CreateAttribute("Name");
                attrib.Value = "ReportGenerator";
                this.baseXmlElement.Attributes.Append(attrib);

                // Starting with empty inner text means the watch-folder box is empty and Ok
                // refuses to close until it is filled.
                this.baseXmlElement.InnerText = "";

                attrib = this.baseXmlElement.OwnerDocument.CreateAttribute("FailedFolder");
                attrib.Value = "";
                this.baseXmlElement.Attributes.Append(attrib);

                attrib = this.baseXmlElement.OwnerDocument.CreateAttribute("FolderToDumpArchive");
                attrib.Value = "";
                this.baseXmlElement.Attributes.Append(attrib);
            }
            
            // try to bind attributes with this form
            try
            {
                // check Common tabpage

                this.LogInfo.Checked = bool.Parse(this.GetAttribValue(this.baseXmlElement, "LogInfo", "true"));
                // int.Parse throws on non-numeric text such as "ten", and bool.Parse above does
                // the same for anything but true/false; both land in the catch below.
                this.MaxThreads.Value = int.Parse(this.GetAttribValue(this.baseXmlElement, "MaxThreads", "10"));
                this.FailedFolder.Text = this.GetAttribValue(this.baseXmlElement, "FailedFolder", "");
                this.FolderToDump.Text = this.GetAttribValue(this.baseXmlElement, "FolderToDump", "");
                // The "Folder" default applies only when the attribute is absent; a freshly seeded
                // node already holds "ReportGenerator".
                this.NameTE.Text = this.GetAttribValue(this.baseXmlElement, "Name", "Folder");

                // check Folder tabpage
                this.FolderToWatch.Text = this.baseXmlElement.InnerText;
                this.FileFilter.Text = this.GetAttribValue(this.baseXmlElement, "fileFilter", "*.*");

                // check PGP tab
                this.ImportPGPNodes();
            }
            catch (Exception ex)
            {
                // The form stays open with whatever was bound before the failure.
                MessageBox.Show(this, "This XML is invalid ! exception >> " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        #region Common functions
        
        /// <summary>
        /// Sets or creates an attribute. A null value throws an Exception whose Message is the
        /// attribute name, which OkBtn_Click turns into "&lt;name&gt; value is missing". Other
        /// errors while writing are swallowed silently.
        /// </summary>
        private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
		{
            if (Value == null)
            {
                throw new Exception(AttribName);
            }
            try
            {

                // The indexer returns null for a missing attribute, so one is created and appended
                // first.
                if ((node.Attributes[AttribName]) == null)
                {
                    node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
                }
                node.Attributes[AttribName].Value = Value;
            }
            catch
            {

            }
		}

        /// <summary>
        /// Returns the default only when the attribute is absent; an attribute present with an
        /// empty value yields "".
        /// </summary>
        private string GetAttribValue(XmlNode node, string AttribName, string defaultValue)
        {
            if (node.Attributes[AttribName] == null)
            {
                return defaultValue;
            }
            return node.Attributes[AttribName].Value;
        }

        /// <summary>
        /// Wraps a value in double quotes for Windows command-line parsing. Backslashes before a
        /// quote are doubled and the quote is escaped, so a"b becomes "a\"b". Trailing backslashes
        /// are doubled so they cannot escape the closing quote: C:\keys\ becomes "C:\keys\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string escaped = System.Text.RegularExpressions.Regex.Replace(value, "(\\\\*)\"", "$1$1\\\"");
            escaped = System.Text.RegularExpressions.Regex.Replace(escaped, "(\\\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        #endregion

        /// <summary>
        /// Writes the form back into the node, then validates. Attributes written before a failed
        /// check stay changed on the node, but DialogResult is not set, so the dialog remains open.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeAttribValue(this.baseXmlElement, "LogInfo", this.LogInfo.Checked.ToString());
                this.ChangeAttribValue(this.baseXmlElement, "MaxThreads", this.MaxThreads.Value.ToString());
                this.ChangeAttribValue(this.baseXmlElement, "Name", this.NameTE.Text);
                this.ChangeAttribValue(this.baseXmlElement, "FailedFolder", this.FailedFolder.Text);
                this.ChangeAttribValue(this.baseXmlElement, "FolderToDump", this.FolderToDump.Text);

                this.ChangeAttribValue(this.baseXmlElement, "fileFilter", this.FileFilter.Text);

                // Only Decryption mode can fail here, when the password and its confirmation
                // differ. Both boxes are cleared so they are re-entered together.
                if (!this.CheckPGPValues())
                {
                    MessageBox.Show(this, "Invalid Password !",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.KeyPass.ResetText();
                    this.ConfirmPass.ResetText();
                    this.KeyPass.Focus();
                    return;
                }
                // Runs only after the password check has passed, so a mismatched password is never
                // stored.
                this.ExportPGPNodes();


                // An empty watch folder is rejected last, after every attribute has already been
                // written.
                if (this.FolderToWatch.Text != "")
                {
                    this.baseXmlElement.InnerText = this.FolderToWatch.Text;
                }
                else
                {
                    MessageBox.Show(this, "'Folder to watch' must be set !",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Reached mainly from ChangeAttribValue's null check, whose message is the
                // attribute name.
                MessageBox.Show(this, ex.Message + " value is missing",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult closes the modal form; this line runs only when every step
            // above succeeded.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The three folder browse handlers share one FolderBrowser instance. Cancelling leaves the
        /// text box unchanged.
        /// </summary>
        private void BrowseWatch_Click(object sender, EventArgs e)
        {
            if (FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                this.FolderToWatch.Text = FolderBrowser.SelectedPath;
            }
        }

        private void BrowseDump_Click(object sender, EventArgs e)
        {
            if (FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                this.FolderToDump.Text = FolderBrowser.SelectedPath;
            }
        }

        private void BrowseFailed_Click(object sender, EventArgs e)
        {
            if (FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                this.FailedFolder.Text = FolderBrowser.SelectedPath;
            }
        }

        #region PGP Tab

        /// <summary>
        /// Radio buttons in one group raise CheckedChanged both when they become checked and when
        /// they become unchecked, so each handler acts only when its own button is checked.
        /// </summary>
        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbNone.Checked)
            {
                this.KeyPassLb.Visible = false;
                this.KeyPass.Visible = false;
                this.ExecLb.Visible = false;
                this.Exec.Visible = false;
                this.OpenExec.Visible = false;
                this.HomeLb.Visible = false;
                this.Home.Visible = false;
                this.BrowseHome.Visible = false;
                this.ConfirmPassLb.Visible = false;
                this.ConfirmPass.Visible = false;
                this.GBKeyFileAdd.Visible = false;
            }
        }

        /// <summary>
        /// Switches KeyPass to a masked password entry with a visible confirmation. Both boxes are
        /// cleared, so changing mode discards earlier input.
        /// </summary>
        private void rbDecrypt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbDecrypt.Checked)
            {
                this.KeyPassLb.Visible = true;
                this.KeyPassLb.Text = "Password";
                this.KeyPass.Visible = true;
                this.ExecLb.Visible = true;
                this.Exec.Visible = true;
                this.OpenExec.Visible = true;
                this.HomeLb.Visible = true;
                this.Home.Visible = true;
                this.BrowseHome.Visible = true;
                // Because of this reset, ImportPGPNodes must check the radio button before filling
                // the text boxes.
                this.KeyPass.ResetText();
                this.KeyPass.PasswordChar = '*';
                this.ConfirmPassLb.Visible = true;
                this.ConfirmPass.Visible = true;
                this.ConfirmPass.ResetText();
                this.GBKeyFileAdd.Visible = true;
            }
        }

        /// <summary>
        /// Shows KeyPass unmasked as a key user ID and hides the confirmation. The key-import group
        /// is shown in both PGP modes.
        /// </summary>
        private void rbEncrypt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbEncrypt.Checked)
            {
                this.KeyPassLb.Visible = true;
                this.KeyPassLb.Text = "Key User ID";
                this.KeyPass.Visible = true;
                this.ExecLb.Visible = true;
                this.Exec.Visible = true;
                this.OpenExec.Visible = true;
                this.HomeLb.Visible = true;
                this.Home.Visible = true;
                this.BrowseHome.Visible = true;
                this.KeyPass.ResetText();
                this.KeyPass.ResetPasswordChar();
                this.ConfirmPassLb.Visible = false;
                this.ConfirmPass.Visible = false;
                this.GBKeyFileAdd.Visible = true;
            }
        }

        /// <summary>
        /// Picks the executable that AddKey_Click later launches.
        /// </summary>
        private void OpenExec_Click(object sender, EventArgs e)
        {
            if (this.FileBrowser.ShowDialog() == DialogResult.OK)
            {
                this.Exec.Text = this.FileBrowser.FileName;
            }
        }

        /// <summary>
        /// Sets the home folder that AddKey_Click passes to the executable.
        /// </summary>
        private void BrowseHome_Click(object sender, EventArgs e)
        {
            if (this.FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                this.Home.Text = this.FolderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Returns false only in Decryption mode when KeyPass and ConfirmPass differ; every other
        /// mode passes.
        /// </summary>
        private bool CheckPGPValues()
        {
            if (this.rbDecrypt.Checked)
            {
                if (this.KeyPass.Text == this.ConfirmPass.Text)
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the "Process" attribute plus executable, home and key attributes for the chosen
        /// mode. In None mode only "Process" is written, so earlier PGPExe/PGPHome/KeyPass
        /// attributes remain on the node.
        /// </summary>
        private void ExportPGPNodes()
        {
            if (this.rbEncrypt.Checked)
            {
                this.ChangeAttribValue(this.baseXmlElement, "Process", "Encryption");
                this.ChangeAttribValue(this.baseXmlElement, "PGPExe", this.Exec.Text);
                this.ChangeAttribValue(this.baseXmlElement, "PGPHome", this.Home.Text);
                this.ChangeAttribValue(this.baseXmlElement, "KeyPass", this.KeyPass.Text);
            }
            else if (this.rbDecrypt.Checked)
            {
                this.ChangeAttribValue(this.baseXmlElement, "Process", "Decryption");
                this.ChangeAttribValue(this.baseXmlElement, "PGPExe", this.Exec.Text);
                this.ChangeAttribValue(this.baseXmlElement, "PGPHome", this.Home.Text);
                this.ChangeAttribValue(this.baseXmlElement, "KeyPass", this.KeyPass.Text);
            }
            else
            {
                this.ChangeAttribValue(this.baseXmlElement, "Process", "None");
            }
        }

        /// <summary>
        /// Selects None first, then the stored mode, whose handler reveals and clears the fields
        /// before they are filled. A missing or unrecognised "Process" value leaves None selected.
        /// </summary>
        private void ImportPGPNodes()
        {
            this.rbNone.Checked = true;
            if (this.GetAttribValue(this.baseXmlElement, "Process", "None") == "Encryption")
            {
                this.rbEncrypt.Checked = true;
                this.Exec.Text = this.GetAttribValue(this.baseXmlElement, "PGPExe", "");
                this.Home.Text = this.GetAttribValue(this.baseXmlElement, "PGPHome", "");
                this.KeyPass.Text = this.GetAttribValue(this.baseXmlElement, "KeyPass", "");
            }
            else if (this.GetAttribValue(this.baseXmlElement, "Process", "None") == "Decryption")
            {
                this.rbDecrypt.Checked = true;
                this.Exec.Text = this.GetAttribValue(this.baseXmlElement, "PGPExe", "");
                this.Home.Text = this.GetAttribValue(this.baseXmlElement, "PGPHome", "");
                this.KeyPass.Text = this.GetAttribValue(this.baseXmlElement, "KeyPass", "");
                // Copying the stored password into the confirmation lets an unedited node pass
                // CheckPGPValues on Ok.
                this.ConfirmPass.Text = this.KeyPass.Text;
            }
        }

        #endregion


        /// <summary>
        /// Chooses the file whose key AddKey_Click imports.
        /// </summary>
        private void OpenKeyFile_Click(object sender, EventArgs e)
        {
            if (this.FileBrowser.ShowDialog() == DialogResult.OK)
            {
                this.KeyFile.Text = this.FileBrowser.FileName;
            }
        }

        /// <summary>
        /// Imports a key file into the chosen home folder by running the executable. Each required
        /// path is checked in turn, and focus moves to the first empty one.
        /// </summary>
        private void AddKey_Click(object sender, EventArgs e)
        {
            // specification test ...
            if (this.Exec.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to PGP executable",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Exec.Focus();
                return;
            }
            if (this.Home.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to PGP home folder",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Home.Focus();
                return;
            }
            if (this.KeyFile.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to file you would like to import",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.KeyFile.Focus();
                return;
            }

            // Both paths go through QuoteArgument, so spaces and quotes survive as single
            // arguments. For example, home C:\My Keys becomes --homedir "C:\My Keys".
            string switches = "--homedir " + QuoteArgument(this.Home.Text) + " --import " + QuoteArgument(this.KeyFile.Text);
            Process p = new Process();
            p.StartInfo.FileName = this.Exec.Text;
            p.StartInfo.Arguments = switches;
            // Starts the executable directly rather than through the shell, which leaves Arguments
            // passed as written.
            p.StartInfo.UseShellExecute = false;
            try
            {
                // Start throws if the executable path cannot be launched; the error is shown and
                // the method returns without waiting.
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to add key >> " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Blocks the UI thread until the process exits, since ExitCode can only be read
            // afterwards.
            p.WaitForExit();
            // A non-zero exit code is reported as a failure; zero is treated as success with no
            // message.
            if (p.ExitCode != 0)
            {
                MessageBox.Show(this, "Failed to add key",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            p.Dispose();
        }

		#endregion
	}
}
