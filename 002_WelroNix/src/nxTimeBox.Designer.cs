namespace WelroNix {
    using System;

    public partial class nxTimeBox {

        /// <summary>
        /// The labels follow the box whenever it moves, resizes, changes margin or parent.
        /// </summary>
        private void InitializeComponent() {
            this.ParentChanged += new EventHandler(this.nxTimeBox_ParentChanged);
            this.Move += new EventHandler(this.nxTimeBox_LayoutChanged);
            this.Resize += new EventHandler(this.nxTimeBox_LayoutChanged);
            this.MarginChanged += new EventHandler(this.nxTimeBox_LayoutChanged);
        }
    }
}
