// Stand-in for the framework's Excel task pane: a form docked into the host window (or shown on its own), raising the pane events in Excel's order.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.NativeMethods;

namespace AddinExpress.XL
{
    public delegate void ADXBeforeTaskPaneShow_EventHandler(object sender, ADXBeforeTaskPaneShowEventArgs e);
    public delegate void ADXAfterTaskPaneShow_EventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);
    public delegate void ADXAfterTaskPaneHide_EventHandler(object sender, ADXAfterTaskPaneHideEventArgs e);
    public delegate void ADXSplitterMove_EventHandler(object sender, ADXExcelTaskPane.ADXSplitterMoveEventArgs e);
    public delegate void ADXCloseButtonClick_EventHandler(object sender, ADXCloseButtonClickEventArgs e);
    public delegate void ADXBeforeCellEdit_EventHandler(object sender, ADXBeforeCellEditEventArgs e);
    public delegate void ADXAfterCellEdit_EventHandler(object sender, ADXAfterCellEditEventArgs e);
    public delegate void ADXPostMessageReceived_EventHandler(object sender, ADXPostMessageReceivedEventArgs e);

    public class ADXBeforeTaskPaneShowEventArgs : EventArgs { }
    public class ADXAfterTaskPaneShowEventArgs : EventArgs { }
    public class ADXAfterTaskPaneHideEventArgs : EventArgs { }
    public class ADXCloseButtonClickEventArgs : EventArgs { }
    public class ADXBeforeCellEditEventArgs : EventArgs { }
    public class ADXAfterCellEditEventArgs : EventArgs { }

    public class ADXPostMessageReceivedEventArgs : EventArgs
    {
        public ADXPostMessageReceivedEventArgs(IntPtr wParam, IntPtr lParam)
        {
            WParam = wParam;
            LParam = lParam;
        }

        public IntPtr WParam { get; private set; }
        public IntPtr LParam { get; private set; }
    }

    [Flags]
    public enum ADXExcelAllowedDropPositions
    {
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    public enum ADXExcelTaskPanePosition
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public enum ADXRegionBorderStyle
    {
        None,
        Single
    }

    public class ADXExcelTaskPanesCollectionItem
    {
        public ADXExcelTaskPanesCollectionItem()
        {
            Position = ADXExcelTaskPanePosition.Right;
            CloseButton = true;
            SplitterSize = 6;
        }

        public Type TaskPaneType { get; set; }
        public ADXExcelTaskPane TaskPaneInstance { get; internal set; }
        public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }
        public bool IsDragDropAllowed { get; set; }
        public bool IsHiddenStateAllowed { get; set; }
        public ADXExcelTaskPanePosition Position { get; set; }
        public ADXRegionBorderStyle RegionBorder { get; set; }
        public bool RestoreFromMinimizedState { get; set; }
        public bool CloseButton { get; set; }
        public int SplitterSize { get; set; }
    }

    public class ADXExcelTaskPane : Form
    {
        public class ADXSplitterMoveEventArgs : EventArgs
        {
            public ADXSplitterMoveEventArgs(Size newRegionSize)
            {
                NewRegionSize = newRegionSize;
            }

            public Size NewRegionSize { get; private set; }
            public bool Cancel { get; set; }
        }

        private object excelAppObj;
        private Control containerControl;
        private Control holder;
        private bool paneVisible, inBeforeShow, vetoed;

        public event ADXBeforeTaskPaneShow_EventHandler ADXBeforeTaskPaneShow;
        public event ADXAfterTaskPaneShow_EventHandler ADXAfterTaskPaneShow;
        public event ADXAfterTaskPaneHide_EventHandler ADXAfterTaskPaneHide;
        public event ADXSplitterMove_EventHandler ADXSplitterMove;
        public event ADXCloseButtonClick_EventHandler ADXCloseButtonClick;
        public event ADXBeforeCellEdit_EventHandler ADXBeforeCellEdit;
        public event ADXAfterCellEdit_EventHandler ADXAfterCellEdit;
        public event ADXPostMessageReceived_EventHandler ADXPostMessageReceived;

        public ADXExcelTaskPane()
        {
            ShowInTaskbar = false;
        }

        internal ADXExcelTaskPanesCollectionItem Item { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ExcelAppObj
        {
            get { return excelAppObj; }
            set
            {
                Microsoft.Office.Interop.Excel.Application app = excelAppObj as Microsoft.Office.Interop.Excel.Application;
                if (app != null)
                    app.CellEditModeChanged -= onCellEditModeChanged;
                excelAppObj = value;
                app = value as Microsoft.Office.Interop.Excel.Application;
                // Real Excel's Application raises no CellEditModeChanged event; only the in-memory
                // Excel used here has one, so the cell-edit events of this pane fire nowhere else.
                if (app != null)
                    app.CellEditModeChanged += onCellEditModeChanged;
            }
        }

        // The control that holds the pane in the host window: an instance of GetContainerControlType().
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ContainerControl
        {
            get
            {
                Type type = GetContainerControlType();
                if (containerControl == null && type != null)
                    containerControl = (Control)Activator.CreateInstance(type);
                return containerControl;
            }
        }

        // Hides Control.Visible so that a BeforeShow handler setting base.Visible = false is seen
        // even when the pane is already hidden (the base setter does nothing then).
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                if (inBeforeShow && !value)
                    vetoed = true;
                base.Visible = value;
            }
        }

        // True between a show and the next hide.
        public bool IsPaneShown { get { return paneVisible; } }

        protected virtual Type GetContainerControlType()
        {
            return null;
        }

        // Raises ADXPostMessageReceived later, on the UI thread, with WParam = msg.
        public void ADXPostMessage(IntPtr msg, IntPtr lParam)
        {
            IntPtr handle = Handle;
            BeginInvoke((MethodInvoker)delegate
            {
                ADXPostMessageReceived_EventHandler handler = ADXPostMessageReceived;
                if (handler != null && !IsDisposed)
                    handler(this, new ADXPostMessageReceivedEventArgs(msg, lParam));
            });
        }

        // Shows the pane as Excel does: ADXBeforeTaskPaneShow (whose handler may set Visible = false to
        // keep it hidden), then Visible, then ADXAfterTaskPaneShow.
        public void ShowPane()
        {
            if (paneVisible)
                return;
            dock();
            vetoed = false;
            inBeforeShow = true;
            try
            {
                ADXBeforeTaskPaneShow_EventHandler before = ADXBeforeTaskPaneShow;
                if (before != null)
                    before(this, new ADXBeforeTaskPaneShowEventArgs());
            }
            finally
            {
                inBeforeShow = false;
            }
            if (vetoed || IsDisposed)
                return;
            Visible = true;
            ADXAfterTaskPaneShow_EventHandler after = ADXAfterTaskPaneShow;
            if (after != null)
                after(this, new ADXAfterTaskPaneShowEventArgs());
        }

        public void HidePane()
        {
            if (!paneVisible)
                return;
            Visible = false;
            ADXAfterTaskPaneHide_EventHandler handler = ADXAfterTaskPaneHide;
            if (handler != null)
                handler(this, new ADXAfterTaskPaneHideEventArgs());
        }

        // The pane's close button: ADXCloseButtonClick, then hide.
        public void ClickCloseButton()
        {
            if (Item != null && !Item.CloseButton)
                return;
            ADXCloseButtonClick_EventHandler handler = ADXCloseButtonClick;
            if (handler != null)
                handler(this, new ADXCloseButtonClickEventArgs());
            HidePane();
        }

        // Dragging the splitter to a new width: applied unless a handler cancels it.
        public bool MoveSplitter(int width)
        {
            Control region = holder ?? this;
            ADXSplitterMoveEventArgs e = new ADXSplitterMoveEventArgs(new Size(width, region.Height));
            ADXSplitterMove_EventHandler handler = ADXSplitterMove;
            if (handler != null)
                handler(this, e);
            if (e.Cancel)
                return false;
            region.Width = width;
            return true;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (inBeforeShow && !value)
                vetoed = true;
            paneVisible = value;
            if (holder != null)
                holder.Visible = value;
            base.SetVisibleCore(value);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                ClickCloseButton();
            }
            base.OnFormClosing(e);
        }

        // Docks the pane into the registered Excel main window when that is a form of this process.
        private void dock()
        {
            if (holder != null || !TopLevel)
                return;
            IntPtr main = Win32.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "XLMAIN");
            Form host = main == IntPtr.Zero ? null : Control.FromHandle(main) as Form;
            if (host == null)
                return;
            holder = ContainerControl ?? new Panel();
            ADXExcelTaskPanePosition position = Item == null ? ADXExcelTaskPanePosition.Right : Item.Position;
            holder.Dock = position == ADXExcelTaskPanePosition.Left ? DockStyle.Left
                : position == ADXExcelTaskPanePosition.Top ? DockStyle.Top
                : position == ADXExcelTaskPanePosition.Bottom ? DockStyle.Bottom : DockStyle.Right;
            holder.Size = Size;
            holder.Visible = false;
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            holder.Controls.Add(this);
            host.Controls.Add(holder);
        }

        private void onCellEditModeChanged(bool editing)
        {
            if (!paneVisible || IsDisposed)
                return;
            if (editing)
            {
                ADXBeforeCellEdit_EventHandler handler = ADXBeforeCellEdit;
                if (handler != null)
                    handler(this, new ADXBeforeCellEditEventArgs());
            }
            else
            {
                ADXAfterCellEdit_EventHandler handler = ADXAfterCellEdit;
                if (handler != null)
                    handler(this, new ADXAfterCellEditEventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ExcelAppObj = null;
            base.Dispose(disposing);
            if (disposing && holder != null && !holder.IsDisposed && !holder.Disposing)
                holder.Dispose();
        }
    }
}
