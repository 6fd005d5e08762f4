/*
 * Drives the add-in's find panel through its controls against the two-workbook Excel that TestHost
 * builds. It checks that focusing nodes in the results and search-in trees moves Excel's
 * selection, and that Excel's workbook and sheet events update the search-in tree. It also checks
 * that the range box, scope and options survive closing and reopening the form. Private controls
 * are reached by field name through TestHost.Get and are clicked or raised directly. Each test
 * builds its own host, whose constructor clears the saved options.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.AddIns.AdxControls;
using AddinExpress.AddIns.FindAndReplace;
using Xunit;
using Adx = AddinExpress.AddIns.AdxControls;
using Excel = Microsoft.Office.Interop.Excel;

namespace FindAndReplace.Tests
{
    public class SearchUiTests
    {
        /// <summary>
        /// Reads the selection as sheet name, "!" and an absolute A1 address, even when Excel uses
        /// R1C1, so one helper serves both styles; cell A3 on Sheet1 gives Sheet1!$A$3.
        /// </summary>
        private static string selection(TestHost host)
        {
            Excel.Range range = (Excel.Range)host.Excel.Selection;
            return range.Worksheet.Name + "!" + range.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing);
        }

        /// <summary>
        /// Types the text and clicks the private find button, which fills treeResults; the combo's
        /// history then holds the searched text, as OptionsSurviveClosingAndReopeningTheForm
        /// checks.
        /// </summary>
        private static void findAll(FindPanel panel, string text)
        {
            panel.comboBoxFind.Text = text;
            TestHost.Get<Adx.Button>(panel, "buttonFind").PerformClick();
        }

        /// <summary>
        /// Spins while pumping Windows messages instead of sleeping, so work that the panel queues
        /// on the UI thread can run before the test asserts.
        /// </summary>
        private static void wait(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        [Fact]
        public void FocusingResultsAndSheetsNavigatesAndExcelEventsRebuildTheSearchInTree()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel panel = host.ShowForm().findPanel;
                findAll(panel, "apple");
                Table results = TestHost.Get<Table>(panel, "treeResults");
                // Result trees nest book, sheet and cell at levels 0, 1 and 2, so this picks the
                // single cell node under Book2, B2 holding APPLE; focusing it switches workbook
                // and selects the cell, with no wait needed.
                TestHost.Nodes(results).Single(n => n.Level == 2 && Equals(n.ParentNode.ParentNode.GetValue(0), "Book2")).Focused = true;
                Assert.Equal("Book2", host.Excel.ActiveWorkbook.Name);
                Assert.Equal("Sheet1!$B$2", selection(host));

                Table searchIn = TestHost.Get<Table>(panel, "treeSearchIn");
                // Unlike the result node above, these checks come only after pumping messages for
                // 800 ms.
                searchIn.FindNode(0, "Book1").FindNode(0, "Sheet2").Focused = true;
                wait(800);
                Assert.Equal("Book1", host.Excel.ActiveWorkbook.Name);
                Assert.Equal("Sheet2", ((Excel.Worksheet)host.Excel.ActiveSheet).Name);

                // Adding a workbook in Excel, and then a sheet to it, must add matching nodes to
                // the search-in tree with no action on the panel.
                Excel.Workbook book3 = host.Excel.Workbooks.Add();
                Assert.Equal("Sheet1", searchIn.FindNode(0, book3.Name).FindNode(0, "Sheet1").GetValue(0));
                book3.Sheets.Add();
                Assert.NotNull(searchIn.FindNode(0, book3.Name).FindNode(0, "Sheet2"));
                // The reverse direction: activating a sheet in Excel moves the search-in tree's
                // focused node to that sheet under its book.
                host.Book1.Activate();
                host.Sheet2.Activate();
                Assert.Equal("Sheet2", searchIn.FocusedNode.GetValue(0));
                Assert.Equal("Book1", searchIn.FocusedNode.ParentNode.GetValue(0));
            }
        }

        [Fact]
        public void InR1C1StyleResultsNameTheirCellsAndFocusingOneSelectsIt()
        {
            using (TestHost host = new TestHost())
            {
                // Set before the form opens, so the search runs while Excel is in R1C1 style.
                host.Excel.ReferenceStyle = Excel.XlReferenceStyle.xlR1C1;
                FindPanel panel = host.ShowForm().findPanel;
                findAll(panel, "apple");
                Table results = TestHost.Get<Table>(panel, "treeResults");
                // Results come in book, sheet, then row order and match case-insensitively (Apple
                // pie, APPLE). They include the hyperlink cell C3 and leave out B3, whose only
                // apple is in a comment.
                Assert.Equal("Book1/Sheet1/R1C1 Value apple; Book1/Sheet1/R1C3 Value Apple pie; Book1/Sheet1/R3C3 Value http://apple.example/; "
                    + "Book1/Sheet2/R1C1 Value apple; Book2/Sheet1/R2C2 Value APPLE", TestHost.Results(results));
                // R1C3 is cell C1; selection() still reads it in A1 form.
                TestHost.Nodes(results).Single(n => Equals(n.GetValue(0), "R1C3")).Focused = true;
                Assert.Equal("Sheet1!$C$1", selection(host));
            }
        }

        [Fact]
        public void TheRangeBoxSelectsTypedRangesAndCancelRestoresAlsoAfterTheFormIsReopened()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel panel = host.ShowForm().findPanel;
                // Choosing the selection scope enables the range box, whose button asks through
                // Excel's input box.
                panel.radioSelection.Checked = true;
                Assert.True(panel.textBoxRange.Enabled);
                // The input box is answered with a range; the panel selects it and shows the
                // address.
                Excel.Application.InputBoxAnswer = (prompt, start) => "$B$1:$C$2";
                panel.textBoxRange.PerformButtonClick();
                Assert.Equal("Sheet1!$B$1:$C$2", selection(host));
                Assert.Equal("$B$1:$C$2", panel.textBoxRange.Text);

                for (int round = 0; round < 2; round++)
                {
                    // Answering false makes any input box act as cancelled, so only the typed text
                    // and keys drive the selection.
                    Excel.Application.InputBoxAnswer = (prompt, start) => false;
                    // Entering the box records the current selection, $B$1:$C$2, which Escape
                    // restores after Return has selected the typed A3.
                    TestHost.Raise(panel.textBoxRange, "OnEnter", EventArgs.Empty);
                    panel.textBoxRange.Text = "A3";
                    TestHost.Raise(panel.textBoxRange, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    Assert.Equal("Sheet1!$A$3", selection(host));
                    TestHost.Raise(panel.textBoxRange, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                    Assert.Equal("Sheet1!$B$1:$C$2", selection(host));
                    Assert.Equal("$B$1:$C$2", panel.textBoxRange.Text);

                    // The second round runs the same checks on a freshly opened form, so the
                    // recorded range and the key handling must survive the close.
                    host.Manager.singleForm.Close();
                    panel = host.ShowForm().findPanel;
                }
            }
        }

        [Fact]
        public void OptionsSurviveClosingAndReopeningTheForm()
        {
            using (TestHost host = new TestHost())
            {
                FindForm form = host.ShowForm();
                FindPanel panel = form.findPanel;
                // A real search puts apple into the find history; pear is only typed, so after
                // reopening the history must still hold apple alone.
                findAll(panel, "apple");
                panel.comboBoxFind.Text = "pear";
                TestHost.Get<Adx.ComboBox>(panel, "comboBoxReplace").Text = "plum";
                // With Formula on and Value off, the location becomes FindLocation.Formula; the
                // entire-cell box is read back through FindLogic.MatchByte.
                TestHost.Get<Adx.CheckBox>(panel, "checkBoxFormula").Checked = true;
                TestHost.Get<Adx.CheckBox>(panel, "checkBoxValue").Checked = false;
                TestHost.Get<Adx.CheckBox>(panel, "checkBoxMatchCase").Checked = true;
                TestHost.Get<Adx.CheckBox>(panel, "checkBoxEntireCell").Checked = true;
                panel.radioSelectActive.Checked = true;
                // This radio selects the Ctrl+F shortcut, so after reopening the manager's
                // shortcut must be on with that text.
                TestHost.Get<Adx.RadioButton>(panel, "radioShotCutCF").Checked = true;
                form.Close();

                panel = host.ShowForm().findPanel;
                // The reopened form is a new instance, so every value checked below was carried
                // over rather than kept by one object.
                Assert.NotSame(form, host.Manager.singleForm);
                Assert.Equal("pear", panel.comboBoxFind.Text);
                Assert.Equal(new object[] { "apple" }, panel.comboBoxFind.Items);
                Assert.Equal("plum", TestHost.Get<Adx.ComboBox>(panel, "comboBoxReplace").Text);
                Assert.Equal(FindLocation.Formula, panel.FindLogic.FindLoc);
                Assert.True(panel.FindLogic.MatchCase);
                Assert.True(panel.FindLogic.MatchByte);
                Assert.True(panel.radioSelectActive.Checked);
                Assert.True(TestHost.Get<Adx.RadioButton>(panel, "radioShotCutCF").Checked);
                Assert.True(host.Manager.adxKeyboardShortcut.Enabled);
                Assert.Equal("Ctrl+F", host.Manager.adxKeyboardShortcut.ShortcutText);
            }
        }

        [Fact]
        public void ResultsExpandAndCollapseAndSearchInChecksFollowTheScope()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel panel = host.ShowForm().findPanel;
                findAll(panel, "apple");
                Table results = TestHost.Get<Table>(panel, "treeResults");
                // Collapse leaves no node expanded; expand must open every node that has children,
                // at book and sheet level alike.
                TestHost.Get<ContextMenuItem>(panel, "contextCollapseAll").PerformClick();
                Assert.DoesNotContain(TestHost.Nodes(results), n => n.Expanded);
                TestHost.Get<ContextMenuItem>(panel, "contextExpandAll").PerformClick();
                Assert.All(TestHost.Nodes(results).Where(n => n.HasChilds), n => Assert.True(n.Expanded));

                Table searchIn = TestHost.Get<Table>(panel, "treeSearchIn");
                // Lists the checked sheet nodes, level 1 of the search-in tree, as Book/Sheet in
                // tree order.
                Func<string> checkedSheets = () => string.Join(",", TestHost.Nodes(searchIn).Where(n => n.Level == 1 && n.Checked).Select(n => n.ParentNode.GetValue(0) + "/" + n.GetValue(0)));
                // By default every worksheet is checked, but the chart sheet Chart1 is not.
                Assert.Equal("Book1/Sheet1,Book1/Sheet2,Book2/Sheet1", checkedSheets());
                TestHost.Get<ContextMenuItem>(panel, "contextPopupUnselectAll").PerformClick();
                Assert.Equal("", checkedSheets());
                // Select all also checks Chart1, which the default left unchecked, so unchecking
                // Sheet2 leaves the chart in the list.
                TestHost.Get<ContextMenuItem>(panel, "contextPopupSelectAll").PerformClick();
                searchIn.FindNode(0, "Book1").FindNode(0, "Sheet2").Checked = false;
                Assert.Equal("Book1/Sheet1,Book1/Chart1,Book2/Sheet1", checkedSheets());

                // With the active-sheet scope only the active sheet stays checked; checking
                // another sheet is undone, while focusing another sheet moves the single check to
                // it.
                panel.radioSelectActive.Checked = true;
                Assert.Equal("Book1/Sheet1", checkedSheets());
                searchIn.FindNode(0, "Book2").FindNode(0, "Sheet1").Checked = true;
                Assert.Equal("Book1/Sheet1", checkedSheets());
                searchIn.FindNode(0, "Book1").FindNode(0, "Sheet2").Focused = true;
                Assert.Equal("Book1/Sheet2", checkedSheets());
            }
        }
    }
}
