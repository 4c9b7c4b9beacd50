using System;

namespace WelroNix
{
    /// <summary>
    /// The InxCell half of nxInsertCell: the cell of the insert row, which holds the value typed
    /// there until the row is added to the grid.
    /// </summary>
    public partial class nxInsertCell
    {
        public string DisplayText
        {
            get { return Convert.ToString(FValue); }
        }

        public System.Drawing.Point Location
        {
            get { return FLocation; }
            set { FLocation = value; }
        }

        public object Value
        {
            get { return FValue; }
            set { FValue = value; }
        }
    }
}
