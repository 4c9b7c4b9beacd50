/*
 * Defines a grid column item that holds display, editing, sorting, filtering and spanning settings
 * and turns its setters into grid notifications. Setters that affect layout or behaviour call
 * Changed, which forwards a ColumnChangeKind to the owning grid. Setters that affect only
 * appearance call Refresh, which reloads grid data. Cell values are not stored in the column:
 * GetColumnValue raises the column collection's row-changed event and reads back whatever value a
 * handler puts in the event arguments. GetDisplayText then turns that value into text using
 * EmptyText, FormatType and FormatMask. The column can save and restore itself as XML in attribute
 * or element form, with matching read and write orders.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using WelroNix.Globalization;
using System.ComponentModel;
using System.Xml; using WelroNix.NorsaLia; using WelroNix.GridControl.Forms; using WelroNix.Properties;


namespace WelroNix
{
    /// <summary>
    /// A column held in a collection owned by an InxGridControl. It is hidden from the designer
    /// toolbox and design surface, so it is only created through its collection or in code.
    /// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn, InxSerialize {
        /// <summary>
        /// Starting value for both FWidth and FDefaultWidth, and the DefaultValue for Width and
        /// DefaultWidth, so the designer writes a width only when it differs from 80.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        /// <summary>
        /// Set only through EmptyValue, which rejects values that fail IsValidValue before storing
        /// them.
        /// </summary>
        private object FEmptyValue;
        /// <summary>
        /// Null until assigned through InplaceEdit or until IncrementalSearch is first turned on,
        /// which creates it with CreateInplaceEdit.
        /// </summary>
        private InxInplaceEdit FInplaceEdit;
        /// <summary>
        /// Created as an nxInsertCell in the constructor. DoRowChanged compares its row and column
        /// with incoming events, and InsertCaption pushes captions into it only while it is an
        /// nxInsertCell.
        /// </summary>
        private InxCell FInsertCell;
        /// <summary>
        /// Changed only by UpdateColumn, which also resets the grid's cell layout.
        /// </summary>
        private nxColumnLocation FLocation;
        private Padding FPadding;
        /// <summary>
        /// Created by the virtual CreateView in the constructor and pointed back at this column.
        /// Its Items are what the XML element form reads and writes.
        /// </summary>
        private InxColumnView FView;
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
        private nxColumnHeader FHeader;
        private bool FAutoSize;
        /// <summary>
        /// Kept trimmed, while the header receives the untrimmed text.
        /// </summary>
        private string FColumnName;
        /// <summary>
        /// Compared with a new ColumnName to decide whether the header caption follows the name.
        /// </summary>
        private string FDbFieldName;
        private nxColumnFormatType FFormatType;
        private string FFormatMask;
        private bool FEditing;
        private string FEmptyText;
        private Font FFont;
        private bool FHideWhenEmpty;
        private string FInsertCaption;
        /// <summary>
        /// When not null, custom properties are included in both XML forms.
        /// </summary>
        private InxSimpleProperties FSimpleProperties;
        /// <summary>
        /// Raised by DoVisibleChanged after Visible actually changes, whether or not the column is
        /// in a grid.
        /// </summary>
        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged;
        public event CellChangedEvent CellValueChanged;
        /// <summary>
        /// Raised by OnFilteringChange with empty EventArgs.
        /// </summary>
        public event EventHandler FilteringChange;

        /// <summary>
        /// Like most setters here, it does nothing when the value is unchanged, so reassigning a
        /// value sends no notification.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment {
            get {
                return FAlignment;
            }
            set {
                if (value != FAlignment) {
                    FAlignment = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [DefaultValue(true)]
        public bool AutoSelect {
            get {
                return FAutoSelect;
            }
            set {
                if (FAutoSelect != value) {
                    FAutoSelect = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        /// <summary>
        /// Turning this on recomputes Width through DataControl.CalcColumnWidth when
        /// CanAutoFitWidth allows it. Turning it off leaves the width as it is.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSize {
            get {
                return FAutoSize;
            }
            set {
                if (value != FAutoSize) {
                    FAutoSize = value;
                    if (FAutoSize && CanAutoFitWidth())
                        Width = DataControl.CalcColumnWidth(this);
                }
            }
        }

        /// <summary>
        /// Colour changes go through Refresh instead of Changed, so the grid reloads its data
        /// instead of receiving a column-change kind.
        /// </summary>
        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor {
            get {
                return FBackColor;
            }
            set {
                if (value != BackColor) {
                    FBackColor = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Base columns report Custom. Subclasses override this to report their own style.
        /// </summary>
        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle {
            get {
                return nxColumnStyle.Custom;
            }
        }

        /// <summary>
        /// The name is compared case-insensitively, so changing only the letter case is ignored. A
        /// non-empty new name also becomes the header text unless it exactly equals DbFieldName.
        /// For example, setting " Price " when DbFieldName is "Qty" sets the header to " Price "
        /// and stores "Price".
        /// </summary>
        public string ColumnName {
            get {
                return FColumnName;
            }
            set {
                if (String.Compare(value, FColumnName, true) != 0) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (FDbFieldName != value) {
                            FHeader.Text = value;
                        }
                    }
                    FColumnName = value != null ? value.Trim() : null;
                }
            }
        }

        /// <summary>
        /// Casts the owning collection through object. The cast throws InvalidCastException if the
        /// collection is not an nxColumns.
        /// </summary>
        [Browsable(false)]
        public nxColumns Columns {
            get {
                return (nxColumns)(object)Collection;
            }
        }

        [Browsable(false)]
        public InxGridControl GridControl {
            get {
                return (InxGridControl)(object)Grid;
            }
        }

        /// <summary>
        /// Plain field access with no notification. Its only effect in this class is through the
        /// ColumnName setter's header check.
        /// </summary>
        internal string DbFieldName {
            get {
                return FDbFieldName;
            }
            set {
                FDbFieldName = value;
            }
        }

        /// <summary>
        /// Stored as given, with no type check, unlike EmptyValue.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue {
            get {
                return FDefaultValue;
            }
            set {
                FDefaultValue = value;
            }
        }

        /// <summary>
        /// Default shows value.ToString() unless a FormatMask is set. Format always passes the
        /// value through String.Format with the expanded mask.
        /// </summary>
        [DefaultValue(nxColumnFormatType.Default)]
        [Description("Either use the Column defined format or String.Format() with the FormatMask")]
        public nxColumnFormatType FormatType {
            get {
                return FFormatType;
            }
            set {
                if (FFormatType != value) {
                    FFormatType = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        /// <summary>
        /// Starts out null, although the designer default is "". While it is null, Default
        /// formatting uses ToString.
        /// </summary>
        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        [DefaultValue("")]
        public string FormatMask {
            get {
                return FFormatMask;
            }
            set {
                if (FFormatMask != value) {
                    FFormatMask = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        /// <summary>
        /// Stored only. Changing it does not change Width or notify the grid.
        /// </summary>
        [DefaultValue(nxUserColumn.DefaultColumnWidth)]
        public int DefaultWidth {
            get {
                return FDefaultWidth;
            }
            set {
                if (FDefaultWidth != value) {
                    FDefaultWidth = value;
                }
            }
        }

        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public nxDrawingOptions DrawingOptions {
            get {
                return FDrawingOptions;
            }
            set {
                if (FDrawingOptions != value) {
                    FDrawingOptions = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Only one of the three conditions checked by IsEditable. Changing it sends no grid
        /// notification.
        /// </summary>
        [DefaultValue(false)]
        [Description("Enable or Disable Column Editing")]
        public bool Editing {
            get {
                return FEditing;
            }
            set {
                if (value != FEditing) {
                    FEditing = value;
                }
            }
        }

        /// <summary>
        /// The ordinal compare counts a case-only change as a change and refreshes. The value also
        /// defines what IsEmpty treats as empty.
        /// </summary>
        [DefaultValue("")]
        [Category("Empty")]
        public string EmptyText {
            get {
                return FEmptyText;
            }
            set {
                if (String.Compare(value, FEmptyText) != 0) {
                    FEmptyText = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Invalid values throw, with a localized message holding the value's type name (empty for
        /// null) and the header text. Valid values refresh the grid even if they equal the current
        /// one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Empty")]
        public object EmptyValue {
            get {
                return FEmptyValue;
            }
            set {
                if (!IsValidValue(value)) {
                    throw new Exception(bsSpread.GetString(NxLocalizeString.Loc_InvalidType) + (value == null ? "" : value.GetType().FullName) + bsSpread.GetString(NxLocalizeString.Loc_ForColumn) + Header.Text);
                }
                FEmptyValue = value;
                Refresh();
            }
        }

        /// <summary>
        /// Read by IsInteractive, together with the grid's ReadOnly flag.
        /// </summary>
        [DefaultValue(true)]
        [Description("Enable or Disable Column")]
        public bool Enabled {
            get {
                return FEnabled;
            }
            set {
                if (FEnabled != value) {
                    FEnabled = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        /// <summary>
        /// Also decides whether a Filter element is written and whether one is read back in the XML
        /// element form.
        /// </summary>
        [Category("Filtering")]
        [Description("Show or hide filtering button inside Column's header")]
        [DefaultValue(false)]
        public bool FilterButton {
            get {
                return FFilterButton;
            }
            set {
                if (FFilterButton != value) {
                    FFilterButton = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        [Category("Filtering")]
        [Description("Enable or disable filtering of column")]
        [DefaultValue(false)]
        public bool FilterEnabled {
            get {
                return FFilterEnabled;
            }
            set {
                if (FFilterEnabled != value) {
                    FFilterEnabled = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        /// <summary>
        /// Uses Object.Equals, so a different Font instance with equal settings counts as
        /// unchanged.
        /// </summary>
        public Font Font {
            get {
                return FFont;
            }
            set {
                if (!Object.Equals(value, FFont)) {
                    FFont = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor {
            get {
                return FForeColor;
            }
            set {
                if (FForeColor != value) {
                    FForeColor = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Replacing the footer notifies the grid with ColumnChangeKind.View.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer {
            get {
                return FFooter;
            }
            set {
                if (FFooter != value) {
                    FFooter = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header {
            get {
                return FHeader;
            }
            set {
                if (FHeader != value) {
                    FHeader = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [DefaultValue(false)]
        public bool HideSelection {
            get {
                return FHideSelection;
            }
            set {
                if (FHideSelection != value) {
                    FHideSelection = value;
                    Changed(ColumnChangeKind.View);
                }
            }

        }

        [Category("Empty")]
        [DefaultValue(false)]
        public bool HideWhenEmpty {
            get {
                return FHideWhenEmpty;
            }
            set {
                if (FHideWhenEmpty != value) {
                    FHideWhenEmpty = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// The flag lives on the in-place editor, not the column. With no editor the getter reports
        /// false. Turning the flag off when there is no editor does nothing.
        /// </summary>
        [DefaultValue(false)]
        public bool IncrementalSearch {
            get {
                return FInplaceEdit == null ? false : FInplaceEdit.IncrementalSearch;
            }
            set {

                if (FInplaceEdit == null & value) {
                    FInplaceEdit = CreateInplaceEdit();
                }
                if (FInplaceEdit != null) {
                    FInplaceEdit.IncrementalSearch = value;
                }
            }
        }

        /// <summary>
        /// Reads the internal FPosition. The setter always throws, so reordering must go through
        /// Position.
        /// </summary>
        public int Index {
            get {
                return FPosition;
            }
            set {
                throw (new NotSupportedException("SetIndex"));
            }
        }

        /// <summary>
        /// The caption is copied into the insert cell only when that cell is an nxInsertCell. Any
        /// other InxCell keeps its own caption.
        /// </summary>
        [DefaultValue("")]
        public string InsertCaption {
            get {
                return FInsertCaption;
            }
            set {
                if (String.Compare(value, FInsertCaption) != 0) {
                    FInsertCaption = value;
                    if (FInsertCell is nxInsertCell) {
                        ((nxInsertCell)FInsertCell).SetCaption(value);
                    }
                    Refresh();
                }
            }
        }

        [DefaultValue(false)]
        public bool Inserting {
            get {
                return FInserting;
            }
            set {
                if (FInserting != value) {
                    FInserting = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InxCell InsertCell {
            get {
                return FInsertCell;
            }
            set {
                if (value != FInsertCell) {
                    FInsertCell = value;
                }
            }

        }

        public InxInplaceEdit InplaceEdit {
            get {
                return FInplaceEdit;
            }
            set {
                FInplaceEdit = value;
            }
        }

        /// <summary>
        /// Subclasses can override this to paint the insert row on a condition other than
        /// Inserting.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsPaintInsert {
            get {
                return Inserting;
            }
        }

        /// <summary>
        /// Walks forward from this column until it reaches a column whose Span is -1, or the last
        /// column. A Span of 1 does not stop the walk. For example, with A (Span 2), B (Span 1), C
        /// (Span -1) and D, starting from A returns C.
        /// </summary>
        [Browsable(false)]
        public nxUserColumn LastSpanned {
            get {
                nxUserColumn column = this;
                nxUserColumn Result = column;
                while (Result.Span != -1 & Result.NextColumn != null) {
                    Result = Result.NextColumn;
                }
                return Result;
            }
        }

        /// <summary>
        /// Set from outside with no notification or validation.
        /// </summary>
        [Browsable(false)]
        public int Left {
            get {
                return FLeft;
            }
            set {
                FLeft = value;
            }
        }

        [Browsable(false)]
        public nxColumnLocation Location {
            get {
                return FLocation;
            }
        }

        /// <summary>
        /// Raising the minimum above the current width pushes Width up to it, which runs the full
        /// width-change path. The starting value 0 applies no lower bound.
        /// </summary>
        [DefaultValue(8)]
        public int MinWidth {
            get {
                return FMinWidth;
            }
            set {
                if (FMinWidth != value) {
                    FMinWidth = value;
                    if (FWidth < FMinWidth) {
                        Width = FMinWidth;
                    }
                }
            }
        }


        [Browsable(false)]
        public nxUserColumn NextColumn {
            get {
                return (nxUserColumn)Next;
            }
        }

        /// <summary>
        /// No notification is sent. OnWidthChanged adds the left and right padding to the footer
        /// width when it compares widths.
        /// </summary>
        public Padding Padding {
            get {
                return FPadding;
            }
            set {
                if (!Object.Equals(value, FPadding)) {
                    FPadding = value;
                }
            }
        }

        /// <summary>
        /// Returns null when the column is in no collection or when no column's span covers this
        /// column's index. For example, a column at index 0 with Span 3 is the parent of the
        /// columns at indices 1 and 2.
        /// </summary>
        [Browsable(false)]
        public InxColumn ParentColumn {
            get {
                if (Collection != null) {
                    nxUserColumn FoundColumn;
                    nxUserColumn firstColumn = ((nxUserColumn)Collection.FirstColumn);
                    FoundColumn = firstColumn;
                    while (FoundColumn != null) {
                        // Returns the first column, scanning from the start, whose span covers
                        // this column's index. Only columns before this one can match.
                        if (FoundColumn.Span > 1 & FoundColumn.Index < Index & Index < FoundColumn.Index + FoundColumn.Span) {
                            return FoundColumn;
                        }
                        FoundColumn = (nxUserColumn)FoundColumn.Next;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the position from GridControl.UserColumns, not from Index. The setter does nothing
        /// when the column is not in UserColumns or is already at the target. Otherwise it moves
        /// the column and updates the grid. This needs a grid to be attached.
        /// </summary>
        [Description("Set Column Position")]
        public int Position {
            get {
                return GridControl.UserColumns.GetIndex(this);
            }
            set {
                if (GridControl.UserColumns.GetIndex(this) != -1) {
                    if (GridControl.UserColumns.GetIndex(this) != value) {
                        GridControl.UserColumns.Move(GridControl.UserColumns.GetIndex(this), value);
                        GridControl.Update();
                    }
                }
            }
        }


        [Browsable(false)]
        public nxUserColumn PrevColumn {
            get {
                return (nxUserColumn)Prev;
            }
        }
        [DefaultValue(true)]
        public bool Resizeable {
            get {
                return FResizeable;
            }
            set {
                if (FResizeable != value) {
                    FResizeable = value;
                    Changed(ColumnChangeKind.Base);
                }
            }
        }

        [DefaultValue(false)]
        public bool Search {
            get {
                return FSearch;
            }
            set {
                if (FSearch != value) {
                    FSearch = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool Selectable {
            get {
                return FSelectable;
            }
            set {
                if (FSelectable != value) {
                    FSelectable = value;
                    Changed(ColumnChangeKind.Base);
                }
            }

        }

        [DefaultValue(true)]
        public bool ShowTextFitToolTip {
            get {
                return FShowTextFitToolTip;
            }
            set {
                if (FShowTextFitToolTip != value) {
                    FShowTextFitToolTip = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        /// <summary>
        /// Set in the constructor. Assigning null removes custom properties from both XML forms.
        /// </summary>
        [Browsable(false)]
        public InxSimpleProperties SimpleProperties {
            get {
                return FSimpleProperties;
            }
            set {
                FSimpleProperties = value;
            }
        }


        [DefaultValue(true)]
        public bool Sortable {
            get {
                return FSortable;
            }
            set {
                if (FSortable != value) {
                    FSortable = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        [DefaultValue(false)]
        public bool Sorted {
            get {
                return FSorted;
            }
            set {
                if (FSorted != value) {
                    FSorted = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        /// <summary>
        /// ReverseSortKind toggles this value through the setter, so the toggle also notifies the
        /// grid.
        /// </summary>
        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind {
            get {
                return FSortKind;
            }
            set {
                if (FSortKind != value) {
                    FSortKind = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }


        /// <summary>
        /// Number of consecutive columns this column's header covers. LastSpanned treats -1 as the
        /// end of a spanned run.
        /// </summary>
        [DefaultValue(1)]
        public int Span {
            get {
                return FSpan;
            }
            set {
                if (FSpan != value) {
                    FSpan = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        /// <summary>
        /// Adds up the widths of this column and the columns after it, Span columns in all. It
        /// stops adding once the columns run out but keeps counting. For example, with widths 80,
        /// 60 and 40, Span 2 gives 140 and Span 5 gives 180. A Span of 1 or less, including -1,
        /// returns Width.
        /// </summary>
        public int SpanWidth {
            get {
                if (Span > 1) {
                    nxUserColumn column = this;
                    int i;
                    int Result;
                    i = 0;
                    Result = 0;
                    while (i < Span) {
                        if (column != null) {
                            Result += column.Width;
                            column = column.NextColumn;
                        }
                        i++;
                    }
                    return Result;
                }
                else {
                    return Width;
                }
            }

        }

        /// <summary>
        /// True when the forward walk in LastSpanned ends on a column whose Span is not 1, such as
        /// a -1 marker.
        /// </summary>
        public bool Spanned {
            get {
                return LastSpanned.Span != 1;
            }

        }

        [DefaultValue(nxWrapKind.Ellipsis)]
        public nxWrapKind WrapKind {
            get {
                return FWrapKind;
            }
            set {
                if (FWrapKind != value) {
                    FWrapKind = value;
                    Changed(ColumnChangeKind.View);
                }
            }
        }

        /// <summary>
        /// Base columns hold strings. Typed subclasses override this.
        /// </summary>
        public virtual Type ValueType {
            get {
                return typeof(string);
            }
        }

        [Browsable(false)]
        public InxColumnView View {
            get {
                return FView;
            }
        }

        [Browsable(false)]
        public virtual bool Virtual {
            get {
                return false;
            }
        }

        /// <summary>
        /// Unlike most setters, this reloads the grid directly instead of calling Changed.
        /// </summary>
        [DefaultValue(true)]
        [Description("Show or Hide a Column")]
        public bool Visible {
            get {
                return FVisible;
            }
            set {
                if (FVisible != value) {
                    FVisible = value;
                    // The grid is refreshed only once the column belongs to one.
                    if (Grid != null) {
                        Grid.RefreshData(true);
                        if (CanAutoFitWidth()) {
                            Grid.SetCellY(null);
                        }
                    }
                    DoVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Starts at -1. Only the internal field changes it.
        /// </summary>
        public int VisibleIndex {
            get {
                return FVisibleIndex;
            }
        }

        /// <summary>
        /// Every real change goes through OnWidthChanged with the old and new values, so
        /// minimum-width clamping and grid recalculation happen there.
        /// </summary>
        [Description("Set Column Width")]
        [DefaultValue(nxUserColumn.DefaultColumnWidth)]
        public int Width {
            get {
                return FWidth;
            }
            set {
                if (FWidth != value) {
                    int OldWidth = FWidth;
                    FWidth = value;
                    OnWidthChanged(OldWidth, FWidth);
                }
            }
        }

        /// <summary>
        /// Initial values for the properties above. These are the values in effect before any
        /// designer or XML settings are applied.
        /// </summary>
        private ContentAlignment FAlignment = ContentAlignment.MiddleLeft;
        private bool FAutoSelect = true;
        private Color FBackColor = SystemColors.Window;
        private int FDefaultWidth = DefaultColumnWidth;
        private nxDrawingOptions FDrawingOptions = nxDrawingOptions.Background | nxDrawingOptions.Content;
        private bool FEnabled = true;
        private bool FFilterButton = false;
        private bool FFilterEnabled = false;
        private Color FForeColor = SystemColors.WindowText;
        private bool FHideSelection = false;
        private bool FInserting = false;
        private int FLeft = 0;
        private bool FResizeable = true;
        private int FSpan = 1;
        private bool FSearch = false;
        private bool FSelectable = true;
        private bool FShowTextFitToolTip = true;
        private bool FSortable = true;
        private bool FSorted = false;
        private nxSortKind FSortKind = nxSortKind.Ascending;
        private bool FVisible = true;
        private int FWidth = DefaultColumnWidth;
        private nxWrapKind FWrapKind = nxWrapKind.Ellipsis;
        /// <summary>
        /// Returned by Index. It is internal, so other code in the assembly can set it directly
        /// without passing through Position.
        /// </summary>
        internal int FPosition = 0;
        internal int FVisibleIndex = -1;
        private int FMinWidth = 0;

        /// <summary>
        /// Header, footer and view each receive a back reference to this column. CreateView is
        /// virtual and called here, so a subclass override runs before that subclass's own
        /// constructor body. The font is set through the Font setter and therefore goes through
        /// Changed.
        /// </summary>
        public nxUserColumn() {
            FHeader = new nxColumnHeader();
            FHeader.Column = this;
            FFooter = new nxColumnFooter();
            FFooter.Column = this;
            FPadding = new Padding(2, 1, 2, 1);
            FInsertCell = new nxInsertCell();
            Font = new Font("Segoe UI", 8, FontStyle.Regular);
            FView = CreateView();
            FView.Column = this;
            SimpleProperties = new nxSimpleUserProperties(this);
        }

        /// <summary>
        /// Writes the header text directly, so ColumnName and DbFieldName are left unset.
        /// </summary>
        public nxUserColumn(string header)
            : this() {
            this.FHeader.Text = header;
        }

        /// <summary>
        /// Assigns the field directly, which skips OnWidthChanged, the MinWidth clamp and any grid
        /// recalculation.
        /// </summary>
        public nxUserColumn(string header, int width)
            : this(header) {
            this.FWidth = width;
        }

        public virtual void BeginEdit(InxInplaceEdit edit) {
            OnBeginEdit(edit);
        }

        /// <summary>
        /// Notifies the grid only when it implements InxDataOptions and ColumnUpdating is false.
        /// The non-short-circuit &amp; evaluates both sides. With no grid the type test fails and
        /// nothing happens.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind) {
            if (GridControl is InxDataOptions & !ColumnUpdating) {
                ((InxDataOptions)GridControl).ColumnChanged(Kind);
            }
        }

        /// <summary>
        /// Used by IncrementalSearch when it needs an editor. Subclasses override this to supply a
        /// type-specific editor.
        /// </summary>
        public virtual InxInplaceEdit CreateInplaceEdit() {
            return new nxInplaceEdit();
        }

        public virtual InxColumnView CreateView() {
            return new nxColumnView();
        }

        /// <summary>
        /// When the event names a cell (either index not -1), it re-raises only if both indices
        /// match the insert cell. When both are -1, it always re-raises. For example, an event for
        /// (3, -1) with the insert cell at (3, 2) does not re-raise. The forwarded arguments carry
        /// a null value.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e) {
            if (FInsertCell != null) {
                if (e.RowIndex != -1 | e.ColIndex != -1) {
                    if ((e.RowIndex == FInsertCell.RowIndex) & (e.ColIndex == FInsertCell.ColIndex)) {
                        nxCellEventArgs e1 = new nxCellEventArgs(e.RowIndex, e.ColIndex, null);
                        OnValueChanged(this, e1);
                    }
                }
                else {
                    nxCellEventArgs e2 = new nxCellEventArgs(e.RowIndex, e.ColIndex, null);
                    OnValueChanged(this, e2);
                }
            }

        }

        /// <summary>
        /// Under Default formatting the hint is the raw ToString and FormatMask is ignored, which
        /// differs from GetDisplayText. Other format types go through GetFormattedText, so null
        /// becomes "&lt;null&gt;".
        /// </summary>
        public virtual string GetHintText(object value) {
            if (FormatType == nxColumnFormatType.Default) {
                if (System.Object.Equals(value, null)) {
                    return "";
                }
                else {
                    return value.ToString();
                }
            }
            else {
                return GetFormattedText(value);
            }
        }

        /// <summary>
        /// Starts with this column's own header text. When this column is FirstSpanned, the result
        /// is just that text.
        /// </summary>
        internal string GetName() {
            string Result = Header.Text;
            nxUserColumn column = FirstSpanned;
            while (column != null & column != this) {
                // Names from the first spanned column up to this one go in front, separated by CRLF, so
                // the outermost header comes first. For example, headers "A" and "B" ahead of "C"
                // give "B\r\nA\r\nC".
                Result = (column.Header.Text + ("\r\n" + Result));
                column = column.NextColumn;
            }
            return Result;
        }

        /// <summary>
        /// Reads Grid.ReadOnly directly, so the column must be attached to a grid.
        /// </summary>
        public virtual bool IsInteractive() {
            return !Grid.ReadOnly & Enabled;
        }

        /// <summary>
        /// Accepts any character that is not a control character. Backspace, tab and Enter are
        /// therefore rejected.
        /// </summary>
        public virtual bool IsValidKey(char Key) {
            return !char.IsControl(Key);
        }

        /// <summary>
        /// Any width change turns AutoSize off. A width below MinWidth is replaced by assigning
        /// MinWidth, which re-enters this method, and the grid work runs in that nested call. For
        /// example, with MinWidth 20, setting 80 to 10 ends in RecalcWidth(10) with a final width
        /// of 20.
        /// </summary>
        private void OnWidthChanged(int oldWidth, int Width) {
            if (AutoSize) {
                AutoSize = false;
            }
            if (Width < MinWidth) {
                this.Width = MinWidth;
            }
            else {
                // Grid recalculation happens only when the grid accepts column notifications and
                // no column update is in progress. Either path through the footer check ends by
                // resetting the cell layout.
                if (GridControl is InxDataOptions & !ColumnUpdating) {
                    GridControl.RecalcWidth(oldWidth);
                    if (Footer.Items.Count > 0 & CanAutoFitWidth()) {
                        if (Width > Footer.Width + Padding.Left + Padding.Right) {
                            Grid.SetCellY(null);
                            return;
                        }
                    }
                    Grid.SetCellY(null);
                }
            }
        }

        public void Refresh() {
            Refresh(nxColumnArea.All);
        }

        /// <summary>
        /// Does nothing when the column is not in a grid.
        /// </summary>
        public virtual void Refresh(nxColumnArea area) {
            if (Grid != null) {
                Grid.RefreshData(true);
                if (CanAutoFitWidth()) {
                    Grid.SetCellY(null);
                }

            }
        }

        protected void DoVisibleChanged() {
            if (VisibleChanged != null) {
                VisibleChanged(this);
            }
        }

        /// <summary>
        /// Any value other than Ascending switches to Ascending.
        /// </summary>
        public void ReverseSortKind() {
            if (SortKind == nxSortKind.Ascending) {
                SortKind = nxSortKind.Descending;
            }
            else {
                SortKind = nxSortKind.Ascending;
            }
        }

        /// <summary>
        /// Runs only when the location actually changes. The location is stored before
        /// OnUpdateColumn runs, so the override sees the new value.
        /// </summary>
        internal void UpdateColumn(nxColumnLocation Location) {
            if (this.Location != Location) {
                FLocation = Location;
                OnUpdateColumn(FLocation);
                GridControl.SetCellY(null);
            }
        }

        /// <summary>
        /// Base columns accept only null. Subclasses override this to accept their own value types.
        /// </summary>
        public virtual bool CheckValueType(object value) {
            if (value == null) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// For a real cell, the request uses this column's Index rather than the cell's ColIndex,
        /// unless ColIndex is -1.
        /// </summary>
        public virtual object GetColumnValue(InxCell cell) {
            nxCellEventArgs CellVal;
            // Builds a row request: row and column both -1 when the cell is the empty cell.
            // The row-changed handlers are expected to fill in Value, and null comes back if none
            // does.
            if (!nxCellEventArgs.Empty.Equals(cell)) {
                if (cell.ColIndex == -1) {
                    CellVal = new nxCellEventArgs(cell.RowIndex, -1, null);
                }
                else {
                    CellVal = new nxCellEventArgs(cell.RowIndex, Index, null);
                }
            }
            else {
                CellVal = new nxCellEventArgs(-1, -1, null);
            }

            // The value comes back only through the handlers attached to UserColumns, so with no
            // handlers the result stays null.
            GridControl.UserColumns.OnRowChanged(this, CellVal);
            return CellVal.Value;
        }

        /// <summary>
        /// Returns null for a null mask. An empty mask becomes "{0}", and ",10" becomes "{0,10}".
        /// </summary>
        private string ExpandFormatMask(string mask) {
            if (mask == null) {
                return null;
            }
            else {
                // A mask with no "{0" or "{index" placeholder is treated as a format string for
                // argument 0, with a ':' put in front unless it starts with ':' or ','. For
                // example, "N2" and ":N2" both become "{0:N2}". A mask that already holds a
                // placeholder is passed on with "{index" turned into "{0". The test is
                // case-sensitive.
                if ((mask.IndexOf("{index") == -1) & (mask.IndexOf("{0") == -1)) {
                    return ("{0" + (((mask.Length == 0) || (mask[0] == ':') || (mask[0] == ',')) ? "" : ":") + mask) + "}";
                }
                else {
                    return mask.Replace("{index", "{0");
                }
            }
        }

        /// <summary>
        /// A null value gives the literal text "&lt;null&gt;", not the empty text.
        /// </summary>
        private string GetFormattedText(object value) {
            if (value == null) {
                return "<null>";
            }
            else {
                return String.Format(ExpandFormatMask(FFormatMask), value);
            }
        }

        /// <summary>
        /// A value that IsEmpty matches is shown as EmptyText when IsNotDBNull accepts it.
        /// Otherwise FormatType decides the text. For example, Format with mask "N2" shows 3.14159
        /// as "3.14" in the current culture. Format types the switch does not handle return null.
        /// </summary>
        public virtual string GetDisplayText(object value) {
            if (IsEmpty(value) && nxDataControl.IsNotDBNull(value)) {
                return EmptyText;
            }
            else {
                switch (FormatType) {
                    case nxColumnFormatType.Default:
                        if (FormatMask == null) {
                            if (System.Object.Equals(value, null)) {
                                return "";
                            }
                            else {
                                return value.ToString();
                            }
                        }
                        else {
                            return GetFormattedText(value);
                        }
                    case nxColumnFormatType.Format:
                        if (System.Object.Equals(value, null)) {
                            return "<null>";
                        }
                        else {
                            return String.Format(ExpandFormatMask(FormatMask), value);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// The &amp;&amp; operators short-circuit, so CanEdit runs only for an interactive column
        /// with Editing on.
        /// </summary>
        public bool IsEditable() {
            return IsInteractive() && Editing && CanEdit();
        }

        /// <summary>
        /// Compares trimmed text, and treats a null EmptyText as "". With EmptyText "n/a", the
        /// value " n/a" counts as empty but "" does not. With EmptyText "", any blank string counts
        /// as empty.
        /// </summary>
        public bool IsEmpty(object value) {
            if (value == null) {
                return true;
            }
            else {
                return System.Object.Equals(value.ToString().Trim(), (EmptyText ?? "").Trim());
            }
        }

        /// <summary>
        /// Base columns let every value pass the filter.
        /// </summary>
        public virtual bool IsMatchFilter(object value) {
            return true;
        }

        public virtual void OnFilteringChange() {
            if (FilteringChange != null) {
                FilteringChange(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reads header, column and footer in the same order that WriteXmlAsAttribute writes them.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader) {
            DoAttributeHeader(reader);
            DoAttributeColumn(reader);
            DoAttributeFooter(reader);
            if (SimpleProperties != null) {
                DoCustomProperties(reader);
            }
        }

        public virtual void ReadXmlAsElement(XmlReader reader) {
            // The element order here is header, footer, column, the same as WriteXmlAsElement
            // writes. The reader has to be at the right node for each step.
            DoElementHeader(reader);
            DoElementFooter(reader);
            DoElementColumn(reader);
            if (SimpleProperties != null) {
                DoCustomProperties(reader);
            }
            // Each child element after the properties is handled in turn. Any
            // unknown element is skipped, so the closing ReadEndElement still lines up.
            while (reader.NodeType != XmlNodeType.EndElement & !reader.EOF) {
            // The Filter element is read only if FilterButton is true at this point, so its
            // current value, which the earlier steps may have set, decides whether the element is
            // read or skipped.
            switch (reader.Name) {
                case "Items":
                    ReadItems(reader, View.Items);
                    break;
                case "Filter":
                    if (FilterButton) {
                        ReadFilter(reader, Grid);
                    }
                    else {
                        reader.Skip();
                    }
                    break;
                default:
                    reader.Skip();
                    break;
            }
            }
            // Consumes the closing tag of the column element, leaving the reader after this
            // column.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes attributes in the order ReadXmlAsAttribute reads them. Custom properties are
        /// tagged with the runtime type name.
        /// </summary>
        public virtual void WriteXmlAsAttribute(XmlWriter writer) {
            DoAttributeHeader(writer);
            DoAttributeColumn(writer);
            DoAttributeFooter(writer);
            if (SimpleProperties != null) {
                SimpleProperties.WriteXmlAsAttribute(ref writer, this.GetType().Name);
            }
        }

        /// <summary>
        /// The Items element is always written, even when empty. The Filter element is written only
        /// while FilterButton is true, which matches the reader's handling.
        /// </summary>
        public virtual void WriteXmlAsElement(XmlWriter writer) {
            DoElementHeader(writer);
            DoElementFooter(writer);
            DoElementColumn(writer);
            if (SimpleProperties != null) {
                SimpleProperties.WriteXmlAsElement(ref writer, this.GetType().Name);
            }
            writer.WriteStartElement("Items");
            WriteItems(writer, View.Items);
            writer.WriteEndElement();
            if (FilterButton) {
                writer.WriteStartElement("Filter");
                WriteFilter(writer, Grid);
                writer.WriteEndElement();
            }
        }
    }
}
