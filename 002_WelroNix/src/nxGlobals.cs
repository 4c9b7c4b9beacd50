/*
 * Declares the shared types the WelroNix controls build on: event delegates for cells, columns,
 * footers and drag boxes; enums for display, clock and column choices; enums whose values equal
 * Win32 GDI constants; and interfaces for grid columns, in-place editors, pickers, scroll bars and
 * XML-serializable objects. Nothing here holds state or runs logic. It only fixes the names,
 * values and member shapes that implementing code and calling code must agree on.
 */
namespace WelroNix
{
	using System;

	using System.Drawing;

	using System.ComponentModel;

	using System.Windows.Forms;

	public delegate void ActionChangedEvent(int x, int y, object value);

	/// <summary>
	/// The values equal the Win32 background-mode constants of the same names, TRANSPARENT = 1 and
	/// OPAQUE = 2.
	/// </summary>
	public enum BackgroundMode
	{
		TRANSPARENT = 1,
		OPAQUE = 2,
	}

	/// <summary>
	/// Each part is a distinct power of two, so parts combine and test with bit operations: for
	/// example, Hours | Minutes gives 3, and (3 &amp; Seconds) == 0 shows that seconds are off.
	/// </summary>
	[Flags]
	public enum ClockParts
	{
		Hours = 1,
		Minutes = 2,
		Seconds = 4,
		Milliseconds = 8,
	}

	public enum ClockTabs
	{
		Sliders = 0,
		Numeric = 1,
		Both = 2,
	}

	public enum ColorScheme
	{
		Black = 1,
		Blue = 2,
		Silver = 3,
	}

	/// <summary>
	/// This is not a [Flags] enum, but All = 3 equals Sort | Size (1 | 2) numerically, so a bit
	/// test for Sort or Size also matches All; compare kinds with == instead.
	/// </summary>
	public enum ColumnChangeKind
	{
		Undefined = 0,
		Sort = 1,
		Size = 2,
		All = 3,
		Style = 4,
		Section = 5,
		Location = 6,
		Visible = 7,
	}

	public enum ColumnKind
	{
		String = 0,
		Int = 1,
		Float = 2,
		Bool = 3,
		Date = 4,
		Guid = 5,
	}

	public enum ColumnsChangeKind
	{
		Add = 0,
		Delete = 1,
		Move = 2,
		Insert = 3,
		Clear = 4,
		Enabled = 5,
		Disabled = 6,
		SearchChanged = 7,
		SortChanged = 8,
	}

	public delegate void ColumnsChangedEvent(object sender, EventArgs e, ColumnsChangeKind Kind, int Value1, int Value2);

	/// <summary>
	/// The values equal the Win32 CombineRgn modes of the same names. RGN_MIN and RGN_MAX repeat
	/// the values 1 and 5 to mark the valid range, so ToString or Enum.GetName on 1 or 5 can return
	/// either of the two names that share that value.
	/// </summary>
	public enum CombineRgnStyles
	{
		RGN_AND = 1,
		RGN_OR = 2,
		RGN_XOR = 3,
		RGN_DIFF = 4,
		RGN_COPY = 5,
		RGN_MIN = 1,
		RGN_MAX = 5,
	}

	public delegate void CustomDrawCellEvent(object sender, PaintEventArgs e, int x, int y, Rectangle cellRectangle, nxCellPaintState cellState);

	public enum DisplayMode
	{
		TextOnly = 0,
		ImageOnly = 1,
		TextAndImage = 2,
	}

	public delegate void DragBoxDropEvent(object sender, MouseEventArgs e, Point location);

	/// <summary>
	/// The values equal the Win32 DrawText DT_ constants. TOP and LEFT are both 0, so they are the
	/// defaults and a bit test cannot detect them. The enum lacks [Flags], but its values are
	/// single bits meant to be OR-ed: CENTER | VCENTER | SINGLELINE gives 1 + 4 + 32 = 37.
	/// </summary>
	public enum DrawTextFormatFlags
	{
		TOP = 0,
		LEFT = 0,
		CENTER = 1,
		RIGHT = 2,
		VCENTER = 4,
		BOTTOM = 8,
		WORDBREAK = 16,
		SINGLELINE = 32,
		EXPANDTABS = 64,
		TABSTOP = 128,
		NOCLIP = 256,
		EXTERNALLEADING = 512,
		CALCRECT = 1024,
		NOPREFIX = 2048,
		INTERNAL = 4096,
		EDITCONTROL = 8192,
		PATH_ELLIPSIS = 16384,
		END_ELLIPSIS = 32768,
		MODIFYSTRING = 65536,
		RTLREADING = 131072,
		WORD_ELLIPSIS = 262144,
	}

