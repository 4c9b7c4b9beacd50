using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// A column of ratings: whole numbers of stars from 0 to 5.
    /// </summary>
    [Description("Star Column")]
    public class nxStarColumn : nxNumberColumn
    {
        public nxStarColumn() : base(null, 0, 5, 0)
        {
        }

        public nxStarColumn(string header) : this()
        {
            Header.Text = header;
        }
    }
}
