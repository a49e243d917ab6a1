// Stand-in for the Infragistics.Win namespace of the commercial Infragistics control library (not
// available here): the appearance, value list item and enum types the ConfigBuilder forms use.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum HAlign { Default, Right }

	public enum ButtonDisplayStyle { OnMouseEnter, Always }

	public enum UIElementBorderStyle { Default, None, RoundedSolid }

	public enum DefaultableBoolean { Default, True, False }

	public class FontData
	{
		public string BoldAsString { get; set; }
	}

	/// <summary>Colours and alignment handed to a control through its Appearance property.</summary>
	public class Appearance
	{
		private readonly FontData fontData = new FontData();

		public Color BackColor { get; set; }
		public FontData FontData { get { return fontData; } }
		public HAlign TextHAlign { get; set; }

		public string TextHAlignAsString
		{
			get { return TextHAlign.ToString(); }
			set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
		}

		internal static HorizontalAlignment ToHorizontalAlignment(HAlign align)
		{
			return align == HAlign.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
		}
	}

	/// <summary>One choice of an option set or combo: the value stored and the text shown.</summary>
	public class ValueListItem
	{
		public object DataValue { get; set; }
		public string DisplayText { get; set; }
		public CheckState CheckState { get; set; }

		public override string ToString()
		{
			return DisplayText ?? (DataValue == null ? "" : DataValue.ToString());
		}
	}

	/// <summary>The items of an option set; its owner rebuilds its buttons when they change.</summary>
	public class ValueListItemsCollection
	{
		private readonly ArrayList items = new ArrayList();
		private readonly EventHandler changed;

		internal ValueListItemsCollection(EventHandler changed)
		{
			this.changed = changed;
		}

		public int Count { get { return items.Count; } }
		public ValueListItem this[int index] { get { return (ValueListItem)items[index]; } }

		public void AddRange(ValueListItem[] range)
		{
			items.AddRange(range);
			changed(this, EventArgs.Empty);
		}
	}
}
