namespace WelroNix
{
    /// <summary>
    /// State of the form whose controls are being built.
    /// </summary>
    public static class nxParentForm
    {
        /// <summary>
        /// True while a form builds its controls; controls then leave positioning until it is
        /// done. A form sets it around its InitializeComponent.
        /// </summary>
        public static bool FormLoading { get; set; }
    }
}
