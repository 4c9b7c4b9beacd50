/*
 * Defines a grid column that holds display, sorting, filtering, editing and layout settings, and
 * passes layout and painting work to a per-column view created in the constructor. Most property
 * setters store a new value only when it differs, then report a change kind to the view through
 * Changed or ask it to repaint an area through Refresh. Width changes are kept in step with the
 * owning collection's width total through DecWidthChanged and IncWidthChanged. Neighbour lookups
 * such as NextColumn, PrevColumn and SpanWidth index into the view's visible column list by this
 * column's visible index. Value helpers decide emptiness, type compatibility, filter matching and
 * display text, and GetHintText uses that text to decide whether a tooltip is needed.
 */
namespace WelroNix {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Text;
    using System.Xml;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.ComponentModel;
    using WelroNix.Collections;
    using WelroNix.Drawing;
    using WelroNix.Utils;

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn {
        /// <summary>
        /// Shared default for DefaultWidth and Width, used both by the field initialisers and by
        /// the DefaultValue attributes, so the designer sees the same number the fields start with.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        #region Events

        /// <summary>
        /// Backing delegates for the explicit event accessors below. FVisibleChanged is invoked by
        /// DoVisibleChanged, which the DrawingOptions setter calls.
        /// </summary>
        private nxVisibleChangedEvent FVisibleChanged;
        private CellChangedEvent FCellValueChanged;
        private EventHandler FFilteringChange;

        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged { add { FVisibleChanged += value; } remove { FVisibleChanged -= value; } }

        public event CellChangedEvent CellValueChanged { add { FCellValueChanged += value; } remove { FCellValueChanged -= value; } }

        public event System.EventHandler FilteringChange { add { FFilteringChange += value; } remove { FFilteringChange -= value; } }
        #endregion Events
        #region Properties

        /// <summary>
        /// Setters of this shape do nothing when the value is equal. Otherwise they store it and
        /// pass a change kind to the view through Changed, which forwards to FView.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment {
            get { return FAlignment; }
            set {
                if (FAlignment != value) {
                    FAlignment = value;
                    Changed(ColumnChangeKind.Content);
                }
            }
        }

