using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// What a grid offers the style painters: its image list and the row indicator bitmaps.
    /// </summary>
    public interface InxGridStyleControl
    {
        Image GridGetHighlightedRowBitmap();

        Image GridGetInsertRowBitmap();

        Image GridGetSelectedRowBitmap();

        ImageList GridHostImageList();
    }
}
