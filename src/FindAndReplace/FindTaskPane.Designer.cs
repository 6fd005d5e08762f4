namespace AddinExpress.AddIns.FindAndReplace {
    partial class FindTaskPane {
        #region Component Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // FindTaskPane
            // 
            this.ClientSize = new System.Drawing.Size(340, 500);
            this.Name = "FindTaskPane";
            this.Text = "Find and Replace";
            this.ADXBeforeTaskPaneShow += this.on_ADXBeforeTaskPaneShow;
            this.ADXAfterTaskPaneShow += this.on_ADXAfterTaskPaneShow;
            this.ADXAfterTaskPaneHide += this.on_ADXAfterTaskPaneHide;
            this.ADXSplitterMove += this.on_ADXSplitterMove;
            this.ADXCloseButtonClick += this.on_ADXCloseButtonClick;
            this.ADXBeforeCellEdit += this.on_ADXBeforeCellEdit;
            this.ADXAfterCellEdit += this.on_ADXAfterCellEdit;
            this.ADXPostMessageReceived += this.on_ADXPostMessageReceived;
            this.Activated += new System.EventHandler(this.on_Activated);
            this.Resize += new System.EventHandler(this.on_Resize);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
