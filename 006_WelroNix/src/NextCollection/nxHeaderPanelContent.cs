/*
 * Panel hidden from the toolbox whose empty OnPaint never calls the base, so Paint handlers never
 * run.
 */
#region ================== Namespaces

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

#endregion

namespace WelroNix.NextCollection
{
    [ToolboxItem(false)]
    public class nxHeaderPanelContent : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}
