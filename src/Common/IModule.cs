using AddinExpress.MSO;
using AddinExpress.XL;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// One add-in of the suite as the main module sees it: its ribbon controls and their state.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IModule
    {
        void EnableButtons(bool enable);
        void GetRibbonTab(ADXRibbonTab tab);
        void GetRibbonGroup(ADXRibbonGroup group);
        void GetRibbonBox(ADXRibbonBox box);
        void Undo(string operationId);
    }

    /// <summary>
    /// The add-in module that the host loads, as the add-ins see it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IMainModule
    {
        ADXAddinModule Instance { get; }
        ADXExcelAppEvents GetEvents();
    }
}
