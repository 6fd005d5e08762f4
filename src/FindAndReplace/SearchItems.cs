using System.Collections;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.FindAndReplace
{
    /// <summary>
    /// The cells of the searched range that Logic.GetInfo collected, in the order they were added.
    /// </summary>
    [ComVisible(false)]
    internal class SearchItems : IEnumerable
    {
        private readonly ArrayList items = new ArrayList();

        public SearchItems(Microsoft.Office.Interop.Excel._Application excelApp, bool ownsItems)
        {
        }

        internal void AddObject(SearchItem item)
        {
            item.Owner = this;
            this.items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }
}
