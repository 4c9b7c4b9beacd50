using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The drop-down button of a picker: a combo-box arrow that follows the mouse state.
    /// </summary>
    [ToolboxItem(false)]
    public class nxSideButton : nxUserSideButton
    {
        public nxSideButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ButtonState state = ButtonState.Normal;
            if (this.State == nxButtonState.Disabled)
                state = ButtonState.Inactive;
            else if (this.State == nxButtonState.Pressed)
                state = ButtonState.Pushed;
            ControlPaint.DrawComboButton(e.Graphics, this.ClientRectangle, state);
        }
    }
}
