using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Implements a cloneable and abstract class for generating user's views.
    /// </summary>
    public abstract class nxControlView : InxControlView, InxView, ICloneable
    {
        private bool FCaptured;

        private Rectangle FClientRectangle;

        private Control FOwner;

        /// <summary>
        /// Inherited from InxView.
        /// </summary>
        public bool Captured 
        { 
            get => default(bool);
            set
            {
            }
        }



        /// <summary>
        /// Inherited from InxView.
        /// </summary>
        public Rectangle ClientRectangle 
        { 
            // Rectangle is a value type, so this hands out a copy. Adjusting the returned
            // rectangle changes nothing here; assign the whole value back.
            get => default(Rectangle);
            set
            {
            }
        }

        /// <summary>
        /// Inherited from InxView.
        /// </summary>
        public Control Owner 
        { 
            get => default(Control);
            set
            {
            }
        }

        /// <summary>
        /// Protected because the class is abstract. Only subclasses such as nxColumnView create it,
        /// and they must implement OnPaint.
        /// </summary>
        protected nxControlView()
        {
        }

        /// <summary>
        /// Inherited from ICloneable.
        /// </summary>
        public object Clone () { return default(object); }

        /// <summary>
        /// Inherited from InxView.
        /// </summary>
        public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);
    }
}
