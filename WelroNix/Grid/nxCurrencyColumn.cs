using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// A column of amounts of money, shown in the currency format of the current culture.
    /// </summary>
    [Description("Currency Column")]
    public class nxCurrencyColumn : nxNumberColumn
    {
        public nxCurrencyColumn()
        {
            Format = "C";
        }

        public nxCurrencyColumn(string header) : this()
        {
            Header.Text = header;
        }
    }
}
