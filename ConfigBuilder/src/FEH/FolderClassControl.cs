/*
 * Edits one folder-watching entry: name, watched, failed and archive folders, file filter, the way
 * to check whether a file is still open, and database logging. Each editor is bound by property
 * name to the object passed to Initialize, and each Browse button fills its folder editor from a
 * folder dialog.
 */
using System;
using System.Windows.Forms;
using ConfigBuilder.FEH.BusinessEntities;

namespace ConfigBuilder.FEH
{
    public partial class FolderClassControl : System.Windows.Forms.UserControl
    {
        private ConfigBuilder.FEH.BusinessEntities.FolderClass _folderClass;

        public FolderClassControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Call this before any editing: until then the binding source holds only the designer's
        /// type, so edits reach no object. Calling it again rebinds every editor to the new object.
        /// </summary>
        public void Initialize(ConfigBuilder.FEH.BusinessEntities.FolderClass folderClass)
        {
            _folderClass = folderClass;
            _bindingSource.DataSource = _folderClass;
        }

        private void FolderClassControl_Load(object sender, System.EventArgs e)
        {
        }

        private void _browseWatchButton_Click(object sender, System.EventArgs e)
        {
            // Cancel leaves the path unchanged; on OK, setting Text flows through the
            // OnPropertyChanged binding into FolderToWatch, and the other Browse handlers do the
            // same for their folders.
            if (_folderToWatchBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _folderToWatchTextEdit.Text = _folderToWatchBrowserDialog.SelectedPath;
            }

        }

        private void _browseFailedButton_Click(object sender, System.EventArgs e)
        {
            if (_failedFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _failedFolderTextEdit.Text = _failedFolderBrowserDialog.SelectedPath;
            }
        }

        private void _copyFileRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void _openFileInNonShareModeRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void _browseArchiveButton_Click(object sender, System.EventArgs e)
        {
            if (_archiveFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _archiveFolderTextBox.Text = _archiveFolderBrowserDialog.SelectedPath;
            }
        }
    }
}
