using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// A column of images from its image list, like nxIconColumn, that can show its image only on
    /// the focused cell.
    /// </summary>
    [Description("Image Column")]
    public class nxImageColumn : nxIconColumn, InxImageColumn
    {
        private nxShowImage FShowImage = nxShowImage.Always;

        public nxImageColumn()
        {
        }

        public nxImageColumn(string header) : base(header)
        {
        }

        /// <summary>
        /// Whether every cell shows its image, or only the focused one.
        /// </summary>
        [DefaultValue(nxShowImage.Always)]
        public nxShowImage ShowImage
        {
            get { return FShowImage; }
            set { FShowImage = value; }
        }
    }
}
