// Stand-in for the user32/gdi32 calls: window classes are registered here; handles of WinForms controls are real.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.NativeMethods
{
    /// <summary>
    /// Class names and parents live in this class's own table, so GetClassName and FindWindowEx see
    /// only windows passed to RegisterWindow, unlike user32, which sees every window; focus,
    /// rectangles and DPI come from WinForms.
    /// </summary>
    public static class Win32
    {
        public const int WM_SETFOCUS = 7;
        public const int WM_KILLFOCUS = 8;
        public const int LOGPIXELSX = 88;
        public const int LOGPIXELSY = 90;

        private class WindowInfo
        {
            public string ClassName;
            public IntPtr Parent;
        }

        private static readonly Dictionary<IntPtr, WindowInfo> windows = new Dictionary<IntPtr, WindowInfo>();
        private static readonly List<IntPtr> order = new List<IntPtr>();
        private static int dpi;

        public static void RegisterWindow(IntPtr hWnd, string className, IntPtr parent)
        {
            lock (windows)
            {
                if (!windows.ContainsKey(hWnd))
                    order.Add(hWnd);
                windows[hWnd] = new WindowInfo { ClassName = className, Parent = parent };
            }
        }

        public static void UnregisterWindow(IntPtr hWnd)
        {
            lock (windows)
            {
                windows.Remove(hWnd);
                order.Remove(hWnd);
            }
        }

        public static string GetClassName(IntPtr hWnd)
        {
            lock (windows)
            {
                WindowInfo info;
                return windows.TryGetValue(hWnd, out info) ? info.ClassName : string.Empty;
            }
        }

        // First registered child of parent with that class, after childAfter when given.
        public static IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className)
        {
            lock (windows)
            {
                int start = childAfter == IntPtr.Zero ? 0 : order.IndexOf(childAfter) + 1;
                for (int i = start; i < order.Count; i++)
                {
                    WindowInfo info = windows[order[i]];
                    if (info.Parent == parent && (className == null || info.ClassName == className))
                        return order[i];
                }
            }
            return IntPtr.Zero;
        }

        public static bool GetWindowRect(IntPtr hWnd, out Rectangle rect)
        {
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (c == null)
            {
                rect = Rectangle.Empty;
                return false;
            }
            rect = c.Parent == null ? c.Bounds : new Rectangle(c.Parent.PointToScreen(c.Location), c.Size);
            return true;
        }

        /// <summary>
        /// Gives the fixed value 1 for any window, unlike user32's GetDC, which returns a real
        /// device context.
        /// </summary>
        public static IntPtr GetDC(IntPtr hWnd)
        {
            return new IntPtr(1);
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hdc)
        {
            return 1;
        }

        public static int GetDeviceCaps(IntPtr hdc, int index)
        {
            // Ignores hdc and gives 0 for every index but LOGPIXELSX and LOGPIXELSY, unlike gdi32.
            return index == LOGPIXELSX || index == LOGPIXELSY ? GetSystemDpi() : 0;
        }

        public static IntPtr GetFocus()
        {
            foreach (Form form in Application.OpenForms)
            {
                Control c = focused(form);
                if (c != null)
                    return c.Handle;
            }
            return IntPtr.Zero;
        }

        public static IntPtr SetFocus(IntPtr hWnd)
        {
            IntPtr previous = GetFocus();
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (c != null)
                c.Focus();
            return previous;
        }

        public static int GetSystemDpi()
        {
            if (dpi == 0)
            {
                try
                {
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                        dpi = (int)Math.Round(g.DpiX);
                }
                catch (Exception)
                {
                }
                if (dpi <= 0)
                    dpi = 96;
            }
            return dpi;
        }

        private static Control focused(Control c)
        {
            if (!c.IsHandleCreated)
                return null;
            if (c.Focused)
                return c;
            foreach (Control child in c.Controls)
            {
                Control f = focused(child);
                if (f != null)
                    return f;
            }
            return null;
        }
    }
}
