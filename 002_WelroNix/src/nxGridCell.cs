/*
 * A grid cell that keeps its owning cell collection, position, name, value and a virtual flag.
 * Constructors that take an owner report the new cell to it through DoCellChanged.
 */
using System;
using System.Drawing;

namespace WelroNix
{
    [Serializable]
    public partial class nxGridCell : nxBaseCell, InxCell
    {
        internal nxGridCells FCells;
        private int FCol;
        private string FName;
        private int FRow;
        private object FValue = null;
        private bool FVirtual = false;

        /// <summary>
        /// Starts with no owner.
        /// </summary>
        public nxGridCell()
        {
            FCells = null;
            Value = null;
        }

        /// <summary>
        /// owner must not be null, since DoCellChanged is called on it.
        /// </summary>
        public nxGridCell(nxGridCells owner, object value, Color backcolor) : this()
        {
            this.FCells = owner;
            this.FValue = value;
            this.BackColor = backcolor;
            FCells.DoCellChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// The chained constructor has already called DoCellChanged, so this overload reports the
        /// cell twice.
        /// </summary>
        public nxGridCell(nxGridCells owner, object value) : this(owner, value, SystemColors.Window)
        { this.FCells.DoCellChanged(this, System.EventArgs.Empty); }
    }
}
