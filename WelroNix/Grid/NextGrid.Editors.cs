namespace WelroNix
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// What the design-time side needs of the grid: its designer, its services (the type editors
    /// of the smart tag take the grid as their service provider) and a maker of cell views.
    /// </summary>
    [Designer(typeof(NextGridControlDesigner))]
    public partial class NextGrid : IServiceProvider
    {
        private nxCellViewFactory fFactory;

        /// <summary>
        /// Makes the cell views the editors put into their own rows.
        /// </summary>
        [Browsable(false)]
        public nxCellViewFactory Factory
        {
            get
            {
                if (fFactory == null)
                    fFactory = new nxCellViewFactory();
                return fFactory;
            }
        }

        /// <summary>
        /// The services of the grid's site; none when the grid is not sited.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }
    }
}
