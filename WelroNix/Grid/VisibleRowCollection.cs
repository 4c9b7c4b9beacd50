using System.Collections.Generic;

namespace WelroNix
{
    /// <summary>
    /// The indices of the rows a grid shows, in display order.
    /// </summary>
    public class VisibleRowCollection
    {
        private readonly List<int> FRows;

        public VisibleRowCollection(IEnumerable<int> rows)
        {
            FRows = new List<int>(rows);
        }

        public int Count
        {
            get { return FRows.Count; }
        }

        public int this[int index]
        {
            get { return FRows[index]; }
        }

        /// <summary>
        /// The place of row index among the shown rows, -1 when it is not shown.
        /// </summary>
        public int IndexOf(int index)
        {
            return FRows.IndexOf(index);
        }
    }
}
