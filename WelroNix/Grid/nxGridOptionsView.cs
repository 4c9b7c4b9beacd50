using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// What a grid is to show besides its cells: check boxes in the rows, the report header, tree
    /// lines. The views of this library draw none of them, so the settings are kept for designer
    /// code only.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class nxGridOptionsView
    {
        [DefaultValue(false)]
        public bool ShowCheckBoxes { get; set; }

        [DefaultValue(false)]
        public bool ShowReport { get; set; }

        [DefaultValue(false)]
        public bool ShowTree { get; set; }
    }
}
