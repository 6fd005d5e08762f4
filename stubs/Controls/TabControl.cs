// Stand-in for the maker's tab control and tab page, built on the Windows Forms ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AddinExpress.AddIns.AdxControls
{
	public enum TabType { Strip }

	public class TabPage : System.Windows.Forms.TabPage
	{
		public TabPage()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public PanelType PanelType { get; set; }
	}

	public class TabControl : System.Windows.Forms.TabControl
	{
		private readonly TabPageList pages;

		public TabControl()
		{
			pages = new TabPageList(this);
		}

		public event EventHandler TabChanged;

		// Adding a page already added through Controls keeps a single tab.
		public new TabPageList TabPages { get { return pages; } }
		public bool ShowHeader { get; set; }
		public TabType TabType { get; set; }

		public TabPage ActiveTab
		{
			get { return SelectedTab as TabPage; }
			set { SelectedTab = value; }
		}

		public int ActiveTabIndex
		{
			get { return SelectedIndex; }
			set { if (value < TabCount) SelectedIndex = value; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (TabChanged != null)
				TabChanged(this, e);
		}

		public class TabPageList : IEnumerable<TabPage>
		{
			private readonly TabControl owner;

			internal TabPageList(TabControl owner)
			{
				this.owner = owner;
			}

			public int Count { get { return owner.TabCount; } }
			public TabPage this[int index] { get { return (TabPage)((System.Windows.Forms.TabControl)owner).TabPages[index]; } }

			public void Add(TabPage page)
			{
				if (!owner.Controls.Contains(page))
					owner.Controls.Add(page);
			}

			public IEnumerator<TabPage> GetEnumerator()
			{
				foreach (System.Windows.Forms.TabPage page in ((System.Windows.Forms.TabControl)owner).TabPages)
					yield return (TabPage)page;
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	}
}
