/*
 * Drives the search form's find commands end to end, each test on a fresh TestHost. A test sets
 * the look-in boxes, options and scope through the panel's named controls, types a mask, and
 * compares the result list with the expected text. The result list arrives from TestHost.Results
 * as "Book/Sheet/Address LookIn Text" entries joined by "; ". Typing, Find all, Shift+Enter and
 * the context-menu items all go through the panel's own handlers. As the expectations show, the
 * data is: Book1/Sheet1 holds apple (A1), 1.5 (A2), =A2*2 (B2), a comment "apple note" on B3,
 * Apple pie (C1), cherry (C2) and a linked URL in C3; Sheet2 holds apple in A1; Book2's sheet
 * holds APPLE in B2.
 */
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.FindAndReplace;
using AddinExpress.AddIns.FindAndReplace.Localization;
using Xunit;
using Ax = AddinExpress.AddIns.AdxControls;

namespace FindAndReplace.Tests
{
    /// <summary>Find all, Find in selection and Find within results, through the search form.</summary>
    public class FindTests
    {
        /// <summary>
        /// The three cells whose whole text is apple in any case; entire-cell and wildcard searches
        /// that ignore case expect exactly these.
        /// </summary>
        private const string Apples = "Book1/Sheet1/$A$1 Value apple; Book1/Sheet2/$A$1 Value apple; Book2/Sheet1/$B$2 Value APPLE";

        /// <summary>
        /// Looks up a control of the panel by its field name through TestHost.Get, typed as T.
        /// </summary>
        private static T F<T>(FindPanel p, string name)
        {
            return TestHost.Get<T>(p, name);
        }

        private static void Check(FindPanel p, string box, bool on)
        {
            F<Ax.CheckBox>(p, box).Checked = on;
        }

        // Checks the boxes to keep before unchecking the others (none checked brings Value back).
        private static void LookIn(FindPanel p, params bool[] on)
        {
            // The boxes follow the order of the flags (value, formula, comment, hyperlink), so on
            // needs at least four entries.
            string[] boxes = { "checkBoxValue", "checkBoxFormula", "checkBoxComment", "checkBoxHyperlink" };
            // Two passes: i 0 to 3 checks each box whose flag is true, i 4 to 7 unchecks each box
            // whose flag is false. For (true, false, true, false), Value and Comment are checked
            // at i 0 and 2, then Formula and Hyperlink unchecked at i 5 and 7.
            for (int i = 0; i < 8; i++)
                if (on[i % 4] == i < 4)
                    Check(p, boxes[i % 4], i < 4);
        }

        private static string Results(FindPanel p)
        {
            return TestHost.Results(F<Ax.Table>(p, "treeResults"));
        }

        private static void Type(FindPanel p, string text)
        {
            // Clearing first leaves Messages.Shown holding only what the command after the typing
            // shows.
            Messages.Shown.Clear();
            F<Ax.ComboBox>(p, "comboBoxFind").Text = text;
        }

        // Types the text and clicks Find all.
        private static string Find(FindPanel p, string text)
        {
            Type(p, text);
            F<Ax.Button>(p, "buttonFind").PerformClick();
            return Results(p);
        }

        private static string Menu(FindPanel p, string item)
        {
            // Clicks a context-menu item, such as Find in selection or Find within results, and
            // reads the list that follows.
            F<Ax.ContextMenuItem>(p, item).PerformClick();
            return Results(p);
        }

