namespace ConfigBuilder.FEH
{
    partial class FolderClassControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton _openFileInNonShareModeRadioButton;
        private System.Windows.Forms.Label label8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _timeoutTextEdit;
        private System.Windows.Forms.RadioButton _timeoutRadioButton;
        private System.Windows.Forms.Label label17;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _fileFilterTextEdit;
        private System.Windows.Forms.CheckBox _watchingNoWindowsShareCheckBox;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _connectionStringTextBox;
        private System.Windows.Forms.Label label3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _storedProcedureNameTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox _logToDatabaseCheckBox;
        private System.Windows.Forms.Button _browseFailedButton;
        private System.Windows.Forms.Label label12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _failedFolderTextEdit;
        private System.Windows.Forms.Button _browseWatchButton;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _nameTextEdit;
        private System.Windows.Forms.Label label14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _folderToWatchTextEdit;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.BindingSource _bindingSource;
        private System.Windows.Forms.FolderBrowserDialog _folderToWatchBrowserDialog;
        private System.Windows.Forms.FolderBrowserDialog _failedFolderBrowserDialog;
        private System.Windows.Forms.Label label7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _archiveFolderTextBox;
        private System.Windows.Forms.Button _browseArchiveButton;
        private System.Windows.Forms.FolderBrowserDialog _archiveFolderBrowserDialog;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._openFileInNonShareModeRadioButton = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this._timeoutTextEdit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._timeoutRadioButton = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this._fileFilterTextEdit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._watchingNoWindowsShareCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._connectionStringTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label3 = new System.Windows.Forms.Label();
            this._storedProcedureNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label4 = new System.Windows.Forms.Label();
            this._logToDatabaseCheckBox = new System.Windows.Forms.CheckBox();
            this._browseFailedButton = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this._failedFolderTextEdit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._browseWatchButton = new System.Windows.Forms.Button();
            this._nameTextEdit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label14 = new System.Windows.Forms.Label();
            this._folderToWatchTextEdit = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this._folderToWatchBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._failedFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label7 = new System.Windows.Forms.Label();
            this._archiveFolderTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._browseArchiveButton = new System.Windows.Forms.Button();
            this._archiveFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeoutTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileFilterTextEdit)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStringTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._storedProcedureNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._failedFolderTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._folderToWatchTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._archiveFolderTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this._openFileInNonShareModeRadioButton);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this._timeoutTextEdit);
            this.groupBox2.Controls.Add(this._timeoutRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(3, 172);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(499, 60);
            this.groupBox2.TabIndex = 55;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Methods to check if file is opened";
            // 
            // _openFileInNonShareModeRadioButton
            // 
            this._openFileInNonShareModeRadioButton.Checked = true;
            this._openFileInNonShareModeRadioButton.Location = new System.Drawing.Point(253, 24);
            this._openFileInNonShareModeRadioButton.Name = "_openFileInNonShareModeRadioButton";
            this._openFileInNonShareModeRadioButton.Size = new System.Drawing.Size(224, 24);
            this._openFileInNonShareModeRadioButton.TabIndex = 3;
            this._openFileInNonShareModeRadioButton.TabStop = true;
            this._openFileInNonShareModeRadioButton.Text = "Open file in non-share mode for writing";
            this._openFileInNonShareModeRadioButton.CheckedChanged += new System.EventHandler(this._openFileInNonShareModeRadioButton_CheckedChanged);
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
            // _timeoutTextEdit
            // 
            appearance4.TextHAlign = Infragistics.Win.HAlign.Right;
            this._timeoutTextEdit.Appearance = appearance4;
            this._timeoutTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "TimeoutFileProcessing", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._timeoutTextEdit.Location = new System.Drawing.Point(85, 27);
            this._timeoutTextEdit.Name = "_timeoutTextEdit";
            this._timeoutTextEdit.Size = new System.Drawing.Size(47, 21);
            this._timeoutTextEdit.TabIndex = 42;
            this._timeoutTextEdit.Text = "0";
            // 
            // _timeoutRadioButton
            // 
            this._timeoutRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "UseTimeoutToCheckIfFileIsOpen", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._timeoutRadioButton.Location = new System.Drawing.Point(13, 24);
            this._timeoutRadioButton.Name = "_timeoutRadioButton";
            this._timeoutRadioButton.Size = new System.Drawing.Size(66, 24);
            this._timeoutRadioButton.TabIndex = 2;
            this._timeoutRadioButton.Text = "Timeout";
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(12, 133);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 16);
            this.label17.TabIndex = 60;
            this.label17.Text = "Filter";
            // 
            // _fileFilterTextEdit
            // 
            this._fileFilterTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "Filter", true));
            this._fileFilterTextEdit.Location = new System.Drawing.Point(141, 130);
            this._fileFilterTextEdit.Name = "_fileFilterTextEdit";
            this._fileFilterTextEdit.Size = new System.Drawing.Size(279, 21);
            this._fileFilterTextEdit.TabIndex = 59;
            this._fileFilterTextEdit.Text = "*.*";
            // 
            // _watchingNoWindowsShareCheckBox
            // 
            this._watchingNoWindowsShareCheckBox.BackColor = System.Drawing.Color.Transparent;
            this._watchingNoWindowsShareCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "WatchingNonWindowsShare", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._watchingNoWindowsShareCheckBox.Location = new System.Drawing.Point(3, 238);
            this._watchingNoWindowsShareCheckBox.Name = "_watchingNoWindowsShareCheckBox";
            this._watchingNoWindowsShareCheckBox.Size = new System.Drawing.Size(360, 24);
            this._watchingNoWindowsShareCheckBox.TabIndex = 56;
            this._watchingNoWindowsShareCheckBox.Text = "Watching non-Windows share";
            this._watchingNoWindowsShareCheckBox.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this._connectionStringTextBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this._storedProcedureNameTextBox);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(3, 297);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 64);
            this.panel1.TabIndex = 53;
            // 
            // _connectionStringTextBox
            // 
            this._connectionStringTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "LogConnectionString", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._connectionStringTextBox.Location = new System.Drawing.Point(176, 32);
            this._connectionStringTextBox.MaxLength = 32000;
            this._connectionStringTextBox.Name = "_connectionStringTextBox";
            this._connectionStringTextBox.Size = new System.Drawing.Size(312, 21);
            this._connectionStringTextBox.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(8, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 16);
            this.label3.TabIndex = 31;
            this.label3.Text = "Connection string";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _storedProcedureNameTextBox
            // 
            this._storedProcedureNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "LogStoredProcedure", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._storedProcedureNameTextBox.Location = new System.Drawing.Point(176, 5);
            this._storedProcedureNameTextBox.MaxLength = 32000;
            this._storedProcedureNameTextBox.Name = "_storedProcedureNameTextBox";
            this._storedProcedureNameTextBox.Size = new System.Drawing.Size(312, 21);
            this._storedProcedureNameTextBox.TabIndex = 30;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(8, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 16);
            this.label4.TabIndex = 29;
            this.label4.Text = "Stored procedure name";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _logToDatabaseCheckBox
            // 
            this._logToDatabaseCheckBox.BackColor = System.Drawing.Color.Transparent;
            this._logToDatabaseCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._bindingSource, "LogToDatabase", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._logToDatabaseCheckBox.Location = new System.Drawing.Point(3, 258);
            this._logToDatabaseCheckBox.Name = "_logToDatabaseCheckBox";
            this._logToDatabaseCheckBox.Size = new System.Drawing.Size(360, 24);
            this._logToDatabaseCheckBox.TabIndex = 52;
            this._logToDatabaseCheckBox.Text = "Log to database (execute stored procedure)";
            this._logToDatabaseCheckBox.UseVisualStyleBackColor = false;
            // 
            // _browseFailedButton
            // 
            this._browseFailedButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseFailedButton.Location = new System.Drawing.Point(428, 62);
            this._browseFailedButton.Name = "_browseFailedButton";
            this._browseFailedButton.Size = new System.Drawing.Size(80, 20);
            this._browseFailedButton.TabIndex = 49;
            this._browseFailedButton.Text = "Browse ...";
            this._browseFailedButton.Click += new System.EventHandler(this._browseFailedButton_Click);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(12, 66);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 16);
            this.label12.TabIndex = 50;
            this.label12.Text = "Failed folder";
            // 
            // _failedFolderTextEdit
            // 
            this._failedFolderTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "FailedFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._failedFolderTextEdit.Location = new System.Drawing.Point(141, 62);
            this._failedFolderTextEdit.Name = "_failedFolderTextEdit";
            this._failedFolderTextEdit.Size = new System.Drawing.Size(279, 21);
            this._failedFolderTextEdit.TabIndex = 48;
            // 
            // _browseWatchButton
            // 
            this._browseWatchButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseWatchButton.Location = new System.Drawing.Point(428, 35);
            this._browseWatchButton.Name = "_browseWatchButton";
            this._browseWatchButton.Size = new System.Drawing.Size(80, 20);
            this._browseWatchButton.TabIndex = 45;
            this._browseWatchButton.Text = "Browse ...";
            this._browseWatchButton.Click += new System.EventHandler(this._browseWatchButton_Click);
            // 
            // _nameTextEdit
            // 
            this._nameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._nameTextEdit.Location = new System.Drawing.Point(141, 11);
            this._nameTextEdit.Name = "_nameTextEdit";
            this._nameTextEdit.Size = new System.Drawing.Size(279, 21);
            this._nameTextEdit.TabIndex = 42;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(12, 39);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 16);
            this.label14.TabIndex = 44;
            this.label14.Text = "Folder to watch";
            // 
            // _folderToWatchTextEdit
            // 
            this._folderToWatchTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "FolderToWatch", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._folderToWatchTextEdit.Location = new System.Drawing.Point(141, 35);
            this._folderToWatchTextEdit.Name = "_folderToWatchTextEdit";
            this._folderToWatchTextEdit.Size = new System.Drawing.Size(279, 21);
            this._folderToWatchTextEdit.TabIndex = 43;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(12, 14);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 16);
            this.label13.TabIndex = 41;
            this.label13.Text = "Name";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(12, 94);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 64;
            this.label7.Text = "Folder archive";
            // 
            // _archiveFolderTextBox
            // 
            this._archiveFolderTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._bindingSource, "ArchiveFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._archiveFolderTextBox.Location = new System.Drawing.Point(141, 89);
            this._archiveFolderTextBox.Name = "_archiveFolderTextBox";
            this._archiveFolderTextBox.Size = new System.Drawing.Size(279, 21);
            this._archiveFolderTextBox.TabIndex = 63;
            // 
            // _browseArchiveButton
            // 
            this._browseArchiveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._browseArchiveButton.Location = new System.Drawing.Point(428, 88);
            this._browseArchiveButton.Name = "_browseArchiveButton";
            this._browseArchiveButton.Size = new System.Drawing.Size(80, 20);
            this._browseArchiveButton.TabIndex = 65;
            this._browseArchiveButton.Text = "Browse ...";
            this._browseArchiveButton.Click += new System.EventHandler(this._browseArchiveButton_Click);
            // 
            // _bindingSource
            // 
            this._bindingSource.DataSource = typeof(ConfigBuilder.FEH.BusinessEntities.FolderClass);
            // 
            // FolderClassControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._browseArchiveButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this._archiveFolderTextBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label17);
            this.Controls.Add(this._fileFilterTextEdit);
            this.Controls.Add(this._watchingNoWindowsShareCheckBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._logToDatabaseCheckBox);
            this.Controls.Add(this._browseFailedButton);
            this.Controls.Add(this.label12);
            this.Controls.Add(this._failedFolderTextEdit);
            this.Controls.Add(this._browseWatchButton);
            this.Controls.Add(this._nameTextEdit);
            this.Controls.Add(this.label14);
            this.Controls.Add(this._folderToWatchTextEdit);
            this.Controls.Add(this.label13);
            this.Name = "FolderClassControl";
            this.Size = new System.Drawing.Size(522, 381);
            this.Load += new System.EventHandler(this.FolderClassControl_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._timeoutTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fileFilterTextEdit)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStringTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._storedProcedureNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._failedFolderTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._folderToWatchTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._archiveFolderTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
