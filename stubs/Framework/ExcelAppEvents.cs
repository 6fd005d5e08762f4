// Stand-in for the framework's Excel application events component: it forwards Excel's sheet and window events.
using System.ComponentModel;
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    /// <summary>
    /// Only the sheet activate and deactivate events and the window activate, deactivate and resize
    /// events are forwarded. The framework's component also raises others, such as SheetChange,
    /// SheetSelectionChange and WorkbookOpen.
    /// </summary>
    public class ADXExcelAppEvents : Component
    {
        private AppEvents_Event source;
        private readonly AppEvents_SheetActivateEventHandler sheetActivate;
        private readonly AppEvents_SheetDeactivateEventHandler sheetDeactivate;
        private readonly AppEvents_WindowActivateEventHandler windowActivate;
        private readonly AppEvents_WindowDeactivateEventHandler windowDeactivate;
        private readonly AppEvents_WindowResizeEventHandler windowResize;

        public ADXExcelAppEvents(IContainer container)
        {
            if (container != null)
                container.Add(this);
            sheetActivate = Sh => raise(SheetActivate, Sh);
            sheetDeactivate = Sh => raise(SheetDeactivate, Sh);
            windowActivate = (Wb, Wn) => raise(WindowActivate, Wb, Wn);
            windowDeactivate = (Wb, Wn) => raise(WindowDeactivate, Wb, Wn);
            windowResize = (Wb, Wn) => raise(WindowResize, Wb, Wn);
        }

        public event ADXHostActiveObject_EventHandler SheetActivate;
        public event ADXHostActiveObject_EventHandler SheetDeactivate;
        public event ADXHostWindow_EventHandler WindowActivate;
        public event ADXHostWindow_EventHandler WindowDeactivate;
        public event ADXHostWindow_EventHandler WindowResize;

        internal void Connect(object application)
        {
            Disconnect();
            source = application as AppEvents_Event;
            if (source == null)
                return;
            source.SheetActivate += sheetActivate;
            source.SheetDeactivate += sheetDeactivate;
            source.WindowActivate += windowActivate;
            source.WindowDeactivate += windowDeactivate;
            source.WindowResize += windowResize;
        }

        internal void Disconnect()
        {
            if (source == null)
                return;
            source.SheetActivate -= sheetActivate;
            source.SheetDeactivate -= sheetDeactivate;
            source.WindowActivate -= windowActivate;
            source.WindowDeactivate -= windowDeactivate;
            source.WindowResize -= windowResize;
            source = null;
        }

        private void raise(ADXHostActiveObject_EventHandler handler, object hostObj)
        {
            if (handler != null)
                handler(this, hostObj);
        }

        private void raise(ADXHostWindow_EventHandler handler, object hostObj, object window)
        {
            if (handler != null)
                handler(this, hostObj, window);
        }

        protected override void Dispose(bool disposing)
        {
            Disconnect();
            base.Dispose(disposing);
        }
    }
}