	/// <summary>
	/// text is passed by ref, so whatever a handler assigns to it is what the caller sees after it
	/// raises the event.
	/// </summary>
	public delegate void FooterTextEvent(object sender, EventArgs e, int x, ref string text);

	public enum IndicatorLocations
	{
		Header = 0,
		InsertRow = 1,
		Body = 2,
		Footer = 3,
	}

	#region Controls
	/// <summary>
	/// Base for the file, font and list-box picker property interfaces below, which all inherit
	/// ValueChanged, DialogResult and IsDesignTime from it.
	/// </summary>
	public interface InxBasePickerproperties
	{
		[Category("WelroNix")]
		event EventHandler ValueChanged;

		[DefaultValue(DialogResult.None)]
		DialogResult DialogResult { get; }

		bool IsDesignTime { get; }
	}

	public interface InxCell
	{
		Color BackColor { get; set; }

		string DisplayText { get; }

		bool Empty { get; set; }

		Font Font { get; set; }

		bool IsFontSet { get; }

		Point Location { get; }

		object Value { get; set; }
	}

	/// <summary>
	/// Combines the InxView contract with ICloneable and adds the Control that hosts the view.
	/// </summary>
	public interface InxControlView : InxView, ICloneable
	{
		Control Owner { get; set; }
	}

	/// <summary>
	/// The DefaultValue attributes only tell the designer which values count as unchanged and need
	/// not be serialized; they do not set these values in an implementing class, so an
	/// implementation has to start from the same values itself.
	/// </summary>
	public interface InxFilePickerProperties : InxBasePickerproperties
    {
		[DefaultValue(".")]
		string baseDirectory { get; set; }

		[DefaultValue(System.IO.SearchOption.TopDirectoryOnly)]
		System.IO.SearchOption searchOption { get; set; }

		[DefaultValue("*")]
		string searchPattern { get; set; }

		/// <summary>
		/// A default of -1 is the usual WinForms value for "no item selected".
		/// </summary>
		[DefaultValue(-1)]
		int SelectedIndex { get; set; }

		[DefaultValue(true)]
		bool showSize { get; set; }

		[DefaultValue(true)]
		bool showType { get; set; }

		[DefaultValue("*.*")]
		string wildCard { get; set; }
	}

	public interface InxFontPickerProperties : InxBasePickerproperties
    {
		[DefaultValue(false)]
		bool AllowScriptChange { get; set; }
	}

	/// <summary>
	/// Margin is a byte, so it can only hold 0 to 255; XAxisScaling and YAxisScaling have getters
	/// only, so callers change the returned objects rather than replace them.
	/// </summary>
	public interface InxHistogramColumm
    {
		Color AverageColor { get; set; }

		Color EndColor { get; set; }

		Color LineColor { get; set; }

		byte Margin { get; set; }

		bool ShowAverage { get; set; }

		bool ShowMaxLine { get; set; }

		bool ShowXAxis { get; set; }

		int Spacing { get; set; }

		Color StartColor { get; set; }

		Color XAxisColor { get; set; }

		nxXAxisScalingValue XAxisScaling { get; }

		nxYAxisScalingValue YAxisScaling { get; }
	}

	public interface InxIconColumn
    {
		bool Button { get; set; }

		bool CycleImages { get; set; }

		ImageList ImageList { get; set; }
	}

	/// <summary>
	/// Every member here has the same name and signature as a member of the WinForms TextBox,
	/// except InplaceEdit, EditValue, AssignEditing, MoveToLast and StartEdit, so a TextBox
	/// subclass gets the rest by inheritance.
	/// </summary>
	public interface InxInplaceEdit
    {
		Rectangle Bounds { get; set; }

		Rectangle ClientRectangle { get; }

		[Browsable(false)]
		Size ClientSize { get; set; }

		bool Focused { get; }

		Font Font { get; set; }

		[Browsable(false)]
		IntPtr Handle { get; }

		int Height { get; set; }

		bool InplaceEdit { get; set; }

		bool Multiline { get; set; }

		[Browsable(false)]
		Control Parent { get; set; }

		[Bindable(true)]
		string Text { get; set; }

		bool Visible { get; set; }

		int Width { get; set; }

		object EditValue { get; set; }

		event KeyEventHandler KeyDown;

		event KeyPressEventHandler KeyPress;

		event EventHandler TextChanged;

		void AssignEditing();

		bool Focus();

		Size GetPreferredSize(Size proposedSize);

