// Stand-in for the maker's range helpers: addresses in the user's reference style and range lookups.
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.AddIns.XL
{
    public static class adxRangeUtils
    {
        private static Application App { get { return adxExcelUtils.ExcelApp as Application; } }

        private static XlReferenceStyle Style
        {
            get { return adxExcelUtils.ExcelApp == null ? XlReferenceStyle.xlA1 : adxExcelUtils.ExcelApp.ReferenceStyle; }
        }

        // Addresses are built from the application's current settings, so only the application is kept.
        public static void UpdateParam(_Application app)
        {
            if (app != null) adxExcelUtils.Initialize(app);
        }

        // Top-left cell of the address: the first ref gets the row, the second the column.
        public static void ParseExcelAddress(_Application app, string address, XlReferenceStyle style, ref int row, ref int column)
        {
            string local = address == null ? "" : address.Substring(address.LastIndexOf('!') + 1).Split(',')[0];
            Area a;
            if (!Addr.ParseArea(local, style, out a))
                throw new ArgumentException("Not a valid address: " + address);
            row = a.R1;
            column = a.C1;
        }

        public static string A1(int row, int column) { return "$" + Addr.ColName(column) + "$" + row; }

        public static string R1C1(int row, int column) { return "R" + row + "C" + column; }

        // The local form is the en-US one here, so local changes nothing.
        public static string Address(Range range, bool rowAbsolute, bool columnAbsolute, XlReferenceStyle style, bool external, bool local)
        {
            return range == null ? string.Empty : range.AddressOf(rowAbsolute, columnAbsolute, style, external ? range.SheetPrefix : null);
        }

        public static string GetLocalAddress(Range range) { return GetLocalAddress(range, true, false); }

        public static string GetLocalAddress(Range range, bool external) { return GetLocalAddress(range, true, external); }

        public static string GetLocalAddress(Range range, bool absolute, bool external)
        {
            return Address(range, absolute, absolute, Style, external, true);
        }

        // On the sheet named before "!", else on the active sheet; null when it is not a range.
        public static Range RangeByAddressLocal(string address)
        {
            return Addr.Resolve(App, address, null, Style, true);
        }

        public static Range RangeByAddressLocal(string workbookName, string sheetName, string address)
        {
            Workbook wb = App == null ? null : App.FindWorkbook(workbookName);
            Worksheet ws = wb == null ? null : wb.FindSheet(sheetName) as Worksheet;
            return ws == null ? null : Addr.Resolve(App, address, ws, Style, true);
        }

        // A single cell grows to the table around it; anything else stays as selected.
        public static Range AutoExpandRange_FindReplace(Range selection)
        {
            if (selection == null) return null;
            return selection.areas.Count == 1 && selection.Row == selection.areas[0].R2 && selection.Column == selection.areas[0].C2
                ? selection.CurrentRegion : selection;
        }

        // The part of the range inside its sheet's used range, or null.
        public static Range GetUsedDataRange(Range range)
        {
            if (range == null) return null;
            Area used = range.Worksheet.UsedRange.areas[0];
            List<Area> parts = new List<Area>();
            foreach (Area a in range.areas)
                if (a.Intersects(used))
                    parts.Add(new Area(Math.Max(a.R1, used.R1), Math.Max(a.C1, used.C1), Math.Min(a.R2, used.R2), Math.Min(a.C2, used.C2)));
            return parts.Count == 0 ? null : new Range(range.Worksheet, parts);
        }
    }
}
