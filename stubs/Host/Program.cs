// Stand-in for Excel's main window: loads CSV workbooks into the in-memory Excel, loads the add-in and shows its ribbon.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.Host
{
    /// <summary>
    /// Shows one window in place of Excel: CSV files named on the command line become workbooks, an
    /// empty one is added when none load, and the add-in's ribbon becomes WinForms group boxes and
    /// buttons instead of the Office ribbon. The sheet list and grid follow Excel's events, and the
    /// syncing flag keeps the form's own updates from flowing back into Excel.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Excel.Application excel = new Excel.Application();
            foreach (string path in args)
                LoadCsv(excel, path);
            if (excel.Workbooks.Count == 0)
                excel.Workbooks.Add();
            Application.Run(new HostForm(excel));
        }

        // One workbook per file, named after it, with one sheet: numbers as double, "=..." as formula, else text.
        internal static void LoadCsv(Excel.Application excel, string path)
        {
            Excel.Workbook workbook = excel.Workbooks.Add();
            workbook.Name = Path.GetFileName(path);
            Excel.Worksheet sheet = (Excel.Worksheet)workbook.Sheets[1];
            // Because the file is read line by line, a quoted field cannot span a line break,
            // unlike Excel, which keeps such a field in one cell.
            string[] lines = File.ReadAllLines(path);
            for (int r = 0; r < lines.Length; r++)
            {
                List<string> fields = SplitCsvLine(lines[r]);
                for (int c = 0; c < fields.Count; c++)
                {
                    string text = fields[c];
                    if (text.Length == 0)
                        continue;
                    Excel.Range cell = (Excel.Range)sheet.Cells[r + 1, c + 1];
                    double number;
                    // Unlike Excel's own CSV opening, text such as dates stays text, and numbers
                    // are parsed with the invariant culture, so "1.5" is 1.5 whatever the system
                    // settings.
                    if (text.StartsWith("="))
                        cell.Formula = text;
                    else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        cell.Value2 = number;
                    else
                        cell.Value2 = text;
                }
            }
        }

        internal static List<string> SplitCsvLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
                        field.Append(line[++i]);
                    else if (ch == '"')
                        quoted = false;
                    else
                        field.Append(ch);
                }
                else if (ch == '"')
                    quoted = true;
                else if (ch == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                    field.Append(ch);
            }
            fields.Add(field.ToString());
            return fields;
        }
    }

    internal class HostForm : Form
    {
        private const int MaxRows = 1000;
        private readonly Excel.Application excel;
        private readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly ComboBox sheets = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly CheckBox editCell = new CheckBox { Text = "Edit cell", Appearance = Appearance.Button, AutoSize = true };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly List<Action> syncs = new List<Action>();
        private readonly List<object> sheetObjects = new List<object>();
        private ADXAddinModule module;
        private bool syncing;

        public HostForm(Excel.Application excel)
        {
            this.excel = excel;
            Text = "Workbooks";
            Size = new Size(1000, 650);
            KeyPreview = true;
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.Add(sheets);
            bar.Controls.Add(editCell);
            Controls.Add(grid);
            Controls.Add(bar);
            Controls.Add(ribbon);

            sheets.SelectedIndexChanged += onSheetChosen;
            editCell.CheckedChanged += (s, e) =>
            {
                if (syncing)
                    return;
                if (editCell.Checked)
                    excel.BeginCellEdit();
                else
                    excel.EndCellEdit();
            };
            grid.SelectionChanged += onGridSelection;
            Excel.AppEvents_Event events = excel;
            events.SheetActivate += Sh => showActiveSheet();
            events.WindowActivate += (Wb, Wn) => showActiveSheet();
            Activated += (s, e) => showActiveSheet();
            Application.Idle += onIdle;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            module = new AddinExpress.AddIns.FindAndReplace.AddinModule();
            excel.Hwnd = Handle.ToInt32();
            module.Connect(excel, Handle);
            foreach (IComponent c in module.GetContainer().Components)
            {
                ADXRibbonTab tab = c as ADXRibbonTab;
                if (tab != null)
                    foreach (ADXRibbonComponent group in tab.Controls)
                    {
                        // Ampersands are doubled so WinForms shows them rather than taking them as
                        // mnemonics.
                        GroupBox box = new GroupBox { Text = (tab.Caption + " / " + group.Caption).Replace("&", "&&") };
                        FlowLayoutPanel panel = new FlowLayoutPanel { Location = new Point(6, 18), AutoSize = true };
                        box.Controls.Add(panel);
                        addControls(panel, group);
                        Size size = panel.GetPreferredSize(Size.Empty);
                        box.Size = new Size(Math.Max(size.Width, TextRenderer.MeasureText(box.Text, box.Font).Width) + 16, size.Height + 26);
                        ribbon.Controls.Add(box);
                    }
            }
            showActiveSheet();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (module != null)
                foreach (IComponent c in module.GetContainer().Components)
                {
                    ADXKeyboardShortcut shortcut = c as ADXKeyboardShortcut;
                    if (shortcut != null && shortcut.ProcessKey(e.KeyData))
                    {
                        e.Handled = e.SuppressKeyPress = true;
                        return;
                    }
                }
            base.OnKeyDown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= onIdle;
            if (module != null)
            {
                module.Disconnect();
                module.Dispose();
                module = null;
            }
            base.OnFormClosed(e);
        }

        // Buttons for the ribbon controls of a group (boxes and nested groups are flattened).
        private void addControls(FlowLayoutPanel panel, ADXRibbonComponent parent)
        {
            foreach (ADXRibbonComponent control in parent.Controls)
            {
                ADXRibbonComponent rc = control;
                if (rc is ADXRibbonButton || rc is ADXRibbonMenu)
                {
                    Button button = new Button { Text = rc.Caption ?? rc.Id, AutoSize = true, TextImageRelation = TextImageRelation.ImageBeforeText };
                    if (rc.Glyph != null)
                        button.Image = new Icon(rc.Glyph, 16, 16).ToBitmap();
                    ContextMenuStrip menu = rc.Controls.Count > 0 ? new ContextMenuStrip() : null;
                    if (menu != null)
                        addMenuItems(menu.Items, rc);
                    if (rc is ADXRibbonButton)
                        button.Click += (s, e) => ((ADXRibbonButton)rc).PerformClick();
                    else
                        button.Click += (s, e) => menu.Show(button, 0, button.Height);
                    panel.Controls.Add(button);
                    // Enabled and Visible are copied from the ribbon controls on each
                    // Application.Idle pass, not when the add-in invalidates the ribbon as in
                    // Office.
                    syncs.Add(() => { button.Enabled = rc.Enabled; button.Visible = rc.Visible; });
                    if (menu != null && rc is ADXRibbonButton)
                    {
                        Button drop = new Button { Text = "v", Width = 22, Height = button.Height };
                        drop.Click += (s, e) => menu.Show(drop, 0, drop.Height);
                        panel.Controls.Add(drop);
                        syncs.Add(() => { drop.Enabled = rc.Enabled; drop.Visible = rc.Visible; });
                    }
                }
                else
                    addControls(panel, rc);
            }
        }

        private void addMenuItems(ToolStripItemCollection items, ADXRibbonComponent parent)
        {
            foreach (ADXRibbonComponent control in parent.Controls)
            {
                ADXRibbonComponent rc = control;
                ADXRibbonButton button = rc as ADXRibbonButton;
                if (button == null)
                {
                    addMenuItems(items, rc);
                    continue;
                }
                ToolStripMenuItem item = new ToolStripMenuItem(rc.Caption ?? rc.Id);
                if (rc.Glyph != null)
                    item.Image = new Icon(rc.Glyph, 16, 16).ToBitmap();
                item.Click += (s, e) => button.PerformClick();
                items.Add(item);
                syncs.Add(() => { item.Enabled = rc.Enabled; item.Visible = rc.Visible; });
            }
        }

        private void onIdle(object sender, EventArgs e)
        {
            foreach (Action sync in syncs)
                sync();
            // The toggle reads as pressed while excel.Ready is false; syncing keeps its
            // CheckedChanged handler from calling BeginCellEdit or EndCellEdit for this change.
            if (editCell.Checked == excel.Ready)
            {
                syncing = true;
                editCell.Checked = !excel.Ready;
                syncing = false;
            }
        }

        private void onSheetChosen(object sender, EventArgs e)
        {
            if (syncing || sheets.SelectedIndex < 0)
                return;
            object sheet = sheetObjects[sheets.SelectedIndex];
            Excel.Workbook workbook = (Excel.Workbook)sheet.GetType().InvokeMember("Parent", System.Reflection.BindingFlags.GetProperty, null, sheet, null);
            workbook.Activate();
            sheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, null, sheet, null);
        }

        // Lists every sheet, selects the active one and shows its cells.
        private void showActiveSheet()
        {
            syncing = true;
            try
            {
                object active = excel.ActiveSheet;
                sheets.Items.Clear();
                sheetObjects.Clear();
                for (int i = 1; i <= excel.Workbooks.Count; i++)
                {
                    Excel.Workbook workbook = excel.Workbooks[i];
                    for (int j = 1; j <= workbook.Sheets.Count; j++)
                    {
                        object sheet = workbook.Sheets[j];
                        sheetObjects.Add(sheet);
                        sheets.Items.Add(workbook.Name + " ! " + sheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, sheet, null));
                        if (sheet == active)
                            sheets.SelectedIndex = sheets.Items.Count - 1;
                    }
                }
                fillGrid(active as Excel.Worksheet);
            }
            finally
            {
                syncing = false;
            }
        }

        private void fillGrid(Excel.Worksheet sheet)
        {
            grid.Rows.Clear();
            grid.ColumnCount = 0;
            if (sheet == null)
                return;
            Excel.Range used = sheet.UsedRange;
            // At most MaxRows rows are shown, where Excel shows every row; counting from row 1, a
            // used range at C3 of 2 rows by 2 columns gives 4 rows and 4 columns.
            int rows = Math.Min(used.Row + used.Rows.Count - 1, MaxRows);
            int columns = used.Column + used.Columns.Count - 1;
            grid.ColumnCount = columns;
            for (int c = 1; c <= columns; c++)
                grid.Columns[c - 1].HeaderText = columnName(c);
            for (int r = 1; r <= rows; r++)
            {
                object[] values = new object[columns];
                for (int c = 1; c <= columns; c++)
                {
                    Excel.Range cell = (Excel.Range)sheet.Cells[r, c];
                    string text = Convert.ToString(cell.Text);
                    // Empty displayed text falls back to the formula, so a formula giving "" shows
                    // as its formula where Excel shows a blank.
                    values[c - 1] = text.Length == 0 ? Convert.ToString(cell.Formula) : text;
                }
                grid.Rows[grid.Rows.Add(values)].HeaderCell.Value = r.ToString();
            }
            grid.ClearSelection();
            Excel.Range selection = excel.Selection as Excel.Range;
            if (selection == null || selection.Worksheet != sheet)
                return;
            for (int r = selection.Row; r < selection.Row + selection.Rows.Count && r <= rows; r++)
                for (int c = selection.Column; c < selection.Column + selection.Columns.Count && c <= columns; c++)
                    grid[c - 1, r - 1].Selected = true;
        }

        // Selecting cells in the grid selects them in Excel (the bounding block).
        private void onGridSelection(object sender, EventArgs e)
        {
            Excel.Worksheet sheet = excel.ActiveSheet as Excel.Worksheet;
            if (syncing || sheet == null || grid.SelectedCells.Count == 0)
                return;
            int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
            foreach (DataGridViewCell cell in grid.SelectedCells)
            {
                top = Math.Min(top, cell.RowIndex + 1);
                bottom = Math.Max(bottom, cell.RowIndex + 1);
                left = Math.Min(left, cell.ColumnIndex + 1);
                right = Math.Max(right, cell.ColumnIndex + 1);
            }
            sheet.get_Range(sheet.Cells[top, left], sheet.Cells[bottom, right]).Select();
        }

        private static string columnName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
