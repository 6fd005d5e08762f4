/*
 * Exposes the Win32 calls the add-in needs under their Win32 names and shapes, each as a thin
 * method over the Win32 class of AddinExpress.NativeMethods. Most pass their arguments on and
 * return the result as it is. GetWindowRect turns the returned Rectangle into a RECT, and
 * GetDeviceCaps passes the DeviceCap value on as its number.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using AddinExpress.NativeMethods;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// The Win32 calls of the add-in, made through the platform layer in AddinExpress.NativeMethods.
    /// </summary>
    [ComVisible(false)]
    internal static class NativeMethods
    {
        internal const int WM_SETFOCUS = 0x0007;
        internal const int WM_KILLFOCUS = 0x0008;

        /// <summary>
        /// Sequential layout keeps the fields in their declared order, which is the order of the
        /// Win32 RECT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        internal enum DeviceCap
        {
            /// <summary>
            /// GetDeviceCaps indexes for the pixels per logical inch, across and down.
            /// </summary>
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        internal static string GetWindowClassName(IntPtr hWnd)
        {
            return Win32.GetClassName(hWnd);
        }

        internal static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, IntPtr lpszWindow)
        {
            return Win32.FindWindowEx(hwndParent, hwndChildAfter, lpszClass);
        }

        internal static bool GetWindowRect(IntPtr hWnd, out RECT lpRect)
        {
            Rectangle bounds;
            bool result = Win32.GetWindowRect(hWnd, out bounds);
            // Right and Bottom are edges, not sizes: bounds at (100, 50) that are 300 by 200 give
            // Right 400 and Bottom 250. The RECT is filled even when the call fails, so callers
            // must check the returned flag.
            lpRect = new RECT { Left = bounds.Left, Top = bounds.Top, Right = bounds.Right, Bottom = bounds.Bottom };
            return result;
        }

        internal static IntPtr GetDC(IntPtr hWnd)
        {
            return Win32.GetDC(hWnd);
        }

        internal static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return Win32.ReleaseDC(hWnd, hDC);
        }

        internal static int GetDeviceCaps(IntPtr hdc, DeviceCap nIndex)
        {
            return Win32.GetDeviceCaps(hdc, (int)nIndex);
        }

        internal static IntPtr GetFocus()
        {
            return Win32.GetFocus();
        }

        internal static IntPtr SetFocus(IntPtr hWnd)
        {
            return Win32.SetFocus(hWnd);
        }
    }
}
