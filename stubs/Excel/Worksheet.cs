// Stand-in for Excel's worksheets, their cell store, comments and hyperlinks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }
        int Index { get; }
        object Parent { get; }
        Application Application { get; }
        void Activate();
        void Select([Optional] object Replace);
        Range get_Range(object Cell1, [Optional] object Cell2);
        Range Cells { get; }
        Range UsedRange { get; }
        bool ProtectContents { get; }
        void Protect([Optional] object Password);
        void Unprotect([Optional] object Password);
        Hyperlinks Hyperlinks { get; }
    }

    internal class Cell
    {
        public object Value;
        public string Formula;
        public Comment Comment;
        public string NumberFormat;
        public bool IsEmpty { get { return Value == null && Formula == null && Comment == null && NumberFormat == null; } }
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook Book;
        internal readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        internal readonly List<Hyperlink> links = new List<Hyperlink>();
        internal Range selection;
        private string name, password;

        internal Worksheet(Workbook book, string name)
        {
            Book = book;
            this.name = name;
            selection = new Range(this, new Area(1, 1, 1, 1));
        }

        public string Name
        {
            get { return name; }
            set
            {
                object other = Book.FindSheet(value);
                // Only empty names and names already held by another sheet are refused here. Excel
                // also rejects names longer than 31 characters or names containing : \ / ? * [ ],
                // and it raises a COMException rather than an InvalidOperationException.
                if (string.IsNullOrEmpty(value) || (other != null && other != this))
                    throw new InvalidOperationException("That sheet name is already taken or is not valid.");
                name = value;
            }
        }
        public int Index { get { return Book.sheets.IndexOf(this) + 1; } }
        public object Parent { get { return Book; } }
        public Application Application { get { return Book.app; } }
        public bool ProtectContents { get; private set; }
        public Hyperlinks Hyperlinks { get { return new Hyperlinks(this, null); } }
        public Range Cells { get { return new Range(this, new Area(1, 1, Addr.MaxRow, Addr.MaxCol)); } }

        public void Activate()
        {
            Book.Activate();
            Book.SetActiveSheet(this);
        }
        /// <summary>
        /// Replace is ignored here, and the sheet is simply activated. In Excel, Replace set to
        /// false adds this sheet to the sheets already selected instead of replacing the selection.
        /// </summary>
        public void Select([Optional] object Replace) { Activate(); }

        public void Protect([Optional] object Password)
        {
            password = Password as string;
            ProtectContents = true;
        }
        public void Unprotect([Optional] object Password)
        {
            if (ProtectContents && !string.IsNullOrEmpty(password) && password != Password as string)
                throw new InvalidOperationException("The password you supplied is not correct.");
            ProtectContents = false;
        }

        // A1 addresses ("A1", "A1:C3", "A1,C5", "Sheet1!A1"), or the box spanning two ranges.
        public Range get_Range(object Cell1, [Optional] object Cell2)
        {
            Range a = ToRange(Cell1);
            if (Addr.Missing(Cell2)) return a;
            Range b = ToRange(Cell2);
            Area box = a.Bounds;
            Area bb = b.Bounds;
            return new Range(this, new Area(Math.Min(box.R1, bb.R1), Math.Min(box.C1, bb.C1), Math.Max(box.R2, bb.R2), Math.Max(box.C2, bb.C2)));
        }

        private Range ToRange(object cell)
        {
            Range r = cell as Range ?? Addr.Resolve(Application, cell as string, this, XlReferenceStyle.xlA1, false);
            // An address that does not resolve, or a range on another sheet, throws
            // ArgumentException here. Excel reports an invalid reference as a COMException, so a
            // catch written for one will not catch the other.
            if (r == null || r.sheet != this) throw new ArgumentException("Invalid range: " + cell);
            return r;
        }

        // The box around every cell holding a value, formula, comment, format or hyperlink.
        public Range UsedRange
        {
            get
            {
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (long key in cells.Keys)
                {
                    int r = (int)(key >> 15), c = (int)(key & 0x7FFF);
                    r1 = Math.Min(r1, r); r2 = Math.Max(r2, r); c1 = Math.Min(c1, c); c2 = Math.Max(c2, c);
                }
                foreach (Hyperlink h in links)
                {
                    r1 = Math.Min(r1, h.anchor.R1); r2 = Math.Max(r2, h.anchor.R2); c1 = Math.Min(c1, h.anchor.C1); c2 = Math.Max(c2, h.anchor.C2);
                }
                return new Range(this, r2 == 0 ? new Area(1, 1, 1, 1) : new Area(r1, c1, r2, c2));
            }
        }

        internal static long Key(int r, int c) { return ((long)r << 15) | (uint)c; }

        internal Cell Get(int r, int c, bool create)
        {
            Cell x;
            if (!cells.TryGetValue(Key(r, c), out x) && create)
                cells[Key(r, c)] = x = new Cell();
            return x;
        }

        internal void Tidy(int r, int c)
        {
            Cell x = Get(r, c, false);
            if (x != null && x.IsEmpty) cells.Remove(Key(r, c));
        }

        internal void CheckWritable()
        {
            if (ProtectContents)
                throw new InvalidOperationException("The cell or chart you're trying to change is on a protected sheet.");
        }
    }

    public class Comment
    {
        private readonly Worksheet sheet;
        private readonly int row, col;
        private string text;

        internal Comment(Worksheet sheet, int row, int col, string text)
        {
            this.sheet = sheet; this.row = row; this.col = col; this.text = text ?? "";
        }

        public Range Parent { get { return new Range(sheet, new Area(row, col, row, col)); } }
        public Application Application { get { return sheet.Application; } }

        // With Text missing returns the text; otherwise replaces it, or inserts it at Start
        // (overwriting from there when Overwrite is true).
        public string Text([Optional] object Text, [Optional] object Start, [Optional] object Overwrite)
        {
            if (Addr.Missing(Text)) return text;
            sheet.CheckWritable();
            string t = Convert.ToString(Text);
            if (Addr.Missing(Start))
                text = t;
            else
            {
                int s = Math.Max(0, Math.Min(text.Length, Convert.ToInt32(Start) - 1));
                int keep = Addr.Flag(Overwrite, false) ? Math.Min(text.Length, s + t.Length) : s;
                text = text.Substring(0, s) + t + text.Substring(keep);
            }
            return text;
        }

        public void Delete()
        {
            sheet.CheckWritable();
            Cell x = sheet.Get(row, col, false);
            if (x == null || x.Comment != this) return;
            x.Comment = null;
            sheet.Tidy(row, col);
        }
    }

    // The hyperlinks of a sheet, or of those anchored in a range.
    public class Hyperlinks : IEnumerable
    {
        private readonly Worksheet sheet;
        private readonly Range scope;
        internal Hyperlinks(Worksheet sheet, Range scope) { this.sheet = sheet; this.scope = scope; }

        private List<Hyperlink> Items
        {
            get { return sheet.links.FindAll(h => scope == null || scope.areas.Exists(a => a.Intersects(h.anchor))); }
        }

        public int Count { get { return Items.Count; } }
        public object Parent { get { return (object)scope ?? sheet; } }

        public Hyperlink this[object Index]
        {
            get
            {
                List<Hyperlink> items = Items;
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > items.Count) throw new ArgumentException("Invalid hyperlink index: " + Index);
                return items[i - 1];
            }
        }

        // Replaces any hyperlink on the anchor; an empty anchor cell shows the link text.
        public Hyperlink Add(object Anchor, string Address, [Optional] object SubAddress, [Optional] object ScreenTip, [Optional] object TextToDisplay)
        {
            // Anchor is cast to Range, so a Shape anchor fails here even though Excel accepts one.
            // ScreenTip is ignored here, while Excel stores it on the new hyperlink.
            Range anchor = (Range)Anchor;
            anchor.sheet.CheckWritable();
            Area a = anchor.areas[0];
            Hyperlink h = new Hyperlink(anchor.sheet, a, Address, Addr.Missing(SubAddress) ? null : Convert.ToString(SubAddress));
            anchor.sheet.links.RemoveAll(x => x.anchor.Intersects(a));
            anchor.sheet.links.Add(h);
            Cell cell = anchor.sheet.Get(a.R1, a.C1, false);
            if (!Addr.Missing(TextToDisplay))
                h.Range.Value2 = TextToDisplay;
            else if (cell == null || (cell.Value == null && cell.Formula == null))
                h.Range.Value2 = string.IsNullOrEmpty(Address) ? h.SubAddress : Address;
            return h;
        }

        public void Delete()
        {
            foreach (Hyperlink h in Items) h.Delete();
        }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class Hyperlink
    {
        private readonly Worksheet sheet;
        internal readonly Area anchor;
        private string address, subAddress;

        internal Hyperlink(Worksheet sheet, Area anchor, string address, string subAddress)
        {
            this.sheet = sheet; this.anchor = anchor; this.address = address; this.subAddress = subAddress;
        }

        // Null when the link only points inside the workbook.
        public string Address
        {
            get { return string.IsNullOrEmpty(address) ? null : address; }
            set { sheet.CheckWritable(); address = value; }
        }
        public string SubAddress
        {
            get { return subAddress ?? ""; }
            set { sheet.CheckWritable(); subAddress = value; }
        }
        public object Parent { get { return Range; } }
        public Range Range { get { return new Range(sheet, anchor); } }
        public Application Application { get { return sheet.Application; } }

        public void Delete()
        {
            sheet.CheckWritable();
            sheet.links.Remove(this);
        }
    }
}
