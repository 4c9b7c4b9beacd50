namespace WelroNix
{
    /// <summary>
    /// Makes cell views, each with a column of its own kind behind it.
    /// </summary>
    public class nxCellViewFactory
    {
        /// <summary>
        /// A view that shows a cell's value as text.
        /// </summary>
        public InxColumnView CreateText()
        {
            return new nxTextColumn().View;
        }
    }
}
