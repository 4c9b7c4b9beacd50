namespace WelroNix.NorsaLia {
    using System.Windows.Forms;

    // The member bodies that nxEnumPair reaches through Module.Invoke.
    public partial class nxEnumPair
    {
        static nxEnumPair()
        {
            Module.Invoke.Register(1324, new EnumPairGetterHandler(cb => (nxEnumPair)cb.SelectedItem));
            Module.Invoke.Register(1325, new ToStringHandler(p0 => p0.Name));
        }
    }
}
