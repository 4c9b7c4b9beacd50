using System;

namespace WelroNix
{
    /// <summary>
    /// Implemented by both nxGuidPicker and nxGuidPickerControl, with the picker forwarding Value
    /// to its control.
    /// </summary>
    public interface InxGuidPickerProperties : InxBasePickerproperties
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        Guid Value { get; set; }
    }
}
