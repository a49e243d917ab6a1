/*
 * Shows a modal dialog for the settings of one disk space watcher, stored as attributes on an XML
 * node passed in by the caller. The constructor builds the controls and then loads the node.
 * Loading fills each control, and for each missing numeric or logging attribute it writes the
 * control's default back into the node, so the node changes even if the dialog is cancelled.
 * Pressing OK writes the controls back into the same node. The dialog closes with OK only if that
 * write succeeds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using EZConfiguration;

using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;

namespace ConfigBuilder
{
	/// <summary>
	/// Dialog for editing the settings of a disk space watcher.
	/// </summary>
	public class DiskSpaceWatcherFrm : System.Windows.Forms.Form
	{
		private System.Xml.XmlNode baseXmlElement;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private Infragistics.Win.Misc.UltraButton OkBtn;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor minFreeSpace;
		private System.Windows.Forms.Label labelMinFreeSpace;
		private System.Windows.Forms.Label labelCheckInterval;
		private System.Windows.Forms.Label labelMB;
		private System.Windows.Forms.Label labelMin;
		private System.Windows.Forms.Label labelDisk;
		private System.Windows.Forms.Label labelDiskLetter;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor logInfo;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor checkInterval;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxName;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components;



		/// <summary>
		/// Throws out of the constructor if the node has no DiskLetter attribute, because the
		/// exception raised while loading is not caught here.
		/// </summary>
		public DiskSpaceWatcherFrm(System.Xml.XmlNode baseXmlElement)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			LoadXML(baseXmlElement);

		}


		private void LoadXML(System.Xml.XmlNode node)
		{
			// Kept so that SaveXML writes back into this same node rather than into a copy.
			baseXmlElement = node;
			System.Xml.XmlAttribute attrib = null;
			if ( node.Attributes["Name"] != null )
				this.textBoxName.Text = node.Attributes["Name"].Value;
			else
				this.textBoxName.Text = "DiscSpaceWatcher";

			// The disk letter is shown only in a label, so it cannot be edited and is read from
			// this attribute alone.
			if ( node.Attributes["DiskLetter"] != null )
				labelDiskLetter.Text = node.Attributes["DiskLetter"].Value;
			else
				throw new Exception("'DiskLetter' argument is missing for disk space watcher. Disk space will not be watched.");

			// Int32.Parse throws if the attribute holds anything other than an integer, such as
			// "5.5" or an empty string.
			if ( node.Attributes["CheckInterval"] != null )
				this.checkInterval.Value = Int32.Parse(node.Attributes["CheckInterval"].Value);
			else
			{
				// Example: if CheckInterval is absent, the editor keeps its designer value of 1,
				// and an attribute CheckInterval="1" is added to the node.
				attrib = node.OwnerDocument.CreateAttribute("CheckInterval");
				attrib.Value = checkInterval.Value.ToString();
				node.Attributes.Append(attrib);
			}

			if ( node.Attributes["MinFreeSpace"] != null )
				minFreeSpace.Value = Int32.Parse(node.Attributes["MinFreeSpace"].Value);
			else
			{
				attrib = node.OwnerDocument.CreateAttribute("MinFreeSpace");
				attrib.Value = minFreeSpace.Value.ToString();
				node.Attributes.Append(attrib);
			}

			if ( node.Attributes["LogInfo"] != null )
				logInfo.Checked = Boolean.Parse(node.Attributes["LogInfo"].Value);
			else
			{
				// A missing LogInfo defaults to checked, and Boolean.ToString stores it as "True".
				logInfo.Checked = true;
				attrib = node.OwnerDocument.CreateAttribute("LogInfo");
				attrib.Value = logInfo.Checked.ToString();
				node.Attributes.Append(attrib);
			}

		}

		/// <summary>
		/// Returns false after showing the error, which leaves the dialog open. Any attributes set
		/// before the failing one stay changed.
		/// </summary>
		private bool SaveXML()
		{
			try
			{
				ChangeAttribValue(this.baseXmlElement, "Name", this.textBoxName.Text);
				ChangeAttribValue(this.baseXmlElement, "CheckInterval", this.checkInterval.Value.ToString());
				ChangeAttribValue(this.baseXmlElement, "MinFreeSpace", this.minFreeSpace.Value.ToString());
				ChangeAttribValue(this.baseXmlElement, "LogInfo", this.logInfo.Checked.ToString());
				// Puts the disk letter in as the element's leading text; the DiskCleanup sections
				// after it (PathList, FileMaskList, TimeFilter) stay.
				if (this.baseXmlElement.FirstChild is XmlText) this.baseXmlElement.RemoveChild(this.baseXmlElement.FirstChild);
				this.baseXmlElement.PrependChild(this.baseXmlElement.OwnerDocument.CreateTextNode(this.labelDiskLetter.Text));
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return false; 
			}
			return true;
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
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.OkBtn = new Infragistics.Win.Misc.UltraButton();
			this.minFreeSpace = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.checkInterval = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.logInfo = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.labelMinFreeSpace = new System.Windows.Forms.Label();
			this.labelCheckInterval = new System.Windows.Forms.Label();
			this.labelDiskLetter = new System.Windows.Forms.Label();
			this.labelDisk = new System.Windows.Forms.Label();
			this.labelMin = new System.Windows.Forms.Label();
			this.labelMB = new System.Windows.Forms.Label();
			this.textBoxName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.minFreeSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
			this.SuspendLayout();
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(264, 376);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 6;
			this.CancelBtn.Text = "&Cancel";
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(184, 376);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.TabIndex = 5;
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// minFreeSpace
			// 
			this.minFreeSpace.Location = new System.Drawing.Point(112, 72);
			this.minFreeSpace.MinValue = 1;
			this.minFreeSpace.Name = "minFreeSpace";
			this.minFreeSpace.PromptChar = ' ';
			this.minFreeSpace.Size = new System.Drawing.Size(96, 21);
			this.minFreeSpace.TabIndex = 7;
			this.minFreeSpace.Value = 1;
			// 
			// checkInterval
			// 
			this.checkInterval.Location = new System.Drawing.Point(112, 96);
			this.checkInterval.MinValue = 1;
			this.checkInterval.Name = "checkInterval";
			this.checkInterval.PromptChar = ' ';
			this.checkInterval.Size = new System.Drawing.Size(96, 21);
			this.checkInterval.TabIndex = 8;
			this.checkInterval.Value = 1;
			// 
			// logInfo
			// 
			appearance2.FontData.BoldAsString = "False";
			this.logInfo.Appearance = appearance2;
			this.logInfo.Checked = true;
			this.logInfo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.logInfo.Location = new System.Drawing.Point(8, 128);
			this.logInfo.Name = "logInfo";
			this.logInfo.Size = new System.Drawing.Size(96, 24);
			this.logInfo.TabIndex = 9;
			this.logInfo.Text = "Log info";
			// 
			// labelMinFreeSpace
			// 
			this.labelMinFreeSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMinFreeSpace.Location = new System.Drawing.Point(8, 72);
			this.labelMinFreeSpace.Name = "labelMinFreeSpace";
			this.labelMinFreeSpace.Size = new System.Drawing.Size(96, 16);
			this.labelMinFreeSpace.TabIndex = 15;
			this.labelMinFreeSpace.Text = "Min. Free space ";
			this.labelMinFreeSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCheckInterval
			// 
			this.labelCheckInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCheckInterval.Location = new System.Drawing.Point(8, 96);
			this.labelCheckInterval.Name = "labelCheckInterval";
			this.labelCheckInterval.Size = new System.Drawing.Size(96, 16);
			this.labelCheckInterval.TabIndex = 16;
			this.labelCheckInterval.Text = "Check interval ";
			this.labelCheckInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDiskLetter
			// 
			this.labelDiskLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDiskLetter.Location = new System.Drawing.Point(112, 48);
			this.labelDiskLetter.Name = "labelDiskLetter";
			this.labelDiskLetter.Size = new System.Drawing.Size(40, 16);
			this.labelDiskLetter.TabIndex = 20;
			this.labelDiskLetter.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// labelDisk
			// 
			this.labelDisk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDisk.Location = new System.Drawing.Point(8, 48);
			this.labelDisk.Name = "labelDisk";
			this.labelDisk.Size = new System.Drawing.Size(96, 16);
			this.labelDisk.TabIndex = 19;
			this.labelDisk.Text = "Disk: ";
			this.labelDisk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMin
			// 
			this.labelMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMin.Location = new System.Drawing.Point(216, 96);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(56, 16);
			this.labelMin.TabIndex = 18;
			this.labelMin.Text = "minutes";
			this.labelMin.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// labelMB
			// 
			this.labelMB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMB.Location = new System.Drawing.Point(216, 72);
			this.labelMB.Name = "labelMB";
			this.labelMB.Size = new System.Drawing.Size(48, 16);
			this.labelMB.TabIndex = 17;
			this.labelMB.Text = "Mbytes";
			this.labelMB.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(112, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(392, 21);
			this.textBoxName.TabIndex = 22;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "Name";
			// 
			// DiskSpaceWatcherFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(530, 407);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.logInfo);
			this.Controls.Add(this.checkInterval);
			this.Controls.Add(this.labelMin);
			this.Controls.Add(this.labelCheckInterval);
			this.Controls.Add(this.minFreeSpace);
			this.Controls.Add(this.labelMB);
			this.Controls.Add(this.labelMinFreeSpace);
			this.Controls.Add(this.labelDisk);
			this.Controls.Add(this.labelDiskLetter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DiskSpaceWatcherFrm";
			this.Text = "DickSpaceWatcherFrm";
			((System.ComponentModel.ISupportInitialize)(this.minFreeSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The DialogResult is set, and the form closes, only when the save succeeds. Cancel closes
		/// through its designer-set DialogResult.
		/// </summary>
		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			if ( SaveXML() )
				this.DialogResult = DialogResult.OK;
		}

		private void ChangeAttribValue(XmlNode node, string AttribName, string Value)
		{
			// Example: if the Name box is cleared, this throws an Exception whose message is
			// "Name", and SaveXML shows that text in a message box.
			if (Value == "")
				throw new Exception(AttribName);
			try
			{
				if(node.Attributes[AttribName] == null)
					node.Attributes.Append(node.OwnerDocument.CreateAttribute(AttribName));
				node.Attributes[AttribName].Value = Value;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns defaultValue when the attribute is absent. A present but empty attribute returns
		/// an empty string.
		/// </summary>
		private string GetAttribValue(XmlNode node, string AttribName, string defaultValue)
		{
			if(node.Attributes[AttribName] == null)
				return defaultValue;
			return node.Attributes[AttribName].Value;
		}


	}
}
