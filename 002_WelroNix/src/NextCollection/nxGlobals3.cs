/*
 * Declares single-choice option enums for the NextCollection controls. They cover cursor handling,
 * flip button and header styles, header and image layout, link hit area, orientation, text
 * decoration and case, and which area toggles. No member has an explicit value, so each enum
 * numbers its members from 0.
 */
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
    public enum nxCursorMode
    {
        CurrentCursor,
        UseWaitCursor
    }

    public enum nxFlipButtonStyle
    {
        Square,
        Triangle,
        Circle
    }

    public enum nxFlipHeaderStyle
    {
        Solid,
        VertGradient,
        VertGradientInverted,
        Gradient
    }

    public enum nxHeaderLayout
    {
        LeftToRight,
        RightToLeft
    }

    public enum nxImagePosition
    {
        Before,
        After
    }

    public enum nxLinkArea
    {
        ClientRectangle,
        ImageAndText
    }

    public enum nxOrientation
    {
        Horizontal,
        Vertical
    }

    public enum nxTextDecoration
    {
        /// <summary>
        /// Inherit is declared first, so it is 0 and is what an unset field of this type holds.
        /// </summary>
        Inherit,
        None,
        Underline,
        LineTrough,
        Overline
    }

    public enum nxTextTransform
    {
        None,
        Uppercase,
        Capitalize,
        Lowercase
    }

    public enum nxToggleArea
    {
        Button,
        Header,
        None,
        Both
    }
}
