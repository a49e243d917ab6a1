/*
 * Provides a modal dialog that edits the attributes and inner text of one XML node. The
 * constructor stores the node. On load, the form seeds default attributes if the node has none. It
 * then copies each attribute into its control through GetAttribValue, with the PGP section
 * restored by ImportPGPNodes. Pressing Ok writes the controls back through ChangeAttribValue and
 * ExportPGPNodes, stores the watched folder as the node's inner text, and sets DialogResult only
 * when every check passes. The radio buttons, the log-to-database checkbox and the parameter
 * option set show, hide or swap dependent controls. AddKey runs the chosen executable to import a
 * key file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using System.Xml;
using System.Runtime;

namespace ConfigBuilder
{
	/// <summary>
	/// FTP dialog.
	/// </summary>
	public class FtpSettingsForm : Form
	{
		private Infragistics.Win.Misc.UltraButton CancelBtn;
        private Infragistics.Win.Misc.UltraButton OkBtn;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxThreads;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor LogInfo;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor NameTE;
        private System.Windows.Forms.Label label14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToWatch;
        private System.Windows.Forms.Label label13;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor NullDiscard;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor AbortOnError;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor RecvQueueLength;
        private System.Windows.Forms.Label label11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor XoffCharacter;
        private System.Windows.Forms.Label label10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor XonCharacter;
        private System.Windows.Forms.Label label9;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ErrorCharacter;
        private System.Windows.Forms.Label label8;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ErrorReplacement;
        private System.Windows.Forms.ComboBox Handshake;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox parity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox StopBits;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox DataBits;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox LineSpeed;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox PortNo;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor User;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Host;
        private System.Windows.Forms.Label label20;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Password;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor Port;
        private System.ComponentModel.Container components;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SSL;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet PassiveMode;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Windows.Forms.Button OpenExec;
        private System.Windows.Forms.Label ExecLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Exec;
        private System.Windows.Forms.GroupBox gbProcess;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.RadioButton rbDecrypt;
        private System.Windows.Forms.RadioButton rbEncrypt;
        private System.Windows.Forms.Label KeyPassLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyPass;
        private System.Windows.Forms.OpenFileDialog FileBrowser;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowser;
        private System.Windows.Forms.Button BrowseHome;
        private System.Windows.Forms.Label HomeLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Home;
        private System.Windows.Forms.Label ConfirmPassLb;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ConfirmPass;
        private System.Windows.Forms.GroupBox GBKeyFileAdd;
        private System.Windows.Forms.Button AddKey;
        private System.Windows.Forms.Button OpenKeyFile;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor KeyFile;
        private System.Windows.Forms.Label KeyFileLb;
        private System.Windows.Forms.Label label19;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FileFilter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor DestinationDir;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor FailedFolder;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel pLogToDB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ConnectionString;
        private System.Windows.Forms.Label label22;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor StoredProcedureName;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox cbLogToDB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor StoredProcedureParameters;
        private System.Windows.Forms.Label label24;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osParameters;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor neDebugLevel;
        private System.Windows.Forms.Label label25;
        /// <summary>
        /// The node being edited. The form changes it in place, so the caller sees every edit on
        /// this same node after the dialog closes. Attributes written before a failed Ok check also
        /// stay on the node.
        /// </summary>
        public XmlNode baseXmlElement;
        /// <summary>
        /// Holds the custom stored-procedure parameter text while the Default option shows its
        /// fixed signature. osParameters_ValueChanged puts this text back when Custom is chosen
        /// again.
        /// </summary>
        private string tempCustomParameters = "";

		/// <summary>
		/// Takes the node to edit; nothing is read from it until the Load event fires.
		/// </summary>
		public FtpSettingsForm(XmlNode baseXmlElement)
		{
			// Builds the controls first, so the Load handler can fill them from the node.
			InitializeComponent();
            this.baseXmlElement = baseXmlElement;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label1 = new System.Windows.Forms.Label();
            this.MaxThreads = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.LogInfo = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pLogToDB = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.neDebugLevel = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.StoredProcedureParameters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label24 = new System.Windows.Forms.Label();
            this.osParameters = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ConnectionString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label22 = new System.Windows.Forms.Label();
            this.StoredProcedureName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label23 = new System.Windows.Forms.Label();
            this.cbLogToDB = new System.Windows.Forms.CheckBox();
            this.DestinationDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label18 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.FailedFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label19 = new System.Windows.Forms.Label();
            this.FileFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.NameTE = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label14 = new System.Windows.Forms.Label();
            this.FolderToWatch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.NullDiscard = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.AbortOnError = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.RecvQueueLength = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label11 = new System.Windows.Forms.Label();
            this.XoffCharacter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label10 = new System.Windows.Forms.Label();
            this.XonCharacter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label9 = new System.Windows.Forms.Label();
            this.ErrorCharacter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label8 = new System.Windows.Forms.Label();
            this.ErrorReplacement = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.Handshake = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.parity = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.StopBits = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.DataBits = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.LineSpeed = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PortNo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label21 = new System.Windows.Forms.Label();
            this.SSL = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.PassiveMode = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.Port = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label20 = new System.Windows.Forms.Label();
            this.Password = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label17 = new System.Windows.Forms.Label();
            this.User = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.Host = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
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
            this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.FileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.FolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogInfo)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.pLogToDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neDebugLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StoredProcedureParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DestinationDir)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NullDiscard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AbortOnError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecvQueueLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XoffCharacter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XonCharacter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorCharacter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorReplacement)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SSL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PassiveMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.User)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Host)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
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
            this.ultraTabPageControl1.Size = new System.Drawing.Size(508, 290);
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
            this.ultraTabPageControl2.Controls.Add(this.pLogToDB);
            this.ultraTabPageControl2.Controls.Add(this.cbLogToDB);
            this.ultraTabPageControl2.Controls.Add(this.DestinationDir);
            this.ultraTabPageControl2.Controls.Add(this.label18);
            this.ultraTabPageControl2.Controls.Add(this.label12);
            this.ultraTabPageControl2.Controls.Add(this.FailedFolder);
            this.ultraTabPageControl2.Controls.Add(this.label19);
            this.ultraTabPageControl2.Controls.Add(this.FileFilter);
            this.ultraTabPageControl2.Controls.Add(this.NameTE);
            this.ultraTabPageControl2.Controls.Add(this.label14);
            this.ultraTabPageControl2.Controls.Add(this.FolderToWatch);
            this.ultraTabPageControl2.Controls.Add(this.label13);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(508, 301);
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
            this.pLogToDB.Controls.Add(this.label22);
            this.pLogToDB.Controls.Add(this.StoredProcedureName);
            this.pLogToDB.Controls.Add(this.label23);
            this.pLogToDB.Location = new System.Drawing.Point(6, 156);
            this.pLogToDB.Name = "pLogToDB";
            this.pLogToDB.Size = new System.Drawing.Size(496, 142);
            this.pLogToDB.TabIndex = 26;
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Location = new System.Drawing.Point(8, 115);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(79, 16);
            this.label25.TabIndex = 40;
            this.label25.Text = "Debug Level";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // neDebugLevel
            // 
            this.neDebugLevel.Location = new System.Drawing.Point(129, 115);
            this.neDebugLevel.MaskInput = "n";
            this.neDebugLevel.MaxValue = 5;
            this.neDebugLevel.MinValue = 0;
            this.neDebugLevel.Name = "neDebugLevel";
            this.neDebugLevel.PromptChar = ' ';
            this.neDebugLevel.Size = new System.Drawing.Size(46, 21);
            this.neDebugLevel.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.neDebugLevel.TabIndex = 4;
            this.neDebugLevel.Value = 1;
            // 
            // StoredProcedureParameters
            // 
            this.StoredProcedureParameters.Location = new System.Drawing.Point(11, 86);
            this.StoredProcedureParameters.MaxLength = 32000;
            this.StoredProcedureParameters.Name = "StoredProcedureParameters";
            this.StoredProcedureParameters.Size = new System.Drawing.Size(477, 21);
            this.StoredProcedureParameters.TabIndex = 3;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Location = new System.Drawing.Point(8, 60);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(79, 16);
            this.label24.TabIndex = 37;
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
            this.osParameters.Location = new System.Drawing.Point(108, 64);
            this.osParameters.Name = "osParameters";
            this.osParameters.Size = new System.Drawing.Size(382, 20);
            this.osParameters.TabIndex = 2;
            this.osParameters.Text = "Default";
            this.osParameters.ValueChanged += new System.EventHandler(this.osParameters_ValueChanged);
            // 
            // ConnectionString
            // 
            this.ConnectionString.Location = new System.Drawing.Point(129, 32);
            this.ConnectionString.MaxLength = 32000;
            this.ConnectionString.Name = "ConnectionString";
            this.ConnectionString.Size = new System.Drawing.Size(359, 21);
            this.ConnectionString.TabIndex = 1;
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Location = new System.Drawing.Point(8, 32);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(152, 16);
            this.label22.TabIndex = 31;
            this.label22.Text = "Connection string";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StoredProcedureName
            // 
            this.StoredProcedureName.Location = new System.Drawing.Point(129, 8);
            this.StoredProcedureName.MaxLength = 32000;
            this.StoredProcedureName.Name = "StoredProcedureName";
            this.StoredProcedureName.Size = new System.Drawing.Size(359, 21);
            this.StoredProcedureName.TabIndex = 0;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Location = new System.Drawing.Point(8, 8);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(152, 16);
            this.label23.TabIndex = 29;
            this.label23.Text = "Stored procedure name";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLogToDB
            // 
            this.cbLogToDB.BackColor = System.Drawing.Color.Transparent;
            this.cbLogToDB.Location = new System.Drawing.Point(11, 133);
            this.cbLogToDB.Name = "cbLogToDB";
            this.cbLogToDB.Size = new System.Drawing.Size(360, 24);
            this.cbLogToDB.TabIndex = 5;
            this.cbLogToDB.Text = "Log to database (execute stored procedure)";
            this.cbLogToDB.UseVisualStyleBackColor = false;
            this.cbLogToDB.CheckedChanged += new System.EventHandler(this.cbLogToDB_CheckedChanged);
            // 
            // DestinationDir
            // 
            this.DestinationDir.Location = new System.Drawing.Point(112, 80);
            this.DestinationDir.Name = "DestinationDir";
            this.DestinationDir.Size = new System.Drawing.Size(384, 21);
            this.DestinationDir.TabIndex = 3;
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(8, 84);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(112, 16);
            this.label18.TabIndex = 14;
            this.label18.Text = "Destination Directory";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(8, 60);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(104, 16);
            this.label12.TabIndex = 13;
            this.label12.Text = "Failed folder";
            // 
            // FailedFolder
            // 
            this.FailedFolder.Location = new System.Drawing.Point(112, 56);
            this.FailedFolder.Name = "FailedFolder";
            this.FailedFolder.Size = new System.Drawing.Size(384, 21);
            this.FailedFolder.TabIndex = 2;
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(8, 108);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 16);
            this.label19.TabIndex = 11;
            this.label19.Text = "Filter";
            // 
            // FileFilter
            // 
            this.FileFilter.Location = new System.Drawing.Point(112, 104);
            this.FileFilter.Name = "FileFilter";
            this.FileFilter.Size = new System.Drawing.Size(384, 21);
            this.FileFilter.TabIndex = 4;
            this.FileFilter.Text = "*.*";
            // 
            // NameTE
            // 
            this.NameTE.Location = new System.Drawing.Point(112, 8);
            this.NameTE.Name = "NameTE";
            this.NameTE.Size = new System.Drawing.Size(384, 21);
            this.NameTE.TabIndex = 0;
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
            this.FolderToWatch.Location = new System.Drawing.Point(112, 32);
            this.FolderToWatch.Name = "FolderToWatch";
            this.FolderToWatch.Size = new System.Drawing.Size(384, 21);
            this.FolderToWatch.TabIndex = 1;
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
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.NullDiscard);
            this.ultraTabPageControl3.Controls.Add(this.AbortOnError);
            this.ultraTabPageControl3.Controls.Add(this.RecvQueueLength);
            this.ultraTabPageControl3.Controls.Add(this.label11);
            this.ultraTabPageControl3.Controls.Add(this.XoffCharacter);
            this.ultraTabPageControl3.Controls.Add(this.label10);
            this.ultraTabPageControl3.Controls.Add(this.XonCharacter);
            this.ultraTabPageControl3.Controls.Add(this.label9);
            this.ultraTabPageControl3.Controls.Add(this.ErrorCharacter);
            this.ultraTabPageControl3.Controls.Add(this.label8);
            this.ultraTabPageControl3.Controls.Add(this.ErrorReplacement);
            this.ultraTabPageControl3.Controls.Add(this.Handshake);
            this.ultraTabPageControl3.Controls.Add(this.label7);
            this.ultraTabPageControl3.Controls.Add(this.parity);
            this.ultraTabPageControl3.Controls.Add(this.label6);
            this.ultraTabPageControl3.Controls.Add(this.StopBits);
            this.ultraTabPageControl3.Controls.Add(this.label5);
            this.ultraTabPageControl3.Controls.Add(this.DataBits);
            this.ultraTabPageControl3.Controls.Add(this.label4);
            this.ultraTabPageControl3.Controls.Add(this.LineSpeed);
            this.ultraTabPageControl3.Controls.Add(this.label3);
            this.ultraTabPageControl3.Controls.Add(this.PortNo);
            this.ultraTabPageControl3.Controls.Add(this.label2);
            this.ultraTabPageControl3.Enabled = false;
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(508, 290);
            // 
            // NullDiscard
            // 
            this.NullDiscard.BackColor = System.Drawing.Color.Transparent;
            this.NullDiscard.BackColorInternal = System.Drawing.Color.Transparent;
            this.NullDiscard.Location = new System.Drawing.Point(8, 168);
            this.NullDiscard.Name = "NullDiscard";
            this.NullDiscard.Size = new System.Drawing.Size(224, 20);
            this.NullDiscard.TabIndex = 22;
            this.NullDiscard.Text = "Discard null values";
            // 
            // AbortOnError
            // 
            this.AbortOnError.BackColor = System.Drawing.Color.Transparent;
            this.AbortOnError.BackColorInternal = System.Drawing.Color.Transparent;
            this.AbortOnError.Location = new System.Drawing.Point(240, 128);
            this.AbortOnError.Name = "AbortOnError";
            this.AbortOnError.Size = new System.Drawing.Size(224, 20);
            this.AbortOnError.TabIndex = 21;
            this.AbortOnError.Text = "Abort on Error";
            // 
            // RecvQueueLength
            // 
            this.RecvQueueLength.Location = new System.Drawing.Point(112, 128);
            this.RecvQueueLength.MaxValue = 255;
            this.RecvQueueLength.MinValue = 0;
            this.RecvQueueLength.Name = "RecvQueueLength";
            this.RecvQueueLength.NullText = "0";
            this.RecvQueueLength.PromptChar = ' ';
            this.RecvQueueLength.Size = new System.Drawing.Size(120, 21);
            this.RecvQueueLength.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(8, 128);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 32);
            this.label11.TabIndex = 19;
            this.label11.Text = "Receive Queue Length";
            // 
            // XoffCharacter
            // 
            this.XoffCharacter.Location = new System.Drawing.Point(344, 102);
            this.XoffCharacter.MaxLength = 1;
            this.XoffCharacter.Name = "XoffCharacter";
            this.XoffCharacter.Size = new System.Drawing.Size(120, 21);
            this.XoffCharacter.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(240, 104);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(96, 16);
            this.label10.TabIndex = 17;
            this.label10.Text = "Xoff character";
            // 
            // XonCharacter
            // 
            this.XonCharacter.Location = new System.Drawing.Point(112, 102);
            this.XonCharacter.MaxLength = 1;
            this.XonCharacter.Name = "XonCharacter";
            this.XonCharacter.Size = new System.Drawing.Size(120, 21);
            this.XonCharacter.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(8, 104);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 16);
            this.label9.TabIndex = 15;
            this.label9.Text = "Xon character";
            // 
            // ErrorCharacter
            // 
            this.ErrorCharacter.Location = new System.Drawing.Point(344, 80);
            this.ErrorCharacter.MaxLength = 1;
            this.ErrorCharacter.Name = "ErrorCharacter";
            this.ErrorCharacter.Size = new System.Drawing.Size(120, 21);
            this.ErrorCharacter.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(240, 82);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 16);
            this.label8.TabIndex = 13;
            this.label8.Text = "Error character";
            // 
            // ErrorReplacement
            // 
            this.ErrorReplacement.BackColor = System.Drawing.Color.Transparent;
            this.ErrorReplacement.BackColorInternal = System.Drawing.Color.Transparent;
            this.ErrorReplacement.Location = new System.Drawing.Point(8, 80);
            this.ErrorReplacement.Name = "ErrorReplacement";
            this.ErrorReplacement.Size = new System.Drawing.Size(224, 20);
            this.ErrorReplacement.TabIndex = 12;
            this.ErrorReplacement.Text = "Error Replacement";
            // 
            // Handshake
            // 
            this.Handshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Handshake.Items.AddRange(new object[] {
            "CtsRts",
            "DsrDtr",
            "None",
            "XonXoff"});
            this.Handshake.Location = new System.Drawing.Point(344, 54);
            this.Handshake.Name = "Handshake";
            this.Handshake.Size = new System.Drawing.Size(121, 21);
            this.Handshake.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(240, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 16);
            this.label7.TabIndex = 10;
            this.label7.Text = "Handshake";
            // 
            // parity
            // 
            this.parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parity.Items.AddRange(new object[] {
            "Even",
            "Mark",
            "None",
            "Odd",
            "Space"});
            this.parity.Location = new System.Drawing.Point(112, 54);
            this.parity.Name = "parity";
            this.parity.Size = new System.Drawing.Size(121, 21);
            this.parity.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(8, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 16);
            this.label6.TabIndex = 8;
            this.label6.Text = "Parity";
            // 
            // StopBits
            // 
            this.StopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopBits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.StopBits.Location = new System.Drawing.Point(344, 30);
            this.StopBits.Name = "StopBits";
            this.StopBits.Size = new System.Drawing.Size(121, 21);
            this.StopBits.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(240, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 16);
            this.label5.TabIndex = 6;
            this.label5.Text = "Stop bits";
            // 
            // DataBits
            // 
            this.DataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DataBits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.DataBits.Location = new System.Drawing.Point(112, 30);
            this.DataBits.Name = "DataBits";
            this.DataBits.Size = new System.Drawing.Size(121, 21);
            this.DataBits.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(8, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Data bits";
            // 
            // LineSpeed
            // 
            this.LineSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LineSpeed.Items.AddRange(new object[] {
            "110",
            "300",
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200",
            "128000",
            "256000"});
            this.LineSpeed.Location = new System.Drawing.Point(344, 6);
            this.LineSpeed.Name = "LineSpeed";
            this.LineSpeed.Size = new System.Drawing.Size(121, 21);
            this.LineSpeed.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(240, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Line speed (b/s)";
            // 
            // PortNo
            // 
            this.PortNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortNo.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.PortNo.Location = new System.Drawing.Point(112, 6);
            this.PortNo.Name = "PortNo";
            this.PortNo.Size = new System.Drawing.Size(121, 21);
            this.PortNo.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Port number";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.label21);
            this.ultraTabPageControl4.Controls.Add(this.SSL);
            this.ultraTabPageControl4.Controls.Add(this.PassiveMode);
            this.ultraTabPageControl4.Controls.Add(this.Port);
            this.ultraTabPageControl4.Controls.Add(this.label20);
            this.ultraTabPageControl4.Controls.Add(this.Password);
            this.ultraTabPageControl4.Controls.Add(this.label17);
            this.ultraTabPageControl4.Controls.Add(this.User);
            this.ultraTabPageControl4.Controls.Add(this.label16);
            this.ultraTabPageControl4.Controls.Add(this.label15);
            this.ultraTabPageControl4.Controls.Add(this.Host);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(508, 301);
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(8, 87);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(84, 16);
            this.label21.TabIndex = 18;
            this.label21.Text = "Transfer mode";
            // 
            // SSL
            // 
            this.SSL.BackColor = System.Drawing.Color.Transparent;
            this.SSL.BackColorInternal = System.Drawing.Color.Transparent;
            this.SSL.Location = new System.Drawing.Point(11, 106);
            this.SSL.Name = "SSL";
            this.SSL.Size = new System.Drawing.Size(224, 20);
            this.SSL.TabIndex = 5;
            this.SSL.Text = "SSL";
            // 
            // PassiveMode
            // 
            this.PassiveMode.BackColor = System.Drawing.Color.Transparent;
            this.PassiveMode.BackColorInternal = System.Drawing.Color.Transparent;
            this.PassiveMode.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.PassiveMode.CheckedIndex = 1;
            this.PassiveMode.ItemOrigin = new System.Drawing.Point(20, 0);
            valueListItem3.DataValue = "false";
            valueListItem3.DisplayText = "Active";
            valueListItem4.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem4.DataValue = "true";
            valueListItem4.DisplayText = "Passive";
            this.PassiveMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.PassiveMode.Location = new System.Drawing.Point(98, 85);
            this.PassiveMode.Name = "PassiveMode";
            this.PassiveMode.Size = new System.Drawing.Size(224, 20);
            this.PassiveMode.TabIndex = 4;
            this.PassiveMode.Text = "Passive";
            // 
            // Port
            // 
            this.Port.Location = new System.Drawing.Point(120, 32);
            this.Port.MaskInput = "nnnnnnnnn";
            this.Port.MaxValue = 65535;
            this.Port.MinValue = 1;
            this.Port.Name = "Port";
            this.Port.PromptChar = ' ';
            this.Port.Size = new System.Drawing.Size(100, 21);
            this.Port.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.Port.TabIndex = 1;
            this.Port.Value = 21;
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(272, 61);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(64, 16);
            this.label20.TabIndex = 15;
            this.label20.Text = "Password";
            // 
            // Password
            // 
            this.Password.Location = new System.Drawing.Point(336, 56);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(160, 21);
            this.Password.TabIndex = 3;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(8, 56);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(64, 16);
            this.label17.TabIndex = 8;
            this.label17.Text = "User";
            // 
            // User
            // 
            this.User.Location = new System.Drawing.Point(120, 56);
            this.User.Name = "User";
            this.User.Size = new System.Drawing.Size(144, 21);
            this.User.TabIndex = 2;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(8, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 16);
            this.label16.TabIndex = 6;
            this.label16.Text = "Port";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(8, 8);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(112, 16);
            this.label15.TabIndex = 4;
            this.label15.Text = "Host";
            // 
            // Host
            // 
            this.Host.Location = new System.Drawing.Point(120, 8);
            this.Host.Name = "Host";
            this.Host.Size = new System.Drawing.Size(376, 21);
            this.Host.TabIndex = 0;
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.GBKeyFileAdd);
            this.ultraTabPageControl5.Controls.Add(this.ConfirmPassLb);
            this.ultraTabPageControl5.Controls.Add(this.ConfirmPass);
            this.ultraTabPageControl5.Controls.Add(this.BrowseHome);
            this.ultraTabPageControl5.Controls.Add(this.HomeLb);
            this.ultraTabPageControl5.Controls.Add(this.Home);
            this.ultraTabPageControl5.Controls.Add(this.OpenExec);
            this.ultraTabPageControl5.Controls.Add(this.ExecLb);
            this.ultraTabPageControl5.Controls.Add(this.Exec);
            this.ultraTabPageControl5.Controls.Add(this.gbProcess);
            this.ultraTabPageControl5.Controls.Add(this.KeyPassLb);
            this.ultraTabPageControl5.Controls.Add(this.KeyPass);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(508, 290);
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
            this.GBKeyFileAdd.TabIndex = 57;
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
            this.ConfirmPassLb.TabIndex = 56;
            this.ConfirmPassLb.Text = "Confirm Password";
            this.ConfirmPassLb.Visible = false;
            // 
            // ConfirmPass
            // 
            this.ConfirmPass.Location = new System.Drawing.Point(112, 144);
            this.ConfirmPass.Name = "ConfirmPass";
            this.ConfirmPass.PasswordChar = '*';
            this.ConfirmPass.Size = new System.Drawing.Size(296, 21);
            this.ConfirmPass.TabIndex = 55;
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
            this.CancelBtn.Location = new System.Drawing.Point(272, 341);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "&Cancel";
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(192, 341);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "&Ok";
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl5);
            this.ultraTabControl.Location = new System.Drawing.Point(8, 8);
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
            this.ultraTabControl.Size = new System.Drawing.Size(512, 327);
            this.ultraTabControl.TabIndex = 13;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Common";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Folder";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Port";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Class";
            ultraTab5.TabPage = this.ultraTabPageControl5;
            ultraTab5.Text = "PGP";
            this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
            // 
            // ultraTabSharedControlsPage
            // 
            this.ultraTabSharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(508, 301);
            // 
            // FtpSettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(530, 369);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.ultraTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FtpSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTP";
            this.Load += new System.EventHandler(this.FtpSettingsForm_Load);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogInfo)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.pLogToDB.ResumeLayout(false);
            this.pLogToDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neDebugLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StoredProcedureParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StoredProcedureName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DestinationDir)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NullDiscard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AbortOnError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecvQueueLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XoffCharacter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XonCharacter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorCharacter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorReplacement)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SSL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PassiveMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.User)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Host)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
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
        /// Fills the controls from the node. Every attribute read has a fallback default, so a node
        /// that is missing a single attribute still loads.
        /// </summary>
        private void FtpSettingsForm_Load(object sender, EventArgs e)
        {
            
        // Defaults are seeded only for a node with no attributes at all. A node that has even one
        // attribute skips this block and relies on the fallbacks passed to GetAttribValue.
        if (baseXmlElement.Attributes.Count == 0)
            {
                XmlAttribute newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("Class");
                newAttrib.Value = "FTPSender";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("Name");
                newAttrib.Value = "Folder";
                baseXmlElement.Attributes.Append(newAttrib);	

                // An empty inner text means the "Folder to watch" box starts blank, and Ok will
                // refuse to close until it is filled.
                baseXmlElement.InnerText = "";
				
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("FailedFolder");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("PassiveMode");
                newAttrib.Value = "false";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("SSL");
                newAttrib.Value = "false";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("ConnectionString");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureName");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("StoredProcedureCustomParameter");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("DebugLevel");
                newAttrib.Value = "0";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("UserName");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("Password");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("DestinationDir");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("Host");
                newAttrib.Value = "";
                baseXmlElement.Attributes.Append(newAttrib);

                newAttrib = baseXmlElement.OwnerDocument.CreateAttribute("Port");
                newAttrib.Value = "21";
                baseXmlElement.Attributes.Append(newAttrib);

                // These UI settings are set again by the connection-string and parameter checks
                // after the attributes are read.
                cbLogToDB.Checked = false;
                pLogToDB.Visible = false;
                osParameters.CheckedIndex = 0;
            }

            // A parse failure jumps to the catch and shows an error. Controls after the failing
            // line keep their designer defaults. For example, SSL="yes" makes bool.Parse throw, so
            // PassiveMode and everything after it are not loaded.
            try
            {
                LogInfo.Checked = bool.Parse(GetAttribValue(baseXmlElement, "LogInfo", "true"));
                MaxThreads.Value = int.Parse(GetAttribValue(baseXmlElement, "MaxThreads", "1"));
                FailedFolder.Text = GetAttribValue(baseXmlElement, "FailedFolder", "");
                NameTE.Text = GetAttribValue(baseXmlElement, "Name", "Folder");
                FolderToWatch.Text = baseXmlElement.InnerText;
                SSL.Checked = bool.Parse(GetAttribValue(baseXmlElement, "SSL", "false"));
                // The value must match the option items' data values "true" and "false".
                // bool.Parse("True") gives true, ToString gives "True", and ToLower turns that
                // into "true", which selects the Passive item.
                PassiveMode.Value = bool.Parse(GetAttribValue(baseXmlElement, "PassiveMode", "true")).ToString().ToLower();
                ConnectionString.Text = GetAttribValue(baseXmlElement, "ConnectionString", "");
                StoredProcedureName.Text = GetAttribValue(baseXmlElement, "StoredProcedureName", "");
                StoredProcedureParameters.Text = GetAttribValue(baseXmlElement, "StoredProcedureCustomParameter", "");
                // The stored string is handed straight to the numeric editor; the editor's range
                // is 0 to 5.
                neDebugLevel.Value = GetAttribValue(baseXmlElement, "DebugLevel", "0");
                User.Text = GetAttribValue(baseXmlElement, "UserName", "");
                Password.Text = GetAttribValue(baseXmlElement, "Password", "");
                DestinationDir.Text = GetAttribValue(baseXmlElement, "DestinationDir", "");
                Host.Text = GetAttribValue(baseXmlElement, "Host", "");
                // GetAttribValue returns the default only when the attribute is absent. If Port is
                // present but empty, int.Parse("") throws and the catch below runs.
                Port.Value = int.Parse(GetAttribValue(baseXmlElement, "Port", "21"));
                // The attribute name starts with a lowercase f; OkBtn_Click writes the same name,
                // and the two must stay in step.
                FileFilter.Text = GetAttribValue(baseXmlElement, "fileFilter", "*.*");
                // Restores the PGP radio choice and fields. It must run after the other fields,
                // since it relies on the same node already holding its values.
                ImportPGPNodes();

               

                // The database panel is shown only when both the connection string and the
                // procedure name are non-empty. OkBtn_Click blanks both when the box is unchecked,
                // which keeps this round trip consistent.
                if (ConnectionString.Text == "" || StoredProcedureName.Text == "")
                {
                    cbLogToDB.Checked = false;
                    pLogToDB.Visible = false;
                }
                else
                {
                    cbLogToDB.Checked = true;
                    pLogToDB.Visible = true;
                }

                // An empty custom parameter means the Default option was saved. The box then shows
                // the fixed signature, read-only, and the debug level is disabled.
                if (StoredProcedureParameters.Text == "")
                {
                    osParameters.CheckedIndex = 0;

                    StoredProcedureParameters.Text = "@fileName nvarchar, @fileCreationDate DateTime, @status bit OUTPUT";
                    StoredProcedureParameters.Enabled = false;
                    neDebugLevel.Enabled = false;
                }
                else
                {
                    // The text is cached before switching to Custom. If the option set raises
                    // ValueChanged, its Custom branch copies tempCustomParameters into the box, so
                    // the cache must already hold the loaded text.
                    tempCustomParameters = StoredProcedureParameters.Text;

                    osParameters.CheckedIndex = 1;
                    StoredProcedureParameters.Enabled = true;
                    neDebugLevel.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // The same message covers every parse error in the block above.
                MessageBox.Show(this, "This XML is invalid ! exception >> " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes one attribute, creating it first when it does not exist. A null value throws an
        /// exception whose message is the attribute name. OkBtn_Click catches it and shows, for
        /// example, "Host value is missing".
        /// </summary>
        private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
        {
            if (Value == null)
            {
                throw new Exception(AttribName);
            }
            // Any other failure while writing is swallowed, and the attribute keeps whatever it
            // held before.
            try
            {
                if (node.Attributes[AttribName] == null)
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
        /// Returns defaultValue only when the attribute is absent. A present but empty attribute
        /// returns "".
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
        /// Writes every control back to the node, then runs three checks: custom parameter XML,
        /// decryption password match, and folder to watch. A failed check returns without setting
        /// DialogResult, so the dialog stays open. The attributes written before that return remain
        /// on the node.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            try
            {
                ChangeAttribValue(baseXmlElement, "Name", NameTE.Text);
                ChangeAttribValue(baseXmlElement, "LogInfo", LogInfo.Checked.ToString());
                ChangeAttribValue(baseXmlElement, "MaxThreads", MaxThreads.Value.ToString());
                // The value is the selected item's data value, "true" or "false", which is the
                // form Load parses back.
                ChangeAttribValue(baseXmlElement, "PassiveMode", PassiveMode.Value.ToString());
                ChangeAttribValue(baseXmlElement, "SSL", SSL.Checked.ToString());
                ChangeAttribValue(baseXmlElement, "UserName", User.Text);
                ChangeAttribValue(baseXmlElement, "Password", Password.Text);
                ChangeAttribValue(baseXmlElement, "DestinationDir", DestinationDir.Text);
                ChangeAttribValue(baseXmlElement, "Host", Host.Text);
                ChangeAttribValue(baseXmlElement, "Port", Port.Value.ToString());
                ChangeAttribValue(baseXmlElement, "FailedFolder", FailedFolder.Text);
                ChangeAttribValue(baseXmlElement, "fileFilter", FileFilter.Text);

                // Unchecking the box saves both values empty, so the next Load shows it unchecked.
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

                // Custom parameters must be well-formed XML. For example, "<p/>" passes, but "@a
                // int" fails and stops the save here.
                if (osParameters.Value.ToString() == "Custom")
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, parsing does not fetch any external resource that the text
                    // refers to.
                    xmlDocument.XmlResolver = null;
                    try
                    {
                        xmlDocument.LoadXml(StoredProcedureParameters.Text);
                    }
                    catch
                    {
                        MessageBox.Show(this, "Custom parameter is not a valid xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    ChangeAttribValue(baseXmlElement, "StoredProcedureCustomParameter", StoredProcedureParameters.Text);
                    ChangeAttribValue(baseXmlElement, "DebugLevel", neDebugLevel.Value.ToString());
                }
                else
                {
                    // Saving empty text and debug level "0" makes the next Load select the Default
                    // option.
                    ChangeAttribValue(baseXmlElement, "StoredProcedureCustomParameter", "");
                    ChangeAttribValue(baseXmlElement, "DebugLevel", "0");
                }

                // Only fails in decryption mode, when the password and its confirmation differ.
                if (CheckPGPValues() != true)
                {
                    MessageBox.Show(this, "Invalid Password !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Both password boxes are cleared so the user must type the pair again.
					KeyPass.ResetText();
                    ConfirmPass.ResetText();
					KeyPass.Focus();
					return;
                }
                else
                {
                    // The PGP attributes are written before the folder check, so they stay on the
                    // node even if that check fails.
                    ExportPGPNodes();

                    // The watched folder is the node's inner text, not an attribute, and it must
                    // be non-empty.
                    if (FolderToWatch.Text != "")
                    {
                        baseXmlElement.InnerText = FolderToWatch.Text;
                    }
                    else
                    {
                        MessageBox.Show(this, "'Folder to watch' must be set !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
			}
            catch (Exception ex)
            {
                // For the null-value exception from ChangeAttribValue, the message is the
                // attribute name, giving text such as "Name value is missing".
                MessageBox.Show(this, ex.Message + " value is missing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
			// Reached only when no check returned early; setting the result closes the modal form
			// with OK.
			DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Fires for both checking and unchecking, so the Checked test keeps an unchecked button
        /// from hiding anything.
        /// </summary>
        private void rbNone_CheckedChanged(object sender, EventArgs e)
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
        /// Decryption mode treats the key box as a masked password and shows the confirmation box.
        /// Switching to this mode clears both entries.
        /// </summary>
        private void rbDecrypt_CheckedChanged(object sender, EventArgs e)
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
                // ResetText clears any earlier value. This is why ImportPGPNodes checks the radio
                // button before it fills the text boxes.
                KeyPass.ResetText();
                KeyPass.PasswordChar = '*';
                ConfirmPassLb.Visible = true;
                ConfirmPass.Visible = true;
                ConfirmPass.ResetText();
                GBKeyFileAdd.Visible = true;
            }
        }

        /// <summary>
        /// Encryption mode shows the key box unmasked as a user ID and hides the confirmation,
        /// which CheckPGPValues ignores in this mode.
        /// </summary>
        private void rbEncrypt_CheckedChanged(object sender, EventArgs e)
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
        /// Shares FileBrowser with OpenKeyFile_Click; the field changes only when the user confirms
        /// the dialog.
        /// </summary>
        private void OpenExec_Click(object sender, EventArgs e)
        {
            if (FileBrowser.ShowDialog() == DialogResult.OK)
            {
                Exec.Text = FileBrowser.FileName;
            }
        }

        private void BrowseHome_Click(object sender, EventArgs e)
        {
            if (FolderBrowser.ShowDialog() == DialogResult.OK)
            {
                Home.Text = FolderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Only decryption needs the two password entries to match. Two empty boxes also count as a
        /// match.
        /// </summary>
        private bool CheckPGPValues()
        {
            if (rbDecrypt.Checked == true)
            {
                if (KeyPass.Text == ConfirmPass.Text)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Writes the chosen process and its fields. For None only Process is written, and any
        /// PGPExe, PGPHome or KeyPass attributes already on the node are left as they were.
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
        /// Checking rbNone first resets the PGP controls to hidden. Any Process value other than
        /// "Encryption" or "Decryption" leaves None selected.
        /// </summary>
        private void ImportPGPNodes()
        {
            rbNone.Checked = true;

            if (GetAttribValue(baseXmlElement, "Process", "None") == "Encryption")
            {
                // The radio button is checked before the text boxes are filled, because its
                // handler calls ResetText on KeyPass.
                rbEncrypt.Checked = true;
                Exec.Text = GetAttribValue(baseXmlElement, "PGPExe","");
                Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
                KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
            }
            else if (GetAttribValue(baseXmlElement, "Process", "None") == "Decryption")
            {
                rbDecrypt.Checked = true;
                Exec.Text = GetAttribValue(baseXmlElement, "PGPExe", "");
                Home.Text = GetAttribValue(baseXmlElement, "PGPHome", "");
                KeyPass.Text = GetAttribValue(baseXmlElement, "KeyPass", "");
                // Copying the stored password into the confirmation lets Ok pass CheckPGPValues
                // without the user retyping it.
                ConfirmPass.Text = KeyPass.Text;
            }
        }

        /// <summary>
        /// Only toggles the panel's visibility; the panel's text is kept, and OkBtn_Click decides
        /// what is saved.
        /// </summary>
        private void cbLogToDB_CheckedChanged(object sender, EventArgs e)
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

        private void OpenKeyFile_Click(object sender, EventArgs e)
        {
            if (FileBrowser.ShowDialog() == DialogResult.OK)
            {
                KeyFile.Text = FileBrowser.FileName;
            }
        }

        /// <summary>
        /// Wraps one value in double quotes for a Windows command line. Embedded quotes are
        /// removed, and trailing backslashes are doubled so the closing quote is not escaped. For
        /// example, C:\keys\ has one trailing backslash and becomes "C:\keys\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string cleaned = (value ?? "").Replace("\"", "");
            // The count of trailing backslashes is the length lost by trimming them; for "a\\"
            // that is 3 minus 1, which is 2.
            int trailingBackslashes = cleaned.Length - cleaned.TrimEnd('\\').Length;
            return "\"" + cleaned + new string('\\', trailingBackslashes) + "\"";
        }

        /// <summary>
        /// Runs the chosen executable to import KeyFile into the Home directory. It checks that all
        /// three paths are filled, in order, and focuses the first empty one.
        /// </summary>
        private void AddKey_Click(object sender, EventArgs e)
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

            // Both paths go through QuoteArgument, so spaces and trailing backslashes survive the
            // command-line split.
            string cmd = "--homedir " + QuoteArgument(Home.Text) + " --import " + QuoteArgument(KeyFile.Text);
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = Exec.Text;
            p.StartInfo.Arguments = cmd;
           
            // Starts the executable directly rather than through the shell, so FileName must point
            // to a program.
            p.StartInfo.UseShellExecute = false;

            try
            {
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to add key >> " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Blocks the form until the import process ends.
            p.WaitForExit();
            // Any non-zero exit code is reported as a failure, without further detail.
            if (p.ExitCode != 0)
            {
                MessageBox.Show(this, "Failed to add key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            p.Dispose();
        }

        /// <summary>
        /// Swaps the parameter text between the cached custom value and the fixed default
        /// signature. For example, "&lt;x/&gt;" typed under Custom is cached when Default is picked
        /// and restored when Custom is picked again.
        /// </summary>
        private void osParameters_ValueChanged(object sender, EventArgs e)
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
