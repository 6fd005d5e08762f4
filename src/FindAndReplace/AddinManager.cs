/*
 * Connects a Find and Replace feature to the Excel add-in host: it builds the ribbon controls and
 * a keyboard shortcut, answers the add-in lifecycle events, and on a click or shortcut opens the
 * search UI. On Excel versions above 14 the UI is a modeless FindForm. On version 14 and below it
 * is a custom task pane. Each click first stores a search location in inRibbon, then runs doClick,
 * which checks launch conditions before showing the UI. While the form exists, a window-message
 * hook watches focus changes between Excel windows and disables the form's find panel during
 * in-cell editing. The form asks this class to pick ranges through SelectRange and ShowInputBox.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using AddinExpress.MSO;
using AddinExpress.XL;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Windows;
using AddinExpress.AddIns.Windows.Hooks;
using AddinExpress.AddIns.XL;
using AddinExpress.AddIns.ExcelTemplates;
using AddIns.Templates.Statistic;
using AddinExpress.AddIns.Templates.Localization;
using AddinExpress.AddIns.Templates.Localization.Tema;
using xl = Microsoft.Office.Interop.Excel;
namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// Registered with EnableButtonsManager through IModule so the shared manager can enable or
    /// disable its ribbon controls. The last instance constructed is kept in a static field.
    /// </summary>
    internal class AddinManager : IModule
    {
        /// <summary>
        /// Resolved lazily from module.HostApplication by doClick and activateTaskPane.
        /// ShowInputBox uses it directly, so it depends on one of those having run first.
        /// </summary>
        private xl._Application xlApp = null;
        private ADXAddinModule module = null;
        private ADXExcelAppEvents events = null;
        /// <summary>
        /// Created on first access of Reg and reused after that; it holds persisted settings such
        /// as chUseShortCut.
        /// </summary>
        private adxRegistry _reg = null;
        public adxRegistry Reg
        {
            get
            {
                if (_reg == null)
                    _reg = new adxRegistry();
                return _reg;
            }
        }

        //static 
        private static Logger logger = null;
        private static AddinManager instance = null;
        /// <summary>
        /// Looks up the FindTaskPane item through XlTaskPanesManager, passing a configurator that
        /// docks it on the right. It may be dragged only to the left or right edges, shows a close
        /// button, and has a 6-pixel splitter.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(AddinExpress.AddIns.FindAndReplace.FindTaskPane), item =>
                {
                    item.AllowedDropPositions = ADXExcelAllowedDropPositions.Left | ADXExcelAllowedDropPositions.Right;
                    item.IsDragDropAllowed = true;
                    item.IsHiddenStateAllowed = false;
                    item.Position = ADXExcelTaskPanePosition.Right;
                    item.RegionBorder = ADXRegionBorderStyle.None;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                });
            }
        }
        /// <summary>
        /// Always false, so every branch guarded by !IsCollection runs, ShowMarketingNoticeIfNeeded
        /// returns at once, and the Logger is created with false.
        /// </summary>
        internal static bool IsCollection
        {
            get
            {
                return false;
            }
        }
        #region Logging
        /// <summary>
        /// Created lazily on first use with the product name and the executing assembly's version;
        /// the same logger is shared by every exception handler in this class.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                    logger = new Logger(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true);

                return logger;
            }
        }
        #endregion Logging

        /// <summary>
        /// The display-mode options key must be set, and EnableButtonsManager initialized, before
        /// this instance registers itself. The four lifecycle handlers are attached here, so the
        /// module's Initialize, StartupComplete, BeginShutdown and Finalize events all reach this
        /// object.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            DisplayModeParameters.Instance = new DisplayModeParameters(adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, string.Empty));
            EnableButtonsManager.InitializeManager(mainModule);

            EnableButtonsManager.Add(this);
            instance = this;
            this.events = mainModule.GetEvents();
            this.module = mainModule.Instance;

            this.module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
            this.module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
            this.module.AddinBeginShutdown += new ADXEvents_EventHandler(this.onModule_AddinBeginShutdown);
            this.module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
        }
        /// <summary>
        /// Returns null until the constructor has run; after that, it returns the most recently
        /// constructed manager.
        /// </summary>
        internal static AddinManager Getinstance()
        {
            return instance;
        }
        /// <summary>
        /// Rebuilt from the product name on every read rather than cached, so it always matches the
        /// key used for DisplayModeParameters in the constructor.
        /// </summary>
        public static string OptionsKey { get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, string.Empty); } }

        internal ADXAddinModule Module
        {
            get
            {
                return this.module;
            }
        }
        void IModule.EnableButtons(bool enable)
        {
            this.enableButtons(enable);
        }
        /// <summary>
        /// Each ribbon control is checked for null because GetRibbonGroup and GetRibbonBox each
        /// create only some of them, and ribbonButton1 and ribbonButton2 are not assigned anywhere.
        /// On versions 14 and below, disabling also hides the task pane; enabling does not show it
        /// again.
        /// </summary>
        private void enableButtons(bool enabled)
        {
            if (!enabled && (int)adxExcelUtils.Application.appVersion <= 14)
            {
                XlTaskPanesManager.ShowTaskPane(this.TaskPaneItem, false);
            }
            if (ribbonButton1 != null)
                ribbonButton1.Enabled = enabled;
            if (ribbonButton2 != null)
                ribbonButton2.Enabled = enabled;
            if (ribbonButton3 != null)
                ribbonButton3.Enabled = enabled;
            if (ribbonSplitButton != null)
                ribbonSplitButton.Enabled = enabled;
            if (ribbonButtonFind1 != null)
                ribbonButtonFind1.Enabled = enabled;
            if (ribbonButtonFind2 != null)
                ribbonButtonFind2.Enabled = enabled;
            if (ribbonButtonFind3 != null)
                ribbonButtonFind3.Enabled = enabled;
            if (ribbonMenu != null)
                ribbonMenu.Enabled = enabled;
        }
        /// <summary>
        /// Shared entry point for ribbon clicks and the keyboard shortcut, so inRibbon must already
        /// hold the chosen location. It returns early when Excel is not under user control or has
        /// an unidentified version, which shows a warning. It also returns early when no worksheet
        /// is selected or the sheet is protected.
        /// </summary>
        private void doClick()
        {
            if (!LaunchConditions.IsUserControlWhenRibbonClick(Localization.strings.ProductNameShort))
                return;

            if (xlApp == null)
            {
                xlApp = this.module.HostApplication as xl._Application;
            }

            if (adxExcelUtils.Application.appVersion == ExcelVersion.UnidentifiedVersion)
            {
                string curVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Messages.ShowWarning(
                    AddinImages.find_replace_all_16_64, string.Format(messages.NotSupportVersionFormat, Localization.strings.ProductName, curVersion),
                    Localization.strings.ProductNameShort);
                return;
            }

            if (LaunchConditions.Check(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcWorksheetSelected, LaunchConditions.lcKind.lcSheetNotProtected) == LaunchConditions.CheckResult.lcFail)
                return;

            {
                // True only when at least one workbook is open and the thread-info check passes; a
                // false result hides or closes the UI instead of showing it.
                bool bOk = this.activateTaskPane(true);
                // Versions above 14 use the floating FindForm; lower versions toggle the task
                // pane. Statistics are counted only for a shown form above 14, but on every click
                // at 14 and below.
                if ((int)adxExcelUtils.Application.appVersion > 14)
                {
                    if (bOk)
                    {
                        showFindForm();
                        Statistic.Increase(Addin.Find, IncreaseType.Click);
                    }
                    else
                    {
                        // When the check fails while the form is open, the form is closed,
                        // disposed and dropped, so the next successful click builds a fresh one.
                        if (singleForm != null && singleForm.Visible)
                        {
                            singleForm.Close();
                            singleForm.Dispose();
                            singleForm = null;
                        }
                    }
                }
                else
                {
                    // enableTaskPane is set before the pane is shown or hidden, even when bOk is
                    // false.
                    enableTaskPane = true;
                    XlTaskPanesManager.ShowTaskPane(this.TaskPaneItem, bOk);
                    Statistic.Increase(Addin.Find, IncreaseType.Click);
                }
            }
        }
        /// <summary>
        /// Keeps at most one FindForm. The message hook is created once and kept after forms are
        /// replaced; it is released only in onModule_AddinBeginShutdown.
        /// </summary>
        private void showFindForm()
        {
            if (singleForm == null)
            {
                if (messageHook == null)
                {
                    messageHook = new CallWndProcHook();
                    messageHook.OnMessage += new MessageHandler(OnHookMessage);
                }

                singleForm = new FindForm();

                // These two subscriptions are the only link from the form's range picker back to
                // Excel: ShowRangeDialog leads to ShowInputBox and ShowSelection leads to
                // SelectRange.
                singleForm.SelectionManager.ShowRangeDialog += () =>
                {
                    this.ShowInputBox();
                };
                singleForm.SelectionManager.ShowSelection += (address, cancel) =>
                {
                    this.SelectRange(address, cancel);
                };
                singleForm.Show();
                // FillSecondRange runs after Show, so it works on a form that is already
                // displayed.
                singleForm.findPanel.FillSecondRange();
            }
            else
            {
                // A closed form is replaced but not disposed. The replacement is made by the branch
                // above, so it gets the same ShowRangeDialog and ShowSelection handlers.
                if (!singleForm.Visible)
                {
                    singleForm = null;
                    showFindForm();
                }
            }
        }
        /// <summary>
        /// Selects a range chosen from the form and writes its local address back into the find
        /// panel. With cancel set, the address argument is ignored, and the address saved by
        /// ShowInputBox is restored and written to the panel before validation. Any exception is
        /// logged and swallowed.
        /// </summary>
        internal void SelectRange(string address, bool cancel)
        {
            try
            {
                xl.Range oRange = null;
                if (cancel)
                {
                    oRange = adxRangeUtils.RangeByAddressLocal(this.xlStartAddress);
                    singleForm.findPanel.SetValidRangeText(this.xlStartAddress);
                }
                else
                {
                    //select range by string address
                    oRange = adxRangeUtils.RangeByAddressLocal(address);
                }

                if (oRange != null)
                {
                    // RangeIsNotValid fails for multi-area ranges or when no range is selected;
                    // the range is released and nothing is selected.
                    if (RangeIsNotValid(oRange))
                    {
                        adxUtils.ReleaseComObject(oRange);
                        return;
                    }

                    xl._Worksheet activeSheet = oRange.Worksheet as xl._Worksheet;
                    if (activeSheet != null)
                    {
                        // The sheet is activated before Select is called on the range; the panel
                        // then receives the address as recomputed from the range object.
                        activeSheet.Activate();
                        oRange.Select();
                        singleForm.findPanel.SetValidRangeText(adxRangeUtils.GetLocalAddress(oRange));
                        adxUtils.ReleaseComObject(activeSheet);
                    }
                    adxUtils.ReleaseComObject(oRange);
                    //focus
                    if (singleForm != null)
                    {
                        // Focus is returned to the form so the user can keep working in it after
                        // Excel selects the range.
                        singleForm.Activate();
                    }
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("SelectRange()", e);
            }
        }
        /// <summary>
        /// The selection's local address captured by ShowInputBox; SelectRange falls back to it
        /// when the pick is cancelled. It stays empty until ShowInputBox has run.
        /// </summary>
        private string xlStartAddress = string.Empty;
        /// <summary>
        /// Two independent try blocks: a failure reading the current selection is logged, and the
        /// input box is still shown. The input box's return value is only released when it is a COM
        /// object; it is not used here.
        /// </summary>
        internal void ShowInputBox()
        {
            xl.Range rangeSelection = xlApp.Selection as xl.Range;
            try
            {
                if (rangeSelection != null)
                    this.xlStartAddress = adxRangeUtils.GetLocalAddress(rangeSelection);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("ShowInputBox() 1", ex);
            }
            finally
            {
                if (rangeSelection != null)
                    adxUtils.ReleaseComObject(rangeSelection);
            }
            try
            {
                //select search range
                object obj = xlApp.InputBox("Select range", System.Type.Missing, System.Type.Missing,
                               System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // A range pick returns a COM Range and a cancel returns a non-COM value, so only
                // the COM case needs releasing.
                if (obj != null && obj.GetType().IsCOMObject)
                    adxUtils.ReleaseComObject(obj);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("ShowInputBox() 2", ex);
            }
        }
        /// <summary>
        /// The LaunchConditions check shows its own warning when it fails; this method only turns
        /// the result into a bool.
        /// </summary>
        internal static bool RangeIsNotValid(xl.Range range)
        {
            LaunchConditions.CheckResult cr = LaunchConditions.Check(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcNotMultiRange, LaunchConditions.lcKind.lcRangeSelected, range);
            return (cr == LaunchConditions.CheckResult.lcFail);
        }
        /// <summary>
        /// The Workbooks collection is released in finally, even if Count throws. The final
        /// expression short-circuits: with activate false or zero workbooks, the thread-info check
        /// is skipped and false is returned.
        /// </summary>
        private bool activateTaskPane(bool activate)
        {
            if (xlApp == null)
            {
                xlApp = this.module.HostApplication as xl._Application;
            }
            int n = 0;
            xl.Workbooks xlWorkbooks = null;
            try
            {
                xlWorkbooks = xlApp.Workbooks;
                n = xlWorkbooks.Count;
            }
            finally
            {
                if (xlWorkbooks != null)
                {
                    adxUtils.ReleaseComObject(xlWorkbooks);
                }
                xlWorkbooks = null;
            }
            // Example: one open workbook and a passing check gives true; with no workbooks open it
            // returns false and doClick hides the pane or closes the form.
            return activate && n > 0 && new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
        }
        /// <summary>
        /// Runs only when the module's StartMode is smNone. The thread-info check can cancel before
        /// the about form and the version-specific help page are shown.
        /// </summary>
        private void ShowHelpAbout()
        {
            if (module.StartMode == ADXStartMode.smNone)
            {
                using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    bool cancel;
                    new AdxThreadInfoCheck(false).Execute(info, out cancel);
                    if (cancel)
                    {
                        return;
                    }
                    info.ShowAboutForm(true);
                    adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, adxExcelUtils.Application.HelpUrlOfficeVersion);   
                }
            }
        }

        /// <summary>
        /// 0 disables the shortcut, 1 binds Ctrl+F and 2 binds Ctrl+Alt+F. Any other value leaves
        /// the shortcut as it was. Requires adxKeyboardShortcut to exist, which GetKeyboardShortcut
        /// ensures.
        /// </summary>
        internal void ActivateShortCut(short AState)
        {
            switch (AState)
            {
                case 0:
                    adxKeyboardShortcut.Enabled = false;
                    break;
                case 1:
                    adxKeyboardShortcut.Enabled = true;
                    adxKeyboardShortcut.ShortcutText = "Ctrl+F";
                    break;
                case 2:
                    adxKeyboardShortcut.Enabled = true;
                    adxKeyboardShortcut.ShortcutText = "Ctrl+Alt+F";
                    break;                
            }
            // The value is persisted whatever its range, so a later startup re-applies the same
            // choice through onModule_AddinStartupComplete.
            Reg.chUseShortCut = AState;
        }

        /// <summary>
        /// With IsCollection false, this returns before the marketing notice is considered.
        /// </summary>
        public static void ShowMarketingNoticeIfNeeded()
        {
            if (!IsCollection)
                return;

            Common.Marketing.MarketingUtils.ShowMarketingNoticeIfNeeded(Consts.GetThreadInfoProperties());
        }

        #region SingleProduct code
        /// <summary>
        /// Setting the thread culture to Excel's culture makes later formatting on this thread
        /// follow Excel rather than the system default.
        /// </summary>
        private void onModule_AddinInitialize(object sender, System.EventArgs e)
        {
            if (!IsCollection)
            {
                adxExcelUtils.Initialize(this.module.HostApplication as xl._Application);
                Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
            }
        }
        /// <summary>
        /// Initializes the task pane manager, then reads isOffice2013 and the stored shortcut
        /// state. An unidentified version under user control warns and returns before either is
        /// set, leaving the hook inactive and the shortcut disabled.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
        {
            xl._Application excelApp = this.module.HostApplication as xl._Application;

            if (!IsCollection)
            {
                XlTaskPanesManager.Initialize();
            }

            if (excelApp != null && excelApp.UserControl && !IsCollection)
            {
                if (adxExcelUtils.Application.appVersion == ExcelVersion.UnidentifiedVersion)
                {                
                    string curVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Messages.ShowWarning(
                        AddinImages.find_replace_all_16_64, string.Format(messages.NotSupportVersionFormat, Localization.strings.ProductName, curVersion),
                        Localization.strings.ProductNameShort);
                    return;
                }
            }
            // isOffice2013 is the only switch that makes OnHookMessage act on focus messages.
            if ((int)adxExcelUtils.Application.appVersion > 14)
            {
                isOffice2013 = true;
            }
            {
                try
                {
                    // Any exception from reading or applying the stored shortcut state is caught
                    // and discarded, so startup finishes either way.
                    this.ActivateShortCut((short)Reg.chUseShortCut);
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }
        /// <summary>
        /// Detaches and disposes the hook before disposing the form, so no focus message reaches
        /// doBeforeCellEdit or doAfterCellEdit while the form is torn down.
        /// </summary>
        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (messageHook != null)
            {
                messageHook.OnMessage -= new MessageHandler(OnHookMessage);
                messageHook.Dispose();
                messageHook = null;
            }
            if (singleForm != null)
            {
                try
                {
                    if (singleForm.Visible)
                        singleForm.Close();
                    singleForm.Dispose();
                    singleForm = null;
                }
                catch (System.Exception ex)
                {
                    ex.ToString();
                }
            }
        }
        /// <summary>
        /// Releases the static state of the shared FormsManager that onRibbonButton_Click
        /// initializes.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (!IsCollection)
                AdxHelper.FormsManager.DisposeStatic();
        }
        #endregion SingleProduct code

        #region Find Area

        /// <summary>
        /// Builds the group inside the given tab and, on high-DPI short-name layouts, switches the
        /// tab caption. It then hands the group to GetRibbonGroup, whose ID check matches the ID
        /// set here.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            this.ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(this.ribbonGroup);
            this.ribbonGroup.Visible = true;
            this.ribbonGroup.Shared = false;
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
            this.ribbonGroup.Caption = Localization.ui.adxRibbonGroup1Caption;
            this.ribbonGroup.Id = "TabIxnenexToolbox_GroupSearch";
            if (DPIUtils.IsShortRibbonTabNames(this.module.NativeWindowHandle))
            {
                tab.Caption = Localization.ui.adxRibbonTabCaption144;
            }
            this.ribbonGroup.Glyph = AddinImages.search_group;

            // Because the ID was just set to the value GetRibbonGroup expects, this call adds the
            // single large button unless ribbonCreated is already true.
            GetRibbonGroup(this.ribbonGroup);
        }

        /// <summary>
        /// Builds the single-button layout. ribbonCreated makes this and GetRibbonBox mutually
        /// exclusive, so whichever runs first with a matching ID wins. Each also creates the
        /// keyboard shortcut.
        /// </summary>
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            if (!this.ribbonCreated && group != null && group.Id == "TabIxnenexToolbox_GroupSearch")
            {
                this.ribbonButton3 = new ADXRibbonButton(this.module.GetContainer());
                group.Controls.Add(ribbonButton3);
                this.ribbonButton3.Caption = Localization.ui.adxRibbonButton3Caption;
                this.ribbonButton3.Visible = true;
                this.ribbonButton3.Id = "TabIxnenexToolbox_GroupSearch_ButtonOnAllOpenWorkbooks";
                this.ribbonButton3.Size = ADXRibbonXControlSize.Large;
                this.ribbonButton3.ScreenTip = Localization.ui.adxRibbonButton3ScreenTip;
                this.ribbonButton3.SuperTip = Localization.ui.adxRibbonButton3SuperTip;
                this.ribbonButton3.ImageTransparentColor = System.Drawing.Color.Transparent;
                this.ribbonButton3.Ribbons = ADXRibbons.msrExcelWorkbook;
                this.ribbonButton3.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                this.ribbonButton3.Glyph = AddinImages.find_replace_all_16_64;
                this.ribbonCreated = true;
                this.GetKeyboardShortcut();
            }
        }
        /// <summary>
        /// Builds the split-button layout only for the box with the expected ID: three location
        /// buttons in a menu, with the menu inside a split button. Clicking the split button
        /// itself, or any menu item, goes to onRibbonButton_Click.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (!this.ribbonCreated)
            {
                if (box != null)
                {
                    if (box.Id == "TabIxnenexTools_GroupSearch_Box1")
                    {
                        this.ribbonButtonFind1 = new ADXRibbonButton(this.module.GetContainer());
                        this.ribbonButtonFind1.Caption = Localization.ui.ribbonButtonFind1Caption;
                        this.ribbonButtonFind1.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindAllSheets";
                        this.ribbonButtonFind1.Size = ADXRibbonXControlSize.Large;
                        this.ribbonButtonFind1.ImageTransparentColor = System.Drawing.Color.Transparent;
                        this.ribbonButtonFind1.Ribbons = ADXRibbons.msrExcelWorkbook;
                        this.ribbonButtonFind1.Glyph = AddinImages.search_within_all_sheets_all_16_64;
                        this.ribbonButtonFind1.ScreenTip = Localization.ui.ribbonButtonFind1ScreenTip;
                        this.ribbonButtonFind1.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);

                        this.ribbonButtonFind2 = new ADXRibbonButton(this.module.GetContainer());
                        this.ribbonButtonFind2.Caption = Localization.ui.ribbonButtonFind2Caption;
                        this.ribbonButtonFind2.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindSelection";
                        this.ribbonButtonFind2.Size = ADXRibbonXControlSize.Large;
                        this.ribbonButtonFind2.ImageTransparentColor = System.Drawing.Color.Transparent;
                        this.ribbonButtonFind2.Ribbons = ADXRibbons.msrExcelWorkbook;
                        this.ribbonButtonFind2.Glyph = AddinImages.search_within_selection_all_16_64;
                        this.ribbonButtonFind2.ScreenTip = Localization.ui.ribbonButtonFind2ScreenTip;
                        this.ribbonButtonFind2.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);

                        this.ribbonButtonFind3 = new ADXRibbonButton(this.module.GetContainer());
                        this.ribbonButtonFind3.Caption = Localization.ui.ribbonButtonFind3Caption;
                        this.ribbonButtonFind3.Id = "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindActiveSheet";
                        this.ribbonButtonFind3.Size = ADXRibbonXControlSize.Large;
                        this.ribbonButtonFind3.ImageTransparentColor = System.Drawing.Color.Transparent;
                        this.ribbonButtonFind3.Ribbons = ADXRibbons.msrExcelWorkbook;
                        this.ribbonButtonFind3.Glyph = AddinImages.search_within_active_sheet_all_16_64;
                        this.ribbonButtonFind3.ScreenTip = Localization.ui.ribbonButtonFind3ScreenTip;
                        this.ribbonButtonFind3.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);

                        // The menu reuses the main button's tips, and the buttons are added in
                        // display order: all sheets, selection, active sheet.
                        this.ribbonMenu = new ADXRibbonMenu(this.module.GetContainer());
                        this.ribbonMenu.Controls.Add(this.ribbonButtonFind1);
                        this.ribbonMenu.Controls.Add(this.ribbonButtonFind2);
                        this.ribbonMenu.Controls.Add(this.ribbonButtonFind3);
                        this.ribbonMenu.ItemSize = ADXRibbonXItemSize.Large;
                        this.ribbonMenu.Id = "TabIxnenexTools_GroupSearch_MenuFind";
                        this.ribbonMenu.ScreenTip = Localization.ui.adxRibbonButton3ScreenTip;
                        this.ribbonMenu.SuperTip = Localization.ui.adxRibbonButton3SuperTip;
                        this.ribbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
                        this.ribbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;

                        this.ribbonSplitButton = new ADXRibbonSplitButton(this.module.GetContainer());
                        box.Controls.Add(this.ribbonSplitButton);
                        this.ribbonSplitButton.Caption = Localization.ui.adxRibbonButton3Caption;
                        this.ribbonSplitButton.Controls.Add(ribbonMenu);
                        this.ribbonSplitButton.Id = "TabIxnenexTools_GroupSearch_ButtonFindAndReplace";
                        this.ribbonSplitButton.Size = ADXRibbonXControlSize.Large;
                        this.ribbonSplitButton.ScreenTip = Localization.ui.adxRibbonButton3ScreenTip;
                        this.ribbonSplitButton.SuperTip = Localization.ui.adxRibbonButton3SuperTip;
                        this.ribbonSplitButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                        this.ribbonSplitButton.Glyph = AddinImages.find_replace_all_16_64;
                        this.ribbonSplitButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                        this.ribbonSplitButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
                        this.GetKeyboardShortcut();
                        this.ribbonCreated = true;
                    }
                }
            }
        }
        /// <summary>
        /// The user-action check can abort the click. The thread-info check's outcome is not
        /// inspected here; doClick runs its own check through activateTaskPane.
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (LaunchConditions.Check(AddinImages.find_replace_all_16_64, Localization.strings.ProductNameShort, LaunchConditions.lcKind.lcIsUserActionValid) == LaunchConditions.CheckResult.lcFail)
                return;
            new AdxThreadInfoCheck(true).Execute(
                Consts.GetThreadInfoProperties(),
                        AdxThreadInfoCheck.DialogueMode.BlockForm,
                        DisplayModeParameters.Instance
                    );

            // Maps the clicked control to a search location. Any other ID, such as ribbonButton3
            // or the split button body, falls back to Location.All.
            switch (control.Id)
            {
                case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindAllSheets":
                    inRibbon = (int)Enums.Location.Range;
                    break;
                case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindSelection":
                    inRibbon = (int)Enums.Location.Selection;
                    break;
                case "TabIxnenexTools_GroupSearch_MenuFind_ButtonFindActiveSheet":
                    inRibbon = (int)Enums.Location.Sheet;
                    break;
                default:
                    inRibbon = (int)Enums.Location.All;
                    break;
            }
            // FormsManager is initialized with fixed host-version and theme values on every click,
            // before any form is created.
            AdxHelper.FormsManager.Initialize(AdxHelper.OfficeHostVersion.ov2016, AdxHelper.OfficeTheme.White);
            doClick();
        }        

        /// <summary>
        /// Empty IModule implementation; there is nothing to undo.
        /// </summary>
        public void Undo(string operationId)
        {
        }
        /// <summary>
        /// Created disabled with Ctrl+F for Excel only; ActivateShortCut enables it and can rebind
        /// it to the stored key combination.
        /// </summary>
        private void GetKeyboardShortcut()
        {
            this.adxKeyboardShortcut = new ADXKeyboardShortcut(this.module.GetContainer());
            this.adxKeyboardShortcut.Enabled = false;
            this.adxKeyboardShortcut.ShortcutText = "Ctrl+F";
            this.adxKeyboardShortcut.SupportedApps = ADXOfficeHostApp.ohaExcel;
            this.adxKeyboardShortcut.Action += new ADXAction_EventHandler(this.onKeyboardShortcut_Action);
        }
        /// <summary>
        /// Uses the active sheet as the location on versions above 14 and All otherwise. Unlike the
        /// ribbon handler, it calls doClick directly, without the user-action check, the
        /// thread-info check or FormsManager initialization.
        /// </summary>
        private void onKeyboardShortcut_Action(object sender)
        {
            if ((int)AddinExpress.AddIns.XL.adxExcelUtils.Application.appVersion > 14)
            {
                inRibbon = (int)Enums.Location.Sheet;
            }
            else
            {
                inRibbon = (int)Enums.Location.All;
            }
            doClick();
        }
        #endregion Find Area
        /// <summary>
        /// Search location chosen by the last click or shortcut, stored as an Enums.Location value
        /// cast to int; -1 until the first one.
        /// </summary>
        internal int inRibbon = -1;

        /// <summary>
        /// Only the controls of the layout actually built are assigned; the rest stay null, which
        /// is why enableButtons checks each one.
        /// </summary>
        private ADXRibbonButton ribbonButton1;
        private ADXRibbonButton ribbonButton2;
        private ADXRibbonButton ribbonButton3;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonSplitButton ribbonSplitButton;
        private ADXRibbonButton ribbonButtonFind1;
        private ADXRibbonButton ribbonButtonFind2;
        private ADXRibbonButton ribbonButtonFind3;
        private ADXRibbonMenu ribbonMenu;

        internal ADXKeyboardShortcut adxKeyboardShortcut;

        /// <summary>
        /// Created with the first FindForm and kept until shutdown; its messages reach
        /// OnHookMessage.
        /// </summary>
        private CallWndProcHook messageHook;
        internal FindForm singleForm;
        /// <summary>
        /// Set to true by doClick on versions 14 and below; not read in this class.
        /// </summary>
        internal bool enableTaskPane;
        private bool ribbonCreated;
        /// <summary>
        /// Set at startup for versions above 14; it gates all focus tracking in OnHookMessage.
        /// </summary>
        private bool isOffice2013;
        /// <summary>
        /// Tracks whether the panel is currently disabled for cell editing, so disable and enable
        /// calls stay paired and a repeated focus message does not repeat them.
        /// </summary>
        private bool fEditMode;
        #region HOOK
        /// <summary>
        /// Runs for hooked window messages and always returns IntPtr.Zero. Exceptions, for example
        /// from class-name lookups, are swallowed so the hook never fails.
        /// </summary>
        private IntPtr OnHookMessage(Message msg)
        {
            try
            {
                // Messages are ignored unless the host is an Excel Application object.
                if (!(this.module.HostApplication is xl.Application))
                    return IntPtr.Zero;

                if (isOffice2013)
                {
                    // For WM_SETFOCUS, WParam is the window losing focus and HWnd the one gaining
                    // it. Edit mode starts when focus moves from the EXCEL7 window to one of the
                    // three listed classes.
                    if (msg.Msg == NativeMethods.WM_SETFOCUS)
                    {
                        if (!fEditMode)
                        {
                            if (NativeMethods.GetWindowClassName(msg.WParam) == "EXCEL7")
                            {
                                if ((NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL6")
                                ||
                                (NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL<")
                                ||
                                (NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL=")
                                )
                                {
                                    doBeforeCellEdit();
                                    fEditMode = true;
                                }
                            }
                        }
                    }
                    // For WM_KILLFOCUS, WParam is the window receiving focus. Edit mode ends when
                    // focus returns to EXCEL7 or XLDESK from one of the four listed classes.
                    if (msg.Msg == NativeMethods.WM_KILLFOCUS)
                    {
                        if (fEditMode)
                        {
                            if ((NativeMethods.GetWindowClassName(msg.WParam) == "EXCEL7") ||
                                (NativeMethods.GetWindowClassName(msg.WParam) == "XLDESK"))
                            {
                                if ((NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL6") ||
                                    (NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL<") ||
                                    (NativeMethods.GetWindowClassName(msg.HWnd) == "EXCEL=") ||
                                    (NativeMethods.GetWindowClassName(msg.HWnd) == "XLMAIN"))
                                {
                                    doAfterCellEdit();
                                    fEditMode = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return IntPtr.Zero;
        }

        private void doBeforeCellEdit()
        {
            // Both the form and its inner findPanel are checked, because the hook can fire
            // before the form exists or after it has been closed.
            if (singleForm != null && singleForm.Visible)
            if (singleForm.findPanel != null)
            {
                // The whole panel is passed as the control to disable, so all of its children
                // follow.
                singleForm.findPanel.EnableControl(singleForm.findPanel, false);
            }
        }

        /// <summary>
        /// Mirrors doBeforeCellEdit: it re-enables the whole find panel, but only while the form is
        /// visible.
        /// </summary>
        private void doAfterCellEdit()
        {
            if (singleForm != null && singleForm.Visible)
            if (singleForm.findPanel != null)
            {
                singleForm.findPanel.EnableControl(singleForm.findPanel, true);
            }
        }
        #endregion HOOK

    }
}
