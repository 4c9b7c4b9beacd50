using System.ComponentModel;
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// A column of colours, shown by their names (or #RRGGBB for colours without a name).
    /// </summary>
    [Description("Color Column")]
    public class nxColorColumn : nxTextColumn
    {
        public nxColorColumn()
        {
        }

        public nxColorColumn(string header) : base(header)
        {
        }

        public override string GetDisplayText(object value)
        {
            if (value is Color)
                return base.GetDisplayText(ColorTranslator.ToHtml((Color)value));
            return base.GetDisplayText(value);
        }
    }
}
