/*
 * A text box for typing a time of day, checked as a DateTime by a nxValidatingDateTimeHelper that
 * the constructor attaches. Fields keep the allowed range, the prompt and units labels, a range
 * tooltip and the current culture's time separator. The constructor sets these up after
 * InitializeComponent.
 */
namespace WelroNix {
    using System;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Globalization;
    using System.ComponentModel.Design;
    using WelroNix.NorsaLia;

    [ToolboxBitmap(typeof(TextBox), "wfc.ico")]
    public partial class nxTimeBox : TextBox, InxValidating<DateTime> {
        private nxValidatingMsgHandler fValidatingMsg;
        private nxTimeBox.TimeDisplayFormat fDisplayFormat;
        private nxValidatingHelper<DateTime> fValidation;
        private bool fDrawPrompt = true;
        /// <summary>
        /// The default range is one full day on 1 January of year 1, from midnight through
        /// 23:59:59.999.
        /// </summary>
        private DateTime fMaximum 
                = new DateTime(1, 1, 1, 23, 59, 59, 999);
        private DateTime fMinimum 
                = new DateTime(1, 1, 1, 0, 0, 0, 0);
        private nxTimeBox.LabelPos fPosition;
        private string fPrompt = "Value";
        private Label fPromptLabel = null;
        private ToolTip fRangeTip = new ToolTip();
        private bool fShowUnits = true;
        private string fUnits = "-";
        private Label fUnitsLabel = null;
        /// <summary>
        /// Read once from the current culture when the box is built.
        /// </summary>
        private string timesep = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
        private string[] timeseparr = new string[] {
                CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator};
        
        public nxTimeBox() : 
                base() {
            this.InitializeComponent();
            this.AcceptsTab = true;
            this.DisplayFormat = nxTimeBox.TimeDisplayFormat.hours24;
            // The helper hooks KeyPress, Leave, KeyUp and Validating on this box and lets only
            // digits and that separator be typed.
            this.Validation = new nxValidatingDateTimeHelper(this);
            this.TextChanged += 
                    new EventHandler(this.nxTimeBox_TextChanged);
            this.UpdateToolTip();
            // AutomaticDelay resets the other delays, so it comes first; InitialDelay and
            // ReshowDelay then replace its values, while AutoPopDelay stays at ten times 2000 ms.
            this.fRangeTip.AutomaticDelay = 2000;
            this.fRangeTip.InitialDelay = 1000;
            this.fRangeTip.ReshowDelay = 500;
            this.UpdateLabels();
        }
        
        public enum LabelPos {
            
            Left = 0,
            
            Top = 1,
        }
        
        public enum TimeDisplayFormat {
            
            hours12 = 0,
            
            hours24 = 1,
        }
    }
}
