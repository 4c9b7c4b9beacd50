/*
 * Models one grid column: it holds the column's display, editing, sorting, filtering and layout
 * settings and turns cell values into display text. A column is owned through the collection-item
 * base, and the grid is reached as Columns.Grid, so most setters report a ColumnChangeKind to the
 * grid through Changed, which does nothing while the column is detached. Subclasses plug in
 * behaviour through virtual hooks such as CreateView, CreateInplaceEdit and ValueType, which
 * return neutral defaults here. Display text goes from GetDisplayText into GetFormattedText, which
 * picks a conversion from FormatType and FormatMask and falls back to Convert.ToString whenever a
 * conversion throws. XML persistence handles header, footer, the column's own properties, then the
 * simple properties, in that order.
 */
namespace WelroNix
{
    using WelroNix.NorsaLia;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    /// <summary>
    /// The attributes hide the column from the designer's component tray and the toolbox, so it is
    /// created and held through a grid's column collection rather than dropped on a form.
    /// </summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class nxUserColumn : WelroNix.nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn, InxSerialize, IComponent, IDisposable
    {
        /// <summary>
        /// Holds the same 80 that initialises FDefaultWidth and FWidth below.
        /// </summary>
        private const int DefaultColumnWidth = 80;
        /// <summary>
        /// Compared by its string form in IsEmpty. While it is null and no insert row is being
        /// painted, IsEmpty returns false for every value.
        /// </summary>
        private object FEmptyValue;
        /// <summary>
        /// Assigned through InplaceEdit, which also points the editor's Column back at this column.
        /// </summary>
        private InxInplaceEdit FInplaceEdit;
        /// <summary>
        /// Created as an nxInsertCell in the constructor. InsertCaption reads and writes its
        /// Caption, so it must not be null when that property is used.
        /// </summary>
        private InxCell FInsertCell;
        /// <summary>
        /// Written only by UpdateColumn and exposed read-only through Location.
        /// </summary>
        private nxColumnLocation FLocation;
        private Padding FPadding;
        /// <summary>
        /// Set once from the virtual CreateView in the constructor and null unless a subclass
        /// overrides that hook, which is why every use of View checks for null first.
        /// </summary>
        private InxColumnView FView;
        /// <summary>
        /// Protected so subclasses can set the default without going through the DefaultValue
        /// setter and its change notification.
        /// </summary>
        protected object FDefaultValue;
        private nxColumnFooter FFooter;
        private nxColumnHeader FHeader;
        private bool FAutoSize;
        private string FDbFieldName;
        private nxColumnFormatType FFormatType;
        private string FFormatMask;
        private bool FEditing;
        private string FEmptyText;
        private Font FFont;
        private bool FIncrementalSearch;
        private bool FHideWhenEmpty;
        /// <summary>
        /// Created in the constructor and also lazily by the SimpleProperties getter, so reads
        /// through the property get an instance even after a null is assigned.
        /// </summary>
        private InxSimpleProperties FSimpleProperties;
        private ContentAlignment FAlignment = ContentAlignment.MiddleLeft;
        private bool FAutoSelect = true;
        private Color FBackColor = SystemColors.Window;
        private int FDefaultWidth = 80;
        /// <summary>
        /// By default both the background and the content of cells are drawn.
        /// </summary>
        private nxDrawingOptions FDrawingOptions = (nxDrawingOptions.Background | nxDrawingOptions.Content);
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
        private int FWidth = 80;
        private nxWrapKind FWrapKind = nxWrapKind.Ellipsis;
        /// <summary>
        /// Internal so grid code can place the column directly. The Position property reads and
        /// writes it without notifying anyone.
        /// </summary>
        internal int FPosition = 0;
        /// <summary>
        /// Starts at -1. This class never writes it, so it keeps that value until other code in the
        /// assembly assigns it.
        /// </summary>
        internal int FVisibleIndex = -1;
        /// <summary>
        /// The Width setter does not consult this value.
        /// </summary>
        private int FMinWidth = 0;
        /// <summary>
        /// Raised by DoVisibleChanged, which the Visible setter calls only when the value actually
        /// flips.
        /// </summary>
        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged;

        /// <summary>
        /// Raised from DoRowChanged with this column as the sender.
        /// </summary>
        public event CellChangedEvent CellValueChanged;

        /// <summary>
        /// Raised by OnFilteringChange after the grid has been told about the filtering change.
        /// </summary>
        public event EventHandler FilteringChange;

        /// <summary>
        /// The order matters here. Header and footer get their back-links before anything can reach
        /// them, and the view is created through a virtual call that runs before any subclass
        /// constructor body, so an override of CreateView cannot rely on fields the subclass sets
        /// in its own constructor.
        /// </summary>
        public nxUserColumn()
        {
            this.FHeader = new nxColumnHeader();
            this.FHeader.Column = this;
            this.FFooter = new nxColumnFooter();
            this.FFooter.Column = this;
            this.FPadding = new Padding(2, 1, 2, 1);
            this.FInsertCell = new nxInsertCell();
            // Goes through the Font property, which only stores the value, so no grid notification
            // is involved.
            this.Font = new Font("Segoe UI", 8f, FontStyle.Regular);
            // A null result leaves the column without a view. IsEditable, IsMatchFilter and
            // EmptyText then skip their view checks.
            this.FView = this.CreateView();
            if (this.FView != null)
            {
                this.FView.Column = this;
            }
            // Replaces the instance with a fresh one bound to this column. The getter would
            // otherwise create the same kind lazily on first read.
            this.SimpleProperties = new nxSimpleUserProperties(this);
        }

        public nxUserColumn(string header) : this()
        {
            // Writes the header text directly, after the parameterless constructor has created the
            // header.
            this.FHeader.Text = header;
        }

        public nxUserColumn(string header, int width) : this(header)
        {
            // Writes the field directly, so this width skips the Width setter's lower bound of 1
            // and raises no WidthChanged notification.
            this.FWidth = width;
        }

        /// <summary>
        /// Empty hook called with the editor when editing starts; subclasses override it to prepare
        /// the editor.
        /// </summary>
        public virtual void BeginEdit(InxInplaceEdit edit)
        {
        }

        /// <summary>
        /// Every setter that reports a change funnels through here. When Columns or its Grid is
        /// null the call does nothing, so setters run without error before the column is added to a
        /// grid.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind)
        {
            InxGridControl gridControl = this.GridControl;
            if (gridControl != null)
            {
                gridControl.ColumnChanged(Kind, this);
            }
        }

        /// <summary>
        /// Base columns supply no editor, so IsEditable depends on Editing or an editor assigned
        /// through InplaceEdit.
        /// </summary>
        public virtual InxInplaceEdit CreateInplaceEdit()
        {
            return null;
        }

        public virtual InxColumnView CreateView()
        {
            return null;
        }

        /// <summary>
        /// Re-raises the cell event with the column as sender instead of the original sender,
        /// passing the same event arguments.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e)
        {
            if (this.CellValueChanged != null)
            {
                this.CellValueChanged(this, e);
            }
        }

        /// <summary>
        /// Returns an empty rectangle for any area; layout-aware subclasses override it.
        /// </summary>
        public virtual Rectangle GetClientRectangle(nxColumnArea area)
        {
            return Rectangle.Empty;
        }

        public virtual string GetHintText(object value)
        {
            return string.Empty;
        }

        /// <summary>
        /// Uses the runtime type, so a column of a derived class returns the derived class's name,
        /// not nxUserColumn.
        /// </summary>
        internal string GetName()
        {
            return base.GetType().Name;
        }

        public virtual bool IsInteractive()
        {
            return true;
        }

        /// <summary>
        /// Accepts every character by default; subclasses narrow the accepted keys.
        /// </summary>
        public virtual bool IsValidKey(char Key)
        {
            return true;
        }

        /// <summary>
        /// Compares the widths after the setter's clamp. For example, setting 0 on a column already
        /// 1 wide yields 1 both times and raises nothing.
        /// </summary>
        private void OnWidthChanged(int oldWidth, int Width)
        {
            if (oldWidth != Width)
            {
                this.Changed(ColumnChangeKind.WidthChanged);
            }
        }

        /// <summary>
        /// Repaints both header and footer areas through the grid; does nothing while detached.
        /// </summary>
        public void Refresh()
        {
            InxGridControl gridControl = this.GridControl;
            if (gridControl != null)
            {
                gridControl.RefreshColumn(this, nxColumnArea.Both);
            }
        }

        public virtual void Refresh(nxColumnArea area)
        {
            InxGridControl gridControl = this.GridControl;
            if (gridControl != null)
            {
                gridControl.RefreshColumn(this, area);
            }
        }

        protected void DoVisibleChanged()
        {
            if (this.VisibleChanged != null)
            {
                this.VisibleChanged(this);
            }
        }

        /// <summary>
        /// Any value other than Ascending becomes Ascending. The change is not reported through
        /// Changed, so the grid learns of it only on its next refresh or sort.
        /// </summary>
        public void ReverseSortKind()
        {
            if (this.FSortKind == nxSortKind.Ascending)
            {
                this.FSortKind = nxSortKind.Descending;
            }
            else
            {
                this.FSortKind = nxSortKind.Ascending;
            }
        }

        /// <summary>
        /// The location is stored before the header and footer update their own locations.
        /// </summary>
        internal void UpdateColumn(nxColumnLocation Location)
        {
            this.FLocation = Location;
            this.FHeader.UpdateLocation();
            this.FFooter.UpdateLocation();
        }

        /// <summary>
        /// Null is always rejected. A null ValueType accepts any other value, and otherwise the
        /// runtime type must match exactly, so a boxed int 5 in a column whose ValueType is long
        /// returns false.
        /// </summary>
        public virtual bool CheckValueType(object value)
        {
            return ((value != null) && ((this.ValueType == null) || (value.GetType() == this.ValueType)));
        }

        /// <summary>
        /// Reads the cell's value for this column through the grid and returns null when the column
        /// is not attached.
        /// </summary>
        public virtual object GetColumnValue(InxCell cell)
        {
            if (this.GridControl != null)
            {
                return this.GridControl.GetCellValue(cell, this);
            }
            return null;
        }

        /// <summary>
        /// Maps the keyword "default" in any letter case to "{0}", which string.Format fills with
        /// the value's plain string. Other masks, including null, pass through unchanged.
        /// </summary>
        private string ExpandFormatMask(string mask)
        {
            if ((mask != null) && (mask.ToLower() == "default"))
            {
                return "{0}";
            }
            return mask;
        }

        /// <summary>
        /// Picks a conversion from FormatType and FormatMask. Every conversion that can fail is
        /// wrapped so that an exception yields Convert.ToString(value) instead of propagating to
        /// painting code.
        /// </summary>
        private string GetFormattedText(object value)
        {
            // With the Default type a null value shows as empty text before any mask is
            // considered.
            if ((this.FormatType == nxColumnFormatType.Default) && (value == null))
            {
                return string.Empty;
            }
            // The masked path is used only for IFormattable values, such as numbers and dates, or
            // for the Currency type. Strings are not IFormattable and fall through to the plain
            // conversion. A null mask is not equal to "" and also enters here.
            if ((this.FormatMask != "") && ((value is IFormattable) || (this.FormatType == nxColumnFormatType.Currency)))
            {
                if (this.FormatType == nxColumnFormatType.Default)
                {
                    try
                    {
                        // For example, mask "{0:N2}" and value 1234.5 give "1,234.50" under a
                        // culture that groups with commas. A null or malformed mask throws and is
                        // caught below.
                        return string.Format(this.ExpandFormatMask(this.FormatMask), new object[] { value });
                    }
                    catch
                    {
                        return Convert.ToString(value);
                    }
                }
                // Only Currency on DateTime columns and the Date, DateTime, Time, Year and
                // YearMonth types apply the mask. The other cases use a fixed conversion under
                // nxUtils.UICulture, and a type with no case here drops to the final
                // Convert.ToString.
                switch (this.FormatType)
                {
                    case nxColumnFormatType.Binary:
                        try
                        {
                            // Base-2 text of the value converted to long, so 5 becomes "101".
                            return Convert.ToString(Convert.ToInt64(value), 2);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Boolean:
                        try
                        {
                            // The cast needs a boxed bool. Any other boxed type throws
                            // InvalidCastException, which is caught.
                            return Convert.ToString((bool) value, nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Currency:
                        if (this.ValueType != typeof(DateTime))
                        {
                            if (value is IFormattable)
                            {
                                foreach (PropertyDescriptor info in TypeDescriptor.GetProperties(value))
                                {
                                    if (info.PropertyType == typeof(string))
                                    {
                                        string Mask = this.ExpandFormatMask(this.FormatMask);
                                        try
                                        {
                                            return string.Format(Mask, info.GetValue(value));
                                        }
                                        catch
                                        {
                                            return Convert.ToString(value);
                                        }
                                    }
                                }
                            }
                            return Convert.ToString(value);
                        }
                        try
                        {
                            // For DateTime columns the mask is used as a DateTime format string. A
                            // value that is not a boxed DateTime fails the cast and falls back.
                            return ((DateTime) value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Date:
                        try
                        {
                            // Convert.ToDateTime parses string values with the current culture,
                            // then the mask formats the result. For example, mask "yyyy-MM-dd"
                            // turns a date in March 2024 into "2024-03-05" for the fifth.
                            return System.Convert.ToDateTime(value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.DateTime:
                        try
                        {
                            return System.Convert.ToDateTime(value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Decimal:
                        try
                        {
                            // Converts through double and ignores the mask, formatting with
                            // nxUtils.UICulture.
                            return Convert.ToString(Convert.ToDouble(value), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Exponential:
                        try
                        {
                            // Converts through single precision, so digits beyond float precision
                            // are lost before formatting.
                            return Convert.ToString(Convert.ToSingle(value), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.File:
                        return Convert.ToString(value);

                    case nxColumnFormatType.Float:
                        try
                        {
                            // Converts through decimal, which keeps the value's scale in the
                            // output text.
                            return Convert.ToString(Convert.ToDecimal(value), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.GeneralNumber:
                        try
                        {
                            // Same conversion through double as the Decimal case, with surrounding
                            // whitespace trimmed.
                            return Convert.ToString(Convert.ToDouble(value), nxUtils.UICulture).Trim();
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Hex:
                        try
                        {
                            // Upper-case base-16 text of the long value, so 255 becomes "FF" and
                            // -1 becomes sixteen F characters, because negative longs are shown in
                            // two's complement.
                            return Convert.ToString(Convert.ToInt64(value), 0x10).ToUpper();
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Number:
                        try
                        {
                            if (value is DateTime)
                            {
                                // Dates are shown as their tick count rather than failing the
                                // double conversion.
                                return Convert.ToString(((DateTime) value).Ticks, nxUtils.UICulture);
                            }
                            return Convert.ToString(Convert.ToDouble(value), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Octal:
                        try
                        {
                            // Base-8 text of the long value, so 8 becomes "10".
                            return Convert.ToString(Convert.ToInt64(value), 8);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Percent:
                        try
                        {
                            object percentValue;
                            if (value is string)
                            {
                                percentValue = Convert.ToDouble(value) * 100.0;
                            }
                            else
                            {
                                percentValue = value;
                            }
                            return Convert.ToString(Convert.ToDouble(percentValue), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Scientific:
                        try
                        {
                            // Fixed pattern with one decimal and a two-digit exponent, so 12345
                            // becomes "1.2E04" when the culture uses a dot separator.
                            return Convert.ToDouble(value).ToString("0.0E00", nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Time:
                        try
                        {
                            return System.Convert.ToDateTime(value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.Year:
                        try
                        {
                            return System.Convert.ToDateTime(value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }

                    case nxColumnFormatType.YearMonth:
                        try
                        {
                            return System.Convert.ToDateTime(value).ToString(this.ExpandFormatMask(this.FormatMask), nxUtils.UICulture);
                        }
                        catch
                        {
                            return Convert.ToString(value);
                        }
                }
            }
            // Reached for an empty mask, a non-IFormattable value outside Currency, or a
            // FormatType with no case above. Convert.ToString turns null into an empty string.
            return Convert.ToString(value);
        }

        /// <summary>
        /// Substitutes EmptyText only at design time for an empty value in a non-editable column;
        /// at run time the formatted text is always returned.
        /// </summary>
        public virtual string GetDisplayText(object value)
        {
            if ((nxUtils.IsDesignMode() && !this.IsEditable()) && this.IsEmpty(value))
            {
                return this.EmptyText;
            }
            return this.GetFormattedText(value);
        }

        /// <summary>
        /// The view gets the first veto. After that the Editing flag alone is enough, and only then
        /// is the assigned in-place editor asked.
        /// </summary>
        public bool IsEditable()
        {
            if ((this.View != null) && !this.View.IsEditable())
            {
                return false;
            }
            if (this.Editing)
            {
                return true;
            }
            return ((this.InplaceEdit != null) && this.InplaceEdit.IsEditable());
        }

        /// <summary>
        /// Needs either an EmptyValue or an insert row being painted, then compares string forms.
        /// With EmptyValue 0, the value "0" counts as empty. With EmptyValue null while painting
        /// the insert row, an empty string matches because Convert.ToString(null) is "".
        /// </summary>
        public bool IsEmpty(object value)
        {
            return (((this.EmptyValue != null) || this.IsPaintInsert) && ((value == null) || (value.ToString() == Convert.ToString(this.EmptyValue))));
        }

        #region IsMatchFilter
        /// <summary>
        /// Check if value matches filter. Derived classes should override this method.
        /// </summary>
        /// <param name="value">Value to check for filter match.</param>
        /// <returns>True if value is matching filter for column.</returns>
        public virtual bool IsMatchFilter(object value)
        {
            // The view can reject a value before the header condition is consulted. The condition
            // applies only while FilterEnabled is on and one is set, so every other value passes.
            if ((this.View != null) && !this.View.IsMatchFilter(value))
            {
                return false;
            }
            if (this.FilterEnabled && (this.Header.FilterCondition != null))
            {
                return this.Header.FilterCondition.IsConditionTrue(value);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The grid is told about the change before FilteringChange subscribers run, so handlers
        /// see the grid's updated filtering state.
        /// </summary>
        public virtual void OnFilteringChange()
        {
            this.Changed(ColumnChangeKind.Filtering);
            if (this.FilteringChange != null)
            {
                this.FilteringChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears previously loaded simple properties, then reads header, footer and column
        /// attributes before the simple properties. FUpdateColumn is raised only for the span of
        /// the simple-properties read.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader)
        {
            if (this.FSimpleProperties != null)
            {
                ((nxSimpleUserProperties) this.FSimpleProperties).Clear();
            }
            base.Collection = ((nxColumns) this.Columns);
            this.Header.ReadXmlAsAttribute(reader);
            this.Footer.ReadXmlAsAttribute(reader);
            nxUtils.ReadXmlAsAttribute(reader, typeof(nxUserColumn), this, null, null);
            if (this.FSimpleProperties != null)
            {
                ((nxSimpleUserProperties) this.FSimpleProperties).FUpdateColumn = true;
                this.FSimpleProperties.ReadXmlAsAttribute(reader);
                ((nxSimpleUserProperties) this.FSimpleProperties).FUpdateColumn = false;
            }
        }

        /// <summary>
        /// Same sequence as the attribute reader. Elements are consumed in the order
        /// WriteXmlAsElement emits them, so the two methods must keep header, footer, column and
        /// simple properties in step.
        /// </summary>
        public virtual void ReadXmlAsElement(XmlReader reader)
        {
            if (this.FSimpleProperties != null)
            {
                ((nxSimpleUserProperties) this.FSimpleProperties).Clear();
            }
            base.Collection = ((nxColumns) this.Columns);
            this.Header.ReadXmlAsElement(reader);
            this.Footer.ReadXmlAsElement(reader);
            nxUtils.ReadXmlAsElement(reader, typeof(nxUserColumn), this);
            if (this.FSimpleProperties != null)
            {
                ((nxSimpleUserProperties) this.FSimpleProperties).FUpdateColumn = true;
                this.FSimpleProperties.ReadXmlAsElement(reader);
                ((nxSimpleUserProperties) this.FSimpleProperties).FUpdateColumn = false;
            }
        }

        /// <summary>
        /// Writes header, footer, then the column's own properties, followed by the simple
        /// properties when present.
        /// </summary>
        public virtual void WriteXmlAsAttribute(XmlWriter writer)
        {
            this.Header.WriteXmlAsAttribute(writer);
            this.Footer.WriteXmlAsAttribute(writer);
            nxUtils.WriteXmlAsAttribute(writer, typeof(nxUserColumn), this, null, null);
            if (this.FSimpleProperties != null)
            {
                this.FSimpleProperties.WriteXmlAsAttribute(writer);
            }
        }

        /// <summary>
        /// The element order here is the order ReadXmlAsElement expects when reading back.
        /// </summary>
        public virtual void WriteXmlAsElement(XmlWriter writer)
        {
            this.Header.WriteXmlAsElement(writer);
            this.Footer.WriteXmlAsElement(writer);
            nxUtils.WriteXmlAsElement(writer, typeof(nxUserColumn), this);
            if (this.FSimpleProperties != null)
            {
                this.FSimpleProperties.WriteXmlAsElement(writer);
            }
        }

        /// <summary>
        /// The setter notifies the grid on every assignment, even when the value is unchanged.
        /// </summary>
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment Alignment
        {
            get {
                return this.FAlignment;
            }
            set
            {
                this.FAlignment = value;
                this.Changed(ColumnChangeKind.Alignment);
            }
        }

        [DefaultValue(true)]
        public bool AutoSelect
        {
            get {
                return this.FAutoSelect;
            }
            set
            {
                this.FAutoSelect = value;
            }
        }

        [DefaultValue(false)]
        public bool AutoSize
        {
            get {
                return this.FAutoSize;
            }
            set
            {
                this.FAutoSize = value;
                this.Changed(ColumnChangeKind.AutoSize);
            }
        }

        /// <summary>
        /// Colour changes repaint both areas through Refresh instead of reporting a
        /// ColumnChangeKind.
        /// </summary>
        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor
        {
            get {
                return this.FBackColor;
            }
            set
            {
                this.FBackColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Classifies ValueType. DateTime maps to DateTime, each listed numeric primitive or
        /// Decimal maps to Number, bool to Check and string to Text. Anything else, for example
        /// char, maps to All.
        /// </summary>
        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle
        {
            get {
                if (this.ValueType == typeof(DateTime))
                {
                    return nxColumnStyle.DateTime;
                }
                if (((this.ValueType == typeof(byte)) || (this.ValueType == typeof(Decimal))) || ((((this.ValueType == typeof(double)) || (this.ValueType == typeof(short))) || ((this.ValueType == typeof(int)) || (this.ValueType == typeof(long)))) || ((((this.ValueType == typeof(sbyte)) || (this.ValueType == typeof(float))) || ((this.ValueType == typeof(ushort)) || (this.ValueType == typeof(uint)))) || (this.ValueType == typeof(ulong)))))
                {
                    return nxColumnStyle.Number;
                }
                if (this.ValueType == typeof(bool))
                {
                    return nxColumnStyle.Check;
                }
                if (this.ValueType == typeof(string))
                {
                    return nxColumnStyle.Text;
                }
                return nxColumnStyle.All;
            }
        }

        /// <summary>
        /// A non-empty DbFieldName wins. Otherwise the header text is used, so with DbFieldName
        /// null and header "Price" the name is "Price". The setter writes only DbFieldName, so
        /// assigning "" makes the getter fall back to the header.
        /// </summary>
        public string ColumnName
        {
            get {
                string fDbFieldName = this.FDbFieldName;
                if (!string.IsNullOrEmpty(fDbFieldName))
                {
                    return fDbFieldName;
                }
                return this.Header.Text;
            }
            set
            {
                this.FDbFieldName = value;
            }
        }

        [Browsable(false)]
        public WelroNix.nxColumns Columns
        {
            get {
                return (WelroNix.nxColumns) base.Collection;
            }
        }

        /// <summary>
        /// Null whenever the column is not in a collection, which makes every grid call in this
        /// class a no-op in that state.
        /// </summary>
        [Browsable(false)]
        public InxGridControl GridControl
        {
            get {
                if (this.Columns == null)
                {
                    return null;
                }
                return this.Columns.Grid;
            }
        }

        internal string DbFieldName
        {
            get {
                return this.FDbFieldName;
            }
            set
            {
                this.FDbFieldName = value;
            }
        }

        /// <summary>
        /// Hidden from designer serialisation, and the setter notifies the grid on every
        /// assignment.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue
        {
            get {
                return this.FDefaultValue;
            }
            set
            {
                this.FDefaultValue = value;
                this.Changed(ColumnChangeKind.DefaultValue);
            }
        }

        /// <summary>
        /// Stored without notifying the grid. The new format shows on the next call to
        /// GetFormattedText.
        /// </summary>
        [Description("Either use the Column defined format or String.Format() with the FormatMask"), DefaultValue(nxColumnFormatType.Default)]
        public nxColumnFormatType FormatType
        {
            get {
                return this.FFormatType;
            }
            set
            {
                this.FFormatType = value;
            }
        }

        [DefaultValue(""), Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}")]
        public string FormatMask
        {
            get {
                return this.FFormatMask;
            }
            set
            {
                this.FFormatMask = value;
            }
        }

        /// <summary>
        /// Only stored. Changing it does not alter Width.
        /// </summary>
        [DefaultValue(80)]
        public int DefaultWidth
        {
            get {
                return this.FDefaultWidth;
            }
            set
            {
                this.FDefaultWidth = value;
            }
        }

        [TypeConverter(typeof(nxFlagsEnumTypeConverter)), DefaultValue(typeof(nxDrawingOptions), "Background, Content")]
        public nxDrawingOptions DrawingOptions
        {
            get {
                return this.FDrawingOptions;
            }
            set
            {
                this.FDrawingOptions = value;
                this.Changed(ColumnChangeKind.DrawingOptions);
            }
        }

        [Description("Enable or Disable Column Editing"), DefaultValue(false)]
        public bool Editing
        {
            get {
                return this.FEditing;
            }
            set
            {
                this.FEditing = value;
            }
        }

        /// <summary>
        /// Clearing the text while the column is not in editing mode also switches off the view's
        /// HideWhenEmpty. The column's own HideWhenEmpty flag is left as it is.
        /// </summary>
        [DefaultValue(""), Category("Empty")]
        public string EmptyText
        {
            get {
                return this.FEmptyText;
            }
            set
            {
                this.FEmptyText = value;
                if (((this.FEmptyText == "") && !this.FEditing) && (this.View != null))
                {
                    this.View.HideWhenEmpty = false;
                }
                this.Changed(ColumnChangeKind.Empty);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Empty")]
        public object EmptyValue
        {
            get {
                return this.FEmptyValue;
            }
            set
            {
                this.FEmptyValue = value;
                this.Changed(ColumnChangeKind.Empty);
            }
        }

        [Description("Enable or Disable Column"), DefaultValue(true)]
        public bool Enabled
        {
            get {
                return this.FEnabled;
            }
            set
            {
                this.FEnabled = value;
                this.Changed(ColumnChangeKind.Empty);
            }
        }

        [DefaultValue(false), Description("Show or hide filtering button inside Column's header"), Category("Filtering")]
        public bool FilterButton
        {
            get {
                return this.FFilterButton;
            }
            set
            {
                this.FFilterButton = value;
            }
        }

        /// <summary>
        /// Acts only on a real change. Turning filtering on at run time, while attached and with no
        /// header location yet, builds a header rectangle at the column's Left, offset by the
        /// grid's row height, using the column width and header height.
        /// </summary>
        [Category("Filtering"), DefaultValue(false), Description("Enable or disable filtering of column")]
        public bool FilterEnabled
        {
            get {
                return this.FFilterEnabled;
            }
            set
            {
                if (this.FFilterEnabled != value)
                {
                    this.FFilterEnabled = value;
                    if (((value && !nxUtils.IsDesignMode()) && (this.GridControl != null)) && (this.FFilterEnabled && (this.Header.Location == null)))
                    {
                        this.Header.Rect = new nxColumnHeaderRectangle(this.Left, this.GridControl.FRowHeight, this.Width, this.Header.Height);
                    }
                    this.Changed(ColumnChangeKind.Filtering);
                }
            }
        }

        /// <summary>
        /// Stored without repaint or notification.
        /// </summary>
        public Font Font
        {
            get {
                return this.FFont;
            }
            set
            {
                this.FFont = value;
            }
        }

        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor
        {
            get {
                return this.FForeColor;
            }
            set
            {
                this.FForeColor = value;
                this.Refresh();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer
        {
            get {
                return this.FFooter;
            }
            set
            {
                this.FFooter = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header
        {
            get {
                return this.FHeader;
            }
            set
            {
                this.FHeader = value;
            }
        }

        [DefaultValue(false)]
        public bool HideSelection
        {
            get {
                return this.FHideSelection;
            }
            set
            {
                this.FHideSelection = value;
                this.Changed(ColumnChangeKind.HideSelection);
            }
        }

        [DefaultValue(false), Category("Empty")]
        public bool HideWhenEmpty
        {
            get {
                return this.FHideWhenEmpty;
            }
            set
            {
                this.FHideWhenEmpty = value;
                this.Changed(ColumnChangeKind.Empty);
            }
        }

        [DefaultValue(false)]
        public bool IncrementalSearch
        {
            get {
                return this.FIncrementalSearch;
            }
            set
            {
                this.FIncrementalSearch = value;
            }
        }

        /// <summary>
        /// Forwards to the collection-item index, so Index reflects the column's place in its
        /// collection.
        /// </summary>
        public int Index
        {
            get {
                return base.Index;
            }
            set
            {
                base.Index = value;
            }
        }

        /// <summary>
        /// Forwards to the insert cell's caption.
        /// </summary>
        [DefaultValue("")]
        public string InsertCaption
        {
            get {
                return this.FInsertCell.Caption;
            }
            set
            {
                this.FInsertCell.Caption = value;
            }
        }

        [DefaultValue(false)]
        public bool Inserting
        {
            get {
                return this.FInserting;
            }
            set
            {
                this.FInserting = value;
                this.Changed(ColumnChangeKind.Inserting);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public InxCell InsertCell
        {
            get {
                return this.FInsertCell;
            }
            set
            {
                this.FInsertCell = value;
            }
        }

        /// <summary>
        /// Only a different editor is stored, and a non-null one is pointed back at this column.
        /// </summary>
        public InxInplaceEdit InplaceEdit
        {
            get {
                return this.FInplaceEdit;
            }
            set
            {
                if (this.FInplaceEdit != value)
                {
                    this.FInplaceEdit = value;
                    if (this.FInplaceEdit != null)
                    {
                        this.FInplaceEdit.Column = this;
                    }
                }
            }
        }

        /// <summary>
        /// True only while the attached grid reports that this column is painting its insert row;
        /// always false when detached.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsPaintInsert
        {
            get {
                return ((this.GridControl != null) && this.GridControl.IsInserting(this));
            }
        }

        /// <summary>
        /// Walks forward while the current column spans more than one. With A at Span 2 followed by
        /// B at Span 1, A returns B. The result is null when the walk runs past the last column.
        /// </summary>
        [Browsable(false)]
        public nxUserColumn LastSpanned
        {
            get {
                nxUserColumn column = this;
                while (((column != null) && (column.Span > 1)))
                {
                    column = column.NextColumn;
                }
                return column;
            }
        }

        [Browsable(false)]
        public int Left
        {
            get {
                return this.FLeft;
            }
            set
            {
                this.FLeft = value;
            }
        }

        [Browsable(false)]
        public nxColumnLocation Location
        {
            get {
                return this.FLocation;
            }
        }

        /// <summary>
        /// Not enforced here; the Width setter clamps only to 1.
        /// </summary>
        [DefaultValue(8)]
        public int MinWidth
        {
            get {
                return this.FMinWidth;
            }
            set
            {
                this.FMinWidth = value;
            }
        }

        /// <summary>
        /// Returns the next column in collection order, or null for the last column or a detached
        /// one.
        /// </summary>
        [Browsable(false)]
        public nxUserColumn NextColumn
        {
            get {
                if (((this.Columns != null) && (((this.Index + 1) >= 0) && ((this.Index + 1) < this.Columns.Count))))
                {
                    return this.Columns[this.Index + 1];
                }
                return null;
            }
        }

        public Padding Padding
        {
            get {
                return this.FPadding;
            }
            set
            {
                this.FPadding = value;
            }
        }

        /// <summary>
        /// The parent comes from the collection-item base.
        /// </summary>
        [Browsable(false)]
        public InxColumn ParentColumn
        {
            get {
                return this.ParentCollection;
            }
        }

        /// <summary>
        /// Stored without notifying the grid.
        /// </summary>
        [Description("Set Column Position")]
        public int Position
        {
            get {
                return this.FPosition;
            }
            set
            {
                this.FPosition = value;
            }
        }

        /// <summary>
        /// Returns the preceding column, or null for the first column or a detached one.
        /// </summary>
        [Browsable(false)]
        public nxUserColumn PrevColumn
        {
            get {
                if (((this.Columns != null) && (((this.Index - 1) >= 0) && ((this.Index - 1) < this.Columns.Count))))
                {
                    return this.Columns[this.Index - 1];
                }
                return null;
            }
        }

        [DefaultValue(true)]
        public bool Resizeable
        {
            get {
                return this.FResizeable;
            }
            set
            {
                this.FResizeable = value;
            }
        }

        [DefaultValue(false)]
        public bool Search
        {
            get {
                return this.FSearch;
            }
            set
            {
                this.FSearch = value;
            }
        }

        [DefaultValue(false)]
        public bool Selectable
        {
            get {
                return this.FSelectable;
            }
            set
            {
                this.FSelectable = value;
                this.Changed(ColumnChangeKind.Selectable);
            }
        }

        [DefaultValue(true)]
        public bool ShowTextFitToolTip
        {
            get {
                return this.FShowTextFitToolTip;
            }
            set
            {
                this.FShowTextFitToolTip = value;
            }
        }

        /// <summary>
        /// Casts elsewhere in this class assume the instance is an nxSimpleUserProperties.
        /// </summary>
        [Browsable(false)]
        public InxSimpleProperties SimpleProperties
        {
            get
            {
                if (this.FSimpleProperties == null)
                {
                    this.FSimpleProperties = new nxSimpleUserProperties(this);
                }
                return this.FSimpleProperties;
            }
            set
            {
                this.FSimpleProperties = value;
            }
        }

        [DefaultValue(true)]
        public bool Sortable
        {
            get {
                return this.FSortable;
            }
            set
            {
                this.FSortable = value;
            }
        }

        /// <summary>
        /// Reports the change, whereas SortKind and ReverseSortKind do not.
        /// </summary>
        [DefaultValue(false)]
        public bool Sorted
        {
            get {
                return this.FSorted;
            }
            set
            {
                this.FSorted = value;
                this.Changed(ColumnChangeKind.Sorted);
            }
        }

        [DefaultValue(typeof(nxSortKind), "Ascending")]
        public nxSortKind SortKind
        {
            get {
                return this.FSortKind;
            }
            set
            {
                this.FSortKind = value;
            }
        }

        /// <summary>
        /// Reports the change so the grid can recompute spanned layout.
        /// </summary>
        [DefaultValue(1)]
        public int Span
        {
            get {
                return this.FSpan;
            }
            set
            {
                this.FSpan = value;
                this.Changed(ColumnChangeKind.Span);
            }
        }

        /// <summary>
        /// Sums the widths of this column and the columns before it, Span columns in all. For
        /// example, Span 3 with widths 50, 60 and 80 ending at this column gives 190. Once no
        /// earlier column exists the remaining iterations add nothing, and a Span of 0 or less
        /// gives 0.
        /// </summary>
        public int SpanWidth
        {
            get
            {
                int width = 0;
                nxUserColumn prevColumn = this;
                int span = this.Span;
                while (span-- > 0)
                {
                    if (prevColumn != null)
                    {
                        width += prevColumn.Width;
                        prevColumn = prevColumn.PrevColumn;
                    }
                }
                return width;
            }
        }

        /// <summary>
        /// Spans below 1 are treated as 1, so only a Span of 2 or more counts as spanned.
        /// </summary>
        public bool Spanned
        {
            get {
                return (Math.Max(1, this.Span) > 1);
            }
        }
        /// <summary>
        /// Wrap changes repaint through Refresh.
        /// </summary>
        [DefaultValue(typeof(nxWrapKind), "Ellipsis")]
        public nxWrapKind WrapKind
        {
            get {
                return this.FWrapKind;
            }
            set
            {
                this.FWrapKind = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Defaults to string. Subclasses override it, and it drives CheckValueType, ColumnStyle
        /// and the Currency branch of formatting.
        /// </summary>
        public virtual Type ValueType
        {
            get {
                return typeof(string);
            }
        }

        [Browsable(false)]
        public InxColumnView View
        {
            get {
                return this.FView;
            }
        }

        [Browsable(false)]
        public virtual bool Virtual
        {
            get {
                return false;
            }
        }

        /// <summary>
        /// Assigning the current value does nothing. On a real change VisibleChanged fires before
        /// the grid is notified.
        /// </summary>
        [Description("Show or Hide a Column"), DefaultValue(true)]
        public bool Visible
        {
            get {
                return this.FVisible;
            }
            set
            {
                bool fVisible = this.FVisible;
                this.FVisible = value;
                if (fVisible != value)
                {
                    this.DoVisibleChanged();
                    this.Changed(ColumnChangeKind.Visibility);
                }
            }
        }

        public int VisibleIndex
        {
            get {
                return this.FVisibleIndex;
            }
        }

        /// <summary>
        /// Values below 1 are raised to 1, so -5 stores 1. The width-changed notice fires only when
        /// the stored width actually differs.
        /// </summary>
        [Description("Set Column Width"), DefaultValue(80)]
        public int Width
        {
            get {
                return this.FWidth;
            }
            set
            {
                int fWidth = this.FWidth;
                this.FWidth = Math.Max(value, 1);
                this.OnWidthChanged(fWidth, this.FWidth);
            }
        }
    }
}
