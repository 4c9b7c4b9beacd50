/*
 * A Panel subclass hidden from the Toolbox whose paint override only defers to the base Panel
 * painting.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
    [ToolboxItem(false)]
    public class nxHeaderPanelContent : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {                        
            base.OnPaint(e);            
        }   
    }
}
