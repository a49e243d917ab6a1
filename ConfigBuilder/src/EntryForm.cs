using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

namespace ConfigBuilder
{
	/// <summary>
	/// Base of the editors in which each control stands for one attribute of the entry, or for its
	/// text: the serial port editors, email and SocketByteWriterForm. It lays out tabs of labelled
	/// editors with Ok and Cancel below them, as the other editors do. A new entry (one without
	/// attributes) gets its Class and every default on Load; Ok writes the values and closes with
	/// DialogResult.OK only when every required value is there.
	/// </summary>
	public class EntryForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Edited in place, as by the other editors; Ok writes nothing until every check passed.
		/// </summary>
		protected System.Xml.XmlNode baseXmlElement;
		private string className;
		private UltraTabControl ultraTabControl = new UltraTabControl();
		private UltraButton OkBtn = new UltraButton();
		private UltraButton CancelBtn = new UltraButton();
		private List<Field> fields = new List<Field>();

		/// <summary>
		/// One editor: the attribute it edits (null for the element's text), the value a new entry
		/// gets, and whether Ok needs a value in it.
		/// </summary>
		private class Field
		{
			public string Label;
			public string Attribute;
			public string DefaultValue;
			public bool Required;
			public Control Editor;
		}

		protected EntryForm(System.Xml.XmlNode baseXmlElement, string className, string title)
		{
			this.baseXmlElement = baseXmlElement;
			this.className = className;

			this.ultraTabControl.Location = new Point(8, 8);
			this.ultraTabControl.Name = "ultraTabControl";
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new Size(75, 23);
			this.OkBtn.Text = "&Ok";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new Size(75, 23);
			this.CancelBtn.Text = "&Cancel";
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.ultraTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = title;
		}

		/// <summary>
		/// Adds a tab after the ones already there and returns its page for AddField.
		/// </summary>
		protected UltraTabPageControl AddTab(string text)
		{
			UltraTabPageControl page = new UltraTabPageControl();
			UltraTab tab = new UltraTab();
			tab.TabPage = page;
			tab.Text = text;
			this.ultraTabControl.Controls.Add(page);
			this.ultraTabControl.Tabs.AddRange(new UltraTab[] { tab });
			return page;
		}

		/// <summary>
		/// Puts the editor of one attribute (attribute null: the element's text) on the next row of
		/// the page, after its label; a check box carries the label itself. The editor is named
		/// after its attribute.
		/// </summary>
		protected T AddField<T>(UltraTabPageControl page, string label, string attribute, string defaultValue, bool required, T editor) where T : Control
		{
			int top = 12;
			foreach (Control control in page.Controls)
			{
				top = Math.Max(top, control.Bottom + 6);
			}
			if (editor is UltraCheckEditor)
			{
				editor.Text = label;
				editor.Bounds = new Rectangle(16, top, 470, 20);
			}
			else
			{
				Label labelControl = new Label();
				labelControl.Text = label;
				labelControl.Bounds = new Rectangle(16, top + 3, 176, 16);
				page.Controls.Add(labelControl);
				editor.Bounds = new Rectangle(200, top, editor is TextBoxBase ? 290 : 121, 21);
			}
			editor.Name = attribute == null ? "InnerText" : attribute;
			page.Controls.Add(editor);

			Field field = new Field();
			field.Label = label;
			field.Attribute = attribute;
			field.DefaultValue = defaultValue;
			field.Required = required;
			field.Editor = editor;
			fields.Add(field);
			return editor;
		}

		/// <summary>
		/// An editable drop-down list of the usual values, as the other editors offer them.
		/// </summary>
		protected static ComboBox Combo(params string[] items)
		{
			ComboBox combo = new ComboBox();
			combo.Items.AddRange(items);
			return combo;
		}

		/// <summary>
		/// A whole number editor kept between the two limits.
		/// </summary>
		protected static UltraNumericEditor Numeric(int minValue, int maxValue)
		{
			UltraNumericEditor numeric = new UltraNumericEditor();
			numeric.MinValue = minValue;
			numeric.MaxValue = maxValue;
			return numeric;
		}

		/// <summary>
		/// Sizes the tabs to the longest page, seeds a new entry and fills the editors from the
		/// entry, before the Load handlers run.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			int bottom = 0;
			foreach (Field field in fields)
			{
				bottom = Math.Max(bottom, field.Editor.Bottom);
			}
			this.ultraTabControl.Size = new Size(512, bottom + 48);
			this.OkBtn.Location = new Point(192, this.ultraTabControl.Bottom + 16);
			this.CancelBtn.Location = new Point(272, this.ultraTabControl.Bottom + 16);
			this.ClientSize = new Size(528, this.OkBtn.Bottom + 12);

			// Only a node with no attributes at all is new and gets the defaults; a node with any
			// attribute is read as it is, its missing attributes shown with their defaults.
			if (baseXmlElement.Attributes.Count == 0)
			{
				ChangeAttribValue(baseXmlElement, "Class", className);
				foreach (Field field in fields)
				{
					if (field.Attribute != null)
					{
						ChangeAttribValue(baseXmlElement, field.Attribute, field.DefaultValue);
					}
				}
			}
			try
			{
				foreach (Field field in fields)
				{
					SetValue(field.Editor, field.Attribute == null ? baseXmlElement.InnerText : GetAttribValue(baseXmlElement, field.Attribute, field.DefaultValue));
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, "This XML is invalid ! exception >> " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			base.OnLoad(e);
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			foreach (Field field in fields)
			{
				if (field.Required && GetValue(field.Editor) == "")
				{
					// The messages of the other editors: for the watched folder, and for an attribute.
					this.ultraTabControl.SelectedTab = (TabPage)field.Editor.Parent;
					MessageBox.Show(this, field.Attribute == null ? "'" + field.Label + "' must be set !" : field.Attribute + " value is missing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					field.Editor.Focus();
					return;
				}
			}
			foreach (Field field in fields)
			{
				if (field.Attribute == null)
				{
					baseXmlElement.InnerText = GetValue(field.Editor);
				}
				else
				{
					ChangeAttribValue(baseXmlElement, field.Attribute, GetValue(field.Editor));
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The text of an editor as it is stored: "True"/"False" for a check box, the number of a
		/// numeric editor ("" while it is empty).
		/// </summary>
		private static string GetValue(Control editor)
		{
			if (editor is UltraCheckEditor)
			{
				return ((UltraCheckEditor)editor).Checked.ToString();
			}
			if (editor is UltraNumericEditor)
			{
				return ((UltraNumericEditor)editor).Value.ToString();
			}
			return editor.Text;
		}

		/// <summary>
		/// Shows a stored value; bool.Parse and the numeric editor throw on text they can't read.
		/// </summary>
		private static void SetValue(Control editor, string value)
		{
			if (editor is UltraCheckEditor)
			{
				((UltraCheckEditor)editor).Checked = bool.Parse(value);
			}
			else if (editor is UltraNumericEditor)
			{
				((UltraNumericEditor)editor).Value = value;
			}
			else
			{
				editor.Text = value;
			}
		}

		private static void ChangeAttribValue(System.Xml.XmlNode node, string attribName, string value)
		{
			if (node.Attributes[attribName] == null)
			{
				node.Attributes.Append(node.OwnerDocument.CreateAttribute(attribName));
			}
			node.Attributes[attribName].Value = value;
		}

		private static string GetAttribValue(System.Xml.XmlNode node, string attribName, string defaultValue)
		{
			XmlAttribute attribute = node.Attributes[attribName];
			return attribute == null ? defaultValue : attribute.Value;
		}
	}
}
