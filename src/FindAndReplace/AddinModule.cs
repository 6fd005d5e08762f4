using AddinExpress.MSO;
using AddinExpress.XL;
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// The add-in module that the host creates: it holds the Excel events and the ribbon tab and
    /// hands both to the AddinManager, which does the rest.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AddinModule : ADXAddinModule, IMainModule
    {
        private ADXExcelAppEvents excelEvents;

        public AddinModule()
        {
            this.excelEvents = new ADXExcelAppEvents(this.GetContainer());
            ADXRibbonTab tab = new ADXRibbonTab(this.GetContainer());
            tab.Caption = Localization.ui.adxRibbonTabCaption;
            tab.Id = "TabIxnenexToolbox";
            new AddinManager(this).GetRibbonTab(tab);
        }

        ADXAddinModule IMainModule.Instance
        {
            get { return this; }
        }

        ADXExcelAppEvents IMainModule.GetEvents()
        {
            return this.excelEvents;
        }
    }
}
