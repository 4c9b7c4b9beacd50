namespace WelroNix
{
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The members of NextGrid that set up its report view and the look of its rows: the
    /// colour of every second row and anti-aliased cell text.
    /// </summary>
    public partial class NextGrid
    {
        private Color fAlternatingRowColor = Color.Empty;
        private bool fAntiAliasingText = false;

        /// <summary>
        /// Background of the odd rows (the second, fourth …); Empty paints them like the others.
        /// </summary>
        [DefaultValue(typeof(Color), "Empty")]
        public Color AlternatingRowColor
        {
            get { return fAlternatingRowColor; }
            set { fAlternatingRowColor = value; Invalidate(); }
        }

        /// <summary>
        /// Whether the cells' text is drawn anti-aliased.
        /// </summary>
        [DefaultValue(false)]
        public bool AntiAliasingText
        {
            get { return fAntiAliasingText; }
            set { fAntiAliasingText = value; Invalidate(); }
        }

        /// <summary>
        /// The grid's report view: the first of its views that is one, null when none is.
        /// </summary>
        [Browsable(false)]
        public nxReportGridView ReportView
        {
            get
            {
                for (int i = 0; i < fViews.Count; i++)
                    if (fViews[i] is nxReportGridView)
                        return (nxReportGridView)fViews[i];
                return null;
            }
        }
    }
}
