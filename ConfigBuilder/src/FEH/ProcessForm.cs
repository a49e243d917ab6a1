/*
 * A dialog that edits one process entry stored as attributes on an XmlNode. The node-taking
 * constructor copies each known attribute into a ProcessClass instance, or keeps that instance's
 * default when the attribute is absent. It then hands the same instance to both child option
 * controls and to the binding source behind the Process tab editors, so edits from every tab land
 * in one object. On OK, the dialog checks that a folder to watch is set, writes every property
 * back onto the node as a string attribute, puts the folder path in the node's text, and closes
 * with DialogResult.OK. The parameterless constructor only builds the controls and loads nothing.
 */
namespace ConfigBuilder.FEH
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml;

  /// <summary>
  /// Dialog editing a process entry of the configuration.
  /// </summary>
  public class ProcessForm : Form
  {
    /// <summary>
    /// The node being edited, held by reference, so the attribute changes made in _okButton_Click
    /// land directly in the caller's document.
    /// </summary>
    private XmlNode _baseXmlElement = null;

    /// <summary>
    /// Container created first in InitializeComponent; the binding source is registered with it, so
    /// disposing it in Dispose also disposes the binding source.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
    private FolderCommonOptionsControl _folderCommonOptionsControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
    private FolderClassControl _folderClassControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor _fileNameAttributesTextEditor;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor _fileNamePathTextEditor;
    private Infragistics.Win.Misc.UltraButton _browseButton;
    private Infragistics.Win.Misc.UltraButton _cancelButton;
    private Infragistics.Win.Misc.UltraButton _okButton;
    private System.Windows.Forms.BindingSource _bindingSource;
    private System.Windows.Forms.OpenFileDialog _openFileDialog;
    private Infragistics.Win.Misc.UltraLabel ultraLabel8;
    private Infragistics.Win.Misc.UltraLabel ultraLabel7;
    private Infragistics.Win.Misc.UltraLabel ultraLabel6;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _redirectStdErrorCheckEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _redirectStdOutputultraCheckEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _redirectStdInputCheckEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _useShellExecuteCheckEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _createNoWindowCheckEditor;
    private Infragistics.Win.Misc.UltraButton _browseWorkingDirectoryButton;
    private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor _workingDirTextEditor;

    /// <summary>
    /// The single object shared by the binding source and both child controls; its initial property
    /// values act as the defaults for any attribute missing from the node.
    /// </summary>
    private ConfigBuilder.FEH.BusinessEntities.ProcessClass _processClass
                                  = new ConfigBuilder.FEH.BusinessEntities.ProcessClass();

    /// <summary>
    /// The constructor
    /// </summary>
    public ProcessForm()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
    }

    /// <summary>
    /// The constructor
    /// </summary>
    public ProcessForm(XmlNode baseXmlElement)
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();

      // Must be assigned before InnerInitialize, which reads attributes from it.
      _baseXmlElement = baseXmlElement;

      InnerInitialize();
    }

    /// <summary>
    /// Inner initialize
    /// </summary>
    private void InnerInitialize()
    {
      // A node with no attributes at all, such as a newly created entry, skips loading and keeps
      // every ProcessClass default; otherwise each property is read separately.
      if(_baseXmlElement.Attributes.Count > 0)
      {
        // Each call passes the property's current value as the default, so an attribute that is
        // missing leaves that property unchanged.
        _processClass.Class = GetAttribValue(_baseXmlElement, "Class", _processClass.Class);
        _processClass.Name = GetAttribValue(_baseXmlElement, "Name", _processClass.Name);
        _processClass.FolderToWatch = GetAttribValue(_baseXmlElement,
                                                     "FolderToWatch",
                                                     _processClass.FolderToWatch);
        _processClass.FailedFolder = GetAttribValue(_baseXmlElement,
                                                    "FailedFolder",
                                                    _processClass.FailedFolder);
        _processClass.ArchiveFolder = GetAttribValue(_baseXmlElement,
                                                     "ArchiveFolder",
                                                     _processClass.ArchiveFolder);
        // The attribute is named "fileFilter" while the property is Filter; the save path in
        // _okButton_Click uses the same attribute name, and both must change together.
        _processClass.Filter = GetAttribValue(_baseXmlElement,
                                              "fileFilter",
                                              _processClass.Filter);
        // The default is produced by bool.ToString as "True" or "False", which bool.Parse reads
        // back; bool.Parse ignores case, so "true" also loads, but any other text throws
        // FormatException out of the constructor.
        _processClass.UseTimeoutToCheckIfFileIsOpen = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                                "UseTimeoutToCheckIfFileIsOpen",
                                                                                _processClass.UseTimeoutToCheckIfFileIsOpen.ToString()));
        // The numeric text is parsed with int.Parse, so "30" gives 30; non-numeric text throws
        // FormatException, and a value beyond the int range throws OverflowException.
        _processClass.TimeoutFileProcessing = int.Parse(GetAttribValue(_baseXmlElement,
                                                                       "TimeoutFileProcessing",
                                                                       _processClass.TimeoutFileProcessing.ToString()));
        _processClass.WatchingNonWindowsShare = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                       "WatchingNonWindowsShare",
                                                                       _processClass.WatchingNonWindowsShare.ToString()));
        _processClass.LogToDatabase = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                "LogToDatabase",
                                                                _processClass.LogToDatabase.ToString()));
        _processClass.LogConnectionString = GetAttribValue(_baseXmlElement,
                                                           "LogConnectionString",
                                                           _processClass.LogConnectionString);
        _processClass.LogStoredProcedure = GetAttribValue(_baseXmlElement,
                                                          "LogStoredProcedure",
                                                          _processClass.LogStoredProcedure);	
        _processClass.ProcessName = GetAttribValue(_baseXmlElement,
                                                   "ProcessName",
                                                   _processClass.ProcessName);
        _processClass.Arguments = GetAttribValue(_baseXmlElement,
                                                 "Arguments",
                                                 _processClass.Arguments);
        _processClass.WorkingDirectory = GetAttribValue(_baseXmlElement,
                                                        "WorkingDirectory",
                                                        _processClass.WorkingDirectory);
        _processClass.UseShellExecute = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                  "UseShellExecute",
                                                                  _processClass.UseShellExecute.ToString()));

        _processClass.CreateNoWindow = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                 "CreateNoWindow",
                                                                 _processClass.CreateNoWindow.ToString()));
        _processClass.RedirectStandardError = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                        "RedirectStandardError",
                                                                        _processClass.RedirectStandardError.ToString()));
        _processClass.RedirectStandardInput = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                        "RedirectStandardInput",
                                                                        _processClass.RedirectStandardInput.ToString()));
        _processClass.RedirectStandardOutput = bool.Parse(GetAttribValue(_baseXmlElement,
                                                                         "RedirectStandardOutput",
                                                                         _processClass.RedirectStandardOutput.ToString()));
        _processClass.LogInfo = bool.Parse(GetAttribValue(_baseXmlElement,
                                                          "LogInfo",
                                                          _processClass.LogInfo.ToString()));
        // Parsed the same way as TimeoutFileProcessing and written back by MaxThreads.ToString on
        // OK, so a loaded value round-trips unchanged.
        _processClass.MaxThreads = int.Parse(GetAttribValue(_baseXmlElement,
                                                            "MaxThreads", _processClass.MaxThreads.ToString()));
      }

      // Both controls receive the instance only after the attributes have been applied, so they
      // start from the loaded values rather than the bare defaults.
      _folderClassControl.Initialize(_processClass);
      _folderCommonOptionsControl.Initialize(_processClass);

      // Replaces the design-time type set in InitializeComponent with the live instance, so the
      // bound text and check editors show and write this object's properties.
      _bindingSource.DataSource = _processClass;
    }

    /// <summary>
    /// _okButton_Click
    /// </summary>
    private void _okButton_Click(object sender, EventArgs e)
    {
     // Returns before any attribute is written and before DialogResult is set, so the node stays
     // unchanged and the dialog remains open for correction.
     if(string.IsNullOrEmpty(_processClass.FolderToWatch))
     {
       MessageBox.Show(this,
                       "'Folder to watch' must be set !", "Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
       return;
     }

      // Attributes are written one by one. If a property is null, ChangeAttribValue throws and the
      // remaining writes are skipped, while attributes written before it keep their new values.
      ChangeAttribValue(_baseXmlElement,
                        "Class",
                        _processClass.Class);
      ChangeAttribValue(_baseXmlElement,
                        "Name",
                        _processClass.Name);

      ChangeAttribValue(_baseXmlElement,
                        "FolderToWatch",
                        _processClass.FolderToWatch);
      ChangeAttribValue(_baseXmlElement,
                        "FailedFolder",
                        _processClass.FailedFolder);
      ChangeAttribValue(_baseXmlElement,
                        "ArchiveFolder",
                        _processClass.ArchiveFolder);
      // Written under the same "fileFilter" name that InnerInitialize reads.
      ChangeAttribValue(_baseXmlElement,
                        "fileFilter",
                        _processClass.Filter);
      ChangeAttribValue(_baseXmlElement,
                        "UseTimeoutToCheckIfFileIsOpen", _processClass.UseTimeoutToCheckIfFileIsOpen.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "TimeoutFileProcessing", _processClass.TimeoutFileProcessing.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "WatchingNonWindowsShare", _processClass.WatchingNonWindowsShare.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "LogToDatabase", _processClass.LogToDatabase.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "LogConnectionString", _processClass.LogConnectionString);
      ChangeAttribValue(_baseXmlElement,
                        "LogStoredProcedure", _processClass.LogStoredProcedure);
      ChangeAttribValue(_baseXmlElement,
                        "ProcessName", _processClass.ProcessName);
      ChangeAttribValue(_baseXmlElement,
                        "Arguments",
                        _processClass.Arguments);
      ChangeAttribValue(_baseXmlElement,
                        "WorkingDirectory", _processClass.WorkingDirectory);
      ChangeAttribValue(_baseXmlElement,
                        "UseShellExecute", _processClass.UseShellExecute.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "CreateNoWindow", _processClass.CreateNoWindow.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "RedirectStandardError", _processClass.RedirectStandardError.ToString());
      ChangeAttribValue(_baseXmlElement,
                       "RedirectStandardInput", _processClass.RedirectStandardInput.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "RedirectStandardOutput", _processClass.RedirectStandardOutput.ToString());
      ChangeAttribValue(_baseXmlElement,
                        "LogInfo", _processClass.LogInfo.ToString());
      ChangeAttribValue(_baseXmlElement,
                      "MaxThreads", _processClass.MaxThreads.ToString());

      // Setting InnerText replaces the node's existing child content with a single text node
      // holding the folder path.
      _baseXmlElement.InnerText = _processClass.FolderToWatch;

      // Assigning DialogResult on a modal form closes it, and ShowDialog returns OK to the caller.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// _cancelButton_Click 
    /// </summary>
    private void _cancelButton_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// ChangeAttribValue
    /// </summary>
    private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
    {
      // A null value throws a plain Exception whose message is the attribute name. The throw
      // happens outside the try, so it reaches the caller; an empty string is accepted and
      // written.
      if(Value == null)
      {
        throw new Exception(AttribName);
      }
      // Any exception from the lookup, creation or assignment is swallowed by the empty catch, and
      // the attribute is left as it was.
      try
      {
        // The name indexer returns null when the attribute is absent. The new attribute is created
        // through the node's owner document because an attribute from another document cannot be
        // appended to this node.
        if(node.Attributes[AttribName] == null)
        {
          node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
        }
        // Looked up again by name, so this line sets the attribute whether it already existed or
        // was just appended.
        node.Attributes[AttribName].Value = Value;
      }
      catch
      {}
    }

    /// <summary>
    /// GetAttribValue 
    /// </summary>
    private string GetAttribValue(XmlNode node, string AttribName, string defaultValue)
    {
      // Only an absent attribute yields the default. An attribute that is present but empty
      // returns "", which bool.Parse and int.Parse in InnerInitialize reject.
      if(node.Attributes[AttribName] == null)
        return defaultValue;

      return node.Attributes[AttribName].Value;
    }

    /// <summary>
    /// _browseButton_Click
    /// </summary>
    private void _browseButton_Click(object sender, EventArgs e)
    {
      // Setting Text on the editor pushes the path into ProcessName at once, because that binding
      // uses OnPropertyChanged; a cancelled dialog leaves the text as it was.
      if( _openFileDialog.ShowDialog() == DialogResult.OK )
      {
        _fileNamePathTextEditor.Text = _openFileDialog.FileName;
      }
    }

    /// <summary>
    /// _browseWorkingDirectoryButton_Click
    /// </summary>
    private void _browseWorkingDirectoryButton_Click(object sender, EventArgs e)
    {
      // Same pattern as the file browse: the WorkingDirectory binding also updates on property
      // change, so the chosen folder reaches _processClass immediately.
      if(_folderBrowserDialog.ShowDialog() == DialogResult.OK)
      {
        _workingDirTextEditor.Text = _folderBrowserDialog.SelectedPath;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // disposing is true only for an explicit Dispose call; the finalizer path skips managed
      // components.
      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      // Always called, so the base Form releases its handle and disposes the controls added to it,
      // including the tab pages and child controls.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this._browseWorkingDirectoryButton = new Infragistics.Win.Misc.UltraButton();
      this._redirectStdErrorCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._redirectStdOutputultraCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._redirectStdInputCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._useShellExecuteCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._createNoWindowCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this._browseButton = new Infragistics.Win.Misc.UltraButton();
      this._fileNameAttributesTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this._fileNamePathTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this._cancelButton = new Infragistics.Win.Misc.UltraButton();
      this._okButton = new Infragistics.Win.Misc.UltraButton();
      this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this._workingDirTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this._folderCommonOptionsControl = new FolderCommonOptionsControl();
      this._folderClassControl = new FolderClassControl();
      this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.ultraTabPageControl1.SuspendLayout();
      this.ultraTabPageControl2.SuspendLayout();
      this.ultraTabPageControl3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._fileNameAttributesTextEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._fileNamePathTextEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
      this.ultraTabControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._workingDirTextEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
      this.SuspendLayout();
      //
      // ultraTabPageControl1
      //
      this.ultraTabPageControl1.Controls.Add(this._folderCommonOptionsControl);
      this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabPageControl1.Name = "ultraTabPageControl1";
      this.ultraTabPageControl1.Size = new System.Drawing.Size(560, 384);
      //
      // ultraTabPageControl2
      //
      this.ultraTabPageControl2.Controls.Add(this._folderClassControl);
      this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabPageControl2.Name = "ultraTabPageControl2";
      this.ultraTabPageControl2.Size = new System.Drawing.Size(560, 384);
      //
      // ultraTabPageControl3
      //
      this.ultraTabPageControl3.Controls.Add(this._workingDirTextEditor);
      this.ultraTabPageControl3.Controls.Add(this._browseWorkingDirectoryButton);
      this.ultraTabPageControl3.Controls.Add(this._redirectStdErrorCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this._redirectStdOutputultraCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this._redirectStdInputCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this._useShellExecuteCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this._createNoWindowCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel8);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel7);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel6);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel5);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel4);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel3);
      this.ultraTabPageControl3.Controls.Add(this._browseButton);
      this.ultraTabPageControl3.Controls.Add(this._fileNameAttributesTextEditor);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel2);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel1);
      this.ultraTabPageControl3.Controls.Add(this._fileNamePathTextEditor);
      this.ultraTabPageControl3.Location = new System.Drawing.Point(2, 24);
      this.ultraTabPageControl3.Name = "ultraTabPageControl3";
      this.ultraTabPageControl3.Size = new System.Drawing.Size(560, 384);
      //
      // _browseWorkingDirectoryButton
      //
      this._browseWorkingDirectoryButton.Location = new System.Drawing.Point(455, 77);
      this._browseWorkingDirectoryButton.Name = "_browseWorkingDirectoryButton";
      this._browseWorkingDirectoryButton.Size = new System.Drawing.Size(75, 23);
      this._browseWorkingDirectoryButton.TabIndex = 17;
      this._browseWorkingDirectoryButton.Text = "Browse...";
      this._browseWorkingDirectoryButton.Click += new System.EventHandler(this._browseWorkingDirectoryButton_Click);
      //
      // _redirectStdErrorCheckEditor
      //
      this._redirectStdErrorCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "RedirectStandardError", true));
      this._redirectStdErrorCheckEditor.Location = new System.Drawing.Point(153, 224);
      this._redirectStdErrorCheckEditor.Name = "_redirectStdErrorCheckEditor";
      this._redirectStdErrorCheckEditor.Size = new System.Drawing.Size(120, 20);
      this._redirectStdErrorCheckEditor.TabIndex = 16;
      //
      // _redirectStdOutputultraCheckEditor
      //
      this._redirectStdOutputultraCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "RedirectStandardOutput", true));
      this._redirectStdOutputultraCheckEditor.Location = new System.Drawing.Point(153, 192);
      this._redirectStdOutputultraCheckEditor.Name = "_redirectStdOutputultraCheckEditor";
      this._redirectStdOutputultraCheckEditor.Size = new System.Drawing.Size(120, 20);
      this._redirectStdOutputultraCheckEditor.TabIndex = 15;
      //
      // _redirectStdInputCheckEditor
      //
      this._redirectStdInputCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "RedirectStandardInput", true));
      this._redirectStdInputCheckEditor.Location = new System.Drawing.Point(153, 166);
      this._redirectStdInputCheckEditor.Name = "_redirectStdInputCheckEditor";
      this._redirectStdInputCheckEditor.Size = new System.Drawing.Size(120, 20);
      this._redirectStdInputCheckEditor.TabIndex = 14;
      //
      // _useShellExecuteCheckEditor
      //
      this._useShellExecuteCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "UseShellExecute", true));
      this._useShellExecuteCheckEditor.Location = new System.Drawing.Point(153, 137);
      this._useShellExecuteCheckEditor.Name = "_useShellExecuteCheckEditor";
      this._useShellExecuteCheckEditor.Size = new System.Drawing.Size(120, 20);
      this._useShellExecuteCheckEditor.TabIndex = 13;
      //
      // _createNoWindowCheckEditor
      //
      this._createNoWindowCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "CreateNoWindow", true));
      this._createNoWindowCheckEditor.Location = new System.Drawing.Point(153, 108);
      this._createNoWindowCheckEditor.Name = "_createNoWindowCheckEditor";
      this._createNoWindowCheckEditor.Size = new System.Drawing.Size(120, 20);
      this._createNoWindowCheckEditor.TabIndex = 12;
      //
      // ultraLabel8
      //
      this.ultraLabel8.Location = new System.Drawing.Point(17, 227);
      this.ultraLabel8.Name = "ultraLabel8";
      this.ultraLabel8.Size = new System.Drawing.Size(123, 23);
      this.ultraLabel8.TabIndex = 10;
      this.ultraLabel8.Text = "Redirect standard error";
      //
      // ultraLabel7
      //
      this.ultraLabel7.Location = new System.Drawing.Point(17, 198);
      this.ultraLabel7.Name = "ultraLabel7";
      this.ultraLabel7.Size = new System.Drawing.Size(133, 23);
      this.ultraLabel7.TabIndex = 9;
      this.ultraLabel7.Text = "Redirect standard output";
      //
      // ultraLabel6
      //
      this.ultraLabel6.Location = new System.Drawing.Point(17, 169);
      this.ultraLabel6.Name = "ultraLabel6";
      this.ultraLabel6.Size = new System.Drawing.Size(123, 23);
      this.ultraLabel6.TabIndex = 8;
      this.ultraLabel6.Text = "Redirect standard input";
      //
      // ultraLabel5
      //
      this.ultraLabel5.Location = new System.Drawing.Point(17, 111);
      this.ultraLabel5.Name = "ultraLabel5";
      this.ultraLabel5.Size = new System.Drawing.Size(100, 23);
      this.ultraLabel5.TabIndex = 7;
      this.ultraLabel5.Text = "Create no window";
      //
      // ultraLabel4
      //
      this.ultraLabel4.Location = new System.Drawing.Point(17, 140);
      this.ultraLabel4.Name = "ultraLabel4";
      this.ultraLabel4.Size = new System.Drawing.Size(100, 23);
      this.ultraLabel4.TabIndex = 6;
      this.ultraLabel4.Text = "Use shell execute";
      //
      // ultraLabel3
      //
      this.ultraLabel3.Location = new System.Drawing.Point(17, 82);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(100, 23);
      this.ultraLabel3.TabIndex = 5;
      this.ultraLabel3.Text = "Working directory";
      //
      // _browseButton
      //
      this._browseButton.Location = new System.Drawing.Point(455, 24);
      this._browseButton.Name = "_browseButton";
      this._browseButton.Size = new System.Drawing.Size(75, 23);
      this._browseButton.TabIndex = 4;
      this._browseButton.Text = "Browse...";
      this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
      //
      // _fileNameAttributesTextEditor
      //
      this._fileNameAttributesTextEditor.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "Arguments", true));
      this._fileNameAttributesTextEditor.Location = new System.Drawing.Point(153, 50);
      this._fileNameAttributesTextEditor.Name = "_fileNameAttributesTextEditor";
      this._fileNameAttributesTextEditor.Size = new System.Drawing.Size(268, 21);
      this._fileNameAttributesTextEditor.TabIndex = 3;
      this._fileNameAttributesTextEditor.Text = "ultraTextEditor2";
      //
      // ultraLabel2
      //
      this.ultraLabel2.Location = new System.Drawing.Point(17, 53);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(100, 23);
      this.ultraLabel2.TabIndex = 2;
      this.ultraLabel2.Text = "Attributes";
      //
      // ultraLabel1
      //
      this.ultraLabel1.Location = new System.Drawing.Point(17, 22);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(100, 23);
      this.ultraLabel1.TabIndex = 1;
      this.ultraLabel1.Text = "Filename";
      //
      // _fileNamePathTextEditor
      //
      this._fileNamePathTextEditor.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "ProcessName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._fileNamePathTextEditor.Location = new System.Drawing.Point(153, 24);
      this._fileNamePathTextEditor.Name = "_fileNamePathTextEditor";
      this._fileNamePathTextEditor.Size = new System.Drawing.Size(268, 21);
      this._fileNamePathTextEditor.TabIndex = 0;
      this._fileNamePathTextEditor.Text = "ultraTextEditor1";
      //
      // ultraTabControl1
      //
      this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
      this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
      this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
      this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
      this.ultraTabControl1.Location = new System.Drawing.Point(12, 12);
      this.ultraTabControl1.Name = "ultraTabControl1";
      this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
      this.ultraTabControl1.Size = new System.Drawing.Size(564, 410);
      this.ultraTabControl1.TabIndex = 0;
      ultraTab1.TabPage = this.ultraTabPageControl1;
      ultraTab1.Text = "Common";
      ultraTab2.TabPage = this.ultraTabPageControl2;
      ultraTab2.Text = "Class";
      ultraTab3.TabPage = this.ultraTabPageControl3;
      ultraTab3.Text = "Process";
      this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
      //
      // ultraTabSharedControlsPage1
      //
      this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(560, 384);
      //
      // _cancelButton
      //
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Location = new System.Drawing.Point(298, 445);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.Size = new System.Drawing.Size(75, 23);
      this._cancelButton.TabIndex = 12;
      this._cancelButton.Text = "&Cancel";
      this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
      //
      // _okButton
      //
      this._okButton.Location = new System.Drawing.Point(217, 445);
      this._okButton.Name = "_okButton";
      this._okButton.Size = new System.Drawing.Size(75, 23);
      this._okButton.TabIndex = 11;
      this._okButton.Text = "&Ok";
      this._okButton.Click += new System.EventHandler(this._okButton_Click);
      //
      // _workingDirTextEditor
      //
      this._workingDirTextEditor.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "WorkingDirectory", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._workingDirTextEditor.Location = new System.Drawing.Point(153, 77);
      this._workingDirTextEditor.Name = "_workingDirTextEditor";
      this._workingDirTextEditor.Size = new System.Drawing.Size(268, 21);
      this._workingDirTextEditor.TabIndex = 18;
      this._workingDirTextEditor.Text = "ultraTextEditor1";
      //
      // _folderCommonOptionsControl
      //
      this._folderCommonOptionsControl.Location = new System.Drawing.Point(3, 12);
      this._folderCommonOptionsControl.Name = "_folderCommonOptionsControl";
      this._folderCommonOptionsControl.Size = new System.Drawing.Size(383, 203);
      this._folderCommonOptionsControl.TabIndex = 0;
      //
      // _folderClassControl
      //
      this._folderClassControl.Location = new System.Drawing.Point(15, 14);
      this._folderClassControl.Name = "_folderClassControl";
      this._folderClassControl.Size = new System.Drawing.Size(522, 381);
      this._folderClassControl.TabIndex = 0;
      //
      // _bindingSource
      //
      this._bindingSource.DataSource = typeof(ConfigBuilder.FEH.BusinessEntities.ProcessClass);
      //
      // ProcessForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(588, 480);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._okButton);
      this.Controls.Add(this.ultraTabControl1);
      this.Name = "ProcessForm";
      this.Text = "FEH";
      this.ultraTabPageControl1.ResumeLayout(false);
      this.ultraTabPageControl2.ResumeLayout(false);
      this.ultraTabPageControl3.ResumeLayout(false);
      this.ultraTabPageControl3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._fileNameAttributesTextEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._fileNamePathTextEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
      this.ultraTabControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._workingDirTextEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
