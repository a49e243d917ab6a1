/*
 * Shows a modal dialog that edits one XmlNode in place, keeping settings as attributes and the
 * watched folder path as the node's inner text. On load, an element with no attributes gets
 * default attributes, and then the attributes and text fill the controls, with the PGP part
 * handled by ImportPGPNodes. OK writes each control back through ChangeAttribValue, checks the PGP
 * fields, runs ExportPGPNodes and stores the folder, setting DialogResult only if nothing failed.
 * Writes happen one at a time, so attributes written before a failing step stay on the node. The
 * radio buttons show or hide the PGP controls, and AddKey runs the chosen executable to import a
 * key file, waiting for it to finish.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing the XML settings of an archive folder watcher.
	/// </summary>
	public class Archive : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Limited to 1 to 100 by InitializeComponent, and saved as the MaxThreads attribute.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor MaxThreads;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor LogInfo;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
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
		private System.Windows.Forms.Label label12;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OkBtn;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FolderToWatch;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The node being edited, given to the constructor; every read and write in this form goes
		/// straight to it, so the caller's document changes without any copy.
		/// </summary>
		public System.Xml.XmlNode baseXmlElement;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FailedFolder;
		private System.Windows.Forms.Label label15;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor DestinationProcess;
		private System.Windows.Forms.Label label16;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ConnectionString;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor NameTE;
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
		/// Bound to the CreateOCR attribute, which is read with a default of "false" and saved as
		/// "True" or "False".
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucrPerformOCR;

		#region constrctor

		//***************************************************************************
		// Constructor, sets up <code>Form</code> with the XML element that will be
		// modified
		//***************************************************************************

		public Archive(System.Xml.XmlNode baseXmlElement)
		{
			// Must run first: it creates every control and wires the Load and click handlers, and
			// the Load handler reads baseXmlElement.
			InitializeComponent();

			//Copy the arguments into local member
			this.baseXmlElement = baseXmlElement;
		}

		#endregion

		#region supporting functions


		//*******************************************************************************
		// Sets the value of the named attribute on the XmlNode, creating it if needed.
		// An empty value throws an exception carrying the attribute name.
		//*******************************************************************************

		private void ChangeAttribValue(System.Xml.XmlNode node, string AttribName, string Value)
		{			
			// An empty value is rejected with the attribute name as the exception message;
			// OkBtn_Click turns this into text such as "Name value is missing".
			if (Value == "")
			{
				throw new System.Exception(AttribName);
			}

			// Any failure while adding or setting the attribute is swallowed, so only the
			// empty-value case reaches the caller.
			try
			{
				//if the attribute doesn't already exist continue
				if (node.Attributes[AttribName] == null)
				{
					// The attribute is created by the node's own document, because an XmlAttribute
					// from another document can't be appended.
					node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
				}

				//Set its value plus at this point its what we need
				node.Attributes[AttribName].Value = Value;
			}
			catch
			{} //If the attribute doesn't exist nothing we can really do right now
		}
		//*******************************************************************************


		//*******************************************************************************
		//returns the attribute value in case it does not exists defaultValue is sent
		//instead of null
		//*******************************************************************************
		private string GetAttribValue(System.Xml.XmlNode node, string AttribName, string defaultValue)
		{
			// Only an absent attribute gives the default; an attribute that is present but empty
			// returns "". Example: no CreateOCR attribute gives "false".
			if (node.Attributes[AttribName]==null) return defaultValue;
			return node.Attributes[AttribName].Value;
		}

		//*******************************************************************************
		// Wraps a value in quotes for a process command line, so it stays one argument.
		//*******************************************************************************
		private static string QuoteArgument(string value)
		{
			// Strips every double quote, then doubles any trailing backslashes so they don't
			// escape the closing quote under the usual Windows argument rules. Example: C:\keys\
			// trims to C:\keys with one backslash removed, gets two back, and is returned as
			// "C:\keys\\", which parses as C:\keys\.
			string clean = value.Replace("\"", "");
			string trimmed = clean.TrimEnd('\\');
			clean = trimmed + new string('\\', (clean.Length - trimmed.Length) * 2);
			return "\"" + clean + "\"";
		}
		#endregion

		#region Dispose & InitializeComponent

		//**************************************************************************
		// Clean up any resources being used.
		//**************************************************************************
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

		/// <summary>
		/// Builds five tabs: Common, Folder, Port, Class and PGP. Pages other than the first start
		/// at -10000 until selected, the Port page is disabled, and the PGP detail controls start
		/// hidden with rbNone checked.
		/// </summary>
		private void InitializeComponent()
		{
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
			this.label17 = new System.Windows.Forms.Label();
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
			this.label16 = new System.Windows.Forms.Label();
			this.ConnectionString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label15 = new System.Windows.Forms.Label();
			this.DestinationProcess = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label12 = new System.Windows.Forms.Label();
			this.FailedFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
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
			this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OkBtn = new Infragistics.Win.Misc.UltraButton();
			this.FileBrowser = new System.Windows.Forms.OpenFileDialog();
			this.FolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.ucrPerformOCR = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).BeginInit();
			this.ultraTabPageControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.RecvQueueLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.XoffCharacter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.XonCharacter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorCharacter)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DestinationProcess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).BeginInit();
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
			this.ultraTabPageControl1.Controls.Add(this.ucrPerformOCR);
			this.ultraTabPageControl1.Controls.Add(this.label1);
			this.ultraTabPageControl1.Controls.Add(this.MaxThreads);
			this.ultraTabPageControl1.Controls.Add(this.LogInfo);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(508, 270);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(13, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Maximum threads";
			// 
			// MaxThreads
			// 
			this.MaxThreads.Location = new System.Drawing.Point(109, 66);
			this.MaxThreads.MaskInput = "nnnnnnnnn";
			this.MaxThreads.MaxValue = ((object)(100));
			this.MaxThreads.MinValue = ((object)(1));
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
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(508, 270);
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.Transparent;
			this.label17.Location = new System.Drawing.Point(8, 56);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(96, 16);
			this.label17.TabIndex = 9;
			this.label17.Text = "Filter";
			// 
			// FileFilter
			// 
			this.FileFilter.Location = new System.Drawing.Point(112, 56);
			this.FileFilter.Name = "FileFilter";
			this.FileFilter.Size = new System.Drawing.Size(384, 21);
			this.FileFilter.TabIndex = 8;
			this.FileFilter.Text = "*.*";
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
			this.ultraTabPageControl3.Size = new System.Drawing.Size(508, 270);
			// 
			// NullDiscard
			// 
			this.NullDiscard.BackColor = System.Drawing.Color.Transparent;
			this.NullDiscard.Location = new System.Drawing.Point(8, 168);
			this.NullDiscard.Name = "NullDiscard";
			this.NullDiscard.Size = new System.Drawing.Size(224, 20);
			this.NullDiscard.TabIndex = 22;
			this.NullDiscard.Text = "Discard null values";
			// 
			// AbortOnError
			// 
			this.AbortOnError.BackColor = System.Drawing.Color.Transparent;
			this.AbortOnError.Location = new System.Drawing.Point(240, 128);
			this.AbortOnError.Name = "AbortOnError";
			this.AbortOnError.Size = new System.Drawing.Size(224, 20);
			this.AbortOnError.TabIndex = 21;
			this.AbortOnError.Text = "Abort on Error";
			// 
			// RecvQueueLength
			// 
			this.RecvQueueLength.Location = new System.Drawing.Point(112, 128);
			this.RecvQueueLength.MaxValue = ((object)(255));
			this.RecvQueueLength.MinValue = ((object)(0));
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
			this.ultraTabPageControl4.Controls.Add(this.label16);
			this.ultraTabPageControl4.Controls.Add(this.ConnectionString);
			this.ultraTabPageControl4.Controls.Add(this.label15);
			this.ultraTabPageControl4.Controls.Add(this.DestinationProcess);
			this.ultraTabPageControl4.Controls.Add(this.label12);
			this.ultraTabPageControl4.Controls.Add(this.FailedFolder);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(508, 270);
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Location = new System.Drawing.Point(8, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 16);
			this.label16.TabIndex = 6;
			this.label16.Text = "Connection string";
			// 
			// ConnectionString
			// 
			this.ConnectionString.Location = new System.Drawing.Point(120, 56);
			this.ConnectionString.Name = "ConnectionString";
			this.ConnectionString.Size = new System.Drawing.Size(376, 21);
			this.ConnectionString.TabIndex = 5;
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.Transparent;
			this.label15.Location = new System.Drawing.Point(8, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(112, 16);
			this.label15.TabIndex = 4;
			this.label15.Text = "Destination Process";
			// 
			// DestinationProcess
			// 
			this.DestinationProcess.Location = new System.Drawing.Point(120, 32);
			this.DestinationProcess.Name = "DestinationProcess";
			this.DestinationProcess.Size = new System.Drawing.Size(376, 21);
			this.DestinationProcess.TabIndex = 3;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.Location = new System.Drawing.Point(8, 8);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(104, 16);
			this.label12.TabIndex = 2;
			this.label12.Text = "Failed folder";
			// 
			// FailedFolder
			// 
			this.FailedFolder.Location = new System.Drawing.Point(120, 6);
			this.FailedFolder.Name = "FailedFolder";
			this.FailedFolder.Size = new System.Drawing.Size(376, 21);
			this.FailedFolder.TabIndex = 1;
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
			this.ultraTabPageControl5.Size = new System.Drawing.Size(508, 270);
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
			this.GBKeyFileAdd.TabIndex = 53;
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
			this.ConfirmPassLb.TabIndex = 52;
			this.ConfirmPassLb.Text = "Confirm Password";
			this.ConfirmPassLb.Visible = false;
			// 
			// ConfirmPass
			// 
			this.ConfirmPass.Location = new System.Drawing.Point(112, 144);
			this.ConfirmPass.Name = "ConfirmPass";
			this.ConfirmPass.PasswordChar = '*';
			this.ConfirmPass.Size = new System.Drawing.Size(296, 21);
			this.ConfirmPass.TabIndex = 51;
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
			this.ultraTabControl.Size = new System.Drawing.Size(512, 296);
			this.ultraTabControl.TabIndex = 1;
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
			this.ultraTabSharedControlsPage.Size = new System.Drawing.Size(508, 270);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(272, 320);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 6;
			this.CancelBtn.Text = "&Cancel";
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(192, 320);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 5;
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// ucrPerformOCR
			// 
			this.ucrPerformOCR.BackColor = System.Drawing.Color.Transparent;
			this.ucrPerformOCR.Checked = true;
			this.ucrPerformOCR.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ucrPerformOCR.Location = new System.Drawing.Point(16, 40);
			this.ucrPerformOCR.Name = "ucrPerformOCR";
			this.ucrPerformOCR.Size = new System.Drawing.Size(192, 20);
			this.ucrPerformOCR.TabIndex = 3;
			this.ucrPerformOCR.Text = "Create OCR";
			// 
			// Archive
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(530, 351);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.ultraTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Archive";
			this.Text = "Archive";
			this.Load += new System.EventHandler(this.Archive_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxThreads)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.FileFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NameTE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FolderToWatch)).EndInit();
			this.ultraTabPageControl3.ResumeLayout(false);
			this.ultraTabPageControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.RecvQueueLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.XoffCharacter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.XonCharacter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorCharacter)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.ultraTabPageControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionString)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DestinationProcess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FailedFolder)).EndInit();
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

		#region Form events

		//*******************************************************************************
		// Adds default attributes to an empty XML element, then fills the controls
		// from the element's attributes and text.
		//*******************************************************************************

		private void Archive_Load(object sender, System.EventArgs e)
		{
			// Defaults are added only when the element has no attributes at all; an element with
			// even one attribute keeps its attributes as they are.
			if (baseXmlElement.Attributes.Count == 0)
			{
				System.Xml.XmlAttribute clsAtt = baseXmlElement.OwnerDocument.CreateAttribute("Class");
				clsAtt.Value = "Archive";
				baseXmlElement.Attributes.Append(clsAtt);

				clsAtt = baseXmlElement.OwnerDocument.CreateAttribute("Name");
				clsAtt.Value = "Folder";
				baseXmlElement.Attributes.Append(clsAtt);

				// The inner text holds the watched folder, so a new element starts with no folder.
				baseXmlElement.InnerText="";
				baseXmlElement.Attributes.Append(clsAtt);

				clsAtt = baseXmlElement.OwnerDocument.CreateAttribute("FailedFolder");
				clsAtt.Value = "";
				baseXmlElement.Attributes.Append(clsAtt);

				clsAtt = baseXmlElement.OwnerDocument.CreateAttribute("DestinationProcess");
				clsAtt.Value = "";
				baseXmlElement.Attributes.Append(clsAtt);

				clsAtt = baseXmlElement.OwnerDocument.CreateAttribute("ConnectionString");
				clsAtt.Value = "";
				baseXmlElement.Attributes.Append(clsAtt);
			}
			try
			{
				// bool.Parse accepts only true or false in any case, and int.Parse only integers.
				// A bad value stops filling at that point, so later controls keep their designer
				// values and the error message is shown.
				ucrPerformOCR.Checked = bool.Parse(GetAttribValue(baseXmlElement,"CreateOCR","false"));
				LogInfo.Checked = bool.Parse(GetAttribValue(baseXmlElement,"LogInfo","true"));
				MaxThreads.Value = int.Parse(GetAttribValue(baseXmlElement,"MaxThreads","10"));
				FailedFolder.Text = GetAttribValue(baseXmlElement,"FailedFolder","");
				NameTE.Text = GetAttribValue(baseXmlElement,"Name","Folder");
				// The folder path is the element's text, not an attribute, matching what
				// OkBtn_Click writes.
				FolderToWatch.Text = baseXmlElement.InnerText;
				DestinationProcess.Text = GetAttribValue(baseXmlElement,"DestinationProcess","");
				ConnectionString.Text = GetAttribValue(baseXmlElement,"ConnectionString","");
				// The attribute name is lower-case "fileFilter", which is the same key OkBtn_Click
				// writes.
				FileFilter.Text=GetAttribValue(baseXmlElement,"fileFilter","*.*");

				// Runs last because checking a radio button fires handlers that clear KeyPass and
				// ConfirmPass.
				ImportPGPNodes();
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this,"This XML is invalid ! exception >> " + ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// Writes the form back to the node; any exception stops the save and leaves the dialog
		/// open.
		/// </summary>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// bool.ToString gives "True" or "False", which bool.Parse reads back on load. An
				// empty text field throws, so FailedFolder, DestinationProcess and
				// ConnectionString must be filled even though a new element seeds them as "".
				ChangeAttribValue(baseXmlElement,"LogInfo",LogInfo.Checked.ToString());
				ChangeAttribValue(baseXmlElement,"CreateOCR",ucrPerformOCR.Checked.ToString());
				ChangeAttribValue(baseXmlElement,"MaxThreads",MaxThreads.Value.ToString());
				ChangeAttribValue(baseXmlElement,"Name",NameTE.Text);
				ChangeAttribValue(baseXmlElement,"DestinationProcess",DestinationProcess.Text);
				ChangeAttribValue(baseXmlElement,"ConnectionString",ConnectionString.Text);
				ChangeAttribValue(baseXmlElement,"FailedFolder",FailedFolder.Text);
				ChangeAttribValue(baseXmlElement,"fileFilter",FileFilter.Text);

				// Runs after the common attributes are already written; on a mismatch both
				// password boxes are cleared and the dialog stays open.
				if (!CheckPGPValues())
				{
					MessageBox.Show(this,"Invalid Password !","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					KeyPass.ResetText();
					ConfirmPass.ResetText();
					KeyPass.Focus();
					return;
				}
				
				ExportPGPNodes();


				// The folder is checked last, so an empty folder still leaves the attributes above
				// changed on the node.
				if (FolderToWatch.Text != "")
				{
					baseXmlElement.InnerText=FolderToWatch.Text;
				}
				else 
				{
					MessageBox.Show(this,"'Folder to watch' must be set !","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
		
			}
			catch(System.Exception ex)
			{
				// For ChangeAttribValue failures, ex.Message is the attribute name, which gives
				// this its "X value is missing" form.
				MessageBox.Show(this,ex.Message + " value is missing","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Reached only when no step returned early; setting DialogResult closes the modal
			// dialog with OK.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Buttons in one group box exclude each other, so CheckedChanged fires for both the button
		/// losing the check and the one gaining it; the guard acts only for the newly checked one.
		/// </summary>
		private void rbNone_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbNone.Checked)
			{
				KeyPassLb.Visible=false;
				KeyPass.Visible=false;
				ExecLb.Visible=false;
				Exec.Visible=false;
				OpenExec.Visible=false;
				HomeLb.Visible=false;
				Home.Visible=false;
				BrowseHome.Visible=false;
				ConfirmPassLb.Visible=false;
				ConfirmPass.Visible=false;
				GBKeyFileAdd.Visible=false;
			}
		}

		private void rbDecrypt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbDecrypt.Checked)
			{
				KeyPassLb.Visible=true;
				// In decryption mode the field is a masked password with a confirm box, and both
				// boxes are cleared on each switch.
				KeyPassLb.Text = "Password";
				KeyPass.Visible=true;
				ExecLb.Visible=true;
				Exec.Visible=true;
				OpenExec.Visible=true;
				HomeLb.Visible=true;
				Home.Visible=true;
				BrowseHome.Visible=true;
				KeyPass.ResetText();
				KeyPass.PasswordChar = '*';
				ConfirmPassLb.Visible=true;
				ConfirmPass.Visible=true;
				ConfirmPass.ResetText();
				GBKeyFileAdd.Visible=true;
			}
		}

		private void rbEncrypt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbEncrypt.Checked)
			{
				KeyPassLb.Visible=true;
				// In encryption mode the same field holds a plain key user ID, and the confirm box
				// is hidden.
				KeyPassLb.Text = "Key User ID";
				KeyPass.Visible=true;
				ExecLb.Visible=true;
				Exec.Visible=true;
				OpenExec.Visible=true;
				HomeLb.Visible=true;
				Home.Visible=true;
				BrowseHome.Visible=true;
				// Clearing here is why ImportPGPNodes sets KeyPass only after checking the radio
				// button.
				KeyPass.ResetText();
				KeyPass.ResetPasswordChar();
				ConfirmPassLb.Visible=false;
				ConfirmPass.Visible=false;
				GBKeyFileAdd.Visible=true;
			}
		}

		/// <summary>
		/// Puts the chosen file path into Exec; a cancelled dialog leaves it unchanged.
		/// </summary>
		private void OpenExec_Click(object sender, System.EventArgs e)
		{
			if(FileBrowser.ShowDialog()==DialogResult.OK)
			{
				Exec.Text=FileBrowser.FileName;
			}
		}

		/// <summary>
		/// Puts the chosen folder into Home; a cancelled dialog leaves it unchanged.
		/// </summary>
		private void BrowseHome_Click(object sender, System.EventArgs e)
		{
			if(FolderBrowser.ShowDialog()==DialogResult.OK)
			{
				Home.Text=FolderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// Only decryption compares the two boxes, using exact case-sensitive equality. Two empty
		/// boxes pass here, but ExportPGPNodes then throws on the empty KeyPass.
		/// </summary>
		private bool CheckPGPValues()
		{
			if(rbDecrypt.Checked)
			{
				if(KeyPass.Text == ConfirmPass.Text)
				{
					return true;
				}

				return false;
			}

			return true;
		
		}

		/// <summary>
		/// Encryption and decryption each write four attributes, and any empty one throws through
		/// ChangeAttribValue to OkBtn_Click's handler.
		/// </summary>
		private void ExportPGPNodes()
		{
			if(rbEncrypt.Checked)
			{
				ChangeAttribValue(baseXmlElement,"Process","Encryption");
				ChangeAttribValue(baseXmlElement,"PGPExe",Exec.Text);
				ChangeAttribValue(baseXmlElement,"PGPHome",Home.Text);
				ChangeAttribValue(baseXmlElement,"KeyPass",KeyPass.Text);
				return;
			}

			if(rbDecrypt.Checked)
			{
				ChangeAttribValue(baseXmlElement,"Process","Decryption");
				ChangeAttribValue(baseXmlElement,"PGPExe",Exec.Text);
				ChangeAttribValue(baseXmlElement,"PGPHome",Home.Text);
				ChangeAttribValue(baseXmlElement,"KeyPass",KeyPass.Text);
				return;
			}

			// None writes only Process, so PGPExe, PGPHome and KeyPass from an earlier save stay
			// on the node.
			ChangeAttribValue(baseXmlElement,"Process","None");
		
		}

		private void ImportPGPNodes()
		{
			// Starts from None so the controls are hidden; a missing or unknown Process value
			// stays None.
			rbNone.Checked = true;

			if (GetAttribValue(baseXmlElement,"Process","None")=="Encryption")
			{
				rbEncrypt.Checked = true;
				Exec.Text = GetAttribValue(baseXmlElement,"PGPExe","");
				Home.Text = GetAttribValue(baseXmlElement,"PGPHome","");
				KeyPass.Text = GetAttribValue(baseXmlElement,"KeyPass","");
				return;
			}

			if (GetAttribValue(baseXmlElement,"Process","None")=="Decryption")
			{
				rbDecrypt.Checked = true;
				Exec.Text = GetAttribValue(baseXmlElement,"PGPExe","");
				Home.Text = GetAttribValue(baseXmlElement,"PGPHome","");
				KeyPass.Text = GetAttribValue(baseXmlElement,"KeyPass","");
				// Copies the stored password into the confirm box so CheckPGPValues passes without
				// retyping.
				ConfirmPass.Text = KeyPass.Text;
			}
		
		}

		/// <summary>
		/// Uses the same FileBrowser as OpenExec, and puts the chosen path into KeyFile.
		/// </summary>
		private void OpenKeyFile_Click(object sender, System.EventArgs e)
		{
			if(FileBrowser.ShowDialog()==DialogResult.OK)
			{
				KeyFile.Text=FileBrowser.FileName;
			}
		}

		/// <summary>
		/// Checks the executable, home folder and key file in that order; the first empty one gets
		/// focus and nothing runs.
		/// </summary>
		private void AddKey_Click(object sender, System.EventArgs e)
		{
			if (Exec.Text == string.Empty)
			{
				MessageBox.Show(this,"Specify path to PGP executable","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				Exec.Focus();
				return;
			}
			else if (Home.Text == string.Empty)
			{
				MessageBox.Show(this,"Specify path to PGP home folder","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				Home.Focus();
				return;
			}
			else if (KeyFile.Text == string.Empty)
			{
				MessageBox.Show(this,"Specify path to file you would like to import","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				KeyFile.Focus();
				return;
			}
		
			
			// Example: Home C:\gpg\ and KeyFile k.asc give --homedir "C:\gpg\\" --import "k.asc".
			string arguments="--homedir " + QuoteArgument(Home.Text) + " --import " + QuoteArgument(KeyFile.Text);
			Process pProcess = new Process();
			pProcess.StartInfo.FileName = Exec.Text;
			pProcess.StartInfo.Arguments = arguments;
			// With shell execute off, FileName is started directly as a program, not opened
			// through a file association.
			pProcess.StartInfo.UseShellExecute = false;

			try
			{
				// A start failure, such as a missing executable, is shown, and the method returns
				// before waiting.
				pProcess.Start();
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this,"Failed to add key >> " + ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Blocks the UI thread until the process exits.
			pProcess.WaitForExit();
			
			// Any nonzero exit code counts as failure; a zero exit shows no message.
			if(pProcess.ExitCode != 0)
			{
				MessageBox.Show(this,"Failed to add key","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			pProcess.Dispose();
		}
	}
}
