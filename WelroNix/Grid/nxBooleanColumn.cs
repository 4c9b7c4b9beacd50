using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// A column of true/false values, shown and changed as check boxes.
    /// </summary>
    [Description("Boolean Column")]
    public class nxBooleanColumn : nxCheckBoxColumn
    {
        public nxBooleanColumn()
        {
        }

        public nxBooleanColumn(string header) : base(header)
        {
        }
    }
}
