/*
 * Declares contracts shared by the WelroNix controls: interfaces for slide controls, spark line
 * columns, pickers, styled painting, tree columns, validating inputs and views. It also declares
 * the enums and delegates they pass around, and Win32 interop structs. The interfaces hold no
 * logic, so implementers supply all state and behavior. The flags enums use powers of two that
 * combine with bitwise OR. Plain enums number their members from 0 in declared order, so
 * reordering members changes their integer values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// Handlers get only the key arguments and no sender, so the handler itself cannot tell which
    /// control raised the event.
    /// </summary>
    public delegate void KeyDownEvent(KeyEventArgs e);

    /// <summary>
    /// BackColor, ForeColor, Location, Size and Text match Control's members in name and type, so a
    /// Control subclass already satisfies them and adds only ColumnIndex and SlideControlType;
    /// Category groups all seven under WelroNix in the property grid.
    /// </summary>
    public interface InxSlideControl
    {
        [CategoryAttribute("WelroNix")]
        Color BackColor
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        int ColumnIndex
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        Color ForeColor
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        Point Location
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        Size Size
        {
            get;
            set;
        }
        /// <summary>
        /// This property is get-only, so callers can read the kind but never assign it.
        /// </summary>
        [CategoryAttribute("WelroNix")]
        nxSlideControlTypes SlideControlType
        {
            get;
        }
        [CategoryAttribute("WelroNix")]
        string Text
        {
            get;
            set;
        }
    }

    public interface InxSparkLineColumm
    {
        Color AverageColor
        {
            get;
            set;
        }
        Color LineColor
        {
            get;
            set;
        }
        Color LineEndColor
        {
            get;
            set;
        }
        /// <summary>
        /// Declared as a byte, so the margin is limited to 0 to 255 and cannot be negative.
        /// </summary>
        byte Margin
        {
            get;
            set;
        }
        Color MaxColor
        {
            get;
            set;
        }
        Color MinColor
        {
            get;
            set;
        }
        bool ShowAverage
        {
            get;
            set;
        }
        bool ShowMaxValue
        {
            get;
            set;
        }
        bool ShowMinValue
        {
            get;
            set;
        }
        bool ShowXAxis
        {
            get;
            set;
        }
        Color XAxisColor
        {
            get;
            set;
        }
        nxXAxisScalingValue XAxisScaling
        {
            get;
            set;
        }
        nxYAxisScalingValue YAxisScaling
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Items holds plain objects, so entries of different types can share one list, and its setter
    /// replaces the whole list.
    /// </summary>
    public interface InxStringsPickerProperties : InxBasePickerproperties
    {
        int DropDownCount
        {
            get;
            set;
        }
        int ItemHeight
        {
            get;
            set;
        }
        int SelectedIndex
        {
            get;
            set;
        }
        List<object> Items
        {
            get;
            set;
        }
    }

    /// <summary>
    /// PaintArgs is settable, so the paint event arguments are given to the implementer rather than
    /// passed as a parameter.
    /// </summary>
    public interface InxStylePaint
    {
        Color BackColor
        {
            get;
            set;
        }
        Font Font
        {
            get;
        }
        Color ForeColor
        {
            get;
            set;
        }
        PaintEventArgs PaintArgs
        {
            get;
            set;
        }
    }

    public interface InxTimePickerProperties : InxBasePickerproperties
    {
        /// <summary>
        /// DefaultValue tells the designer which value needs no serialization; here the default is
        /// Hours, Minutes and Seconds combined with bitwise OR.
        /// </summary>
        [CategoryAttribute("WelroNix")]
        [DefaultValue((ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds))]
        [TypeConverter(typeof(NorsaLia.nxFlagsEnumTypeConverter))]
        ClockParts clockParts
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        [DefaultValue(ClockTabs.Both)]
        ClockTabs clockTabs { get; set; }
        /// <summary>
        /// Each increment defaults to 1, but as a plain int it has no bound set by this interface.
        /// </summary>
        [CategoryAttribute("WelroNix")]
        [DefaultValue(1)]
        int hourIncrement
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        [DefaultValue(1)]
        int minuteIncrement
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        [DefaultValue(1)]
        int secondIncrement
        {
            get;
            set;
        }
        [CategoryAttribute("WelroNix")]
        [DefaultValue(1)]
        int millisecondIncrement
        {
            get;
            set;
        }
    }

    public interface InxTreeColumn
    {
        ImageList ImageList
        {
            get;
            set;
        }
        bool ShowLines
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Value is read-only here, and the text on screen is set separately through SetDisplayValue,
    /// so shown text and value are distinct.
    /// </summary>
    public interface InxValidating<T>
    {
        /// <summary>
        /// Browsable(false) keeps this get-only flag out of the property grid.
        /// </summary>
        [Browsable(false)]
        bool inRange { get; }
        [CategoryAttribute("Validation")]
        nxValidatingHelper<T> Validation { get; set; }
        [CategoryAttribute("Validation")]
        T Value { get; }

        /// <summary>
        /// These four events match Control's KeyPress, KeyUp, Leave and Validating in name and
        /// handler type, so a Control subclass already has them; Validating's CancelEventArgs lets
        /// a handler set Cancel to keep focus.
        /// </summary>
        event KeyPressEventHandler KeyPress;
        event KeyEventHandler KeyUp;
        event EventHandler Leave;
        event CancelEventHandler Validating;
        /// <summary>
        /// OnValidatingMsg takes the same nxValidatingMsgArgs, following the usual pattern for
        /// raising this event.
        /// </summary>
        [CategoryAttribute("Behavior")]
        [DescriptionAttribute("Event fired when a value is being Validating")]
        event nxValidatingMsgHandler ValidatingMsg;

        /// <summary>
        /// The format the value is shown in, as ToString takes it ("F2" for two decimals).
        /// </summary>
        [Browsable(false)]
        string Format { get; }

        void OnValidatingMsg(nxValidatingMsgArgs e);
        void SetDisplayValue(string displayValue);
        void UpdateToolTip();
    }

    /// <summary>
    /// OnPaint receives the colors and the value to draw as arguments on each call, while Captured
    /// and ClientRectangle are settable from outside.
    /// </summary>
    public interface InxView
    {
        bool Captured { set; get; }
        Rectangle ClientRectangle { set; get; }

        void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);
    }

    public enum nxArrowKind
    {
        Up,
        Down,
        UpRight
    }

    public enum nxBestFitMode
    {
        Header,
        Cells,
        Both
    }


    /// <summary>
    /// Bit values let Hot, Pressed and Checked combine. 0 (Normal) means no state.
    /// </summary>
    [FlagsAttribute]
    public enum nxButtonState
    {
        Normal = 0,
        Hot = 1,
        Pressed = 2,
        Checked = 4,
        /// <summary>
        /// For example, Hot | Checked is 1 + 4 = 5.
        /// </summary>
        Disabled = 8
    }

    public enum nxCellColumnLocation
    {
        First,
        Last,
        Selected
    }

    /// <summary>
    /// The values are powers of two from 0x1 to 0x40, so Selected | Focused | Editing is 0x7; no
    /// member is 0, so a value with no bits set has no name.
    /// </summary>
    [FlagsAttribute]
    public enum nxCellPaintState
    {
        Selected = 0x1,
        Focused = 0x2,
        Editing = 0x4,
        Hot = 0x8,
        Pressed = 0x10,
        First = 0x20,
        Empty = 0x40
    }


    public enum nxCellRowLocation
    {
        First,
        FirstVisible,
        Last,
        LastAdded,
        LastVisible,
        Selected
    }

    [FlagsAttribute]
    public enum nxCellState
    {
        ReadOnly = 1,
        Empty = 2,
        Locked = 4
    }


    public enum nxClosingReason
    {
        None,
        NcClick,
        ExtraCtlClick,
        EscPress,
        Deactivate,
        AltF4,
        Enter,
        Escape,
        Selected
    }

    public enum nxColorSchemeComponents
    {
        BackColor,
        BorderStyle,
        ButtonFace,
        ButtonFacePressed,
        ButtonFaceSelected,
        ForeColor,
        ButtonBorder,
        TabBorder,
        Divider,
        MenuPressed,
        Highlight,
        Menu,
        Text,
        None
    }

    public enum nxColumnArea
    {
        All,
        Header,
        Insert,
        Body,
        Footer,
        Content,
        Indicator,
        None
    }

    public enum nxColumnFormatType
    {
        Default,
        Format
    }

    public enum nxColumnLocation
    {
        Alone,
        Left,
        Middle,
        Right,
        Invalid
    }

    /// <summary>
    /// Default is 1, not 0, so it is a bit like the others and combines with them; Interactive |
    /// Text is 8 + 32 = 40.
    /// </summary>
    [FlagsAttribute]
    public enum nxColumnStyle
    {
        Default = 1,
        InsertPaint = 2,
        FullRefresh = 4,
        Interactive = 8,
        NonEditable = 16,
        Text = 32,
        Virtual = 64
    }

    [FlagsAttribute]
    public enum nxDrawingOptions
    {
        /// <summary>
        /// Background | Content is 3, and adding Custom gives 7.
        /// </summary>
        Background = 1,
        Content = 2,
        Custom = 4
    }

    public enum nxEvalKind
    {
        Inclusion,
        Range,
        MoreThan,
        LessThan,
        None,
        Equal,
        LessEqual,
        MoreEqual,
        Positive,
        Negative,
        Ignores
    }

    public enum nxFormulaKind
    {
        None,
        Average,
        Expression,
        Count,
        Custom,
        Distinct,
        Maximum,
        Minimum,
        Sum
    }

    public enum nxGridLinePosition
    {
        Left,
        LeftRight,
        Top,
        TopBottom,
        Bottom,
        Right
    }

    public enum nxGridLinesStyle
    {
        None,
        HorizontalOnly,
        Normal,
        VerticalOnly
    }

    [FlagsAttribute]
    public enum nxInsertMethod
    {
        Enter = 1,
        ClickOutside = 2
    }

    public enum nxProgressBarStyle
    {
        Boxes,
        Solid,
        Gradient,
        Contour
    }

    public enum nxProgressTextPosition
    {
        Beside,
        Inside
    }

    public enum nxResizingStyle
    {
        Line,
        Update
    }

    /// <summary>
    /// The first five members have no prefix and the rest start with rck, all in one sequence from
    /// Expanded at 0 to rckStyle at 10.
    /// </summary>
    public enum nxRowChangeKind
    {
        Expanded,
        Height,
        Selected,
        Shown,
        Visible,
        rckChildren,
        rckFiltered,
        rckHide,
        rckReset,
        rckShow,
        rckStyle
    }

    public enum nxScrollBarOrientation
    {
        Horizontal,
        Vertical
    }

    public enum nxSheetCellType
    {
        noeval,
        plain,
        simple,
        medium,
        complex
    }

    public enum nxSlideControlTypes
    {
        sctTextBox,
        sctLabel,
        CheckBox,
        ComboBox
    }

    public enum nxSortKind
    {
        Ascending,
        Descending
    }

    /// <summary>
    /// CaseSensitive | ExactMatch is 3; test single bits with &amp; rather than
    /// HasFlag(FilterNone), which is true for every value.
    /// </summary>
    [FlagsAttribute]
    public enum nxStringFilterOptions
    {
        FilterNone = 0,
        CaseSensitive = 1,
        ExactMatch = 2
    }

    public delegate void nxValidatingMsgHandler(object sender, nxValidatingMsgArgs e);

    public delegate void nxVisibleChangedEvent(object sender, EventArgs e);

    public enum nxWrapKind
    {
        None,
        Ellipsis,
        PathEllipsis,
        WordWrap,
        EndEllipsis,
        WordEllipsis
    }

    public enum nxXAxisScalingValue
    {
        None,
        IfLarger,
        Always,
        Percentage
    }

    public enum nxYAxisScalingValue
    {
        None,
        Always,
        Max,
        Percentage
    }

    public enum NxDropDownAnchor
    {
        Left,
        Right
    }

    /// <summary>
    /// Values 1 and 2 equal the GDI polygon fill modes ALTERNATE and WINDING, so they are passed to
    /// native calls as is.
    /// </summary>
    public enum PolyFillMode
    {
        ALTERNATE = 1,
        WINDING = 2
    }

    public enum RollDirection
    {
        Center,
        Up,
        Down,
        North,
        South,
        East,
        West
    }

    /// <summary>
    /// accept is passed by ref, so each handler sees the value the previous handler left, and the
    /// raiser reads whatever the last handler set.
    /// </summary>
    public delegate void RowInsertingEvent(object sender, EventArgs e, ref bool accept);

    public enum SchemeElement
    {
        HeaderBorder,
        HeaderGradientStart,
        HeaderGradientEnd,
        Splitter,
        SplitterBorder,
        MainColor,
        AlternativeColor1,
        AlternativeColor2,
        HeaderBorder1,
        HeaderBorder2,
        IndicatorGradientColor1,
        IndicatorGradientColor2,
        RowIndicatorGradientColor1,
        RowIndicatorGradientColor2,
        RowIndicatorMoveStart,
        RowIndicatorMoveEnd
    }

    public enum SortType
    {
        Alphabetic,
        Numeric
    }

    public enum SpinButton
    {
        Up,
        Down
    }
    public delegate void SpinButtonClickDelegate(object sender, SpinButton b);

    public delegate void ValidatingFloatMsgHandler(object sender, ValidatingFloatMsgArgs e);

    /// <summary>
    /// Middle and Center are distinct members (1 and 3), so a switch on this enum must handle each
    /// one.
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom,
        Center,
        Below
    }

    public enum VisualStyle
    {
        Classic,
        Office2010
    }

    /// <summary>
    /// The field order is three rectangles then a pointer, matching the Win32 NCCALCSIZE_PARAMS
    /// used with WM_NCCALCSIZE under default sequential layout; lppos is private but still takes
    /// its slot.
    /// </summary>
    public struct NCCALCSIZE_PARAMS
    {
        public RECT rcNewWindow;
        public RECT rcOldWindow;
        public RECT rcClient;
        IntPtr lppos;
    }

    /// <summary>
    /// Same layout as Win32 SIZE: two ints, cx then cy.
    /// </summary>
    public struct SIZE
    {
        public int cx, cy;
    }

    /// <summary>
    /// Explicit offsets place each int 4 bytes after the one before, giving the 16-byte left, top,
    /// right, bottom layout of Win32 RECT.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct RECT
    {
        [FieldOffset(0)]
        public int left;
        [FieldOffset(4)]
        public int top;
        [FieldOffset(8)]
        public int right;
        [FieldOffset(12)]
        public int bottom;
    }
}
