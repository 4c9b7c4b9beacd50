using System;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// The properties the date picker and its drop-down share.
    /// </summary>
    public interface InxDatePickerProperties : InxBasePickerproperties
    {
        /// <summary>
        /// The date; DateTime.MinValue means no date.
        /// </summary>
        [Category("WelroNix")]
        DateTime Value { get; set; }
    }
}
