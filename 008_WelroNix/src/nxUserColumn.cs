/*
 * Holds the settings of one grid column and reports each change to the grid control that owns it.
 * Most property setters return early when the value is unchanged, call Changed with a DataChange
 * or PaintChanged kind, and then store the field. Changed does nothing while GridControl is null,
 * so a column that is not yet in a grid can be set up without side effects. Display helpers turn
 * cell values into text, decide whether a value counts as empty and check value types, while the
 * sorting, visibility and filtering members raise the column's own events. The XML methods
 * round-trip the settings: scalar values become attributes that are written only when they differ
 * from their defaults, and the header, footer and simple properties become child elements.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WelroNix.NorsaLia;
using WelroNix.Utils;

#endregion

namespace WelroNix {
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn {
        /// <summary>
        /// Width in pixels used as the starting value of both FWidth and FDefaultWidth, and as the
        /// declared designer default of Width and DefaultWidth.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        /// <summary>
        /// For most fields below, the starting value is the same one WriteXmlAsAttribute treats as
        /// the default and skips. Changing a starting value here therefore also changes what gets
        /// written unless the matching check there is changed too.
        /// </summary>
        private ContentAlignment FAlignment = ContentAlignment.MiddleLeft;
        private bool FAutoSelect = true;
        private Color FBackColor = SystemColors.Window;
        /// <summary>
        /// Backing delegates for the three custom events. They stay null until a handler is added,
        /// so every place that raises them checks for null first.
        /// </summary>
        private nxVisibleChangedEvent DoVisibleChanged_;
        private CellChangedEvent DoCellValueChanged_;
        private EventHandler DoFilteringChanged_;
        private int FDefaultWidth = DefaultColumnWidth;
        private nxDrawingOptions FDrawingOptions = nxDrawingOptions.Background | nxDrawingOptions.Content;
        private object FEmptyValue;
        private bool FEnabled = true;
        private bool FFilterButton = false;
        private bool FFilterEnabled = false;
        private Font FFont;
        private Color FForeColor = SystemColors.WindowText;
        private bool FHideSelection = false;
        private InxInplaceEdit FInplaceEdit;
        private InxCell FInsertCell;
        private bool FInserting = false;
        private int FLeft = 0;
        private nxColumnLocation FLocation;
        private int FMinWidth = 0;
        private Padding FPadding;
        /// <summary>
        /// Internal so that other code in the assembly can set the stored position without the
        /// reordering the Position setter performs.
        /// </summary>
        internal int FPosition = 0;
        private bool FResizeable = true;
        private int FSpan = 1;
        private bool FSearch = false;
        private bool FSelectable = true;
        private bool FShowTextFitToolTip = true;
        private bool FSortable = true;
        private bool FSorted = false;
        private nxSortKind FSortKind = nxSortKind.Ascending;
        private bool FVisible = true;
        /// <summary>
        /// Starts at -1. VisibleIndex has no setter, so this value changes only where code in the
        /// assembly writes this internal field.
        /// </summary>
        internal int FVisibleIndex = -1;
        private int FWidth = DefaultColumnWidth;
        private nxWrapKind FWrapKind = nxWrapKind.Ellipsis;
        private InxColumnView FView;
        /// <summary>
        /// Protected so that derived columns can read or set the default value without going
        /// through the property.
        /// </summary>
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
/// <summary>
/// Class that expose all column's header properties
/// </summary>
        private nxColumnHeader FHeader;
/// <summary>
/// True if column is autosized
/// </summary>
        private bool FirstAutoSize;
        private string FFormatMask;
        private nxColumnFormatType FFormatType;
        private bool FIncrementalSearch;
        private string FColumnName;
        private string FDbFieldName;

        /// <summary>
        /// Creates a header and a footer that point back to this column, then the padding, insert
        /// cell, font, view and simple properties. CreateView is virtual and is called here, so an
        /// override runs before a derived class's own constructor body and cannot rely on fields
        /// that body sets.
        /// </summary>
        public nxUserColumn() {
            FHeader = new nxColumnHeader();
            FHeader.Column = (this);
            FFooter = new nxColumnFooter();
            FFooter.Column = (this);
            this.FPadding=(new Padding(2, 1, 2, 1));
            FInsertCell = new nxInsertCell();
            this.Font = (new Font("Segoe UI", 8f, FontStyle.Regular));
            FView = CreateView();
            FView.Column = (this);
            SimpleProperties = (new nxSimpleUserProperties(this));
        }

        public nxUserColumn(string header)
            : this() {
            FHeader.Text = header;
        }

        public nxUserColumn(string header, int width)
            : this(header) {
            // Assigns the field directly, so this width is not clamped to MinWidth and no change
            // is reported to a grid.
            this.FWidth=width;
        }

        /// <summary>
        /// Raised by DoVisibleChanged, and only when Visible actually changes value.
        /// </summary>
        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged {
            add { DoVisibleChanged_ += value; }
            remove { DoVisibleChanged_ -= value; }
        }

        /// <summary>
        /// Raised by DoRowChanged, and only for cell changes whose kind is ValueChanged.
        /// </summary>
        public event CellChangedEvent CellValueChanged {
            add { DoCellValueChanged_ += value; }
            remove { DoCellValueChanged_ -= value; }
        }

        /// <summary>
        /// Raised by OnFilteringChange after the grid control has been told about the change.
        /// </summary>
        public event EventHandler FilteringChange {
            add { DoFilteringChanged_ += value; }
            remove { DoFilteringChanged_ -= value; }
        }

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment {
            get { return FAlignment; }
            set {
                if (FAlignment == value) return;
                // As in most setters here, the grid is notified before the field is written.
                // Anything that reads Alignment while ColumnChanged runs still sees the old value.
                Changed(ColumnChangeKind.DataChange);
                this.FAlignment = value;
            }
        }
        [DefaultValue(true)]
        public bool AutoSelect {
            get { return FAutoSelect; }
            set {
                if (FAutoSelect == value) return;
                Changed(ColumnChangeKind.DataChange);
                this.FAutoSelect = value;
            }
        }
        [DefaultValue(false)]
        public bool AutoSize {  get; set; }
        [DefaultValue(typeof (Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor {
            get { return FBackColor; }
            set {
                if (FBackColor == value) return;
                Changed(ColumnChangeKind.DataChange);

                this.FBackColor = value;
            }
        }

        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle {
            get { return nxColumnStyle.Default; }
        }

        public string ColumnName {
            get { return FColumnName; }
            set {
                if (value==FColumnName)
                    return ;

               // When a name already exists and the view's data view is an nxETableView, the table
               // is given the old and new names before the field changes. The first assignment,
               // made while the name is still null, skips this step.
               if (FColumnName!=null && View!=null && View.DataView is nxETableView)
                   ((nxETableView)View.DataView).DataTableChanger(this,FColumnName,value);

                FColumnName = value;

                Changed(ColumnChangeKind.DataChange);

                
            }
        }

        [Browsable(false)]
        public nxColumns Columns {
            // The collection the item belongs to, cast with as. It is null when that collection is
            // not an nxColumns.
            get { return Collection as nxColumns; }
        }

        [Browsable(false)]
        public InxGridControl GridControl {
            get { return Owner; }
        }


        /// <summary>
        /// Internal field-name mapping. It is set without any change notification and is stored in
        /// XML under the DbField attribute.
        /// </summary>
        internal string DbFieldName {
            get { return FDbFieldName; }
            set {
                if (value==FDbFieldName)
                    return;

                FDbFieldName=value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue {
            get {
                return this.FDefaultValue;
            }
            set {
                // For boxed values this compares references, so two equal boxed numbers count as
                // different. Nothing else happens in this setter, so the only effect is a
                // reassignment.
                if (this.FDefaultValue != value) {
                    this.FDefaultValue = value;
                }
            }
        }

        /// <summary>
        /// Either use the Column defined format or String.Format() with the FormatMask
        /// </summary>
        [Description("Either use the Column defined format or String.Format() with the FormatMask")]
        [DefaultValue(nxColumnFormatType.Default)]
        public nxColumnFormatType FormatType {
            get { return FFormatType; }
            set {
                if (FFormatType == value) return;

                Changed(ColumnChangeKind.DataChange);
                FFormatType = value;
            }
        }

        /// <summary>
        /// The format mask for String.Format with out without the index ({index[,alignment][:formatString]}
        /// </summary>
        [DefaultValue("")]
        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        public string FormatMask {
            get { return FFormatMask; }
            set {
                if (FFormatMask == value) return;

                Changed(ColumnChangeKind.DataChange);
                FFormatMask = value;
            }
        }

        [DefaultValue(DefaultColumnWidth)]
        public int DefaultWidth {
            get { return FDefaultWidth; }
            set {
                if (FDefaultWidth == value) return;

                // Reports only a paint change and leaves the current Width as it is.
                Changed(ColumnChangeKind.PaintChanged);
                this.FDefaultWidth = value;
            }
        }
        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content)]
        [TypeConverter((typeof (nxFlagsEnumTypeConverter)))]
        public nxDrawingOptions DrawingOptions {
            get { return FDrawingOptions; }
            set {
                if (FDrawingOptions == value) return;
                Changed(ColumnChangeKind.PaintChanged);
                this.FDrawingOptions = value;
            }
        }
        /// <summary>
        /// Enable or Disable Column Editing
        /// </summary>
        [Description("Enable or Disable Column Editing")]
        [DefaultValue(false)]
        public bool Editing { get; set; }

        [DefaultValue("")]
        [Category("Empty")]
        public string EmptyText { get; set; }

        [Category("Empty")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EmptyValue {
            get {return FEmptyValue;}
            set {
                // This compares references on object, so an equal but separately boxed value still
                // calls Changed with PaintChanged.
                if (value==FEmptyValue) return;

                Changed(ColumnChangeKind.PaintChanged);
                FEmptyValue = value;
            }
        }
        /// <summary>
        /// Enable or Disable Column
        /// </summary>
        [DefaultValue(true)]
        [Description("Enable or Disable Column")]
        public bool Enabled {
            get { return FEnabled; }
            set {
                if (FEnabled == value) return;
                Changed(ColumnChangeKind.DataChange);

                this.FEnabled = value;
            }
        }

        [DefaultValue(false)]
        [Category("Filtering")]
        [Description("Show or hide filtering button inside Column's header")]
        public bool FilterButton {
            get { return FFilterButton; }
            set {
                if (FFilterButton == value) return;

                Changed(ColumnChangeKind.PaintChanged);
                FFilterButton = value;
            }
        }
        /// <summary>
        /// Enable or disable filtering of column
        /// </summary>
        [DefaultValue(false)]
        [Description("Enable or disable filtering of column")]
        [Category("Filtering")]
        public bool FilterEnabled {
            get { return FFilterEnabled; }
            set {
                if (FFilterEnabled == value) return;

                Changed(ColumnChangeKind.DataChange);
                FFilterEnabled = value;
            }
        }

        public Font Font {
            get { return FFont; }
            set {
                if (FFont == value) return;
                Changed(ColumnChangeKind.PaintChanged);
                FFont = value;
            }
        }

        [DefaultValue(typeof (Color), "ControlText")]
        public Color ForeColor {
            get { return FForeColor; }
            set {
                if (FForeColor == value) return;
                Changed(ColumnChangeKind.PaintChanged);
                FForeColor = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer {
            get { return FFooter; }
            set {
                // Assigning the same footer does nothing. Otherwise the new footer's settings are
                // copied into the existing FFooter with Assign, so the instance created in the
                // constructor stays in place and any outside reference to it remains valid.
                if (value==FFooter)
                    return ;

                Changed(ColumnChangeKind.DataChange);
                FFooter.Assign(value);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header {
            get { return FHeader; }
            set {
                // Unlike Footer, there is no equality check here. Every assignment, even of the
                // current header, reports a change before copying.
                Changed(ColumnChangeKind.DataChange);
                FHeader.Assign(value);
            }
        }

        [DefaultValue(false)]
        public bool HideSelection {
            get {
                return FHideSelection;
            }
            set {
                // Here, and in Inserting, Visible and Sorted, the field is stored first and
                // Changed follows, so the grid sees the new value.
                if (FHideSelection != value) {
                    FHideSelection = value;
                    Changed(ColumnChangeKind.DataChange);
                }
            }
        }
        [Category("Empty")]
        [DefaultValue(false)]
        public bool HideWhenEmpty { get; set; }

        [DefaultValue(false)]
        public bool IncrementalSearch {
            get { return FIncrementalSearch; }
            set {
                if (FIncrementalSearch == value) return;

                Changed(ColumnChangeKind.DataChange);
                FIncrementalSearch = value;
            }
        }


        public int Index {
            // Looked up in the owning collection on every read, so it always reflects the column's
            // current place.
            get { return Collection.IndexOf(this); }
            set {
                // Moves the column by removing it and inserting it again; the insert index refers
                // to the shortened list. Example: for columns A, B, C with B at index 1 and value
                // 2, RemoveAt(1) leaves A, C and Insert(2) gives A, C, B. FPosition is not updated
                // here.
                int idx = Collection.IndexOf(this);

                if (idx == value) return;

                Changed(ColumnChangeKind.DataChange);

                ((IList) Collection).RemoveAt(idx);
                ((IList) Collection).Insert(value, this);
            }
        }
        [DefaultValue("")]
        public string InsertCaption { get; set; }
        [DefaultValue(false)]
        public bool Inserting {
            get {
                return FInserting;
            }
            set {
                if (FInserting != value) {
                    FInserting = value;
                    Changed(ColumnChangeKind.PaintChanged);
                }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InxCell InsertCell {
            get { return FInsertCell; }
            set {
                if (value == FInsertCell) return;

                Changed(ColumnChangeKind.DataChange);
                FInsertCell = value;
            }}


        public InxInplaceEdit InplaceEdit { get; set; }

        /// <summary>
        /// The base column returns fixed answers for IsPaintInsert, ColumnStyle and Virtual.
        /// Derived columns override them.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsPaintInsert {
            get { return false; }
        }

        [Browsable(false)]
        public nxUserColumn LastSpanned {
            // With Span 1 this is the column itself; otherwise it is the last column covered by
            // the span. Example: Index 2 with Span 3 gives Columns.Items[4].
            get {return Spanned ? (nxUserColumn)Columns.Items[Index + Span - 1] : this;}
        }

        [Browsable(false)]
        public int Left {
            get {return FLeft;}
            // Set without any change notification; an equal value is ignored.
            set {
                if (FLeft == value) return;
                FLeft = value;
            }
        }

        [Browsable(false)]
        public nxColumnLocation Location {
            // Read-only here. Only UpdateColumn assigns it.
            get { return FLocation; }
        }

        [DefaultValue(8)]
        public int MinWidth {
            get { return FMinWidth; }
            set {
                if (FMinWidth == value) return;
                Changed(ColumnChangeKind.DataChange);
                this.FMinWidth = value;
            }
        }

        [Browsable(false)]
        public nxUserColumn NextColumn {
            // Returns the first column after this column's span, or null past the end. Example:
            // Index 2, Span 3 and Count 5 give 5, which is not below 5, so the result is null.
            get { return Index + Span < Columns.Count ? Columns.Items[Index + Span] : null; }
        }
        public Padding Padding {
            get { return FPadding; }
            set {
                // Changed always fires because this setter has no equality check. FPadding is a
                // struct field, so its members are changed in place: All is copied first and the
                // four sides afterwards, leaving each side as it is in the new value.
                Changed(ColumnChangeKind.DataChange);
                this.FPadding.All = value.All;
                this.FPadding.Bottom = value.Bottom;
                this.FPadding.Left = value.Left;
                this.FPadding.Right = value.Right;
                this.FPadding.Top = value.Top;
            }
        }

        [Browsable(false)]
        public InxColumn ParentColumn {
            // The owner of the collection this column lives in, taken as an InxColumn. It is null
            // when that owner does not implement InxColumn.
            get { return Collection.Owner as InxColumn; }
        }
        /// <summary>
        /// Set Column Position
        /// </summary>
        [Description("Set Column Position")]
        public int Position {
            get { return FPosition; }
            set {
                if (FPosition == value) return;
                Changed(ColumnChangeKind.DataChange);
                //Save new position
                FPosition = value;
                // After storing the position, the column is moved in the collection if its current
                // index differs. Example: in A, B, C, setting Position 2 on A removes it and
                // inserts it at 2, giving B, C, A. The value must be a valid index in the list
                // after removal.
                int idx = Collection.IndexOf(this);
                if (idx != value) {
                    //Swap
                    ((IList) Collection).RemoveAt(idx);
                    ((IList) Collection).Insert(value, this);
                }
            }
        }

        [Browsable(false)]
        public nxUserColumn PrevColumn {
            // Steps back by this column's own Span, not the previous column's. The result is null
            // when that goes below zero; for example, Index 1 with Span 2 gives -1, so null.
            get { return Index - Span >= 0 ? (nxUserColumn) Columns.Items[Index - Span] : null; }
        }

        [DefaultValue(true)]
        public bool Resizeable {
            get { return FResizeable; }
            set {
                if (FResizeable == value) return;
                Changed(ColumnChangeKind.DataChange);
                FResizeable = value;
            }
        }

        [DefaultValue(false)]
        public bool Search {
            get { return FSearch; }
            set {
                if (FSearch == value) return;
                Changed(ColumnChangeKind.DataChange);
                FSearch = value;
            }
        }

        [DefaultValue(false)]
        public bool Selectable {
            get { return FSelectable; }
            set {
                if (FSelectable == value) return;
                Changed(ColumnChangeKind.DataChange);
                FSelectable = value;
            }
        }
        [DefaultValue(true)]
        public bool ShowTextFitToolTip {
            get { return FShowTextFitToolTip; }
            set {
                if (FShowTextFitToolTip == value) return;
                Changed(ColumnChangeKind.DataChange);
                FShowTextFitToolTip = value;
            }
        }
        /// <summary>
        /// Created in the constructor. ReadXmlAsElement and WriteXmlAsElement move its content to
        /// and from the properties element.
        /// </summary>
        [Browsable(false)]
        public InxSimpleProperties SimpleProperties { get; set; }
        
        [DefaultValue(true)]
        public bool Sortable {
            get { return FSortable; }
            set {
                if (FSortable == value) return;
                Changed(ColumnChangeKind.DataChange);
                FSortable = value;
            }
        }

        [DefaultValue(false)]
        public bool Sorted {
            get { return FSorted; }
            set {
                if (FSorted == value) return;

                // Setting Sorted resets SortKind, as the SortKind setter couples them: on starts
                // Ascending and off gives None, so turning sorting on does not bring back the
                // previous direction.
                FSortKind = value ? nxSortKind.Ascending : nxSortKind.None;
                FSorted = value;

                Changed(ColumnChangeKind.DataChange);
            }
        }

        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind {
            get { return FSortKind; }
            set {
                if (FSortKind == value) return;

                // Changed fires before either field is updated. None clears FSorted, and any other
                // kind sets it.
                Changed(ColumnChangeKind.DataChange);
                FSorted = value != nxSortKind.None;
                FSortKind = value;
            }
        }
        [DefaultValue(1)]
        public int Span {
            get { return FSpan; }
            set {
                if (FSpan == value) return;
                Changed(ColumnChangeKind.DataChange);
                FSpan = value;
            }
        }

        public int SpanWidth {
            get { return FWidth; }
        }

        public bool Spanned {
            // True only for a Span of 2 or more.
            get { return FSpan > 1; }
        }

        [DefaultValue(nxWrapKind.Ellipsis)]
        public nxWrapKind WrapKind {
            get { return FWrapKind; }
            set {
                if (FWrapKind == value) return;
                Changed(ColumnChangeKind.PaintChanged);
                FWrapKind = value;
            }
        }

        public virtual Type ValueType {
            // The base column reports string. CheckValueType compares incoming values against this
            // type.
            get { return TypeUtils.StringType; }
        }
        [Browsable(false)]
        public InxColumnView View {
            get { return FView; }
        }
        [Browsable(false)]
        public virtual bool Virtual {
            get { return false; }
        }
        /// <summary>
        /// Show or Hide a Column
        /// </summary>
        [DefaultValue(true)]
        [Description("Show or Hide a Column")]
        public bool Visible {
            get { return FVisible; }
            set {
                if (FVisible == value) return;
                // After storing the value and reporting the change, the VisibleChanged subscribers
                // are called through DoVisibleChanged.
                FVisible = value;
                Changed(ColumnChangeKind.DataChange);
                DoVisibleChanged();
            }
        }

        public int VisibleIndex {
            get { return FVisibleIndex; }
        }
        /// <summary>
        /// Set Column Width
        /// </summary>
        [DefaultValue(DefaultColumnWidth)]
        [Description("Set Column Width")]
        public int Width {
            get { return FWidth; }
            set {
                if (FWidth == value) return;
                // The old width is captured before clamping. With MinWidth 20, setting 10 stores
                // 20. The grid's SetColumnWidth and OnWidthChanged receive the old width and the
                // requested value.
                int oldWidth = FWidth;
                Changed(ColumnChangeKind.DataChange);

                if (value < FMinWidth)
                    FWidth = FMinWidth;
                else
                FWidth = value;
                if (GridControl != null)
                    ((InxGridControl) GridControl).SetColumnWidth(this, oldWidth, value);
                OnWidthChanged(oldWidth, value);
            }
        }


        public virtual void BeginEdit(InxInplaceEdit edit) {
        }

        /// <summary>
        /// Every notifying setter reaches the grid through this method. A column without a
        /// GridControl changes without any notification.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind) {
            if (GridControl!=null) {
                ((InxGridControl)GridControl).ColumnChanged(this,Kind);
            }
        }

        /// <summary>
        /// Returns null when the column has no EditControl; otherwise it returns a new
        /// nxInplaceEdit bound to this column.
        /// </summary>
        public virtual InxInplaceEdit CreateInplaceEdit() {
            if (this.EditControl==null)
                return null;
            nxInplaceEdit result = new nxInplaceEdit();
            result.Column = this;
            return result;
        }

        /// <summary>
        /// Asks the default view factory for this column's view. The constructor calls it once and
        /// stores the result, which View then returns.
        /// </summary>
        public virtual InxColumnView CreateView() {
            return nxGridViewFactory.Default.CreateColumnView(this);
        }

        /// <summary>
        /// Passes only value changes on to CellValueChanged subscribers. The sender is cast to
        /// nxUserColumn, so a sender of another type throws InvalidCastException when a handler is
        /// attached and the kind is ValueChanged.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e) {
            if ((e.ChangeKind == CellChangeKind.ValueChanged) && (DoCellValueChanged_ != null))
                DoCellValueChanged_((nxUserColumn)sender, e);
        }

        public virtual Rectangle GetClientRectangle(nxColumnArea area) {
            // Delegates to the grid, so GridControl must be set before this is called.
            return GridControl.GetClientRectangle(area);
        }
        /// <summary>
        /// Returns column's string value from the specified cell value. Used for searching
        /// </summary>
        /// <param name="value">Current cell value</param>
        /// <returns></returns>
        public virtual string GetHintText(object value) {
            // Null gives an empty string; any other value gives its ToString result.
            return value != null ? value.ToString() : string.Empty;
        }

        internal string GetName() {
            // Falls back to a name built from the index and the header text. Example: Index 3 with
            // header "Price" gives "col3Price", so this fallback name changes when the column
            // moves.
            if (!string.IsNullOrEmpty(ColumnName))
                return ColumnName;
           
            return "col" + Index +Header.Text;
        }


        public virtual bool IsInteractive() {
            // All four conditions must hold, so a column with zero width is never interactive even
            // when editing is on.
            return Editing && Enabled && Visible && (Width > 0);
        }
        public virtual bool IsValidKey(char Key) {
            // The base column accepts every key; derived columns can narrow this.
            return true;
        }

        private void OnWidthChanged(int oldWidth, int Width) {
            // Records the new width in OriginalWidth.
            OriginalWidth = Width;
        }

        public void Refresh() {
            // Both Refresh overloads need a GridControl. This one passes only the column, while
            // the other also passes the area to draw.
            GridControl.Draw(this);
        }

        public virtual void Refresh(nxColumnArea area) {
            GridControl.Draw(this, area);
        }
        protected void DoVisibleChanged() {
            // Combines the cache's column flags with Invalidate and hands them to the subscribers
            // in the event arguments. The grid itself is not called here.
            nxGridInvalidateFlags flags = MetricCache.ColumnAffectedFlags | nxGridInvalidateFlags.Invalidate;
            if (DoVisibleChanged_ != null)
                DoVisibleChanged_(new nxVisibleChangedEventArgs((flags)));
        }

        public void ReverseSortKind() {
            // Moves from Ascending to Descending, from Descending to None, and from None back to
            // Ascending. Each step goes through the SortKind setter, so FSorted follows and
            // Changed fires every time.
            switch (FSortKind) {
                case nxSortKind.Ascending: {
                    SortKind = nxSortKind.Descending;
                    break;
                }
                case nxSortKind.Descending: {
                    SortKind = nxSortKind.None;
                    break;
                }
                case nxSortKind.None: {
                    SortKind = nxSortKind.Ascending;
                    break;
                }
            }
        }

        internal void UpdateColumn(nxColumnLocation Location) {
            FLocation = Location;
        }
        /// <summary>
        /// Checks that the value is of valid type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool CheckValueType(object value) {
            // Null and any string pass whatever ValueType is. Other values must be exactly
            // ValueType or derive from it; with the base string ValueType, the int 5 returns
            // false. IsSubclassOf does not count interface implementation, so a value whose type
            // only implements an interface ValueType fails.
            if (value == null || value is string)
                return true;

            if (value.GetType()==ValueType || value.GetType().IsSubclassOf(ValueType))
                return true;
            return false;
        }
        /// <summary>
        /// Returm ColumnValue for Cell
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public virtual object GetColumnValue(InxCell cell) {
            // The base column returns the cell's value unchanged.
            return cell.Value;
        }

        private string ExpandFormatMask(string mask) {
            try {
                return string.Format(mask, this);
            }
            catch {
                }
            string s = Text;
            int i2 = mask.IndexOf("{0}");
            int result;
            if (i2 < 0 && int.TryParse(mask, out result))
                s = result > 0 ? Text.Substring(0, result) : Text.Substring(Text.Length + result);
            else {
                if (!Char.IsUpper(mask[0]))
                    s = s.ToLower();
                else if (Char.IsUpper(mask[1]))
                    s = s.ToUpper();
                s = string.Format(mask, s);
            }
            return s;
        }

        private string GetFormattedText(object value) {
            // The formatted text comes from an nxGridColumnTextCellEventArgs built from this
            // column and the value.
            nxGridColumnTextCellEventArgs result = new nxGridColumnTextCellEventArgs(this, value);
            return result.FormattedText;
        }

        public virtual string GetDisplayText(object value) {
            // Convert.ToString turns null into an empty string, so the case conversions never
            // receive null. Formatted with no mask, and any kind not listed, fall back to plain
            // text. ToUpper and ToLower use the current culture.
            switch (FormatType) {
                case nxColumnFormatType.Default:
                    return Convert.ToString(value);
                case nxColumnFormatType.UpperCase:
                    return Convert.ToString(value).ToUpper();
                case nxColumnFormatType.LowerCase:
                    return Convert.ToString(value).ToLower();
                case nxColumnFormatType.Formatted:
                    if (string.IsNullOrEmpty(FormatMask))
                        return Convert.ToString(value);
                    else
                        return GetFormattedText(value);
                default:
                    return Convert.ToString(value);
            }
        }

        public bool IsEditable() {
            // Only ReadOnly and Editing decide this. Unlike IsInteractive, it ignores Enabled,
            // Visible and Width.
            return !ReadOnly && Editing;
        }

        public bool IsEmpty(object value) {
            // Null is always empty, and so is any value whose string form is empty, whatever
            // HideWhenEmpty says. False, zero numbers, whitespace-only text and dates matching the
            // fixed day count are empty only when HideWhenEmpty is true. Example: with
            // HideWhenEmpty off, 0 becomes "0" and the method returns false; with it on, the int
            // check returns true at once.
            if (value == null)
                return true;

            if (value is bool)
            {
                if ((bool)value == false && HideWhenEmpty)
                    return true;
            }

            if (value is int) {
                if ((int) value == 0 && HideWhenEmpty)
                    return true;
            }

            if (value is float) {
                if ((float) value == 0 && HideWhenEmpty)
                    return true;
            }

            if (value is DateTime) {
                DateTime t = ((DateTime) value);
                // The time of day is dropped before the day count is taken, so any time on the
                // matching date counts as empty.
                if (new TimeSpan(new DateTime(t.Year, t.Month, t.Day).Ticks).TotalDays == 693594.0 && HideWhenEmpty)
                    return true;
            }

            string s = Convert.ToString(value);

            if (string.IsNullOrEmpty(s))
                return true;

            // Covers other values that TypeUtils.IsNumber accepts and that convert to 0, such as
            // types not tested above.
            if (TypeUtils.IsNumber(value) && Convert.ToDouble(value) == 0 && HideWhenEmpty)
                return true;

            return string.IsNullOrEmpty(s.Trim()) && HideWhenEmpty;
        }


        public virtual bool IsMatchFilter(object value) {
            // The base column lets every value pass the filter.
            return true;
        }
        public virtual void OnFilteringChange() {
            // The grid is told first, then the FilteringChange subscribers, with this column as
            // sender.
            if (GridControl!=null) {
                ((InxGridControl)GridControl).ColumnFilteringChange(this);
            }
            if (DoFilteringChanged_!=null)
                DoFilteringChanged_(this,EventArgs.Empty);
        }



        /// <summary>
        /// Apart from the DbField read, which runs on every call, each branch applies only when the
        /// reader's current Name matches it, so one call handles one attribute. Fields are written
        /// directly, so no Changed notification fires and the width is not clamped to MinWidth.
        /// Enum.Parse throws ArgumentException on text that names no member.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader) {

            FDbFieldName = XmlUtils.AttributeAsString(reader,"DbField");

            if (nxStrings.XmlColumnWidth.Equals(reader.Name))
                FWidth = XmlUtils.AttributeAsInt32(reader, nxStrings.XmlColumnWidth);

            if (nxStrings.XmlColumnMinWidth.Equals(reader.Name))
                FMinWidth = XmlUtils.AttributeAsInt32(reader, nxStrings.XmlColumnMinWidth);
           
            if (nxStrings.XmlColumnAlignment.Equals(reader.Name))
                FAlignment = (ContentAlignment) Enum.Parse(typeof (ContentAlignment), reader.Value);

            if (nxStrings.XmlColumnColor.Equals(reader.Name))
                FBackColor = nxGridUtils.ColorFromXmlString(reader.Value);

            if (nxStrings.XmlColumnDrawOptions.Equals(reader.Name))
                FDrawingOptions = (nxDrawingOptions) Enum.Parse(typeof (nxDrawingOptions), reader.Value);

            if (nxStrings.XmlColumnHideSelection.Equals(reader.Name))
                FHideSelection = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnHideSelection);

            if (nxStrings.XmlColumnEnabled.Equals(reader.Name))
                FEnabled = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnEnabled);

            if (nxStrings.XmlColumnFont.Equals(reader.Name))
                FFont = nxGridUtils.FontFromXmlString(reader.Value);

            if (nxStrings.XmlColumnForeColor.Equals(reader.Name))
                FForeColor = nxGridUtils.ColorFromXmlString(reader.Value);

            if (nxStrings.XmlColumnIncrSearch.Equals(reader.Name))
                FIncrementalSearch = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnIncrSearch);

            if (nxStrings.XmlColumnInserting.Equals(reader.Name))
                FInserting = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnInserting);

            if (nxStrings.XmlColumnInsertCaption.Equals(reader.Name))
                InsertCaption = XmlUtils.AttributeAsString(reader,nxStrings.XmlColumnInsertCaption);

            if (nxStrings.XmlTextFit.Equals(reader.Name))
                FShowTextFitToolTip = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlTextFit);
           
            if (nxStrings.XmlMask.Equals(reader.Name))
                FFormatMask = XmlUtils.AttributeAsString(reader, nxStrings.XmlMask);

            if (nxStrings.XmlAutoSelect.Equals(reader.Name))
                FAutoSelect = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlAutoSelect);

            if (nxStrings.XmlColumnSearch.Equals(reader.Name))
                FSearch = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnSearch);

            if (nxStrings.XmlColumnSelectable.Equals(reader.Name))
                FSelectable = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnSelectable);

            if (nxStrings.XmlEditing.Equals(reader.Name))
                Editing = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlEditing);

            if (nxStrings.XmlHideWhenEmpty.Equals(reader.Name))
                HideWhenEmpty = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlHideWhenEmpty);

            if (nxStrings.XmlEmptyText.Equals(reader.Name))
                EmptyText = XmlUtils.AttributeAsString(reader, nxStrings.XmlEmptyText);

            if (nxStrings.XmlFormatType.Equals(reader.Name))
                FFormatType = (nxColumnFormatType) XMLSupport.EnumFromText(typeof (nxColumnFormatType), reader.Value);

            // The name is taken from the raw value and bypasses the ColumnName setter, so no data
            // table is told about a rename.
            if (nxStrings.XmlColumnName.Equals(reader.Name))
                FColumnName = reader.Value;

            if (nxStrings.XmlMask.Equals(reader.Name))
                FFormatMask = XmlUtils.AttributeAsString(reader, nxStrings.XmlMask);

            if (nxStrings.XmlColumnPosition.Equals(reader.Name))
                FPosition = XmlUtils.AttributeAsInt32(reader, nxStrings.XmlColumnPosition);

            if (nxStrings.XmlMask.Equals(reader.Name))
                FFormatMask = XmlUtils.AttributeAsString(reader, nxStrings.XmlMask);

            if (nxStrings.XmlColumnResizeable.Equals(reader.Name))
                FResizeable = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnResizeable);

            if (nxStrings.XmlColumnSortable.Equals(reader.Name))
                FSortable = XmlUtils.AttributeAsBoolean(reader, nxStrings.XmlColumnSortable);

            if (nxStrings.XmlColumnSortKind.Equals(reader.Name))
                FSortKind = (nxSortKind) XMLSupport.EnumFromText(typeof (nxSortKind), reader.Value);

            if (nxStrings.XmlColumnWrapKind.Equals(reader.Name))
                FWrapKind = (nxWrapKind) Enum.Parse(typeof (nxWrapKind), reader.Value);

            if (reader.Name.Equals("FilterButton"))
                FFilterButton = XmlUtils.AttributeAsBoolean(reader, "FilterButton");

            if (reader.Name.Equals("FilterEnabled"))
                FFilterEnabled = XmlUtils.AttributeAsBoolean(reader, "FilterEnabled");
        }



        public virtual void ReadXmlAsElement(XmlReader reader) {
            // The header and footer read their own content when the reader is on their element.
            if (nxStrings.XmlColumnHeader.Equals(reader.Name))
                FHeader.ReadXmlFromStream(reader);

            if (nxStrings.XmlColumnFooter.Equals(reader.Name))
                FFooter.ReadXmlFromStream(reader);

            bool done = false;

            // The first pass looks through the child elements for the properties element and reads
            // it as a string; done records whether it was found.
            XmlUtils.ReadElements(reader, delegate(XmlReader x) {
                if (nxStrings.XmlColumnProperties.Equals(reader.Name)) {
                    SimpleProperties.ReadXmlFromStream(XmlUtils.AsString(reader));
                    done = true;
                }
            });

            // The second pass runs only when the first pass found nothing, and reads the
            // properties with ReadStringElement.
            if (!done)
                XmlUtils.ReadElements(reader, delegate(XmlReader x) {
                    if (nxStrings.XmlColumnProperties.Equals(reader.Name)) {
                        SimpleProperties.ReadXmlFromStream(XmlUtils.ReadStringElement(reader));
                    }
                });
        }



        /// <summary>
        /// Writes only values that differ from their defaults, in the attribute names
        /// ReadXmlAsAttribute checks. Booleans go through Convert.ToString, which gives "True" or
        /// "False".
        /// </summary>
        public virtual void WriteXmlAsAttribute(XmlWriter writer) {

            if (!string.IsNullOrEmpty(FDbFieldName) )
                writer.WriteAttributeString("DbField",FDbFieldName);

            if (FWidth != nxGridUtils.DefaultColumnWidth)
                writer.WriteAttributeString(nxStrings.XmlColumnWidth, Convert.ToString(FWidth));

            if (FMinWidth>0)
                writer.WriteAttributeString(nxStrings.XmlColumnMinWidth, Convert.ToString(FMinWidth));

            if (FEnabled==false)
                writer.WriteAttributeString(nxStrings.XmlColumnEnabled, Convert.ToString(FEnabled));

            if (FAlignment != ContentAlignment.MiddleLeft)
                writer.WriteAttributeString(nxStrings.XmlColumnAlignment, Convert.ToString(FAlignment));

            if (FBackColor != SystemColors.Window)
                writer.WriteAttributeString(nxStrings.XmlColumnColor, nxGridUtils.ColorToXmlString(FBackColor));

            if (FDrawingOptions != (nxDrawingOptions.Background | nxDrawingOptions.Content))
                writer.WriteAttributeString(nxStrings.XmlColumnDrawOptions, Convert.ToString(FDrawingOptions));

            if (FHideSelection != false)
                writer.WriteAttributeString(nxStrings.XmlColumnHideSelection, Convert.ToString(FHideSelection));

            // The constructor always sets a font, so this attribute is written unless Font was
            // later set to null.
            if (FFont != null) {
                writer.WriteAttributeString(nxStrings.XmlColumnFont, nxGridUtils.FontToXml(FFont));
            }

            if (FForeColor != SystemColors.WindowText)
                writer.WriteAttributeString(nxStrings.XmlColumnForeColor, nxGridUtils.ColorToXmlString(FForeColor));


            if (FIncrementalSearch)
                writer.WriteAttributeString(nxStrings.XmlColumnIncrSearch, Convert.ToString(FIncrementalSearch));

            if (FInserting != false)
                writer.WriteAttributeString(nxStrings.XmlColumnInserting, Convert.ToString(FInserting));

            if (!string.IsNullOrEmpty(InsertCaption))
                writer.WriteAttributeString(nxStrings.XmlColumnInsertCaption, InsertCaption);

            if (FShowTextFitToolTip != true)
                writer.WriteAttributeString(nxStrings.XmlTextFit, Convert.ToString(FShowTextFitToolTip));

            if (!string.IsNullOrEmpty(FFormatMask))
                writer.WriteAttributeString(nxStrings.XmlMask, Convert.ToString(FFormatMask));

            if (FAutoSelect != true)
                writer.WriteAttributeString(nxStrings.XmlAutoSelect, Convert.ToString(FAutoSelect));

            if (FEmptyValue != null)
                writer.WriteAttributeString(nxStrings.XmlEmptyValue, Convert.ToString(FEmptyValue));

            if (FSearch)
                writer.WriteAttributeString(nxStrings.XmlColumnSearch, Convert.ToString(FSearch));

            if (FSelectable)
                writer.WriteAttributeString(nxStrings.XmlColumnSelectable, Convert.ToString(FSelectable));

            if (Editing)
                writer.WriteAttributeString(nxStrings.XmlEditing, Convert.ToString(Editing));

            if (HideWhenEmpty)
                writer.WriteAttributeString(nxStrings.XmlHideWhenEmpty, Convert.ToString(HideWhenEmpty));

            if (!string.IsNullOrEmpty(EmptyText))
                writer.WriteAttributeString(nxStrings.XmlEmptyText, EmptyText);

            if (FFormatType != nxColumnFormatType.Default)
                writer.WriteAttributeString(nxStrings.XmlFormatType, XMLSupport.EnumToText(typeof (nxColumnFormatType), FFormatType));
   
            if (FColumnName!=null)
                writer.WriteAttributeString(nxStrings.XmlColumnName, FColumnName);

            if (FPosition != 0)
                writer.WriteAttributeString(nxStrings.XmlColumnPosition, Convert.ToString(FPosition));

            if (FResizeable != true)
                writer.WriteAttributeString(nxStrings.XmlColumnResizeable, Convert.ToString(FResizeable));

            if (FSortable != true)
                writer.WriteAttributeString(nxStrings.XmlColumnSortable, Convert.ToString(FSortable));

            if (FSortKind != nxSortKind.Ascending)
                writer.WriteAttributeString(nxStrings.XmlColumnSortKind, XMLSupport.EnumToText(typeof (nxSortKind), FSortKind));

            if (FWrapKind != nxWrapKind.Ellipsis)
                writer.WriteAttributeString(nxStrings.XmlColumnWrapKind, Convert.ToString(FWrapKind));            

            if (FFilterButton)
                writer.WriteAttributeString("FilterButton", Convert.ToString(FFilterButton));

            if (FFilterEnabled)
                writer.WriteAttributeString("FilterEnabled", Convert.ToString(FFilterEnabled));
        }

        public virtual void WriteXmlAsElement(XmlWriter writer) {
            // Opens its own Column element and closes it at the end, with the header, the footer
            // and the properties element inside in that order.
            writer.WriteStartElement("Column");
            FHeader.WriteXmlToStream(writer);
            FFooter.WriteXmlToStream(writer);

             writer.WriteStartElement(nxStrings.XmlColumnProperties);
             // WriteRaw does not escape its input, so the string from SimpleProperties goes into
             // the output as markup.
             writer.WriteRaw(SimpleProperties.WriteXmlToStream());
             writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
