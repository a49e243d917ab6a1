// Stand-in for Infragistics.Win.UltraWinEditors of the commercial Infragistics control library
// (not available here): text, check, numeric, option set and combo editors as plain WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get { return appearance; }
			// Only TextHAlign is taken from the appearance here; its BackColor and FontData are
			// ignored, while in Infragistics they colour and style the editor.
			set { appearance = value; TextAlign = Appearance.ToHorizontalAlignment(value.TextHAlign); }
		}

		public void ResetPasswordChar()
		{
			PasswordChar = '\0';
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		/// <summary>
		/// The appearance is only stored here and changes nothing on screen; in Infragistics the
		/// Appearance sets the editor's colours, font and alignment.
		/// </summary>
		public new Appearance Appearance { get; set; }

		public Color BackColorInternal
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>
	/// An integer editor. Value is set from an int or integer text, kept within MinValue and MaxValue,
	/// and read as an int (DBNull while the box is empty).
	/// </summary>
	public class UltraNumericEditor : NumericUpDown, ISupportInitialize
	{
		public UltraNumericEditor()
		{
			Minimum = int.MinValue;
			Maximum = int.MaxValue;
		}

		public new object Value
		{
			get
			{
				if (Text.Trim() == "")
					return DBNull.Value;
				return (int)base.Value;
			}
			set
			{
				decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				base.Value = Math.Min(Maximum, Math.Max(Minimum, number));
			}
		}

		public object MinValue
		{
			get { return (int)Minimum; }
			set { Minimum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
		}

		public object MaxValue
		{
			get { return (int)Maximum; }
			set { Maximum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// MaskInput, PromptChar, NullText and SpinButtonDisplayStyle are kept but do nothing in
		/// this stub, unlike Infragistics, where they set the input mask, its prompt character, the
		/// text shown for null and when the spin buttons appear.
		/// </summary>
		public string MaskInput { get; set; }
		public char PromptChar { get; set; }
		public string NullText { get; set; }
		public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>
	/// A row of radio buttons, one per item. Value is the checked item's DataValue; ValueChanged is
	/// raised when the checked item changes to another item.
	/// </summary>
	public class UltraOptionSet : Panel, ISupportInitialize
	{
		private readonly ValueListItemsCollection items;
		private int checkedIndex = -1;
		private bool showing;

		public event EventHandler ValueChanged;

		public UltraOptionSet()
		{
			items = new ValueListItemsCollection(delegate { ShowItems(); });
		}

		public ValueListItemsCollection Items { get { return items; } }
		public Point ItemOrigin { get; set; }
		public new UIElementBorderStyle BorderStyle { get; set; }

		public Color BackColorInternal
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		public int CheckedIndex
		{
			get { return checkedIndex; }
			set
			{
				if (value == checkedIndex)
					return;
				checkedIndex = value;
				CheckButton();
				if (Value != null && ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		public object Value
		{
			get { return checkedIndex >= 0 && checkedIndex < items.Count ? items[checkedIndex].DataValue : null; }
			set
			{
				for (int i = 0; i < items.Count; i++)
					if (Equals(items[i].DataValue, value))
						CheckedIndex = i;
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		private void ShowItems()
		{
			Controls.Clear();
			int x = ItemOrigin.X;
			for (int i = 0; i < items.Count; i++)
			{
				RadioButton button = new RadioButton();
				button.AutoSize = true;
				button.Text = items[i].DisplayText;
				button.Location = new Point(x, ItemOrigin.Y);
				button.CheckedChanged += delegate(object sender, EventArgs e)
				{
					RadioButton clicked = (RadioButton)sender;
					if (clicked.Checked && !showing)
						CheckedIndex = Controls.IndexOf(clicked);
				};
				Controls.Add(button);
				x += button.PreferredSize.Width + 16;
				if (checkedIndex < 0 && items[i].CheckState == CheckState.Checked)
					checkedIndex = i;
			}
			CheckButton();
		}

		private void CheckButton()
		{
			showing = true;
			for (int i = 0; i < Controls.Count; i++)
				((RadioButton)Controls[i]).Checked = i == checkedIndex;
			showing = false;
		}
	}

	/// <summary>A drop-down of ValueListItems; Value is the selected item's DataValue.</summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		public bool LimitToList
		{
			get { return DropDownStyle == ComboBoxStyle.DropDownList; }
			set { DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public object Value
		{
			get
			{
				ValueListItem item = SelectedItem as ValueListItem;
				return item != null ? item.DataValue : null;
			}
			set { SelectedItem = Find(delegate(ValueListItem item) { return Equals(item.DataValue, value); }); }
		}

		/// <summary>Setting the text selects the item that shows it.</summary>
		public new string Text
		{
			get { return base.Text; }
			set
			{
				ValueListItem found = Find(delegate(ValueListItem item) { return item.DisplayText == value; });
				if (found != null)
					SelectedItem = found;
				else
					base.Text = value;
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		private ValueListItem Find(Predicate<ValueListItem> match)
		{
			foreach (object item in Items)
				if (item is ValueListItem && match((ValueListItem)item))
					return (ValueListItem)item;
			return null;
		}
	}
}
