/*
 * Main demo window; the constructor builds the grid, button and label through InitializeComponent.
 */
using System.Windows.Forms;

namespace SpreadSheetDemo
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
