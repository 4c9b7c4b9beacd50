/*
 * A grid column model that keeps display, sizing, sorting, filtering, editing and insert-row
 * settings, mostly as plain fields behind designer-annotated properties. The constructor creates a
 * header and a footer that point back to the column, along with an insert cell, a font, padding, a
 * view from the overridable CreateView, and a simple-properties wrapper. Geometry and refresh
 * calls go to the grid control reached through Parent. Neighbour, span and parent-column queries
 * go to the owning nxColumns collection by Index, so those members work only once the column sits
 * in a collection. Values become text through GetDisplayText, which handles empty values before
 * formatting, and XML persistence covers only the DefaultValue and Placeholders attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Drawing.Design;
using System.Xml;
using System.Security;
using System.Xml.Serialization;
using WelroNix.NorsaLia;
using WelroNix.Auxiliary;

namespace WelroNix
{
    /// <summary>
    /// Signature of the VisibleChanged event; it receives the column whose Visible flag has just
    /// changed.
    /// </summary>
    [ToolboxItem(false)]
    public delegate void nxVisibleChangedEvent(nxUserColumn column);

    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn, InxSerialize, IComponent, IDisposable
    {
        /// <summary>
        /// Sets the starting Width and DefaultWidth. Divided by ten it gives 8, the designer
        /// default declared for MinWidth.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        private ContentAlignment FAlignment = ContentAlignment.MiddleLeft;
        private bool FAutoSelect = true;
        private Color FBackColor = SystemColors.Window;
        private nxVisibleChangedEvent visibleChangedEvent;
        private CellChangedEvent cellChangedEvent;
        private EventHandler filteringChangeEvent;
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
        internal int FPosition = 0;
        /// <summary>
        /// Starts at -1 and is only read in this class; any other value must be set by code in the
        /// same assembly.
        /// </summary>
        internal int FVisibleIndex = -1;
        private int FMinWidth = 0;
        object FEmptyValue;
        InxInplaceEdit FInplaceEdit;
        InxCell FInsertCell;
        nxColumnLocation FLocation;
        Padding FPadding;
        InxColumnView FView;
        /// <summary>
        /// Protected so derived columns that override DefaultValue can use the same storage.
        /// </summary>
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
        private nxColumnHeader FHeader;

        /// <summary>
        /// The header and footer are linked back to this column before anything else runs.
        /// CreateView is virtual and is called here, so a derived override runs before the derived
        /// constructor body and cannot rely on fields that body sets.
        /// </summary>
        public nxUserColumn()
            : base()
        {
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
        /// Chains to the parameterless constructor first, so FHeader exists before its Text is
        /// assigned.
        /// </summary>
        public nxUserColumn(string header)
            : this()
        {
            FHeader.Text = header;
        }

        /// <summary>
        /// Stores the width straight into FWidth; DefaultWidth stays at 80.
        /// </summary>
        public nxUserColumn(string header, int width)
            : this(header)
        {
            FWidth = width;
        }

        public virtual void BeginEdit(InxInplaceEdit edit)
        {
        }

        protected void Changed(ColumnChangeKind Kind)
        {
        }

        /// <summary>
        /// The base column supplies no in-place editor; derived columns return one by overriding
        /// this.
        /// </summary>
        public virtual InxInplaceEdit CreateInplaceEdit()
        {
            return null;
        }

        public virtual InxColumnView CreateView()
        {
            return new nxColumnView();
        }

        internal void DoRowChanged(object sender, nxCellEventArgs e)
        {
        }

        /// <summary>
        /// Delegates to the owning grid control, so the column must already be attached through
        /// Parent.
        /// </summary>
        public virtual Rectangle GetClientRectangle(nxColumnArea area)
        {
            Rectangle rect = GridControl.GetColumnClientRectangle(this, area, false, true, false);
            return rect;
        }

        /// <summary>
        /// Null gives an empty hint; any other value goes through Convert.ToString, which uses the
        /// current culture.
        /// </summary>
        public virtual string GetHintText(object value)
        {
            if (value == null)
                return "";
            return Convert.ToString(value);
        }

        internal string GetName()
        {
            return Name;
        }

        public virtual bool IsInteractive()
        {
            return Visible;
        }

        /// <summary>
        /// Every character is accepted here; derived columns can narrow this.
        /// </summary>
        public virtual bool IsValidKey(char Key)
        {
            return true;
        }

        private void OnWidthChanged(int oldWidth, int Width)
        {
            // Do nothing
        }

        public void Refresh()
        {
            Refresh(nxColumnArea.Cell);
        }

        public virtual void Refresh(nxColumnArea area)
        {
            GridControl.RefreshColumn(this, area, false);
        }

        /// <summary>
        /// Called only from the Visible setter, and only when the value really changes.
        /// </summary>
        protected void DoVisibleChanged()
        {
            if (visibleChangedEvent != null)
                visibleChangedEvent(this);
        }

        /// <summary>
        /// Any kind other than Ascending becomes Ascending. The change goes through the SortKind
        /// property, which raises no event.
        /// </summary>
        public void ReverseSortKind()
        {
            if (SortKind == nxSortKind.Ascending)
                SortKind = nxSortKind.Descending;
            else
                SortKind = nxSortKind.Ascending;
        }

        /// <summary>
        /// Calls Changed only when the location differs, so passing the current location again does
        /// nothing.
        /// </summary>
        internal void UpdateColumn(nxColumnLocation Location)
        {
            if (Location != FLocation)
            {
                FLocation = Location;
                Changed(ColumnChangeKind.Content);
            }
        }

        /// <summary>
        /// Null passes only when ValueType is a reference type, e.g. string by default. For int?
        /// null fails, because Nullable is a value type. A non-null value must be assignable, so
        /// "abc" passes for string and 5 fails.
        /// </summary>
        public virtual bool CheckValueType(object value)
        {
            return ((value == null) && !ValueType.IsValueType) || ((value != null) && ValueType.IsAssignableFrom(value.GetType()));
        }

        /// <summary>
        /// Looks the value up by ColumnName, which is the item Name.
        /// </summary>
        public virtual object GetColumnValue(InxCell cell)
        {
            return cell.GetValue(ColumnName);
        }

        /// <summary>
        /// Rewrites the word index into positional argument 0 for String.Format. For example,
        /// "{index,8:N2}" is matched by the second replacement and becomes "{0,8:N2}". The last
        /// replacement also changes index in literal text, so "index: {index}" becomes "0: {0}".
        /// </summary>
        private string ExpandFormatMask(string mask)
        {
            string res = mask;
            res = res.Replace("{index}", "{0}");
            res = res.Replace("{index", "{0");
            res = res.Replace("index}", "0}");
            res = res.Replace("index", "0");
            return res;
        }

        /// <summary>
        /// Only StringFormat uses the mask, and it needs a non-null, well-formed FormatMask.
        /// Replace is called on the mask directly, and String.Format throws on a malformed
        /// placeholder. Every other format type falls back to Convert.ToString.
        /// </summary>
        private string GetFormattedText(object value)
        {
            switch (FormatType)
            {
                case nxColumnFormatType.StringFormat:
                    return String.Format(ExpandFormatMask(FormatMask), value);
                default:
                    return Convert.ToString(value);
            }
        }

        /// <summary>
        /// An empty value returns EmptyText when nxSimpleProperty.IsNullOrEmpty does not report it
        /// empty. Otherwise the value is swapped for EmptyValue and formatted. For example, null
        /// with EmptyText "" and EmptyValue "-" yields "-". Under StringFormat with mask
        /// "[{index}]", the value 5 yields "[5]".
        /// </summary>
        public virtual string GetDisplayText(object value)
        {
            if (IsEmpty(value))
            {
                if (!nxSimpleProperty.IsNullOrEmpty(EmptyText))
                    return EmptyText;
                value = EmptyValue;
                if (!nxSimpleProperty.IsNullOrEmpty(EmptyText))
                    return EmptyText;
            }
            // None and Default both give plain Convert.ToString text; every other format type goes
            // through GetFormattedText.
            switch (FormatType)
            {
                case nxColumnFormatType.None:
                    return Convert.ToString(value);
                case nxColumnFormatType.Default:
                    return Convert.ToString(value);
                default:
                    return GetFormattedText(value);
            }
        }

        /// <summary>
        /// Requires Editing, the overridable IsInteractive check, and either Search or
        /// FilterButton. Enabled is not consulted.
        /// </summary>
        public bool IsEditable()
        {
            return Editing && (IsInteractive()) && (Search || FilterButton);
        }

        /// <summary>
        /// Anything whose string form is "" counts as empty, e.g. String.Empty or DBNull.Value, as
        /// well as null.
        /// </summary>
        public bool IsEmpty(object value)
        {
            return (value == null) || (Convert.ToString(value) == "");
        }

        /// <summary>
        /// The base column matches no value; filter-capable columns override this.
        /// </summary>
        public virtual bool IsMatchFilter(object value)
        {
            return false;
        }

        /// <summary>
        /// Raises FilteringChange with this column as the sender. It is public and virtual so
        /// callers and subclasses can trigger it.
        /// </summary>
        public virtual void OnFilteringChange()
        {
            if (filteringChangeEvent != null)
                filteringChangeEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the two attributes that WriteXmlAsAttribute writes. The current DefaultValue is
        /// passed to Stream.StrToValue along with the attribute text.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader)
        {
            DefaultValue = Stream.StrToValue(reader.ReadAttribute("DefaultValue"), DefaultValue);
            Placeholders = reader.ReadAttribute("Placeholders");
        }

        /// <summary>
        /// Element-level persistence is a hook that derived columns can fill in.
        /// </summary>
        public virtual void ReadXmlAsElement(XmlReader reader)
        {
        }

        /// <summary>
        /// DefaultValue is written as text through Stream.ValueToStr so ReadXmlAsAttribute can turn
        /// it back into a value.
        /// </summary>
        public virtual void WriteXmlAsAttribute(XmlWriter writer)
        {
            writer.WriteAttributeString("DefaultValue", Stream.ValueToStr(DefaultValue));
            writer.WriteAttributeString("Placeholders", Placeholders);
        }

        public virtual void WriteXmlAsElement(XmlWriter writer)
        {
        }

        #region Interfaces

        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged
        {
            add => visibleChangedEvent += value;
            remove => visibleChangedEvent -= value;
        }

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment
        {
            get => FAlignment;
            set => FAlignment = value;
        }

        [DefaultValue(true)]
        public bool AutoSelect
        {
            get => FAutoSelect;
            set => FAutoSelect = value;
        }

        [DefaultValue(false)]
        public bool AutoSize { get; set; }

        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor
        {
            get => FBackColor;
            set => FBackColor = value;
        }

        /// <summary>
        /// Standard for the base column; derived columns override to report their own style.
        /// </summary>
        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle
        {
            get => nxColumnStyle.Standard;
        }

        /// <summary>
        /// Alias for the item Name. Setting it goes through SetName rather than assigning a field.
        /// </summary>
        public string ColumnName
        {
            get => Name;
            set => SetName(value);
        }

        /// <summary>
        /// Casts Parent, so Parent must be an nxColumns for this and for every neighbour or span
        /// property below.
        /// </summary>
        [Browsable(false)]
        public nxColumns Columns
        {
            get => (nxColumns)Parent;
        }

        public event CellChangedEvent CellValueChanged
        {
            add => cellChangedEvent += value;
            remove => cellChangedEvent -= value;
        }

        /// <summary>
        /// Needs Parent to be set; an unattached column cannot be refreshed or measured.
        /// </summary>
        [Browsable(false)]
        public InxGridControl GridControl
        {
            get => this.Parent.GridControl;
        }

        internal string DbFieldName { get; set; }

        /// <summary>
        /// Hidden from designer serialization; it is persisted through the XML attribute methods
        /// instead.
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

        [DefaultValue(nxColumnFormatType.Default)]
        [Description("Either use the Column defined format or String.Format() with the FormatMask")]
        public nxColumnFormatType FormatType { get; set; }

        [DefaultValue("")]
        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        public string FormatMask { get; set; }

        [DefaultValue(DefaultColumnWidth)]
        public int DefaultWidth
        {
            get => FDefaultWidth;
            set => FDefaultWidth = value;
        }

        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content)]
        [TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public nxDrawingOptions DrawingOptions
        {
            get => FDrawingOptions;
            set => FDrawingOptions = value;
        }

        [DefaultValue(false)]
        [Description("Enable or Disable Column Editing")]
        public bool Editing { get; set; }

        /// <summary>
        /// Text shown in place of an empty cell value; see GetDisplayText for the order in which it
        /// is checked.
        /// </summary>
        [DefaultValue("")]
        [Category("Empty")]
        public string EmptyText { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Empty")]
        public object EmptyValue
        {
            get => FEmptyValue;
            set => FEmptyValue = value;
        }

        /// <summary>
        /// A hidden column reports false even when the flag is true. The setter stores only the
        /// flag, so showing the column again restores the stored state.
        /// </summary>
        [DefaultValue(true)]
        [Description("Enable or Disable Column")]
        public bool Enabled
        {
            get => FEnabled && Visible;
            set => FEnabled = value;
        }

        [DefaultValue(false)]
        [Category("Filtering")]
        [Description("Show or hide filtering button inside Column's header")]
        public bool FilterButton
        {
            get => FFilterButton;
            set => FFilterButton = value;
        }

        [DefaultValue(false)]
        [Category("Filtering")]
        [Description("Enable or disable filtering of column")]
        public bool FilterEnabled
        {
            get => FFilterEnabled;
            set => FFilterEnabled = value;
        }

        public event EventHandler FilteringChange
        {
            add => filteringChangeEvent += value;
            remove => filteringChangeEvent -= value;
        }

        public Font Font { get; set; }

        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor
        {
            get => FForeColor;
            set => FForeColor = value;
        }

        /// <summary>
        /// The setter hands the value to Assign on the existing footer instead of replacing the
        /// field, so the footer object owned by this column stays the same instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer
        {
            get
            {
                return FFooter;
            }
            set
            {
                FFooter.Assign(value);
            }
        }

        /// <summary>
        /// As with Footer, assignment goes through Assign and the FHeader reference never changes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header
        {
            get
            {
                return FHeader;
            }
            set
            {
                FHeader.Assign(value);
            }
        }

        [DefaultValue(false)]
        public bool HideSelection
        {
            get => FHideSelection;
            set => FHideSelection = value;
        }

        [DefaultValue(false)]
        [Category("Empty")]
        public bool HideWhenEmpty { get; set; }

        [DefaultValue(false)]
        public bool IncrementalSearch { get; set; }

        /// <summary>
        /// Recomputed from the collection on each read. Setting it goes through SetIndex, so
        /// position changes are handled by the base item.
        /// </summary>
        public int Index
        {
            get => Collection.IndexOf(this);
            set => SetIndex(value);
        }

        [DefaultValue("")]
        public string InsertCaption { get; set; }

        [DefaultValue(false)]
        public bool Inserting
        {
            get => FInserting;
            set => FInserting = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public InxCell InsertCell
        {
            get => FInsertCell;
            set => FInsertCell = value;
        }

        public InxInplaceEdit InplaceEdit
        {
            get => FInplaceEdit;
            set => FInplaceEdit = value;
        }

        /// <summary>
        /// Follows Inserting in the base column; derived columns can override when the insert row
        /// is painted.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsPaintInsert
        {
            get => Inserting;
        }

        /// <summary>
        /// Like NextColumn, PrevColumn, ParentColumn, SpanWidth and Spanned, this asks the
        /// collection using the current Index, so the result follows any reordering.
        /// </summary>
        [Browsable(false)]
        public nxUserColumn LastSpanned
        {
            get => Columns.GetLastSpanned(Index);
        }

        [Browsable(false)]
        public int Left
        {
            get => FLeft;
            set => FLeft = value;
        }

        /// <summary>
        /// Read-only from outside; it changes only through UpdateColumn.
        /// </summary>
        [Browsable(false)]
        public nxColumnLocation Location
        {
            get => FLocation;
        }

        /// <summary>
        /// Stored as given; neither the Width setter nor any other code in this class enforces it.
        /// </summary>
        [DefaultValue(DefaultColumnWidth / 10)]
        public int MinWidth
        {
            get => FMinWidth;
            set => FMinWidth = value;
        }

        [Browsable(false)]
        public nxUserColumn NextColumn
        {
            get => Columns.GetNextColumn(Index);
        }

        public Padding Padding
        {
            get => FPadding;
            set => FPadding = value;
        }

        [Browsable(false)]
        public InxColumn ParentColumn
        {
            get => Columns.GetParent(Index);
        }

        [Description("Set Column Position")]
        public int Position
        {
            get => FPosition;
            set => FPosition = value;
        }

        [Browsable(false)]
        public nxUserColumn PrevColumn
        {
            get => Columns.GetPrevColumn(Index);
        }

        [DefaultValue(true)]
        public bool Resizeable
        {
            get => FResizeable;
            set => FResizeable = value;
        }

        [DefaultValue(false)]
        public bool Search
        {
            get => FSearch;
            set => FSearch = value;
        }

        [DefaultValue(true)]
        public bool Selectable
        {
            get => FSelectable;
            set => FSelectable = value;
        }

        [DefaultValue(true)]
        public bool ShowTextFitToolTip
        {
            get => FShowTextFitToolTip;
            set => FShowTextFitToolTip = value;
        }

        /// <summary>
        /// Created in the constructor around this column.
        /// </summary>
        [Browsable(false)]
        public InxSimpleProperties SimpleProperties { get; set; }

        [DefaultValue(true)]
        public bool Sortable
        {
            get => FSortable;
            set => FSortable = value;
        }

        [DefaultValue(false)]
        public bool Sorted
        {
            get => FSorted;
            set => FSorted = value;
        }

        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind
        {
            get => FSortKind;
            set => FSortKind = value;
        }

        [DefaultValue(1)]
        public int Span
        {
            get => FSpan;
            set => FSpan = value;
        }

        public int SpanWidth
        {
            get => Columns.GetWidthSpan(Index);
        }

        public bool Spanned
        {
            get => Columns.IsSpanned(Index);
        }

        [DefaultValue(nxWrapKind.Ellipsis)]
        public nxWrapKind WrapKind
        {
            get => FWrapKind;
            set => FWrapKind = value;
        }

        /// <summary>
        /// Drives CheckValueType. Derived columns override it to declare the type their cells hold.
        /// </summary>
        public virtual Type ValueType
        {
            get => typeof(string);
        }

        [Browsable(false)]
        public InxColumnView View
        {
            get => FView;
        }

        /// <summary>
        /// The base column is never virtual; derived columns can override this.
        /// </summary>
        [Browsable(false)]
        public virtual bool Virtual
        {
            get => false;
        }

        /// <summary>
        /// Enabled and IsInteractive both follow this flag.
        /// </summary>
        [DefaultValue(true)]
        [Description("Show or Hide a Column")]
        public bool Visible
        {
            get => FVisible;
            // The field is updated before the event fires, so handlers read the new value.
            // Assigning the same value raises nothing.
            set
            {
                if (FVisible != value)
                {
                    FVisible = value;
                    DoVisibleChanged();
                }
            }
        }

        public int VisibleIndex
        {
            get => FVisibleIndex;
        }

        /// <summary>
        /// The setter stores any value without checking MinWidth or Resizeable and without calling
        /// OnWidthChanged.
        /// </summary>
        [DefaultValue(DefaultColumnWidth)]
        [Description("Set Column Width")]
        public int Width
        {
            get => FWidth;
            set => FWidth = value;
        }

        #endregion
    }
}
