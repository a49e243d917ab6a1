/*
 * Lets the user edit the LogInfo flag and the MaxThreads value of the object passed to Initialize,
 * through a binding source to which both editors are bound by property name.
 */
using System.Windows.Forms;
using ConfigBuilder.FEH.BusinessEntities;

namespace ConfigBuilder.FEH
{
    public partial class FolderCommonOptionsControl : System.Windows.Forms.UserControl
    {
        private ConfigBuilder.FEH.BusinessEntities.FolderCommonOptions _folderCommonOptions;

        public FolderCommonOptionsControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Setting the data source rebinds both editors to this object.
        /// </summary>
        public void Initialize(ConfigBuilder.FEH.BusinessEntities.FolderCommonOptions folderCommonOptions)
        {
            _folderCommonOptions = folderCommonOptions;
            _bindingSource.DataSource = _folderCommonOptions;
        }
    }
}
