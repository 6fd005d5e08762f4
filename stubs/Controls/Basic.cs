// Stand-ins for the maker's simple styled controls, built on the Windows Forms ones.
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.AdxControls
{
	public enum ButtonType { General, ActionsCommandPrimary, SettingsSecondary }

	public enum LabelType { General, Group }

	public enum PanelType { General, ContainerOptionControl }

	public class Button : System.Windows.Forms.Button
	{
		private bool withArrow;
		private ToolTip toolTip;

		public int Badge { get; set; }
		public Padding BadgePaddings { get; set; }
		public ButtonType ButtonType { get; set; }

		public bool WithArrow
		{
			get { return withArrow; }
			set { withArrow = value; Invalidate(); }
		}

		public void SetTooltip(string text)
		{
			if (toolTip == null)
				toolTip = new ToolTip();
			toolTip.SetToolTip(this, text);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!withArrow)
				return;
			int x = Width - 12, y = Height / 2 - 1;
			using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
				e.Graphics.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && toolTip != null)
				toolTip.Dispose();
			base.Dispose(disposing);
		}
	}

	public class Label : System.Windows.Forms.Label
	{
		public LabelType LabelType { get; set; }
		public AutoSizeMode AutoSizeMode { get; set; }
	}

	public class CheckBox : System.Windows.Forms.CheckBox
	{
		public bool UseDefaultStyle { get; set; }
	}

	public class RadioButton : System.Windows.Forms.RadioButton
	{
		public bool UseDefaultStyle { get; set; }
	}

	public class Panel : System.Windows.Forms.Panel
	{
		public Panel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public PanelType PanelType { get; set; }
	}

	public class ContextMenu : ContextMenuStrip
	{
		public bool UseDefaultStyle { get; set; }
	}

	public class ContextMenuItem : ToolStripMenuItem
	{
		public bool UseDefaultStyle { get; set; }
	}
}
