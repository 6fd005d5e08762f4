// Stand-in for Excel's reference notation: A1 and R1C1 addresses and formula references.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    internal struct Area
    {
        public int R1, C1, R2, C2;
        public Area(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }
        public int Rows { get { return R2 - R1 + 1; } }
        public int Cols { get { return C2 - C1 + 1; } }
        public bool Contains(int r, int c) { return r >= R1 && r <= R2 && c >= C1 && c <= C2; }
        public bool Intersects(Area a) { return a.R1 <= R2 && a.R2 >= R1 && a.C1 <= C2 && a.C2 >= C1; }
    }

    internal static class Addr
    {
        /// <summary>
        /// Both limits are fixed at the xlsx sheet size here, whereas in Excel a workbook open in
        /// compatibility mode has only 65536 rows and 256 columns.
        /// </summary>
        public const int MaxRow = 1048576, MaxCol = 16384;

        public static bool Missing(object o) { return o == null || o is Missing; }

        public static bool Flag(object o, bool dflt) { return Missing(o) ? dflt : Convert.ToBoolean(o); }

        public static string ColName(int c)
        {
            string s = "";
            for (; c > 0; c = (c - 1) / 26)
                s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        public static int ColNumber(string s)
        {
            int c = 0;
            foreach (char ch in s.ToUpperInvariant())
                c = c * 26 + ch - 'A' + 1;
            return c;
        }

        // Relative R1C1 parts are counted from (baseRow, baseCol).
        public static string Format(Area a, bool rowAbs, bool colAbs, XlReferenceStyle style, int baseRow = 1, int baseCol = 1)
        {
            bool rows = a.C1 == 1 && a.C2 == MaxCol, cols = a.R1 == 1 && a.R2 == MaxRow && !rows;
            if (style == XlReferenceStyle.xlR1C1)
            {
                if (rows) return Join(Rc('R', a.R1, rowAbs, baseRow), Rc('R', a.R2, rowAbs, baseRow), a.R1 == a.R2);
                if (cols) return Join(Rc('C', a.C1, colAbs, baseCol), Rc('C', a.C2, colAbs, baseCol), a.C1 == a.C2);
                return Join(Rc('R', a.R1, rowAbs, baseRow) + Rc('C', a.C1, colAbs, baseCol),
                    Rc('R', a.R2, rowAbs, baseRow) + Rc('C', a.C2, colAbs, baseCol), a.R1 == a.R2 && a.C1 == a.C2);
            }
            string rd = rowAbs ? "$" : "", cd = colAbs ? "$" : "";
            if (rows) return rd + a.R1 + ":" + rd + a.R2;
            if (cols) return cd + ColName(a.C1) + ":" + cd + ColName(a.C2);
            return Join(cd + ColName(a.C1) + rd + a.R1, cd + ColName(a.C2) + rd + a.R2, a.R1 == a.R2 && a.C1 == a.C2);
        }

        static string Join(string a, string b, bool single) { return single ? a : a + ":" + b; }

        static string Rc(char rc, int n, bool abs, int b)
        {
            return abs ? rc.ToString() + n : n == b ? rc.ToString() : rc + "[" + (n - b) + "]";
        }

        public static string QuoteSheet(string name)
        {
            if (Regex.IsMatch(name, @"^[A-Za-z_][\w.]*$") && !Regex.IsMatch(name, @"^([A-Za-z]{1,3}\d+|[RrCc]\d*|[Rr]\d*[Cc]\d*)$"))
                return name;
            return "'" + name.Replace("'", "''") + "'";
        }

        static readonly Regex A1End = new Regex(@"^\$?([A-Za-z]{1,3})?\$?(\d+)?$");
        static readonly Regex RcEnd = new Regex(@"^(?:([Rr])(\[-?\d+\]|\d+)?)?(?:([Cc])(\[-?\d+\]|\d+)?)?$");

        // Returns 3 for a cell, 1 for a row, 2 for a column, 0 when not a reference.
        static int End(string s, XlReferenceStyle style, out int r, out int c)
        {
            r = c = 0;
            Match m = (style == XlReferenceStyle.xlR1C1 ? RcEnd : A1End).Match(s);
            if (s.Length == 0 || s.EndsWith("$") || !m.Success)
                return 0;
            if (style == XlReferenceStyle.xlR1C1)
            {
                if (m.Groups[1].Success) r = RcNum(m.Groups[2].Value);
                if (m.Groups[3].Success) c = RcNum(m.Groups[4].Value);
                return (m.Groups[1].Success ? 1 : 0) + (m.Groups[3].Success ? 2 : 0);
            }
            if (m.Groups[2].Success) r = int.Parse(m.Groups[2].Value);
            if (m.Groups[1].Success) c = ColNumber(m.Groups[1].Value);
            return (m.Groups[2].Success ? 1 : 0) + (m.Groups[1].Success ? 2 : 0);
        }

        static int RcNum(string g)
        {
            return g.Length == 0 ? 1 : g[0] == '[' ? 1 + int.Parse(g.Substring(1, g.Length - 2)) : int.Parse(g);
        }

        // One area without a sheet name: "A1", "$A$1:$B$3", "A:C", "1:2", "R1C1:R3C2", "R2", "C3".
        public static bool ParseArea(string s, XlReferenceStyle style, out Area area)
        {
            area = new Area();
            try
            {
                string[] p = s.Trim().Split(':');
                int r1, c1, r2, c2;
                int k = End(p[0], style, out r1, out c1), k2 = k;
                r2 = r1; c2 = c1;
                if (p.Length > 2 || k == 0) return false;
                if (p.Length == 2) k2 = End(p[1], style, out r2, out c2);
                else if (k != 3 && style != XlReferenceStyle.xlR1C1) return false;
                if (k2 != k) return false;
                if (k == 1) { c1 = 1; c2 = MaxCol; }
                if (k == 2) { r1 = 1; r2 = MaxRow; }
                if (Math.Min(r1, r2) < 1 || Math.Max(r1, r2) > MaxRow || Math.Min(c1, c2) < 1 || Math.Max(c1, c2) > MaxCol)
                    return false;
                area = new Area(r1, c1, r2, c2);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        // Splits at top-level commas (not inside quoted sheet names).
        static List<string> SplitList(string s)
        {
            List<string> parts = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') quoted = !quoted;
                else if (s[i] == ',' && !quoted) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        // "[Book]Sheet!A1", "'My sheet'!A1" or "A1": book and sheet are null when not given.
        static void SplitRef(string part, out string book, out string sheet, out string local)
        {
            book = sheet = null;
            local = part;
            int bang = part.LastIndexOf('!');
            if (bang < 0) return;
            string prefix = part.Substring(0, bang).Trim();
            local = part.Substring(bang + 1);
            if (prefix.Length > 1 && prefix[0] == '\'' && prefix[prefix.Length - 1] == '\'')
                prefix = prefix.Substring(1, prefix.Length - 2).Replace("''", "'");
            if (prefix.StartsWith("[") && prefix.IndexOf(']') > 0)
            {
                book = prefix.Substring(1, prefix.IndexOf(']') - 1);
                prefix = prefix.Substring(prefix.IndexOf(']') + 1);
            }
            sheet = prefix;
        }

        // Resolves an address (areas joined by ",", each optionally sheet-qualified) against
        // sheet, or the active sheet when sheet is null. Null when it names no worksheet range.
        public static Range Resolve(Application app, string text, Worksheet sheet, XlReferenceStyle style, bool tryOtherStyle)
        {
            if (app == null || string.IsNullOrEmpty(text) || text.Trim().Length == 0)
                return null;
            text = text.Trim().TrimStart('=');
            Worksheet ws = null;
            List<Area> areas = new List<Area>();
            // Only comma-joined areas are read, so a defined name or a space-separated
            // intersection gives null here, while Excel's Range resolves both.
            foreach (string part in SplitList(text))
            {
                string book, sheetName, local;
                SplitRef(part.Trim(), out book, out sheetName, out local);
                Worksheet s = ws ?? sheet ?? app.ActiveSheet as Worksheet;
                if (sheetName != null)
                {
                    Workbook wb = book != null ? app.FindWorkbook(book) : s != null ? s.Book : app.ActiveWorkbook;
                    s = wb == null ? null : wb.FindSheet(sheetName) as Worksheet;
                }
                if (s == null || (ws != null && s != ws))
                    return null;
                ws = s;
                Area a;
                XlReferenceStyle other = style == XlReferenceStyle.xlA1 ? XlReferenceStyle.xlR1C1 : XlReferenceStyle.xlA1;
                if (!ParseArea(local, style, out a) && !(tryOtherStyle && ParseArea(local, other, out a)))
                    return null;
                areas.Add(a);
            }
            return new Range(ws, areas);
        }

        // Formula references: quoted strings and sheet names are kept as they are.
        static readonly Regex A1Ref = new Regex("\"(?:[^\"]|\"\")*\"|'(?:[^']|'')*'|(?<![\\w.])(\\$?)([A-Za-z]{1,3})(\\$?)(\\d+)(?![\\w.(\\[])");
        static readonly Regex RcRef = new Regex("\"(?:[^\"]|\"\")*\"|'(?:[^']|'')*'|(?<![\\w.])[Rr](\\[-?\\d+\\]|\\d+)?[Cc](\\[-?\\d+\\]|\\d+)?(?![\\w.(\\[])");

        public static string ToR1C1(string formula, int row, int col)
        {
            return A1Ref.Replace(formula, m =>
            {
                if (!m.Groups[2].Success) return m.Value;
                int c = ColNumber(m.Groups[2].Value), r;
                if (c > MaxCol || !int.TryParse(m.Groups[4].Value, out r) || r < 1 || r > MaxRow) return m.Value;
                return Rc('R', r, m.Groups[3].Length > 0, row) + Rc('C', c, m.Groups[1].Length > 0, col);
            });
        }

        public static string ToA1(string formula, int row, int col)
        {
            return RcRef.Replace(formula, m =>
            {
                if (!m.Value.StartsWith("R", StringComparison.OrdinalIgnoreCase)) return m.Value;
                int r, c;
                try { r = Abs(m.Groups[1].Value, row); c = Abs(m.Groups[2].Value, col); }
                catch (OverflowException) { return m.Value; }
                if (r < 1 || r > MaxRow || c < 1 || c > MaxCol) return m.Value;
                bool ra = m.Groups[1].Length > 0 && m.Groups[1].Value[0] != '[', ca = m.Groups[2].Length > 0 && m.Groups[2].Value[0] != '[';
                return (ca ? "$" : "") + ColName(c) + (ra ? "$" : "") + r;
            });
        }

        static int Abs(string g, int b)
        {
            return g.Length == 0 ? b : g[0] == '[' ? b + int.Parse(g.Substring(1, g.Length - 2)) : int.Parse(g);
        }

        // Excel's wildcards: * any run, ? one character, ~ makes the next one literal.
        public static Regex Wildcard(string what, bool whole, bool matchCase)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < what.Length; i++)
            {
                char ch = what[i];
                if (ch == '~' && i + 1 < what.Length && "*?~".IndexOf(what[i + 1]) >= 0)
                    sb.Append(Regex.Escape(what[++i].ToString()));
                else if (ch == '*') sb.Append(".*");
                else if (ch == '?') sb.Append('.');
                else sb.Append(Regex.Escape(ch.ToString()));
            }
            return new Regex(whole ? @"\A(?:" + sb + @")\z" : sb.ToString(),
                RegexOptions.Singleline | RegexOptions.CultureInvariant | (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase));
        }

        public static string NumberText(double d, IFormatProvider culture)
        {
            return d.ToString("G15", culture);
        }
    }
}
