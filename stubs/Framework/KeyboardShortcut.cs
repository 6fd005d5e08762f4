// Stand-in for the framework's keyboard shortcut component.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public class ADXKeyboardShortcut : Component
    {
        public ADXKeyboardShortcut(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event ADXAction_EventHandler Action;

        public bool Enabled { get; set; }
        public string ShortcutText { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        // Called by the host for a key press: raises Action and returns true when enabled and matching ShortcutText.
        public bool ProcessKey(Keys keyData)
        {
            if (!Enabled || ParseShortcut(ShortcutText) != keyData)
                return false;
            ADXAction_EventHandler handler = Action;
            if (handler != null)
                handler(this);
            return true;
        }

        // "Ctrl+Alt+F" -> Keys.Control | Keys.Alt | Keys.F; Keys.None when empty or unknown.
        public static Keys ParseShortcut(string text)
        {
            Keys keys = Keys.None;
            if (string.IsNullOrEmpty(text))
                return keys;
            foreach (string part in text.Split('+'))
            {
                string p = part.Trim();
                if (p.Equals("Ctrl", StringComparison.OrdinalIgnoreCase))
                    keys |= Keys.Control;
                else if (p.Equals("Alt", StringComparison.OrdinalIgnoreCase))
                    keys |= Keys.Alt;
                else if (p.Equals("Shift", StringComparison.OrdinalIgnoreCase))
                    keys |= Keys.Shift;
                else
                {
                    Keys key;
                    if (!Enum.TryParse(p, true, out key))
                        return Keys.None;
                    keys |= key;
                }
            }
            return keys;
        }
    }
}
