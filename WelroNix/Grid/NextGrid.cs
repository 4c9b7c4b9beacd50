namespace WelroNix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The grid control: it owns the columns, the rows (Data) and the views, paints through its
    /// active view and style painter, and scrolls with the two bars of nxScrollControl.
    /// </summary>
    [ToolboxItem(true), DesignTimeVisible(true)]
    public partial class NextGrid : nxScrollControl, InxGridControl, InxGridStyleControl
    {
    }
}
