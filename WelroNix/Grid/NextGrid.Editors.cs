namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// What the design-time side needs of the grid: its designer, its services (the type editors
    /// of the smart tag take the grid as their service provider) and a maker of cell views.
    /// </summary>
    [Designer(typeof(NextGridControlDesigner))]
    public partial class NextGrid : IServiceProvider
    {
        private nxCellViewFactory fFactory;
        private Font fHeaderFont;
        private nx3dVerticalAlignment fHeaderVerticalAlignment = nx3dVerticalAlignment.Center;
        private bool fHotTracking;
        private nxGridOptionsView fOptionsView = new nxGridOptionsView();

        /// <summary>
        /// The cell at column x of row y; null outside the rows and columns.
        /// </summary>
        public nxGridCell this[int x, int y]
        {
            get { return fData[x, y]; }
        }

        /// <summary>
        /// The selected cell; setting a cell selects it.
        /// </summary>
        [Browsable(false)]
        public nxGridCell CurrentCell
        {
            get { return fData[fData.SelectedColumn, fData.SelectedRow]; }
            set
            {
                if (value != null)
                    SelectCell(value.Location.X, value.Location.Y, Keys.None);
            }
        }

        /// <summary>
        /// The row of the selected cell, null when no row is selected.
        /// </summary>
        [Browsable(false)]
        public nxGridRow CurrentRow
        {
            get { return fData[fData.SelectedRow]; }
        }

        /// <summary>
        /// The view the grid shows, as View.
        /// </summary>
        [Browsable(false)]
        public nxGridView DefaultView
        {
            get { return View; }
            set { View = value; }
        }

        /// <summary>
        /// The font of the column headers; setting it gives it to the headers of every column the
        /// grid has. Null is the grid's font.
        /// </summary>
        [DefaultValue(null)]
        public Font HeaderFont
        {
            get { return fHeaderFont ?? Font; }
            set
            {
                fHeaderFont = value;
                for (int i = 0; i < fColumns.Count; i++)
                    fColumns[i].Header.Font = HeaderFont;
                Invalidate();
            }
        }

        /// <summary>
        /// Where the header texts stand in their height; setting it moves the texts of the headers
        /// of every column the grid has, keeping their left, centre or right.
        /// </summary>
        [DefaultValue(nx3dVerticalAlignment.Center)]
        public nx3dVerticalAlignment HeaderVerticalAlignment
        {
            get { return fHeaderVerticalAlignment; }
            set
            {
                fHeaderVerticalAlignment = value;
                for (int i = 0; i < fColumns.Count; i++)
                    fColumns[i].Header.Alignment = AlignVertically(fColumns[i].Header.Alignment, value);
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the row under the mouse is to be shown as hot. The views of this library draw no
        /// hot row, so the setting is kept for designer code only.
        /// </summary>
        [DefaultValue(false)]
        public bool HotTracking
        {
            get { return fHotTracking; }
            set { fHotTracking = value; }
        }

        /// <summary>
        /// What the grid is to show besides its cells.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxGridOptionsView OptionsView
        {
            get { return fOptionsView; }
        }

        /// <summary>
        /// The width of the row indicator on the left of the rows, 0 when the view shows none.
        /// </summary>
        [Browsable(false)]
        public int RowHeadersWidth
        {
            get
            {
                nxRowGridView view = fActiveView as nxRowGridView;
                return view != null && view.ShowIndicator ? view.IndicatorWidth : 0;
            }
        }

        /// <summary>
        /// Writes the value being edited into its cell and ends editing; true, as the value is
        /// always taken. The context names the occasion and changes nothing.
        /// </summary>
        public bool CommitEdit(DataGridViewDataErrorContexts context)
        {
            AssignEditing(true);
            return true;
        }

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
        /// alignment moved to the top, middle or bottom, keeping its left, centre or right:
        /// TopRight aligned to the bottom is BottomRight.
        /// </summary>
        private static ContentAlignment AlignVertically(ContentAlignment alignment, nx3dVerticalAlignment vertical)
        {
            int value = (int)alignment;
            int horizontal = value >= 256 ? value / 256 : value >= 16 ? value / 16 : value;
            int row = vertical == nx3dVerticalAlignment.Top ? 1 : vertical == nx3dVerticalAlignment.Bottom ? 256 : 16;
            return (ContentAlignment)(horizontal * row);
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
