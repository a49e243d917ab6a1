/*
 * Edits one XML configuration node that describes a watched folder, through a fixed dialog with
 * Common, Folder and PGP tabs. Folder_Load copies the node's attributes into the controls and
 * reads the folder to watch from the node's inner text; a node with no attributes is first given a
 * default set. OkBtn_Click writes the controls back in place through ChangeAttribValue and checks
 * the custom parameters, the timeout, the PGP password and the folder to watch along the way. A
 * failed check returns without setting DialogResult, but attributes written before that check stay
 * changed on the node. The radio and option handlers only show, hide, enable or refill controls;
 * AddKey_Click is the only member that runs an external process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;

namespace ConfigBuilder
{
	public class Folder : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxThreads;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor LogInfo;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OkBtn;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToWatch;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor NameTE;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowser;
		private System.Windows.Forms.Button BrowseWatch;
		private System.Windows.Forms.Button BrowseFailed;
		private System.Windows.Forms.Button BrowseDump;
		private System.Windows.Forms.Label label2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToDump;
		private System.Windows.Forms.Label label12;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FailedFolder;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private System.Windows.Forms.GroupBox gbProcess;
		private System.Windows.Forms.RadioButton rbNone;
		private System.Windows.Forms.RadioButton rbDecrypt;
		private System.Windows.Forms.RadioButton rbEncrypt;
		private System.Windows.Forms.OpenFileDialog FileBrowser;
		private System.Windows.Forms.Label ExecLb;
		private System.Windows.Forms.Label KeyPassLb;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyPass;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor Exec;
		private System.Windows.Forms.Button OpenExec;
		private System.Windows.Forms.Button BrowseHome;
		private System.Windows.Forms.Label HomeLb;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor Home;
		private System.Windows.Forms.CheckBox cbLogToDB;
		private System.Windows.Forms.Panel pLogToDB;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ConnectionString;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor StoredProcedureName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton cbDeleteFile;
		private System.Windows.Forms.RadioButton cbCopyFile;
		private System.Windows.Forms.CheckBox cbWatchingNonWindowsShare;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxOutputTemplateFilename;
		private System.Windows.Forms.Label ConfirmPassLb;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ConfirmPass;
		private System.Windows.Forms.Button OpenKeyFile;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyFile;
		private System.Windows.Forms.Button AddKey;
		private System.Windows.Forms.Label KeyFileLb;
		private System.Windows.Forms.GroupBox GBKeyFileAdd;
		private System.Windows.Forms.Label label17;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FileFilter;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button buttonFolderDumpArchive;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditFolderDumpArchive;
		private System.Windows.Forms.Label label8;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorFileProcessingTimeout;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbOpenFileInNonShareMode;
		private System.Windows.Forms.RadioButton rbTimout;

		/// <summary>
		/// Holds the custom stored procedure parameter text while the Default option shows the
		/// fixed parameter list, so switching back to Custom can restore it.
		/// </summary>
		private string tempCustomParameters = "";
		private System.Windows.Forms.Label label25;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor neDebugLevel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor StoredProcedureParameters;
		private System.Windows.Forms.Label label24;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet osParameters;
		/// <summary>
		/// The node this dialog reads and changes in place; the caller keeps ownership and sees
		/// every change, including partial ones from a failed OK.
		/// </summary>
		public System.Xml.XmlNode baseXmlElement;

		/// <summary>
		/// The node must be non-null by the time Load fires, because Folder_Load and every other
		/// handler dereference it without a check.
		/// </summary>
		public Folder(System.Xml.XmlNode baseXmlElement)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.baseXmlElement = baseXmlElement;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed teardown goes through components; designer-created controls are
			// disposed with the form's control tree.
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
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label1 = new System.Windows.Forms.Label();
			this.MaxThreads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.LogInfo = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbOpenFileInNonShareMode = new System.Windows.Forms.RadioButton();
			this.label8 = new System.Windows.Forms.Label();
			this.ultraTextEditorFileProcessingTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.rbTimout = new System.Windows.Forms.RadioButton();
			this.buttonFolderDumpArchive = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.cbLogToDB = new System.Windows.Forms.CheckBox();
			this.ultraTextEditFolderDumpArchive = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label6 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.FileFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cbWatchingNonWindowsShare = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbCopyFile = new System.Windows.Forms.RadioButton();
			this.cbDeleteFile = new System.Windows.Forms.RadioButton();
			this.pLogToDB = new System.Windows.Forms.Panel();
			this.label25 = new System.Windows.Forms.Label();
			this.neDebugLevel = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.StoredProcedureParameters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label24 = new System.Windows.Forms.Label();
			this.osParameters = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ConnectionString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label3 = new System.Windows.Forms.Label();
			this.StoredProcedureName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label4 = new System.Windows.Forms.Label();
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
			this.textBoxOutputTemplateFilename = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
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
			((System.ComponentModel.ISupportInitialize)(this.LogInfo)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorFileProcessingTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditFolderDumpArchive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.pLogToDB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.neDebugLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.osParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToDump)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxOutputTemplateFilename)).BeginInit();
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
			this.ultraTabPageControl1.Size = new System.Drawing.Size(534, 505);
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
			this.MaxThreads.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
			this.MaxThreads.TabIndex = 1;
			// 
			// LogInfo
			// 
			this.LogInfo.BackColor = System.Drawing.Color.Transparent;
			this.LogInfo.BackColorInternal = System.Drawing.Color.Transparent;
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
			this.ultraTabPageControl2.Controls.Add(this.groupBox2);
			this.ultraTabPageControl2.Controls.Add(this.buttonFolderDumpArchive);
			this.ultraTabPageControl2.Controls.Add(this.label7);
			this.ultraTabPageControl2.Controls.Add(this.cbLogToDB);
			this.ultraTabPageControl2.Controls.Add(this.ultraTextEditFolderDumpArchive);
			this.ultraTabPageControl2.Controls.Add(this.label6);
			this.ultraTabPageControl2.Controls.Add(this.label17);
			this.ultraTabPageControl2.Controls.Add(this.FileFilter);
			this.ultraTabPageControl2.Controls.Add(this.cbWatchingNonWindowsShare);
			this.ultraTabPageControl2.Controls.Add(this.groupBox1);
			this.ultraTabPageControl2.Controls.Add(this.pLogToDB);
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
			this.ultraTabPageControl2.Controls.Add(this.textBoxOutputTemplateFilename);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(534, 505);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.rbOpenFileInNonShareMode);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.ultraTextEditorFileProcessingTimeout);
			this.groupBox2.Controls.Add(this.rbTimout);
			this.groupBox2.Location = new System.Drawing.Point(5, 265);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(522, 53);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Methods to check if file is opened";
			// 
			// rbOpenFileInNonShareMode
			// 
			this.rbOpenFileInNonShareMode.Checked = true;
			this.rbOpenFileInNonShareMode.Location = new System.Drawing.Point(253, 24);
			this.rbOpenFileInNonShareMode.Name = "rbOpenFileInNonShareMode";
			this.rbOpenFileInNonShareMode.Size = new System.Drawing.Size(224, 24);
			this.rbOpenFileInNonShareMode.TabIndex = 3;
			this.rbOpenFileInNonShareMode.TabStop = true;
			this.rbOpenFileInNonShareMode.Text = "Open file in non-share mode for writing";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(138, 30);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 16);
			this.label8.TabIndex = 43;
			this.label8.Text = "sec";
			// 
			// ultraTextEditorFileProcessingTimeout
			// 
			appearance2.TextHAlignAsString = "Right";
			this.ultraTextEditorFileProcessingTimeout.Appearance = appearance2;
			this.ultraTextEditorFileProcessingTimeout.Location = new System.Drawing.Point(85, 27);
			this.ultraTextEditorFileProcessingTimeout.Name = "ultraTextEditorFileProcessingTimeout";
			this.ultraTextEditorFileProcessingTimeout.Size = new System.Drawing.Size(47, 21);
			this.ultraTextEditorFileProcessingTimeout.TabIndex = 42;
			this.ultraTextEditorFileProcessingTimeout.Text = "0";
			// 
			// rbTimout
			// 
			this.rbTimout.Location = new System.Drawing.Point(13, 24);
			this.rbTimout.Name = "rbTimout";
			this.rbTimout.Size = new System.Drawing.Size(66, 24);
			this.rbTimout.TabIndex = 2;
			this.rbTimout.Text = "Timeout";
			this.rbTimout.CheckedChanged += new System.EventHandler(this.rbTimout_CheckedChanged);
			// 
			// buttonFolderDumpArchive
			// 
			this.buttonFolderDumpArchive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFolderDumpArchive.Location = new System.Drawing.Point(448, 104);
			this.buttonFolderDumpArchive.Name = "buttonFolderDumpArchive";
			this.buttonFolderDumpArchive.Size = new System.Drawing.Size(80, 20);
			this.buttonFolderDumpArchive.TabIndex = 39;
			this.buttonFolderDumpArchive.Text = "Browse ...";
			this.buttonFolderDumpArchive.Click += new System.EventHandler(this.buttonFolderDumpArchive_Click);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(8, 108);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 40;
			this.label7.Text = "Folder dump archive";
			// 
			// cbLogToDB
			// 
			this.cbLogToDB.BackColor = System.Drawing.Color.Transparent;
			this.cbLogToDB.Location = new System.Drawing.Point(8, 335);
			this.cbLogToDB.Name = "cbLogToDB";
			this.cbLogToDB.Size = new System.Drawing.Size(360, 24);
			this.cbLogToDB.TabIndex = 23;
			this.cbLogToDB.Text = "Log to database (execute stored procedure)";
			this.cbLogToDB.UseVisualStyleBackColor = false;
			this.cbLogToDB.CheckedChanged += new System.EventHandler(this.cbLogToDB_CheckedChanged);
			// 
			// ultraTextEditFolderDumpArchive
			// 
			this.ultraTextEditFolderDumpArchive.Location = new System.Drawing.Point(141, 104);
			this.ultraTextEditFolderDumpArchive.Name = "ultraTextEditFolderDumpArchive";
			this.ultraTextEditFolderDumpArchive.Size = new System.Drawing.Size(301, 21);
			this.ultraTextEditFolderDumpArchive.TabIndex = 38;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(127, 23);
			this.label6.TabIndex = 37;
			this.label6.Text = "Dump filename template";
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Location = new System.Drawing.Point(8, 132);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(88, 16);
			this.label17.TabIndex = 36;
			this.label17.Text = "Filter";
			// 
			// FileFilter
			// 
			this.FileFilter.Location = new System.Drawing.Point(141, 128);
			this.FileFilter.Name = "FileFilter";
			this.FileFilter.Size = new System.Drawing.Size(301, 21);
			this.FileFilter.TabIndex = 35;
			this.FileFilter.Text = "*.*";
			// 
			// cbWatchingNonWindowsShare
			// 
			this.cbWatchingNonWindowsShare.BackColor = System.Drawing.Color.Transparent;
			this.cbWatchingNonWindowsShare.Location = new System.Drawing.Point(8, 235);
			this.cbWatchingNonWindowsShare.Name = "cbWatchingNonWindowsShare";
			this.cbWatchingNonWindowsShare.Size = new System.Drawing.Size(360, 24);
			this.cbWatchingNonWindowsShare.TabIndex = 26;
			this.cbWatchingNonWindowsShare.Text = "Watching non-Windows share";
			this.cbWatchingNonWindowsShare.UseVisualStyleBackColor = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.cbCopyFile);
			this.groupBox1.Controls.Add(this.cbDeleteFile);
			this.groupBox1.Location = new System.Drawing.Point(8, 183);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(522, 45);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Actions";
			// 
			// cbCopyFile
			// 
			this.cbCopyFile.Checked = true;
			this.cbCopyFile.Location = new System.Drawing.Point(248, 16);
			this.cbCopyFile.Name = "cbCopyFile";
			this.cbCopyFile.Size = new System.Drawing.Size(224, 24);
			this.cbCopyFile.TabIndex = 3;
			this.cbCopyFile.TabStop = true;
			this.cbCopyFile.Text = "Copy file to dump folder and delete";
			// 
			// cbDeleteFile
			// 
			this.cbDeleteFile.Location = new System.Drawing.Point(8, 16);
			this.cbDeleteFile.Name = "cbDeleteFile";
			this.cbDeleteFile.Size = new System.Drawing.Size(240, 24);
			this.cbDeleteFile.TabIndex = 2;
			this.cbDeleteFile.Text = "Delete file from watched folder only";
			// 
			// pLogToDB
			// 
			this.pLogToDB.BackColor = System.Drawing.Color.Transparent;
			this.pLogToDB.Controls.Add(this.label25);
			this.pLogToDB.Controls.Add(this.neDebugLevel);
			this.pLogToDB.Controls.Add(this.StoredProcedureParameters);
			this.pLogToDB.Controls.Add(this.label24);
			this.pLogToDB.Controls.Add(this.osParameters);
			this.pLogToDB.Controls.Add(this.ConnectionString);
			this.pLogToDB.Controls.Add(this.label3);
			this.pLogToDB.Controls.Add(this.StoredProcedureName);
			this.pLogToDB.Controls.Add(this.label4);
			this.pLogToDB.Location = new System.Drawing.Point(5, 359);
			this.pLogToDB.Name = "pLogToDB";
			this.pLogToDB.Size = new System.Drawing.Size(522, 140);
			this.pLogToDB.TabIndex = 24;
			// 
			// label25
			// 
			this.label25.BackColor = System.Drawing.Color.Transparent;
			this.label25.Location = new System.Drawing.Point(8, 116);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(79, 16);
			this.label25.TabIndex = 45;
			this.label25.Text = "Debug Level";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// neDebugLevel
			// 
			this.neDebugLevel.Location = new System.Drawing.Point(127, 114);
			this.neDebugLevel.MaskInput = "n";
			this.neDebugLevel.MaxValue = 5;
			this.neDebugLevel.MinValue = 0;
			this.neDebugLevel.Name = "neDebugLevel";
			this.neDebugLevel.PromptChar = ' ';
			this.neDebugLevel.Size = new System.Drawing.Size(46, 21);
			this.neDebugLevel.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
			this.neDebugLevel.TabIndex = 43;
			this.neDebugLevel.Value = 1;
			// 
			// StoredProcedureParameters
			// 
			this.StoredProcedureParameters.Location = new System.Drawing.Point(9, 86);
			this.StoredProcedureParameters.MaxLength = 32000;
			this.StoredProcedureParameters.Name = "StoredProcedureParameters";
			this.StoredProcedureParameters.Size = new System.Drawing.Size(510, 21);
			this.StoredProcedureParameters.TabIndex = 42;
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.Color.Transparent;
			this.label24.Location = new System.Drawing.Point(10, 61);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(79, 16);
			this.label24.TabIndex = 44;
			this.label24.Text = "Parameters";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// osParameters
			// 
			this.osParameters.BackColor = System.Drawing.Color.Transparent;
			this.osParameters.BackColorInternal = System.Drawing.Color.Transparent;
			this.osParameters.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.osParameters.CheckedIndex = 0;
			this.osParameters.ItemOrigin = new System.Drawing.Point(20, 0);
			valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			valueListItem1.DataValue = "Default";
			valueListItem1.DisplayText = "Default";
			valueListItem2.DataValue = "Custom";
			valueListItem2.DisplayText = "Custom (@XmlData xml, @Result bit OUTPUT)";
			this.osParameters.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																					  valueListItem1,
																					  valueListItem2});
			this.osParameters.Location = new System.Drawing.Point(106, 63);
			this.osParameters.Name = "osParameters";
			this.osParameters.Size = new System.Drawing.Size(382, 20);
			this.osParameters.TabIndex = 41;
			this.osParameters.Text = "Default";
			this.osParameters.ValueChanged += new System.EventHandler(this.osParameters_ValueChanged);
			// 
			// ConnectionString
			// 
			this.ConnectionString.Location = new System.Drawing.Point(127, 32);
			this.ConnectionString.MaxLength = 32000;
			this.ConnectionString.Name = "ConnectionString";
			this.ConnectionString.Size = new System.Drawing.Size(392, 21);
			this.ConnectionString.TabIndex = 32;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(8, 34);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 16);
			this.label3.TabIndex = 31;
			this.label3.Text = "Connection string";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StoredProcedureName
			// 
			this.StoredProcedureName.Location = new System.Drawing.Point(127, 8);
			this.StoredProcedureName.MaxLength = 32000;
			this.StoredProcedureName.Name = "StoredProcedureName";
			this.StoredProcedureName.Size = new System.Drawing.Size(392, 21);
			this.StoredProcedureName.TabIndex = 30;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(8, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(152, 16);
			this.label4.TabIndex = 29;
			this.label4.Text = "Stored procedure name";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BrowseFailed
			// 
			this.BrowseFailed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseFailed.Location = new System.Drawing.Point(448, 80);
			this.BrowseFailed.Name = "BrowseFailed";
			this.BrowseFailed.Size = new System.Drawing.Size(80, 20);
			this.BrowseFailed.TabIndex = 11;
			this.BrowseFailed.Text = "Browse ...";
			this.BrowseFailed.Click += new System.EventHandler(this.BrowseFailed_Click);
			// 
			// BrowseDump
			// 
			this.BrowseDump.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseDump.Location = new System.Drawing.Point(448, 56);
			this.BrowseDump.Name = "BrowseDump";
			this.BrowseDump.Size = new System.Drawing.Size(80, 20);
			this.BrowseDump.TabIndex = 9;
			this.BrowseDump.Text = "Browse ...";
			this.BrowseDump.Click += new System.EventHandler(this.BrowseDump_Click);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(8, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 22;
			this.label2.Text = "Folder to dump";
			// 
			// FolderToDump
			// 
			this.FolderToDump.Location = new System.Drawing.Point(141, 56);
			this.FolderToDump.Name = "FolderToDump";
			this.FolderToDump.Size = new System.Drawing.Size(301, 21);
			this.FolderToDump.TabIndex = 8;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Location = new System.Drawing.Point(8, 84);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 16);
			this.label12.TabIndex = 20;
			this.label12.Text = "Failed folder";
			// 
			// FailedFolder
			// 
			this.FailedFolder.Location = new System.Drawing.Point(141, 80);
			this.FailedFolder.Name = "FailedFolder";
			this.FailedFolder.Size = new System.Drawing.Size(301, 21);
			this.FailedFolder.TabIndex = 10;
			// 
			// BrowseWatch
			// 
			this.BrowseWatch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseWatch.Location = new System.Drawing.Point(448, 32);
			this.BrowseWatch.Name = "BrowseWatch";
			this.BrowseWatch.Size = new System.Drawing.Size(80, 20);
			this.BrowseWatch.TabIndex = 7;
			this.BrowseWatch.Text = "Browse ...";
			this.BrowseWatch.Click += new System.EventHandler(this.BrowseWatch_Click);
			// 
			// NameTE
			// 
			this.NameTE.Location = new System.Drawing.Point(141, 8);
			this.NameTE.Name = "NameTE";
			this.NameTE.Size = new System.Drawing.Size(301, 21);
			this.NameTE.TabIndex = 5;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Location = new System.Drawing.Point(8, 36);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(96, 16);
			this.label14.TabIndex = 6;
			this.label14.Text = "Folder to watch";
			// 
			// FolderToWatch
			// 
			this.FolderToWatch.Location = new System.Drawing.Point(141, 32);
			this.FolderToWatch.Name = "FolderToWatch";
			this.FolderToWatch.Size = new System.Drawing.Size(301, 21);
			this.FolderToWatch.TabIndex = 6;
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Location = new System.Drawing.Point(8, 12);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(96, 16);
			this.label13.TabIndex = 4;
			this.label13.Text = "Name";
			// 
			// textBoxOutputTemplateFilename
			// 
			this.textBoxOutputTemplateFilename.Location = new System.Drawing.Point(141, 152);
			this.textBoxOutputTemplateFilename.MaxLength = 32000;
			this.textBoxOutputTemplateFilename.Name = "textBoxOutputTemplateFilename";
			this.textBoxOutputTemplateFilename.Size = new System.Drawing.Size(301, 21);
			this.textBoxOutputTemplateFilename.TabIndex = 34;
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
			this.ultraTabPageControl3.Size = new System.Drawing.Size(534, 505);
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
			this.ultraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
			this.ultraTabControl.Location = new System.Drawing.Point(8, 8);
			this.ultraTabControl.Name = "ultraTabControl";
			this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
			this.ultraTabControl.Size = new System.Drawing.Size(538, 531);
			this.ultraTabControl.TabIndex = 1;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Common";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Folder";
			ultraTab3.TabPage = this.ultraTabPageControl3;
			ultraTab3.Text = "PGP";
			this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									  ultraTab1,
																									  ultraTab2,
																									  ultraTab3});
			// 
			// ultraTabSharedControlsPage
			// 
			this.ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
			this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(534, 505);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(285, 545);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 6;
			this.CancelBtn.Text = "&Cancel";
			// 
			// OkBtn
			// 
			this.OkBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.OkBtn.Location = new System.Drawing.Point(205, 545);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 5;
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// Folder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(556, 576);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.ultraTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Folder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Folder";
			this.Load += new System.EventHandler(this.Folder_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LogInfo)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorFileProcessingTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditFolderDumpArchive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.pLogToDB.ResumeLayout(false);
			this.pLogToDB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.neDebugLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.osParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToDump)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxOutputTemplateFilename)).EndInit();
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
		/// <summary>
		/// Fills the controls from baseXmlElement; it runs once, when the form is first shown.
		/// </summary>
		private void Folder_Load(object sender, System.EventArgs e)
		{
			// A node with no attributes is treated as new and gets a default attribute set, so the
			// reads below find values instead of falling back to their own defaults.
			if (baseXmlElement.Attributes.Count == 0 )
			{
				XmlAttribute attr = baseXmlElement.OwnerDocument.CreateAttribute("Class");
				attr.Value = "Folder";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("Name");
				attr.Value = "Folder";
				baseXmlElement.Attributes.Append(attr);

				// The folder to watch lives in the inner text, not in an attribute, so a new node
				// starts with it empty.
				baseXmlElement.InnerText = "";

				baseXmlElement.Attributes.Append(attr);
				attr = baseXmlElement.OwnerDocument.CreateAttribute("FailedFolder");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("FolderToDumpArchive");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("DestinationProcess");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("ConnectionString");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureName");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureCustomParameter");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("DebugLevel");
				attr.Value = "0";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("OutputTemplateFilename");
				attr.Value = "";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("WatchingNonWindowsShare");
				attr.Value = "false";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("TimeoutFileProcessing");
				attr.Value = "0";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("UseTimeoutToCheckIfFileIsOpen");
				attr.Value = "false";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("DeleteFileFromWatched");
				attr.Value = "true";
				baseXmlElement.Attributes.Append(attr);

				attr = baseXmlElement.OwnerDocument.CreateAttribute("CopyFileToDump");
				attr.Value = "true";
				baseXmlElement.Attributes.Append(attr);


				// These three settings are set again after the try block's reads, based on the
				// connection string and stored procedure name.
				cbLogToDB.Checked = false;
				pLogToDB.Visible = false;
				osParameters.CheckedIndex = 0;
			}
			// bool.Parse and int.Parse throw on text they cannot read, such as "yes" or "abc". The
			// catch then stops loading, and the rest of the controls keep their designer values.
			try
			{

				// bool.Parse ignores case, so the "True" and "False" written by OkBtn_Click
				// through Checked.ToString() read back correctly.
				LogInfo.Checked = bool.Parse(GetAttribValue(baseXmlElement, "LogInfo", "true"));
				MaxThreads.Value = int.Parse(GetAttribValue(baseXmlElement, "MaxThreads", "1"));
				
				FailedFolder.Text   = GetAttribValue(baseXmlElement, "FailedFolder", "");
				ultraTextEditFolderDumpArchive.Text   = GetAttribValue(baseXmlElement, "FolderToDumpArchive", "");
				FolderToDump.Text   = GetAttribValue(baseXmlElement, "FolderToDump", "");
				NameTE.Text         = GetAttribValue(baseXmlElement, "Name", "Folder");
				FolderToWatch.Text  = baseXmlElement.InnerText;

				ConnectionString.Text               = GetAttribValue(baseXmlElement, "ConnectionString", "");
				StoredProcedureName.Text            = GetAttribValue(baseXmlElement, "StoredProcedureName", "");
				StoredProcedureParameters.Text      = GetAttribValue(baseXmlElement, "StoredProcedureCustomParameter", "");
				neDebugLevel.Value                  = GetAttribValue(baseXmlElement, "DebugLevel", "0");

				// Both are radio buttons in the same group, so checking one unchecks the other.
				// With the seeded values, both "true", the later CopyFileToDump assignment wins
				// and copy ends up selected.
				cbDeleteFile.Checked  = bool.Parse(GetAttribValue(baseXmlElement, "DeleteFileFromWatched", "false"));
				cbCopyFile.Checked    = bool.Parse(GetAttribValue(baseXmlElement, "CopyFileToDump", "true"));

				cbWatchingNonWindowsShare.Checked  = bool.Parse(GetAttribValue(baseXmlElement, "WatchingNonWindowsShare", "false"));

				// CheckedChanged does not fire when the value stays the same, so the handler is
				// called directly below to bring the timeout editor's Enabled state in line with
				// the loaded value.
				rbTimout.Checked = bool.Parse(GetAttribValue(baseXmlElement, "UseTimeoutToCheckIfFileIsOpen", "false"));
				rbTimout_CheckedChanged(this, EventArgs.Empty);
				ultraTextEditorFileProcessingTimeout.Text = GetAttribValue(baseXmlElement, "TimeoutFileProcessing", "0");
				textBoxOutputTemplateFilename.Text = GetAttribValue(baseXmlElement, "OutputTemplateFilename", "");
				// The attribute name is lowercase and matches the name written at save; XML
				// attribute names are case-sensitive.
				FileFilter.Text = GetAttribValue(baseXmlElement, "fileFilter", "*.*");

				// Runs after the folder fields and before the database section; it touches only
				// the PGP tab's controls.
				ImportPGPNodes();

				// Database logging counts as on only when both values are non-empty. This matches
				// OkBtn_Click, which writes both as empty when the box is unchecked.
				if (ConnectionString.Text == "" || StoredProcedureName.Text == "")
				{
					cbLogToDB.Checked = false;
					pLogToDB.Visible    = false;
				}
				else 
				{
					cbLogToDB.Checked = true;
					pLogToDB.Visible    = true;
				}

				// An empty stored custom parameter means the Default option. The fixed list is
				// then shown read-only, and it is never saved as the custom value.
				if (StoredProcedureParameters.Text == "")
				{
					osParameters.CheckedIndex = 0;
					StoredProcedureParameters.Text = "@fileName nvarchar, @fileCreationDate DateTime, @status bit OUTPUT";
					StoredProcedureParameters.Enabled = false;
					neDebugLevel.Enabled = false;
				}
				else 
				{
					// Kept before switching to index 1 so that osParameters_ValueChanged, if it
					// runs for the change, puts this same text back instead of an empty string.
					tempCustomParameters = StoredProcedureParameters.Text;
					osParameters.CheckedIndex = 1;
					StoredProcedureParameters.Enabled = true;
					neDebugLevel.Enabled = true;
				}

			}
			catch(Exception ex)
			{
				MessageBox.Show(this, "This XML is invalid ! exception >> "+ex.Message, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
		}
		
		/// <summary>
		/// Sets an attribute, creating it first if it is absent. A null value throws an exception
		/// whose message is the attribute name; for example, a null Name reaches OkBtn_Click's
		/// outer catch and is shown as "Name value is missing". Exceptions raised while creating or
		/// setting the attribute are ignored.
		/// </summary>
		private void ChangeAttribValue(System.Xml.XmlNode node, string AttribName, string Value)
		{
			if (Value == null)
            {
                throw (new Exception(AttribName));
            }
            try
			{
				if (node.Attributes[AttribName] == null) 
				{
					node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
				}
				node.Attributes[AttribName].Value = Value;
			}
			catch{}
		}

		/// <summary>
		/// The default is returned only when the attribute is absent; a present but empty attribute
		/// returns "".
		/// </summary>
		private string GetAttribValue(System.Xml.XmlNode node, string AttribName, string defaultValue)
		{
			if (node.Attributes[AttribName] == null) return defaultValue;
			return node.Attributes[AttribName].Value;
		}

		/// <summary>
		/// Writes the controls back in a fixed order and sets DialogResult to OK only at the end.
		/// Each early return keeps the dialog open, since OkBtn carries no DialogResult of its own.
		/// </summary>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				ChangeAttribValue(baseXmlElement, "LogInfo", LogInfo.Checked.ToString());
				ChangeAttribValue(baseXmlElement, "MaxThreads", MaxThreads.Value.ToString());
				ChangeAttribValue(baseXmlElement, "Name", NameTE.Text);
				ChangeAttribValue(baseXmlElement, "FailedFolder", FailedFolder.Text);
				ChangeAttribValue(baseXmlElement, "FolderToDump", FolderToDump.Text);
				ChangeAttribValue(baseXmlElement, "FolderToDumpArchive", ultraTextEditFolderDumpArchive.Text);
				ChangeAttribValue(baseXmlElement, "DeleteFileFromWatched", cbDeleteFile.Checked.ToString());
				ChangeAttribValue(baseXmlElement, "CopyFileToDump", cbCopyFile.Checked.ToString());

				// Clearing both values when logging is off is what makes Folder_Load show the box
				// unchecked next time.
				if (cbLogToDB.Checked)
				{
					ChangeAttribValue(baseXmlElement, "ConnectionString", ConnectionString.Text);
					ChangeAttribValue(baseXmlElement, "StoredProcedureName", StoredProcedureName.Text);
				}
				else
				{
					ChangeAttribValue(baseXmlElement, "ConnectionString", "");
					ChangeAttribValue(baseXmlElement, "StoredProcedureName", "");
				}

				// Compares the selected item's data value, "Custom" or "Default", not its display
				// text.
				if (osParameters.Value.ToString() == "Custom")
				{
					try
					{
						XmlDocument tempXml = new XmlDocument();
						// The custom parameter must parse as a whole XML document. For example,
						// "<p/>" passes and "@a int" fails, and a failure returns before anything
						// from this branch is written.
						tempXml.LoadXml(StoredProcedureParameters.Text); 
					}
					catch 
					{
						MessageBox.Show(this, "Custom parameter is not a valid xml", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

					ChangeAttribValue(baseXmlElement, "StoredProcedureCustomParameter", StoredProcedureParameters.Text);
					ChangeAttribValue(baseXmlElement, "DebugLevel", neDebugLevel.Value.ToString());
				}
				else
				{
					// Saving Default stores an empty custom parameter, which Folder_Load reads as
					// the Default option, and a debug level of 0.
					ChangeAttribValue(baseXmlElement, "StoredProcedureCustomParameter", "");
					ChangeAttribValue(baseXmlElement, "DebugLevel", "0");
				}

				ChangeAttribValue(baseXmlElement, "WatchingNonWindowsShare", cbWatchingNonWindowsShare.Checked.ToString());

				ChangeAttribValue(baseXmlElement, "UseTimeoutToCheckIfFileIsOpen", rbTimout.Checked.ToString());
				// The timeout is parsed and saved even when the timeout method is not selected.
				// int.Parse accepts surrounding spaces, so "007" is saved as "7", but "30 sec"
				// fails and stops the save here.
				int timeout = 0;
				try
				{
					timeout = int.Parse(ultraTextEditorFileProcessingTimeout.Text);
				}
				catch (Exception except)
				{
					MessageBox.Show(except.Message);
					return;
				}
				ChangeAttribValue(baseXmlElement, "TimeoutFileProcessing", timeout.ToString());

				ChangeAttribValue(baseXmlElement, "fileFilter", FileFilter.Text);


				// On a decryption password mismatch both password fields are cleared, so the user
				// has to type both again.
				if (!CheckPGPValues())
				{
					MessageBox.Show(this, "Invalid Password !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
					KeyPass.ResetText();
					ConfirmPass.ResetText();
					KeyPass.Focus();
					return;
				}
				else
				{
					ExportPGPNodes();
				}


				// Checked after all the attributes above have been written, so an empty folder
				// leaves them changed. OutputTemplateFilename, written after this check, is not
				// saved in that case.
				if (FolderToWatch.Text != "")
				{
					baseXmlElement.InnerText=FolderToWatch.Text;
				}
				else
				{
					MessageBox.Show(this, "'Folder to watch' must be set !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				ChangeAttribValue(baseXmlElement, "OutputTemplateFilename", textBoxOutputTemplateFilename.Text);
				

			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message+" value is missing", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}



			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancelling the folder dialog leaves the text unchanged; the dump, failed, home and
		/// archive browse handlers below follow the same pattern.
		/// </summary>
		private void BrowseWatch_Click(object sender, System.EventArgs e)
		{
			if (FolderBrowser.ShowDialog() == DialogResult.OK)
			{
				FolderToWatch.Text = FolderBrowser.SelectedPath;
			}
		}

		private void BrowseDump_Click(object sender, System.EventArgs e)
		{
			if (FolderBrowser.ShowDialog() == DialogResult.OK)
			{
				FolderToDump.Text = FolderBrowser.SelectedPath;
			}
		}

		private void BrowseFailed_Click(object sender, System.EventArgs e)
		{
			if (FolderBrowser.ShowDialog() == DialogResult.OK)
			{
				FailedFolder.Text = FolderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// CheckedChanged fires on both the button being unchecked and the one being checked, so
		/// each PGP handler acts only when its own button becomes checked.
		/// </summary>
		private void rbNone_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbNone.Checked)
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
		/// Decryption shows a masked password and its confirmation and clears both. ImportPGPNodes
		/// therefore has to assign the stored values after checking this button.
		/// </summary>
		private void rbDecrypt_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbDecrypt.Checked)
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
		/// Encryption reuses the same field for a key user ID, shown unmasked and without
		/// confirmation, and clears it.
		/// </summary>
		private void rbEncrypt_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbEncrypt.Checked)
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

		private void OpenExec_Click(object sender, System.EventArgs e)
		{
			if (FileBrowser.ShowDialog() == DialogResult.OK)
			{
				Exec.Text = FileBrowser.FileName;
			}
		}

		private void BrowseHome_Click(object sender, System.EventArgs e)
		{
			if (FolderBrowser.ShowDialog() == DialogResult.OK)
			{
				Home.Text = FolderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// Only decryption needs the two fields to match; two empty fields also pass.
		/// </summary>
		private bool CheckPGPValues()
		{
			if (rbDecrypt.Checked)
			{
				if (KeyPass.Text != ConfirmPass.Text) return false;			
			}
			return true;
		}
	
		/// <summary>
		/// Choosing None writes only Process, so any PGPExe, PGPHome and KeyPass attributes already
		/// on the node stay there.
		/// </summary>
		private void ExportPGPNodes()
		{
			if (rbEncrypt.Checked) 
			{
				ChangeAttribValue(baseXmlElement, "Process", "Encryption");
				ChangeAttribValue(baseXmlElement, "PGPExe", Exec.Text);
				ChangeAttribValue(baseXmlElement, "PGPHome", Home.Text);
				ChangeAttribValue(baseXmlElement, "KeyPass", KeyPass.Text);
			}
			else if (rbDecrypt.Checked)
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
		/// Resets to None first. A Process value other than exactly "Encryption" or "Decryption",
		/// such as "encryption", leaves None selected.
		/// </summary>
		private void ImportPGPNodes()
		{
			rbNone.Checked = true;
			if (GetAttribValue(baseXmlElement, "Process", "None")=="Encryption")
			{
				// Checking the radio runs its handler, which clears KeyPass, so the stored values
				// have to be assigned after this line.
				rbEncrypt.Checked = true;
				Exec.Text = GetAttribValue(baseXmlElement, "PGPExe", "");
				Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
				KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
			}
			else if (GetAttribValue(baseXmlElement, "Process", "None")=="Decryption")
			{
				rbDecrypt.Checked = true;
				Exec.Text = GetAttribValue(baseXmlElement, "PGPExe", "");
				Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
				KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
				// Copies the stored password into the confirmation so that CheckPGPValues passes
				// if the user saves without retyping.
				ConfirmPass.Text = KeyPass.Text;
			}
		}

		private void cbLogToDB_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbLogToDB.Checked)
			{
				pLogToDB.Visible = true;							
			}
			else
			{
				pLogToDB.Visible = false;
			}
		}

		private void OpenKeyFile_Click(object sender, System.EventArgs e)
		{
			if (FileBrowser.ShowDialog() == DialogResult.OK)
			{
				KeyFile.Text = FileBrowser.FileName;
			}
		}

		/// <summary>
		/// Imports a key file by running the configured PGP executable with the home folder and the
		/// key file, after checking that all three paths are filled in.
		/// </summary>
		private void AddKey_Click(object sender, System.EventArgs e)
		{
			if (Exec.Text == string.Empty)
			{
				MessageBox.Show(this, "Specify path to PGP executable", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Exec.Focus();
				return;
			}
			if (Home.Text == string.Empty)
			{
				MessageBox.Show(this, "Specify path to PGP home folder", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Home.Focus();
				return;
			}
			if (KeyFile.Text == string.Empty)
			{
				MessageBox.Show(this, "Specify path to file you would like to import", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				KeyFile.Focus();
				return;
			}
			// QuoteArgument wraps each path in quotes but does not escape quotes inside it, so
			// paths containing a quotation mark are refused here.
			if (Home.Text.IndexOf('"') >= 0 || KeyFile.Text.IndexOf('"') >= 0)
			{
				MessageBox.Show(this, "Paths must not contain quotation marks", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// For example, a home of C:\keys\ becomes "C:\keys\\" on the command line, so the
			// trailing backslash is not read as escaping the closing quote.
			string arguments = "--homedir " + QuoteArgument(Home.Text) + " --import " + QuoteArgument(KeyFile.Text);
			System.Diagnostics.Process keyAdd = new System.Diagnostics.Process();
			keyAdd.StartInfo.FileName = Exec.Text;
			keyAdd.StartInfo.Arguments = arguments;
			// Without the shell, FileName must be the executable itself rather than a document or
			// file association.
			keyAdd.StartInfo.UseShellExecute = false;
			try
			{
				keyAdd.Start();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, "Failed to add key >> " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Waits on the UI thread, so the dialog does not respond until the import process
			// exits; a non-zero exit code is the only failure that is reported.
			keyAdd.WaitForExit();
			if( keyAdd.ExitCode != 0 )
			{
				MessageBox.Show(this, "Failed to add key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			keyAdd.Dispose();
		}

		/// <summary>
		/// Adds one backslash when the value ends in a backslash, then wraps the value in double
		/// quotes; inner quotes are not changed.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (value.EndsWith("\\")) value += "\\";
			return "\"" + value + "\"";
		}

		private void buttonFolderDumpArchive_Click(object sender, System.EventArgs e)
		{
			if (FolderBrowser.ShowDialog() == DialogResult.OK)
			{
				ultraTextEditFolderDumpArchive.Text = FolderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// Also fires when rbTimout is unchecked because the other method was chosen, so this
		/// handler alone keeps the timeout editor's Enabled state in step with both buttons.
		/// </summary>
		private void rbTimout_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbTimout.Checked)
			{
				ultraTextEditorFileProcessingTimeout.Enabled = true;
			}
			else
			{
				ultraTextEditorFileProcessingTimeout.Enabled = false;
			}

		}

		/// <summary>
		/// Switching to Default saves the current text before replacing it. For example, Custom
		/// "&lt;p/&gt;" goes to Default, where the fixed list is shown, and back to Custom brings
		/// "&lt;p/&gt;" back.
		/// </summary>
		private void osParameters_ValueChanged(object sender, System.EventArgs e)
		{
			if (osParameters.Value.ToString() == "Custom")
			{
				StoredProcedureParameters.Text = tempCustomParameters;
				StoredProcedureParameters.Enabled = true;
				neDebugLevel.Enabled = true;
			}
			else
			{
				tempCustomParameters = StoredProcedureParameters.Text;
				StoredProcedureParameters.Text = "@fileName nvarchar, @fileCreationDate DateTime, @status bit OUTPUT";
				StoredProcedureParameters.Enabled = false;
				neDebugLevel.Enabled = false;
			}
		}
	}
}
