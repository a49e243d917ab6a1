/*
 * Edits one XML entry that sends a watched folder's files to a message queue, through a single
 * MSMQClass object. The constructor builds the controls, reads the element's attributes into that
 * object, and hands it to the two FEH user controls and the binding source, so all three tabs
 * change the same instance. The element itself is touched only by the Ok handler: once the folder
 * and queue name are set, it writes all eighteen attributes and the inner text, then closes with
 * DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves the element as it was.
 */
namespace ConfigBuilder.FEH
{
  using System;
  using System.Windows.Forms;
  using System.Xml;

  /// <summary>
  /// Dialog editing a folder entry whose files are sent to a message queue (Class "FEH.MSMQ"). As
  /// ProcessForm does with ProcessClass, it reads the entry into one MSMQClass, which the two FEH
  /// user controls and the MSMQ tab edit, and writes it back on Ok.
  /// </summary>
  public class MSMQForm : Form
  {
    /// <summary>
    /// Edited in place, only by the Ok handler, once the checks pass.
    /// </summary>
    private XmlNode _baseXmlElement = null;

    private System.ComponentModel.IContainer components;
    private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
    private FolderCommonOptionsControl _folderCommonOptionsControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
    private FolderClassControl _folderClassControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor _queueNameTextEditor;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor _messageCodeTextEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _pasteFileContentCheckEditor;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor _documentElementOnlyCheckEditor;
    private Infragistics.Win.Misc.UltraButton _okButton;
    private Infragistics.Win.Misc.UltraButton _cancelButton;
    private System.Windows.Forms.BindingSource _bindingSource;

    /// <summary>
    /// The data behind all three tabs. A new one carries Class "FEH.MSMQ" and the defaults a new
    /// entry gets on Ok.
    /// </summary>
    private ConfigBuilder.FEH.BusinessEntities.MSMQClass _msmqClass
                                  = new ConfigBuilder.FEH.BusinessEntities.MSMQClass();

    public MSMQForm(XmlNode baseXmlElement)
    {
      // InitializeComponent must run first, because InnerInitialize uses the user controls and the
      // binding source it creates; _baseXmlElement must also be set before InnerInitialize reads
      // it.
      InitializeComponent();
      _baseXmlElement = baseXmlElement;
      InnerInitialize();
    }

    /// <summary>
    /// Reads the attributes of an existing entry into _msmqClass, each missing one keeping its
    /// default, and binds the tabs to it. bool.Parse and int.Parse throw on text they can't
    /// read, so the dialog is not created for such an entry.
    /// </summary>
    private void InnerInitialize()
    {
      // A node with no attributes is new and keeps every MSMQClass default, including its
      // FolderToWatch even when the node has inner text; a node with any attribute reads each one,
      // and a missing one keeps the value already in the object.
      if(_baseXmlElement.Attributes.Count > 0)
      {
        _msmqClass.Class = Get("Class", _msmqClass.Class);
        _msmqClass.Name = Get("Name", _msmqClass.Name);
        // ProcessForm keeps the folder in this attribute too; an entry without it shows its text.
        _msmqClass.FolderToWatch = Get("FolderToWatch", _baseXmlElement.InnerText);
        _msmqClass.FailedFolder = Get("FailedFolder", _msmqClass.FailedFolder);
        _msmqClass.ArchiveFolder = Get("ArchiveFolder", _msmqClass.ArchiveFolder);
        // The attribute is spelled fileFilter while the property is Filter; XML names are
        // case-sensitive, so the Ok handler writes the same spelling and the value round-trips.
        _msmqClass.Filter = Get("fileFilter", _msmqClass.Filter);
        // The values written by Ok come from bool.ToString and int.ToString, giving "True"/"False"
        // and digits such as "30", which these parses read back; a hand-edited "yes" or "" throws.
        _msmqClass.UseTimeoutToCheckIfFileIsOpen = bool.Parse(Get("UseTimeoutToCheckIfFileIsOpen", _msmqClass.UseTimeoutToCheckIfFileIsOpen.ToString()));
        _msmqClass.TimeoutFileProcessing = int.Parse(Get("TimeoutFileProcessing", _msmqClass.TimeoutFileProcessing.ToString()));
        _msmqClass.WatchingNonWindowsShare = bool.Parse(Get("WatchingNonWindowsShare", _msmqClass.WatchingNonWindowsShare.ToString()));
        _msmqClass.LogToDatabase = bool.Parse(Get("LogToDatabase", _msmqClass.LogToDatabase.ToString()));
        _msmqClass.LogConnectionString = Get("LogConnectionString", _msmqClass.LogConnectionString);
        _msmqClass.LogStoredProcedure = Get("LogStoredProcedure", _msmqClass.LogStoredProcedure);
        _msmqClass.QueueName = Get("QueueName", _msmqClass.QueueName);
        _msmqClass.MessageCode = Get("MessageCode", _msmqClass.MessageCode);
        _msmqClass.PasteFileContentIntoDESCRPTIONAttribute = bool.Parse(Get("PasteFileContentIntoDESCRPTIONAttribute", _msmqClass.PasteFileContentIntoDESCRPTIONAttribute.ToString()));
        _msmqClass.DocumentElementOnly = bool.Parse(Get("DocumentElementOnly", _msmqClass.DocumentElementOnly.ToString()));
        _msmqClass.LogInfo = bool.Parse(Get("LogInfo", _msmqClass.LogInfo.ToString()));
        _msmqClass.MaxThreads = int.Parse(Get("MaxThreads", _msmqClass.MaxThreads.ToString()));
      }

      // Both user controls and the binding source get the same object, so a change on any tab is
      // seen by the others and by the Ok handler.
      _folderClassControl.Initialize(_msmqClass);
      _folderCommonOptionsControl.Initialize(_msmqClass);
      _bindingSource.DataSource = _msmqClass;
    }

