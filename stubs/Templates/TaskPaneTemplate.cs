// Stand-in for the maker's task pane template: a header panel, an inner panel and a bottom bar.
using System.Windows.Forms;
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.Templates
{
	/// <summary>
	/// Every TaskPaneBottomPanel property, and TaskPaneTemplate's button and bar flags and
	/// ThreadInfoProperties, are only stored and change nothing here; ShowHeaderPanel,
	/// HeaderPanelHeight and UseAutoScroll pass straight to the header panel or AutoScroll.
	/// </summary>
	public class TaskPaneBottomPanel : AdxControls.Panel
	{
		public int AdditionalLeftIndent { get; set; }
		public bool AutoCheckThreatInfo { get; set; }
		public bool NeverShowActivateButton { get; set; }
		public bool ShowAboutButton { get; set; }
		public bool ShowActivateButton { get; set; }
		public bool ShowBarMenu { get; set; }
		public bool ShowCollectionHelp { get; set; }
		public bool ShowHelpButton { get; set; }
		public bool ShowHomeButton { get; set; }
		public bool ShowLogoButton { get; set; }
		public bool ShowNoticeButton { get; set; }
		public bool ShowOptionsButton { get; set; }
		public bool ShowSupportButton { get; set; }
		public AdxThreadInfoProperties ThreadInfoProperties { get; set; }
	}

	public class TaskPaneTemplate : UserControl
	{
		public TaskPaneTemplate()
		{
			InnerPanel = new AdxControls.Panel { Dock = DockStyle.Fill };
			HeaderPanel = new AdxControls.Panel { Dock = DockStyle.Top };
			BottomPanel = new TaskPaneBottomPanel { Dock = DockStyle.Bottom, Height = 24 };
			// The fill panel goes first so that it is docked last, into the space left.
			Controls.Add(InnerPanel);
			Controls.Add(HeaderPanel);
			Controls.Add(BottomPanel);
		}

		public AdxControls.Panel HeaderPanel { get; private set; }
		public AdxControls.Panel InnerPanel { get; private set; }
		public TaskPaneBottomPanel BottomPanel { get; private set; }

		// The width that content can use, inside any scroll bar.
		public int ContentWidth { get { return ClientSize.Width; } }

		public int HeaderPanelHeight
		{
			get { return HeaderPanel.Height; }
			set { HeaderPanel.Height = value; }
		}

		public bool ShowHeaderPanel
		{
			get { return HeaderPanel.Visible; }
			set { HeaderPanel.Visible = value; }
		}

		public bool UseAutoScroll
		{
			get { return AutoScroll; }
			set { AutoScroll = value; }
		}

		public bool ShowAboutButton { get; set; }
		public bool ShowActivateButton { get; set; }
		public bool ShowBarMenu { get; set; }
		public bool ShowHelpButton { get; set; }
		public bool ShowLogoButton { get; set; }
		public bool ShowNoticeButton { get; set; }
		public bool ShowOptionsButton { get; set; }
		public bool ShowSupportButton { get; set; }
		public AdxThreadInfoProperties ThreadInfoProperties { get; set; }
	}
}
