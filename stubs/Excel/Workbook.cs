// Stand-in for Excel's workbooks, sheet collections, windows and chart sheets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        internal Workbooks(Application app) { this.app = app; }

        public Application Application { get { return app; } }
        public int Count { get { return app.books.Count; } }
        public Workbook this[object Index]
        {
            get
            {
                Workbook wb = Index is string ? app.FindWorkbook((string)Index)
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= Count ? app.books[Convert.ToInt32(Index) - 1] : null;
                if (wb == null) throw new ArgumentException("Invalid workbook index: " + Index);
                return wb;
            }
        }

        // A new workbook BookN with one worksheet; it opens and becomes the active workbook.
        public Workbook Add([Optional] object Template)
        {
            // Template is ignored here, although in Excel it names a file or a sheet type to base
            // the new workbook on. The new workbook always gets one worksheet, while Excel uses
            // its SheetsInNewWorkbook setting.
            Workbook wb = new Workbook(app, "Book" + ++app.bookCount);
            app.books.Add(wb);
            app.OnOpen(wb);
            app.Activate(wb);
            return wb;
        }

        public void Close()
        {
            foreach (Workbook wb in app.books.ToArray())
                wb.Close();
        }

        public IEnumerator GetEnumerator() { return app.books.ToArray().GetEnumerator(); }
    }

    public interface _Workbook
    {
        string Name { get; set; }
        Windows Windows { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        Sheets Charts { get; }
        object ActiveSheet { get; }
        void Activate();
        Application Application { get; }
        object Parent { get; }
        void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
    }

    public class Workbook : _Workbook
    {
        internal readonly Application app;
        internal readonly List<object> sheets = new List<object>();
        internal readonly Window Window;
        internal object active;
        private int sheetCount, chartCount;

        internal Workbook(Application app, string name)
        {
            this.app = app;
            Name = name;
            Window = new Window(this);
            active = NewSheet(false);
            sheets.Add(active);
        }

        public string Name { get; set; }
        public Windows Windows { get { return new Windows(this); } }
        public Sheets Sheets { get { return new Sheets(this, null); } }
        public Sheets Worksheets { get { return new Sheets(this, typeof(Worksheet)); } }
        public Sheets Charts { get { return new Sheets(this, typeof(Chart)); } }
        public object ActiveSheet { get { return active; } }
        public Application Application { get { return app; } }
        public object Parent { get { return app; } }

        public void Activate() { app.Activate(this); }

        public void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook)
        {
            // Nothing is saved, SaveChanges and Filename are ignored, and no event is raised;
            // Excel may save the workbook or prompt at this point.
            app.books.Remove(this);
            if (app.active == this)
                app.Activate(app.books.Count > 0 ? app.books[app.books.Count - 1] : null);
        }

        internal object NewSheet(bool chart)
        {
            string prefix = chart ? "Chart" : "Sheet";
            string name;
            do name = prefix + (chart ? ++chartCount : ++sheetCount);
            while (FindSheet(name) != null);
            return chart ? (object)new Chart(this, name) : new Worksheet(this, name);
        }

        internal object FindSheet(string name)
        {
            return sheets.Find(s => string.Equals(SheetName(s), name, StringComparison.OrdinalIgnoreCase));
        }

        internal static string SheetName(object sheet)
        {
            return sheet is Worksheet ? ((Worksheet)sheet).Name : ((Chart)sheet).Name;
        }

        internal void SetActiveSheet(object sheet)
        {
            if (active == sheet) return;
            object old = active;
            active = sheet;
            if (app.active == this) app.OnSheetChange(old, sheet);
        }
    }

    // All sheets of a workbook, or only its worksheets or only its charts.
    public class Sheets : IEnumerable
    {
        private readonly Workbook wb;
        private readonly Type kind;
        internal Sheets(Workbook wb, Type kind) { this.wb = wb; this.kind = kind; }

        private List<object> Items { get { return wb.sheets.FindAll(s => kind == null || kind.IsInstanceOfType(s)); } }

        public int Count { get { return Items.Count; } }
        public object Parent { get { return wb; } }
        public Application Application { get { return wb.app; } }

        public object this[object Index]
        {
            get
            {
                List<object> items = Items;
                object s = Index is string ? items.Find(x => string.Equals(Workbook.SheetName(x), (string)Index, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= items.Count ? items[Convert.ToInt32(Index) - 1] : null;
                if (s == null) throw new ArgumentException("Invalid sheet index: " + Index);
                return s;
            }
        }

        // Adds a worksheet (a chart on the Charts collection, or with Type xlChart = -4109)
        // before the active sheet, or before/after the given sheet, and activates it.
        public object Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type)
        {
            // Count is ignored, so only one sheet is ever added, where Excel adds that many. Any
            // Type other than the chart value also gives a worksheet.
            bool chart = kind == typeof(Chart) || (!Addr.Missing(Type) && Convert.ToInt32(Type) == -4109);
            object sheet = wb.NewSheet(chart);
            int at = !Addr.Missing(Before) ? wb.sheets.IndexOf(Before)
                : !Addr.Missing(After) ? wb.sheets.IndexOf(After) + 1 : wb.sheets.IndexOf(wb.active);
            wb.sheets.Insert(at < 0 ? wb.sheets.Count : at, sheet);
            wb.SetActiveSheet(sheet);
            wb.app.OnNewSheet(wb, sheet);
            return sheet;
        }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class Windows : IEnumerable
    {
        private readonly Workbook wb;
        internal Windows(Workbook wb) { this.wb = wb; }
        /// <summary>
        /// This stub always gives one window per workbook, while Excel workbooks can have several
        /// windows.
        /// </summary>
        public int Count { get { return 1; } }
        public Window this[object Index]
        {
            get
            {
                if (Index is int && (int)Index == 1 || Index is string && (string)Index == wb.Window.Caption) return wb.Window;
                throw new ArgumentException("Invalid window index: " + Index);
            }
        }
        public IEnumerator GetEnumerator() { return new[] { wb.Window }.GetEnumerator(); }
    }

    public class Window
    {
        private readonly Workbook wb;
        private XlWindowState state = XlWindowState.xlMaximized;
        private string caption;
        internal Window(Workbook wb) { this.wb = wb; Visible = true; }

        public bool Visible { get; set; }
        public object ActiveSheet { get { return wb.ActiveSheet; } }
        public object Parent { get { return wb; } }
        public Application Application { get { return wb.app; } }
        public string Caption { get { return caption ?? wb.Name; } set { caption = value; } }
        public void Activate() { wb.Activate(); }

        public XlWindowState WindowState
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                wb.app.OnWindowResize(wb, this);
            }
        }
    }

    // A chart sheet: a sheet that is not a worksheet.
    public class Chart
    {
        private readonly Workbook wb;
        internal Chart(Workbook wb, string name) { this.wb = wb; Name = name; }
        public string Name { get; set; }
        public object Parent { get { return wb; } }
        public Application Application { get { return wb.app; } }
        public int Index { get { return wb.sheets.IndexOf(this) + 1; } }
        public void Activate()
        {
            wb.Activate();
            wb.SetActiveSheet(this);
        }
        public void Select([Optional] object Replace) { Activate(); }
    }
}
