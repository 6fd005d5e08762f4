// Stand-in for the maker's text box with a drop-down history (a TextBox and a drop button).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.AdxControls
{
	public enum TextBoxErrorMode { None, SimpleMode }

	// A text box whose KeyDown also receives Enter and Escape.
	internal class InputTextBox : TextBox
	{
		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Return || key == Keys.Escape || base.IsInputKey(keyData);
		}
	}

	// A button that never takes the focus, so clicking it leaves the focus where it was.
	internal class NoFocusButton : System.Windows.Forms.Button
	{
		public NoFocusButton()
		{
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}
	}

	public class ComboBox : UserControl
	{
		private readonly InputTextBox box = new InputTextBox();
		private readonly NoFocusButton button = new NoFocusButton();
		private readonly ContextMenuStrip dropDown = new ContextMenuStrip();
		private List<object> items = new List<object>();

		public ComboBox()
		{
			box.BorderStyle = BorderStyle.FixedSingle;
			box.Dock = DockStyle.Fill;
			button.Dock = DockStyle.Right;
			button.Width = 18;
			button.Paint += onButtonPaint;
			button.Click += (s, e) => ShowDropDown();
			box.KeyDown += (s, e) => OnKeyDown(e);
			box.TextChanged += (s, e) => OnTextChanged(e);
			Controls.Add(box);
			Controls.Add(button);
			Size = new Size(120, 24);
		}

		public List<object> Items
		{
			get { return items; }
			set { items = value ?? new List<object>(); }
		}

		public override string Text
		{
			get { return box.Text; }
			set { box.Text = value; }
		}

		public string Value
		{
			get { return box.Text; }
			set { box.Text = value; }
		}

		public int SelectedIndex
		{
			get { return items.IndexOf(box.Text); }
			set { if (value >= 0 && value < items.Count) box.Text = Convert.ToString(items[value]); }
		}

		public bool ShowDropButton
		{
			get { return button.Visible; }
			set { button.Visible = value; }
		}

		public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
		public bool Multiline { get { return box.Multiline; } set { box.Multiline = value; } }
		public char PasswordChar { get { return box.PasswordChar; } set { box.PasswordChar = value; } }
		public int MaxPopupItemsCount { get; set; }
		public bool AllowOnlyNumbers { get; set; }
		public bool AllowPopupWhenTextChanged { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public TextBoxErrorMode ErrorMode { get; set; }
		public bool IsDropDown { get; set; }
		public bool IsSymbolsTyping { get; set; }
		public string Placeholder { get; set; }
		public bool UseDefaultStyle { get; set; }

		// The list shown by the drop button: its items set Text when clicked.
		public ContextMenuStrip DropDown { get { return dropDown; } }

		public void ShowDropDown()
		{
			dropDown.Items.Clear();
			for (int i = 0; i < items.Count && (MaxPopupItemsCount <= 0 || i < MaxPopupItemsCount); i++)
			{
				string text = Convert.ToString(items[i]);
				dropDown.Items.Add(text, null, (s, e) => { box.Text = text; box.SelectAll(); box.Focus(); });
			}
			if (dropDown.Items.Count > 0)
				dropDown.Show(this, new Point(0, Height));
		}

		public new bool Focus()
		{
			return box.Focus();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			box.Focus();
		}

		private void onButtonPaint(object sender, PaintEventArgs e)
		{
			int x = button.Width / 2 - 4, y = button.Height / 2 - 2;
			e.Graphics.FillPolygon(SystemBrushes.ControlText, new Point[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 4) });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				dropDown.Dispose();
			base.Dispose(disposing);
		}
	}
}