		void MoveToLast();

		void SelectAll();

		void SetBounds(int x, int y, int width, int height);

		void StartEdit(char key);
	}

	public interface InxInteractive
	{
		Rectangle ClientRectangle { get; set; }
	}

	public interface InxListBoxPickerProperties : InxBasePickerproperties
    {
		int DropDownCount { get; set; }

		System.Collections.ArrayList Items { get; set; }

		int SelectedIndex { get; set; }
	}

	public interface InxPickerControl
    {
		event EventHandler Close;

		[Browsable(false)]
		Control Parent { get; set; }

		void Hide();

		void Popup(Point location);

		bool Visible { get; set; }

		int Width { get; set; }

		Point Location { get; set; }

		/// <summary>
		/// How the drop-down was left: OK once a value was picked in it.
		/// </summary>
		DialogResult DialogResult { get; }

		/// <summary>
		/// The value picked in the drop-down.
		/// </summary>
		object PickValue { get; }

		/// <summary>
		/// Called by the picker just before it shows the drop-down.
		/// </summary>
		void SetOwner(nxBasePicker owner);

		/// <summary>
		/// Hands the picker's value to the drop-down.
		/// </summary>
		void DoValueChange(object value);
	}

	/// <summary>
	/// Minimum and Maximum are read-only here, while LowBound and HighBound can be set.
	/// </summary>
	public interface InxProgressColumn
	{
		Color BorderColor { get; set; }

		double HighBound { get; set; }

		Color HighValueColor { get; set; }

		double LowBound { get; set; }

		Color LowValueColor { get; set; }

		byte Margin { get; set; }

		double Maximum { get; }

		double Minimum { get; }

		/// <summary>
		/// The text the view shows beside the bar for value.
		/// </summary>
		string GetDisplayText(object value);

		Color ProgressColor { get; set; }

		short ProgressHeight { get; set; }

		nxProgressBarStyle ProgressStyle { get; set; }

		bool ShowText { get; set; }

		bool Transparent { get; set; }
	}

	/// <summary>
	/// SetValues in InxScrollBar sets both Max and PageSize in a single call.
	/// </summary>
	public interface InxScrolable
	{
		int Max { get; set; }

		int PageSize { get; set; }
	}

	/// <summary>
	/// Scroll takes the standard WinForms ScrollEventType, so the same values that a ScrollBar
	/// event reports can drive it.
	/// </summary>
	public interface InxScrollBar : InxScrolable
    {
		bool IsFirst { get; }

		bool IsLast { get; }

		nxScrollBarOrientation Orientation { get; set; }

		int Position { get; set; }

		bool Showing { get; }

		int TrackPosition { get; }

		void Lock();

		void Next();

		void Prev();

		void Scroll(ScrollEventType ScrollType);

		void SetValues(int max, int pageSize);

		void Unlock();

		/// <summary>
		/// The number of positions the bar can take, 0 when there is nothing to scroll.
		/// </summary>
		int Count { get; }

		int Height { get; }

		int Min { get; }

		bool Visible { get; }

		int Width { get; }

		/// <summary>
		/// Whether the item at index lies within the page that starts at Position.
		/// </summary>
		bool ItemIsInView(int index);
	}

	public interface InxScrollControl
	{
		IntPtr Handle { get; }

		int GetHorzScrollOffset(int FromPos, int ToPos);

		int GetVertScrollOffset(int delta);

		void ScrollContent(nxScrollBarOrientation Orientation, int DeltaX, int DeltaY);
    }

	/// <summary>
	/// Offers two XML shapes, attributes on the current element or child elements, and each shape
	/// has its own read and write method.
	/// </summary>
	public interface InxSerialize
	{
		void ReadXmlAsAttribute(System.Xml.XmlReader reader);

		void ReadXmlAsElement(System.Xml.XmlReader reader);

		void WriteXmlAsAttribute(System.Xml.XmlWriter writer);

		void WriteXmlAsElement(System.Xml.XmlWriter writer);
	}

    /// <summary>
    /// Location and Size overlap with SetBounds, which sets position and size together in one call.
    /// </summary>
    public interface InxSideButton
	{
		event EventHandler Click;

		event MouseEventHandler MouseDown;

		[Browsable(false)]
		Control Parent { get; set; }

		nxButtonState State { get; set; }

		[Bindable(true)]
		string Text { get; set; }

		bool Visible { get; set; }

		int Width { get; set; }

		Point Location { get; set; }

		Size Size { get; set; }

		void SetBounds(int x, int y, int width, int height);
	}

	#endregion
}
