// Stand-in for the maker's launch conditions: checks Excel's state before a command runs.
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.XL;

namespace AddinExpress.AddIns.Common
{
    public static class LaunchConditions
    {
        public enum lcKind { lcIsUserActionValid, lcWorksheetSelected, lcSheetNotProtected, lcNotMultiRange, lcRangeSelected }

        public enum CheckResult { lcOk, lcFail }

        public const string MsgCellEditing = "Excel is editing a cell. Finish editing the cell and try again.";
        public const string MsgNoWorksheet = "Please open a workbook and select a worksheet.";
        public const string MsgSheetProtected = "The active sheet is protected. Unprotect it and try again.";
        public const string MsgMultiRange = "This command cannot be used on multiple selections. Select a single range.";
        public const string MsgNoRange = "Please select a range.";

        // False when Excel is driven by automation rather than by a user.
        public static bool IsUserControlWhenRibbonClick(string caption)
        {
            return adxExcelUtils.ExcelApp != null && adxExcelUtils.ExcelApp.UserControl;
        }

        // Range checks use the current selection.
        public static CheckResult Check(Icon icon, string caption, params lcKind[] kinds)
        {
            _Application app = adxExcelUtils.ExcelApp;
            return Run(icon, caption, kinds, app == null ? null : app.Selection as Range);
        }

        public static CheckResult Check(Icon icon, string caption, lcKind kind1, lcKind kind2, Range range)
        {
            return Run(icon, caption, new[] { kind1, kind2 }, range);
        }

        // The first failing check shows its message.
        private static CheckResult Run(Icon icon, string caption, lcKind[] kinds, Range range)
        {
            foreach (lcKind kind in kinds)
            {
                string message = Failure(kind, range);
                if (message != null)
                {
                    Messages.ShowWarning(icon, message, caption);
                    return CheckResult.lcFail;
                }
            }
            return CheckResult.lcOk;
        }

        private static string Failure(lcKind kind, Range range)
        {
            _Application app = adxExcelUtils.ExcelApp;
            _Worksheet sheet = app == null ? null : app.ActiveSheet as _Worksheet;
            switch (kind)
            {
                case lcKind.lcIsUserActionValid:
                    return app != null && app.Ready ? null : MsgCellEditing;
                case lcKind.lcWorksheetSelected:
                    return sheet != null ? null : MsgNoWorksheet;
                case lcKind.lcSheetNotProtected:
                    return sheet != null && sheet.ProtectContents ? MsgSheetProtected : null;
                case lcKind.lcNotMultiRange:
                    return range != null && range.Areas.Count > 1 ? MsgMultiRange : null;
                default:
                    return range != null ? null : MsgNoRange;
            }
        }
    }
}
