// Stand-in for the shared Excel task pane manager: one pane item per pane type, shown and hidden on request.
using System;
using System.Collections.Generic;
using AddinExpress.AddIns.XL;
using AddinExpress.XL;

namespace AddinExpress.AddIns.ExcelTemplates
{
    public static class XlTaskPanesManager
    {
        private static readonly Dictionary<Type, ADXExcelTaskPanesCollectionItem> items = new Dictionary<Type, ADXExcelTaskPanesCollectionItem>();

        // Starts afresh: panes of an earlier load are disposed and their items dropped.
        public static void Initialize()
        {
            foreach (ADXExcelTaskPanesCollectionItem item in items.Values)
                if (item.TaskPaneInstance != null)
                    item.TaskPaneInstance.Dispose();
            items.Clear();
        }

        public static ADXExcelTaskPanesCollectionItem GetItem(Type paneType, Action<ADXExcelTaskPanesCollectionItem> init)
        {
            ADXExcelTaskPanesCollectionItem item;
            if (!items.TryGetValue(paneType, out item))
            {
                item = new ADXExcelTaskPanesCollectionItem { TaskPaneType = paneType };
                if (init != null)
                    init(item);
                items.Add(paneType, item);
            }
            return item;
        }

        public static void ShowTaskPane(ADXExcelTaskPanesCollectionItem item, bool show)
        {
            ADXExcelTaskPane pane = item.TaskPaneInstance;
            if (pane != null && pane.IsDisposed)
                pane = item.TaskPaneInstance = null;
            if (!show)
            {
                if (pane != null)
                    pane.HidePane();
                return;
            }
            if (pane == null)
            {
                pane = (ADXExcelTaskPane)Activator.CreateInstance(item.TaskPaneType);
                pane.Item = item;
                item.TaskPaneInstance = pane;
            }
            pane.ExcelAppObj = adxExcelUtils.ExcelApp;
            pane.ShowPane();
        }
    }
}
