// Stand-in for Infragistics.Win.Misc of the commercial Infragistics control library (not available
// here): button, label and the expandable group box, as plain WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
	}

	public class UltraLabel : Label
	{
	}

	public class UltraExpandableGroupBoxPanel : Panel
	{
	}

	/// <summary>
	/// A group box whose header check box expands it (shows its panel at ExpandedSize) or collapses
	/// it to the header.
	/// </summary>
	public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
	{
		private readonly CheckBox header = new CheckBox();
		private Size expandedSize;

		public UltraExpandableGroupBox()
		{
			header.AutoSize = true;
			header.Location = new Point(8, 0);
			header.Checked = true;
			header.CheckedChanged += delegate { ShowExpanded(); };
			Controls.Add(header);
		}

		public bool Expanded
		{
			get { return header.Checked; }
			set { header.Checked = value; }
		}

		public Size ExpandedSize
		{
			get { return expandedSize; }
			set { expandedSize = value; ShowExpanded(); }
		}

		public UIElementBorderStyle HeaderBorderStyle { get; set; }

		public Color BackColorInternal
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		public override string Text
		{
			get { return header.Text; }
			set { header.Text = value; }
		}

		public void BeginInit() { }
		public void EndInit() { }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			ShowExpanded();
		}

		private void ShowExpanded()
		{
			foreach (Control control in Controls)
				if (control != header)
					control.Visible = Expanded;
			if (!expandedSize.IsEmpty)
				Height = Expanded ? expandedSize.Height : header.Height + 4;
		}
	}
}
