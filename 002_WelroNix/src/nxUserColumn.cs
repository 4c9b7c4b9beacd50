/*
 * Holds one grid column's settings for appearance, sizing, sorting, filtering, editing and value
 * formatting, and reports changes to its owning collection. Setters compare the new value with the
 * stored one. Layout and visual properties then call Changed or OnWidthChanged, which pass a
 * ColumnChangeKind to Collection.ColumnChanged only when the column belongs to a collection;
 * Alignment notifies View.ColumnChanged instead. Some setters skip notification while IsUpdating()
 * is true. The constructor builds the header, footer, insert cell, font, view and simple
 * properties and links each back to this column. Cell text comes from GetDisplayText, which
 * formats values by FormatType and FormatMask.
 */
#region Using directives
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing;
using WelroNix.Forms;
using WelroNix.NorsaLia;
using System.ComponentModel;
using System.Xml;
using System.ComponentModel.Design;
using System.Xml.Serialization;

#endregion
namespace WelroNix
{
	/// <summary>
	/// Both attributes keep the column out of the designer toolbox and out of the design-time
	/// component tray; columns are meant to be reached through their owning grid's column
	/// collection.
	/// </summary>
	[
	DesignTimeVisibleAttribute(false),
	ToolboxItem(false)
	]
	public class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn, InxSerialize
    {
        /// <summary>
        /// Seeds both FDefaultWidth and FWidth, and matches the DefaultValue(80) on DefaultWidth
        /// and Width, so a column left at 80 pixels is treated as unchanged by the designer.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        private object FEmptyValue;
        /// <summary>
        /// Left null until the InplaceEdit getter first reads it and fills it from
        /// CreateInplaceEdit.
        /// </summary>
        private InxInplaceEdit FInplaceEdit;
        private InxCell FInsertCell;
        /// <summary>
        /// Only UpdateColumn writes this; the Location property exposes it read-only.
        /// </summary>
        private nxColumnLocation FLocation;
        private Padding FPadding;
        /// <summary>
        /// Created once in the constructor by CreateView; Alignment, LastSpanned and Refresh
        /// dereference it without a null check.
        /// </summary>
        private InxColumnView FView;
        /// <summary>
        /// Protected, so subclasses can assign a default value directly without going through the
        /// DefaultValue property.
        /// </summary>
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
        private nxColumnHeader FHeader;
        private bool FAutoSize;
        private string FColumnName;
        private string FDbFieldName;
        private nxColumnFormatType FFormatType;
        private string FFormatMask;
        /// <summary>
        /// IsEditable returns false unless this is true, even for an enabled column in a writable
        /// grid.
        /// </summary>
        private bool FEditing;
        /// <summary>
        /// Returned by GetFormattedText in place of text whenever the value is null or DBNull.
        /// </summary>
        private string FEmptyText;
        private Font FFont;
        private bool FHideWhenEmpty;
        private bool FIncrementalSearch;
        private string FInsertCaption;
        private InxSimpleProperties FSimpleProperties;

        /// <summary>
        /// These initializers set a new column's starting state; the constructor then adds header,
        /// footer, padding, insert cell, font, view and simple properties on top.
        /// </summary>
        private ContentAlignment FAlignment = ContentAlignment.MiddleLeft;
        private bool FAutoSelect = true;
        private Color FBackColor = SystemColors.Window;
        private int FDefaultWidth = DefaultColumnWidth;
        /// <summary>
        /// Flag combination: a new column draws both its background and its content.
        /// </summary>
        private nxDrawingOptions FDrawingOptions = nxDrawingOptions.Background | nxDrawingOptions.Content;
        private bool FEnabled = true;
        private bool FFilterButton = false;
        private bool FFilterEnabled = false;
        private Color FForeColor = SystemColors.WindowText;
        private bool FHideSelection = false;
        private bool FInserting = false;
        private int FLeft = 0;
        private bool FResizeable = true;
        /// <summary>
        /// A span of 1 means the column covers only itself; UpdateColumn loops over this many
        /// columns when SpanFixedCount is 0.
        /// </summary>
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
        /// Being internal, code elsewhere in the assembly can assign this directly, which skips the
        /// Position notification that the Position setter raises.
        /// </summary>
        internal int FPosition = 0;
        /// <summary>
        /// -1 is the starting value until assembly code assigns a visible index; VisibleIndex only
        /// reads it.
        /// </summary>
        internal int FVisibleIndex = -1;
        /// <summary>
        /// With the starting value 0, the Width setter only turns negative widths into 0, for
        /// example Width = -5 stores 0.
        /// </summary>
        private int FMinWidth = 0;

