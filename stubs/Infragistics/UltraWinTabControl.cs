// Stand-in for Infragistics.Win.UltraWinTabControl of the commercial Infragistics control library
// (not available here): a TabControl that shows the page of each UltraTab, in Tabs order.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabPageControl : TabPage
	{
	}

	/// <summary>The page of controls shared by all tabs; it is never shown as a tab of its own.</summary>
	public class UltraTabSharedControlsPage : TabPage
	{
	}

	public class UltraTab
	{
		private UltraTabPageControl tabPage;
		private string text;

		public UltraTabPageControl TabPage
		{
			get { return tabPage; }
			set { tabPage = value; Text = text; }
		}

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				if (tabPage != null && value != null)
					tabPage.Text = value;
			}
		}
	}

	public class UltraTabsCollection : IEnumerable
	{
		private readonly ArrayList tabs = new ArrayList();
		private readonly UltraTabControl owner;

		internal UltraTabsCollection(UltraTabControl owner)
		{
			this.owner = owner;
		}

		public void AddRange(UltraTab[] range)
		{
			tabs.AddRange(range);
			owner.ShowTabs();
		}

		public IEnumerator GetEnumerator()
		{
			return tabs.GetEnumerator();
		}
	}

	public class UltraTabControl : TabControl, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs;

		public UltraTabControl()
		{
			tabs = new UltraTabsCollection(this);
		}

		public UltraTabsCollection Tabs { get { return tabs; } }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Replaces the pages added to Controls by the tabs' pages, in Tabs order.</summary>
		internal void ShowTabs()
		{
			for (int i = TabPages.Count - 1; i >= 0; i--)
				TabPages.RemoveAt(i);
			foreach (UltraTab tab in tabs)
				if (tab.TabPage != null)
					TabPages.Add(tab.TabPage);
		}
	}
}
