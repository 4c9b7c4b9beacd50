/*
 * Exposes a fixed set of column settings as one flat object. Each property forwards straight to
 * the owner column or to its Header or Footer, so it keeps no values of its own and every change
 * shows on the column at once.
 */
using System.Drawing;

namespace WelroNix
{
    /// <summary>
    /// The "Quick Edit" settings of a column, as the designer shows them: each one reads and
    /// writes the owner column's own setting.
    /// </summary>
    public class nxSimpleUserProperties : InxSimpleProperties
    {
        /// <summary>
        /// The column every property reads and writes; while it is null, each property access
        /// throws NullReferenceException.
        /// </summary>
        private nxUserColumn FOwner;

        public nxSimpleUserProperties(nxUserColumn owner)
        {
            FOwner = owner;
        }

        public ContentAlignment Alignment
        {
            get { return FOwner.Alignment; }
            set { FOwner.Alignment = value; }
        }

        public bool Editing
        {
            get { return FOwner.Editing; }
            set { FOwner.Editing = value; }
        }

        public bool Enabled
        {
            get { return FOwner.Enabled; }
            set { FOwner.Enabled = value; }
        }

        /// <summary>
        /// The formula of the column's footer.
        /// </summary>
        public nxFormulaKind FormulaKind
        {
            get { return FOwner.Footer.FormulaKind; }
            set { FOwner.Footer.FormulaKind = value; }
        }

        public string HeaderText
        {
            get { return FOwner.Header.Text; }
            set { FOwner.Header.Text = value; }
        }

        public bool Inserting
        {
            get { return FOwner.Inserting; }
            set { FOwner.Inserting = value; }
        }

        public InxColumn Owner
        {
            get { return FOwner; }
            // The setter casts, so assigning an InxColumn that is not an nxUserColumn throws
            // InvalidCastException.
            set { FOwner = (nxUserColumn)value; }
        }

        public int Position
        {
            get { return FOwner.Position; }
            set { FOwner.Position = value; }
        }

        public bool Visible
        {
            get { return FOwner.Visible; }
            set { FOwner.Visible = value; }
        }

        public int Width
        {
            get { return FOwner.Width; }
            set { FOwner.Width = value; }
        }
    }
}
