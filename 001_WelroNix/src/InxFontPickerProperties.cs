using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {
    /// <summary>
    /// InxFontPickerProperties type
    /// </summary>
    public interface InxFontPickerProperties : InxBasePickerproperties {
        /// <summary>
        /// Gets or sets a value indicating whether the user can change the font 
        /// to include other scripts (such as Cyrillic and Greek).
        /// </summary>
        bool AllowScriptChange { get; set; }

        /// <summary>
        /// The font to set on the PickerControl.
        /// </summary>
        Font Value { get; set; }
    }
}
