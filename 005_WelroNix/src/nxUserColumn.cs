/*
 * Represents one grid column: it keeps the column's display, editing, sorting, filtering and
 * layout settings, turns cell values into text, paints the header caption and sort arrow, and
 * saves and loads its settings as XML. Setters that affect geometry call Changed, which has the
 * column's nxColumnLayout (FLocation) update sizes and the column collection recompute locations.
 * Purely visual setters call OnChanged, which repaints unless the change is a behaviour change.
 * FLocation is null until UpdateColumn gives the column a layout; Changed, Refresh and the
 * Position setter check for that, but Columns, GridControl and the Span setter read through it
 * directly and need the column placed first. ReadXmlAsAttribute assigns through the public
 * setters, so loading runs the same relayout and repaint steps as code that sets the properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;

using WelroNix.NorsaLia;

namespace WelroNix
{
    /// <summary>
    /// Kept out of the designer toolbox and off the component tray; columns are created through
    /// code or the collection editor.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class nxUserColumn : nxCollectionItem<nxUserColumn, InxGridControl>, InxColumn
    {
        /// <summary>
        /// Starting value of FWidth when no width is given to the constructor; WriteXmlAsAttribute
        /// also passes 80 as the default it compares Width against.
        /// </summary>
        const int DefaultColumnWidth = 80;

        /// <summary>
        /// Raised by DoVisibleChanged from the Visible setter, after the layout has been updated
        /// and before the collection recomputes visible indexes.
        /// </summary>
        [Category("Appearance")]
        public event nxVisibleChangedEvent VisibleChanged;
        /// <summary>
        /// Raised by DoCellValueChanged with the cell's event arguments.
        /// </summary>
        public event CellChangedEvent CellValueChanged;
        /// <summary>
        /// Raised by OnFilteringChange, which DoFilterDataSorted calls before asking the grid to
        /// filter again.
        /// </summary>
        public event EventHandler FilteringChange;

        // Fields
        object FEmptyValue;
        /// <summary>
        /// Created on first read of InplaceEdit through the virtual CreateInplaceEdit; BeginEdit
        /// replaces it with the editor it is given.
        /// </summary>
        InxInplaceEdit FInplaceEdit;
        /// <summary>
        /// Set to a new nxInsertCell by the constructor, so it is not null unless InsertCell is
        /// later assigned null.
        /// </summary>
        InxCell FInsertCell;
        /// <summary>
        /// The column's slot in the grid layout, assigned only by UpdateColumn; null while the
        /// column is in no grid, and then Columns, GridControl, LastSpanned, NextColumn,
        /// PrevColumn, ParentColumn, SpanWidth, Spanned and GetClientRectangle throw
        /// NullReferenceException.
        /// </summary>
        nxColumnLayout FLocation;
        /// <summary>
        /// Set to 2 px left and right and 1 px top and bottom by the constructor; only
        /// GetClientRectangle applies it.
        /// </summary>
        Padding FPadding;
        /// <summary>
        /// Built by the virtual CreateView in the constructor and linked back to this column; Value
        /// and IsValidKey delegate to it.
        /// </summary>
        InxColumnView FView;
        /// <summary>
        /// Backing field of DefaultValue; being protected, derived columns can read or set it
        /// without going through the property.
        /// </summary>
        protected object FDefaultValue;
        /// <summary>
        /// The constructor creates the footer and the header below and sets their Column to this
        /// column.
        /// </summary>
        nxColumnFooter FFooter;
        nxColumnHeader FHeader;

        /// <summary>
        /// The column's display position. The Position setter writes it directly only while the
        /// column has no location; GetName, ProtectedCachedIndex and WriteXmlAsAttribute read it.
        /// </summary>
        internal int FPosition = 0;
        /// <summary>
        /// Starts at -1 and nothing in this class changes it; internal access lets other types in
        /// the assembly set it, and VisibleIndex exposes it read-only.
        /// </summary>
        internal int FVisibleIndex = -1;

        // Properties
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment Alignment { get{return FAlignment;}
            set {
                // Comparing first means assigning the current value causes no relayout or repaint.
                if (FAlignment != value) {
                    FAlignment = value;
                    // All runs the layout size update, recomputes every column's location and
                    // repaints the whole column.
                    Changed(ColumnChangeKind.All);
                }
            } }
        ContentAlignment FAlignment = ContentAlignment.MiddleLeft;

        [DefaultValue(true)]
        public bool AutoSelect{get{return FAutoSelect;}
            // A behaviour change: OnChanged skips the repaint for this kind.
            set { if (FAutoSelect != value) { FAutoSelect = value; OnChanged(nxChangeKind.Behavior); } } }
        bool FAutoSelect = true;

        [DefaultValue(false)]
        public bool AutoSize {get{return FAutoSize;}set{try { FAutoSize=value; } catch { throw; } } }
        bool FAutoSize = false;

        [DefaultValue(typeof(Color), "System.Drawing.SystemColors.Window")]
        public Color BackColor {
            get{return FBackColor;}
            // An appearance change repaints the column without recomputing the layout.
            set { if (FBackColor != value) { FBackColor = value; OnChanged(nxChangeKind.Appearance); } } }

        Color FBackColor = SystemColors.Window;

        [Browsable(false)]
        public virtual nxColumnStyle ColumnStyle { get { return nxColumnStyle.Default; } }

        /// <summary>
        /// GetName falls back to "Column " plus the position when this is null or empty; Name reads
        /// it as empty instead of null.
        /// </summary>
        public string ColumnName {get{return FColumnName;}set{try { FColumnName=value; } catch { throw; } } }
        string FColumnName;

        [Browsable(false)]
        public nxColumns Columns { get { return FLocation.Columns; } }

        [Browsable(false)]
        public InxGridControl GridControl { get { return FLocation.GridControl; } }

        /// <summary>
        /// Internal only, and neither XML method reads or writes it.
        /// </summary>
        internal string DbFieldName { get { return FDbFieldName; } set { FDbFieldName = value; } }
        string FDbFieldName;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DefaultValue {get{return FDefaultValue;}set{try { FDefaultValue=value; } catch { throw; } } }

        [DefaultValue(nxColumnFormatType.Default), Description("Either use the Column defined format or String.Format() with the FormatMask")]
        public nxColumnFormatType FormatType {get{return FFormatType;}set{try { FFormatType=value; } catch { throw; } } }
        nxColumnFormatType FFormatType;

        [Description("The format mask for String.Format with out without the index ({index[,alignment][:formatString]}"),
        DefaultValue("")]
        public string FormatMask {get{return FFormatMask;}set{try { FFormatMask=value; } catch { throw; } } }
        string FFormatMask;

        [DefaultValue(80)]
        public int DefaultWidth {get{return FDefaultWidth;}set{try { FDefaultWidth=value; } catch { throw; } } }
        int FDefaultWidth = 80;

        [DefaultValue(nxDrawingOptions.Background | nxDrawingOptions.Content), TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public nxDrawingOptions DrawingOptions {get{return FDrawingOptions;}
            // Section recomputes sizes and column locations but calls no repaint of its own.
            set { if (FDrawingOptions != value) { FDrawingOptions = value; Changed(ColumnChangeKind.Section); } } }
        nxDrawingOptions FDrawingOptions = nxDrawingOptions.Background | nxDrawingOptions.Content;

        [Description("Enable or Disable Column Editing"), DefaultValue(false)]
        public bool Editing {get{return FEditing;}set{try { FEditing=value; } catch { throw; } } }
        bool FEditing;

        [Category("Empty"), DefaultValue("")]
        public string EmptyText {get{return FEmptyText;}set{try { FEmptyText=value; } catch { throw; } } }
        string FEmptyText;

        [Category("Empty"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EmptyValue {get{return FEmptyValue; }set{try { FEmptyValue=value; OnChanged(nxChangeKind.View); } catch { throw; } } }

        [DefaultValue(true), Description("Enable or Disable Column")]
        public bool Enabled {get{return FEnabled;}
            set {
                // A change relayouts the columns; IsEditable also reads Enabled.
                if (FEnabled != value) {
                    FEnabled = value;
                    Changed(ColumnChangeKind.Section);
                }
            }
        }
        bool FEnabled = true;

        [DefaultValue(false)]
        [Category("Filtering"), Description("Show or hide filtering button inside Column's header")]
        public bool FilterButton {get{return FFilterButton;}set{try { FFilterButton=value; } catch { throw;}}}
        bool FFilterButton = false;

        [DefaultValue(false)]
        [Category("Filtering"), Description("Enable or disable filtering of column")]
        public bool FilterEnabled {get{return FFilterEnabled;}set{try { FFilterEnabled=value; } catch { throw;}}}
        bool FFilterEnabled = false;

        /// <summary>
        /// The constructor sets an 8-point Segoe UI font; DoDrawCaption uses this font when the
        /// header has none.
        /// </summary>
        public Font Font {get{return FFont ;}set{try{FFont =value;}catch{throw;}} }
        Font FFont;

        [DefaultValue(typeof(Color), "ControlText")]
        public Color ForeColor {get{return FForeColor;}
            // An appearance change, so only a repaint follows.
            set { if (FForeColor != value) { FForeColor = value; OnChanged(nxChangeKind.Appearance); } } }
        Color FForeColor = SystemColors.WindowText;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnFooter Footer {get{return FFooter;}set{try { FFooter = value; } catch { throw;}}}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public nxColumnHeader Header {
            // ReadXmlAsElement, WriteXmlAsElement and DoDrawCaption all read through this
            // property.
            get { return FHeader; }
            set { try { 
                FHeader = value; 
            } catch { throw; } }
        }

        [DefaultValue(false)]
        public bool HideSelection {
            get { return FHideSelection; }
            // Relayout only, the same as Enabled.
            set { if (FHideSelection != value) { FHideSelection = value; Changed(ColumnChangeKind.Section); } }
        }
        bool FHideSelection = false;

        [Category("Empty"), DefaultValue(false)]
        public bool HideWhenEmpty {get{return FHideWhenEmpty;}set{
            // Only stored and persisted; setting it neither hides the column nor relayouts.
            try { FHideWhenEmpty=value; } catch { throw;}}}
        bool FHideWhenEmpty;

        [DefaultValue(false)]
        public bool IncrementalSearch {get{return FIncrementalSearch;}set{try { FIncrementalSearch=value; } catch { throw;}}}
        bool FIncrementalSearch;

        /// <summary>
        /// GetColumnValue passes it to the grid as the column index for virtual columns;
        /// WriteXmlAsAttribute treats -1 as its default.
        /// </summary>
        public int Index {get{return FIndex ;}set{try{FIndex =value;}catch{throw;}} }
        int FIndex ;

        [DefaultValue("")]
        public string InsertCaption {get{return FInsertCaption;}set{try { FInsertCaption=value; } catch { throw; } } }
        string FInsertCaption;

        [DefaultValue(false)]
        public bool Inserting {
            get { return FInserting; }
            set {
                // IsPaintInsert returns this value, and a change relayouts the columns.
                if (FInserting != value)
                {
                    FInserting = value;
                    Changed(ColumnChangeKind.Section);
                }
            }
        }
        bool FInserting = false;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InxCell InsertCell {get{return FInsertCell;}set{try { FInsertCell=value; } catch { throw; } } }

        /// <summary>
        /// Reading it never returns null unless null was assigned and CreateInplaceEdit returns
        /// null; the first read builds the editor from CreateInplaceEdit.
        /// </summary>
        public InxInplaceEdit InplaceEdit {get{if (FInplaceEdit == null) FInplaceEdit = CreateInplaceEdit(); return FInplaceEdit;}set{try { FInplaceEdit=value; } catch { throw;}}}

        [Browsable(false)]
        public virtual bool IsPaintInsert { get { return Inserting; } }

        [Browsable(false)]
        public nxUserColumn LastSpanned { get { return FLocation.LastSpanned; } }

        /// <summary>
        /// A plain stored offset; Right adds Width to it, and setting it triggers no layout.
        /// </summary>
        [Browsable(false)]
        public int Left { get { return FLeft; } set { FLeft = value; } }
        int FLeft = 0;

        [Browsable(false)]
        public nxColumnLayout Location { get { return FLocation; } }

        [DefaultValue(8)]
        public int MinWidth {
            get { return FMinWidth; }
            set {
                try{
                // Width clamps new values up to this minimum, but a larger minimum does not widen
                // a column that is already narrower.
                if (FMinWidth != value) {
                    FMinWidth = value;
                    Changed(ColumnChangeKind.Section);
                }
                }
                catch (Exception err) {

                    // A failure from the relayout is rethrown as a plain Exception carrying only
                    // the message, so callers see neither its original type nor its stack trace.
                    throw new Exception(err.Message);
                }
            }
        }
        /// <summary>
        /// Starts at 0, so until MinWidth is set the Width setter only keeps widths from going
        /// below zero.
        /// </summary>
        int FMinWidth = 0;

        [Browsable(false)]
        public nxUserColumn NextColumn { get { return FLocation.NextColumn; } }

        /// <summary>
        /// The padding of Column Client's area.
        /// Header and Footer's content drawing location do not include this padding because header and footer have their own padding
        /// </summary>
        public Padding Padding { get { return FPadding; } set { try { FPadding = value; } catch { throw; } } }

        [Browsable(false)]
        public InxColumn ParentColumn {get{return FLocation.ParentColumn;}}

        [Description("Set Column Position")]
        public int Position {
            // GetName, ProtectedCachedIndex and WriteXmlAsAttribute read the same field.
            get {return FPosition;} 
            // A column in no grid yet keeps the position; in a grid the location moves it there.
            set { if (FLocation == null) FPosition = value; else FLocation.Move(this, value); } }

        [Browsable(false)]
        public nxUserColumn PrevColumn { get { return FLocation.PrevColumn; } }

        [DefaultValue(true)]
        public bool Resizeable {
            get { return FResizeable; }
            set {
                // Turning it off only relayouts the columns; turning it on also has the collection
                // recompute visible indexes.
                if (FResizeable != value) {
                    FResizeable = value;
                    Changed(ColumnChangeKind.Section);
                    // Columns is read through the location without a check, so this needs the
                    // column in a grid even though Changed returned early without one.
                    if (value) Columns.DoVisibleIndexChanged(); 
                }
            }
        }
        bool FResizeable = true;

        [DefaultValue(false)]
        public bool Search {
            get { return FSearch; }
            // A behaviour change, so nothing is repainted.
            set { if (FSearch != value) { FSearch = value; OnChanged(nxChangeKind.Behavior); } }
        }
        bool FSearch = false;

        [DefaultValue(true)]
        public bool Selectable {
            get { return FSelectable; }
            // A behaviour change like Search; no repaint follows.
            set { if (FSelectable != value) { FSelectable = value; OnChanged(nxChangeKind.Behavior); } }
        }
        bool FSelectable = true;

        [DefaultValue(true)]
        public bool ShowTextFitToolTip {get{return FShowTextFitToolTip;}
            // Handled as All: relayout and full repaint.
            set { if (FShowTextFitToolTip != value) { FShowTextFitToolTip = value; Changed(ColumnChangeKind.All); } } }
        bool FShowTextFitToolTip = true;

        [Browsable(false)]
        public InxSimpleProperties SimpleProperties {get{return FSimpleProperties;}set{try { FSimpleProperties=value; } catch { throw;}}}
        InxSimpleProperties FSimpleProperties;

        [DefaultValue(true)]
        public bool Sortable {get{return FSortable;}
            set {
                // A change only calls OnChanged with Behavior, so nothing repaints;
                // ProtectedAutoSort returns this value.
                if (FSortable != value) {
                    FSortable = value;
                    OnChanged(nxChangeKind.Behavior);
                }
            }
        }
        bool FSortable = true;

        [DefaultValue(false)]
        public bool Sorted {
            get { return FSorted; }
            // Repaints so the header's sort arrow follows; Sorting reads this together with
            // SortKind.
            set { if (FSorted != value) { FSorted = value; OnChanged(nxChangeKind.Appearance); } }
        }
        bool FSorted = false;

        [DefaultValue(nxSortKind.Ascending)]
        public nxSortKind SortKind {get{return FSortKind;}
            // ReverseSortKind assigns through this setter, so flipping the order also repaints.
            set { if(FSortKind!=value){FSortKind=value; OnChanged(nxChangeKind.Appearance);} } }
        nxSortKind FSortKind=nxSortKind.Ascending;

        [DefaultValue(1)]
        public int Span {
            get { return FSpan; }
            set {
                // Zero is silently ignored; any other value, negative included, is stored.
                if (FSpan != value){
                    if (value == 0) return;
                    FSpan = value;
                    // The span is applied through the location without a null check, so changing
                    // it needs the column to be in a grid.
                    FLocation.Columns.UpdateColumnsLocations();
                    // Example: going from Span 1 to 2 recomputes every column's location, then
                    // repaints the whole column.
                    OnChanged(nxChangeKind.All);
                }
            }
        }
        int FSpan = 1;

        /// <summary>
        /// Read through the location, which computes the spanned width.
        /// </summary>
        public int SpanWidth { get { return FLocation.SpanWidth; } }

        /// <summary>
        /// Read through the location, so it needs the column to be in a grid.
        /// </summary>
        public bool Spanned { get { return FLocation.Spanned; } }

        [DefaultValue(nxWrapKind.Ellipsis)]
        public nxWrapKind WrapKind {get{return FWrapKind;}
            // Style recomputes locations and then repaints; the Format property also reads this
            // value.
            set { if (FWrapKind != value) { FWrapKind = value; Changed(ColumnChangeKind.Style); } } }
        nxWrapKind FWrapKind = nxWrapKind.Ellipsis;

        /// <summary>
        /// Whether the grid is repainted as soon as a cell of the column is set.
        /// </summary>
        [DefaultValue(false)]
        public bool UpdateImmediate {get{return FUpdateImmediate;}set{FUpdateImmediate=value;}}
        bool FUpdateImmediate;

        /// <summary>
        /// CheckValueType compares against this; derived columns return their own type.
        /// </summary>
        public virtual Type ValueType { get { return typeof(object); } }

        [Browsable(false)]
        public InxColumnView View { get { return FView; } }

        [Browsable(false)]
        public virtual bool Virtual { get { return false; } }

        [DefaultValue(true), Description("Show or Hide a Column")]
        public bool Visible {get{return FVisible;}
            set {
                // Order: relayout first, then VisibleChanged, then the collection recomputes
                // visible indexes, which reads Columns through the location and so needs the
                // column in a grid.
                if (FVisible != value) {
                    FVisible = value;
                    Changed(ColumnChangeKind.Section);
                    DoVisibleChanged();
                    Columns.DoVisibleIndexChanged();
                }
            }
        }
        bool FVisible = true;

        /// <summary>
        /// -1 unless code outside this class has set FVisibleIndex.
        /// </summary>
        public int VisibleIndex { get { return FVisibleIndex; } }

        [DefaultValue(80), Description("Set Column Width")]
        public int Width {get{return FWidth;}
            set {
                // The check is against the requested value before clamping: with MinWidth 8 and
                // width already 8, setting 5 still calls OnWidthChanged with 8 and 8.
                if (FWidth != value) {
                    int oldWidth = FWidth;
                    // Example: MinWidth 30 and a requested 20 store 30; a requested 100 is stored
                    // as is.
                    FWidth = value > FMinWidth ? value : FMinWidth;
                    OnWidthChanged(oldWidth, FWidth);
                }
            }
        }
        /// <summary>
        /// Set directly here and in the two-argument constructor, so it bypasses the MinWidth
        /// clamp.
        /// </summary>
        int FWidth = DefaultColumnWidth;

        // Methods
        public nxUserColumn() {
            // FLocation is still null throughout construction, so any Changed call reached from
            // here returns at once.
            FHeader = new nxColumnHeader();
            FHeader.Column = this;
            FFooter = new nxColumnFooter();
            FFooter.Column = this;
            FPadding = new Padding(2, 1, 2, 1);
            FInsertCell = new nxInsertCell();
            
            // Assigned through the property, which only stores it.
            Font = new Font("Segoe UI", 8, FontStyle.Regular);
            // CreateView is virtual and called from the constructor, so an override runs before
            // the derived class's constructor body.
            FView = CreateView();
            FView.Column = this;
            // Assigned through the property; the properties object receives this column.
            SimpleProperties = new nxSimpleUserProperties(this);
        }

        public nxUserColumn(string header) : this(){
            // Stores the caption straight into the header the parameterless constructor created.
            FHeader.Text=header;
        }
        public nxUserColumn(string header, int width) : this(header) {
            // Writes the field directly, so neither the MinWidth clamp nor OnWidthChanged runs.
            FWidth = width;
        }
        public virtual void BeginEdit(InxInplaceEdit edit) {
            try {
                // Goes through the InplaceEdit setter; passing null makes the next read create a
                // default editor.
                InplaceEdit = edit;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Without a location it returns at once. Otherwise the layout always updates sizes first,
        /// then Style and All recompute column locations and repaint, while Section and Location
        /// only recompute locations.
        /// </summary>
        protected void Changed(ColumnChangeKind Kind) {
            try {
                // A column in no grid yet (designer code sets it up before adding it) has nothing
                // to lay out.
                if (Location == null) return;
                Location.UpdateSizes();
                switch (Kind) {
                    case ColumnChangeKind.All:
                        // Only All checks Columns for null; the other kinds dereference it
                        // directly.
                        if (Columns != null) {
                            Columns.UpdateColumnsLocations();
                            OnChanged(nxChangeKind.All);
                        }
                        break;
                    case ColumnChangeKind.Style:
                        Columns.UpdateColumnsLocations();
                        OnChanged(nxChangeKind.Style);
                        break;
                    case ColumnChangeKind.Section:
                        Columns.UpdateColumnsLocations();                        
                        break;
                    case ColumnChangeKind.Location:
                        Columns.UpdateColumnsLocations();
                        break;
                }
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// The default editor is a text box; derived columns override this for other editors.
        /// </summary>
        public virtual InxInplaceEdit CreateInplaceEdit() {
            try {
                return new nxTextBox();
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Called once from the constructor; the base returns nxColumnView.
        /// </summary>
        public virtual InxColumnView CreateView() {
            try {
                return new nxColumnView();
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Forwards the cell's state change to the grid only for virtual columns, so on the base
        /// column it does nothing.
        /// </summary>
        internal void DoRowChanged(object sender, nxCellEventArgs e) {
            try {
                if (Virtual) GridControl.OnCellStateChanged(e);
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Picks the bounds that match the area; padding is applied only when the chosen rectangle
        /// equals ClientBounds, so header, body and footer bounds are returned unpadded unless they
        /// equal the client bounds.
        /// </summary>
        public virtual Rectangle GetClientRectangle(nxColumnArea area) {
            try {
                Rectangle R;
                switch (area) {
                    case nxColumnArea.Header:
                        R = FLocation.HeaderBounds;
                        break;
                    case nxColumnArea.Body:
                        R = FLocation.CellBounds;
                        break;
                    case nxColumnArea.Footer:
                        R = FLocation.FooterBounds;
                        break;
                    default:
                        R = FLocation.ClientBounds;
                        break;
                }
                // Example: ClientBounds (0, 0, 80, 20) with padding 2, 1, 2, 1 becomes (2, 1, 76,
                // 18).
                if (R == FLocation.ClientBounds) {
                    R.X += Padding.Left;
                    R.Y += Padding.Top;
                    R.Height -= Padding.Top + Padding.Bottom;
                    R.Width -= Padding.Left + Padding.Right;
                }
                return R;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// The hint is the same text the cell shows; derived columns override it to differ.
        /// </summary>
        public virtual string GetHintText(object value) {
            try {
                return GetDisplayText(value);
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Example: no ColumnName and FPosition 3 give "Column 3".
        /// </summary>
        internal string GetName() {
            try {
                return !string.IsNullOrEmpty(ColumnName) ? ColumnName : "Column " + FPosition;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Derived columns decide interactivity by overriding ColumnStyle or this method.
        /// </summary>
        public virtual bool IsInteractive() {
            try {
                return ColumnStyle == nxColumnStyle.Interactive;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// The view decides which typed keys the column accepts.
        /// </summary>
        public virtual bool IsValidKey(char Key) { return FView.IsValidKey(Key); }

        /// <summary>
        /// Changed first updates the layout and returns early when there is no location. Then
        /// scroll bars are updated, and the grid's parent is laid out again only when the column
        /// grew, sits in the header area and the grid has a parent.
        /// </summary>
        private void OnWidthChanged(int oldWidth, int Width) {
            try {
                Changed(ColumnChangeKind.All);
                if (FLocation == null) return;
                FLocation.GridControl.UpdateScrollBars();
                if (oldWidth < Width && FLocation.Area == nxColumnArea.Header && GridControl.Parent != null) GridControl.Parent.PerformLayout();
            }
            catch {
                throw;
            }

        }
        /// <summary>
        /// Shorthand for redrawing every area of the column.
        /// </summary>
        public void Refresh() {
            try {
                Refresh(nxColumnArea.All);
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// With no location there is nothing to redraw, so the call is a no-op.
        /// </summary>
        public virtual void Refresh(nxColumnArea area) {
            try {
                if (FLocation != null) FLocation.Refresh(area);
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Raises VisibleChanged with empty arguments when any handler is attached.
        /// </summary>
        protected void DoVisibleChanged() { 
            if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Any SortKind other than Ascending becomes Ascending; Ascending becomes Descending.
        /// </summary>
        public void ReverseSortKind() {
            try {
                SortKind = SortKind == nxSortKind.Ascending ? nxSortKind.Descending : nxSortKind.Ascending;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Moving to another layout frees the old one and sizes the new one; passing the current
        /// layout does nothing, and null frees the old layout and detaches the column.
        /// </summary>
        internal void UpdateColumn(nxColumnLayout Location) {
            try {
                if (FLocation != Location) {
                    if (FLocation != null) FLocation.Free();
                    FLocation = Location;
                    if (FLocation != null) FLocation.UpdateSizes();
                }
            }
            catch {
                throw;
            }
        }
        
        /// <summary>
        /// Requires an exact type match, so a value of a derived type fails; a null value throws
        /// NullReferenceException.
        /// </summary>
        public virtual bool CheckValueType(object value) { return value.GetType()==ValueType; }
        /// <summary>
        /// For a virtual column the grid supplies the value, given the column Index, the cell's row
        /// (Location.Y) and the cell's stored value; other columns return null.
        /// </summary>
        public virtual object GetColumnValue(InxCell cell) {
            try {
                if (Virtual) return GridControl.OnGetCellValue(Index, cell.Location.Y, cell.Value);
                return null;
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Rewrites a format mask before string.Format. The first loop strips ':' and ',' segments,
        /// but only while the first one found is past index 0. Example: "{0:N2}" becomes "{0N2}",
        /// because the colon at index 2 is removed and no separator follows.
        /// </summary>
        string ExpandFormatMask(string mask) {
            try {
                int N = 0;
                int EndPos;
                char[] Magic = new char[] { ':', ',' };
                int StartPos = mask.IndexOfAny(Magic, 0);
                while (StartPos > 0) {
                    if (mask[StartPos] == ',') {
                        EndPos = mask.IndexOfAny(Magic, StartPos + 1);
                        mask = mask.Remove(StartPos, EndPos - StartPos);
                        StartPos = EndPos;
                    }
                    else {
                        mask = mask.Remove(StartPos, 1);
                        StartPos = mask.IndexOfAny(Magic, StartPos);
                    }
                }
                // Then '^' or '#' followed by one digit d, or failing those '$' and a digit, is
                // replaced with the active view's GetCellDisplayText, given d as both arguments.
                // Numeric text is inserted, non-numeric text from a '^' or '#' marker empties the
                // mask, and a marker not followed by a digit throws.
                while (mask.Length > 0) {
                    int Pos = mask.IndexOf('^');
                    bool Thousand = Pos != -1;
                    int M = Pos;
                    if (!Thousand) Pos = mask.IndexOf('#');
                    if (Pos != -1) {
                        int val =int.Parse(mask.Substring(Pos + 1, 1));
                        string text = GridControl.ActiveView.GetCellDisplayText(val, val);
                        if (int.TryParse(text, out val))
                            mask = mask.Insert(M == -1 ? Pos - 1 : M - 1, val.ToString());
                        else mask="";
                        mask = mask.Remove(Pos, 2);
                    }
                    else {
                        int Pos1 = mask.IndexOf('$');
                        if (Pos1 != -1) {
                            int val = int.Parse(mask.Substring(Pos1 + 1, 1));
                            string text = GridControl.ActiveView.GetCellDisplayText(val, val);
                            string s = text;
                            mask = mask.Insert(Pos1 - 1, s);
                            mask = mask.Remove(Pos1, 2);
                        }
                        else break;
                    }
                }
                return mask;
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// The value is passed as format argument 0. Example: mask "{0}" with no markers and value
        /// 5 gives "5".
        /// </summary>
        string GetFormattedText(object value) {
            try {
                return string.Format(ExpandFormatMask(FormatMask), value);
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Format uses the mask; any other format type gives "" for null and the value's ToString
        /// text otherwise.
        /// </summary>
        public virtual string GetDisplayText(object value) {
            try {
                return (FormatType == nxColumnFormatType.Format) ? GetFormattedText(value) : ((value == null) ? "" : value.ToString());
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// All three must hold, so a hidden or disabled column is not editable even with Editing
        /// on.
        /// </summary>
        public bool IsEditable() {
            try {
                return Editing && Visible && Enabled;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Without an EmptyValue nothing counts as empty. The comparison uses EmptyValue.Equals, so
        /// a boxed int 0 matches 0 but not 0L.
        /// </summary>
        public bool IsEmpty(object value) {
            try {
                return EmptyValue != null ? EmptyValue.Equals(value) : false;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// The base column matches no filter; derived columns override this.
        /// </summary>
        public virtual bool IsMatchFilter(object value) {
            try {
                return false;
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Raises FilteringChange with new empty arguments when any handler is attached.
        /// </summary>
        public virtual void OnFilteringChange() {
            try {
                if (FilteringChange != null) FilteringChange.Invoke(this, new EventArgs());
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Each attribute name is paired with a delegate that assigns through the public setter, so
        /// the setters' relayout and repaint run while loading. Width is read before MinWidth, so
        /// it is clamped against the minimum in force before loading; MinWidth is assigned twice,
        /// and Position moves the column when it already has a location.
        /// </summary>
        public virtual void ReadXmlAsAttribute(XmlReader reader)
        {
            try{
                VariantPropReader read = new VariantPropReader(this);
                read.Do(reader, "Name", delegate(VariantPropReader sender, XmlReader reader1) { ColumnName =  sender.ReadString(reader1); });
                read.Do(reader, "Index", delegate(VariantPropReader sender, XmlReader reader1) { Index = sender.ReadInteger(reader1); });
                read.Do(reader, "Position", delegate(VariantPropReader sender, XmlReader reader1){Position = sender.ReadInteger(reader1);});
                read.Do(reader, "Width", delegate(VariantPropReader sender, XmlReader reader1){Width = sender.ReadInteger(reader1);});
                read.Do(reader, "Visible", delegate(VariantPropReader sender, XmlReader reader1){Visible = sender.ReadBoolean(reader1);});
                read.Do(reader, "Span", delegate(VariantPropReader sender, XmlReader reader1){Span = sender.ReadInteger(reader1);});
                read.Do(reader, "MinWidth", delegate(VariantPropReader sender, XmlReader reader1){MinWidth = sender.ReadInteger(reader1);});
                read.Do(reader, "Sorted", delegate(VariantPropReader sender, XmlReader reader1){Sorted = sender.ReadBoolean(reader1);});
                read.Do(reader, "Alignment", delegate(VariantPropReader sender, XmlReader reader1){Alignment=sender.ReadContentAlignment(reader1);});
                read.Do(reader, "AutoSize", delegate(VariantPropReader sender, XmlReader reader1){AutoSize=sender.ReadBoolean(reader1);});
                read.Do(reader, "AutoSelect", delegate(VariantPropReader sender, XmlReader reader1){AutoSelect=sender.ReadBoolean(reader1);});
                read.Do(reader, "BackColor", delegate(VariantPropReader sender, XmlReader reader1){BackColor=sender.ReadColor(reader1);});
                // DefaultValue and EmptyValue come back in the type of the column's own ones.
                read.Do(reader, "DefaultValue", delegate(VariantPropReader sender, XmlReader reader1){DefaultValue=sender.ReadVariant(reader1, DefaultValue);});
                read.Do(reader, "FormatType", delegate(VariantPropReader sender, XmlReader reader1){FormatType=sender.ReadColumnFormatType(reader1);});
                read.Do(reader, "FormatMask", delegate(VariantPropReader sender, XmlReader reader1){FormatMask=sender.ReadString(reader1);});
                read.Do(reader, "DefaultWidth", delegate(VariantPropReader sender, XmlReader reader1){DefaultWidth=sender.ReadInteger(reader1);});
                read.Do(reader, "DrawingOptions", delegate(VariantPropReader sender, XmlReader reader1){DrawingOptions=sender.ReadDrawingOptions(reader1);});
                read.Do(reader, "Editing", delegate(VariantPropReader sender, XmlReader reader1){Editing=sender.ReadBoolean(reader1);});
                read.Do(reader, "EmptyText", delegate(VariantPropReader sender, XmlReader reader1){EmptyText=sender.ReadString(reader1);});
                read.Do(reader, "EmptyValue", delegate(VariantPropReader sender, XmlReader reader1){EmptyValue=sender.ReadVariant(reader1, EmptyValue);});
                read.Do(reader, "Enabled", delegate(VariantPropReader sender, XmlReader reader1){Enabled=sender.ReadBoolean(reader1);});
                read.Do(reader, "FilterButton", delegate(VariantPropReader sender, XmlReader reader1){FilterButton=sender.ReadBoolean(reader1);});
                read.Do(reader, "FilterEnabled", delegate(VariantPropReader sender, XmlReader reader1){FilterEnabled=sender.ReadBoolean(reader1);});
                read.Do(reader, "Font", delegate(VariantPropReader sender, XmlReader reader1){Font=sender.ReadFont(reader1);});
                read.Do(reader, "ForeColor", delegate(VariantPropReader sender, XmlReader reader1){ForeColor=sender.ReadColor(reader1);});
                read.Do(reader, "HideSelection", delegate(VariantPropReader sender, XmlReader reader1){HideSelection=sender.ReadBoolean(reader1);});
                read.Do(reader, "HideWhenEmpty", delegate(VariantPropReader sender, XmlReader reader1){HideWhenEmpty=sender.ReadBoolean(reader1);});
                read.Do(reader, "IncrementalSearch", delegate(VariantPropReader sender, XmlReader reader1){IncrementalSearch=sender.ReadBoolean(reader1);});
                read.Do(reader, "InsertCaption", delegate(VariantPropReader sender, XmlReader reader1){InsertCaption=sender.ReadString(reader1);});
                read.Do(reader, "Inserting", delegate(VariantPropReader sender, XmlReader reader1){Inserting=sender.ReadBoolean(reader1);});
                read.Do(reader, "Left", delegate(VariantPropReader sender, XmlReader reader1){Left=sender.ReadInteger(reader1);});
                read.Do(reader, "MinWidth", delegate(VariantPropReader sender, XmlReader reader1){MinWidth=sender.ReadInteger(reader1);});
                read.Do(reader, "Resizeable", delegate(VariantPropReader sender, XmlReader reader1){Resizeable=sender.ReadBoolean(reader1);});
                read.Do(reader, "Search", delegate(VariantPropReader sender, XmlReader reader1){Search=sender.ReadBoolean(reader1);});
                read.Do(reader, "Selectable", delegate(VariantPropReader sender, XmlReader reader1){Selectable=sender.ReadBoolean(reader1);});
                read.Do(reader, "ShowTextFitToolTip", delegate(VariantPropReader sender, XmlReader reader1){ShowTextFitToolTip =sender.ReadBoolean(reader1);});
                read.Do(reader, "Sortable", delegate(VariantPropReader sender, XmlReader reader1){Sortable=sender.ReadBoolean(reader1);});
                read.Do(reader, "SortKind", delegate(VariantPropReader sender, XmlReader reader1){SortKind=sender.ReadSortKind(reader1);});
                read.Do(reader, "WrapKind", delegate(VariantPropReader sender, XmlReader reader1){WrapKind=sender.ReadWrapKind(reader1);});
            }
            catch{throw;}
        }
        /// <summary>
        /// The header and footer read their own elements through their ReadXmlAsElement.
        /// </summary>
        public virtual void ReadXmlAsElement(XmlReader reader) { 
            try {
                VariantPropReader read = new VariantPropReader(this);
                read.Do(reader, "Header", delegate(VariantPropReader sender, XmlReader reader1) { Header.ReadXmlAsElement(reader1); });
                read.Do(reader, "Footer", delegate(VariantPropReader sender, XmlReader reader1) { Footer.ReadXmlAsElement(reader1); });
            }
            catch {
                throw;
            }
        }
        /// <summary>
        /// Each property goes to the writer with its name, its current value, a default where one
        /// is given, and a delegate that writes it as an attribute, an enum, a colour, a font or a
        /// variant. The names match those ReadXmlAsAttribute reads.
        /// </summary>
        public virtual void WriteXmlAsAttribute(XmlWriter writer) { 
            try{
                VariantPropWriter write = new VariantPropWriter(writer);
                write.Optional("Name", ColumnName, delegate(VariantPropWriter sender, XmlWriter writer1, string name, string val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Index", Index, -1, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val); });
                write.Optional("Position", FPosition, 0, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val); });
                write.Optional("Width", Width, 80, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Visible", Visible, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Span", Span, 1, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("MinWidth", MinWidth, 8, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Sorted", Sorted, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Alignment", Alignment, ContentAlignment.MiddleLeft, delegate(VariantPropWriter sender, XmlWriter writer1, string name, ContentAlignment val) { sender.WriteEnum(writer1, name, val);});
                write.Optional("AutoSize", AutoSize, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("AutoSelect", AutoSelect, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("BackColor", BackColor, SystemColors.Window, delegate(VariantPropWriter sender, XmlWriter writer1, string name, Color val) { sender.WriteColor(writer1, name, val);  });
                write.Optional("DefaultValue", DefaultValue, null, delegate(VariantPropWriter sender, XmlWriter writer1, string name, object val) { sender.WriteVariant(writer1, name, val); });
                write.Optional("FormatType", FormatType, nxColumnFormatType.Default, delegate(VariantPropWriter sender, XmlWriter writer1, string name, nxColumnFormatType val) { sender.WriteEnum(writer1, name, val); });
                write.Optional("FormatMask", FormatMask, delegate(VariantPropWriter sender, XmlWriter writer1, string name, string val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("DefaultWidth", DefaultWidth, 80, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val); });
                write.Optional("DrawingOptions", (int)DrawingOptions, 3, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Editing", Editing, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("EmptyText", EmptyText, delegate(VariantPropWriter sender, XmlWriter writer1, string name, string val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("EmptyValue", EmptyValue, null, delegate(VariantPropWriter sender, XmlWriter writer1, string name, object val) { sender.WriteVariant(writer1, name, val); });
                write.Optional("Enabled", Enabled, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("FilterButton", FilterButton, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("FilterEnabled", FilterEnabled, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Font", Font, this.Font, delegate(VariantPropWriter sender, XmlWriter writer1, string name, Font val) { sender.WriteFont(writer1, name, val); });
                write.Optional("ForeColor", ForeColor, SystemColors.WindowText, delegate(VariantPropWriter sender, XmlWriter writer1, string name, Color val) { sender.WriteColor(writer1, name, val); });
                write.Optional("HideSelection", HideSelection, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("HideWhenEmpty", HideWhenEmpty, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("IncrementalSearch", IncrementalSearch, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("InsertCaption", InsertCaption, delegate(VariantPropWriter sender, XmlWriter writer1, string name, string val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Inserting", Inserting, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Left", Left, 0, delegate(VariantPropWriter sender, XmlWriter writer1, string name, int val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Resizeable", Resizeable, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Search", Search, false, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Selectable", Selectable, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("ShowTextFitToolTip", ShowTextFitToolTip, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("Sortable", Sortable, true, delegate(VariantPropWriter sender, XmlWriter writer1, string name, bool val) { sender.WriteAttributeString(writer1, name, val);});
                write.Optional("SortKind", SortKind, nxSortKind.Ascending, delegate(VariantPropWriter sender, XmlWriter writer1, string name, nxSortKind val) { sender.WriteEnum(writer1, name, val); });
                write.Optional("WrapKind", WrapKind, nxWrapKind.Ellipsis, delegate(VariantPropWriter sender, XmlWriter writer1, string name, nxWrapKind val) { sender.WriteEnum(writer1, name, val); });
            }
            catch{throw;}
        }
        /// <summary>
        /// Writes the header's text, colours, font and wrap kind under their own names; the footer
        /// is not written here.
        /// </summary>
        public virtual void WriteXmlAsElement(XmlWriter writer) {
            try {
                VariantPropWriter write = new VariantPropWriter(writer);
                write.Optional("Text", Header.Text, delegate(VariantPropWriter sender, XmlWriter writer1, string name, string val) { sender.WriteAttributeString(writer1, name, val); });
                write.Optional("BackColor", Header.BackColor, SystemColors.Window,
                    delegate(VariantPropWriter sender, XmlWriter writer1, string name, Color val) {
                        sender.WriteColor(writer1, name, val);
                    });
                write.Optional("Font", Header.Font, SystemFonts.DefaultFont,
                    delegate(VariantPropWriter sender, XmlWriter writer1, string name, Font val) {
                        sender.WriteFont(writer1, name, val);
                    });
                write.Optional("ForeColor", Header.ForeColor, SystemColors.WindowText,
                    delegate(VariantPropWriter sender, XmlWriter writer1, string name, Color val)
                    {
                        sender.WriteColor(writer1, name, val);
                    });
                write.Optional("WrapKind", Header.WrapKind, nxWrapKind.WordWrap,
                    delegate(VariantPropWriter sender, XmlWriter writer1, string name, nxWrapKind val) {
                        sender.WriteEnum(writer1, name, val); 
                    });
            }
            catch{throw;}
        }

        // What the grid's collections, views and painters read of a column.

        static int FLastID = 0;
        /// <summary>
        /// Interlocked.Increment on the shared static counter gives each column a distinct number
        /// even when columns are built on several threads; the first column gets 1.
        /// </summary>
        readonly int FID = System.Threading.Interlocked.Increment(ref FLastID);
        int FParentID = -1;
        /// <summary>
        /// Starts On, so a header shows its image unless this is changed.
        /// </summary>
        nxColumnBar FColumnBar = nxColumnBar.On;
        nxColumnBracket FColumnBracket = nxColumnBracket.None;
        int FFilterButtonWidth = 0;
        int FImageIndex = -1;
        /// <summary>
        /// Built on first read of StylePaint.
        /// </summary>
        InxColumnStylePaint FStylePaint;

        /// <summary>
        /// A number no other column has; slave columns name their master by it in ParentID.
        /// </summary>
        [Browsable(false)]
        public int ID { get { return FID; } }

        /// <summary>
        /// The ID of the column this one hangs under, -1 for a top-level column.
        /// </summary>
        [Browsable(false), DefaultValue(-1)]
        public int ParentID { get { return FParentID; } set { FParentID = value; } }

        /// <summary>
        /// The part of the grid the column lies in: the body, once it is in a grid.
        /// </summary>
        [Browsable(false)]
        public nxColumnArea Area { get { return FLocation == null ? nxColumnArea.None : FLocation.Area; } }

        /// <summary>
        /// The column's whole area in the grid, null while it is in no grid.
        /// </summary>
        [Browsable(false)]
        public Rectangle? ColumnArea { get { return FLocation == null ? (Rectangle?)null : FLocation.ClientBounds; } }

        /// <summary>
        /// Rectangle.Empty instead of a null-reference error while the column is in no grid.
        /// </summary>
        [Browsable(false)]
        public Rectangle ClientRect { get { return FLocation == null ? Rectangle.Empty : FLocation.ClientBounds; } }

        /// <summary>
        /// Null both when the column is in no grid and when its grid control is not a NextGrid.
        /// </summary>
        [Browsable(false)]
        public NextGrid Grid { get { return FLocation == null ? null : FLocation.GridControl as NextGrid; } }

        /// <summary>
        /// The column's name, as ColumnName; empty when it has none.
        /// </summary>
        [Browsable(false)]
        public string Name { get { return ColumnName ?? string.Empty; } set { ColumnName = value; } }

        bool FInternal = false;
        /// <summary>
        /// Set on the columns the grid adds for itself; the editors keep them when they rebuild the
        /// user's columns.
        /// </summary>
        [Browsable(false), DefaultValue(false)]
        public bool Internal { get { return FInternal; } set { FInternal = value; } }

        /// <summary>
        /// The getter is the inverse of IsEditable, but the setter only writes Editing. Example: a
        /// hidden column with Editing on still reads ReadOnly true after ReadOnly is set to false.
        /// </summary>
        [Browsable(false)]
        public bool ReadOnly { get { return !IsEditable(); } set { Editing = !value; } }

        /// <summary>
        /// Whether the column's cells may be changed: it is editable (Editing, Visible, Enabled).
        /// </summary>
        [Browsable(false)]
        public bool AllowEdit { get { return IsEditable(); } }

        /// <summary>
        /// Computed from the stored Left and the current Width.
        /// </summary>
        [Browsable(false)]
        public int Right { get { return Left + Width; } }

        Color FValueColor = Color.Empty;

        /// <summary>
        /// The colour the list, icon and slide views draw the column's values in; Empty leaves
        /// it to the colour scheme.
        /// </summary>
        [DefaultValue(typeof(Color), "Empty")]
        public Color ValueColor {
            // An appearance change, so a repaint follows.
            get { return FValueColor; }
            set { if (FValueColor != value) { FValueColor = value; OnChanged(nxChangeKind.Appearance); } } }

        /// <summary>
        /// Whether the header shows the grid's image ImageIndex beside its caption.
        /// </summary>
        [DefaultValue(nxColumnBar.On)]
        public nxColumnBar ColumnBar {
            // An appearance change, so a repaint follows.
            get { return FColumnBar; }
            set { if (FColumnBar != value) { FColumnBar = value; OnChanged(nxChangeKind.Appearance); } } }

        /// <summary>
        /// Which sides of a sorted column's header get a bracket line.
        /// </summary>
        [DefaultValue(nxColumnBracket.None)]
        public nxColumnBracket ColumnBracket {
            // An appearance change, so a repaint follows.
            get { return FColumnBracket; }
            set { if (FColumnBracket != value) { FColumnBracket = value; OnChanged(nxChangeKind.Appearance); } } }

        /// <summary>
        /// Width of the filter button in the header, 0 when the button fills the header cell.
        /// </summary>
        [DefaultValue(0)]
        public int FilterButtonWidth { get { return FFilterButtonWidth; } set { FFilterButtonWidth = value; } }

        /// <summary>
        /// The index, in the grid's image list, of the header's image; -1 for none.
        /// </summary>
        [DefaultValue(-1)]
        public int ImageIndex {
            // An appearance change, so a repaint follows.
            get { return FImageIndex; }
            set { if (FImageIndex != value) { FImageIndex = value; OnChanged(nxChangeKind.Appearance); } } }

        /// <summary>
        /// The sort arrow the header shows: none unless the column is sorted.
        /// </summary>
        [Browsable(false)]
        public nxSortStyle Sorting {
            // Combines Sorted and SortKind: not sorted gives None, otherwise the arrow follows the
            // sort kind.
            get { return !Sorted ? nxSortStyle.None : (SortKind == nxSortKind.Ascending ? nxSortStyle.Ascending : nxSortStyle.Descending); } }

        /// <summary>
        /// Mirrors Sortable.
        /// </summary>
        [Browsable(false)]
        public bool ProtectedAutoSort { get { return Sortable; } }

        /// <summary>
        /// The column's display position; the views compare it to order columns.
        /// </summary>
        [Browsable(false)]
        public int ProtectedCachedIndex { get { return FPosition; } }

        /// <summary>
        /// The header button that drops a list down is the filter button.
        /// </summary>
        [Browsable(false)]
        public bool ProtectedDropDownButton { get { return FilterButton; } }

        /// <summary>
        /// The same value as ProtectedDropDownButton.
        /// </summary>
        [Browsable(false)]
        public bool ProtectedFilterButtonVisible { get { return FilterButton; } }

        /// <summary>
        /// The same value as Sorting.
        /// </summary>
        [Browsable(false)]
        public nxSortStyle ProtectedSortOrder { get { return Sorting; } }

        /// <summary>
        /// The same value as Width.
        /// </summary>
        [Browsable(false)]
        public int ProtectedWidth { get { return Width; } }

        /// <summary>
        /// The column's own painter, for when the grid has none.
        /// </summary>
        [Browsable(false)]
        public InxColumnStylePaint StylePaint {
            // The first read builds a default painter and links it to this column; later reads
            // return that same painter.
            get {
                if (FStylePaint == null) {
                    FStylePaint = new nxDefaultStylePaint();
                    FStylePaint.Column = this;
                }
                return FStylePaint;
            }
        }

        /// <summary>
        /// Draws the header caption into rc with the header's font and colour, aligned as the
        /// header is.
        /// </summary>
        public virtual void DoDrawCaption(Graphics g, Rectangle rc) {
            // The header's own font wins, and the column font is the fallback when the header has
            // none.
            Font font = Header.Font != null ? Header.Font : Font;
            // The text rectangle shrinks by 2 px on each side. Example: a rectangle 100 wide at x
            // 10 draws text within 96 px starting at x 12.
            DrawCommon.DrawText(g, Rectangle.Inflate(rc, -2, 0), Header.Text, font, Header.ForeColor, Header.Alignment, Header.WrapKind, Header.MultiLine);
        }

        /// <summary>
        /// Draws the sort arrow into rc: pointing up when ascending, down when descending.
        /// </summary>
        public virtual void DoDrawSortArrow(Graphics g, Rectangle rc) {
            // Nothing is drawn for an unsorted column or an empty rectangle.
            if (Sorting == nxSortStyle.None || rc.Width <= 0 || rc.Height <= 0) return;
            int size = Math.Min(rc.Width, rc.Height) / 2;
            // Example: rc (0, 0, 20, 16) gives size 8, x 6 and y 6; ascending fills (6,10),
            // (14,10), (10,6), tip up, and descending fills (6,6), (14,6), (10,10), tip down.
            int x = rc.Left + (rc.Width - size) / 2, y = rc.Top + (rc.Height - size / 2) / 2;
            Point[] arrow = Sorting == nxSortStyle.Ascending
                ? new Point[] { new Point(x, y + size / 2), new Point(x + size, y + size / 2), new Point(x + size / 2, y) }
                : new Point[] { new Point(x, y), new Point(x + size, y), new Point(x + size / 2, y + size / 2) };
            g.FillPolygon(SystemBrushes.ControlDark, arrow);
        }

        /// <summary>
        /// The image the icon and list views show for a row: the row's own ImageIndex.
        /// </summary>
        public virtual int GetImageIndex(int row) {
            // -1 both when the column has no grid and when the grid's data gives no row at that
            // index.
            nxGridRow gridRow = Grid == null ? null : Grid.Data[row];
            return gridRow == null ? -1 : gridRow.ImageIndex;
        }

        /// <summary>
        /// How the column's views draw a cell's text: aligned as Alignment says, cut or wrapped
        /// as WrapKind says.
        /// </summary>
        [Browsable(false)]
        public StringFormat Format {
            // Each read builds a new StringFormat, which the caller owns.
            get {
                StringFormat format = new StringFormat();
                int a = (int)Alignment;
                // ContentAlignment packs the rows as groups of bits: 0x7 top, 0x70 middle, 0x700 bottom.
                int column = (a & 0x111) != 0 ? 0 : (a & 0x222) != 0 ? 1 : 2;
                format.Alignment = (StringAlignment)column;
                // Example: 0x20 is at least 0x10 but below 0x100, so the line is centred.
                format.LineAlignment = a < 0x10 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                // Every wrap kind except WordWrap keeps the text on one line.
                if (WrapKind != nxWrapKind.WordWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
                // Ellipsis and EndEllipsis both cut at a character; WordEllipsis and PathEllipsis
                // use their own trimming, and other kinds leave the default.
                if (WrapKind == nxWrapKind.Ellipsis || WrapKind == nxWrapKind.EndEllipsis) format.Trimming = StringTrimming.EllipsisCharacter;
                else if (WrapKind == nxWrapKind.WordEllipsis) format.Trimming = StringTrimming.EllipsisWord;
                else if (WrapKind == nxWrapKind.PathEllipsis) format.Trimming = StringTrimming.EllipsisPath;
                return format;
            }
        }

        /// <summary>
        /// The value in the column's editor while a cell of the column is edited.
        /// </summary>
        protected object CurrentValue {
            // Reading goes through InplaceEdit, so it creates the default editor when none exists.
            get { return InplaceEdit.EditValue; }
            set { InplaceEdit.EditValue = value; }
        }

        /// <summary>
        /// The value of the cell the column's view is on, and its text as the column shows it.
        /// </summary>
        [Browsable(false)]
        public object Value { get { return FView.Value; } }

        /// <summary>
        /// Formats the view's current value the same way cells are displayed.
        /// </summary>
        [Browsable(false)]
        public string DisplayText { get { return GetDisplayText(Value); } }

        /// <summary>
        /// The number of rows the grid shows.
        /// </summary>
        [Browsable(false)]
        public int RowCount { get { return Grid == null ? 0 : Grid.Data.VisibleRowCount; } }

        /// <summary>
        /// The column's filter changed: FilteringChange is raised and the grid filters its rows
        /// again.
        /// </summary>
        protected void DoFilterDataSorted() {
            // FilteringChange handlers run before the grid refilters; with no grid only the event
            // is raised.
            OnFilteringChange();
            if (Grid != null) Grid.Filter();
        }

        /// <summary>
        /// Raises CellValueChanged for the cell e names, after one of the column's views changed
        /// its value.
        /// </summary>
        internal void DoCellValueChanged(nxCellEventArgs e) {
            // Raises CellValueChanged with the given cell arguments when any handler is attached.
            if (CellValueChanged != null) CellValueChanged(this, e);
        }

        /// <summary>
        /// Redraws only the header area; does nothing while the column has no location.
        /// </summary>
        public void InvalidateHeader() {
            Refresh(nxColumnArea.Header);
        }

        /// <summary>
        /// Header and footer report their changes here; the column redraws that part.
        /// </summary>
        public virtual void OnColumnPartChanged(ColumnPartEventArgs e) {
            // Only the area named in the event is redrawn.
            Refresh(e.Area);
        }

        /// <summary>
        /// Redraws the column after a change to its settings; behaviour changes need no redraw.
        /// </summary>
        protected virtual void OnChanged(nxChangeKind kind) {
            // Behaviour changes skip the repaint; all other kinds redraw every area, which does
            // nothing while the column is in no grid.
            if (kind != nxChangeKind.Behavior) Refresh();
        }
    }
}
