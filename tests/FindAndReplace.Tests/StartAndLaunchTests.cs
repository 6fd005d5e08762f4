/*
 * Checks the add-in from Connect to Disconnect: the shortcut restored from saved options, the
 * version warning, the ribbon tab and the split button that a suite's box receives. It also covers
 * how a launch records its scope in the manager's inRibbon and hands it to the form or to the
 * Excel 14 task pane, the launch checks with their messages, cell editing and the task pane's own
 * handling. No message box appears; Messages.Shown records the texts, and Expect compares and
 * clears that list so each check sees only what the last action showed. A click that passes every
 * check ends in the refusal text and leaves no form open, so tests open one afterwards through
 * TestHost.ShowForm or ShowTaskPane.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Table = AddinExpress.AddIns.AdxControls.Table;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.FindAndReplace;
using AddinExpress.AddIns.XL;
using AddinExpress.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace FindAndReplace.Tests
{
    /// <summary>Start and shutdown, the ribbon, the launch of the search UI, cell edit and the task pane.</summary>
    public class StartAndLaunchTests
    {
        /// <summary>
        /// Taken by reflection from a private static field, so assertions compare the exact text
        /// without repeating it here.
        /// </summary>
        private static readonly string Refusal = (string)typeof(AdxThreadInfoCheck).GetField("RefusalText", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>
        /// Built from the add-in assembly's own version, so it matches whatever version is built.
        /// </summary>
        private static readonly string VersionWarning = "Find and Replace " + typeof(AddinModule).Assembly.GetName().Version + " does not support this version of Excel.";
        /// <summary>
        /// The default shortcut; ProcessKey is fed this combination to launch as the keyboard
        /// would.
        /// </summary>
        private const Keys CtrlAltF = Keys.Control | Keys.Alt | Keys.F;

        [Fact]
        public void Start_RestoresDefaultShortcut_ShutdownReleasesHookAndForm()
        {
            using (TestHost host = new TestHost())
            {
                AddinManager manager = host.Manager;
                // Connect hands the host's application to the shared Excel helper, and with the
                // options cleared the shortcut starts on with its default text.
                Assert.Same(host.Excel, adxExcelUtils.ExcelApp);
                Assert.True(manager.adxKeyboardShortcut.Enabled);
                Assert.Equal("Ctrl+Alt+F", manager.adxKeyboardShortcut.ShortcutText);
                Assert.Empty(Messages.Shown);

                FindForm form = host.ShowForm();
                form.findPanel.comboBoxFind.Text = "kiwi";
                // Disconnect removes the message hook, disposes the open form and clears the
                // manager's reference; the typed find text is saved even though no search ran.
                host.Module.Disconnect();
                Assert.Null(TestHost.Get<object>(manager, "messageHook"));
                Assert.Null(manager.singleForm);
                Assert.True(form.IsDisposed);
                Assert.Equal("kiwi", new adxRegistry().edFindText);
            }
        }

        [Fact]
        public void Start_SavedShortcut_UnknownVersionWarnsOnlyUnderUserControl()
        {
            using (TestHost host = new TestHost())
            {
                // A saved value of 0 leaves the shortcut off and 1 turns it on, with Ctrl+F as its
                // text.
                Assert.Equal(new[] { false, true }, new[] { 0, 1 }.Select(saved => Restart(host, saved)));
                Assert.Equal("Ctrl+F", host.Manager.adxKeyboardShortcut.ShortcutText);
                // An unknown version changes nothing while Excel is not under user control; under
                // user control it shows the warning and leaves the shortcut off despite the saved
                // 1.
                host.Excel.Version = "99.0";
                host.Excel.UserControl = false;
                Assert.True(Restart(host, 1));
                Assert.Empty(Messages.Shown);
                host.Excel.UserControl = true;
                Assert.False(Restart(host, 1));
                Assert.Equal(new[] { VersionWarning }, Messages.Shown);
            }
        }

        [Fact]
        public void Ribbon_TabGroupButton_SuiteBoxMenuRecordsScope()
        {
            using (TestHost host = new TestHost())
            {
                Assert.Equal("TabIxnenexToolbox_GroupSearch", Tab(host).Controls.Single().Id);
                Assert.Equal("TabIxnenexToolbox_GroupSearch_ButtonOnAllOpenWorkbooks", Tab(host).Controls[0].Controls.Single().Id);

                ADXRibbonSplitButton split = SuiteBox(host);
                Assert.Equal("TabIxnenexTools_GroupSearch_ButtonFindAndReplace", split.Id);
                Assert.Equal("TabIxnenexTools_GroupSearch_MenuFind", split.Controls.Single().Id);
                Assert.Equal(new[] { "ButtonFindAllSheets", "ButtonFindSelection", "ButtonFindActiveSheet" },
                    split.Controls[0].Controls.Select(c => c.Id.Replace("TabIxnenexTools_GroupSearch_MenuFind_", "")));
                // Menu item i stores i + 1 in inRibbon: 1 for all sheets, 2 for selection and 3
                // for the active sheet; the split's main part stores 0.
                for (int i = 0; i < 3; i++)
                {
                    Item(split, i).PerformClick();
                    Assert.Equal(i + 1, host.Manager.inRibbon);
                }
                split.PerformClick();
                Assert.Equal(0, host.Manager.inRibbon);
                // Each of the four clicks shows the refusal text twice, giving eight.
                Assert.Equal(Enumerable.Repeat(Refusal, 8), Messages.Shown);
            }
        }

        [Fact]
        public void Ribbon_ButtonsFollowSheetAndWindow_BoxBuiltOnce()
        {
            using (TestHost host = new TestHost())
            {
                ADXRibbonButton button = GroupButton(host);
                ADXRibbonSplitButton split = SuiteBox(host);
                // One digit per control, 1 when enabled: group button, split button, menu and its
                // three items.
                Func<string> state = () => string.Join(",", new[] { button, split, split.Controls[0], Item(split, 0), Item(split, 1), Item(split, 2) }.Select(c => c.Enabled ? 1 : 0));
                // While a chart sheet is active nothing is enabled; a worksheet enables
                // everything, and minimizing the book's window disables it again.
                Excel.Chart chart = (Excel.Chart)host.Book1.Charts[1];
                chart.Activate();
                Assert.Equal("0,0,0,0,0,0", state());
                host.Sheet2.Activate();
                Assert.Equal("1,1,1,1,1,1", state());
                host.Book1.Windows[1].WindowState = Excel.XlWindowState.xlMinimized;
                Assert.Equal("0,0,0,0,0,0", state());
                host.Book1.Windows[1].WindowState = Excel.XlWindowState.xlNormal;
                Assert.Equal("1,1,1,1,1,1", state());
                // State follows the active workbook: Book2 shows a worksheet, and going back to
                // Book1 brings its chart sheet back.
                chart.Activate();
                host.Book2.Activate();
                Assert.Equal("1,1,1,1,1,1", state());
                host.Book1.Activate();
                Assert.Equal("0,0,0,0,0,0", state());

                // SuiteBox above already filled one box; a later request for the same id through
                // the shared manager, or for another id through a new manager, must leave the box
                // empty.
                ADXRibbonBox again = new ADXRibbonBox(null) { Id = "TabIxnenexTools_GroupSearch_Box1" };
                host.Manager.GetRibbonBox(again);
                ADXRibbonBox other = new ADXRibbonBox(null) { Id = "TabIxnenexTools_GroupSearch_Box2" };
                new AddinManager(host.Module).GetRibbonBox(other);
                Assert.Empty(again.Controls);
                Assert.Empty(other.Controls);
            }
        }

        [Fact]
        public void Launch_MenuScopeReachesForm_RefusalClosesOpenForm()
        {
            using (TestHost host = new TestHost())
            {
                ADXRibbonSplitButton split = SuiteBox(host);
                // The all-sheets item gives two refusals and no form, yet the form opened
                // afterwards starts with the scope that the click stored.
                Item(split, 0).PerformClick();
                Assert.Equal(new[] { Refusal, Refusal }, Messages.Shown);
                Assert.Null(host.Manager.singleForm);
                FindForm form = host.ShowForm();
                Assert.True(form.findPanel.radioSelectAll.Checked);

                // A menu click while the form is open disposes it; each reopened form shows the
                // scope of the latest item.
                Item(split, 1).PerformClick();
                Assert.True(form.IsDisposed);
                Assert.Null(host.Manager.singleForm);
                Assert.True(host.ShowForm().findPanel.radioSelection.Checked);
                Item(split, 2).PerformClick();
                Assert.True(host.ShowForm().findPanel.radioSelectActive.Checked);
                // The plain split click stores 0, and the form keeps the active-sheet scope chosen
                // before it.
                split.PerformClick();
                Assert.True(host.ShowForm().findPanel.radioSelectActive.Checked);
            }
        }

        [Fact]
        public void Launch_ChecksStopClickAndShortcutWithTheirMessage()
        {
            using (TestHost host = new TestHost())
            {
                ADXRibbonButton button = GroupButton(host);
                ADXKeyboardShortcut key = host.Manager.adxKeyboardShortcut;
                // Cell editing shows its message alone, with no refusal, and inRibbon reads -1
                // after the blocked click.
                host.Excel.BeginCellEdit();
                button.PerformClick();
                host.Excel.EndCellEdit();
                Expect(LaunchConditions.MsgCellEditing);
                Assert.Equal(-1, host.Manager.inRibbon);

                ((Excel.Chart)host.Book1.Charts[1]).Activate();
                // ProcessKey returns true, handling the key, even when the launch stops.
                Assert.True(key.ProcessKey(CtrlAltF));
                Expect(LaunchConditions.MsgNoWorksheet);
                host.Sheet1.Activate();
                // A protected sheet stops the launch only after the refusal text has been shown,
                // unlike the checks before it.
                host.Sheet1.Protect();
                button.PerformClick();
                Expect(Refusal, LaunchConditions.MsgSheetProtected);
                host.Sheet1.Unprotect();
                // An unknown version shows only the warning; with UserControl off, the click shows
                // only the refusal.
                host.Excel.Version = "99.0";
                Assert.True(key.ProcessKey(CtrlAltF));
                Expect(VersionWarning);
                host.Excel.Version = "16.0";
                host.Excel.UserControl = false;
                button.PerformClick();
                Expect(Refusal);
                host.Excel.UserControl = true;

                // Once every condition holds, the shortcut launch stores 3 in inRibbon and ends in
                // one refusal, leaving no form.
                Assert.True(key.ProcessKey(CtrlAltF));
                Expect(Refusal);
                Assert.Equal(3, host.Manager.inRibbon);
                Assert.Null(host.Manager.singleForm);
            }
        }

        [Fact]
        public void Launch_Version14_PaneGetsScope_RefusalHidesPane()
        {
            // With version 14.0 the scope goes to the task pane, which a click that ends in the
            // refusals does not create.
            using (TestHost host = new TestHost("14.0"))
            {
                ADXRibbonSplitButton split = SuiteBox(host);
                Item(split, 2).PerformClick();
                Expect(Refusal, Refusal);
                Assert.Null(host.Manager.TaskPaneItem.TaskPaneInstance);
                FindTaskPane pane = host.ShowTaskPane();
                Assert.True(pane.findPanel.radioSelectActive.Checked);

                // A menu click hides a shown pane, and the reopened pane takes the new scope.
                Item(split, 1).PerformClick();
                Assert.False(pane.IsPaneShown);
                Assert.True(host.ShowTaskPane().findPanel.radioSelection.Checked);
                // The shortcut stores 0 here and hides the pane, yet the pane keeps the selection
                // scope from the earlier menu click.
                Assert.True(host.Manager.adxKeyboardShortcut.ProcessKey(CtrlAltF));
                Assert.Equal(0, host.Manager.inRibbon);
                Assert.False(pane.IsPaneShown);
                Assert.True(host.ShowTaskPane().findPanel.radioSelection.Checked);
            }
        }

        [Fact]
        public void CellEdit_DisablesFormWhileEditing_AlsoAfterReopen()
        {
            using (TestHost host = new TestHost())
            {
                // The second pass repeats everything on a new form, so the cell-edit handling must
                // also hold after reopening.
                for (int i = 0; i < 2; i++)
                {
                    FindForm form = host.ShowForm();
                    host.Excel.BeginCellEdit();
                    Assert.False(form.findPanel.Enabled);
                    host.Excel.EndCellEdit();
                    Assert.True(form.findPanel.Enabled);
                    form.Close();
                }
            }
        }

        [Fact]
        public void CellEdit_Version14_DisablesTaskPaneWhileEditing()
        {
            using (TestHost host = new TestHost("14.0"))
            {
                // In Excel 14 the same cell-edit handling applies to the task pane's panel.
                FindTaskPane pane = host.ShowTaskPane();
                host.Excel.BeginCellEdit();
                Assert.False(pane.findPanel.Enabled);
                host.Excel.EndCellEdit();
                Assert.True(pane.findPanel.Enabled);
            }
        }

        [Fact]
        public void TaskPane_LoadsSettingsOnShow_CloseClearsResultsAndSaves()
        {
            using (TestHost host = new TestHost("14.0"))
            {
                // The options are written before the pane is shown, so the checks prove the pane
                // reads them on show.
                adxRegistry reg = new adxRegistry();
                reg.edFindText = "apple";
                reg.chMatchCase = true;
                reg.rbSelectAll = false;
                reg.rbSelectActive = true;
                FindPanel panel = host.ShowTaskPane().findPanel;
                Assert.Equal("apple", panel.comboBoxFind.Text);
                Assert.True(TestHost.Get<CheckBox>(panel, "checkBoxMatchCase").Checked);
                Assert.True(panel.radioSelectActive.Checked);

                // Match case and the active-sheet scope narrow apple to A1 and the hyperlink in
                // C3, dropping Apple pie, Sheet2 and Book2; addresses are in A1 style.
                TestHost.Get<Button>(panel, "buttonFind").PerformClick();
                Table results = TestHost.Get<Table>(panel, "treeResults");
                Assert.Equal("Book1/Sheet1/$A$1 Value apple; Book1/Sheet1/$C$3 Value http://apple.example/", TestHost.Results(results));
                panel.comboBoxFind.Text = "pie";
                ((FindTaskPane)panel.Parent).ClickCloseButton();
                Assert.Empty(TestHost.Nodes(results));
                Assert.Equal("Search Results", TestHost.Get<TabPage>(panel, "tabPageResults").Text);
                Assert.False(((FindTaskPane)panel.Parent).IsPaneShown);
                Assert.Equal("pie", reg.edFindText);
            }
        }

        [Fact]
        public void TaskPane_SplitterMinimum_F1Help_WheelSwallowed_HiddenOnChart()
        {
            using (TestHost host = new TestHost("14.0"))
            {
                FindTaskPane pane = host.ShowTaskPane();
                // Starting from 300, the cases fit one rule: widening is accepted, narrowing only
                // down to 350, and a rejected move leaves the width unchanged.
                pane.Width = 300;
                Assert.True(pane.MoveSplitter(320));
                Assert.False(pane.MoveSplitter(250));
                Assert.Equal(320, pane.Width);
                Assert.True(pane.MoveSplitter(400));
                Assert.False(pane.MoveSplitter(349));
                Assert.True(pane.MoveSplitter(350));
                Assert.Equal(350, pane.Width);

                Control box = pane.findPanel.comboBoxFind;
                // 0x100 is the Win32 key-down message; F1 in the find box is handled before normal
                // processing and opens the help page for office 2010 when Excel reports version
                // 14.
                Message f1 = Message.Create(box.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
                Assert.True(box.PreProcessMessage(ref f1));
                Assert.Equal("find-and-replace.html?office=2010", adxHtmlHelp.LastShownUrl);

                int wheels = 0;
                pane.MouseWheel += (sender, e) => wheels++;
                // 0x020A is the Win32 mouse-wheel message, with a delta of 120 in the high word;
                // the pane's window procedure swallows it, so MouseWheel never fires.
                TestHost.Call(pane, "WndProc", Message.Create(pane.Handle, 0x020A, new IntPtr(120 << 16), IntPtr.Zero));
                Assert.Equal(0, wheels);

                ((Excel.Chart)host.Book1.Charts[1]).Activate();
                // Activating the chart sheet above hides the pane.
                Assert.False(pane.IsPaneShown);
            }
        }

        // A second module started on the same Excel with the given saved shortcut; true when the shortcut is on.
        private static bool Restart(TestHost host, int saved)
        {
            // Written before Connect, so the new module reads it when it starts.
            new adxRegistry().chUseShortCut = saved;
            AddinModule module = new AddinModule();
            module.Connect(host.Excel, IntPtr.Zero);
            module.Disconnect();
            // Read after Disconnect, from the manager that Getinstance returns.
            return host.Manager.adxKeyboardShortcut.Enabled;
        }

        private static ADXRibbonTab Tab(TestHost host)
        {
            // The module's container must hold exactly one ribbon tab; Single throws otherwise.
            return host.Module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
        }

        private static ADXRibbonButton GroupButton(TestHost host)
        {
            // The first control of the tab's first group, the only button there.
            return (ADXRibbonButton)Tab(host).Controls[0].Controls[0];
        }

        // The split button that the manager of a suite's module adds to the suite's box.
        private static ADXRibbonSplitButton SuiteBox(TestHost host)
        {
            // Each call uses a fresh manager and a fresh box; Single requires the box to end up
            // with exactly one control.
            ADXRibbonBox box = new ADXRibbonBox(null) { Id = "TabIxnenexTools_GroupSearch_Box1" };
            new AddinManager(host.Module).GetRibbonBox(box);
            return (ADXRibbonSplitButton)box.Controls.Single();
        }

        private static ADXRibbonButton Item(ADXRibbonSplitButton split, int index)
        {
            // The items sit in the split button's single menu: 0 is all sheets, 1 selection, 2
            // active sheet.
            return (ADXRibbonButton)split.Controls[0].Controls[index];
        }

        private static void Expect(params string[] texts)
        {
            // Compares the whole list in order, then clears it, so the next Expect sees only new
            // messages.
            Assert.Equal(texts, Messages.Shown);
            Messages.Shown.Clear();
        }
    }
}
