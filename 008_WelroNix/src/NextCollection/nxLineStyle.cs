/*
 * A line description made of a color and a width, with a Change event, shown as an expandable
 * entry in the property grid through nxLineStyleTypeConverter. Event subscription, both property
 * accessors and OnChange each cast the object from Module.Invoke.Invoke to a private delegate and
 * call it with this instance. The backing fields start at black and width 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace WelroNix.NextCollection
{
    /// <summary>
    /// Putting the converter on the class makes any property of type nxLineStyle, such as
    /// nxDivider.LineStyle, use it in the property grid.
    /// </summary>
    [TypeConverter(typeof(nxLineStyleTypeConverter))]
    public class nxLineStyle
    {
        /// <summary>
        /// Holds the Change subscribers. Because the event declares its own add and remove
        /// accessors, C# creates no storage for it, so this separate field exists.
        /// </summary>
        private EventHandler _Change;

        public event EventHandler Change
        {
            add
            {
                try
                {
                    ((nxLineStyle.ChangeAdder)Module.Invoke.Invoke(78))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
            remove
            {
                try
                {
                    ((nxLineStyle.ChangeRemover)Module.Invoke.Invoke(79))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        public Color Color
        {
            get
            {
                try
                {
                    return( (nxLineStyle.ColorGetter)Module.Invoke.Invoke(80))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set
            {
                try
                {
                    ((nxLineStyle.ColorSetter)Module.Invoke.Invoke(81))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        /// <summary>
        /// DefaultValue(1) matches the _Width initializer, so the designer writes Width into
        /// generated code only when it differs from 1.
        /// </summary>
        [DefaultValue(1)]
        public int Width
        {
            get
            {
                try
                {
                    return( (nxLineStyle.WidthGetter)Module.Invoke.Invoke(82))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set
            {
                try
                {
                    ((nxLineStyle.WidthSetter)Module.Invoke.Invoke(83))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        /// <summary>
        /// Protected, so derived classes can call it as well. The delegate receives only this line
        /// style, with no event arguments.
        /// </summary>
        protected void OnChange()
        {
            try
            {
                ((nxLineStyle.OnChangeInvoker)Module.Invoke.Invoke(84))(this) ;
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Starting values for each new line style: black, one unit wide.
        /// </summary>
        private Color _Color = Color.Black;
        private int _Width = 1;

        private delegate void OnChangeInvoker(nxLineStyle p0) ;

        private delegate void ChangeAdder(nxLineStyle p0, EventHandler value) ;

        private delegate Color ColorGetter(nxLineStyle p0) ;

        private delegate int WidthGetter(nxLineStyle p0) ;

        private delegate void ChangeRemover(nxLineStyle p0, EventHandler value) ;

        private delegate void ColorSetter(nxLineStyle p0, Color value) ;

        private delegate void WidthSetter(nxLineStyle p0, int value) ;
    }
}
