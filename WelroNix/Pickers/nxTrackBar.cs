using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The look of an nxTrackBar.
    /// </summary>
    public enum nxTrackBarStyle
    {
        Normal,
        /// <summary>
        /// A low bar without tick marks, for tight layouts.
        /// </summary>
        Thin
    }

    /// <summary>
    /// The colours of a track bar's handle in each of its states.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class nxTrackBarColors
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FocusedColor { get; set; }
        public Color ForeColor { get; set; }
        public Color MouseOverColor { get; set; }
        public Color PressedColor { get; set; }
        public Color SelectedColor { get; set; }
    }

    /// <summary>
    /// A track bar (the time picker's sliders). Value, Minimum, Maximum, SmallChange, LargeChange
    /// and ValueChanged are the TrackBar's own.
    /// </summary>
    [ToolboxItem(true)]
    public class nxTrackBar : TrackBar
    {
        private nxTrackBarStyle FStyle = nxTrackBarStyle.Normal;
        private int FAskedHeight;

        public nxTrackBar()
        {
            this.HandleColors = new nxTrackBarColors();
            this.SubHandleColors = new nxTrackBarColors();
        }

        /// <summary>
        /// Thin drops the tick marks and lets the bar be as low as its Size says.
        /// </summary>
        [Category("WelroNix"), DefaultValue(nxTrackBarStyle.Normal)]
        public nxTrackBarStyle Style
        {
            get { return this.FStyle; }
            set
            {
                this.FStyle = value;
                this.AutoSize = value != nxTrackBarStyle.Thin;
                this.TickStyle = value == nxTrackBarStyle.Thin ? TickStyle.None : TickStyle.BottomRight;
                // A designer sets Size before Style, while the bar still sizes itself: the thin bar
                // takes back the height it was given.
                if (value == nxTrackBarStyle.Thin && this.FAskedHeight > 0)
                    this.Height = this.FAskedHeight;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if ((specified & BoundsSpecified.Height) != 0)
                this.FAskedHeight = height;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Colours of the handle.
        /// </summary>
        [Category("WelroNix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxTrackBarColors HandleColors { get; private set; }

        /// <summary>
        /// Colours of the mark drawn on the handle.
        /// </summary>
        [Category("WelroNix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxTrackBarColors SubHandleColors { get; private set; }

        /// <summary>
        /// Name of the mark drawn on the handle.
        /// </summary>
        [Category("WelroNix"), DefaultValue(null)]
        public string TextSubHandle { get; set; }
    }
}
