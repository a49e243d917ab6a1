/*
 * A dialog edits one disk-cleanup configuration element in place. The constructor loads its
 * PathList, FileMaskList and TimeFilter children into two DataTable-bound grids and the time
 * editors, and appends any missing child with defaults so the later save steps find it. The Ok
 * button runs Save, which stamps a Class attribute and then writes the three sections back in
 * order, stopping at the first that returns false. DialogResult becomes OK only when every section
 * saves, while Cancel closes the dialog without calling Save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

namespace ConfigBuilder 
{
	public class DiskCleanup : System.Windows.Forms.Form
	{
		/// <summary>
		/// These names serve both as DataTable column names and as grid column keys;
		/// COLUMN_SEARCHTREE is also the XML attribute name, while the path text is stored under
		/// "PathValue".
		/// </summary>
		private static string COLUMN_FILEFILTER	   = "FileFilters";
		private static string COLUMN_PATH		   = "Path";
		private static string COLUMN_SEARCHTREE    = "SearchTree";

		/// <summary>
		/// The caller's element, read at load and modified directly by the init and save methods,
		/// so child nodes appended during load stay even if the dialog is cancelled.
		/// </summary>
		private XmlNode baseXmlElement;

		private UltraButton CancelBtn;
		private UltraButton OkBtn;

		private UltraGrid pathsList;
		private UltraTabControl tabControl;
		private UltraTabSharedControlsPage tabSharedControls;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabPagePathsList;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabPageFilters;
		private System.Windows.Forms.FolderBrowserDialog pathBrowserDialog;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel groupBoxPanelFilterFileName;
		private Infragistics.Win.Misc.UltraExpandableGroupBox grupUseFilterFileName;
		private System.Windows.Forms.Label labelTimeHours;
		private System.Windows.Forms.Label labelTimeDays;
		private System.Windows.Forms.Label labelTimeMode;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor timeHours;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor timeDays;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor timeMode;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel groupBoxPanelFilterTime;
		private Infragistics.Win.Misc.UltraExpandableGroupBox grupUseFilterTime;
		private Infragistics.Win.UltraWinGrid.UltraGrid fileFilters;
		private System.Windows.Forms.ContextMenu menuFileFilterList;
		private System.Windows.Forms.MenuItem menuFileAdd;
		private System.Windows.Forms.MenuItem menuFileDelete;
		private System.Windows.Forms.Label labelTimeMinutes;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor timeMinutes;
		private System.Windows.Forms.MenuItem menuPathListAdd;
		private System.Windows.Forms.MenuItem menuPatchListDelete;
		private System.Windows.Forms.MenuItem menuPathListChange;
		private System.Windows.Forms.ContextMenu menuPathsList;

		private System.ComponentModel.Container components = null;

		public DiskCleanup(XmlNode baseXmlElement)
		{
			// Must run before the init methods, which set DataSource, Expanded and Value on
			// controls that only exist after this call.
			InitializeComponent();

			this.baseXmlElement = baseXmlElement;

			InitPathsList();
			InitFileFilterList();
			InitTimeFilter();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.tabPagePathsList = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pathsList = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.menuPathsList = new System.Windows.Forms.ContextMenu();
			this.menuPathListAdd = new System.Windows.Forms.MenuItem();
			this.menuPatchListDelete = new System.Windows.Forms.MenuItem();
			this.menuPathListChange = new System.Windows.Forms.MenuItem();
			this.tabPageFilters = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grupUseFilterTime = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.groupBoxPanelFilterTime = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.labelTimeMinutes = new System.Windows.Forms.Label();
			this.labelTimeHours = new System.Windows.Forms.Label();
			this.timeDays = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.timeHours = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.timeMode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.labelTimeMode = new System.Windows.Forms.Label();
			this.timeMinutes = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.labelTimeDays = new System.Windows.Forms.Label();
			this.grupUseFilterFileName = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.groupBoxPanelFilterFileName = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.fileFilters = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.menuFileFilterList = new System.Windows.Forms.ContextMenu();
			this.menuFileAdd = new System.Windows.Forms.MenuItem();
			this.menuFileDelete = new System.Windows.Forms.MenuItem();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OkBtn = new Infragistics.Win.Misc.UltraButton();
			this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.tabSharedControls = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.pathBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.tabPagePathsList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pathsList)).BeginInit();
			this.tabPageFilters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grupUseFilterTime)).BeginInit();
			this.grupUseFilterTime.SuspendLayout();
			this.groupBoxPanelFilterTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeHours)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grupUseFilterFileName)).BeginInit();
			this.grupUseFilterFileName.SuspendLayout();
			this.groupBoxPanelFilterFileName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileFilters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPagePathsList
			// 
			this.tabPagePathsList.Controls.Add(this.pathsList);
			this.tabPagePathsList.Location = new System.Drawing.Point(1, 23);
			this.tabPagePathsList.Name = "tabPagePathsList";
			this.tabPagePathsList.Size = new System.Drawing.Size(514, 334);
			// 
			// pathsList
			// 
			this.pathsList.ContextMenu = this.menuPathsList;
			appearance1.BackColor = System.Drawing.Color.White;
			this.pathsList.DisplayLayout.Appearance = appearance1;
			this.pathsList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.pathsList.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
			this.pathsList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.pathsList.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
			this.pathsList.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.pathsList.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.pathsList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pathsList.Location = new System.Drawing.Point(0, 0);
			this.pathsList.Name = "pathsList";
			this.pathsList.Size = new System.Drawing.Size(514, 334);
			this.pathsList.TabIndex = 0;
			this.pathsList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.pathsList_InitializeLayout);
			// 
			// menuPathsList
			// 
			this.menuPathsList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuPathListAdd,
																						   this.menuPatchListDelete,
																						   this.menuPathListChange});
			// 
			// menuPathListAdd
			// 
			this.menuPathListAdd.Index = 0;
			this.menuPathListAdd.Text = "Add";
			this.menuPathListAdd.Click += new System.EventHandler(this.menuPathListAdd_Click);
			// 
			// menuPatchListDelete
			// 
			this.menuPatchListDelete.Index = 1;
			this.menuPatchListDelete.Text = "Delete";
			this.menuPatchListDelete.Click += new System.EventHandler(this.menuPatchListDelete_Click);
			// 
			// menuPathListChange
			// 
			this.menuPathListChange.Index = 2;
			this.menuPathListChange.Text = "Change";
			this.menuPathListChange.Click += new System.EventHandler(this.menuPathListChange_Click);
			// 
			// tabPageFilters
			// 
			this.tabPageFilters.Controls.Add(this.grupUseFilterTime);
			this.tabPageFilters.Controls.Add(this.grupUseFilterFileName);
			this.tabPageFilters.Location = new System.Drawing.Point(-10000, -10000);
			this.tabPageFilters.Name = "tabPageFilters";
			this.tabPageFilters.Size = new System.Drawing.Size(514, 334);
			// 
			// grupUseFilterTime
			// 
			this.grupUseFilterTime.BackColorInternal = System.Drawing.Color.Gainsboro;
			this.grupUseFilterTime.Controls.Add(this.groupBoxPanelFilterTime);
			this.grupUseFilterTime.Dock = System.Windows.Forms.DockStyle.Top;
			this.grupUseFilterTime.ExpandedSize = new System.Drawing.Size(514, 80);
			this.grupUseFilterTime.Location = new System.Drawing.Point(0, 256);
			this.grupUseFilterTime.Name = "grupUseFilterTime";
			this.grupUseFilterTime.Size = new System.Drawing.Size(514, 80);
			this.grupUseFilterTime.TabIndex = 3;
			this.grupUseFilterTime.Text = "Use \"Time\" filter";
			// 
			// groupBoxPanelFilterTime
			// 
			this.groupBoxPanelFilterTime.Controls.Add(this.labelTimeMinutes);
			this.groupBoxPanelFilterTime.Controls.Add(this.labelTimeHours);
			this.groupBoxPanelFilterTime.Controls.Add(this.timeDays);
			this.groupBoxPanelFilterTime.Controls.Add(this.timeHours);
			this.groupBoxPanelFilterTime.Controls.Add(this.timeMode);
			this.groupBoxPanelFilterTime.Controls.Add(this.labelTimeMode);
			this.groupBoxPanelFilterTime.Controls.Add(this.timeMinutes);
			this.groupBoxPanelFilterTime.Controls.Add(this.labelTimeDays);
			this.groupBoxPanelFilterTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxPanelFilterTime.Location = new System.Drawing.Point(3, 19);
			this.groupBoxPanelFilterTime.Name = "groupBoxPanelFilterTime";
			this.groupBoxPanelFilterTime.Size = new System.Drawing.Size(508, 58);
			this.groupBoxPanelFilterTime.TabIndex = 0;
			// 
			// labelTimeMinutes
			// 
			this.labelTimeMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTimeMinutes.Location = new System.Drawing.Point(224, 8);
			this.labelTimeMinutes.Name = "labelTimeMinutes";
			this.labelTimeMinutes.Size = new System.Drawing.Size(56, 16);
			this.labelTimeMinutes.TabIndex = 16;
			this.labelTimeMinutes.Text = "Minutes";
			this.labelTimeMinutes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// labelTimeHours
			// 
			this.labelTimeHours.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTimeHours.Location = new System.Drawing.Point(168, 8);
			this.labelTimeHours.Name = "labelTimeHours";
			this.labelTimeHours.Size = new System.Drawing.Size(56, 16);
			this.labelTimeHours.TabIndex = 15;
			this.labelTimeHours.Text = "Hours";
			this.labelTimeHours.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// timeDays
			// 
			this.timeDays.Location = new System.Drawing.Point(96, 24);
			this.timeDays.MaxValue = ((object)(360));
			this.timeDays.MinValue = ((object)(0));
			this.timeDays.Name = "timeDays";
			this.timeDays.PromptChar = ' ';
			this.timeDays.Size = new System.Drawing.Size(72, 21);
			this.timeDays.TabIndex = 10;
			// 
			// timeHours
			// 
			this.timeHours.Location = new System.Drawing.Point(168, 24);
			this.timeHours.MaxValue = ((object)(23));
			this.timeHours.MinValue = ((object)(0));
			this.timeHours.Name = "timeHours";
			this.timeHours.PromptChar = ' ';
			this.timeHours.Size = new System.Drawing.Size(56, 21);
			this.timeHours.TabIndex = 11;
			// 
			// timeMode
			// 
			valueListItem1.DataValue = "LAST";
			valueListItem1.DisplayText = "Last";
			valueListItem2.DataValue = "OLDERS";
			valueListItem2.DisplayText = "Olders";
			this.timeMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																				  valueListItem1,
																				  valueListItem2});
			this.timeMode.LimitToList = true;
			this.timeMode.Location = new System.Drawing.Point(8, 24);
			this.timeMode.Name = "timeMode";
			this.timeMode.Size = new System.Drawing.Size(80, 21);
			this.timeMode.TabIndex = 9;
			this.timeMode.Text = "Last";
			// 
			// labelTimeMode
			// 
			this.labelTimeMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTimeMode.Location = new System.Drawing.Point(8, 8);
			this.labelTimeMode.Name = "labelTimeMode";
			this.labelTimeMode.Size = new System.Drawing.Size(80, 16);
			this.labelTimeMode.TabIndex = 13;
			this.labelTimeMode.Text = "Filter mode";
			this.labelTimeMode.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// timeMinutes
			// 
			this.timeMinutes.Location = new System.Drawing.Point(224, 24);
			this.timeMinutes.MaxValue = ((object)(59));
			this.timeMinutes.MinValue = ((object)(0));
			this.timeMinutes.Name = "timeMinutes";
			this.timeMinutes.PromptChar = ' ';
			this.timeMinutes.Size = new System.Drawing.Size(72, 21);
			this.timeMinutes.TabIndex = 12;
			// 
			// labelTimeDays
			// 
			this.labelTimeDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTimeDays.Location = new System.Drawing.Point(104, 8);
			this.labelTimeDays.Name = "labelTimeDays";
			this.labelTimeDays.Size = new System.Drawing.Size(64, 16);
			this.labelTimeDays.TabIndex = 14;
			this.labelTimeDays.Text = "Days";
			this.labelTimeDays.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// grupUseFilterFileName
			// 
			this.grupUseFilterFileName.BackColorInternal = System.Drawing.Color.Gainsboro;
			this.grupUseFilterFileName.Controls.Add(this.groupBoxPanelFilterFileName);
			this.grupUseFilterFileName.Dock = System.Windows.Forms.DockStyle.Top;
			this.grupUseFilterFileName.ExpandedSize = new System.Drawing.Size(514, 256);
			this.grupUseFilterFileName.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.RoundedSolid;
			this.grupUseFilterFileName.Location = new System.Drawing.Point(0, 0);
			this.grupUseFilterFileName.Name = "grupUseFilterFileName";
			this.grupUseFilterFileName.Size = new System.Drawing.Size(514, 256);
			this.grupUseFilterFileName.TabIndex = 2;
			this.grupUseFilterFileName.Text = "Use \"File Name\" filter";
			// 
			// groupBoxPanelFilterFileName
			// 
			this.groupBoxPanelFilterFileName.AutoScrollMargin = new System.Drawing.Size(1, 1);
			this.groupBoxPanelFilterFileName.Controls.Add(this.fileFilters);
			this.groupBoxPanelFilterFileName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxPanelFilterFileName.Location = new System.Drawing.Point(3, 21);
			this.groupBoxPanelFilterFileName.Name = "groupBoxPanelFilterFileName";
			this.groupBoxPanelFilterFileName.Size = new System.Drawing.Size(508, 232);
			this.groupBoxPanelFilterFileName.TabIndex = 0;
			// 
			// fileFilters
			// 
			this.fileFilters.ContextMenu = this.menuFileFilterList;
			appearance2.BackColor = System.Drawing.Color.White;
			this.fileFilters.DisplayLayout.Appearance = appearance2;
			this.fileFilters.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.fileFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileFilters.Location = new System.Drawing.Point(0, 0);
			this.fileFilters.Name = "fileFilters";
			this.fileFilters.Size = new System.Drawing.Size(508, 232);
			this.fileFilters.TabIndex = 0;
			// 
			// menuFileFilterList
			// 
			this.menuFileFilterList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuFileAdd,
																							   this.menuFileDelete});
			// 
			// menuFileAdd
			// 
			this.menuFileAdd.Index = 0;
			this.menuFileAdd.Text = "Add";
			this.menuFileAdd.Click += new System.EventHandler(this.menuFileAdd_Click);
			// 
			// menuFileDelete
			// 
			this.menuFileDelete.Index = 1;
			this.menuFileDelete.Text = "Delete";
			this.menuFileDelete.Click += new System.EventHandler(this.menuFileDelete_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(266, 368);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "&Cancel";
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(186, 368);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex = 3;
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabSharedControls);
			this.tabControl.Controls.Add(this.tabPagePathsList);
			this.tabControl.Controls.Add(this.tabPageFilters);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SharedControlsPage = this.tabSharedControls;
			this.tabControl.Size = new System.Drawing.Size(518, 360);
			this.tabControl.TabIndex = 5;
			ultraTab1.TabPage = this.tabPagePathsList;
			ultraTab1.Text = "Paths list";
			ultraTab2.TabPage = this.tabPageFilters;
			ultraTab2.Text = "Filters";
			this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																								 ultraTab1,
																								 ultraTab2});
			// 
			// tabSharedControls
			// 
			this.tabSharedControls.Location = new System.Drawing.Point(-10000, -10000);
			this.tabSharedControls.Name = "tabSharedControls";
			this.tabSharedControls.Size = new System.Drawing.Size(514, 334);
			// 
			// DiskCleanup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(518, 387);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.MaximumSize = new System.Drawing.Size(534, 425);
			this.MinimumSize = new System.Drawing.Size(534, 425);
			this.Name = "DiskCleanup";
			this.Text = "DiskCleanup";
			this.tabPagePathsList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pathsList)).EndInit();
			this.tabPageFilters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grupUseFilterTime)).EndInit();
			this.grupUseFilterTime.ResumeLayout(false);
			this.groupBoxPanelFilterTime.ResumeLayout(false);
			this.groupBoxPanelFilterTime.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeHours)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grupUseFilterFileName)).EndInit();
			this.grupUseFilterFileName.ResumeLayout(false);
			this.groupBoxPanelFilterFileName.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileFilters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds a two-column table (Path string, SearchTree bool) with one row per child of
		/// PathList, taken from its PathValue and SearchTree attributes.
		/// </summary>
		private void InitPathsList()
		{
			DataTable dt = new DataTable();

			dt.Columns.Add(COLUMN_PATH, typeof(string));
			dt.Columns.Add(COLUMN_SEARCHTREE, typeof(bool));
			try
			{
				XmlNode node = baseXmlElement.SelectSingleNode("PathList");
				if (node != null)
				{
					foreach (XmlNode childNode in node.ChildNodes)
					{
						// A child missing either attribute throws NullReferenceException, and
						// SearchTree text other than true or false in any case throws
						// FormatException; the catch then keeps the rows loaded so far.
						dt.Rows.Add(new object[]{childNode.Attributes["PathValue"].Value, bool.Parse(childNode.Attributes[COLUMN_SEARCHTREE].Value)});
					}
				}
				else
				{
					XmlNode rootNode = null;
					// Appends an empty PathList so SavePathsList can select it later.
					rootNode = baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "PathList", "");
					baseXmlElement.AppendChild(rootNode);
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, "This XML is invalid ! exception >> " + exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Bound after the try so the grid always gets a table, even after an error, because
			// the add handlers cast DataSource back to DataTable.
			pathsList.DataSource = dt;
		}

		private void InitFileFilterList()
		{
			DataTable dt = new DataTable();

			dt.Columns.Add(COLUMN_FILEFILTER, typeof(string));

			try
			{
				XmlNode node = baseXmlElement.SelectSingleNode("FileMaskList");
				if (node != null)
				{
					// The group box's expanded state doubles as the filter's on/off switch, and
					// SaveFileFilterList writes it back to Use.
					grupUseFilterFileName.Expanded = bool.Parse(node.Attributes["Use"].Value);

					foreach (XmlNode childNode in node.ChildNodes)
						dt.Rows.Add(new object[]{childNode.Attributes["Mask"].Value});
				}
				else
				{
					XmlAttribute attr = null;
					XmlNode rootNode = null;
					// Default element: Use="false" and no masks, with the group box collapsed to
					// match.
					rootNode = baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "FileMaskList", "");
					attr = baseXmlElement.OwnerDocument.CreateAttribute("Use");
					grupUseFilterFileName.Expanded = false;
					attr.Value = "false";
					rootNode.Attributes.Append(attr);

					baseXmlElement.AppendChild(rootNode);
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, "This XML is invalid ! exception >> " + exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			fileFilters.DataSource = dt;
		}

		/// <summary>
		/// Reads the TimeFilter attributes into the editors, or creates a TimeFilter with Use
		/// false, zero spans and Mode OLDERS when none exists.
		/// </summary>
		private void InitTimeFilter()
		{
			try
			{
				XmlNode node = baseXmlElement.SelectSingleNode("TimeFilter");
				if (node != null)
				{
					grupUseFilterTime.Expanded = bool.Parse(node.Attributes["Use"].Value);

					// Each span must be integer text; anything else throws FormatException and
					// skips the remaining attributes.
					timeDays.Value = int.Parse(node.Attributes["SpanDays"].Value);
					timeHours.Value = int.Parse(node.Attributes["SpanHours"].Value);
					timeMinutes.Value = int.Parse(node.Attributes["SpanMinutes"].Value);
					timeMode.Value = node.Attributes["Mode"].Value;
				}
				else
				{
					XmlAttribute attr = null;
					XmlNode rootNode = null;
					rootNode = baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "TimeFilter", "");
					attr = baseXmlElement.OwnerDocument.CreateAttribute("Use");
					grupUseFilterTime.Expanded = false;
					attr.Value = "false";
					rootNode.Attributes.Append(attr);
					
					attr = baseXmlElement.OwnerDocument.CreateAttribute("SpanDays");
					attr.Value = "0";
					rootNode.Attributes.Append(attr);

					attr = baseXmlElement.OwnerDocument.CreateAttribute("SpanHours");
					attr.Value = "0";
					rootNode.Attributes.Append(attr);

					attr = baseXmlElement.OwnerDocument.CreateAttribute("SpanMinutes");
					attr.Value = "0";
					rootNode.Attributes.Append(attr);

					attr = baseXmlElement.OwnerDocument.CreateAttribute("Mode");
					attr.Value = "OLDERS";
					// The designer text shows "Last", so the combo is set here to match the OLDERS
					// just written to the new node.
					timeMode.Value = attr.Value;
					rootNode.Attributes.Append(attr);

					baseXmlElement.AppendChild(rootNode);					
				}
			}
			catch (Exception exc)
			{				
				MessageBox.Show(this, "This XML is invalid ! exception >> " + exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void pathsList_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Splits the grid width by fixed fractions, e.g. a 514-pixel grid gives 385 for Path
			// and 102 for SearchTree, truncated by the int casts.
			e.Layout.Bands[0].Columns[COLUMN_PATH].Width =  (int)(pathsList.Width * 0.75);
			e.Layout.Bands[0].Columns[COLUMN_SEARCHTREE].Width =  (int)(pathsList.Width * 0.2);
		}

		/// <summary>
		/// Class is stamped before any section is checked, so it is written even when SavePathsList
		/// rejects an empty list.
		/// </summary>
		private bool Save()
		{
			XmlAttribute attr = null;
			attr = baseXmlElement.Attributes["Class"];
			if (attr == null)
			{
				XmlAttribute classAttribute = baseXmlElement.OwnerDocument.CreateAttribute("Class");
				classAttribute.Value = "DiskCleanup";
				baseXmlElement.Attributes.Append(classAttribute);
			}
			else
			{
				attr.Value = "DiskCleanup";
			}

			if (!SavePathsList()) return false;
			if (!SaveFileFilterList()) return false;
			if (!SaveTimeFilter()) return false;

			return true;
		}

		private bool SavePathsList()
		{
			// Relies on InitPathsList having created PathList; a null result would throw below.
			XmlNode rootNode = baseXmlElement.SelectSingleNode("PathList");
			// Existing Path children are cleared only when there are rows, then rebuilt one per
			// grid row.
			if (rootNode.HasChildNodes && pathsList.Rows.Count > 0)
				rootNode.RemoveAll();

			XmlNode node = null;
			XmlAttribute attr = null;		

			// Because the removal above is skipped with zero rows, rejecting here leaves the old
			// Path children untouched.
			if (pathsList.Rows.Count == 0)
			{
				MessageBox.Show(this, "'Paths list' must have one or more rows !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			for (int i=0; i<pathsList.Rows.Count; i++)
			{
				node = baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "Path", "");

				attr = baseXmlElement.OwnerDocument.CreateAttribute(COLUMN_SEARCHTREE);
				// bool.ToString gives "True" or "False", which bool.Parse in InitPathsList reads
				// back.
				attr.Value = ((bool)this.pathsList.Rows[i].Cells[COLUMN_SEARCHTREE].Value).ToString();
				node.Attributes.Append(attr);
	
				attr = baseXmlElement.OwnerDocument.CreateAttribute("PathValue");
				attr.Value = (string)this.pathsList.Rows[i].Cells[COLUMN_PATH].Value;
				node.Attributes.Append(attr);

				rootNode.AppendChild(node);
			}

			return true;
		}

		/// <summary>
		/// Rewrites FileMaskList from the grid; unlike the paths list, an empty mask list is
		/// accepted.
		/// </summary>
		private bool SaveFileFilterList()
		{
			XmlNode rootNode = baseXmlElement.SelectSingleNode("FileMaskList");
			XmlNode node = null;
			XmlAttribute attr = null;

			if (rootNode.HasChildNodes)
			{
				// XmlNode.RemoveAll drops attributes as well as children, so Use has to be
				// recreated afterwards.
				rootNode.RemoveAll();				
				attr = baseXmlElement.OwnerDocument.CreateAttribute("Use");
				attr.Value = this.grupUseFilterFileName.Expanded.ToString();
				rootNode.Attributes.Append(attr);
			}
			else
			{
				// With no children the node was not cleared, so the Use attribute created at load
				// is updated in place.
				rootNode.Attributes["Use"].Value = this.grupUseFilterFileName.Expanded.ToString();
			}

			for (int i=0; i<fileFilters.Rows.Count; i++)
			{
				node = baseXmlElement.OwnerDocument.CreateNode(XmlNodeType.Element, "FileMask", "");

				attr = baseXmlElement.OwnerDocument.CreateAttribute("Mask");
				attr.Value = (string)this.fileFilters.Rows[i].Cells[COLUMN_FILEFILTER].Value;
				node.Attributes.Append(attr);
				
				rootNode.AppendChild(node);
			}

			return true;
		}

		/// <summary>
		/// Copies the editors into the five existing attributes, which InitTimeFilter guarantees
		/// for new nodes; timeMode.Value is the item's DataValue, LAST or OLDERS.
		/// </summary>
		private bool SaveTimeFilter()
		{
			XmlNode rootNode = baseXmlElement.SelectSingleNode("TimeFilter");

			rootNode.Attributes["Use"].Value = this.grupUseFilterTime.Expanded.ToString();

			rootNode.Attributes["SpanDays"].Value = this.timeDays.Value.ToString();
			rootNode.Attributes["SpanHours"].Value = this.timeHours.Value.ToString();
			rootNode.Attributes["SpanMinutes"].Value = this.timeMinutes.Value.ToString();
			rootNode.Attributes["Mode"].Value = this.timeMode.Value.ToString();

			return true;
		}

		private void menuPathListAdd_Click(object sender, System.EventArgs e)
		{
			// A picked folder becomes a new row with SearchTree false, which the user can tick in
			// the grid.
			if (this.pathBrowserDialog.ShowDialog(this).Equals(DialogResult.OK))
			{
				((DataTable)this.pathsList.DataSource).Rows.Add(new object[]{this.pathBrowserDialog.SelectedPath, false});
			}
		}

		private void menuPatchListDelete_Click(object sender, System.EventArgs e)
		{
			// Deletes only the active row; with none active the menu does nothing.
			if (this.pathsList.ActiveRow != null)
				this.pathsList.ActiveRow.Delete();
		}

		private void menuPathListChange_Click(object sender, System.EventArgs e)
		{
			if (this.pathsList.ActiveRow != null && this.pathBrowserDialog.ShowDialog(this).Equals(DialogResult.OK))
			{
				this.pathsList.ActiveRow.Cells[COLUMN_PATH].Value = this.pathBrowserDialog.SelectedPath;
			}
		}

		private void menuFileAdd_Click(object sender, System.EventArgs e)
		{
			((DataTable)this.fileFilters.DataSource).Rows.Add(new object[]{"*.*"});
		}

		private void menuFileDelete_Click(object sender, System.EventArgs e)
		{
			if (this.fileFilters.ActiveRow != null)
				this.fileFilters.ActiveRow.Delete();
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a modal form, so a failed Save leaves the dialog open
			// for correction.
			if (Save())
				this.DialogResult = DialogResult.OK;
		}
	}
}
