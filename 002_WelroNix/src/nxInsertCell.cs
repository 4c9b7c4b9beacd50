/*
 * A cell holding a location and its own value, without an owner.
 */
namespace WelroNix
{
    public partial class nxInsertCell : nxBaseCell, InxCell
    {
        private System.Drawing.Point FLocation = new System.Drawing.Point();
        private object FValue = null;

        public nxInsertCell() { }
    }
}
