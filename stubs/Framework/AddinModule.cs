// Stand-in for the add-in framework's module: it loads the add-in into the in-memory Excel and plays Excel's window focus messages.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.AddIns.Windows.Hooks;
using AddinExpress.NativeMethods;
using xl = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXAction_EventHandler(object sender);
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
    public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);

    public enum ADXStartMode
    {
        smNone,
        smFirstStart,
        smUninstall
    }

    public enum ADXOfficeHostApp
    {
        ohaExcel
    }

    public class ADXAddinModule : Component
    {
        private static int nextWindow = 0x7F000000;
        private Container components;
        private xl.Application excel;
        private IntPtr desk, excel6, excel7;

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXEvents_EventHandler AddinFinalize;

        public object HostApplication { get; private set; }
        public ADXStartMode StartMode { get; set; }
        public IntPtr NativeWindowHandle { get; private set; }

        public IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        // Loads the add-in: joins the Excel events, registers Excel's window classes
        // (XLMAIN = mainWindow, XLDESK > EXCEL7, EXCEL6) and raises AddinInitialize, AddinStartupComplete.
        public void Connect(object hostApplication, IntPtr mainWindow)
        {
            HostApplication = hostApplication;
            excel = hostApplication as xl.Application;
            if (mainWindow == IntPtr.Zero && excel != null)
                mainWindow = new IntPtr(excel.Hwnd);
            NativeWindowHandle = mainWindow;

            Win32.RegisterWindow(mainWindow, "XLMAIN", IntPtr.Zero);
            desk = newWindow("XLDESK", mainWindow);
            excel7 = newWindow("EXCEL7", desk);
            excel6 = newWindow("EXCEL6", mainWindow);

            foreach (IComponent c in GetContainer().Components)
            {
                ADXExcelAppEvents events = c as ADXExcelAppEvents;
                if (events != null)
                    events.Connect(hostApplication);
            }
            if (excel != null)
                excel.CellEditModeChanged += onCellEditModeChanged;

            raise(AddinInitialize);
            raise(AddinStartupComplete);
        }

        // Unloads the add-in: raises AddinBeginShutdown, leaves the Excel events, raises AddinFinalize.
        public void Disconnect()
        {
            raise(AddinBeginShutdown);
            if (excel != null)
                excel.CellEditModeChanged -= onCellEditModeChanged;
            foreach (IComponent c in GetContainer().Components)
            {
                ADXExcelAppEvents events = c as ADXExcelAppEvents;
                if (events != null)
                    events.Disconnect();
            }
            raise(AddinFinalize);
            foreach (IntPtr w in new[] { excel6, excel7, desk, NativeWindowHandle })
                Win32.UnregisterWindow(w);
            excel = null;
            HostApplication = null;
        }

        // What Windows sends when a cell edit starts (focus EXCEL7 -> EXCEL6) and ends (EXCEL6 -> EXCEL7).
        private void onCellEditModeChanged(bool editing)
        {
            CallWndProcHook.Send(Message.Create(excel6, editing ? Win32.WM_SETFOCUS : Win32.WM_KILLFOCUS, excel7, IntPtr.Zero));
        }

        private static IntPtr newWindow(string className, IntPtr parent)
        {
            IntPtr hWnd = new IntPtr(System.Threading.Interlocked.Increment(ref nextWindow));
            Win32.RegisterWindow(hWnd, className, parent);
            return hWnd;
        }

        private void raise(ADXEvents_EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