        [Fact]
        public void FindAllSearchesEveryLookInOfEveryCheckedSheet()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                // With all four look-ins on, one cell can give two rows: C3 is listed for its text
                // under Value and for its link under Hyperlink. A1 gives only a Value row, so a
                // cell without a formula is not reported under Formula.
                LookIn(p, true, true, true, true);
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$1 Value Apple pie; Book1/Sheet1/$B$3 Comment apple note; "
                    + "Book1/Sheet1/$C$3 Value http://apple.example/; Book1/Sheet1/$C$3 Hyperlink http://apple.example/; "
                    + "Book1/Sheet2/$A$1 Value apple; Book2/Sheet1/$B$2 Value APPLE", Find(p, "apple"));
                // The Results tab caption gains the number of found entries, 7 here.
                Assert.Equal(ui.lblTabResults + ": 7", F<Ax.TabPage>(p, "tabPageResults").Text);
                Assert.Empty(Messages.Shown);
                // The search leaves iterative calculation off, as it found it.
                Assert.False(host.Excel.Iteration);
            }
        }

        [Fact]
        public void FindInSelectionByShiftEnterAndByTheMenu()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                // Only A1:B3 is selected, which leaves C1's Apple pie outside the search.
                TestHost.Cell(host.Sheet1, "A1:B3").Select();
                Type(p, "apple");
                // Shift+Enter in the find box searches the selection only, so A1 is the one apple
                // found.
                TestHost.Raise(F<Ax.ComboBox>(p, "comboBoxFind"), "OnKeyDown", new KeyEventArgs(Keys.Return | Keys.Shift));
                Assert.Equal("Book1/Sheet1/$A$1 Value apple", Results(p));

                // A new selection for the menu path; C2 is its only cell containing cherry.
                TestHost.Cell(host.Sheet1, "C1:C3").Select();
                Type(p, "cherry");
                Assert.Equal("Book1/Sheet1/$C$2 Value cherry", Menu(p, "contextFindInSelection"));
            }
        }

        [Fact]
        public void FindWithinResultsKeepsOnlyMatchingRows()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                // Value and Comment look-ins, so the first Find all also lists the B3 comment row.
                LookIn(p, true, false, true, false);
                Find(p, "apple");
                // PIE is not searched in the workbooks again: it filters the listed rows, ignoring
                // case, and Apple pie is the only listed text containing it.
                Type(p, "PIE");
                Assert.Equal("Book1/Sheet1/$C$1 Value Apple pie", Menu(p, "contextFindInResults"));

                // Match case, and rows of a look-in no longer checked go.
                Find(p, "apple");
                // Match case applies to the filter too: of the apple rows only Book2's APPLE
                // contains APPLE in that case.
                Check(p, "checkBoxMatchCase", true);
                Type(p, "APPLE");
                Assert.Equal("Book2/Sheet1/$B$2 Value APPLE", Menu(p, "contextFindInResults"));
                Check(p, "checkBoxMatchCase", false);
                // note matches only the B3 Comment row; once Comment is unchecked that row is
                // dropped and the filter leaves nothing.
                Find(p, "note");
                Check(p, "checkBoxComment", false);
                Assert.Equal("", Menu(p, "contextFindInResults"));
            }
        }

        [Fact]
        public void LookInMatchCaseEntireCellAndMessages()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                // An in-workbook link on Sheet2 B1 with an empty address; its Hyperlink row shows
                // the sub-address Sheet1!A1 as the found text.
                host.Sheet2.Hyperlinks.Add(TestHost.Cell(host.Sheet2, "B1"), "", "Sheet1!A1");
                LookIn(p, false, true, false, false);
                // Formula look-in alone, and case is ignored by default, so a2 matches =A2*2 in
                // B2.
                Assert.Equal("Book1/Sheet1/$B$2 Formula =A2*2", Find(p, "a2"));
                LookIn(p, false, false, false, true);
                // The C3 link does not contain sheet1!, so only the new B1 link is listed.
                Assert.Equal("Book1/Sheet2/$B$1 Hyperlink Sheet1!A1", Find(p, "sheet1!"));
                LookIn(p, false, false, true, false);
                Assert.Equal("Book1/Sheet1/$B$3 Comment apple note", Find(p, "NOTE"));
                Check(p, "checkBoxMatchCase", true);
                // With Match case on, NOTE no longer matches apple note; the not-found message
                // shows and the tab caption loses its count.
                Assert.Equal("", Find(p, "NOTE"));
                Assert.Equal(new[] { ui.msgNotFound }, Messages.Shown);
                Assert.Equal(ui.lblTabResults, F<Ax.TabPage>(p, "tabPageResults").Text);

                LookIn(p, true, false, false, false);
                // Match case with Value only: Apple occurs in C1 but not in A1's apple or Book2's
                // APPLE.
                Assert.Equal("Book1/Sheet1/$C$1 Value Apple pie", Find(p, "Apple"));
                Check(p, "checkBoxEntireCell", true);
                // Entire cell with Match case keeps only cells equal to apple, dropping Apple pie
                // and APPLE.
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet2/$A$1 Value apple", Find(p, "apple"));
                // A number cell is matched as a whole by the text 1.5.
                Assert.Equal("Book1/Sheet1/$A$2 Value 1.5", Find(p, "1.5"));
                // With decimals ignored, a number is still found by its value.
                new adxRegistry().NotIgnoringDecimals = false;
                Assert.Equal("Book1/Sheet1/$A$2 Value 1.5", Find(p, "1.5"));
                Check(p, "checkBoxMatchCase", false);
                // Match case off again: Entire cell now accepts apple in any case, giving the
                // three cells in Apples.
                Assert.Equal(Apples, Find(p, "apple"));
            }
        }

        [Fact]
        public void WildcardsAndAlternativesWithEntireCell()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                // Three extra Sheet2 cells for the wildcard cases: ab has an empty run between a
                // and b, a*b a literal star, and axb one other character.
                TestHost.Cell(host.Sheet2, "A2").Value2 = "ab";
                TestHost.Cell(host.Sheet2, "A3").Value2 = "a*b";
                TestHost.Cell(host.Sheet2, "A4").Value2 = "axb";
                // Without Entire cell the wildcards are plain text.
                Assert.Equal("Book1/Sheet2/$A$3 Value a*b", Find(p, "a*b"));

                Check(p, "checkBoxEntireCell", true);
                // ? stands for one character: apple and APPLE match a?ple, while Apple pie fails
                // as a whole cell.
                Assert.Equal(Apples, Find(p, "a?ple"));
                Assert.Equal("Book1/Sheet1/$C$1 Value Apple pie", Find(p, "*pie"));
                // ~ makes the next * literal, so a~*b matches only the cell holding a*b.
                Assert.Equal("Book1/Sheet2/$A$3 Value a*b", Find(p, "a~*b"));
                // ; separates alternatives: x* matches nothing, and the space before ch* does not
                // stop cherry from matching.
                Assert.Equal("Book1/Sheet1/$C$2 Value cherry", Find(p, "x*; ch*"));
                Check(p, "checkBoxMatchCase", true);
                // Match case with A* keeps the cells starting with a capital A; apple, ab and the
                // other lower-case cells drop out.
                Assert.Equal("Book1/Sheet1/$C$1 Value Apple pie; Book2/Sheet1/$B$2 Value APPLE", Find(p, "A*"));
                Check(p, "checkBoxMatchCase", false);

                // * matches an empty run too, and each alternative is tried on its own.
                Assert.Equal("Book1/Sheet2/$A$2 Value ab; Book1/Sheet2/$A$3 Value a*b; Book1/Sheet2/$A$4 Value axb", Find(p, "a*b"));
                string a = "Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$1 Value Apple pie; Book1/Sheet2/$A$1 Value apple; "
                    + "Book1/Sheet2/$A$2 Value ab; Book1/Sheet2/$A$3 Value a*b; Book1/Sheet2/$A$4 Value axb; Book2/Sheet1/$B$2 Value APPLE";
                // Seven cells start with a, and either order of the alternatives lists the same
                // rows.
                Assert.Equal(a, Find(p, "x*;a*"));
                Assert.Equal(a, Find(p, "a*;x*"));
            }
        }

        [Fact]
        public void ScopeCheckedSheetsActiveSheetAndSelection()
        {
            using (TestHost host = new TestHost())
            {
                FindPanel p = host.ShowForm().findPanel;
                Ax.Table tree = F<Ax.Table>(p, "treeSearchIn");
                // Unchecking the Book2 node of the search-in tree leaves its APPLE out of a search
                // over checked sheets.
                tree.FindNode(0, "Book2").Checked = false;
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$1 Value Apple pie; Book1/Sheet1/$C$3 Value http://apple.example/; "
                    + "Book1/Sheet2/$A$1 Value apple", Find(p, "apple"));

                // Active sheet scope: only Sheet1 rows, until Sheet2 is activated.
                p.radioSelectActive.Checked = true;
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$1 Value Apple pie; Book1/Sheet1/$C$3 Value http://apple.example/", Find(p, "apple"));
                host.Sheet2.Activate();
                Assert.Equal("Book1/Sheet2/$A$1 Value apple", Find(p, "apple"));

                host.Sheet1.Activate();
                // A two-area selection: e is found in A1 and C2 but not in C1, which lies outside
                // it.
                TestHost.Cell(host.Sheet1, "A1,C2").Select();
                p.radioSelection.Checked = true;
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$2 Value cherry", Find(p, "e"));

                p.radioSelectAll.Checked = true;
                // Back to all sheets with every tree node unchecked: the search shows
                // msgNothingChecked as its only message.
                tree.UncheckAllNodes();
                Find(p, "apple");
                Assert.Equal(new[] { ui.msgNothingChecked }, Messages.Shown);
            }
        }
    }
}
