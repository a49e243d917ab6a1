/*
 * Edits one XML configuration node that holds settings for watching a folder and calling a stored
 * procedure, plus optional PGP encryption or decryption settings. On load, an empty node is seeded
 * with default attributes; then the node's attributes and inner text are copied into the controls
 * on four tabs. Ok writes the controls back through ChangeAttribValue and closes the dialog only
 * when every check passes. The node passed to the constructor is the only shared state, and edits
 * land directly in it. The radio-button handlers show or hide the PGP fields, and the key button
 * runs the chosen executable to import a key file into a home directory.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace ConfigBuilder
{
	/// <summary>
	/// Callers open the form with a node and read the outcome from DialogResult. OK is set only by
	/// OkBtn_Click after all its checks pass; Cancel comes from CancelBtn.
	/// </summary>
	public class FolderStroredProcedure : System.Windows.Forms.Form
	{
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OkBtn;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Accepts 1 to 100, as set in InitializeComponent; Load fills it from the MaxThreads
		/// attribute, defaulting to 10.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxThreads;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor LogInfo;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor NameTE;
		private System.Windows.Forms.Label label14;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToWatch;
		private System.Windows.Forms.Label label13;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FailedFolder;
		private System.Windows.Forms.Label label15;
		/// <summary>
		/// Accepts 1 to 4000; its value is saved as the MaxDataLength attribute.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxDataLength;
		private System.Windows.Forms.Label label2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ConnectionString;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor StoredProcedureName;
		private System.Windows.Forms.Label label12;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Button OpenExec;
        private System.Windows.Forms.Label ExecLb;
        /// <summary>
        /// Path of the program that AddKey_Click starts; it is also saved as PGPExe when Encryption
        /// or Decryption is chosen.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Exec;
        private System.Windows.Forms.GroupBox gbProcess;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.RadioButton rbDecrypt;
        private System.Windows.Forms.RadioButton rbEncrypt;
        private System.Windows.Forms.Label KeyPassLb;
        /// <summary>
        /// Holds the key user ID in plain text when Encryption is chosen and a masked password when
        /// Decryption is chosen; both are saved to the KeyPass attribute.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyPass;
        /// <summary>
        /// One dialog shared by OpenExec_Click and OpenKeyFile_Click.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog FileBrowser;
        private System.Windows.Forms.Button BrowseHome;
        private System.Windows.Forms.Label HomeLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Home;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowser;
        private System.Windows.Forms.Label ConfirmPassLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ConfirmPass;
        private System.Windows.Forms.GroupBox GBKeyFileAdd;
        private System.Windows.Forms.Button AddKey;
        private System.Windows.Forms.Button OpenKeyFile;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyFile;
        private System.Windows.Forms.Label KeyFileLb;
		private System.Windows.Forms.Label label17;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FileFilter;

		/// <summary>
		/// Reference to the caller's node, so every attribute and inner-text change is made in the
		/// caller's document directly, including seeding in Load and writes made before a failed
		/// check in OkBtn_Click.
		/// </summary>
		public System.Xml.XmlNode baseXmlElement;
		public FolderStroredProcedure(System.Xml.XmlNode baseXmlElement)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
						
			// Only stored here; reading the node starts in FolderStroredProcedure_Load when the
			// form is shown.
			this.baseXmlElement = baseXmlElement;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label1 = new System.Windows.Forms.Label();
			this.MaxThreads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.LogInfo = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label17 = new System.Windows.Forms.Label();
			this.FileFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.NameTE = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label14 = new System.Windows.Forms.Label();
			this.FolderToWatch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label13 = new System.Windows.Forms.Label();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.FailedFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label15 = new System.Windows.Forms.Label();
			this.MaxDataLength = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.ConnectionString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label3 = new System.Windows.Forms.Label();
			this.StoredProcedureName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label12 = new System.Windows.Forms.Label();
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
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OkBtn = new Infragistics.Win.Misc.UltraButton();
			this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.FileBrowser = new System.Windows.Forms.OpenFileDialog();
			this.FolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxDataLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).BeginInit();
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
			this.ultraTabPageControl1.Size = new System.Drawing.Size(508, 278);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.Black;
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
			this.ultraTabPageControl2.Controls.Add(this.NameTE);
			this.ultraTabPageControl2.Controls.Add(this.label14);
			this.ultraTabPageControl2.Controls.Add(this.FolderToWatch);
			this.ultraTabPageControl2.Controls.Add(this.label13);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(2, 24);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(508, 278);
			// 
			// NameTE
			// 
			this.NameTE.Location = new System.Drawing.Point(112, 8);
			this.NameTE.Name = "NameTE";
			this.NameTE.Size = new System.Drawing.Size(384, 21);
			this.NameTE.TabIndex = 7;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Location = new System.Drawing.Point(8, 32);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(96, 16);
			this.label14.TabIndex = 6;
			this.label14.Text = "Folder to watch";
			// 
			// FolderToWatch
			// 
			this.FolderToWatch.Location = new System.Drawing.Point(112, 32);
			this.FolderToWatch.Name = "FolderToWatch";
			this.FolderToWatch.Size = new System.Drawing.Size(384, 21);
			this.FolderToWatch.TabIndex = 5;
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(8, 8);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(96, 16);
			this.label13.TabIndex = 4;
			this.label13.Text = "Name";
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.FailedFolder);
			this.ultraTabPageControl4.Controls.Add(this.label15);
			this.ultraTabPageControl4.Controls.Add(this.MaxDataLength);
			this.ultraTabPageControl4.Controls.Add(this.label2);
			this.ultraTabPageControl4.Controls.Add(this.ConnectionString);
			this.ultraTabPageControl4.Controls.Add(this.label3);
			this.ultraTabPageControl4.Controls.Add(this.StoredProcedureName);
			this.ultraTabPageControl4.Controls.Add(this.label12);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(508, 278);
			// 
			// FailedFolder
			// 
			this.FailedFolder.Location = new System.Drawing.Point(146, 80);
			this.FailedFolder.MaxLength = 32000;
			this.FailedFolder.Name = "FailedFolder";
			this.FailedFolder.Size = new System.Drawing.Size(352, 21);
			this.FailedFolder.TabIndex = 32;
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Location = new System.Drawing.Point(12, 80);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(128, 16);
			this.label15.TabIndex = 31;
			this.label15.Text = "Failed folder";
			// 
			// MaxDataLength
			// 
			this.MaxDataLength.Location = new System.Drawing.Point(146, 56);
			this.MaxDataLength.MaxValue = 4000;
			this.MaxDataLength.MinValue = 1;
			this.MaxDataLength.Name = "MaxDataLength";
			this.MaxDataLength.NullText = "255";
			this.MaxDataLength.PromptChar = ' ';
			this.MaxDataLength.Size = new System.Drawing.Size(120, 21);
			this.MaxDataLength.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.MaxDataLength.TabIndex = 30;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(10, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 29;
			this.label2.Text = "Maximum data length (b)";
			// 
			// ConnectionString
			// 
			this.ConnectionString.Location = new System.Drawing.Point(146, 32);
			this.ConnectionString.MaxLength = 32000;
			this.ConnectionString.Name = "ConnectionString";
			this.ConnectionString.Size = new System.Drawing.Size(352, 21);
			this.ConnectionString.TabIndex = 28;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(10, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 27;
			this.label3.Text = "Connection string";
			// 
			// StoredProcedureName
			// 
			this.StoredProcedureName.Location = new System.Drawing.Point(146, 8);
			this.StoredProcedureName.MaxLength = 32000;
			this.StoredProcedureName.Name = "StoredProcedureName";
			this.StoredProcedureName.Size = new System.Drawing.Size(352, 21);
			this.StoredProcedureName.TabIndex = 26;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Location = new System.Drawing.Point(10, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(128, 16);
			this.label12.TabIndex = 25;
			this.label12.Text = "Stored procedure name";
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
			this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(508, 278);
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
			this.GBKeyFileAdd.TabIndex = 58;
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
			this.ConfirmPassLb.TabIndex = 54;
			this.ConfirmPassLb.Text = "Confirm Password";
			this.ConfirmPassLb.Visible = false;
			// 
			// ConfirmPass
			// 
			this.ConfirmPass.Location = new System.Drawing.Point(112, 144);
			this.ConfirmPass.Name = "ConfirmPass";
			this.ConfirmPass.PasswordChar = '*';
			this.ConfirmPass.Size = new System.Drawing.Size(296, 21);
			this.ConfirmPass.TabIndex = 53;
			this.ConfirmPass.Visible = false;
			// 
			// BrowseHome
			// 
			this.BrowseHome.Location = new System.Drawing.Point(416, 96);
			this.BrowseHome.Name = "BrowseHome";
			this.BrowseHome.Size = new System.Drawing.Size(80, 20);
			this.BrowseHome.TabIndex = 49;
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
			this.HomeLb.TabIndex = 50;
			this.HomeLb.Text = "Home Directory";
			this.HomeLb.Visible = false;
			// 
			// Home
			// 
			this.Home.Location = new System.Drawing.Point(112, 96);
			this.Home.Name = "Home";
			this.Home.Size = new System.Drawing.Size(296, 21);
			this.Home.TabIndex = 48;
			this.Home.Visible = false;
			// 
			// OpenExec
			// 
			this.OpenExec.Location = new System.Drawing.Point(416, 72);
			this.OpenExec.Name = "OpenExec";
			this.OpenExec.Size = new System.Drawing.Size(80, 20);
			this.OpenExec.TabIndex = 45;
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
			this.ExecLb.TabIndex = 47;
			this.ExecLb.Text = "Executable";
			this.ExecLb.Visible = false;
			// 
			// Exec
			// 
			this.Exec.Location = new System.Drawing.Point(112, 72);
			this.Exec.Name = "Exec";
			this.Exec.Size = new System.Drawing.Size(296, 21);
			this.Exec.TabIndex = 46;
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
			this.gbProcess.TabIndex = 40;
			this.gbProcess.TabStop = false;
			this.gbProcess.Text = "Choose File Process";
			// 
			// rbNone
			// 
			this.rbNone.Checked = true;
			this.rbNone.Location = new System.Drawing.Point(232, 24);
			this.rbNone.Name = "rbNone";
			this.rbNone.TabIndex = 5;
			this.rbNone.TabStop = true;
			this.rbNone.Text = "None";
			this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
			// 
			// rbDecrypt
			// 
			this.rbDecrypt.Location = new System.Drawing.Point(120, 24);
			this.rbDecrypt.Name = "rbDecrypt";
			this.rbDecrypt.TabIndex = 4;
			this.rbDecrypt.Text = "Decryption";
			this.rbDecrypt.CheckedChanged += new System.EventHandler(this.rbDecrypt_CheckedChanged);
			// 
			// rbEncrypt
			// 
			this.rbEncrypt.Location = new System.Drawing.Point(8, 24);
			this.rbEncrypt.Name = "rbEncrypt";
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
			this.KeyPassLb.TabIndex = 44;
			this.KeyPassLb.Text = "Key User ID";
			this.KeyPassLb.Visible = false;
			// 
			// KeyPass
			// 
			this.KeyPass.Location = new System.Drawing.Point(112, 120);
			this.KeyPass.Name = "KeyPass";
			this.KeyPass.Size = new System.Drawing.Size(296, 21);
			this.KeyPass.TabIndex = 41;
			this.KeyPass.Visible = false;
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(272, 320);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 15;
			this.CancelBtn.Text = "&Cancel";
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(192, 320);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.TabIndex = 14;
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// ultraTabSharedControlsPage
			// 
			this.ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
			this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(508, 278);
			// 
			// ultraTabControl
			// 
			this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl4);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
			this.ultraTabControl.Location = new System.Drawing.Point(8, 8);
			this.ultraTabControl.Name = "ultraTabControl";
			this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
			this.ultraTabControl.Size = new System.Drawing.Size(512, 304);
			this.ultraTabControl.TabIndex = 13;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Common";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Folder";
			ultraTab3.TabPage = this.ultraTabPageControl4;
			ultraTab3.Text = "Class";
			ultraTab4.TabPage = this.ultraTabPageControl3;
			ultraTab4.Text = "PGP";
			this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {ultraTab1,
																									  ultraTab2,
																									  ultraTab3,
																									  ultraTab4});
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Location = new System.Drawing.Point(8, 56);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(96, 16);
			this.label17.TabIndex = 11;
			this.label17.Text = "Filter";
			// 
			// FileFilter
			// 
			this.FileFilter.Location = new System.Drawing.Point(112, 56);
			this.FileFilter.Name = "FileFilter";
			this.FileFilter.Size = new System.Drawing.Size(384, 21);
			this.FileFilter.TabIndex = 10;
			this.FileFilter.Text = "*.*";
			// 
			// FolderStroredProcedure
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(530, 351);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.ultraTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderStroredProcedure";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Folder to StroredProcedure";
			this.Load += new System.EventHandler(this.FolderStroredProcedure_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxDataLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).EndInit();
			this.ultraTabPageControl3.ResumeLayout(false);
			this.GBKeyFileAdd.ResumeLayout(false);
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

		/// <summary>
		/// A parse failure stops the copy at that field and shows an error, for example a LogInfo
		/// value that is not true or false, or a non-numeric MaxThreads; controls after that field
		/// keep their designer values.
		/// </summary>
		private void FolderStroredProcedure_Load(object sender, System.EventArgs e)
		{
			// A node with no attributes is treated as new and seeded; a node with even one
			// attribute is read as is, and any missing attribute falls back to the default passed
			// to GetAttribValue.
			if(baseXmlElement.Attributes.Count == 0)
			{
				XmlAttribute attr = baseXmlElement.OwnerDocument.CreateAttribute("Class");
				attr.Value = "FolderStoredProcedure";
				baseXmlElement.Attributes.Append(attr);
				attr = baseXmlElement.OwnerDocument.CreateAttribute("Name");
				attr.Value = "Folder";
				baseXmlElement.Attributes.Append(attr);
				// The folder to watch is kept as the node's text, not as an attribute.
				baseXmlElement.InnerText = string.Empty;
				// attribs
				attr = baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureName");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);
				attr = baseXmlElement.OwnerDocument.CreateAttribute("ConnectionString");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);
				attr = baseXmlElement.OwnerDocument.CreateAttribute("MaxDataLength");
				attr.Value = "4000";
				baseXmlElement.Attributes.Append(attr);
				attr = baseXmlElement.OwnerDocument.CreateAttribute("FailedFolder");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);
			}
			try
			{
				// bool.Parse ignores case, so the True or False written by OkBtn_Click reads back
				// correctly.
				LogInfo.Checked = bool.Parse(GetAttribValue(baseXmlElement, "LogInfo", "true"));
				MaxThreads.Value = int.Parse(GetAttribValue(baseXmlElement, "MaxThreads", "10"));
				FailedFolder.Text = GetAttribValue(baseXmlElement, "FailedFolder", string.Empty);
				NameTE.Text = GetAttribValue(baseXmlElement, "Name", "Folder");
				FolderToWatch.Text = baseXmlElement.InnerText;
				StoredProcedureName.Text = GetAttribValue(baseXmlElement, "StoredProcedureName", string.Empty);
				ConnectionString.Text = GetAttribValue(baseXmlElement, "ConnectionString", string.Empty);
				// The fallback 500 applies only to a node that already had attributes but lacks
				// MaxDataLength; a freshly seeded node carries 4000.
				MaxDataLength.Value = int.Parse(GetAttribValue(baseXmlElement, "MaxDataLength", "500"));
				FailedFolder.Text = GetAttribValue(baseXmlElement, "FailedFolder", string.Empty);
				// XML attribute names are case-sensitive, so this name must stay fileFilter to
				// match what OkBtn_Click writes.
				FileFilter.Text = GetAttribValue(baseXmlElement, "fileFilter", "*.*");
                ImportPGPNodes();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, "This XML is invalid ! exception >> " + ex.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Writes attributes in a fixed order and stops at the first empty value. Attributes
		/// written before that point keep their new values even though the dialog stays open.
		/// </summary>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{			
			try
			{
				// Writes True or False, which Load parses back.
				ChangeAttribValue(baseXmlElement, "LogInfo", LogInfo.Checked.ToString());
				ChangeAttribValue(baseXmlElement, "MaxThreads", MaxThreads.Value.ToString());
				// An empty stored procedure name, connection string, failed folder, filter or name
				// makes ChangeAttribValue throw, and the catch below reports it.
				ChangeAttribValue(baseXmlElement, "StoredProcedureName", StoredProcedureName.Text);
				ChangeAttribValue(baseXmlElement, "ConnectionString", ConnectionString.Text);
				ChangeAttribValue(baseXmlElement, "MaxDataLength", MaxDataLength.Value.ToString());
				ChangeAttribValue(baseXmlElement, "FailedFolder", FailedFolder.Text);
				ChangeAttribValue(baseXmlElement, "fileFilter", FileFilter.Text);
				ChangeAttribValue(baseXmlElement, "Name", NameTE.Text);

                // Password and confirmation must match
                if (!CheckPGPValues())
                {
                    MessageBox.Show(this, "Invalid Password !", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // Both boxes are cleared so the user retypes the pair; the attributes set
                    // above are already in the node.
                    KeyPass.ResetText();
                    ConfirmPass.ResetText();
                    KeyPass.Focus();
                    return;
                }
                // exporting PGP nodes
                ExportPGPNodes();
                // Checked after ExportPGPNodes, so an empty folder keeps the dialog open with the
                // attributes and PGP settings already written.
                if (FolderToWatch.Text != "")
                {
                    baseXmlElement.InnerText = FolderToWatch.Text;
                }
                else
                {
                    MessageBox.Show(this, "'Folder to watch' must be set !", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
			}
			catch(Exception ex)
			{
				// ex.Message is the attribute name thrown by ChangeAttribValue; an empty
				// connection string, for example, shows "ConnectionString value is missing". Other
				// exceptions also land here with their own message.
				MessageBox.Show(this, ex.Message + " value is missing", "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			// Setting DialogResult on a modal form closes it; this is the only place OK is set.
			this.DialogResult = DialogResult.OK;						
            		
		}
		/// <summary>
		/// Throws an Exception whose message is the attribute name when Value is empty, and
		/// otherwise creates the attribute if it is absent. Errors after that check are swallowed,
		/// so only the empty-value case reaches the caller.
		/// </summary>
		private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
		{
			if(Value == string.Empty)
				throw new Exception(AttribName);
			try
			{
				if(node.Attributes[AttribName] == null)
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
		/// Returns defaultValue only when the attribute is absent; a present attribute is returned
		/// even when its value is empty.
		/// </summary>
		private string GetAttribValue(XmlNode node, string AttribName, string defaultValue)
		{
			if(node.Attributes[AttribName] == null)
			{
				return defaultValue;
			}
			return node.Attributes[AttribName].Value;
		}

        #region PGP functions
        /// <summary>
        /// Hides every PGP field. The values stay in the controls but are not saved, because
        /// ExportPGPNodes writes only Process=None in this case.
        /// </summary>
        private void rbNone_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbNone.Checked == true)
            {
                KeyPassLb.Visible = false;
                KeyPass.Visible = false;
                ExecLb.Visible = false;
                Exec.Visible = false;
                OpenExec.Visible = false;
                HomeLb.Visible = false;
                Home.Visible = false;
                BrowseHome.Visible = false;
                ConfirmPassLb.Visible = false;
                ConfirmPass.Visible = false;
                GBKeyFileAdd.Visible = false;
            }

        }

        /// <summary>
        /// Decryption shows a masked password with a confirmation box; both are cleared so
        /// CheckPGPValues compares fresh input.
        /// </summary>
        private void rbDecrypt_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbDecrypt.Checked == true)
            {
                KeyPassLb.Visible = true;
                KeyPassLb.Text = "Password";
                KeyPass.Visible = true;
                ExecLb.Visible = true;
                Exec.Visible = true;
                OpenExec.Visible = true;
                HomeLb.Visible = true;
                Home.Visible = true;
                BrowseHome.Visible = true;
                KeyPass.ResetText();
                KeyPass.PasswordChar = '*';
                ConfirmPassLb.Visible = true;
                ConfirmPass.Visible = true;
                ConfirmPass.ResetText();
                GBKeyFileAdd.Visible = true;
            }
        }

        /// <summary>
        /// Encryption reuses KeyPass as a plain-text user ID and hides the confirmation box, which
        /// CheckPGPValues ignores outside Decryption.
        /// </summary>
        private void rbEncrypt_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbEncrypt.Checked == true)
            {
                KeyPassLb.Visible = true;
                KeyPassLb.Text = "Key User ID";
                KeyPass.Visible = true;
                ExecLb.Visible = true;
                Exec.Visible = true;
                OpenExec.Visible = true;
                HomeLb.Visible = true;
                Home.Visible = true;
                BrowseHome.Visible = true;
                KeyPass.ResetText();
                KeyPass.ResetPasswordChar();
                ConfirmPassLb.Visible = false;
                ConfirmPass.Visible = false;
                GBKeyFileAdd.Visible = true;
            }
        }

        /// <summary>
        /// Cancelling the file dialog leaves the path unchanged.
        /// </summary>
        private void OpenExec_Click(object sender, System.EventArgs e)
        {
            if (this.FileBrowser.ShowDialog() == DialogResult.OK)
            {
                Exec.Text = this.FileBrowser.FileName;
            }
        }

        private void BrowseHome_Click(object sender, System.EventArgs e)
        {
            if (this.FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                Home.Text = this.FolderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Only Decryption requires KeyPass and ConfirmPass to match; "abc" against "abd" fails,
        /// while Encryption and None always pass.
        /// </summary>
        private bool CheckPGPValues()
        {
            if (rbDecrypt.Checked == true)
            {
                if (KeyPass.Text != ConfirmPass.Text)
                    return false;
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Encryption and Decryption write the same four attributes apart from Process. An empty
        /// Exec, Home or KeyPass throws from ChangeAttribValue, and OkBtn_Click reports it as
        /// missing. None writes only Process, so older PGP attributes stay in the node.
        /// </summary>
        private void ExportPGPNodes()
        {
            if (rbEncrypt.Checked == true)
            {
                ChangeAttribValue(baseXmlElement, "Process", "Encryption");
                ChangeAttribValue(baseXmlElement, "PGPExe", Exec.Text);
                ChangeAttribValue(baseXmlElement, "PGPHome", Home.Text);
                ChangeAttribValue(baseXmlElement, "KeyPass", KeyPass.Text);

            }
            else if (rbDecrypt.Checked == true)
            {
                ChangeAttribValue(baseXmlElement, "Process", "Decryption");
                ChangeAttribValue(baseXmlElement, "PGPExe", Exec.Text);
                ChangeAttribValue(baseXmlElement, "PGPHome", Home.Text);
                ChangeAttribValue(baseXmlElement, "KeyPass", KeyPass.Text);
            }
            else
            {
                ChangeAttribValue(baseXmlElement, "Process", "None");
            }
        }


        /// <summary>
        /// Selects None first so that a node without a Process attribute shows no PGP fields.
        /// </summary>
        private void ImportPGPNodes()
        {
            rbNone.Checked = true;
            if (GetAttribValue(baseXmlElement, "Process", "None") == "Encryption")
            {
                // Checking the radio button fires its handler, which clears KeyPass, so the fields
                // must be filled after this line.
                rbEncrypt.Checked = true;
                Exec.Text = GetAttribValue(baseXmlElement, "PGPExe", "");
                Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
                KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
            }
            else if (GetAttribValue(baseXmlElement, "Process", "None") == "Decryption")
            {
                rbDecrypt.Checked = true;
                Exec.Text = GetAttribValue(baseXmlElement, "PGPExe", "");
                Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
                KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
                // Copies the stored password into the confirmation box so that reopening and
                // pressing Ok without changes passes CheckPGPValues.
                ConfirmPass.Text = KeyPass.Text;
            }
        }
        #endregion

        #region Key management functions
        private void OpenKeyFile_Click(object sender, System.EventArgs e)
        {
            if (this.FileBrowser.ShowDialog() == DialogResult.OK)
            {
                KeyFile.Text = this.FileBrowser.FileName;
            }
        }

        /// <summary>
        /// Imports a key file into the home directory by running Exec with --homedir and --import,
        /// each path wrapped by QuoteArgument.
        /// </summary>
        private void AddKey_Click(object sender, System.EventArgs e)
        {
            // Fields are checked in on-screen order, and focus moves to the first empty one.
            if (Exec.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to PGP executable", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Exec.Focus();
                return;
            }
            if (Home.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to PGP home folder", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Home.Focus();
                return;
            }
            if (KeyFile.Text == string.Empty)
            {
                MessageBox.Show(this, "Specify path to file you would like to import", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                KeyFile.Focus();
                return;
            }
            string KeyArgs = string.Format("--homedir {0} --import {1}", QuoteArgument(Home.Text), QuoteArgument(KeyFile.Text));
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = Exec.Text;
            process.StartInfo.Arguments = KeyArgs;
            // With UseShellExecute false, FileName is started directly as a program rather than
            // through the shell.
            process.StartInfo.UseShellExecute = false;
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to add key >> " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Blocks the dialog until the import process exits so that its exit code can be read.
            process.WaitForExit();
			// A non-zero exit code is treated as a failed import.
			if(process.ExitCode != 0)
			{
				MessageBox.Show(this, "Failed to add key", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
            process.Dispose();
        }

        // Wraps a value in quotes so that it reaches the process as a single argument,
        // escaping embedded quotes and the backslashes in front of them
        private static string QuoteArgument(string value)
        {
            // null is treated as empty, which gives just a pair of quotes.
            if (value == null)
                value = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder("\"");
            // Backslashes are counted rather than copied, because how many to emit depends on the
            // character that follows them.
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, each pending backslash is doubled and one more escapes the
                // quote, so a\"b becomes "a\\\"b". Before any other character, backslashes are
                // literal and copied as counted.
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote: C:\keys\
            // becomes "C:\keys\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        #endregion
    }
}
