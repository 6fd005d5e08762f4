/*
 * Tests replacing, editing, selecting and exporting from the search form's result list. Host
 * builds a fresh TestHost for each test, adding a formula in D1 and Aardvark in D2 of
 * Book1/Sheet1. Find then opens the form, toggles option boxes, runs Find all and shows the
 * Results tab. Result rows are picked by a key built from book, sheet, address and look-in, and
 * Highlight focuses and selects them as clicks would; Replace, Edit and Click then act on the
 * highlighted rows or on all rows. The checks read cells back through the interop objects, while
 * Messages.AutoAnswer and AutoCheck answer the message boxes for the user.
 */
using System.Linq;
using System.Windows.Forms;
using AddinExpress.AddIns.AdxControls;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.FindAndReplace;
using AddinExpress.AddIns.FindAndReplace.Localization;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace FindAndReplace.Tests
{
    public class ReplaceAndResultsTests
    {
        /// <summary>
        /// S1 is the row-key prefix for Book1/Sheet1 and S2 the key of Sheet2's only result row.
        /// Original and Pear give the cells Values reads, before any change and after every apple
        /// in any case becomes pear. Apple pie turns into pear pie, so the replacement is written
        /// as typed, not matched to the case of the text it replaces.
        /// </summary>
        private const string S1 = "Book1/Sheet1/$", S2 = "Book1/Sheet2/$A$1 Value", Formula = "=LEN(\"apple\")",
            Original = "apple,Banana,Apple pie,http://apple.example/,apple,APPLE", Pear = "pear,Banana,pear pie,http://pear.example/,pear,pear";

        // The harness's data, Book1/Sheet1!D1 a formula with "apple" (its value stays empty), D2 Aardvark.
        private static TestHost Host()
        {
            TestHost h = new TestHost();
            TestHost.Cell(h.Sheet1, "D1").Formula = Formula;
            TestHost.Cell(h.Sheet1, "D2").Value2 = "Aardvark";
            return h;
        }

        private static T G<T>(object o, string name)
        {
            return TestHost.Get<T>(o, name);
        }

        // Opens the form, flips the option boxes, finds the mask, shows the Results tab.
        private static FindPanel Find(TestHost h, string mask, params string[] flip)
        {
            FindPanel p = h.ShowForm().findPanel;
            foreach (string name in flip)
                G<System.Windows.Forms.CheckBox>(p, "checkBox" + name).Checked ^= true;
            p.comboBoxFind.Text = mask;
            Click(p, "buttonFind");
            // Drops the messages of the find itself, such as a not-found notice, so each test sees
            // only what its own commands show.
            Messages.Shown.Clear();
            G<System.Windows.Forms.TabControl>(p, "tabControl").SelectedTab = G<System.Windows.Forms.TabPage>(p, "tabPageResults");
            return p;
        }

        private static void Click(FindPanel p, string name)
        {
            object c = G<object>(p, name);
            // Invoked by reflection, so any named field whose type has a public parameterless
            // PerformClick can be clicked, buttons and menu items alike.
            c.GetType().GetMethod("PerformClick").Invoke(c, null);
        }

        private static Table Tree(FindPanel p)
        {
            return G<Table>(p, "treeResults");
        }

        // The row "Book/Sheet/Address Type".
        private static TableNode Row(FindPanel p, string key)
        {
            // Level-2 nodes are result rows under a sheet node under a book node; column 0 holds
            // the address and column 1 the look-in. Single throws unless exactly one row has the
            // key, e.g. "Book1/Sheet1/$C$1 Value".
            return TestHost.Nodes(Tree(p)).Single(n => n.Level == 2 && n.ParentNode.ParentNode.GetValue(0) + "/" + n.ParentNode.GetValue(0) + "/" + n.GetValue(0) + " " + n.GetValue(1) == key);
        }

        // A click, then Ctrl+clicks.
        private static void Highlight(FindPanel p, params string[] keys)
        {
            // keys needs at least one entry: the first row takes the focus and each further row is
            // added to the selection.
            Row(p, keys[0]).Focused = true;
            foreach (string key in keys.Skip(1))
                Row(p, key).Selected = true;
        }

        private static Control Replace(FindPanel p, string text, string button = null)
        {
            Control box = G<Control>(p, "comboBoxReplace");
            box.Text = text;
            if (button != null)
                Click(p, button);
            // Returned so a test can raise key presses on the box; with no button, nothing is
            // replaced yet.
            return box;
        }

        // Opens the editor on the row's value, types the text and presses Enter.
        private static TextBox Edit(FindPanel p, TableNode node, string text)
        {
            // Opens the editor on the results column; for a row that cannot be edited the editor
            // stays hidden and nothing is typed.
            Tree(p).ShowEditor(node, G<TableColumn>(p, "tableColumnResults"));
            // Single expects the tree to hold exactly one TextBox, the editor.
            TextBox editor = Tree(p).Controls.OfType<TextBox>().Single();
            if (editor.Visible)
            {
                editor.Text = text;
                TestHost.Raise(editor, "OnKeyDown", new KeyEventArgs(Keys.Return));
            }
            // Returned so a test can check whether the editor opened.
            return editor;
        }

        private static object V(object sheet, string address)
        {
            return TestHost.Cell(sheet, address).Value2;
        }

        // Sheet1's A1, B1, C1, C3, Sheet2's A1 and Book2's B2.
        private static string Values(TestHost h)
        {
            // A null cell becomes an empty field in the joined text.
            return string.Join(",", new[] { "A1", "B1", "C1", "C3" }.Select(a => V(h.Sheet1, a))) + "," + V(h.Sheet2, "A1") + "," + V(h.Book2.Sheets[1], "B2");
        }

        // D1 formula, B3 comment, C3 hyperlink of Book1/Sheet1.
        private static string[] Others(TestHost h)
        {
            return new[] { (string)TestHost.Cell(h.Sheet1, "D1").Formula, TestHost.Cell(h.Sheet1, "B3").Comment.Text(), TestHost.Cell(h.Sheet1, "C3").Hyperlinks[1].Address };
        }

        private static string Selection(TestHost h)
        {
            // Shows where Excel's selection ended up, e.g. "Book2/Sheet1!$B$2,$D$4"; the active
            // workbook and sheet show which sheet the command selected on.
            return h.Excel.ActiveWorkbook.Name + "/" + ((Excel.Worksheet)h.Excel.ActiveSheet).Name + "!" + ((Excel.Range)h.Excel.Selection).get_Address();
        }

        private static string Exported(TestHost h)
        {
            // Each export is expected to leave its new workbook active, so the first sheet of the
            // active workbook holds the copied entries.
            Excel.Range used = ((Excel.Worksheet)h.Excel.ActiveWorkbook.Worksheets[1]).UsedRange;
            // The used range's address, then its rows joined by ; and its cells by , so empty
            // cells come out as empty fields, as in ",,".
            return used.get_Address() + " " + string.Join(";", Enumerable.Range(1, used.Rows.Count).Select(r =>
                string.Join(",", Enumerable.Range(1, used.Columns.Count).Select(c => ((Excel.Range)used[r, c]).Value2))));
        }

        [Fact]
        public void ReplaceChangesTheHighlightedResultOnly()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                // Only the C1 row is highlighted, so only Apple pie changes, to pear pie; A1 and
                // the other apple cells keep their text.
                Highlight(p, S1 + "C$1 Value");
                Replace(p, "pear", "buttonReplace");
                Assert.Equal(Original.Replace("Apple pie", "pear pie"), Values(h));
                // Column 2 of the row is refreshed with the new cell text.
                Assert.Equal("pear pie", Row(p, S1 + "C$1 Value").GetValue(2));
                // The undo warning is shown once, before the change.
                Assert.Equal(new[] { messages.msgUndoWarning }, Messages.Shown);
                // After replacing, the focus moves on to the next result row: C3 after C1.
                Assert.Equal("$C$3", Tree(p).FocusedNode.GetValue(0));
            }
        }

        [Fact]
        public void ShiftEnterReplacesAllInValuesFormulasCommentsAndHyperlinks()
        {
            using (TestHost h = Host())
            {
                // Formula, Comment and Hyperlink are switched on beside the default Value look-in.
                FindPanel p = Find(h, "apple", "Formula", "Comment", "Hyperlink");
                // Shift+Enter in the replace box replaces in all result rows, highlighted or not.
                TestHost.Raise(Replace(p, "pear"), "OnKeyDown", new KeyEventArgs(Keys.Return | Keys.Shift));
                Assert.Equal(Pear, Values(h));
                Assert.Equal(new[] { "=LEN(\"pear\")", "pear note", "http://pear.example/" }, Others(h));
                // Column 2 of every level-2 row now shows the replaced text.
                Assert.Equal("pear,pear pie,http://pear.example/,pear note,=LEN(\"pear\"),http://pear.example/,pear,pear",
                    string.Join(",", TestHost.Nodes(Tree(p)).Where(n => n.Level == 2).Select(n => n.GetValue(2))));
            }
        }

        [Fact]
        public void EnterReplacesInHighlightedFormulaCommentAndHyperlinkRows()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple", "Formula", "Comment", "Hyperlink");
                Highlight(p, S1 + "D$1 Formula", S1 + "B$3 Comment", S1 + "C$3 Hyperlink");
                TestHost.Raise(Replace(p, "pear"), "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal(new[] { "=LEN(\"pear\")", "pear note", "http://pear.example/" }, Others(h));
                Assert.Equal(Original, Values(h));
            }
        }

        [Fact]
        public void UndoWarningCancelsAndDoNotShowAgainStopsAsking()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                // Cancel at the undo warning aborts the replace, so every cell keeps its original
                // text.
                Messages.AutoAnswer = text => DialogResult.Cancel;
                Replace(p, "pear", "buttonReplace");
                Assert.Equal(Original, Values(h));
                Messages.AutoAnswer = text => DialogResult.OK;
                // OK with the do-not-show-again box ticked; with no row clicked, this Replace
                // changes A1.
                Messages.AutoCheck = true;
                Click(p, "buttonReplace");
                Assert.Equal("pear", V(h.Sheet1, "A1"));
                // The warning is no longer shown, so the Cancel answer is never used and Replace
                // all changes every remaining cell; Shown holds only the two earlier warnings.
                Messages.AutoAnswer = text => DialogResult.Cancel;
                Click(p, "buttonReplaceAll");
                Assert.Equal(new[] { messages.msgUndoWarning, messages.msgUndoWarning }, Messages.Shown);
                Assert.Equal(Pear, Values(h));
            }
        }

        [Fact]
        public void NothingToReplaceSaysNotFoundWithTheFormHidden()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "kiwi");
                bool hidden = false;
                // Records, at the moment the message is up, whether the form is hidden.
                Messages.AutoAnswer = text => { hidden = !h.Manager.singleForm.Visible; return DialogResult.OK; };
                // kiwi gave no results, so replacing shows msgNotFound, and no undo warning, while
                // the form is hidden.
                Replace(p, "pear", "buttonReplace");
                Assert.True(hidden);
                Click(p, "buttonReplaceAll");
                Assert.Equal(new[] { ui.msgNotFound, ui.msgNotFound }, Messages.Shown);
                // The form is visible again after the message, and no cell changed.
                Assert.True(h.Manager.singleForm.Visible);
                Assert.Equal(Original, Values(h));
            }
        }

        [Fact]
        public void ProtectedCellsAreReportedAndLeftUnchanged()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                // Sheet2 is protected only after the search, so its row is still listed.
                h.Sheet2.Protect();
                Highlight(p, S2);
                Replace(p, "pear", "buttonReplace");
                // The warning comes before the attempt, and the single-row replace then reports
                // msgProtectedCell.
                Assert.Equal(new[] { messages.msgUndoWarning, messages.msgProtectedCell }, Messages.Shown);
                Messages.Shown.Clear();
                Click(p, "buttonReplaceAll");
                // Replace all reports the plural msgProtectedCells.
                Assert.Equal(new[] { messages.msgUndoWarning, messages.msgProtectedCells }, Messages.Shown);
                // Replace all stops at the first protected cell.
                Assert.Equal("pear,Banana,pear pie,http://pear.example/,apple,APPLE", Values(h));
            }
            using (TestHost h = Host())
            {
                // Comment and Hyperlink on and Value toggled off, so only the B3 comment and C3
                // link rows are found, both on the now protected Sheet1. The message counts those
                // 2 unchanged entries, and D1's formula is untouched because Formula stays off.
                FindPanel p = Find(h, "apple", "Comment", "Hyperlink", "Value");
                h.Sheet1.Protect();
                Replace(p, "pear", "buttonReplaceAll");
                Assert.Equal(new[] { messages.msgUndoWarning, string.Format(messages.msgNotValueChangedFormat, 2) }, Messages.Shown);
                Assert.Equal(new[] { Formula, "apple note", "http://apple.example/" }, Others(h));
            }
        }

        /// <summary>
        /// Runs Find all and Replace all on a fresh host, so each call starts from Original.
        /// </summary>
        private static string ReplaceAll(string mask, params string[] flip)
        {
            using (TestHost h = Host())
            {
                Replace(Find(h, mask, flip), "pear", "buttonReplaceAll");
                return Values(h);
            }
        }

        [Fact]
        public void ReplaceAllFollowsMatchCaseAndEntireCell()
        {
            Assert.Equal(Pear, ReplaceAll("apple"));
            // Match case: only lower-case apple is replaced, inside the URL too, while Apple pie
            // and APPLE stay.
            Assert.Equal("pear,Banana,Apple pie,http://pear.example/,pear,APPLE", ReplaceAll("apple", "MatchCase"));
            // Entire cell: only cells equal to apple in any case change; Apple pie and the URL,
            // which merely contain it, stay.
            Assert.Equal("pear,Banana,Apple pie,http://apple.example/,pear,pear", ReplaceAll("apple", "EntireCell"));
            // Both options: only Book2's APPLE equals APPLE exactly.
            Assert.Equal("apple,Banana,Apple pie,http://apple.example/,apple,pear", ReplaceAll("APPLE", "MatchCase", "EntireCell"));
            // With Entire cell, a wildcard match replaces the whole cell, so Apple pie becomes
            // pear, not pear pie; the URL starts with h and does not match app*.
            Assert.Equal("pear,Banana,pear,http://apple.example/,pear,pear", ReplaceAll("app*", "EntireCell"));
        }

        /// <summary>
        /// Replaces in the highlighted D2 row only, on a fresh host, and returns D2's new content;
        /// Aardvark holds a capital A and lower-case a's.
        /// </summary>
        private static object ReplaceOne(string mask, params string[] flip)
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, mask, flip);
                Highlight(p, S1 + "D$2 Value");
                Replace(p, "o", "buttonReplace");
                return V(h.Sheet1, "D2");
            }
        }

        [Fact]
        public void ReplaceHighlightedFollowsMatchCaseAndEntireCell()
        {
            // Each a or A in Aardvark is replaced, giving oordvork.
            Assert.Equal("oordvork", ReplaceOne("a"));
            // Match case leaves the leading capital A.
            Assert.Equal("Aordvork", ReplaceOne("a", "MatchCase"));
            // a*k matches all of Aardvark as an entire cell, ignoring case, so the whole cell
            // becomes o.
            Assert.Equal("o", ReplaceOne("a*k", "EntireCell"));
        }

        [Fact]
        public void EditingAResultValueChangesTheCell()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                // The typed text replaces C1's whole content, and A1, another apple row, is left
                // alone.
                Edit(p, Row(p, S1 + "C$1 Value"), "Pear tart");
                Assert.Equal(new object[] { "apple", "Pear tart" }, new[] { V(h.Sheet1, "A1"), V(h.Sheet1, "C1") });
            }
        }

        [Fact]
        public void EditingChangesFormulaCommentHyperlinkInTheRowsWorkbookButNotSheetRows()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple", "Formula", "Comment", "Hyperlink");
                // Formula, comment and link rows each write back to their own part of the cell.
                Edit(p, Row(p, S1 + "D$1 Formula"), "=LEN(\"kiwi\")");
                Edit(p, Row(p, S1 + "B$3 Comment"), "kiwi note");
                Edit(p, Row(p, S1 + "C$3 Hyperlink"), "http://kiwi.example/");
                Assert.Equal(new[] { "=LEN(\"kiwi\")", "kiwi note", "http://kiwi.example/" }, Others(h));
                TableNode sheet = Row(p, S2).ParentNode;
                // A level-1 row names a sheet; its editor does not open, so nothing is typed.
                Assert.False(Edit(p, sheet, "Sheet9").Visible);
                // The user moves to another workbook in Excel while the row stays focused.
                TableNode b2 = Row(p, "Book2/Sheet1/$B$2 Value");
                b2.Focused = true;
                h.Book1.Activate();
                // The edit goes to the row's own workbook: Book2 B2 becomes kiwi, while B2 of the
                // now active Book1/Sheet1 keeps =A2*2.
                Edit(p, b2, "kiwi");
                Assert.Equal("kiwi", V(h.Book2.Sheets[1], "B2"));
                Assert.Equal("=A2*2", TestHost.Cell(h.Sheet1, "B2").Formula);
            }
        }

        [Fact]
        public void SelectSelectsAllFoundCellsOfTheLastSheet()
        {
            using (TestHost h = Host())
            {
                // A second match on Book2's sheet, so the last sheet in the results has two found
                // cells.
                TestHost.Cell(h.Book2.Sheets[1], "D4").Value2 = "apple tart";
                FindPanel p = Find(h, "apple");
                Click(p, "buttonSelect");
                // Select leaves the selection on the last sheet in the results, covering both its
                // found cells.
                Assert.Equal("Book2/Sheet1!$B$2,$D$4", Selection(h));
            }
        }

        [Fact]
        public void SelectRowsColumnsAndHighlightedFromTheMenus()
        {
            using (TestHost h = Host())
            {
                TestHost.Cell(h.Book2.Sheets[1], "D4").Value2 = "apple tart";
                FindPanel p = Find(h, "apple");
                Click(p, "contextSelectAllRows");
                // Selecting all rows also uses the last sheet only: rows 2 and 4, for B2 and D4.
                Assert.Equal("Book2/Sheet1!$2:$2,$4:$4", Selection(h));
                Click(p, "contextSelectColumns");
                // Columns B and D of the same cells.
                Assert.Equal("Book2/Sheet1!$B:$B,$D:$D", Selection(h));
                Highlight(p, S1 + "A$1 Value", S1 + "C$3 Value");
                Click(p, "contextSelectSelected");
                // Both highlighted rows are on Book1/Sheet1, so that sheet is activated and A1 and
                // C3 are selected.
                Assert.Equal("Book1/Sheet1!$A$1,$C$3", Selection(h));
                Click(p, "contextSelectRowsHighlighted");
                Assert.Equal("Book1/Sheet1!$1:$1,$3:$3", Selection(h));
                Highlight(p, S1 + "C$1 Value", S2);
                // The highlighted rows lie on two sheets, and only the one on the later sheet,
                // Sheet2 A1, is selected.
                Click(p, "contextSelectHighlighted");
                Assert.Equal("Book1/Sheet2!$A$1", Selection(h));
            }
        }

        [Fact]
        public void ExportCopiesAllFoundEntriesToANewWorkbook()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                Click(p, "buttonExport");
                // One line per result, with book, sheet, address, look-in and text in columns A to
                // E and no header, so five results fill $A$1:$E$5. D1's row is absent with Formula
                // off.
                Assert.Equal("$A$1:$E$5 Book1,Sheet1,$A$1,Value,apple;Book1,Sheet1,$C$1,Value,Apple pie;Book1,Sheet1,$C$3,Value,http://apple.example/;"
                    + "Book1,Sheet2,$A$1,Value,apple;Book2,Sheet1,$B$2,Value,APPLE", Exported(h));
            }
        }

        [Fact]
        public void ExportRowsColumnsAndHighlightedFromTheMenus()
        {
            using (TestHost h = Host())
            {
                FindPanel p = Find(h, "apple");
                Click(p, "contextExportRows");
                // Whole rows of the found cells, each sheet row once, stacked: Sheet1 row 1
                // (shared by A1 and C1) and row 3, Sheet2 row 1, then Book2 row 2. The block is
                // four columns wide because Sheet1's row 1 reaches D1, whose value is empty.
                Assert.Equal("$A$1:$D$4 apple,Banana,Apple pie,;,,http://apple.example/,;apple,,,;,APPLE,,", Exported(h));
                Click(p, "contextExportColumnsAll");
                // Whole found columns side by side: Sheet1 A and C, Sheet2 A, then Book2 B, three
                // rows deep.
                Assert.Equal("$A$1:$D$3 apple,Apple pie,apple,;1.5,cherry,,APPLE;,http://apple.example/,,", Exported(h));
                Highlight(p, S1 + "A$1 Value", S1 + "C$1 Value");
                Click(p, "contextExportHLColumns");
                // Only the columns of the highlighted A1 and C1 rows.
                Assert.Equal("$A$1:$B$3 apple,Apple pie;1.5,cherry;,http://apple.example/", Exported(h));
                Highlight(p, S2);
                Click(p, "contextExportHighlighted");
                // A single highlighted row exports just its own entry line.
                Assert.Equal("$A$1:$E$1 Book1,Sheet2,$A$1,Value,apple", Exported(h));
            }
            using (TestHost h = Host())
            {
                // Formula on and Value toggled off, so B2's formula row is the only match for A2,
                // and its formula text is exported.
                Click(Find(h, "A2", "Formula", "Value"), "buttonExport");
                Assert.Equal("$A$1:$E$1 Book1,Sheet1,$B$2,Formula,=A2*2", Exported(h));
            }
        }
    }
}
