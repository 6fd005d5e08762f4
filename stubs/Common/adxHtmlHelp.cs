// Stand-in for the shared online help opener.
using System;
using System.Diagnostics;

namespace AddinExpress.AddIns.Common
{
    public static class adxHtmlHelp
    {
        public static string LastShownUrl { get; private set; }

        public static void ShowHelpWithHostVersion(string helpLink, string hostVersion)
        {
            string url = helpLink ?? string.Empty;
            if (!string.IsNullOrEmpty(hostVersion))
                url += (url.Contains("?") ? "&" : "?") + "office=" + Uri.EscapeDataString(hostVersion);
            LastShownUrl = url;
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }
    }
}
