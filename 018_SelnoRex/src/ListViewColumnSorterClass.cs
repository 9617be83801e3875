using System.Collections;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// ListView 列排序
    /// </summary>
    public class ListViewColumnSorterClass : IComparer
    {
        public int SortColumn = 0;
        public SortOrder Order = SortOrder.None;
        private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();

        public int Compare(object x, object y)
        {
            ListViewItem lx = (ListViewItem)x;
            ListViewItem ly = (ListViewItem)y;
            string sx = SortColumn < lx.SubItems.Count ? lx.SubItems[SortColumn].Text : "";
            string sy = SortColumn < ly.SubItems.Count ? ly.SubItems[SortColumn].Text : "";
            int result = ObjectCompare.Compare(sx, sy);
            if (Order == SortOrder.Ascending)
            {
                return result;
            }
            if (Order == SortOrder.Descending)
            {
                return -result;
            }
            return 0;
        }
    }
}
