// Stand-in for Excel's Application object: an in-memory Excel with its events and InputBox.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        string Version { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Window ActiveWindow { get; }
        object Selection { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        bool ScreenUpdating { get; set; }
        XlCalculation Calculation { get; set; }
        bool EnableEvents { get; set; }
        bool Iteration { get; set; }
        XlReferenceStyle ReferenceStyle { get; set; }
        bool UserControl { get; set; }
        bool Interactive { get; set; }
        bool Ready { get; }
        int Hwnd { get; }
        Range Union(Range Arg1, Range Arg2, params object[] Args);
        object InputBox(string Prompt, [Optional] object Title, [Optional] object Default, [Optional] object Left,
            [Optional] object Top, [Optional] object HelpFile, [Optional] object HelpContextID, [Optional] object Type);
    }

    public class Application : _Application, AppEvents_Event
    {
        // Answers InputBox without a window: (prompt, default) -> the typed text, or false for Cancel.
        public static Func<string, object, object> InputBoxAnswer;

        internal readonly List<Workbook> books = new List<Workbook>();
        internal Workbook active;
        internal int bookCount;
        internal readonly FindSettings find = new FindSettings();
        private readonly Workbooks workbooks;

        public Application()
        {
            workbooks = new Workbooks(this);
            // Version is fixed at 16.0 and can be set here, whereas Excel's Version is read-only
            // and reports the running Excel.
            Version = "16.0";
            Calculation = XlCalculation.xlCalculationAutomatic;
            ScreenUpdating = EnableEvents = UserControl = Interactive = Ready = true;
            ReferenceStyle = XlReferenceStyle.xlA1;
        }

        public string Version { get; set; }
        public Workbooks Workbooks { get { return workbooks; } }
        public Workbook ActiveWorkbook { get { return active; } }
        public object ActiveSheet { get { return active == null ? null : active.ActiveSheet; } }
        public Window ActiveWindow { get { return active == null ? null : active.Window; } }
        public Sheets Sheets { get { return active == null ? null : active.Sheets; } }
        public Sheets Worksheets { get { return active == null ? null : active.Worksheets; } }
        public object Selection
        {
            get { Worksheet ws = ActiveSheet as Worksheet; return ws == null ? null : ws.selection; }
        }
        public bool ScreenUpdating { get; set; }
        public XlCalculation Calculation { get; set; }
        public bool EnableEvents { get; set; }
        public bool Iteration { get; set; }
        public XlReferenceStyle ReferenceStyle { get; set; }
        public bool UserControl { get; set; }
        public bool Interactive { get; set; }
        public bool Ready { get; private set; }
        /// <summary>
        /// Hwnd stays 0 unless a caller sets it, while Excel returns the handle of its main window
        /// and gives the property no setter.
        /// </summary>
        public int Hwnd { get; set; }

        // Host side: a cell edit starts or ends (Ready is false meanwhile).
        public event Action<bool> CellEditModeChanged;
        public void BeginCellEdit() { SetEditing(true); }
        public void EndCellEdit() { SetEditing(false); }
        private void SetEditing(bool editing)
        {
            if (Ready != editing) return;
            Ready = !editing;
            if (CellEditModeChanged != null) CellEditModeChanged(editing);
        }

        public Range Union(Range Arg1, Range Arg2, params object[] Args)
        {
            List<Area> areas = new List<Area>(Arg1.areas);
            List<object> rest = new List<object> { Arg2 };
            rest.AddRange(Args ?? new object[0]);
            foreach (object o in rest)
            {
                Range r = o as Range;
                if (r == null) continue;
                // Excel reports this failure as a COMException, and this stub throws
                // InvalidOperationException instead.
                if (r.sheet != Arg1.sheet) throw new InvalidOperationException("Union method of Application class failed.");
                areas.AddRange(r.areas);
            }
            return new Range(Arg1.sheet, areas);
        }

        public object InputBox(string Prompt, [Optional] object Title, [Optional] object Default, [Optional] object Left,
            [Optional] object Top, [Optional] object HelpFile, [Optional] object HelpContextID, [Optional] object Type)
        {
            // Only bit 8 (a range) of Type is acted on here. For other types, such as 1 (a
            // number), the typed text comes back as a string, whereas Excel converts and checks
            // the input.
            bool wantRange = !Addr.Missing(Type) && (Convert.ToInt32(Type) & 8) != 0;
            Func<string, object> accept = s => wantRange ? (object)Addr.Resolve(this, s, null, ReferenceStyle, false) : s;
            if (InputBoxAnswer != null)
            {
                object answer = InputBoxAnswer(Prompt, Addr.Missing(Default) ? null : Default);
                if (answer is bool && !(bool)answer) return false;
                if (answer is Range) return answer;
                object result = accept(Convert.ToString(answer, CultureInfo.CurrentCulture));
                if (result == null) throw new ArgumentException("The reference is not valid: " + answer);
                return result;
            }
            Range dr = Default as Range;
            string text = dr != null ? dr.AddressOf(true, true, ReferenceStyle, dr.SheetPrefix)
                : Addr.Missing(Default) ? "" : Convert.ToString(Default, CultureInfo.CurrentCulture);
            using (InputBoxForm f = new InputBoxForm(Prompt, Addr.Missing(Title) ? "Input" : Title.ToString(), text, accept))
            {
                if (!Addr.Missing(Left) && !Addr.Missing(Top))
                {
                    f.StartPosition = FormStartPosition.Manual;
                    f.Location = new Point(Convert.ToInt32(Left), Convert.ToInt32(Top));
                }
                return f.ShowDialog() == DialogResult.OK ? f.Result : false;
            }
        }

        internal Workbook FindWorkbook(string name)
        {
            return books.Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Activate(Workbook wb)
        {
            if (active == wb) return;
            Workbook old = active;
            active = wb;
            if (!EnableEvents) return;
            if (old != null && WindowDeactivate != null) WindowDeactivate(old, old.Window);
            if (wb == null) return;
            if (WorkbookActivate != null) WorkbookActivate(wb);
            if (WindowActivate != null) WindowActivate(wb, wb.Window);
        }

        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event AppEvents_WindowActivateEventHandler WindowActivate;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event AppEvents_WindowResizeEventHandler WindowResize;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookNewSheetEventHandler WorkbookNewSheet;

        internal void OnSheetChange(object oldSheet, object newSheet)
        {
            if (!EnableEvents) return;
            if (oldSheet != null && SheetDeactivate != null) SheetDeactivate(oldSheet);
            if (SheetActivate != null) SheetActivate(newSheet);
        }
        internal void OnSelectionChange(Worksheet sh, Range target)
        {
            if (EnableEvents && SheetSelectionChange != null) SheetSelectionChange(sh, target);
        }
        internal void OnWindowResize(Workbook wb, Window wn)
        {
            if (EnableEvents && WindowResize != null) WindowResize(wb, wn);
        }
        internal void OnOpen(Workbook wb)
        {
            if (EnableEvents && WorkbookOpen != null) WorkbookOpen(wb);
        }
        internal void OnNewSheet(Workbook wb, object sh)
        {
            if (EnableEvents && WorkbookNewSheet != null) WorkbookNewSheet(wb, sh);
        }
    }

    // The last Find's settings, which Excel keeps for FindNext and later Find calls.
    internal class FindSettings
    {
        public string What;
        public XlFindLookIn LookIn = XlFindLookIn.xlFormulas;
        public XlLookAt LookAt = XlLookAt.xlPart;
        public XlSearchOrder Order = XlSearchOrder.xlByRows;
        public bool MatchCase;
    }

    internal class InputBoxForm : Form
    {
        private readonly TextBox box = new TextBox();
        internal object Result;

        public InputBoxForm(string prompt, string title, string text, Func<string, object> accept)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 110);
            Label label = new Label { Text = prompt, Location = new Point(8, 8), Size = new Size(304, 36) };
            box.SetBounds(8, 48, 304, 20);
            box.Text = text;
            Button ok = new Button { Text = "OK", Location = new Point(156, 78) };
            Button cancel = new Button { Text = "Cancel", Location = new Point(237, 78), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                Result = accept(box.Text);
                if (Result != null) DialogResult = DialogResult.OK;
                else MessageBox.Show(this, "The reference that you typed is not valid.", Text);
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, box, ok, cancel });
        }
    }
}
