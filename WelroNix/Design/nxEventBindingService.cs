using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace WelroNix
{
    /// <summary>
    /// The event binding service of the grid's smart tag. There is no code editor behind it: a new
    /// handler is named after the component and the event (nextGrid1_SelectionChanged), no
    /// existing method is offered and no code is shown.
    /// </summary>
    public class nxEventBindingService : EventBindingService
    {
        public nxEventBindingService(IDesignerHost host)
            : base(host)
        {
        }

        protected override string CreateUniqueMethodName(IComponent component, EventDescriptor e)
        {
            string name = component.Site == null ? component.GetType().Name : component.Site.Name;
            return name + "_" + e.Name;
        }

        protected override ICollection GetCompatibleMethods(EventDescriptor e)
        {
            return new string[0];
        }

        protected override bool ShowCode()
        {
            return false;
        }

        protected override bool ShowCode(int lineNumber)
        {
            return false;
        }

        protected override bool ShowCode(IComponent component, EventDescriptor e, string methodName)
        {
            return false;
        }
    }
}
