/*
 * Hosts the find panel in an Excel task pane and ties it to pane events. Before each show the pane
 * reads the add-in's enableTaskPane flag to decide whether it is visible, creates the FindPanel on
 * the first visible show, reloads its settings and applies the location picked in the ribbon; the
 * flag is cleared afterwards. Hiding saves the panel settings, closing drops its results,
 * activation rebuilds its search-in tree, and editing a cell disables the panel until the edit
 * ends. A posted message, sent on show, comes back through on_ADXPostMessageReceived and asks the
 * ExcelPaneContainer to update its forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using AddinExpress.XL;
using AddinExpress.AddIns.XL;
using System.Runtime.InteropServices;

using AddinExpress.AddIns.FindAndReplace.Localization;
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.FindAndReplace {

    [ComVisible(false)]
    public partial class FindTaskPane : AddinExpress.XL.ADXExcelTaskPane {
        private System.ComponentModel.IContainer components;
        internal FindPanel findPanel;
        public FindTaskPane() {
            // The value 62 is used only as an id: it is posted by ADXPostMessage and compared
            // against WParam in on_ADXPostMessageReceived.
            msg_set_menu_visible = (IntPtr)62;
            InitializeComponent();

            this.Icon = new Icon(AddinImages.find_replace_all_16_64, DPIUtils.GetSizeFromDpiInt(16), DPIUtils.GetSizeFromDpiInt(16));

            // The width floor of 230 is scaled for DPI, and the height floor is 0, so only the
            // width is limited.
            this.MinimumSize = new Size(DPIUtils.GetSizeFromDpiInt(230), DPIUtils.GetSizeFromDpiInt(0));
        }

        private IntPtr msg_set_menu_visible;
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        public Microsoft.Office.Interop.Excel._Application ExcelApp {
            get{
                return AddinManager.Getinstance().Module.HostApplication as Microsoft.Office.Interop.Excel._Application;}
        }
        /// <summary>
        /// Scales a size given at 96 DPI to the screen's horizontal DPI, so 350 at 144 DPI gives
        /// 525. A Graphics object is created and disposed on each call.
        /// </summary>
        private int getSizeFromDpiInt(int BaseSize) {
            Graphics g = this.CreateGraphics();
            int result = this.GetSizeFromDpiInt(g, BaseSize);
            g.Dispose();
            return result;
        }
        private int GetSizeFromDpiInt(Graphics g, int BaseSize) {
            return Convert.ToInt32(BaseSize * ((float)g.DpiX / 96.0f));
        }
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
            // F1 opens the product help for the host Office version. Returning true marks the key
            // as handled, so the base class never sees it.
            if ((keyData == Keys.F1)) {
                adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, AddinExpress.AddIns.XL.adxExcelUtils.Application.HelpUrlOfficeVersion);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void on_ADXBeforeTaskPaneShow(object sender, AddinExpress.XL.ADXBeforeTaskPaneShowEventArgs e) {
            base.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
            // The finally below clears enableTaskPane after every show attempt, even on an
            // exception. A later show then hides the pane unless the flag is set to true again
            // first.
            try {
                bool tpVisible = AddinManager.Getinstance().enableTaskPane;
                base.Visible = tpVisible;
                if (tpVisible) {
                    // The panel is built only on the first visible show and is reused afterwards,
                    // so later shows only reload its settings.
                    if (this.findPanel == null) {
                        this.findPanel = new FindPanel(base.ExcelAppObj as Microsoft.Office.Interop.Excel._Application);
                        this.findPanel.Parent = this;
           	            this.findPanel.Dock = DockStyle.Fill;
                        this.findPanel.Size = this.ClientSize;
                        this.findPanel.mainTemplate.AutoScroll = false;
                    }
                    this.findPanel.SettingsLoad();
                    // Maps the location chosen in the ribbon to a radio button. Location.All
                    // leaves the current choice untouched.
                    switch (AddinManager.Getinstance().inRibbon) {
                        case (int)Enums.Location.All:
                            break;
                        case (int)Enums.Location.Range:
                            this.findPanel.radioSelectAll.Checked = true;
                            break;
                        case (int)Enums.Location.Selection:
                            this.findPanel.radioSelection.Checked = true;
                            break;
                        case (int)Enums.Location.Sheet:
                            this.findPanel.radioSelectActive.Checked = true;
                            break;
                    }
                    this.findPanel.SetSelectExpandRange(false);
                }
            }
            finally { AddinManager.Getinstance().enableTaskPane = false; }
        }
        private void on_Resize(object sender, EventArgs e) {

        }
        private void on_ADXAfterTaskPaneHide(object sender, AddinExpress.XL.ADXAfterTaskPaneHideEventArgs e) {
            // Settings are saved only if the panel was ever created.
            if(findPanel!=null)
                findPanel.SettingsSave();
        }
        private void on_ADXAfterTaskPaneShow(object sender, AddinExpress.XL.ADXAfterTaskPaneShowEventArgs e) {
            
        }
        protected override void WndProc(ref Message m) {
            // Messages with this id hide the pane and are still passed on to the base handler.
            if (m.Msg == 0x488)
                base.Hide();
            // Mouse-wheel messages are answered with zero and never reach the base handler, so the
            // pane itself does not react to the wheel.
            if (m.Msg == 0x020A) { //WM_MOUSEWHEEL 
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
        private void on_ADXSplitterMove(object sender, AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventArgs e) {
            // Blocks shrinking the pane below 350 pixels, scaled for DPI and divided by the form's
            // auto-scale factor. At 96 DPI with a factor of 1, a drag to 300 is cancelled, while a
            // drag that does not make the pane narrower is allowed.
            if (e.NewRegionSize.Width < getSizeFromDpiInt(350) / AutoScaleFactor.Width) {
                if ((this.Width - e.NewRegionSize.Width) > 0)
                    e.Cancel = true;
            }
        }

        private void updateExcelContent() {
            if (findPanel != null)
                this.findPanel.BuildSearchInTree();
        }
        private void on_ADXCloseButtonClick(object sender, AddinExpress.XL.ADXCloseButtonClickEventArgs e) {
            // Closing drops the panel's results and clears enableTaskPane, so the next show hides
            // the pane until the flag is set again.
            if (findPanel!=null) this.findPanel.ResetResults();
            AddinManager.Getinstance().enableTaskPane = false;
        }
        private void on_Activated(object sender, EventArgs e) {
            this.updateExcelContent();
        }
        private void on_ADXBeforeCellEdit(object sender, AddinExpress.XL.ADXBeforeCellEditEventArgs e) {
            // The whole panel is disabled while a cell is in edit mode, and on_ADXAfterCellEdit
            // enables it again.
            if (findPanel != null)
                findPanel.EnableControl(findPanel, false);
        }
        private void on_ADXAfterCellEdit(object sender, AddinExpress.XL.ADXAfterCellEditEventArgs e) {
            if (findPanel != null)
                findPanel.EnableControl(findPanel, true);
        }

        private void on_Shown(object sender, EventArgs e) {
            // Posts the same id as on_ADXBeforeTaskPaneShow, so the container update runs again
            // once the pane has been shown.
            base.ADXPostMessage(msg_set_menu_visible, IntPtr.Zero);
        }
        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e) {
            // Only the id posted by this pane is handled, and only when the container is an
            // ExcelPaneContainer, which GetContainerControlType names as the container type.
            if ((int)e.WParam == (int)msg_set_menu_visible) {
                if (base.ContainerControl!=null && base.ContainerControl is AddinExpress.AddIns.Common.ExcelPaneContainer)
                {
                    (base.ContainerControl as AddinExpress.AddIns.Common.ExcelPaneContainer).UpdateForms(this.Handle);
                    return;
                }
            }
        }
        protected override Type GetContainerControlType() {
            return typeof(ExcelPaneContainer);
        }
    }
}
