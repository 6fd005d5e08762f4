/*
 * Searches Excel ranges for a mask in cell values, formulas, comments and hyperlinks, and gathers
 * the hits in Results. DoFindInRange drives a search. For values or formulas, GetInfo reads each
 * area, in row blocks when it is very large, through infoProcess, which keeps in fItems only cells
 * whose value or formula matches; SearchInValues and SearchInFormulas then sort those into value
 * and formula results. Comments are found with Excel's Find and FindNext, and hyperlinks by
 * walking the range's Hyperlinks collection. All matching goes through CompareWildcards, which
 * reads MaskString, MatchCase and MatchByte, so these, FindLoc and progressArgs must be set before
 * DoFindInRange. Results grows across calls until ClearResults replaces it.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

using AddinExpress.XL;
using AddinExpress.AddIns.XL;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Templates;

using AddinExpress.AddIns.FindAndReplace.Localization;

namespace AddinExpress.AddIns.FindAndReplace
{
    #region Search Results
    /// <summary>
    /// Bit flags that can be combined. Logic tests each one with a bitwise and, and a value of 0
    /// selects no location.
    /// </summary>
    [Flags]
    public enum FindLocation : int
    {
        Value = 1,
        Formula = 2,
        Comment = 4,
        Hyperlink = 8
    }
    /// <summary>
    /// One hit. ArrayList.Contains compares boxed copies through ValueType.Equals, field by field,
    /// so two hits count as duplicates only when book, sheet, address, location and value all
    /// match.
    /// </summary>
    [ComVisible(false)]
    public struct SearchResult
    {
        public string BookName;
        public string SheetName;
        public string Address;
        public FindLocation Located;
        public object Value;
        public SearchResult(string bookName, string sheetName, string address, FindLocation located, object value)
        {
            this.BookName = bookName;
            this.SheetName = sheetName;
            this.Address = address;
            this.Located = located;
            this.Value = value;
        }
    }

    [ComVisible(false)]
    public class SearchResults : ArrayList
    {
        public SearchResults()
            : base()
        {
        }
        public void AddResult(SearchResult value)
        {
            this.Add(value);
        }
        /// <summary>
        /// Hides ArrayList's object indexer with a typed one. The cast fails if anything other than
        /// a SearchResult was stored through the base methods.
        /// </summary>
        new public SearchResult this[int index]
        {
            get
            {
                return (SearchResult)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
    }
    #endregion Search Results

    [ComVisible(false)]
    public class Logic
    {

        /// <summary>
        /// The search text. When it is empty, every comparison returns false.
        /// </summary>
        public string MaskString
        {
            get { return this.maskString; }
            set { this.maskString = value; }
        }

        public FindLocation FindLoc
        {
            get { return this.findLoc; }
            set { this.findLoc = value; }
        }

        private string maskString = string.Empty;
        private FindLocation findLoc;
        /// <summary>
        /// False only while SelectRange runs; its finally sets it back to true.
        /// </summary>
        public bool doFocusedNodeChanged = true;
        public Microsoft.Office.Interop.Excel._Application ExcelApp;
        /// <summary>
        /// Read only by the hyperlink search, where it ends the loop.
        /// </summary>
        public bool StopProcess;
        public bool SearchInSelection;
        /// <summary>
        /// Must be assigned before DoFindInRange, which passes it to GetInfo and to the value and
        /// formula searches and checks its Cancel.
        /// </summary>
        public ProgressValueArgs progressArgs;

        private XlSearchOrder order = XlSearchOrder.xlByRows;
        private XlLookAt lookAt = XlLookAt.xlPart;

        internal SearchItems fItems;
        /// <summary>
        /// Kept across searches. DoFindInRange appends to it and returns this same instance, and
        /// only ClearResults starts a new one.
        /// </summary>
        internal SearchResults Results;
        private bool matchCase = false;
        private bool matchByte = false;

        /// <summary>
        /// Order and LookAt are used only by the comments search, through Excel's Find.
        /// </summary>
        public XlSearchOrder Order
        {
            get { return this.order; }
            set { this.order = value; }
        }
        public bool MatchCase
        {
            get { return this.matchCase; }
            set { this.matchCase = value; }
        }
        /// <summary>
        /// In this class it means whole-text matching, and it is also what turns on the * ? ~
        /// wildcards in CompareWildcards. For comments it is passed to Excel's Find as its
        /// MatchByte argument, while LookAt decides whole-cell matching there.
        /// </summary>
        public bool MatchByte
        {
            get { return this.matchByte; }
            set { this.matchByte = value; }
        }
        public XlLookAt LookAt
        {
            get { return this.lookAt; }
            set { this.lookAt = value; }
        }

        public Logic(Microsoft.Office.Interop.Excel._Application excel)
        {
            this.ExcelApp = excel;
            this.fItems = new SearchItems(this.ExcelApp, true);
            this.Results = new SearchResults();
            // No location is chosen until the caller sets FindLoc.
            this.FindLoc = 0;
        }

        internal void ClearResults()
        {
            this.Results = new SearchResults();
        }

        /// <summary>
        /// Tests each hyperlink's Address, or its SubAddress when Address is null, against the
        /// mask, and reports the cell that holds the link.
        /// </summary>
        private SearchResults SearchHyperlinkInRange(Microsoft.Office.Interop.Excel.Range IHypRange)
        {
            SearchResults RESULT = new SearchResults();
            Microsoft.Office.Interop.Excel.Hyperlinks oHypersRng = IHypRange.Hyperlinks;
            // An empty Hyperlinks collection returns early, before the try block, so the
            // collection is released here.
            if (oHypersRng.Count == 0)
            {
                adxUtils.ReleaseComObject(oHypersRng);
                return RESULT;
            }
            // Book and sheet names are read once for all hyperlinks in the range.
            string shtName = ((Microsoft.Office.Interop.Excel._Worksheet)IHypRange.Worksheet).Name;
            string bookName = ((Microsoft.Office.Interop.Excel._Workbook)(((Microsoft.Office.Interop.Excel._Worksheet)IHypRange.Worksheet).Parent as Workbook)).Name;
            try
            {
                // Hyperlinks is a 1-based COM collection.
                for (int HypCnt = 1; HypCnt <= oHypersRng.Count; HypCnt++)
                {
                    string hypStr = string.Empty;
                    Microsoft.Office.Interop.Excel.Hyperlink oHyper = oHypersRng[HypCnt];
                    if (oHyper.Address == null)
                    {
                        hypStr = oHyper.SubAddress;
                    }
                    else
                    {
                        hypStr = oHyper.Address;
                    }
                    if (CompareWildcards(hypStr))
                    {
                        SearchResult result = new SearchResult();
                        result.BookName = bookName;
                        result.SheetName = shtName;
                        // The address comes from the hyperlink's parent cell, in local form.
                        result.Address = adxRangeUtils.GetLocalAddress(oHyper.Parent as Range);
                        result.Located = FindLocation.Hyperlink;
                        result.Value = hypStr;

                        // A duplicate or a set StopProcess ends the loop, so later hyperlinks in
                        // the range are not examined.
                        if (RESULT.Contains(result) | StopProcess) break;
                        RESULT.Add(result);
                    }
                }
            }
            finally
            {
                if (oHypersRng!=null)
                    adxUtils.ReleaseComObject(oHypersRng);
            }
            return RESULT;
        }
        private SearchResults FindHyperlinks(Microsoft.Office.Interop.Excel.Range ISearchRng)
        {
            SearchResults result = new SearchResults();
            result.AddRange(this.SearchHyperlinkInRange(ISearchRng));
            return result;
        }
        /// <summary>
        /// Brings the given book, sheet and cell into view. Failures, such as a book or sheet name
        /// that no longer exists, are logged and not thrown.
        /// </summary>
        public void SelectRange(System.Windows.Forms.Control sender, string bookName, string sheetName, string address)
        {
            try
            {
                // Cleared before any Excel call, so it stays false through the workbook, sheet and
                // cell changes.
                doFocusedNodeChanged = false;
                Microsoft.Office.Interop.Excel._Workbook wb = null;
                Microsoft.Office.Interop.Excel.Workbook activeWb = null;
                try
                {
                    wb = this.ExcelApp.Workbooks[bookName];
                    if (wb != null)
                    {
                        activeWb = this.ExcelApp.ActiveWorkbook;
                        if (activeWb.Name != bookName)
                        {
                            wb.Activate();
                            // Focus is handed back to sender after the workbook switch.
                            sender.Focus();
                        }
                        object WSheet = this.ExcelApp.Sheets[sheetName];
                        if (WSheet != null)
                        {
                            try
                            {
                                // Sheets can hold chart sheets as well as worksheets, so Activate
                                // is called late-bound. A cell is selected only on a worksheet and
                                // only when an address is given.
                                WSheet.GetType().InvokeMember("Activate",
                                    System.Reflection.BindingFlags.InvokeMethod, null, WSheet, null);
                                if (WSheet is Microsoft.Office.Interop.Excel._Worksheet && address != String.Empty)
                                    adxRangeUtils.RangeByAddressLocal(address).Select();
                            }
                            finally
                            {
                                adxUtils.ReleaseComObject(WSheet);
                            }
                        }
                    }
                }
                finally
                {
                    if (wb != null)
                        adxUtils.ReleaseComObject(wb);
                    wb = null;
                    if (activeWb != null)
                        adxUtils.ReleaseComObject(activeWb);
                    activeWb = null;
                }
            }
            catch (Exception ex) {
                AddinManager.Logger.AddException("SelectRange()", ex);
            }
            finally {
                doFocusedNodeChanged = true;}
        }
        /// <summary>
        /// Reads a whole area into arrays with a few COM calls and adds one SearchItem for each
        /// cell whose value text or formula matches the mask. It returns false only when e.Cancel
        /// is set, and true otherwise.
        /// </summary>
        private bool infoProcess(ProgressValueArgs e, Microsoft.Office.Interop.Excel.Range xlArea,
            Microsoft.Office.Interop.Excel._Worksheet sheet, string nameWorkbook, string nameSheet,
            bool notIgnoringDecimals)
        {
            bool result = true;

            int firstRow = 0;
            int column = 0;
            int cRow = 0;
            // The reference style is read once and used both to read formulas and to build
            // addresses.
            XlReferenceStyle refStyle = this.ExcelApp.ReferenceStyle;
            System.Object[,] vals = null;
            System.Object[,] vals2 = null;
            if ((this.FindLoc & FindLocation.Value) == FindLocation.Value)
            {
                try
                {
                    // Value keeps dates and currency as their own types, while Value2 gives raw
                    // numbers; both are read because the numeric case below compares them. For a
                    // single cell Excel returns a scalar, so the cast throws and the catch wraps
                    // the scalar in a 1x1 array.
                    vals = (System.Object[,])xlArea.get_Value(Type.Missing);
                }
                catch
                {
                    if (xlArea.Cells.Count == 1)
                    {
                        vals = new System.Object[,] { { xlArea.get_Value(Type.Missing) } };
                    }
                }
                try
                {
                    vals2 = (System.Object[,])xlArea.Value2;
                }
                catch
                {
                    if (xlArea.Cells.Count == 1)
                    {
                        vals2 = new System.Object[,] { { xlArea.Value2 } };
                    }
                }
            }
            System.Object[,] formulas = null;
            if ((this.FindLoc & FindLocation.Formula) == FindLocation.Formula)
            {
                try
                {
                    // Formulas are read in the application's current reference style, A1 or R1C1.
                    if (refStyle == XlReferenceStyle.xlA1)
                        formulas = (System.Object[,])xlArea.Formula;
                    else
                        formulas = (System.Object[,])xlArea.FormulaR1C1;
                }
                catch
                {
                    if (xlArea.Cells.Count == 1)
                    {
                        if (refStyle == XlReferenceStyle.xlA1)
                            formulas = new System.Object[,] { { xlArea.Formula } };
                        else
                            formulas = new System.Object[,] { { xlArea.FormulaR1C1 } };
                    }
                }
            }
            // crng is the area's top-left cell. Without it no cell is examined, and the method
            // returns true unless cancelled.
            Microsoft.Office.Interop.Excel.Range crng = xlArea.get_Item(1, 1)
                as Microsoft.Office.Interop.Excel.Range;
            if (crng != null)
            {
                try
                {
                    bool causesSlowdown = AddinManager.Getinstance().Reg.CausesSlowdown;
                    string selCellAdr = adxRangeUtils.GetLocalAddress(crng);
                    // firstRow and column are taken from the area's top-left cell. Each cell
                    // address below is then rebuilt by offsetting from that corner.
                    adxRangeUtils.ParseExcelAddress(this.ExcelApp, selCellAdr, refStyle, ref firstRow, ref column);
                    // Bounds come from vals2 when it is present, else from formulas; both arrays
                    // are read from the same area.
                    if (vals2 != null || formulas != null)
                    {
                        int l0 = 0, u0 = 0, l1 = 0, u1 = 0;
                        if (vals2 != null)
                        {
                            l0 = vals2.GetLowerBound(0); u0 = vals2.GetUpperBound(0); l1 = vals2.GetLowerBound(1); u1 = vals2.GetUpperBound(1);
                        }
                        else
                        {
                            l0 = formulas.GetLowerBound(0); u0 = formulas.GetUpperBound(0); l1 = formulas.GetLowerBound(1); u1 = formulas.GetUpperBound(1);
                        }
                        // The outer loop runs over the second array dimension (columns) and the
                        // inner loop over the first (rows). ParseExcelAddress gives the corner's
                        // row in firstRow and its column in column, so cRow goes back to the
                        // first row for each outer step and grows by one per inner step, while
                        // column grows by one per outer step.
                        for (int j = l1; j <= u1; j++)
                        {
                            cRow = firstRow;
                            for (int i = l0; i <= u0; i++)
                            {
                                bool accept = false;
                                string curValue = String.Empty;
                                if (vals2 != null && vals2[i, j] != null)
                                {
                                    // For a number with Value present, the text to match depends
                                    // on settings. With decimals kept and CausesSlowdown on, a
                                    // Value that differs from Value2 (such as a date, whose Value2
                                    // is a serial number) is matched as Value text. An equal pair
                                    // reads the cell's displayed Text instead, so 0.5 formatted as
                                    // a percentage is matched as 50%; this costs one COM call per
                                    // cell. With CausesSlowdown off, Value text is used, and with
                                    // decimals ignored, the raw Value2 text.
                                    if (((vals2[i, j]) is double) && vals != null && vals[i, j] != null)
                                    {
                                        #region
                                        if (notIgnoringDecimals)
                                        {
                                            string s1 = vals[i, j].ToString();
                                            string s2 = vals2[i, j].ToString();
                                            if (causesSlowdown)
                                            {
                                                if (s1 != s2)
                                                {
                                                    curValue = vals[i, j].ToString().Trim();
                                                    accept = CompareWildcards(curValue);
                                                }
                                                else//s1 == s2
                                                {
                                                    // The cell address is rebuilt from cRow and column
                                                    // so that this one cell can be fetched.
                                                    if (refStyle == XlReferenceStyle.xlA1)
                                                        selCellAdr = adxRangeUtils.A1(cRow, column);
                                                    else
                                                        selCellAdr = adxRangeUtils.R1C1(cRow, column);
                                                    Microsoft.Office.Interop.Excel.Range crng1 = adxWorksheetUtils.RangeByAddressLocal((Microsoft.Office.Interop.Excel.Worksheet)sheet, selCellAdr);
                                                    try
                                                    {
                                                        if (crng1.Text.ToString() != s1)
                                                        {
                                                            curValue = crng1.Text.ToString();
                                                        }
                                                        else
                                                        {
                                                            curValue = vals2[i, j].ToString().Trim();
                                                        }
                                                        accept = CompareWildcards(curValue);
                                                    }
                                                    finally {
                                                        if (crng1 != null)
                                                            adxUtils.ReleaseComObject(crng1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                curValue = vals[i, j].ToString().Trim();
                                                accept = CompareWildcards(curValue);
                                            }
                                        }
                                        else
                                        {
                                            curValue = vals2[i, j].ToString().Trim();
                                            accept = CompareWildcards(curValue);
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        curValue = vals2[i, j].ToString().Trim();
                                        accept = CompareWildcards(curValue);
                                    }
                                    // Cancel is checked after each value match, each cell and each
                                    // column, so a long area stops soon after it is set.
                                    if (e.Cancel) return false;
                                }
                                string curFormula = String.Empty;
                                // Only text starting with = counts as a formula. For a constant
                                // cell, Excel's Formula returns the constant itself, which the
                                // value check already covers.
                                if (formulas != null && formulas[i, j] != null &&
                                    formulas[i, j].ToString().StartsWith("="))
                                {
                                    curFormula = formulas[i, j].ToString();
                                    // A cell is kept when either its value or its formula matches;
                                    // SearchInValues and SearchInFormulas later tell the two
                                    // apart.
                                    accept |= CompareWildcards(curFormula);
                                }
                                if (accept)
                                {
                                    if (refStyle == XlReferenceStyle.xlA1)
                                        selCellAdr = adxRangeUtils.A1(cRow, column);
                                    else
                                        selCellAdr = adxRangeUtils.R1C1(cRow, column);
                                    // curValue is stored even when only the formula matched, and
                                    // curFormula is empty for cells without a formula.
                                    this.fItems.AddObject(new SearchItem(curValue, curFormula, selCellAdr, true, nameSheet, nameWorkbook));
                                }
                                if (e.Cancel) return false;
                                cRow++;
                            }
                            if (e.Cancel) return false;
                            column++;
                        }
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(crng);
                }
            }
            if (e.Cancel)
                return false;
            return result;
        }
        /// <summary>
        /// Rebuilds fItems from every area of xlRange. It returns false when cancelled, and
        /// otherwise the outcome of the last area processed.
        /// </summary>
        internal bool GetInfo(ProgressValueArgs e, Microsoft.Office.Interop.Excel.Range xlRange)
        {
            bool result = true;

            // fItems is replaced on each call, so items from an earlier range are dropped.
            this.fItems = new SearchItems(this.ExcelApp, true);
            object fCell = null;
            object lCell = null;
            Microsoft.Office.Interop.Excel.Range arRange = null;
            Microsoft.Office.Interop.Excel.Range arRows = null;
            Microsoft.Office.Interop.Excel.Range arCols = null;
            Microsoft.Office.Interop.Excel._Worksheet shSheet = null;
            Microsoft.Office.Interop.Excel._Workbook bkBook = null;
            Microsoft.Office.Interop.Excel.Areas xlAreas = xlRange.Areas;
            try
            {
                // Read once per call and passed to each infoProcess.
                bool notIgnoringDecimals = new adxRegistry().NotIgnoringDecimals;
                for (int i = 1; i <= xlAreas.Count; i++)
                {
                    // The previous area's objects are released before they are replaced.
                    adxUtils.ReleaseComObject(arRange);
                    adxUtils.ReleaseComObject(arRows);
                    adxUtils.ReleaseComObject(arCols);
                    adxUtils.ReleaseComObject(shSheet);
                    adxUtils.ReleaseComObject(bkBook);
                    arRange = xlAreas[i];
                    // The sheet and book are taken from xlRange itself, so every area is reported
                    // under the same sheet and book names.
                    shSheet = xlRange.Parent as Microsoft.Office.Interop.Excel._Worksheet;
                    bkBook = shSheet.Parent as Microsoft.Office.Interop.Excel._Workbook;

                    string activeSheetName = string.Empty;
                    if (shSheet != null)
                        activeSheetName = shSheet.Name;

                    string bookName = string.Empty;
                    if (bkBook != null)
                        bookName = bkBook.Name;

                    // CountLarge is used because an area's cell count can exceed the int range.
                    long cellsCount = Convert.ToInt64(arRange.Cells.CountLarge);
                    arRows = arRange.Rows;
                    arCols = arRange.Columns;
                    int rowsCount = arRows.Count;
                    // Very large areas are read in full-width blocks of 500000 rows. For 1048576
                    // rows the blocks are rows 1 to 500000, then 500001 to 1000000, and, once the
                    // remaining 48576 rows fall below delta, 1000001 to 1048576.
                    if (cellsCount > 8000000000 && rowsCount > 500000)
                    {
                        bool moreChunks = true;
                        bool anyChunkSucceeded = false;
                        int prevRow = 1;
                        int curRow = 0;
                        int delta = 500000;
                        while (moreChunks)
                        {
                            if (e.Cancel)
                            {
                                return false;
                            }
                            if (rowsCount < delta)
                            {
                                curRow = curRow + rowsCount;
                                moreChunks = false;
                            }
                            else
                            {
                                curRow = curRow + delta;
                            }
                            // rowsCount can go negative after the last partial chunk. moreChunks
                            // was already cleared in that branch, so the loop still ends.
                            rowsCount = rowsCount - delta;
                            if (rowsCount == 0)
                                moreChunks = false;
                            adxUtils.ReleaseComObject(fCell);
                            adxUtils.ReleaseComObject(lCell);
                            // fCell and lCell span rows prevRow to curRow across all columns of
                            // the area. They are released at the next block or in the finally.
                            fCell = arRange.Cells[prevRow, 1];
                            lCell = arRange.Cells[curRow, arCols.Count];
                            Microsoft.Office.Interop.Excel.Range iRange = shSheet.get_Range(fCell, lCell);
                            prevRow = prevRow + delta;
                            // A chunked area counts as successful if any of its blocks did.
                            if (this.infoProcess(e, iRange, shSheet, bookName, activeSheetName, notIgnoringDecimals))
                                anyChunkSucceeded = true;
                            adxUtils.ReleaseComObject(iRange);
                        }
                        if (e.Cancel)
                        {
                            return false;
                        }
                        result = anyChunkSucceeded;
                    }
                    else
                    {
                        if (e.Cancel)
                        {
                            return false;
                        }
                        result = this.infoProcess(e, arRange, shSheet, bookName, activeSheetName, notIgnoringDecimals);
                    }
                    if (e.Cancel)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                // Each COM object is released on every exit, including the early returns on
                // cancel.
                adxUtils.ReleaseComObject(xlAreas);
                if (arRange != null)
                    adxUtils.ReleaseComObject(arRange);
                if (shSheet != null)
                    adxUtils.ReleaseComObject(shSheet);
                if (bkBook != null)
                    adxUtils.ReleaseComObject(bkBook);
                if (arRows != null)
                    adxUtils.ReleaseComObject(arRows);
                if (arCols != null)
                    adxUtils.ReleaseComObject(arCols);
                if (fCell != null)
                    adxUtils.ReleaseComObject(fCell);
                if (lCell != null)
                    adxUtils.ReleaseComObject(lCell);
            }
            return result;
        }
        /// <summary>
        /// Returns false for an empty mask or empty text. Without a * or ? in the mask, or with
        /// MatchByte off, isValueFound does a plain match. Otherwise the mask is a ;-separated list
        /// of patterns, each tried in turn, and case is ignored unless MatchCase is set. For the
        /// mask "a*;  b?" and the text "bx", "a*" fails, then i moves past the ; and both spaces to
        /// "b?", which matches. Spaces before a ; stay part of the pattern.
        /// </summary>
        private bool CompareWildcards(string WildString)
        {
            int i;

            if (String.IsNullOrEmpty(this.MaskString) ||
                String.IsNullOrEmpty(WildString))
            {
                return false;
            }

            if ((this.MaskString.IndexOf("*") < 0 && this.MaskString.IndexOf("?") < 0) || !MatchByte)
                return this.isValueFound(WildString);
            else
            {
                // A lone * matches any non-empty text, which the check above already requires.
                if (this.MaskString == "*")
                    return true;

                i = 0;
                do
                {
                    if (this.CompareWildcard(WildString, this.MaskString.Substring(i).Split(';')[0], !this.MatchCase)) 
                        return true;

                    // Move to the next condition separator
                    for (; i != this.MaskString.Length && this.MaskString[i] != ';'; i++)
                         {}

                    // Not the end of string - it is a multiple condition string
                    if (i != this.MaskString.Length && this.MaskString[i] == ';')
                    {
                        i++;

                        // Skip whitespace
                        for (; i != this.MaskString.Length && this.MaskString[i] == ' '; i++)
                             {}
                    }
                } while (i != this.MaskString.Length);
                return false;
            }
        }

        /// <summary>
        /// Walks the mask and the text one character at a time. A ? accepts any character, ~* and
        /// ~? compare a literal * or ?, and other characters must be equal, folded with
        /// Char.ToLower when IgnoreCase is set. When the text and mask do not end together, the
        /// indexing throws and the catch logs it and returns false; the text abc against the mask
        /// ab fails this way.
        /// </summary>
        private bool CompareWildcard(String WildString, String Mask, bool IgnoreCase)
        {
            int i = 0;
            int wildStrPos = 0;

            try
            {
                for (; wildStrPos != WildString.Length || i != Mask.Length; i++, wildStrPos++)
                {
                    switch (Mask[i])
                    {
                        // Tries every suffix of the remaining text, the whole of it (an empty run)
                        // first, against the rest of the mask, so the cost grows with the number
                        // of * characters.
                        case '*':
                            // If the last character is '*' then the search string is OK
                            if (i + 1 == Mask.Length)
                                return true;

                            // Search max to the end of string
                            for (; wildStrPos <= WildString.Length; wildStrPos++)
                            {
                                // Check if the rest of string is compared OK
                                if (CompareWildcard(WildString.Substring(wildStrPos), Mask.Substring(i + 1), IgnoreCase))
                                    return true;
                            }
                            return false;
                        case '~':
                            // '~' character works as escape
                            if (i != Mask.Length - 1)
                            {
                                if (Mask[i + 1] != '*' && Mask[i + 1] != '?')
                                    continue;
                                i++;
                            }
                            break;
                        case '?':
                            continue;
                    }
                    if (!IgnoreCase && WildString[wildStrPos] != Mask[i])
                        return false;
                    if (IgnoreCase && Char.ToLower(WildString[wildStrPos]) != Char.ToLower(Mask[i]))
                        return false;
                }
                if (wildStrPos == WildString.Length)
                {
                    if (i == Mask.Length || Mask[i] == '*')
                        return true;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("CompareWildcard()", ex);
            }
            return false;
        }
        /// <summary>
        /// With MatchByte set, the whole text must equal the mask; otherwise the mask may occur
        /// anywhere. Without MatchCase both sides are lower-cased first. So the mask ab finds cAbd
        /// when neither option is set, but not when MatchByte is on.
        /// </summary>
        private bool isValueFound(string strSource)
        {
            if (strSource == string.Empty) return false;
            if (this.MatchByte)
            {
                if (this.MatchCase)
                {
                    return (strSource == this.MaskString);
                }
                else
                {
                    return (strSource.ToLower() == this.MaskString.ToLower());
                }
            }
            else
            {
                if (this.MatchCase)
                {
                    return (strSource.Contains(this.MaskString));
                }
                else
                {
                    return (strSource.ToLower().Contains(this.MaskString.ToLower()));
                }
            }
        }
        /// <summary>
        /// fItems holds only cells that already matched in value or formula, so this re-check keeps
        /// those whose value matched and records them as FindLocation.Value.
        /// </summary>
        internal void SearchInValues(ProgressValueArgs e)
        {
            foreach (SearchItem item in this.fItems)
            {
                if (e.Cancel) return;
                if (this.CompareWildcards(item.Value))
                {
                    this.Results.AddResult(new SearchResult(item.WorkbookName, item.WorksheetName, item.Address, FindLocation.Value, item.Value));
                }
            }
        }
        /// <summary>
        /// Works like SearchInValues, but on formulas. An empty formula never matches, because
        /// CompareWildcards rejects empty text.
        /// </summary>
        internal void SearchInFormulas(ProgressValueArgs e)
        {
            foreach (SearchItem item in this.fItems)
            {
                if (e.Cancel) return;
                if (this.CompareWildcards(item.Formula))
                {
                    this.Results.AddResult(new SearchResult(item.WorkbookName, item.WorksheetName, item.Address, FindLocation.Formula, item.Formula));
                }
            }
        }
        internal SearchResults DoFindInRange(Microsoft.Office.Interop.Excel.Range aRange)
        {
            // Events and iterative calculation are switched off during the search, and the finally
            // block puts them back as they were.
            bool enableEvents = this.ExcelApp.EnableEvents;
            bool iteration = this.ExcelApp.Iteration;
            this.ExcelApp.EnableEvents = false;
            this.ExcelApp.Iteration = false;
            try
            {
                // Cell contents are read only when values or formulas are wanted. A false from
                // GetInfo, which means cancellation, makes the method return null.
                if ((this.FindLoc & FindLocation.Value) == FindLocation.Value ||
                    (this.FindLoc & FindLocation.Formula) == FindLocation.Formula)
                    if (!this.GetInfo(this.progressArgs, aRange)) return null;

                if ((this.FindLoc & FindLocation.Value) == FindLocation.Value)
                {
                    this.progressArgs.Text = ui.msgSearchValues;
                    this.SearchInValues(this.progressArgs);
                }

                if ((this.FindLoc & FindLocation.Formula) == FindLocation.Formula)
                {
                    this.progressArgs.Text = ui.msgSearchFormulas;
                    this.SearchInFormulas(this.progressArgs);
                }

                if ((this.FindLoc & FindLocation.Comment) == FindLocation.Comment)
                {
                    try
                    {
                        this.progressArgs.Text = ui.msgSearchComments;
                        // Find searches comment text with the caller's options. FindNext wraps
                        // back to the first hit, so the loop stops when a result already in
                        // Results turns up again, or on cancel.
                        Microsoft.Office.Interop.Excel.Range rng = aRange.Find(this.MaskString, Type.Missing,
                                XlFindLookIn.xlComments, this.LookAt, this.Order, XlSearchDirection.xlPrevious, this.MatchCase, this.MatchByte, Type.Missing);
                        while ((rng != null))
                        {
                            SearchResult result = new SearchResult();
                            // Book and sheet names come from aRange, and the address comes from
                            // the found cell.
                            result.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)aRange.Worksheet).Name;
                            result.BookName = ((Microsoft.Office.Interop.Excel._Workbook)(((Microsoft.Office.Interop.Excel._Worksheet)aRange.Worksheet).Parent as Workbook)).Name;
                            result.Address = adxRangeUtils.Address(rng, true, true, this.ExcelApp.ReferenceStyle, false, false);

                            // The comment's full text becomes the result value.
                            result.Value = ((Comment)rng.Comment).Text(Type.Missing, Type.Missing, Type.Missing);
                            result.Located = FindLocation.Comment;

                            if (this.Results.Contains(result) | this.progressArgs.Cancel) break;
                            // The first result is appended; each later one is inserted before the
                            // current last item.
                            if (Results.Count == 0)
                                Results.Add(result);
                            else
                                Results.Insert(Results.Count - 1, result);
                            Microsoft.Office.Interop.Excel.Range nextRng = aRange.FindNext(rng);
                            adxUtils.ReleaseComObject(rng);
                            rng = nextRng;
                            // Cancel here returns the results gathered so far, not null.
                            if (this.progressArgs.Cancel) return this.Results;
                        }
                    }
                    finally
                    {
                        if (aRange != null)
                        {
                            // Excel's Find keeps its LookIn, LookAt, SearchOrder and MatchCase for
                            // later searches. This empty search from the sheet's first cell
                            // therefore sets them to formulas, part match, by columns and
                            // case-insensitive after the comments search. Errors here are only
                            // logged.
                            Microsoft.Office.Interop.Excel.Range firstRange = null;
                            Microsoft.Office.Interop.Excel._Worksheet wSheet = null;
                            Microsoft.Office.Interop.Excel.Range rng = null;
                            try
                            {
                                if (aRange.Parent != null && aRange.Parent is Microsoft.Office.Interop.Excel._Worksheet)
                                {
                                    wSheet = (aRange.Parent as Microsoft.Office.Interop.Excel._Worksheet);
                                    firstRange = wSheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                                    if (firstRange != null)
                                        rng = firstRange.Find("",
                                        Type.Missing,
                                        XlFindLookIn.xlFormulas, XlLookAt.xlPart, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false, false, Type.Missing);
                                }
                            }
                            catch (Exception ex)
                            {
                                AddinManager.Logger.AddException("CompareWildcard()", ex);
                            }
                            finally
                            {
                                if (rng != null)
                                    adxUtils.ReleaseComObject(rng);
                                rng = null;
                                if (firstRange != null)
                                    adxUtils.ReleaseComObject(firstRange);
                                firstRange = null;
                                if (wSheet != null)
                                    adxUtils.ReleaseComObject(wSheet);
                                wSheet = null;
                            }
                        }
                    }
                }
                // Hyperlink hits are appended last.
                if ((this.FindLoc & FindLocation.Hyperlink) == FindLocation.Hyperlink)
                {
                    this.progressArgs.Text = ui.msgSearchHyperlinks;
                    this.Results.AddRange(this.FindHyperlinks(aRange));
                }
                // Returns the shared Results instance, which also holds hits from earlier calls.
                return this.Results;
            }
            finally
            {
                this.ExcelApp.EnableEvents = enableEvents;
                this.ExcelApp.Iteration = iteration;
            }
        }
    }

    #region Search items holder

    /// <summary>
    /// One matched cell, as read by infoProcess. Value and Formula are stored with trailing
    /// whitespace removed, while fNewValue keeps the value as given.
    /// </summary>
    [ComVisible(false)]
    internal class SearchItem : System.IComparable
    {
        private SearchItems fOwner;
        #region private fields
        private string fAddress = String.Empty;
        private string fExternalAddress = string.Empty;
        private string fWorkbookName = string.Empty;
        private string fWorksheetName = string.Empty;
        private string fValue = String.Empty;
        private string fFormula = String.Empty;
        #endregion private fields
        #region new fields
        private string fNewValue = String.Empty;
        private string fChangedValue = string.Empty;
        #endregion new fields
        #region |internal|
        internal SearchItems Owner
        {
            set { this.fOwner = value; }
        }
        internal string Value
        {
            get { return this.fValue; }
        }
        internal string Formula
        {
            get { return this.fFormula; }
        }
        internal string Address
        {
            get { return this.fAddress; }
        }
        internal string WorkbookName
        {
            get { return this.fWorkbookName; }
        }
        internal string WorksheetName
        {
            get { return this.fWorksheetName; }
        }
        #endregion |internal|
        public SearchItem(String AValue, String AFormula,
            String AAddressLocal, bool APartial, string AWorksheetName, string AWorkbookName)
        {
            this.fNewValue = AValue;
            this.fValue = AValue.TrimEnd();
            this.fFormula = AFormula.TrimEnd();
            this.fAddress = AAddressLocal;
            this.fWorksheetName = AWorksheetName;
            this.fWorkbookName = AWorkbookName;
        }
        /// <summary>
        /// Orders items by value with string.CompareTo, which uses the current culture.
        /// </summary>
        int System.IComparable.CompareTo(object obj)
        {
            return this.fValue.CompareTo((obj as SearchItem).fValue);
        }
    }

    #endregion Search items holder
}
