// Stand-in for the maker's range address box: a text box with a range button at its right.
using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.AdxControls;

namespace AddinExpress.AddIns.Templates.CustomControls
{
	/// <summary>
	/// Text and RangeAddress both read and write the inner box, and
	/// SetValidRangeAddressTextWithoutEvents sets it with TextChanged held back; the flags from
	/// AllowOnlyNumbers to UseDefaultStyle are only stored and change nothing here.
	/// </summary>
	public class SelectRangeButtonEdit : UserControl
	{
		private readonly InputTextBox box = new InputTextBox();
		private readonly NoFocusButton button = new NoFocusButton();
		private bool silent;

		public SelectRangeButtonEdit()
		{
			EnableEvents = true;
			box.BorderStyle = BorderStyle.FixedSingle;
			box.Dock = DockStyle.Fill;
			button.Dock = DockStyle.Right;
			button.Width = 22;
			button.Text = "...";
			button.Click += (s, e) => OnButtonClick(e);
			box.KeyDown += (s, e) => OnKeyDown(e);
			box.TextChanged += (s, e) => { if (!silent && EnableEvents) OnTextChanged(e); };
			Controls.Add(box);
			Controls.Add(button);
			Size = new Size(100, 24);
		}

		public event EventHandler ButtonClick;

		public override string Text
		{
			get { return box.Text; }
			set { box.Text = value; }
		}

		public string RangeAddress
		{
			get { return box.Text; }
			set { box.Text = value; }
		}

		public bool SelectRangeButtonVisible
		{
			get { return button.Visible; }
			set { button.Visible = value; }
		}

		public bool ReadOnly { get { return box.ReadOnly; } set { box.ReadOnly = value; } }
		public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
		public bool Multiline { get { return box.Multiline; } set { box.Multiline = value; } }
		public char PasswordChar { get { return box.PasswordChar; } set { box.PasswordChar = value; } }
		public bool EnableEvents { get; set; }
		public bool AllowOnlyNumbers { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public bool CheckRangeAddress { get; set; }
		public bool ErrorFrame { get; set; }
		public TextBoxErrorMode ErrorMode { get; set; }
		public string Placeholder { get; set; }
		public bool SelectRange { get; set; }
		public bool ShowButtonsOnlyFocused { get; set; }
		public bool UseDefaultStyle { get; set; }

		public void SetValidRangeAddressTextWithoutEvents(string text)
		{
			silent = true;
			try
			{
				box.Text = text;
			}
			finally
			{
				silent = false;
			}
		}

		// Does what a click on the range button does.
		public void PerformButtonClick()
		{
			OnButtonClick(EventArgs.Empty);
		}

		protected virtual void OnButtonClick(EventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			box.Focus();
		}
	}
}
