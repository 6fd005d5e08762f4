/*
 * Builds a fresh AdxThreadInfoProperties on each call by passing one Init call the FRThreadClass
 * type, the localized string resources, the running assembly, an add-in image and the
 * adxxlFindAndReplaceX code.
 */
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.XL;

namespace AddinExpress.AddIns.FindAndReplace
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Consts
    {
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties result = new AdxThreadInfoProperties();
            result.Init(typeof(AdxFRThread.FRThreadClass), Localization.strings.ResourceManager, null, System.Reflection.Assembly.GetExecutingAssembly(), AddinImages.find_replace_all_16_64, IxnenexAddinBuyNowUrlCode.adxxlFindAndReplaceX);
            return result;
        }
    }
}
