// Stand-in for the shared DPI utilities: sizes given at 96 DPI are scaled to the screen's DPI.
using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.NativeMethods;

namespace AddinExpress.AddIns.Common
{
    public static class DPIUtils
    {
        // Below this width (at 96 DPI) the host window uses the short ribbon tab names.
        private const int ShortTabNamesWidth = 1024;

        public static int DefaultPanelRightIndent
        {
            get { return GetSizeFromDpiInt(10); }
        }

        public static int GetSizeFromDpiInt(int baseSize)
        {
            return (int)Math.Round(baseSize * Win32.GetSystemDpi() / 96.0);
        }

        public static bool IsShortRibbonTabNames(IntPtr hWnd)
        {
            Rectangle rect;
            int width = Win32.GetWindowRect(hWnd, out rect) ? rect.Width : Screen.PrimaryScreen.Bounds.Width;
            return width < GetSizeFromDpiInt(ShortTabNamesWidth);
        }
    }
}
