// Stand-in for the maker's Excel helpers: version, application access, worksheet and memory utilities.
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XL
{
    public enum ExcelVersion
    {
        UnidentifiedVersion = 0,
        v2000 = 9,
        v2002 = 10,
        v2003 = 11,
        v2007 = 12,
        v2010 = 14,
        v2013 = 15,
        v2016 = 16
    }

    // What adxExcelUtils.Application offers about the running Excel.
    public sealed class ExcelApplicationInfo
    {
        internal ExcelApplicationInfo() { }

        private static _Application App { get { return adxExcelUtils.ExcelApp; } }

        public ExcelVersion appVersion
        {
            get
            {
                int major;
                string v = App == null ? null : App.Version;
                if (v == null || !int.TryParse(v.Split('.')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out major)
                    || !Enum.IsDefined(typeof(ExcelVersion), major))
                    return ExcelVersion.UnidentifiedVersion;
                return (ExcelVersion)major;
            }
        }

        public CultureInfo excelCulture { get { return CultureInfo.GetCultureInfo("en-US"); } }

        // "2016" for v2016 and so on; empty when the version is unknown.
        public string HelpUrlOfficeVersion
        {
            get { ExcelVersion v = appVersion; return v == ExcelVersion.UnidentifiedVersion ? "" : v.ToString().Substring(1); }
        }

        public object ActiveSheet { get { return App == null ? null : App.ActiveSheet; } }
        public Workbook ActiveWorkbook { get { return App == null ? null : App.ActiveWorkbook; } }
        public Workbooks Workbooks { get { return App == null ? null : App.Workbooks; } }
    }

    public static class adxExcelUtils
    {
        private static readonly ExcelApplicationInfo info = new ExcelApplicationInfo();

        public static _Application ExcelApp { get; private set; }
        public static ExcelApplicationInfo Application { get { return info; } }

        public static void Initialize(_Application app) { ExcelApp = app; }

        public static void ReleaseMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public static class adxWorksheetUtils
    {
        public static bool IsWorksheet(object sheet) { return sheet is _Worksheet; }

        // The address in the application's reference style, on the given sheet.
        public static Range RangeByAddressLocal(Worksheet sheet, string address)
        {
            return sheet == null ? null : Addr.Resolve(sheet.Application, address, sheet, sheet.Application.ReferenceStyle, true);
        }
    }
}
