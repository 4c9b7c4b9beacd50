using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The slide on screen: a panel that holds the slide's controls where the slides editor lays
    /// them out and previews the slide. The slide stands for its panel wherever a control is
    /// wanted, and its place, size, colour, name and text are the panel's.
    /// </summary>
    public partial class nxSlide
    {
        private SlidePanel fPanel;

        public static implicit operator Control(nxSlide slide)
        {
            return slide == null ? null : slide.Panel;
        }

        /// <summary>
        /// The slide whose panel control is, null for any other control.
        /// </summary>
        public static nxSlide FromControl(Control control)
        {
            SlidePanel panel = control as SlidePanel;
            return panel == null ? null : panel.Slide;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColor
        {
            get { return Panel.BackColor; }
            set { Panel.BackColor = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control.ControlCollection Controls
        {
            get { return Panel.Controls; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point Location
        {
            get { return Panel.Location; }
            set { Panel.Location = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Name
        {
            get { return Panel.Name; }
            set { Panel.Name = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size Size
        {
            get { return Panel.Size; }
            set { Panel.Size = value; }
        }

        /// <summary>
        /// The index of the slide in its collection that the panel shows, -1 for none. It is the
        /// panel's Tag, so the controls on the panel find it there.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SlidesIndex
        {
            get { return Panel.Tag is int ? (int)Panel.Tag : -1; }
            set { Panel.Tag = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TabIndex
        {
            get { return Panel.TabIndex; }
            set { Panel.TabIndex = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Text
        {
            get { return Panel.Text; }
            set { Panel.Text = value; }
        }

        private SlidePanel Panel
        {
            get
            {
                if (fPanel == null)
                    fPanel = new SlidePanel(this);
                return fPanel;
            }
        }

        public void BringToFront()
        {
            Panel.BringToFront();
        }

        private class SlidePanel : Panel
        {
            public readonly nxSlide Slide;

            public SlidePanel(nxSlide slide)
            {
                Slide = slide;
                Tag = -1;
            }
        }
    }
}
