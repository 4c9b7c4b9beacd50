/*
 * A property-grid converter for a Control-typed property of an nxButton. It offers the visible
 * controls that share the button's parent, excluding the button itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    public class nxSiblingConverter : ReferenceConverter
    {
        public nxSiblingConverter()
            : base(typeof(Control))
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            nxButton button = context.Instance as nxButton;
            if (button != null && button.Parent != null)
            {
                List<Control> BtnSiblings = new List<Control>();
                foreach (Control control in button.Parent.Controls)
                {
                    if (control != button && control.Visible)
                        BtnSiblings.Add(control);
                }
                return new StandardValuesCollection(BtnSiblings);
            }
            // When the edited object is not an nxButton or has no parent, no list is offered.
            return null;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means only the listed siblings can be chosen; no free text is accepted.
            return true;
        }
    }
}
