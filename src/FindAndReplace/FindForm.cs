using System;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.FindAndReplace
{
	/// <summary>
	/// The floating search window of Excel 2013 and later (the task pane's counterpart): it shows
	/// a FindPanel, loads the settings and the scope chosen in the ribbon when shown, rebuilds the
	/// "Search in" tree when activated and saves the settings when closed. Entering the range box starts a range pick (ShowRangeDialog); Enter
	/// selects the typed range and Escape cancels the pick (ShowSelection).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class FindForm : Form
	{
		internal FindPanel findPanel;
		internal SelectionManager SelectionManager = new SelectionManager();

		public FindForm()
		{
			this.Text = Localization.strings.ProductName;
			this.Icon = AddinImages.find_replace_all_16_64;
			this.ShowInTaskbar = false;
			this.ClientSize = new System.Drawing.Size(DPIUtils.GetSizeFromDpiInt(340), DPIUtils.GetSizeFromDpiInt(640));
			this.findPanel = new FindPanel(AddinManager.Getinstance().Module.HostApplication as Excel._Application);
			this.findPanel.Dock = DockStyle.Fill;
			this.Controls.Add(this.findPanel);
			this.findPanel.textBoxRange.Enter += (sender, e) => SelectionManager.RaiseShowRangeDialog();
			this.findPanel.textBoxRange.KeyDown += onTextBoxRange_KeyDown;
			this.Load += onLoad;
			this.Activated += (sender, e) => findPanel.BuildSearchInTree();
			this.FormClosed += (sender, e) => findPanel.SettingsSave();
		}

		private void onLoad(object sender, EventArgs e)
		{
			findPanel.SettingsLoad();
			switch (AddinManager.Getinstance().inRibbon)
			{
				case (int)Enums.Location.Range:
					findPanel.radioSelectAll.Checked = true;
					break;
				case (int)Enums.Location.Selection:
					findPanel.radioSelection.Checked = true;
					break;
				case (int)Enums.Location.Sheet:
					findPanel.radioSelectActive.Checked = true;
					break;
			}
			findPanel.SetSelectExpandRange(false);
		}

		private void onTextBoxRange_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
				SelectionManager.RaiseShowSelection(findPanel.textBoxRange.Text, e.KeyCode == Keys.Escape);
		}
	}

	/// <summary>
	/// Tells the AddinManager when the form's range box starts a range pick and which range to
	/// select, or that the pick was cancelled.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class SelectionManager
	{
		public event Action ShowRangeDialog;
		public event Action<string, bool> ShowSelection;

		internal void RaiseShowRangeDialog()
		{
			if (ShowRangeDialog != null)
				ShowRangeDialog();
		}

		internal void RaiseShowSelection(string address, bool cancel)
		{
			if (ShowSelection != null)
				ShowSelection(address, cancel);
		}
	}
}
