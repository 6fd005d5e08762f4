/*
 * Turns a set of command bar and ribbon controls on and off as the user moves between Excel sheets
 * and windows, enabling them when a worksheet is active in a window that is not minimized. The
 * constructor stores both control lists and subscribes to five Excel application events. Each
 * handler works out one boolean from the current sheet or window and passes it to EnableButtons,
 * which applies it to the controls and then raises EnabledChanged. Either list may be null, so the
 * single-argument constructor only reports the state through the event. COM objects fetched by the
 * handlers are released in finally blocks once the decision is made.
 */
using System.Reflection;
using System;
using AddinExpress.AddIns.XL;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

namespace AddinExpress.AddIns.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ExcelButtonEnabledStateHandler
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public delegate void EnabledChangedEventHandler(object sender, bool enabled);

        /// <summary>
        /// Raised after the controls are updated, with the same value, even when that value has not
        /// changed.
        /// </summary>
        public event EnabledChangedEventHandler EnabledChanged;

        private IEnumerable<ADXCommandBarControl> commandbarControls;
        private IEnumerable<IADXRibbonComponent> ribbonControls;

        /// <summary>
        /// Events are hooked here, so handlers can run as soon as construction finishes.
        /// </summary>
        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents, IEnumerable<ADXCommandBarControl> commandbarControls, IEnumerable<IADXRibbonComponent> ribbonControls)
        {
            this.commandbarControls = commandbarControls;
            this.ribbonControls = ribbonControls;

            ConnectEvents(excelAppEvents);
        }

        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents excelAppEvents)
            : this(excelAppEvents, null, null)
        {
        }


        /// <summary>
        /// Command bar controls are updated first, then ribbon controls, and subscribers are
        /// notified last.
        /// </summary>
        public void EnableButtons(bool enabled)
        {
            EnableCommandbarControls(enabled);
            EnableRibbonControls(enabled);
            if (EnabledChanged != null)
                EnabledChanged(this, enabled);
        }

        void EnableRibbonControls(bool enabled)
        {
            if (ribbonControls == null)
                return;
            foreach (var c in ribbonControls)
                if (c != null)
                    c.Enabled = enabled;
        }

        void EnableCommandbarControls(bool enabled)
        {
            if (commandbarControls == null)
                return;
            foreach (var c in commandbarControls)
                if (c != null)
                    c.Enabled = enabled;
        }

        void ConnectEvents(ADXExcelAppEvents excelAppEvents)
        {
            excelAppEvents.SheetActivate += new ADXHostActiveObject_EventHandler(adxExcelEvents_SheetActivate);
            excelAppEvents.SheetDeactivate += new ADXHostActiveObject_EventHandler(adxExcelEvents_SheetDeactivate);
            excelAppEvents.WindowActivate += new ADXHostWindow_EventHandler(adxExcelEvents_WindowActivate);
            excelAppEvents.WindowDeactivate += new ADXHostWindow_EventHandler(adxExcelEvents_WindowDeactivate);
            excelAppEvents.WindowResize += new ADXHostWindow_EventHandler(adxExcelEvents_WindowResize);
        }

        void adxExcelEvents_SheetActivate(object sender, object hostObj)
        {
            // Anything the helper does not report as a worksheet disables the controls.
            EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
        }

        void adxExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            object oActiveSheet = null;

            try
            {
                // Excel's current active sheet is checked instead of the deactivated hostObj, so
                // the state follows whichever sheet took over. If there is none, the state is left
                // unchanged.
                oActiveSheet = adxExcelUtils.Application.ActiveSheet;

                if (oActiveSheet != null)
                    EnableButtons(adxWorksheetUtils.IsWorksheet(oActiveSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(oActiveSheet);
            }
        }

        void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            object oActiveSheet = null;

            try
            {
                // WindowState is read by late binding using Excel's culture. A minimized window
                // disables the controls even when it shows a worksheet.
                XlWindowState iState = (XlWindowState)(window.GetType().InvokeMember(
                    "WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture
                ));

                oActiveSheet = (window as Window).ActiveSheet;
                EnableButtons(iState != XlWindowState.xlMinimized && adxWorksheetUtils.IsWorksheet(oActiveSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(oActiveSheet);
            }
        }

        void adxExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            Workbooks oWorkbooks = null;
            Workbook oWorkbook = null;

            try
            {
                oWorkbook = adxExcelUtils.Application.ActiveWorkbook;
                oWorkbooks = adxExcelUtils.Application.Workbooks;

                // For example, if a window is deactivated while three workbooks are open, nothing
                // changes. With one workbook or no active workbook, the controls are disabled.
                if (oWorkbook == null || oWorkbooks.Count <= 1)
                    EnableButtons(false);
            }
            finally
            {
                adxUtils.ReleaseComObject(oWorkbook);
                adxUtils.ReleaseComObject(oWorkbooks);
            }
        }

        void adxExcelEvents_WindowResize(object sender, object hostObj, object window)
        {
            object oActiveSheet = null;

            try
            {
                XlWindowState iState = (XlWindowState)(window.GetType().InvokeMember(
                    "WindowState", BindingFlags.GetProperty, null, window, null, adxExcelUtils.Application.excelCulture
                ));
                // Uses the same rule as WindowActivate, so restoring a minimized worksheet window
                // enables the controls again.
                oActiveSheet = (window as Window).ActiveSheet;
                EnableButtons(iState != XlWindowState.xlMinimized && adxWorksheetUtils.IsWorksheet(oActiveSheet));
            }
            finally
            {
                adxUtils.ReleaseComObject(oActiveSheet);
            }
        }
    }
}
