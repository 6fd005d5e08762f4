// Stand-in for the shared message boxes: a small modal dialog, with a test hook that answers without a window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Common
{
    public static class Messages
    {
        // When set, no window is shown: it is given the text and returns the answer.
        public static Func<string, DialogResult> AutoAnswer { get; set; }
        // The check box answer used with AutoAnswer.
        public static bool AutoCheck { get; set; }
        // Every text shown, in order.
        public static readonly List<string> Shown = new List<string>();

        public static void ShowInformation(Icon icon, string text, string caption)
        {
            bool check = false;
            show(null, icon, text, caption, MessageBoxButtons.OK, null, ref check);
        }

        public static DialogResult ShowInformation(Icon icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxChecked)
        {
            return show(null, icon, text, caption, buttons, checkBoxText, ref checkBoxChecked);
        }

        public static void ShowWarning(Icon icon, string text, string caption)
        {
            ShowWarning(null, icon, text, caption);
        }

        public static void ShowWarning(IWin32Window owner, Icon icon, string text, string caption)
        {
            bool check = false;
            show(owner, icon ?? SystemIcons.Warning, text, caption, MessageBoxButtons.OK, null, ref check);
        }

        public static DialogResult ShowWarning(Icon icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxChecked)
        {
            return show(null, icon ?? SystemIcons.Warning, text, caption, buttons, checkBoxText, ref checkBoxChecked);
        }

        public static DialogResult ShowMessage(IWin32Window owner, Icon icon, string text, string caption)
        {
            bool check = false;
            return show(owner, icon, text, caption, MessageBoxButtons.OK, null, ref check);
        }

        private static DialogResult show(IWin32Window owner, Icon icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, ref bool checkBoxChecked)
        {
            lock (Shown)
                Shown.Add(text);
            Func<string, DialogResult> answer = AutoAnswer;
            if (answer != null)
            {
                if (checkBoxText != null)
                    checkBoxChecked = AutoCheck;
                return answer(text);
            }
            using (MessageForm form = new MessageForm(icon, text, caption, buttons, checkBoxText, checkBoxChecked))
            {
                Control ownerControl = owner == null || owner.Handle == IntPtr.Zero ? null : Control.FromHandle(owner.Handle);
                Form ownerForm = ownerControl == null ? null : ownerControl.FindForm();
                DialogResult result = ownerForm != null && ownerForm.Visible ? form.ShowDialog(ownerForm) : form.ShowDialog();
                if (checkBoxText != null)
                    checkBoxChecked = form.Checked;
                return result;
            }
        }

        private class MessageForm : Form
        {
            private readonly CheckBox checkBox;

            public MessageForm(Icon icon, string text, string caption, MessageBoxButtons buttons, string checkBoxText, bool isChecked)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = MaximizeBox = ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;

                int x = 12;
                if (icon != null)
                {
                    Controls.Add(new PictureBox { Image = new Icon(icon, 32, 32).ToBitmap(), Bounds = new Rectangle(12, 12, 32, 32) });
                    x = 56;
                }
                Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Location = new Point(x, 16) };
                Controls.Add(label);
                Size textSize = label.GetPreferredSize(new Size(400, 0));
                int y = Math.Max(52, 16 + textSize.Height + 12);
                int width = x + textSize.Width;
                if (checkBoxText != null)
                {
                    checkBox = new CheckBox { Text = checkBoxText, Checked = isChecked, AutoSize = true, Location = new Point(x, y) };
                    Controls.Add(checkBox);
                    width = Math.Max(width, x + checkBox.GetPreferredSize(Size.Empty).Width);
                    y += 30;
                }
                DialogResult[] results = resultsOf(buttons);
                width = Math.Max(width, 12 + results.Length * 81) + 12;
                for (int i = 0; i < results.Length; i++)
                {
                    System.Windows.Forms.Button button = new System.Windows.Forms.Button { Text = results[i].ToString(), DialogResult = results[i], Bounds = new Rectangle(width - 12 - (results.Length - i) * 81 + 6, y, 75, 23) };
                    Controls.Add(button);
                    if (i == 0)
                        AcceptButton = button;
                    if (results[i] == DialogResult.Cancel || results.Length == 1)
                        CancelButton = button;
                }
                ClientSize = new Size(width, y + 35);
            }

            public bool Checked { get { return checkBox != null && checkBox.Checked; } }

            private static DialogResult[] resultsOf(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    default: return new[] { DialogResult.OK };
                }
            }
        }
    }
}
