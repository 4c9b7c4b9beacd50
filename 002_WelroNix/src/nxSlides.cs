using System.Windows.Forms;
using System.Drawing.Design;

namespace WelroNix
{
    /// <summary>
    /// Slides owned by an animated grid control; each slide is wrapped in an nxCollectionItem.
    /// </summary>
    public class nxSlides : nxCollection<nxSlide, InxGridControl>
    {
        #region Constructor

        public nxSlides(InxGridControl Owner)
            : base(Owner)
        {
        }

        #endregion Constructor

        /// <summary>
        /// The slide at index.
        /// </summary>
        new public nxSlide this[int index]
        {
            get { return (nxSlide)base[index]; }
            set { base[index] = value; }
        }
    }
}