        /// <summary>
        /// Raised by DoVisibleChanged from the Visible setter, before the collection is told about
        /// the change.
        /// </summary>
        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged;
        /// <summary>
        /// Raised through DoRowChanged, which passes on the sender and cell event arguments
        /// unchanged.
        /// </summary>
        public event CellChangedEvent CellValueChanged;
        /// <summary>
        /// Raised at the end of OnFilteringChange, after any refiltering and resorting, and also
        /// when the column has no grid.
        /// </summary>
        public event EventHandler FilteringChange;
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment
        {
            get
            {
                return FAlignment;
            }
            set
            {
                // A change goes to View.ColumnChanged rather than to the collection, and only when
                // no update is in progress.
                if(value != FAlignment)
				{
					FAlignment = value;
					if(IsUpdating()==false)
						View.ColumnChanged(ColumnChangeKind.Change);
				}
            }
        }
        [DefaultValue(true)]
        public bool AutoSelect
        {
            get { return FAutoSelect; }
            set
            {
                FAutoSelect = value;
            }
        }
        [DefaultValue(false)]
        public bool AutoSize
        {
            get
            {
                return FAutoSize;
            }
            set
            {
                // A change to AutoSize is reported as a Position change, not a Visual one, and is
                // skipped during updates.
                if(FAutoSize != value)
				{
					FAutoSize = value;
					if(IsUpdating()==false)
						this.Changed(ColumnChangeKind.Position);
				}
            }
        }
        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor
        {
            get
            {
                return FBackColor;
            }
            set
            {
                if(FBackColor != value)
				{
					FBackColor = value;
					if(IsUpdating()==false)
						this.Changed(ColumnChangeKind.Visual);
				}
            }
        }
        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle
        {
            // A fresh nxColumnStyle is built on each read and not kept, so changes made to the
            // returned object are not stored on this column; subclasses override to supply their
            // own style.
            get { return new nxColumnStyle(); }
        }
        public string ColumnName
        {
            get
            {
                return FColumnName;
            }
            set
            {
                FColumnName = value;
            }
        }
        [Browsable(false)]
        public nxColumns Columns
        {
            get
            {
                // The as cast yields null when the owning collection is not an nxColumns, so
                // callers must handle null even for a column that is in a collection.
                if (Collection != null)
                    return Collection as nxColumns;
                return null;
            }
        }
        [Browsable(false)]
        public InxGridControl GridControl
        {
            get
            {
                // Null whenever the column is not in an nxColumns collection; many members below
                // use this null result as a precondition check.
                if (Columns != null)
                    return Columns.GridControl;
                return null;
            }
        }
        internal string DbFieldName
        {
            get { return FDbFieldName; }
            set
            {
                FDbFieldName = value;
            }
        }
        /// <summary>
        /// Hidden from designer code generation, so a default value is only kept when set at run
        /// time or by a subclass.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue
        {
            get
            {
                return FDefaultValue;
            }
            set
            {
                FDefaultValue = value;
            }
        }
        /// <summary>
        /// Chooses the branch in GetFormattedText; the setter raises no change notification, so the
        /// grid is not told to repaint.
        /// </summary>
        [DefaultValue(nxColumnFormatType.Default)]
        [Description("Either use the Column defined format or String.Format() with the FormatMask")]
        public nxColumnFormatType FormatType
        {
            get
            {
                return FFormatType;
            }
            set
            {
                if (FFormatType != value)
                {
                    FFormatType = value;
                }
            }
        }
        /// <summary>
        /// A bare format string such as "N2" becomes "{0:N2}", while a mask containing ':' or ','
        /// is read as a composite item without its index, so "{,10:N2}" becomes "{0,10:N2}"; see
        /// ExpandFormatMask.
        /// </summary>
        [DefaultValue("")]
        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        public string FormatMask
        {
            get
            {
                return FFormatMask;
            }
            set
            {
                if (FFormatMask != value)
                {
                    FFormatMask = value;
                }
            }
        }
        [DefaultValue(80)]
        public int DefaultWidth
        {
            get
            {
                return FDefaultWidth;
            }
            set
            {
                // Both the default and the current width are assigned directly, so the MinWidth
                // clamp of the Width setter is not applied here; a single Position notification
                // covers both.
                if (FDefaultWidth != value)
                {
                    FDefaultWidth = value;
                    FWidth = value;
                    if (IsUpdating() == false)
                        Changed(ColumnChangeKind.Position);
                }
            }
        }
        /// <summary>
        /// The flags converter lets the designer edit the combined enum as separate flags.
        /// </summary>
        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public nxDrawingOptions DrawingOptions
        {
            get
            {
                return FDrawingOptions;
            }
            set
            {
                if (FDrawingOptions != value)
                {
                    FDrawingOptions = value;
                }
            }
        }
        [DefaultValue(false)]
        [Description("Enable or Disable Column Editing")]
        public bool Editing
        {
            get
            {
                return FEditing;
            }
            set
            {
                if (FEditing != value)
                {
                    FEditing = value;
                }
            }
        }
        [DefaultValue("")]
        [Category("Empty")]
        public string EmptyText
        {
            get
            {
                return FEmptyText;
            }
            set
            {
                if (FEmptyText != value)
                {
                    FEmptyText = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Empty")]
        public object EmptyValue
        {
            get
            {
                return FEmptyValue;
            }
            set
            {
                FEmptyValue = value;
            }
        }
        [Description("Enable or Disable Column")]
        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return FEnabled;
            }
            set
            {
                if (FEnabled != value)
                {
                    FEnabled = value;
                    // Unlike Alignment, AutoSize and BackColor, this setter notifies the
                    // collection without checking IsUpdating().
                    this.Changed(ColumnChangeKind.Visual);
                }
            }
        }
        [Description("Show or hide filtering button inside Column's header")]
        [Category("Filtering")]
        [DefaultValue(false)]
        public bool FilterButton {
            get { return FFilterButton; }
            set
            {
                if (FFilterButton != value)
                {
                    FFilterButton = value;
                    // Reported as a Visual change so the header can be redrawn with or without its
                    // filter button.
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }
          [Category("Filtering")]
        [Description("Enable or disable filtering of column")]
        [DefaultValue(false)]
        public bool FilterEnabled {
            get { return FFilterEnabled; }
            set
            {
                if (FFilterEnabled != value)
                {
                    FFilterEnabled = value;
                    // Only sets the flag and reports a Visual change; the filter itself is applied
                    // by OnFilteringChange.
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }
        public Font Font
        {
            get
            {
                return FFont;
            }
            set
            {
                if (FFont != value)
                {
                    FFont = value;
                }
            }
        }
        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor
        {
            get
            {
                return FForeColor;
            }
            set
            {
                if (FForeColor != value)
                {
                    FForeColor = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer
        {
            get
            {
                return FFooter;
            }
            set
            {
                if (FFooter != value)
                {
                    FFooter = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header
        {
            get
            {
                return FHeader;
            }
            set
            {
                if (FHeader != value)
                {
                    FHeader = value;
                }
            }
        }
        [DefaultValue(false)]
        public bool HideSelection
        {
            get
            {
                return FHideSelection;
            }
            set
            {
                if (FHideSelection != value)
                {
                    FHideSelection = value;
                }
            }
        }
        [DefaultValue(false)]
        [Category("Empty")]
        public bool HideWhenEmpty
        {
            get
            {
                return FHideWhenEmpty;
            }
            set
            {
                if (FHideWhenEmpty != value)
                {
                    FHideWhenEmpty = value;
                }
            }
        }
		[DefaultValue(false)]
		public bool IncrementalSearch {
			get{
				return FIncrementalSearch;
			}
			set{
				FIncrementalSearch = value;
			}
		}
        /// <summary>
        /// The position comes from the base collection item through GetIndex; the setter calls
        /// SetIndex only when the value differs.
        /// </summary>
        public int Index
        {
            get
            {
                return GetIndex();
            }
            set
            {
                if (value != Index)
                    SetIndex(value);
            }
        }
        [DefaultValue("")]
        public string InsertCaption
        {
            get
            {
                return FInsertCaption;
            }
            set
            {
                if (FInsertCaption != value)
                {
                    FInsertCaption = value;
                }
            }
        }
        [DefaultValue(false)]
        public bool Inserting
        {
            get
            {
                return FInserting;
            }
            set
            {
                if (FInserting != value)
                {
                    FInserting = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public InxCell InsertCell
        {
            get
            {
                return FInsertCell;
            }
            set
            {
                FInsertCell = value;
            }
        }
        /// <summary>
        /// Lazily created by the virtual CreateInplaceEdit on first read; assigning null causes a
        /// new editor to be created on the next read.
        /// </summary>
        public InxInplaceEdit InplaceEdit
        {
            get
            {
                if (FInplaceEdit == null)
                    FInplaceEdit = CreateInplaceEdit();
                return FInplaceEdit;
            }
            set { FInplaceEdit = value; }
        }
        [Browsable(false)]
        public virtual bool IsPaintInsert
        {
            get
            {
                return false;
            }
        }
        [Browsable(false)]
        public nxUserColumn LastSpanned
        {
            get
            {
                // Delegates to the view.
                return FView.GetLastSpanned();
            }
        }
        [Browsable(false)]
        public int Left
        {
            get { return FLeft; }
            set
            {
                FLeft = value;
            }
        }
        [Browsable(false)]
        public nxColumnLocation Location
        {
            get { return FLocation; }
        }
        [DefaultValue(8)]
        public int MinWidth
        {
            get
            {
                return FMinWidth;
            }
            set
            {
                // Raising the minimum also raises Width and DefaultWidth so neither stays below
                // it; with Width 50, DefaultWidth 80 and MinWidth set to 60, Width becomes 60 and
                // DefaultWidth stays 80. Lowering the minimum never shrinks either width.
                if (FMinWidth != value)
                {
                    FMinWidth = value;
                    if (FWidth < value)
                        FWidth = value;
                    if (FDefaultWidth < value)
                        FDefaultWidth = value;
                    // Notifies even during an update, since there is no IsUpdating() check here.
                    Changed(ColumnChangeKind.Position);
                }
            }
        }
        [Browsable(false)]
        public nxUserColumn NextColumn
        {
            get
            {
                // Neighbour lookup is left to the owning nxColumns; null when there is none.
                if (Columns != null)
                    return Columns.GetNextColumn(this);
                return null;
            }
        }
        public Padding Padding
        {
            get
            {
                return FPadding;
            }
            set
            {
                if (FPadding != value)
                {
                    FPadding = value;
                    // Padding is a value type, so the != comparison checks all four edges; the
                    // constructor starts it at 2, 1, 2, 1.
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }
        [Browsable(false)]
        public InxColumn ParentColumn
        {
            get
            {
                // Only an owner that implements InxColumn counts as a parent, so columns owned
                // directly by a grid return null.
                if (Collection != null && Collection.Owner is InxColumn)
                    return Collection.Owner as InxColumn;
                return null;
            }
        }
		/// <summary>
		/// Set Column Position
		/// </summary>
        [Description("Set Column Position")]
        public int Position
        {
            get { return FPosition; }
            set
            {
                // A Position change is reported to the collection only when the value differs.
                if (FPosition != value)
                {
                    FPosition = value;
                    Changed(ColumnChangeKind.Position);
                }
            }
        }
        [Browsable(false)]
        public nxUserColumn PrevColumn
        {
            get
            {
                // Mirrors NextColumn: asks the owning nxColumns for the column before this one.
                if (Columns != null)
                    return Columns.GetPrevColumn(this);
                return null;
            }
        }
        [DefaultValue(true)]
        public bool Resizeable
        {
            get
            {
                return FResizeable;
            }
            set
            {
                if (FResizeable != value)
                {
                    FResizeable = value;
                }
            }
        }
        [DefaultValue(false)]
        public bool Search
        {
            get
            {
                return FSearch;
            }
            set
            {
                if (FSearch != value)
                {
                    FSearch = value;
                }
            }
        }
        [DefaultValue(true)]
        public bool Selectable
        {
            get
            {
                return FSelectable;
            }
            set
            {
                if (FSelectable != value)
                {
                    FSelectable = value;
                }
            }
        }
        [DefaultValue(true)]
        public bool ShowTextFitToolTip
        {
            get
            {
                return FShowTextFitToolTip;
            }
            set
            {
                if(FShowTextFitToolTip != value)
				{
					FShowTextFitToolTip = value;
				}
            }
        }
        [Browsable(false)]
        public InxSimpleProperties SimpleProperties
        {
            get
            {
                return FSimpleProperties;
            }
            set
            {
                FSimpleProperties = value;
            }
        }
        [DefaultValue(true)]
        public bool Sortable
        {
            get
            {
                return FSortable;
            }
            set
            {
                if (FSortable != value)
                {
                    FSortable = value;
                }
            }
        }
        [DefaultValue(false)]
        public bool Sorted
        {
            get
            {
                return FSorted;
            }
            set
            {
                if (FSorted != value)
                {
                    FSorted = value;
                }
            }
        }
        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind
        {
            get
            {
                return FSortKind;
            }
            set
            {
                if (FSortKind != value)
                {
                    FSortKind = value;
                }
            }
        }
        [DefaultValue(1)]
        public int Span
        {
            get
            {
                return FSpan;
            }
            set
            {
                if (FSpan != value)
                {
                    FSpan = value;
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }
        /// <summary>
        /// 0 for a hidden column; for a visible one the grid computes the width from Index, so a
        /// visible column must have a GridControl or this throws NullReferenceException.
        /// </summary>
        public int SpanWidth
        {
            get
            {
                if (Visible)
                {
                    return GridControl.CaculateSpanWidth(Index);
                }
                return 0;
            }
        }
        /// <summary>
        /// True only when the column is visible, the grid has SpanFixedCount above 0, and the grid
        /// reports this column's span as partly outside; a visible column without a grid throws
        /// here too.
        /// </summary>
        public bool Spanned
        {
            get
            {
                if (Visible)
                {
                    return GridControl.SpanFixedCount>0 && GridControl.GetColumnSpanningPartiallyOutside(Index);
                }
                return false;
            }
        }
        [DefaultValue(nxWrapKind.Ellipsis)]
        public nxWrapKind WrapKind
        {
            get
            {
                return FWrapKind;
            }
            set
            {
                if (FWrapKind != value)
                {
                    FWrapKind = value;
                }
            }
        }
        [DefaultValue(80)]
        [Description("Set Column Width")]
        public int Width
        {
            get
            {
                return FWidth;
            }
            set
            {
                // The requested value is clamped to MinWidth first, so with MinWidth 20 a request
                // of 10 stores 20, and if Width is already 20 no notification is raised.
                if (value < MinWidth)
                    value = MinWidth;
                int OldWidth = Width;
                if (value != OldWidth)
                {
                    FWidth = value;
                    // OnWidthChanged reports the change as a Position kind.
                    OnWidthChanged(OldWidth, Width);
                }
            }
        }
        /// <summary>
        /// Subclasses override this to declare the type their cells hold.
        /// </summary>
        public virtual Type ValueType
        {
            get { return typeof(object); }
        }
        [Browsable(false)]
        public InxColumnView View
        {
            get
            {
                return FView;
            }
        }
        [Browsable(false)]
        public virtual bool Virtual
        {
            get
            {
                // Subclasses override this; the base column reports false.
                return false;
            }
        }
        [DefaultValue(true)]
        [Description("Show or Hide a Column")]
        public bool Visible
        {
            get
            {
                return FVisible;
            }
            set
            {
                if (FVisible != value)
                {
                    // The field is updated before the event so VisibleChanged handlers already
                    // read the new value, and the Visual change reaches the collection after them.
                    FVisible = value;
                    DoVisibleChanged();
                    Changed(ColumnChangeKind.Visual);
                }
            }
        }
        public int VisibleIndex
        {
            get
            {
                return FVisibleIndex;
            }
        }
        /// <summary>
        /// Header and footer are linked back to this column before the view exists. CreateView is
        /// virtual and called here, so a subclass override runs before the subclass constructor
        /// body and must not depend on fields that body sets. SimpleProperties is built last and
        /// receives a column whose header, footer and view are already in place.
        /// </summary>
        public nxUserColumn():base()
        {
            FHeader = new nxColumnHeader();
            FHeader.Column = this;
            FFooter = new nxColumnFooter();
            FFooter.Column = this;
            FPadding = new Padding(2, 1, 2, 1);
            FInsertCell = new nxInsertCell();
            // Each column gets its own 8-point Segoe UI font.
            Font = new Font("Segoe UI", 8, FontStyle.Regular);
            FView = CreateView();
            FView.Column = this;
            SimpleProperties = new nxSimpleUserProperties(this);
        }
        /// <summary>
        /// Only the header text is set; width and all other settings keep their defaults.
        /// </summary>
        public nxUserColumn(string header) : this()
        {
            FHeader.Text = header;
        }
        /// <summary>
        /// Assigns FWidth directly, so no MinWidth clamp and no change notification occur, and
        /// DefaultWidth stays at 80.
        /// </summary>
        public nxUserColumn(string header, int width) : this(header)
        {
            FWidth = width;
        }
        /// <summary>
        /// Empty hook that subclasses override to prepare an inplace editor when editing starts.
        /// </summary>
        public virtual void BeginEdit(InxInplaceEdit edit)
        {

        }
        /// <summary>
        /// Does nothing for a column that is not in a collection, so columns configured before
        /// being added raise no notifications.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind)
        {
            if (Collection != null)
                Collection.ColumnChanged(this, Kind);
        }
        public virtual InxInplaceEdit CreateInplaceEdit()
        {
            return new nxUserInplaceEdit();
        }
        public virtual InxColumnView CreateView()
        {
            return new nxBaseUserView();
        }
        /// <summary>
        /// Lets assembly code raise CellValueChanged for this column; without subscribers the call
        /// is a no-op.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e)
        {
            if (CellValueChanged != null)
                CellValueChanged(sender, e);
        }
        /// <summary>
        /// The header and footer areas delegate to their own parts when present. The column area
        /// gives a rectangle at FLeft with the column width and zero height. A hidden column, a
        /// missing part or any other area yields Rectangle.Empty.
        /// </summary>
        public virtual Rectangle GetClientRectangle(nxColumnArea area)
        {
            switch (area)
            {
                case nxColumnArea.Header:
                    if (FHeader != null)
                        return FHeader.GetClientRectangle();
                    break;
                case nxColumnArea.Footer:
                    if (FFooter != null)
                        return FFooter.GetClientRectangle();
                    break;
                case nxColumnArea.Column:
                    if (Visible)
                        return new Rectangle(FLeft, 0, FWidth, 0);
                    break;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// The default hint is the value's ToString text; subclasses override it for typed display.
        /// </summary>
        public virtual string GetHintText(object value)
        {
            return value.ToString();
        }
        /// <summary>
        /// Returns the base item's DisplayName.
        /// </summary>
        internal string GetName()
        {
            return DisplayName;
        }
        /// <summary>
        /// A column is editable only when it is enabled, belongs to a grid that is not read-only,
        /// and has Editing set; for example Enabled true, grid ReadOnly false and Editing true
        /// returns true. A column without a grid is never editable.
        /// </summary>
        public bool IsEditable()
        {
            if (Enabled)
            {
                if (GridControl != null && !GridControl.ReadOnly)
                {
                    if (!Editing)
                        return false;
                    return Enabled;
                }
            }
            return false;
        }
        /// <summary>
        /// Null, DBNull and the zero-length string count as empty; whitespace strings, 0 and false
        /// do not.
        /// </summary>
        public bool IsEmpty(object value)
        {
            if (value == null || value.Equals(DBNull.Value))
                return true;
            if (value is string)
                return ((string)value).Length == 0;
            return false;
        }
        public virtual bool IsInteractive()
        {
            return true;
        }
        /// <summary>
        /// Filtering is handed to the grid's OnColumnFiltering through event arguments; the result
        /// is whatever MatchFilter holds after the handlers run. A column without a grid matches
        /// nothing.
        /// </summary>
        public virtual bool IsMatchFilter(object value)
        {
            //Call Column Filtering event
            if (GridControl != null)
            {
                nxUserColumnFilteringEventArgs e = new nxUserColumnFilteringEventArgs(this, value);
                GridControl.OnColumnFiltering(e);
                return e.MatchFilter;
            }
            return false;
        }
        public virtual bool IsValidKey(char Key)
        {
            return true;        
        }
        /// <summary>
        /// Refiltering happens only when the owner is an nxGridControl. Resorting by Index and
        /// SortKind follows only for a sorted column in a grid whose MasterGrid is null.
        /// FilteringChange is raised in every case.
        /// </summary>
        public virtual void OnFilteringChange()
        {
            //Recalculate filter and resort rows
            if (GridControl != null && Collection.Owner is nxGridControl)
            {
                GridControl.FilterAll();
                if (GridControl != null && GridControl.MasterGrid == null && FSorted)
                    GridControl.SortColumn(Index,  SortKind);
            }
            if (FilteringChange != null)
                FilteringChange(this, new EventArgs());
        }
        /// <summary>
        /// Both width arguments are ignored; the change goes to the collection as a Position kind,
        /// without an IsUpdating() check.
        /// </summary>
        private void OnWidthChanged(int oldWidth, int Width)
        {
            if (Collection != null)
                Collection.ColumnChanged(this, ColumnChangeKind.Position);
        }
        public virtual void ReadXmlAsAttribute(XmlReader reader)
        {
			reader.MoveToContent();
			if(reader.HasAttributes){
				while(reader.MoveToNextAttribute()){
				}
			}
		}
		/// <summary>
		/// ReadInnerXml moves the reader past this element's end tag, so the caller continues at
		/// the next node; the returned content is discarded.
		/// </summary>
		public virtual void ReadXmlAsElement(XmlReader reader)
		{
			reader.MoveToContent();
			reader.ReadInnerXml();
		}
		
		public virtual void WriteXmlAsAttribute(XmlWriter writer)
		{
		}
		public virtual void WriteXmlAsElement(XmlWriter writer)
		{
		}
        /// <summary>
        /// The Column area matches neither the Header nor the Footer test below, so both parts are
        /// refreshed.
        /// </summary>
        public void Refresh()
        {
            Refresh(nxColumnArea.Column);
        }
        /// <summary>
        /// Does nothing unless the view has a layout panel. Otherwise the header text, the footer
        /// text or both are written into the table layout at each part's cell row and column, the
        /// cell is placed on the panel, and the panel is shown.
        /// </summary>
        public virtual void Refresh(nxColumnArea area)
        {
            if(View.Layout != null)
            {
                TableLayoutPanel panel = View.Layout;
                nxCell cell = null;
                if (area != nxColumnArea.Footer) {
                    cell = Header.ColumnCell;
                    View.TableLayout.SetText(cell.ColumnIndex, cell.RowIndex, Header.Text);
                    cell.SetToLayoutPanel();
                    panel.Visible = true;
                }

                if (area != nxColumnArea.Header)
                {
                    cell = Footer.ColumnCell;
                    View.TableLayout.SetText(cell.ColumnIndex, cell.RowIndex, Footer.Text);
                    cell.SetToLayoutPanel();
                    panel.Visible = true;
                }
            }
        }
        /// <summary>
        /// Raises VisibleChanged only when there are subscribers.
        /// </summary>
        protected void DoVisibleChanged()
        {
            if (VisibleChanged != null)
                VisibleChanged(this, new nxVisibleChangedEventArgs(this));
        }
        /// <summary>
        /// Any kind other than Ascending becomes Ascending; the change goes through the SortKind
        /// setter, which raises no notification.
        /// </summary>
        public void ReverseSortKind()
        {
            if (SortKind == nxSortKind.Ascending)
                SortKind = nxSortKind.Descending;
            else
                SortKind = nxSortKind.Ascending;
        }
        /// <summary>
        /// The loop covers SpanFixedCount columns, or FSpan when that is 0. The first pass stores
        /// the given location and later passes store Scrollabel, so with FSpan 3 the location ends
        /// as Scrollabel and drawing info is computed for the columns at FIndex, FIndex+1 and
        /// FIndex+2. A view must implement InxCol or the explicit cast throws, and GridControl must
        /// be set when the view exists.
        /// </summary>
        internal void UpdateColumn(nxColumnLocation Location)
        {
            InxCol InxCol = null;
            if (FView != null)
                InxCol = (InxCol)FView;
            int SpanWidth = SpanFixedCount;
            if (SpanFixedCount == 0)
                SpanWidth = FSpan;
            for (int i = 0; i < SpanWidth; i++)
            {
                if (i == 0)
                    FLocation = Location;
                else
                    FLocation = nxColumnLocation.Scrollabel;
                if (InxCol != null)
                    InxCol.CalcDrawingInfo(0, GridControl.Columns[FIndex + i]);
            }
        }
        /// <summary>
        /// Accepts every value by default; subclasses override to restrict which values they store.
        /// </summary>
        public virtual bool CheckValueType(object value)
        {
            return true;
        }
        /// <summary>
        /// The base column reads the cell's TData as is.
        /// </summary>
        public virtual object GetColumnValue(InxCell cell)
        {
            return cell.TData;
        }

        /// <summary>
        /// A mask with ':' or ',' gets "0" inserted before the first separator, so "{:C}" becomes
        /// "{0:C}" and "{,8}" becomes "{0,8}". A mask without a separator is wrapped as a format
        /// string, so "dd.MM" becomes "{0:dd.MM}".
        /// </summary>
        String ExpandFormatMask(String mask)
        {
            char[] seps = { ':', ',' };
            int sepIndex = mask.IndexOfAny(seps);
            if (sepIndex >= 0)
            {
                return mask.Substring(0, sepIndex) + "0" + mask.Substring(sepIndex);
            }
            else
            {
                return "{0:" + mask + "}";
            }
        }

        /// <summary>
        /// Null and DBNull give EmptyText. Date and Time without a mask cast the value to DateTime,
        /// so a non-DateTime value throws InvalidCastException. DateTime and Numeric without a
        /// mask, Default and any other format type fall back to ToString. Custom uses FormatValue
        /// and ignores the mask.
        /// </summary>
        string GetFormattedText(object value)
        {
            if (value == null || value.Equals(DBNull.Value))
                return FEmptyText;
            switch (FFormatType)
            {
                case nxColumnFormatType.Date:
                    {
                        if (FormatMask != null && FormatMask.Length > 0)
                            return String.Format(ExpandFormatMask(FormatMask), value);
                        else
                            return ((DateTime)value).ToShortDateString();
                    }
                case nxColumnFormatType.Time:
                    {
                        if (FormatMask != null && FormatMask.Length > 0)
                            return String.Format(ExpandFormatMask(FormatMask), value);
                        else
                            return ((DateTime)value).ToShortTimeString();
                    }
                case nxColumnFormatType.DateTime:
                    if (FFormatMask != null && FFormatMask.Length > 0)
                        return String.Format(ExpandFormatMask(FormatMask), value);
                    else
                        return value.ToString();
                case nxColumnFormatType.Custom:
                    {
                        return FormatValue(value);
                    }
                case nxColumnFormatType.Numeric:
                    {
                        if (FormatMask != null && FormatMask.Length > 0)
                            return String.Format(ExpandFormatMask(FormatMask), value);
                        else
                            return value.ToString();
                    }
            }
            return value.ToString();
        }
        /// <summary>
        /// Virtual entry point for cell text; subclasses override it to replace the
        /// FormatType-based formatting.
        /// </summary>
        public virtual String GetDisplayText(object value)
        {
            return GetFormattedText(value);
        }
    }
}
