namespace AddinExpress.AddIns.FindAndReplace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Enums
    {
        /// <summary>
        /// The scope a ribbon item or the shortcut chose (AddinManager.inRibbon): All leaves the
        /// scope as it was, Range searches all sheets, Selection the selection, Sheet the active sheet.
        /// </summary>
        public enum Location
        {
            All = 0,
            Range = 1,
            Selection = 2,
            Sheet = 3
        }
    }
}