        [DefaultValue(true)]
        public bool AutoSelect {
            get { return this.FAutoSelect; }
            set {
                if (FAutoSelect != value) {
                    FAutoSelect = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool AutoSize { get; set; }

        /// <summary>
        /// BackColor, ForeColor and similar visual settings report ColumnChangeKind.Visual, while
        /// settings that affect cell content or behaviour, such as Alignment or Editing, report
        /// ColumnChangeKind.Content.
        /// </summary>
        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor {
            get { return this.FBackColor; }
            set {
                if (FBackColor != value) {
                    FBackColor = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle {
            get { return nxColumnStyle.Normal; }
        }

        /// <summary>
        /// Reads and writes the inherited FName field with no change notification to the view.
        /// </summary>
        public string ColumnName {
            get {
                return FName;
            }
            set {
                if (FName != value) {
                    FName = value;
                    return;
                }
                return;
            }
        }

        [Browsable(false)] public nxColumns Columns {
            get {
                return (nxColumns)Collection;
            }
        }

        [Browsable(false)] public InxGridControl GridControl {
            get { return m_CollectionOwner; }
        }

        /// <summary>
        /// The getter turns both null and an empty string into string.Empty. The setter ignores an
        /// empty string, so a stored name cannot be cleared that way. Null is still stored and then
        /// reads back as string.Empty.
        /// </summary>
        internal string DbFieldName {
            get {
                if (FDbFieldName != null && FDbFieldName != string.Empty) {
                    return FDbFieldName;
                }
                return string.Empty;
            }
            set {
                if (value != string.Empty) {
                    FDbFieldName = value;
                    return;
                }
            }
        }

        /// <summary>
        /// A value is stored only when it is non-null and its exact runtime type equals ValueType;
        /// a subclass of ValueType does not match. The != test on object compares references, so a
        /// boxed value equal to the current one still passes that check.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue {
            get { return FDefaultValue; }
            set {
                if ((FDefaultValue != value) && value != null) {
                    if (ValueType == value.GetType()) {
                        FDefaultValue = value;
                    }
                }
            }
        }

        [Description("Either use the Column defined format or String.Format() with the FormatMask")]
        [DefaultValue(nxColumnFormatType.Default)]
        public nxColumnFormatType FormatType {
            get { return FFormatType; }
            set {
                if (FFormatType != value) {
                    FFormatType = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        /// <summary>
        /// A null mask reads back as string.Empty, so GetDisplayText can pass it straight to
        /// string.Format.
        /// </summary>
        [DefaultValue("")]
        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        public string FormatMask {
            get {
                if (FFormatMask == null) {
                    return string.Empty;
                }
                return FFormatMask;
            }
            set {
                if (FFormatMask != value) {
                    FFormatMask = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [DefaultValue(DefaultColumnWidth)]
        public int DefaultWidth {
            get { return this.FDefaultWidth; }
            set {
                if (FDefaultWidth != value) {
                    FDefaultWidth = value;
                }
            }
        }


        /// <summary>
        /// Besides the Visual change, this setter raises VisibleChanged through DoVisibleChanged,
        /// and it is the only setter here that does so.
        /// </summary>
        [TypeConverter(typeof(NorsaLia.nxFlagsEnumTypeConverter))]
        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content)]
        public nxDrawingOptions DrawingOptions {
            get { return FDrawingOptions; }
            set {
                if (FDrawingOptions != value) {
                    FDrawingOptions = value;
                    DoVisibleChanged();
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [Description("Enable or Disable Column Editing")]
        [DefaultValue(false)]
        public bool Editing {
            get { return FEditing; }
            set {
                if (FEditing != value) {
                    FEditing = value;
                    Changed(ColumnChangeKind.Content);
                }
            }
        }

        [Category("Empty")] [DefaultValue("")] public string EmptyText {
            get {
                if ((FEmptyText == null) || (FEmptyText == string.Empty)) {
                    return string.Empty;
                }
                return FEmptyText;
            }
            set {
                if (FEmptyText != value) {
                    FEmptyText = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        /// <summary>
        /// Uses object reference inequality, so assigning a new boxed copy of an equal value still
        /// stores it and reports a Visual change. IsEmpty compares values against this setting.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Empty")]
        public object EmptyValue {
            get { return FEmptyValue; }
            set {
                if (FEmptyValue != value) {
                    FEmptyValue = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [Description("Enable or Disable Column")]
        [DefaultValue(true)]
        public bool Enabled {
            get { return FEnabled; }
            set {
                if (FEnabled != value) {
                    FEnabled = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [Category("Filtering")]
        [DefaultValue(false)]
        [Description("Show or hide filtering button inside Column's header")]
        public bool FilterButton {
            get { return FFilterButton; }
            set {
                if (FFilterButton != value) {
                    FFilterButton = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [Description("Enable or disable filtering of column")]
        [Category("Filtering")]
        [DefaultValue(false)]
        public bool FilterEnabled {
            get { return this.FFilterEnabled; }
            set {
                if (FFilterEnabled != value) {
                    FFilterEnabled = value;
                    FFilterButton = value;
                    Changed(ColumnChangeKind.Content);
                }
            }
        }

        /// <summary>
        /// Uses Refresh instead of Changed. Refresh checks FView for null, which lets the
        /// constructor assign Font before the view exists.
        /// </summary>
        public Font Font {
            get {
                return FFont;
            }
            set {
                if (FFont != value) {
                    FFont = value;
                    Refresh(nxColumnArea.Content);
                }
            }
        }

        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor {
            get { return this.FForeColor; }
            set {
                if (FForeColor != value) {
                    FForeColor = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer {
            get { return FFooter; }
            set {
                if (FFooter != value) {
                    FFooter.Assign(value);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header {
            get { return FHeader; }
            set {
                if (this.FHeader != value) {
                    this.FHeader.Assign(value);
                }
            }
        }

        [DefaultValue(false)]
        public bool HideSelection {
            get { return FHideSelection; }
            set {
                if (FHideSelection != value) {
                    FHideSelection = value;
                    Changed(ColumnChangeKind.Content);
                }
            }
        }

        [DefaultValue(false)]
        [Category("Empty")]
        public bool HideWhenEmpty {
            get { return FHideWhenEmpty; }
            set {
                if (FHideWhenEmpty != value) {
                    FHideWhenEmpty = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        [DefaultValue(false)]
        public bool IncrementalSearch {
            get { return FIncrementalSearch; }
            set {
                if (FIncrementalSearch != value) {
                    FIncrementalSearch = value;
                }
            }
        }

        /// <summary>
        /// Read from the position in the owning collection through IndexOf; writes go through
        /// SetIndex.
        /// </summary>
        public int Index {
            get { return Collection.IndexOf(this); }
            set {
                SetIndex(value);
            }
        }

        [DefaultValue("")]
        public string InsertCaption {
            get {
                if ((FInsertCaption == null) || (FInsertCaption == string.Empty)) {
                    return string.Empty;
                }
                return FInsertCaption;
            }
            set {
                if (FInsertCaption != value) {
                    FInsertCaption = value;
                    Changed(ColumnChangeKind.Content);
                }
            }
        }

        /// <summary>
        /// Stored in SimpleProperties rather than in this class. With no SimpleProperties the
        /// getter returns false and the setter does nothing.
        /// </summary>
        [DefaultValue(false)] public bool Inserting {
            get { return FSimpleProperties != null && FSimpleProperties.Inserting; }
            set {
                if (FSimpleProperties != null && (FSimpleProperties.Inserting != value)) {
                    FSimpleProperties.Inserting = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] public InxCell InsertCell {
            get { return FInsertCell; }
            set { FInsertCell = value; }
        }

        public InxInplaceEdit InplaceEdit {
            get { return FInplaceEdit; }
            set {
                if (FInplaceEdit != value) {
                    FInplaceEdit = value;
                }
            }
        }

        /// <summary>
        /// True when the column is inserting and its inplace editor does not allow insert;
        /// IsInteractive uses this to treat such a column as interactive even when it is not
        /// Selectable.
        /// </summary>
        [Browsable(false)] public virtual bool IsPaintInsert {
            get { return (Inserting && !InplaceEdit.AllowInsert); }
        }

        /// <summary>
        /// Starts at this column and follows NextColumn while the current column reports Spanned,
        /// returning the first column in that chain that is not spanned.
        /// </summary>
        [Browsable(false)] public nxUserColumn LastSpanned {
            get {
                nxUserColumn Column = this;
                while (Column.Spanned) {
                    Column = Column.NextColumn;
                }
                return Column;
            }
        }

        [Browsable(false)] public int Left {
            get {
                return FLeft;
            }
            set {
                if (FLeft != value) {
                    FLeft = value;
                }
            }
        }

        [Browsable(false)] public nxColumnLocation Location {
            get { return FLocation; }
        }

        [DefaultValue(8)] public int MinWidth {
            get {
                return FMinWidth;
            }
            set {
                if (FMinWidth != value) {
                    FMinWidth = value;
                }
            }
        }

        /// <summary>
        /// Returns null at the last visible column. A spanned successor is skipped in favour of
        /// the column after it.
        /// </summary>
        [Browsable(false)] public nxUserColumn NextColumn {
            get {
                if (FVisibleIndex < FView.VisibleColumns.Count - 1) {
                    nxUserColumn Result = FView.VisibleColumns[FVisibleIndex + 1];
                    if (Result.Spanned) {
                        // The recursive call starts from the spanned column's own visible index,
                        // so a whole run of spanned columns is skipped; if the run reaches the
                        // last visible column the result is null.
                        Result = Result.NextColumn;
                    }
                    return Result;
                }
                return null;
            }
        }

        public Padding Padding {
            get {
                return FPadding;
            }
            set {
                if (FPadding != value) {
                    FPadding = value;
                }
            }
        }

        /// <summary>
        /// Null when the view has no parent view; otherwise the column that owns the parent view.
        /// </summary>
        [Browsable(false)] public InxColumn ParentColumn {
            get {
                return FView.ParentView == null ? null : FView.ParentView.Column;
            }
        }

        [Description("Set Column Position")]
        public int Position {
            get { return FPosition; }
            set {
                // Stores the new position. It takes out and adds back the width of the
                // column now at FPosition, which makes the collection recount that width.
                if ((FPosition != value) && (value <= Columns.Count)) {
                    nxUserColumn Column = (nxUserColumn)Columns[FPosition];
                    FView.Columns.DecWidthChanged(Column.FWidth);
                    FView.Columns.IncWidthChanged(Column.FWidth);
                    FPosition = value;
                }
            }
        }

        /// <summary>
        /// Unlike NextColumn, this does not skip spanned columns. It returns null for visible index
        /// 0 and for the initial index of -1.
        /// </summary>
        [Browsable(false)] public nxUserColumn PrevColumn {
            get {
                if (FVisibleIndex > 0) {
                    return FView.VisibleColumns[FVisibleIndex - 1];
                }
                return null;
            }
        }

        [DefaultValue(true)]
        public bool Resizeable {
            get { return this.FResizeable; }
            set {
                if (FResizeable != value) {
                    FResizeable = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool Search {
            get { return FSearch; }
            set {
                if (FSearch != value) {
                    FSearch = value;
                }
            }
        }

        [DefaultValue(true)]
        public bool Selectable {
            get {
                return FSelectable;
            }
            set {
                if (FSelectable != value) {
                    FSelectable = value;
                }
            }
        }

        /// <summary>
        /// FTextFitFlags is read as a flag string whose first character controls this setting:
        /// null, empty or a leading '1' mean true. The setter rebuilds the string from the new
        /// first flag and keeps the old second character, or uses '0' when there is none. For
        /// example, null flags set to false become "00", and "11" set to false becomes "01".
        /// </summary>
        [DefaultValue(true)]
        public bool ShowTextFitToolTip {
            get { return string.IsNullOrEmpty(FTextFitFlags) || FTextFitFlags[0] == '1'; }
            set {
                if (ShowTextFitToolTip != value) {
                    FTextFitFlags = (value ? "1" : "0") + ((FTextFitFlags != null && FTextFitFlags.Length > 1) ? FTextFitFlags[1] : '0');
                }
            }
        }

        [Browsable(false)] public InxSimpleProperties SimpleProperties {
            get { return FSimpleProperties; }
            set { FSimpleProperties = value; }
        }

        /// <summary>
        /// Allow or not column header button to be clicked to sort the grid by this column
        /// </summary>
        [DefaultValue(true)]
        public bool Sortable {
            get { return FSortable; }
            set {
                if (FSortable != value) {
                    FSortable = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool Sorted {
            get { return this.FSorted; }
            set {
                if (FSorted != value) {
                    FSorted = value;
                }
            }
        }

        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind {
            get { return FSortKind; }
            set {
                if (FSortKind != value) {
                    FSortKind = value;
                }
            }
        }

        /// <summary>
        /// Span values below 1 make Spanned true, which NextColumn and LastSpanned then use to skip
        /// this column.
        /// </summary>
        [DefaultValue(1)]
        public int Span {
            get { return this.FSpan; }
            set {
                if (FSpan != value) {
                    FSpan = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        /// <summary>
        /// Adds this column's width to the width of every column reached through NextColumn until
        /// it returns null. Spanned columns are skipped along the way. For example, with visible
        /// widths 80, 60 and 40 and none spanned, the first column gives 180 and the second gives
        /// 100.
        /// </summary>
        public int SpanWidth {
            get {
                int Width = 0;
                nxUserColumn Next = this;
                while (Next != null) {
                    Width = Width + Next.FWidth;
                    Next = Next.NextColumn;
                }
                return Width;
            }
        }

        /// <summary>
        /// True when FInserting is set, or when Span is below 1. For example, Span 1 with
        /// FInserting false gives false, and Span 0 with FInserting false gives true.
        /// </summary>
        public bool Spanned {
            get {
                if (this.Span >= 1 || this.FInserting) {
                    return this.FInserting;
                }
                return true;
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
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }

        /// <summary>
        /// Null in this class. DefaultValue, IsEmpty, IsMatchFilter and CheckValueType all compare
        /// against this type, so a column type that overrides it changes what they accept.
        /// </summary>
        public virtual System.Type ValueType {
            get { return null; }
        }

        [Browsable(false)] public InxColumnView View {
            get { return FView; }
        }

        [Browsable(false)] public virtual bool Virtual {
            get { return false; }
        }

        /// <summary>
        /// The view's columns are updated before DoColumnsChanged is called, so listeners run after
        /// that update.
        /// </summary>
        [Description("Show or Hide a Column"), DefaultValue(true)]
        public bool Visible {
            get {
                return FVisible;
            }
            set {
                if (FVisible != value) {
                    FVisible = value;
                    FView.UpdateColumns();
                    FView.DoColumnsChanged();
                }
            }
        }

        /// <summary>
        /// Starts at -1 from the field initialiser. NextColumn and PrevColumn use it to index into
        /// the view's VisibleColumns list.
        /// </summary>
        public int VisibleIndex {
            get { return FVisibleIndex; }
        }

        [Description("Set Column Width"), DefaultValue(DefaultColumnWidth)]
        public int Width {
            get {
                return FWidth;
            }
            set {
                if (FWidth != value) {
                    OnWidthChanged(FWidth, value);
                }
            }
        }
        #endregion Properties
        #region Fields

        private object FEmptyValue;
        private InxInplaceEdit FInplaceEdit;
        private InxCell FInsertCell;
        private nxColumnLocation FLocation;
        private Padding FPadding;
        private InxColumnView FView;
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
        private nxColumnHeader FHeader;
        private bool FHideWhenEmpty;
        private string FDbFieldName;
        /// <summary>
        /// Flag string behind ShowTextFitToolTip; only its first two characters are read or kept.
        /// </summary>
        private string FTextFitFlags;
        private nxColumnFormatType FFormatType;
        private string FFormatMask;
        private bool FEditing;
        private string FEmptyText;
        private Font FFont;
        private bool FIncrementalSearch;
        private string FInsertCaption;
        private InxSimpleProperties FSimpleProperties;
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
        /// Internal so that other classes in the assembly can set positions and visible indexes
        /// directly, without the notifications the public setters send.
        /// </summary>
        internal int FPosition = 0;
        internal int FVisibleIndex = -1;
        private int FMinWidth = 0;

        #endregion Fields
        #region Constructors

        /// <summary>
        /// Header and footer are given a back-reference to this column. Font is assigned before
        /// FView exists, which works only because the Font setter goes through the null-checked
        /// Refresh. CreateView is virtual, so a subclass override runs here before the subclass
        /// constructor body. SimpleProperties is created last, and Inserting returns false until
        /// then.
        /// </summary>
        public nxUserColumn() {
            FHeader = new nxColumnHeader();
            FHeader.Column = this;
            FFooter = new nxColumnFooter();
                    FFooter.Column = this;
            FPadding = new Padding(2, 1, 2, 1);
            FInsertCell = new nxInsertCell();

            this.Font = new Font("Segoe UI", 8f, System.Drawing.FontStyle.Regular);
            FView = CreateView();
            FView.Column = this;
            this.SimpleProperties = new nxSimpleUserProperties(this);
        }

        public nxUserColumn(string header) : this() {
            FHeader.Text = header;
        }

        /// <summary>
        /// Writes FWidth directly instead of going through the Width setter, so the collection's
        /// width total is not adjusted by this constructor.
        /// </summary>
        public nxUserColumn(string header, int width) : this(header) {
            FWidth = width;
        }
        #endregion Constructors
        #region Methods

        public virtual void BeginEdit(InxInplaceEdit edit) { }

        /// <summary>
        /// Every Changed call forwards to FView, so it must not run before the constructor has
        /// created the view.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind) {
            FView.Changed(Kind);
        }

        public virtual InxInplaceEdit CreateInplaceEdit() {
            return new nxDefaultInplaceEdit();
        }

        public virtual InxColumnView CreateView() {
            return new nxDefaultColumnView(this);
        }

        /// <summary>
        /// Copies the grid's ColumnValueChanged handler into a local before the null check. The
        /// event arguments carry the row, this column and the column mapped from the cell's view
        /// index through ViewIndexToColumn.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e) {
            nxColumnChangedEventHandle Handler = GridControl.Events.ColumnValueChanged;
            if (Handler != null)
                Handler(sender, new nxColumnChangedEventArgs(e.Row, this, FView.ViewIndexToColumn(e.Column)));
        }

        public virtual Rectangle GetClientRectangle(nxColumnArea area) {
            return FView.GetColumnRect(this, area);
        }

        /// <summary>
        /// Measures the display text in the column font with a Graphics object from the grid, and
        /// disposes it in the finally block even if measuring throws. The text is returned only
        /// when it overflows: for example, a measured width of 95.3 rounds up to 96, which exceeds
        /// a column width of 80, so the text is returned. Text that fits in both width and row
        /// height gives an empty string.
        /// </summary>
        public virtual string GetHintText(object value) {
            string text = GetDisplayText(value);
            Font font = FFont;
            Graphics graphics = GridControl.CreateGraphics();
            try {
                SizeF size = graphics.MeasureString(text, font);
                if (((int)Math.Ceiling(size.Width) > FWidth) || ((int)Math.Ceiling(size.Height) > FView.Rows.RowHeight)) {
                    return text;
                }
            }
            finally {
                graphics.Dispose();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the runtime type name, so a derived column reports its own class name.
        /// </summary>
        internal string GetName() {
            return GetType().Name;
        }

        /// <summary>
        /// False whenever the view's editing controller is disabled; otherwise the controller's
        /// read-only check for this column decides.
        /// </summary>
        public bool IsEditable() {
            if (View.EditingControllerEnabled) {
                return !View.EditingController.IsColumnReadOnly(this);
            }
            return false;
        }

        /// <summary>
        /// Null and DBNull are always empty. Otherwise a value is empty when it equals EmptyValue
        /// for this column's value type, or when its text compares equal to EmptyText.
        /// </summary>
        public bool IsEmpty(object value) {
            if ((value is System.DBNull) || (value == null)) {
                return true;
            }
            return ((nxObjectComparator.Compare(value, EmptyValue, ValueType) == 0) || (AnsiString.Compare(value.ToString(), EmptyText, false) == 0));
        }

        public virtual bool IsInteractive() {
            return Selectable || IsPaintInsert;
        }

        /// <summary>
        /// With filtering off every value matches. With it on, a value must be non-empty, the
        /// column must have a ValueType, and the value's text must be found by IndexOf on the
        /// Filter of SimpleProperties, cast to the nxSimpleUserProperties type the constructor
        /// assigns.
        /// </summary>
        public virtual bool IsMatchFilter(object value) {
            if (FilterEnabled) {
                return ((!IsEmpty(value) && ValueType != null) && (((nxSimpleUserProperties)SimpleProperties).Filter.IndexOf(value.ToString()) != -1));
            }
            return true;
        }

        /// <summary>
        /// Accepts every character from space upward, plus backspace and delete. For example, 'a'
        /// is accepted and tab, code 9, is rejected.
        /// </summary>
        public virtual bool IsValidKey(char Key) {
            return (Key >= ' ') || (Key == '\b') || (Key == '\x7f');
        }

        public virtual void OnFilteringChange() {
        }

        /// <summary>
        /// Takes the old width out of the collection total and adds the new one, skipping either
        /// step when its width is 0. For example, going from 80 to 120 calls DecWidthChanged(80),
        /// then IncWidthChanged(120), then stores 120.
        /// </summary>
        private void OnWidthChanged(int oldWidth, int Width) {
            if (FWidth != Width) {
                if (oldWidth != 0) {
                    FView.Columns.DecWidthChanged(oldWidth);
                }
                if (Width != 0) {
                    FView.Columns.IncWidthChanged(Width);
                }
                FWidth = Width;
            }
        }

        /// <summary>
        /// The XML read and write methods do nothing in this class and are virtual.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader) {
        }

        public virtual void ReadXmlAsElement(XmlReader reader) {
        }

        public void Refresh() {
            Refresh(nxColumnArea.All);
        }

        /// <summary>
        /// Does nothing while FView is null, which is the case during the constructor's Font
        /// assignment.
        /// </summary>
        public virtual void Refresh(nxColumnArea area) {
            if (FView != null) {
                FView.UpdateColumn(this, area);
            }
        }

        protected void DoVisibleChanged() {
            if (FVisibleChanged != null) {
                FVisibleChanged(this);
            }
        }

        /// <summary>
        /// Flips Ascending to Descending; any other value becomes Ascending. No change is reported
        /// to the view.
        /// </summary>
        public void ReverseSortKind() {
            FSortKind = (FSortKind == nxSortKind.Ascending) ? nxSortKind.Descending : nxSortKind.Ascending;
        }

        /// <summary>
        /// The location is stored before UpdateVisibleRect runs.
        /// </summary>
        internal void UpdateColumn(nxColumnLocation Location) {
            FLocation = Location;
            UpdateVisibleRect();
        }

        public virtual void WriteXmlAsAttribute(XmlWriter writer) {
        }

        public virtual void WriteXmlAsElement(XmlWriter writer) {
        }

        /// <summary>
        /// Null and DBNull always pass. A value of exactly ValueType or a subclass of it passes.
        /// For an enum ValueType only an int is accepted, so an int passes and a long does not.
        /// Otherwise both the value's type and ValueType must pass IsImplementerOf for
        /// IConvertible.
        /// </summary>
        public virtual bool CheckValueType(object value) {
            if ((value != null) && (value != DBNull.Value)) {
                System.Type type = value.GetType();
                System.Type valueType = ValueType;
                if ((type != valueType) && !((valueType != null) && type.IsSubclassOf(valueType))) {
                    if ((valueType != null) && valueType.IsEnum) {
                        return (type == typeof(int));
                    }
                    System.Type convertibleType = typeof(IConvertible);
                    return (type.IsImplementerOf(convertibleType) && valueType.IsImplementerOf(convertibleType));
                }
            }
            return true;
        }

        public virtual object GetColumnValue(InxCell cell) {
            return cell.Value;
        }

        /// <summary>
        /// Rewrites brace placeholders in a mask. Each placeholder is split at the first colon into
        /// a field part and a format, and the field part at the first comma into a name and an
        /// alignment that defaults to "0". The name gets an "@@" prefix and is placed in a
        /// ColumnIndex(...).VisibleIndex expression. The pieces are then re-inserted and the index
        /// is moved past them. Any exception makes the method return an empty string.
        /// </summary>
        string ExpandFormatMask(string mask) {
            try {
                int startIndex = -1;
                int skipIndex = -1;
                bool skipNext = false;
                StringBuilder builder = new StringBuilder(mask);
                for (int i = 0; i < builder.Length; i++) {
                    if (skipNext) {
                        skipNext = false;
                        if (i == skipIndex) {
                            continue;
                        }
                        skipIndex = -1;
                    }
                    char ch = builder[i];
                    if ((ch != '{') && (ch != '}')) {
                        continue;
                    }
                    // A brace that is the last character stops the scan and stays as it is.
                    if (builder.Length <= (i + 1)) {
                        break;
                    }
                    // An opening brace followed by another is collapsed into one literal brace.
                    // The loop moves past it, so it is not read as the start of a placeholder.
                    if ((ch == '{') && (builder[i + 1] == '{')) {
                        builder.Remove(i, 1);
                        skipNext = true;
                        skipIndex = i + 1;
                        continue;
                    }
                    // Because doubled opening braces were handled above, this catches doubled
                    // closing braces and collapses them the same way.
                    if (builder[i + 1] == builder[i]) {
                        builder.Remove(i, 1);
                        skipIndex = i + 1;
                        skipNext = true;
                        continue;
                    }
                    if (ch == '{') {
                        startIndex = i;
                        continue;
                    }
                    // A closing brace with no recorded opening brace is left in place; the index
                    // moves forward and back again and ends where it started.
                    if (startIndex == -1) {
                        i++;
                        while (((i < builder.Length) && (ch != '}')) && (ch != '{')) {
                            ch = builder[i];
                            i++;
                        }
                        i--;
                        continue;
                    }
                    string placeholder = builder.ToString(startIndex + 1, i - startIndex);
                    string alignment = "0";
                    int colonIndex = placeholder.IndexOf(':');
                    string format = (colonIndex > -1) ? placeholder.Substring(colonIndex + 1, placeholder.Length - (colonIndex + 1)) : "";
                    string fieldName = placeholder.Substring(0, (colonIndex > -1) ? colonIndex : placeholder.Length);
                    int commaIndex = fieldName.IndexOf(',');
                    if (commaIndex > -1) {
                        alignment = fieldName.Substring(commaIndex + 1, fieldName.Length - (commaIndex + 1));
                        fieldName = fieldName.Substring(0, commaIndex);
                    }
                    fieldName = "@@" + fieldName;
                    builder.Remove(startIndex, (i - startIndex) + 1);
                    builder.Insert(startIndex, (fieldName + "." + "Field") + "[ColumnIndex(" + fieldName + ").VisibleIndex" + "]");
                    builder.Insert(startIndex + fieldName.Length, ",");
                    builder.Insert((startIndex + fieldName.Length) + 1, alignment);
                    builder.Insert((startIndex + fieldName.Length) + alignment.Length, ":");
                    builder.Insert((((startIndex + fieldName.Length) + alignment.Length) + 1) + ":".Length, format);
                    skipNext = true;
                    skipIndex = ((startIndex + fieldName.Length) + alignment.Length) + format.Length;
                    i = skipIndex;
                }
                return builder.ToString();
            }
            catch {
                return "";
            }
        }

        string GetFormattedText(object value) {
            return string.Empty;
        }

        /// <summary>
        /// Formatted passes the value to string.Format as argument 0, so the mask refers to it as
        /// {0}; for example, "{0:N2}" with 3.5 gives 3.50 with the current culture's decimal
        /// separator. Custom uses ToString and gives an empty string for null. A FormatType outside
        /// the three cases returns null.
        /// </summary>
        public virtual string GetDisplayText(object value) {
            switch (FormatType) {
                case nxColumnFormatType.Default: {
                        return GetFormattedText(value);
                    }

                case nxColumnFormatType.Formatted: {
                        return string.Format(FormatMask, value);
                    }

                case nxColumnFormatType.Custom: {
                        if (value == null) {
                            return string.Empty;
                        }
                        return value.ToString();
                    }
            }
            return null;
        }
        #endregion Methods
    }
}
