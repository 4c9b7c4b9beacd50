/*
 * Describes one control placed on a slide: which kind of control it is, which grid column it
 * belongs to, and its colors, position, size and text. nxBaseSlideControl keeps all of these in
 * its own fields, and nxSlide.FromXml builds it when no live controls are wanted.
 * nxEditSlideControl wraps a real Windows Forms control and forwards the five appearance
 * properties to it. Setting them therefore recolors, moves or resizes that control at once, while
 * the type and column index stay in the base fields. No setter raises an event; each one writes
 * only when the value differs.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using WelroNix;
using System.Drawing.Drawing2D;

namespace WelroNix
{
    /// <summary>
    /// Category("WelroNix") on each property groups it under that heading in a property grid.
    /// </summary>
    public class nxBaseSlideControl : InxSlideControl
    {

        #region Constructors

        public nxBaseSlideControl(nxSlideControlTypes SlideControlType, int ColumnIndex)
        {
            this.SlideControlType = SlideControlType;
            this.ColumnIndex = ColumnIndex;
        }

        #endregion

        #region Public Properties

        [Category("WelroNix")]
        public virtual Color BackColor
        {
            get
            {
                return fBackColor;
            }

            set
            {
                if (fBackColor != value)
                {
                    fBackColor = value;

                }
            }
        }
        [Category("WelroNix")]
        public int ColumnIndex
        {
            get
            {
                return fColumnIndex;
            }
            set
            {
                if (fColumnIndex != value)
                {
                    fColumnIndex = value;

                }
            }
        }

        [Category("WelroNix")]
        public virtual Color ForeColor
        {
            get
            {
                return fForeColor;
            }
            set
            {
                if (fForeColor != value)
                {
                    fForeColor = value;

                }
            }
        }
        [Category("WelroNix")]
        public virtual Point Location
        {
            get
            {
                return fLocation;
            }
            set
            {
                if (fLocation != value)
                {
                    fLocation = value;

                }
            }
        }
        [Category("WelroNix")]
        public virtual Size Size
        {
            get
            {
                return fSize;
            }
            set
            {
                if (fSize != value)
                {
                    fSize = value;

                }
            }
        }
        [Category("WelroNix")]
        public nxSlideControlTypes SlideControlType
        {
            get
            {
                return fSlideControlType;
            }
            // Private, so only the constructor fixes the type; ColumnIndex can still be changed
            // later.
            private set
            {
                if (fSlideControlType != value)
                {
                    fSlideControlType = value;

                }
            }
        }
        [Category("WelroNix")]
        public virtual string Text
        {
            get
            {
                return fText;
            }
            set
            {
                if (fText != value)
                {
                    fText = value;

                }
            }
        }

        #endregion Public Properties

        #region Fields

        /// <summary>
        /// An nxEditSlideControl leaves fBackColor, fForeColor, fLocation, fSize and fText at their
        /// defaults, because its overrides bypass them.
        /// </summary>
        private Color fBackColor;
        private int fColumnIndex;
        private Color fForeColor;
        private Point fLocation;
        private Size fSize;
        private nxSlideControlTypes fSlideControlType;
        private string fText;

        #endregion Fields
    }

    public class nxEditSlideControl : nxBaseSlideControl
    {


        #region Fields

        private Control FSlideControl;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The base constructor runs first and sets only the non-virtual SlideControlType and
        /// ColumnIndex, so nothing touches the wrapped control before it is stored here.
        /// SlideControl must not be null, since every forwarded property dereferences it.
        /// </summary>
        public nxEditSlideControl(Control SlideControl, nxSlideControlTypes SlideControlType, int ColumnIndex)
          : base(SlideControlType, ColumnIndex)
        {
            this.SlideControl = SlideControl;
        }

        #endregion Constructors

        #region Public Properties

        [Category("WelroNix")]
        public override Color BackColor
        {
            get
            {
                return SlideControl.BackColor;
            }

            set
            {
                if (SlideControl.BackColor != value)
                {
                    SlideControl.BackColor = value;

                }
            }
        }
        [Category("WelroNix")]
        public override Color ForeColor
        {
            get
            {
                return SlideControl.ForeColor;
            }
            set
            {
                if (SlideControl.ForeColor != value)
                {
                    SlideControl.ForeColor = value;

                }
            }
        }
        [Category("WelroNix")]
        public override Point Location
        {
            get
            {
                return SlideControl.Location;
            }
            set
            {
                if (SlideControl.Location != value)
                {
                    SlideControl.Location = value;

                }
            }
        }
        [Category("WelroNix")]
        public override Size Size
        {
            get
            {
                // Read from the control each time, so a size the control picks for itself, as an
                // auto-sized label does, is what this returns and what nxSlide.ToXml writes.
                return SlideControl.Size;
            }
            set
            {
                if (SlideControl.Size != value)
                {
                    SlideControl.Size = value;

                }
            }
        }
        /// <summary>
        /// Browsable(false) keeps the wrapped control out of the property grid, and Hidden keeps
        /// the designer from serializing it; its appearance stays editable through the overrides.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("WelroNix")]
        public Control SlideControl
        {
            get
            {
                return FSlideControl;
            }

            private set
            {
                if (FSlideControl != value)
                {
                    FSlideControl = value;

                }
            }
        }
        [Category("WelroNix")]
        public override string Text
        {
          // For a CheckBox this is the caption beside the box.
          get
          {
            return SlideControl.Text;
          }
          set
          {
            if (SlideControl.Text != value)
            {
              SlideControl.Text = value;
            }
          }
        }

        #endregion Public Properties
    }
}
