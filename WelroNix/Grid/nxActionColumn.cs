using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// A column of buttons, each one standing for an action on its row.
    /// </summary>
    [Description("Action Column")]
    public class nxActionColumn : nxButtonColumn
    {
        public nxActionColumn()
        {
        }

        public nxActionColumn(string header) : this()
        {
            Header.Text = header;
        }
    }
}
