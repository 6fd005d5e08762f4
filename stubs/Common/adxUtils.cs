// Stand-in for the shared utilities (COM release, control enabling).
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Common
{
    public static class adxUtils
    {
        // Releases COM objects only; anything else (or null) is left alone.
        public static void ReleaseComObject(object o)
        {
            if (o != null && Marshal.IsComObject(o))
                Marshal.ReleaseComObject(o);
        }

        public static void EnableControl(Control control, bool enabled)
        {
            if (control != null)
                control.Enabled = enabled;
        }
    }
}
