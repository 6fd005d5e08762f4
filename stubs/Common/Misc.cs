// Stand-ins for small shared utilities: marketing notice, window-handle wrappers and the forms theme manager.
using System;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Common.Marketing
{
    public static class MarketingUtils
    {
        public static void ShowMarketingNoticeIfNeeded(AdxThreadInfoProperties properties)
        {
        }
    }
}

namespace AddinExpress.AddIns.Windows
{
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }

    public class Win32WindowAdapter : IWin32Window
    {
        public Win32WindowAdapter(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}

namespace AddinExpress.AddIns.Templates.Localization.Tema
{
    public class AdxHelper
    {
        public enum OfficeHostVersion
        {
            ov2010,
            ov2013,
            ov2016
        }

        public enum OfficeTheme
        {
            White,
            Colorful,
            DarkGray,
            Black
        }

        public static class FormsManager
        {
            public static bool Initialized { get; private set; }
            public static OfficeHostVersion HostVersion { get; private set; }
            public static OfficeTheme Theme { get; private set; }

            public static void Initialize(OfficeHostVersion hostVersion, OfficeTheme theme)
            {
                HostVersion = hostVersion;
                Theme = theme;
                Initialized = true;
            }

            public static void DisposeStatic()
            {
                Initialized = false;
            }
        }
    }
}
