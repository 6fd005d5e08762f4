namespace AddinExpress.AddIns.FindAndReplace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class AdxFRThread
    {
        /// <summary>
        /// Names this add-in to the licence check (Consts.GetThreadInfoProperties).
        /// </summary>
        internal class FRThreadClass
        {
        }
    }
}
