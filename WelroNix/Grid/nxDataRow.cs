namespace WelroNix
{
    /// <summary>
    /// A grid row made with its cells: as many empty cells as asked for, the first being its value
    /// cell, named "value", whose text is the row's Value.
    /// </summary>
    public class nxDataRow : nxGridRow
    {
        private bool fGroup = false;

        public nxDataRow(int cellCount)
        {
            for (int i = 0; i < cellCount; i++)
                Cells.Add(i == 0 ? "value" : null, null);
        }

        /// <summary>
        /// Whether the row stands for a group of entries (a folder in a file list) rather than for
        /// one entry.
        /// </summary>
        public bool Group
        {
            get { return fGroup; }
            set { fGroup = value; }
        }
    }
}
