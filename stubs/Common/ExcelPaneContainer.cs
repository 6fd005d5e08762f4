// Stand-in for the container that holds a task pane inside the host window.
using System;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Common
{
    public class ExcelPaneContainer : Panel
    {
        // Lays out and repaints the pane with that handle and the forms it holds.
        public void UpdateForms(IntPtr paneHandle)
        {
            Control pane = Control.FromHandle(paneHandle);
            if (pane == null)
                return;
            pane.PerformLayout();
            pane.Invalidate(true);
            PerformLayout();
        }
    }
}
