using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Design;
namespace WelroNix
{
    /// <summary>
    /// Drop-down picker with a "Filter:" label over a text box, in a fixed 180 by 200 pixel area.
    /// It drops down for its owner, the grid; Enter or Escape in the text box closes it.
    /// </summary>
    public partial class nxFilterDropControl : nxBasePickerControl
    {


        private TextBox FilterTextBox;

        public nxFilterDropControl(Control Owner)
          : base()
        {
            Label FilterLabel = new Label();
            FilterLabel.Text = "Filter:";
            FilterLabel.Parent = this;
            FilterLabel.SetBounds(8, 8, 125, 12);

            FilterTextBox = new TextBox();
            FilterTextBox.Parent = this;
            FilterTextBox.SetBounds(8, 24, 160, 19);
            FilterTextBox.TextChanged += FilterTextBox_TextChanged;

           this.Width = 180;
            this.Height = 200;
            DoInitBaseControl(Owner, new Control[] { FilterTextBox });
        }



    }
}
