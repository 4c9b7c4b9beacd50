/*
 * Presents the grid's top-level rows as a list over fGrid.Data without a store of its own. Count,
 * indexing and lookup read Data.Children, while adding, inserting, clearing and removing go
 * through Data's row methods. Add with values may first append text columns so every value has
 * one, then fills a new row. Prepare gives a row and its nested rows the default height and pads
 * their cells with null cells up to the column count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace WelroNix
{
    /// <summary>
    /// The top-level rows of a NextGrid, kept in its data; every row added through it gets one
    /// cell per column and the height DefaultSize.
    /// </summary>
    public class nxGridRows : IList
    {
        private readonly NextGrid fGrid;

        public nxGridRows(NextGrid grid)
        {
            fGrid = grid;
        }

        public int Count
        {
            get { return fGrid.Data.ChildCount; }
        }

        /// <summary>
        /// Height of the rows added from now on: the height of the grid's DefaultRow.
        /// </summary>
        public int DefaultSize
        {
            get { return fGrid.DefaultRow.Height; }
            // The height lives in the grid's DefaultRow, so a new value reaches rows prepared
            // later; rows already prepared keep their height.
            set { fGrid.DefaultRow.Height = value; }
        }

        public nxGridRow this[int index]
        {
            get
            {
                // Checked here so that a bad index raises ArgumentOutOfRangeException, which
                // RemoveAt and the non-generic indexer inherit.
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                return (nxGridRow)fGrid.Data.Children[index];
            }
        }

        /// <summary>
        /// Adds an empty row and returns its index.
        /// </summary>
        public int Add()
        {
            Add(new object[0]);
            // The new row is last, so its index is Count - 1.
            return Count - 1;
        }

        /// <summary>
        /// Adds a row holding values, one per column from the first; missing values are null.
        /// </summary>
        public nxGridRow Add(params object[] values)
        {
            // Example: with 2 columns and 4 values, Column3 and Column4 are appended. Without
            // AutoGenerateColumns, surplus values still go to Fill.
            if (fGrid.AutoGenerateColumns)
                while (fGrid.Columns.Count < values.Length)
                    fGrid.Columns.Add(new nxTextColumn("Column" + (fGrid.Columns.Count + 1)));
            nxGridRow row = new nxGridRow();
            row.Fill(values);
            Add(row);
            return row;
        }

        public void Add(nxGridRow row)
        {
            fGrid.Data.AddRow(row);
        }

        /// <summary>
        /// Inserts a row holding values at index, as Add does at the end.
        /// </summary>
        public nxGridRow Insert(int index, params object[] values)
        {
            // Unlike Add, no columns are generated for surplus values.
            nxGridRow row = new nxGridRow();
            row.Fill(values);
            Insert(index, row);
            return row;
        }

        public void Insert(int index, nxGridRow row)
        {
            fGrid.Data.InsertRow(index, row);
        }

        public void Clear()
        {
            if (Count > 0)
                fGrid.Data.ClearRows();
        }

        public bool Contains(nxGridRow row)
        {
            return IndexOf(row) >= 0;
        }

        public int IndexOf(nxGridRow row)
        {
            // An empty grid answers -1 without searching Children.
            return Count > 0 ? fGrid.Data.Children.IndexOf(row) : -1;
        }

        public void Remove(nxGridRow row)
        {
            // A row that is not in the grid is ignored rather than passed to RemoveRow.
            if (Contains(row))
                fGrid.Data.RemoveRow(row);
        }

        public void RemoveAt(int index)
        {
            Remove(this[index]);
        }

        public IEnumerator GetEnumerator()
        {
            // Count is read on every step, so adding or removing rows while enumerating changes
            // how far it goes.
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        internal void Prepare(nxGridRow row)
        {
            row.Height = DefaultSize;
            // Only missing cells are added: a row with 2 cells in a 5-column grid gets 3. A row
            // with more cells than columns keeps them all.
            while (row.Cells.Count < fGrid.Columns.Count)
                row.Cells.Add(new nxGridCell(row.Cells, null));
            // Nested rows are prepared the same way, to any depth.
            foreach (nxGridRow child in row.Children)
                Prepare(child);
        }

        #region IList
        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        int IList.Add(object value)
        {
            // A value that is not an nxGridRow fails the cast. The returned index assumes the row
            // went to the end.
            Add((nxGridRow)value);
            return Count - 1;
        }

        bool IList.Contains(object value)
        {
            // as turns a value of another type into null instead of throwing.
            return Contains(value as nxGridRow);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as nxGridRow);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (nxGridRow)value);
        }

        void IList.Remove(object value)
        {
            Remove(value as nxGridRow);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // Rows are written from index onward, one array slot per row, in list order.
            for (int i = 0; i < Count; i++)
                array.SetValue(this[i], index + i);
        }
        #endregion
    }
}
