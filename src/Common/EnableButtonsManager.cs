using System.Collections.Generic;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// Turns the buttons of every added module on and off as ExcelButtonEnabledStateHandler
    /// follows the sheet and window state of the main module's Excel events.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class EnableButtonsManager
    {
        private static readonly List<IModule> modules = new List<IModule>();
        private static AddinExpress.MSO.ADXExcelAppEvents events;

        /// <summary>
        /// The add-ins of one suite share the main module, so only a new main module starts over.
        /// </summary>
        public static void InitializeManager(IMainModule main)
        {
            if (events == main.GetEvents())
                return;
            events = main.GetEvents();
            modules.Clear();
            ExcelButtonEnabledStateHandler handler = new ExcelButtonEnabledStateHandler(events);
            handler.EnabledChanged += (sender, enabled) =>
            {
                foreach (IModule module in modules)
                    module.EnableButtons(enabled);
            };
        }

        public static void Add(IModule module)
        {
            modules.Add(module);
        }
    }
}
