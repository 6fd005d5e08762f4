// Stand-in for Excel's Range and Areas: cells of one or more rectangular areas of a worksheet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : IEnumerable
    {
        internal readonly Worksheet sheet;
        internal readonly List<Area> areas;
        private readonly int kind; // 0 cells, 1 rows, 2 columns

        internal Range(Worksheet sheet, List<Area> areas, int kind = 0)
        {
            this.sheet = sheet; this.areas = areas; this.kind = kind;
        }
        internal Range(Worksheet sheet, Area area) : this(sheet, new List<Area> { area }) { }

        private Area First { get { return areas[0]; } }

        internal Area Bounds
        {
            get
            {
                Area b = First;
                foreach (Area a in areas)
                    b = new Area(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
                return b;
            }
        }

        public Application Application { get { return sheet.Application; } }
        public Worksheet Worksheet { get { return sheet; } }
        public object Parent { get { return sheet; } }
        public int Row { get { return First.R1; } }
        public int Column { get { return First.C1; } }
        public Range Cells { get { return new Range(sheet, areas); } }
        public Range Rows { get { return new Range(sheet, areas, 1); } }
        public Range Columns { get { return new Range(sheet, areas, 2); } }
        public Areas Areas { get { return new Areas(this); } }
        public Hyperlinks Hyperlinks { get { return new Hyperlinks(sheet, this); } }
        public Range EntireRow { get { return new Range(sheet, areas.ConvertAll(a => new Area(a.R1, 1, a.R2, Addr.MaxCol))); } }
        public Range EntireColumn { get { return new Range(sheet, areas.ConvertAll(a => new Area(1, a.C1, Addr.MaxRow, a.C2))); } }

        public int Count { get { return checked((int)(long)CountLarge); } }

        public object CountLarge
        {
            get
            {
                if (kind == 1) return (long)First.Rows;
                if (kind == 2) return (long)First.Cols;
                long n = 0;
                foreach (Area a in areas) n += (long)a.Rows * a.Cols;
                return n;
            }
        }

        [IndexerName("_Default")]
        public object this[object RowIndex, [Optional] object ColumnIndex] { get { return get_Item(RowIndex, ColumnIndex); } }

        // Indexes count from the first area's top-left cell; one index runs along the rows.
        public object get_Item(object RowIndex, [Optional] object ColumnIndex)
        {
            Area a = First;
            int i = Index(RowIndex) - 1;
            if (kind == 1) return new Range(sheet, Check(new Area(a.R1 + i, a.C1, a.R1 + i, a.C2)));
            if (kind == 2) return new Range(sheet, Check(new Area(a.R1, a.C1 + i, a.R2, a.C1 + i)));
            if (Addr.Missing(ColumnIndex))
                return Cell(a.R1 + (int)Math.Floor((double)i / a.Cols), a.C1 + ((i % a.Cols) + a.Cols) % a.Cols);
            return Cell(a.R1 + i, a.C1 + Index(ColumnIndex) - 1);
        }

        private static int Index(object o)
        {
            string s = o as string;
            return s != null && Regex.IsMatch(s, "^[A-Za-z]{1,3}$") ? Addr.ColNumber(s) : Convert.ToInt32(o);
        }

        private static Area Check(Area a)
        {
            if (a.R1 < 1 || a.C1 < 1 || a.R2 > Addr.MaxRow || a.C2 > Addr.MaxCol)
                throw new ArgumentException("The reference is outside the worksheet.");
            return a;
        }

        private Range Cell(int r, int c) { return new Range(sheet, Check(new Area(r, c, r, c))); }

        public Range get_Offset([Optional] object RowOffset, [Optional] object ColumnOffset)
        {
            int dr = Addr.Missing(RowOffset) ? 0 : Convert.ToInt32(RowOffset), dc = Addr.Missing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(sheet, areas.ConvertAll(a => Check(new Area(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc))), kind);
        }

        // The block of non-empty cells around the first area, grown as Excel does.
        public Range CurrentRegion
        {
            get
            {
                Area b = First;
                for (bool grown = true; grown; )
                {
                    grown = false;
                    foreach (KeyValuePair<long, Cell> kv in sheet.cells)
                    {
                        int r = (int)(kv.Key >> 15), c = (int)(kv.Key & 0x7FFF);
                        if ((kv.Value.Value == null && kv.Value.Formula == null) || b.Contains(r, c)
                            || r < b.R1 - 1 || r > b.R2 + 1 || c < b.C1 - 1 || c > b.C2 + 1)
                            continue;
                        b = new Area(Math.Min(b.R1, r), Math.Min(b.C1, c), Math.Max(b.R2, r), Math.Max(b.C2, c));
                        grown = true;
                    }
                }
                return new Range(sheet, b);
            }
        }

        // One cell gives a scalar, more give a 1-based object[row, column] of the first area.
        private object Read(Func<int, int, Cell, object> f)
        {
            Area a = First;
            if (a.Rows == 1 && a.Cols == 1) return f(a.R1, a.C1, sheet.Get(a.R1, a.C1, false));
            object[,] v = (object[,])Array.CreateInstance(typeof(object), new[] { a.Rows, a.Cols }, new[] { 1, 1 });
            for (int r = a.R1; r <= a.R2; r++)
                for (int c = a.C1; c <= a.C2; c++)
                    v[r - a.R1 + 1, c - a.C1 + 1] = f(r, c, sheet.Get(r, c, false));
            return v;
        }

        // A scalar goes to every cell (a formula is shifted like a fill); a 2-D array cell by cell.
        private void Write(object value, bool r1c1)
        {
            sheet.CheckWritable();
            Array arr = value as Array;
            // Excel also writes a 1-D array across a row, and fills cells beyond the array's edge
            // with #N/A. This stub splits only 2-D arrays: a 1-D array takes the scalar path and
            // is stored as its ToString text, and cells beyond the array keep their contents.
            if (arr != null && arr.Rank == 2)
            {
                foreach (Area a in areas)
                    for (int i = 0; i < Math.Min(a.Rows, arr.GetLength(0)); i++)
                        for (int j = 0; j < Math.Min(a.Cols, arr.GetLength(1)); j++)
                        {
                            object v = arr.GetValue(arr.GetLowerBound(0) + i, arr.GetLowerBound(1) + j);
                            Store(a.R1 + i, a.C1 + j, r1c1 && IsFormula(v) ? Addr.ToA1((string)v, a.R1 + i, a.C1 + j) : v);
                        }
                return;
            }
            bool formula = IsFormula(value);
            string rc = formula ? (r1c1 ? (string)value : Addr.ToR1C1((string)value, Row, Column)) : null;
            foreach (Area a in areas)
                for (int r = a.R1; r <= a.R2; r++)
                    for (int c = a.C1; c <= a.C2; c++)
                        Store(r, c, formula && (r1c1 || r != Row || c != Column) ? Addr.ToA1(rc, r, c) : value);
        }

        private static bool IsFormula(object v)
        {
            string s = v as string;
            return s != null && s.Length > 1 && s[0] == '=';
        }

        private void Store(int r, int c, object v)
        {
            Cell x = sheet.Get(r, c, true);
            string s = v as string;
            x.Formula = null;
            if (IsFormula(v))
            {
                x.Formula = s;
                // The value is worked out once, when the formula is stored. Unlike Excel, this
                // stub never recalculates the cell when a cell it refers to changes later.
                x.Value = Eval(s.Substring(1).Trim(), x.Value);
            }
            else
                x.Value = s != null ? Parse(s) : Normalize(v);
            sheet.Tidy(r, c);
        }

        // Text as Excel takes it in: numbers and TRUE/FALSE convert, a leading ' keeps text.
        private static object Parse(string s)
        {
            double d;
            if (s.Length == 0) return null;
            if (s[0] == '\'') return s.Substring(1);
            // Excel also turns text such as dates, percentages or currency amounts into numbers;
            // this stub keeps such text as strings.
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && !double.IsNaN(d) && !double.IsInfinity(d))
                return d;
            if (string.Equals(s, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(s, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            return s;
        }

        private static object Normalize(object v)
        {
            if (Addr.Missing(v) || v is DBNull) return null;
            if (v is DateTime) return ((DateTime)v).ToOADate();
            TypeCode tc = Convert.GetTypeCode(v);
            if (tc >= TypeCode.SByte && tc <= TypeCode.Decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return v is bool ? v : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // Only constants and a single cell reference are worked out; otherwise the value stays.
        private object Eval(string body, object old)
        {
            double d;
            Area a;
            if (Regex.IsMatch(body, "^\"(?:[^\"]|\"\")*\"$")) return body.Substring(1, body.Length - 2).Replace("\"\"", "\"");
            if (double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            if (string.Equals(body, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(body, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            if (Regex.IsMatch(body, @"^\$?[A-Za-z]{1,3}\$?\d+$") && Addr.ParseArea(body, XlReferenceStyle.xlA1, out a))
            {
                Cell x = sheet.Get(a.R1, a.C1, false);
                return x == null || x.Value == null ? 0d : x.Value;
            }
            // Excel would calculate functions and operators here; this stub leaves such a cell's
            // value as it was before the formula was stored.
            return old;
        }

        private static string Const(object v, IFormatProvider culture)
        {
            if (v == null) return "";
            if (v is double) return Addr.NumberText((double)v, culture);
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            return v.ToString();
        }

        private static string FormulaOf(Cell x) { return x == null ? "" : x.Formula ?? Const(x.Value, CultureInfo.InvariantCulture); }

        private static bool IsDate(string fmt)
        {
            return fmt != null && Regex.IsMatch(Regex.Replace(fmt, "\"[^\"]*\"|\\[[^\\]]*\\]", ""), "[dDyYhH]");
        }

        private static string TextOf(Cell x)
        {
            if (x == null || !(x.Value is double)) return x == null ? "" : Const(x.Value, CultureInfo.CurrentCulture);
            double d = (double)x.Value;
            string fmt = x.NumberFormat;
            // This stub applies formats as .NET format strings, whose codes only partly match
            // Excel's, and a format that fails falls back to plain number text. Excel's Text also
            // shows #### when the column is too narrow, which this stub never does.
            try
            {
                if (IsDate(fmt))
                {
                    fmt = fmt.Replace("AM/PM", "tt");
                    return DateTime.FromOADate(d).ToString(fmt.IndexOfAny(new[] { 'h', 'H' }) < 0 ? fmt.Replace('m', 'M') : fmt, CultureInfo.CurrentCulture);
                }
                if (fmt != null) return d.ToString(fmt, CultureInfo.CurrentCulture);
            }
            catch (Exception) { }
            return Addr.NumberText(d, CultureInfo.CurrentCulture);
        }

        public object Value2
        {
            get { return Read((r, c, x) => x == null ? null : x.Value); }
            set { Write(value, false); }
        }

        // The value as Excel types it: a date-formatted number comes back as a DateTime.
        public object get_Value([Optional] object RangeValueDataType)
        {
            // RangeValueDataType is ignored here, while Excel uses it to return other
            // representations of the range, such as XML.
            return Read((r, c, x) => x == null ? null : x.Value is double && IsDate(x.NumberFormat) ? DateTime.FromOADate((double)x.Value) : x.Value);
        }
        public void set_Value([Optional] object RangeValueDataType, object value) { Write(value, false); }

        public object Formula
        {
            get { return Read((r, c, x) => FormulaOf(x)); }
            set { Write(value, false); }
        }

        public object FormulaR1C1
        {
            get { return Read((r, c, x) => x != null && x.Formula != null ? Addr.ToR1C1(x.Formula, r, c) : FormulaOf(x)); }
            set { Write(value, true); }
        }

        // The displayed text; null when the cells show different texts.
        public object Text
        {
            get
            {
                object v = Read((r, c, x) => TextOf(x));
                object[,] all = v as object[,];
                if (all == null) return v;
                foreach (object o in all)
                    if (!Equals(o, all[1, 1])) return null;
                return all[1, 1];
            }
        }

        public object NumberFormat
        {
            // Only the first cell's format is read. Excel instead gives a Null variant when the
            // cells of the range have different formats.
            get { Cell x = sheet.Get(Row, Column, false); return x == null || x.NumberFormat == null ? "General" : x.NumberFormat; }
            set
            {
                sheet.CheckWritable();
                string f = (value as string) == "General" ? null : value as string;
                foreach (Area a in areas)
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                        {
                            sheet.Get(r, c, true).NumberFormat = f;
                            sheet.Tidy(r, c);
                        }
            }
        }

        public Comment Comment
        {
            get { Cell x = sheet.Get(Row, Column, false); return x == null ? null : x.Comment; }
        }

        public Comment AddComment([Optional] object Text)
        {
            sheet.CheckWritable();
            Cell x = sheet.Get(Row, Column, true);
            if (x.Comment != null) throw new InvalidOperationException("The cell already has a comment.");
            return x.Comment = new Comment(sheet, Row, Column, Addr.Missing(Text) ? "" : Convert.ToString(Text));
        }

        private void ForStored(Action<int, int, Cell> f)
        {
            foreach (KeyValuePair<long, Cell> kv in new List<KeyValuePair<long, Cell>>(sheet.cells))
            {
                int r = (int)(kv.Key >> 15), c = (int)(kv.Key & 0x7FFF);
                if (areas.Exists(a => a.Contains(r, c))) f(r, c, kv.Value);
            }
        }

        public void ClearComments()
        {
            sheet.CheckWritable();
            ForStored((r, c, x) => { x.Comment = null; sheet.Tidy(r, c); });
        }

        public object Clear()
        {
            sheet.CheckWritable();
            ForStored((r, c, x) => sheet.cells.Remove(Worksheet.Key(r, c)));
            sheet.links.RemoveAll(h => areas.Exists(a => a.Intersects(h.anchor)));
            return true;
        }

        // Only on the active sheet, as in Excel.
        public object Select()
        {
            if (Application.ActiveSheet != sheet) throw new InvalidOperationException("Select method of Range class failed.");
            sheet.selection = this;
            Application.OnSelectionChange(sheet, this);
            return true;
        }
        public object Activate() { return Select(); }

        // Values, formulas (shifted), formats and comments of the first area.
        public object Copy([Optional] object Destination)
        {
            Range dest = Destination as Range;
            // Without a destination, Excel copies the range to the clipboard; this stub throws
            // instead.
            if (dest == null) throw new NotSupportedException("Copy needs a destination range.");
            dest.sheet.CheckWritable();
            Area a = First;
            int dr = dest.Row - a.R1, dc = dest.Column - a.C1;
            Check(new Area(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc));
            List<Cell> src = new List<Cell>();
            for (int r = a.R1; r <= a.R2; r++)
                for (int c = a.C1; c <= a.C2; c++)
                {
                    Cell x = sheet.Get(r, c, false);
                    src.Add(x == null ? null : new Cell { Value = x.Value, Formula = x.Formula, Comment = x.Comment, NumberFormat = x.NumberFormat });
                }
            int k = 0;
            for (int r = a.R1; r <= a.R2; r++)
                for (int c = a.C1; c <= a.C2; c++)
                {
                    Cell s = src[k++];
                    int tr = r + dr, tc = c + dc;
                    dest.sheet.cells.Remove(Worksheet.Key(tr, tc));
                    if (s == null) continue;
                    Cell t = dest.sheet.Get(tr, tc, true);
                    t.Value = s.Value;
                    t.NumberFormat = s.NumberFormat;
                    t.Formula = s.Formula == null ? null : Addr.ToA1(Addr.ToR1C1(s.Formula, r, c), tr, tc);
                    t.Comment = s.Comment == null ? null : new Comment(dest.sheet, tr, tc, s.Comment.Text());
                }
            return true;
        }

        // Excel's Find: the first match after After (default: the top-left cell), wrapping.
        // Missing LookIn, LookAt and SearchOrder keep the previous Find's settings.
        public Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt, [Optional] object SearchOrder,
            [Optional] XlSearchDirection SearchDirection, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat)
        {
            // MatchByte and SearchFormat are ignored by this stub.
            FindSettings f = Application.find;
            f.What = Addr.Missing(What) ? "" : Convert.ToString(What, CultureInfo.CurrentCulture);
            if (!Addr.Missing(LookIn)) f.LookIn = (XlFindLookIn)Convert.ToInt32(LookIn);
            if (!Addr.Missing(LookAt)) f.LookAt = (XlLookAt)Convert.ToInt32(LookAt);
            if (!Addr.Missing(SearchOrder)) f.Order = (XlSearchOrder)Convert.ToInt32(SearchOrder);
            f.MatchCase = Addr.Flag(MatchCase, false);
            return Search(After, SearchDirection == XlSearchDirection.xlPrevious);
        }

        public Range FindNext([Optional] object After) { return Search(After, false); }
        public Range FindPrevious([Optional] object After) { return Search(After, true); }

        private Range Search(object after, bool back)
        {
            FindSettings f = Application.find;
            if (string.IsNullOrEmpty(f.What)) return null;
            Regex re = Addr.Wildcard(f.What, f.LookAt == XlLookAt.xlWhole, f.MatchCase);
            bool byCols = f.Order == XlSearchOrder.xlByColumns;
            Func<int, int, long> order = (r, c) => byCols ? ((long)c << 21) | (uint)r : Worksheet.Key(r, c);
            SortedList<long, long> hits = new SortedList<long, long>();
            ForStored((r, c, x) =>
            {
                string text = f.LookIn == XlFindLookIn.xlComments ? (x.Comment == null ? null : x.Comment.Text())
                    : f.LookIn == XlFindLookIn.xlValues ? TextOf(x) : FormulaOf(x);
                if (!string.IsNullOrEmpty(text) && re.IsMatch(text)) hits[order(r, c)] = Worksheet.Key(r, c);
            });
            if (hits.Count == 0) return null;
            Range start = after as Range;
            long from = start != null ? order(start.Row, start.Column) : order(Row, Column);
            List<long> keys = new List<long>(hits.Keys);
            long pick = back ? keys.FindLast(k => k < from) : keys.Find(k => k > from);
            if (pick == 0) pick = back ? keys[keys.Count - 1] : keys[0];
            long cell = hits[pick];
            return Cell((int)(cell >> 15), (int)(cell & 0x7FFF));
        }

        public string get_Address([Optional] object RowAbsolute, [Optional] object ColumnAbsolute,
            [Optional] XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo)
        {
            Range rel = RelativeTo as Range;
            return AddressOf(Addr.Flag(RowAbsolute, true), Addr.Flag(ColumnAbsolute, true), ReferenceStyle,
                Addr.Flag(External, false) ? BookPrefix : null, rel == null ? 1 : rel.Row, rel == null ? 1 : rel.Column);
        }

        internal string AddressOf(bool rowAbs, bool colAbs, XlReferenceStyle style, string prefix, int baseRow = 1, int baseCol = 1)
        {
            return string.Join(",", areas.ConvertAll(a => prefix + Addr.Format(a, rowAbs, colAbs, style, baseRow, baseCol)));
        }

        internal string SheetPrefix { get { return Addr.QuoteSheet(sheet.Name) + "!"; } }

        private string BookPrefix
        {
            get
            {
                string s = "[" + sheet.Book.Name + "]" + sheet.Name;
                bool plain = Addr.QuoteSheet(sheet.Name) == sheet.Name && Addr.QuoteSheet(sheet.Book.Name) == sheet.Book.Name;
                return plain ? s + "!" : "'" + s.Replace("'", "''") + "'!";
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Area a in areas)
            {
                if (kind == 1)
                    for (int r = a.R1; r <= a.R2; r++) yield return new Range(sheet, new Area(r, a.C1, r, a.C2));
                else if (kind == 2)
                    for (int c = a.C1; c <= a.C2; c++) yield return new Range(sheet, new Area(a.R1, c, a.R2, c));
                else
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) yield return Cell(r, c);
            }
        }
    }

    public class Areas : IEnumerable
    {
        private readonly Range range;
        internal Areas(Range range) { this.range = range; }
        public int Count { get { return range.areas.Count; } }
        public Range this[int Index] { get { return new Range(range.sheet, range.areas[Index - 1]); } }
        public IEnumerator GetEnumerator() { return range.areas.ConvertAll(a => new Range(range.sheet, a)).GetEnumerator(); }
    }
}