    private void _okButton_Click(object sender, EventArgs e)
    {
      // Both checks run before any attribute is written, so a refused save leaves the node as it was.
      if(string.IsNullOrEmpty(_msmqClass.FolderToWatch))
      {
        // IsNullOrEmpty lets a value of only spaces through; after either message the dialog stays
        // open and keeps its edits.
        MessageBox.Show(this, "'Folder to watch' must be set !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      if(string.IsNullOrEmpty(_msmqClass.QueueName))
      {
        MessageBox.Show(this, "'Queue name' must be set !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // Every attribute is written, defaults included, so a new entry ends with the full set; an
      // attribute already present keeps its place, and a missing one is appended after the others.
      Set("Class", _msmqClass.Class);
      Set("Name", _msmqClass.Name);
      Set("FolderToWatch", _msmqClass.FolderToWatch);
      Set("FailedFolder", _msmqClass.FailedFolder);
      Set("ArchiveFolder", _msmqClass.ArchiveFolder);
      Set("fileFilter", _msmqClass.Filter);
      Set("UseTimeoutToCheckIfFileIsOpen", _msmqClass.UseTimeoutToCheckIfFileIsOpen.ToString());
      Set("TimeoutFileProcessing", _msmqClass.TimeoutFileProcessing.ToString());
      Set("WatchingNonWindowsShare", _msmqClass.WatchingNonWindowsShare.ToString());
      Set("LogToDatabase", _msmqClass.LogToDatabase.ToString());
      Set("LogConnectionString", _msmqClass.LogConnectionString);
      Set("LogStoredProcedure", _msmqClass.LogStoredProcedure);
      Set("QueueName", _msmqClass.QueueName);
      Set("MessageCode", _msmqClass.MessageCode);
      Set("PasteFileContentIntoDESCRPTIONAttribute", _msmqClass.PasteFileContentIntoDESCRPTIONAttribute.ToString());
      Set("DocumentElementOnly", _msmqClass.DocumentElementOnly.ToString());
      Set("LogInfo", _msmqClass.LogInfo.ToString());
      Set("MaxThreads", _msmqClass.MaxThreads.ToString());

      // The folder watcher reads the folder from the element's text.
      _baseXmlElement.InnerText = _msmqClass.FolderToWatch;
      // Setting DialogResult closes the modal dialog; the early returns above leave it open for
      // another try.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The attribute's value, or defaultValue when the entry has no such attribute.
    /// </summary>
    private string Get(string attribName, string defaultValue)
    {
      XmlAttribute attribute = _baseXmlElement.Attributes[attribName];
      return attribute == null ? defaultValue : attribute.Value;
    }

    /// <summary>
    /// Sets the attribute, appending it when the entry has none yet.
    /// </summary>
    private void Set(string attribName, string value)
    {
      if(_baseXmlElement.Attributes[attribName] == null)
      {
        // The attribute is created by the element's own document, because the attribute collection
        // accepts only attributes from the same document.
        _baseXmlElement.Attributes.Append(_baseXmlElement.OwnerDocument.CreateAttribute(attribName));
      }
      _baseXmlElement.Attributes[attribName].Value = value;
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the Common, Class and MSMQ tabs. The MSMQ tab's two text editors and two check
    /// editors are bound with OnPropertyChanged, so each edit reaches _msmqClass at once rather
    /// than when the field is left.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
      this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
      this._folderCommonOptionsControl = new FolderCommonOptionsControl();
      this._folderClassControl = new FolderClassControl();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this._queueNameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this._messageCodeTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this._pasteFileContentCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._documentElementOnlyCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this._okButton = new Infragistics.Win.Misc.UltraButton();
      this._cancelButton = new Infragistics.Win.Misc.UltraButton();
      this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
      this.ultraTabControl1.SuspendLayout();
      this.SuspendLayout();
      //
      // ultraTabPageControl1
      //
      this.ultraTabPageControl1.Controls.Add(this._folderCommonOptionsControl);
      this.ultraTabPageControl1.Name = "ultraTabPageControl1";
      this.ultraTabPageControl1.Size = new System.Drawing.Size(560, 384);
      this._folderCommonOptionsControl.Location = new System.Drawing.Point(3, 12);
      this._folderCommonOptionsControl.Name = "_folderCommonOptionsControl";
      this._folderCommonOptionsControl.Size = new System.Drawing.Size(383, 203);
      //
      // ultraTabPageControl2
      //
      this.ultraTabPageControl2.Controls.Add(this._folderClassControl);
      this.ultraTabPageControl2.Name = "ultraTabPageControl2";
      this.ultraTabPageControl2.Size = new System.Drawing.Size(560, 384);
      this._folderClassControl.Location = new System.Drawing.Point(15, 14);
      this._folderClassControl.Name = "_folderClassControl";
      this._folderClassControl.Size = new System.Drawing.Size(522, 381);
      //
      // ultraTabPageControl3
      //
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel1);
      this.ultraTabPageControl3.Controls.Add(this._queueNameTextEditor);
      this.ultraTabPageControl3.Controls.Add(this.ultraLabel2);
      this.ultraTabPageControl3.Controls.Add(this._messageCodeTextEditor);
      this.ultraTabPageControl3.Controls.Add(this._pasteFileContentCheckEditor);
      this.ultraTabPageControl3.Controls.Add(this._documentElementOnlyCheckEditor);
      this.ultraTabPageControl3.Name = "ultraTabPageControl3";
      this.ultraTabPageControl3.Size = new System.Drawing.Size(560, 384);
      this.ultraLabel1.Location = new System.Drawing.Point(17, 22);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(130, 23);
      this.ultraLabel1.Text = "Queue name";
      this._queueNameTextEditor.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "QueueName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._queueNameTextEditor.Location = new System.Drawing.Point(153, 19);
      this._queueNameTextEditor.Name = "_queueNameTextEditor";
      this._queueNameTextEditor.Size = new System.Drawing.Size(377, 21);
      this.ultraLabel2.Location = new System.Drawing.Point(17, 53);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(130, 23);
      this.ultraLabel2.Text = "Message code";
      this._messageCodeTextEditor.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "MessageCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._messageCodeTextEditor.Location = new System.Drawing.Point(153, 50);
      this._messageCodeTextEditor.Name = "_messageCodeTextEditor";
      this._messageCodeTextEditor.Size = new System.Drawing.Size(120, 21);
      this._pasteFileContentCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "PasteFileContentIntoDESCRPTIONAttribute", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._pasteFileContentCheckEditor.Location = new System.Drawing.Point(17, 84);
      this._pasteFileContentCheckEditor.Name = "_pasteFileContentCheckEditor";
      this._pasteFileContentCheckEditor.Size = new System.Drawing.Size(400, 20);
      this._pasteFileContentCheckEditor.Text = "Paste the file's content into the DESCRIPTION attribute";
      this._documentElementOnlyCheckEditor.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "DocumentElementOnly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this._documentElementOnlyCheckEditor.Location = new System.Drawing.Point(17, 112);
      this._documentElementOnlyCheckEditor.Name = "_documentElementOnlyCheckEditor";
      this._documentElementOnlyCheckEditor.Size = new System.Drawing.Size(400, 20);
      this._documentElementOnlyCheckEditor.Text = "Document element only";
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
      ultraTab1.TabPage = this.ultraTabPageControl1;
      ultraTab1.Text = "Common";
      ultraTab2.TabPage = this.ultraTabPageControl2;
      ultraTab2.Text = "Class";
      ultraTab3.TabPage = this.ultraTabPageControl3;
      ultraTab3.Text = "MSMQ";
      this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      //
      // _okButton, _cancelButton
      //
      this._okButton.Location = new System.Drawing.Point(217, 445);
      this._okButton.Name = "_okButton";
      this._okButton.Size = new System.Drawing.Size(75, 23);
      this._okButton.Text = "&Ok";
      this._okButton.Click += new System.EventHandler(this._okButton_Click);
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Location = new System.Drawing.Point(298, 445);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.Size = new System.Drawing.Size(75, 23);
      this._cancelButton.Text = "&Cancel";
      this._bindingSource.DataSource = typeof(ConfigBuilder.FEH.BusinessEntities.MSMQClass);
      //
      // MSMQForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(588, 480);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._okButton);
      this.Controls.Add(this.ultraTabControl1);
      this.Name = "MSMQForm";
      this.Text = "MSMQ";
      ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
      this.ultraTabControl1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
