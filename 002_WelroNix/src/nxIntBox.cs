/*
 * Implements an integer text box that keeps a prompt label and a units label placed beside it in
 * its parent container. Parsing, range checks and writing the value go through the Validation
 * helper, which the constructor creates with this box. The helper reaches the box's key, leave and
 * validating events and its ValidatingMsg event through the explicit InxValidating<int> members.
 * Moving, resizing or re-parenting the box, or changing its margin, calls UpdateLabels, so the
 * labels are created and re-placed whenever layout changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
namespace WelroNix
{
	[ToolboxBitmap(typeof(TextBox), "wfc.ico")]
	public class nxIntBox : TextBox, InxValidating<int>
	{
		public enum LabelPos
		{
			Left = 0,
			Top = 1
		}
		#region Private vars
		private bool fDrawPrompt = true;
		private int fMaximum = 100;
		private int fMinimum = 0;
		private LabelPos fPosition = LabelPos.Left;
		private string fPrompt = "Value";
		private Label fPromptLabel = null;
		ToolTip fRangeTip = new ToolTip();
		private bool fShowUnits = true;
		private string fUnits = "-";
		private Label fUnitsLabel = null;
		#endregion
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public nxIntBox() : base()
		{
			// Initialize the components.
			InitializeComponent();
			// Set the text box to accept the tab character.
			this.AcceptsTab = true;
			// Validation must be set before UpdateToolTip, because the tooltip text is read from
			// Range, which calls Validation.Range().
			Validation = new nxValidatingInt32Helper(this);
			UpdateToolTip();
			//
			// Set up the delays for the ToolTip.
			fRangeTip.AutomaticDelay = 2000;
			fRangeTip.InitialDelay = 1000;
			fRangeTip.ReshowDelay = 500;
			// A newly built control has no Parent yet, so this returns at once; the labels are
			// first created when ParentChanged fires.
			UpdateLabels();
		}
		#endregion
		#region Events
		[Description("Event fired when a value is being Validating"),
		Category("WelroNix")]
		public event nxValidatingMsgHandler ValidatingMsg;
		#endregion
		#region Properties
		[Category("WelroNix"), Browsable(false)]
		public bool inRange {
			get { return Validation.InRange(Text); }
		}
		/// <summary>
		/// Whole numbers are shown without decimals.
		/// </summary>
		[Browsable(false)]
		public string Format {
			get { return "0"; }
		}
		[Category("WelroNix")]
		public int Maximum {
			get { return fMaximum; }
			set {
				fMaximum = value;
				// Lowering Maximum pulls Value down through the clamping Value setter; for
				// example, Value 80 with Maximum set to 50 becomes 50.
				if (Value > fMaximum)
					Value = fMaximum;
				UpdateToolTip();
			}
		}
		[Category("WelroNix")]
		public int Minimum {
			get { return fMinimum; }
			set {
				fMinimum = value;
				// If Minimum ends up above Maximum, the Value setter tests Minimum first, so
				// Minimum wins: with Maximum 5 and Minimum set to 10, Value becomes 10.
				if (Value < fMinimum)
					Value = fMinimum;
				UpdateToolTip();
			}
		}
		[Category("WelroNix")]
		public LabelPos Position {
			get { return fPosition; }
			set {
				fPosition = value;
				UpdateLabels();
			}
		}
		[Category("WelroNix")]
		public string Prompt {
			// Returns "" until the prompt label exists, although the stored text is kept.
			get { return (fPromptLabel != null) ? fPrompt : ""; }
			set {
				fPrompt = value;
				UpdateLabels();
			}
		}
		[Category("WelroNix")]
		public string Range {
			get { return Validation.Range(); }
		}
		[Category("WelroNix")]
		public bool ShowUnits {
			get { return fShowUnits; }
			set {
				fShowUnits = value;
				UpdateLabels();
			}
		}
		[Category("WelroNix")]
		public string Units {
			// The setter stores "-" in place of "", but the getter still returns "" while no units
			// label exists.
			get { return (fUnitsLabel != null) ? fUnits : ""; }
			set {
				if (value == "")
					fUnits = "-";
				else
					fUnits = value;
				UpdateLabels();
			}
		}
		[Browsable(true),
		TypeConverter(typeof(ExpandableObjectConverter)),
		Category("WelroNix")]
		public nxValidatingHelper<int> Validation { get; set; }
		[Category("WelroNix")]
		public int Value {
			get {
				// No clamping here: the text is converted as typed, so Text may hold a number
				// outside Minimum..Maximum.
				return Validation.ConvertToValue(Text);
			}
			set {
				// Minimum is checked before Maximum; for example, with range 0..100, setting -5
				// stores 0 and setting 250 stores 100.
				if (value < Minimum)
					value = Minimum;
				else if (value > Maximum)
					value = Maximum;
				Validation.SetValue(value);
			}
		}
		[Category("WelroNix")]
		public bool Visible {
			get { return base.Visible; }
			set {
				base.Visible = value;
				if (fPromptLabel != null)
					fPromptLabel.Visible = value;
				if (fUnitsLabel != null)
					fUnitsLabel.Visible = value;
			}
		}
		#endregion
		
		#region Public Helper methods
		public bool Compare_Value(int aValue)
		{
			// The difference is zero only when both numbers are equal, even if the subtraction
			// wraps; each call parses Text again through Value.
			return (Value - aValue) == 0;
		}
		
		/// <summary>
		/// Explicit so the helper can raise ValidatingMsg with this box as sender; it does nothing
		/// when no handler is attached.
		/// </summary>
		void InxValidating<int>.OnValidatingMsg(nxValidatingMsgArgs e)
		{
			if (ValidatingMsg != null) {
				ValidatingMsg(this, e);
			}
		}
		public void SetDisplayValue(string displayValue)
		{
			// Out-of-range text is not shown; the box shows the current Value again instead.
			if (Validation.InRange(displayValue)) {
				Text = displayValue;
			} else {
				Text = Value.ToString();
			}
		}
		
		public void UpdateToolTip()
		{
			// The range text is built again on each call to Range, once for the box and once for
			// the prompt label.
			fRangeTip.SetToolTip(this, Range);
			if (fPromptLabel != null)
				fRangeTip.SetToolTip(fPromptLabel, Range);
		}		
		#endregion
		#region Protected helper methods
		
		protected override void Dispose(bool disposing)
		{
			// The labels live in the parent's Controls, not in this box's, so each is removed from
			// there before it is disposed.
			if (disposing && fPromptLabel != null) {
				if (fPromptLabel.Parent != null) fPromptLabel.Parent.Controls.Remove(fPromptLabel);
				fPromptLabel.Dispose();
				fPromptLabel = null;
			}
			if (disposing && fUnitsLabel != null) {
				if (fUnitsLabel.Parent != null) fUnitsLabel.Parent.Controls.Remove(fUnitsLabel);
				fUnitsLabel.Dispose();
				fUnitsLabel = null;
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Draw the prompt
		/// </summary>
		protected virtual void DrawTextPrompt()
		{
			// This must check whether the prompt should be drawn or not, since
			// DrawTextPrompt(Graphics) doesn't.
			if (fDrawPrompt == false)
				return;
			// Reading Handle creates the window handle if it does not exist yet.
			using (Graphics g = Graphics.FromHwnd(this.Handle)) {
				DrawTextPrompt(g);
			}
		}

		/// <summary>
		/// Draw the prompt
		/// </summary>
		/// <param name="g">The graphics object in which to draw</param>
		protected virtual void DrawTextPrompt(Graphics g)
		{
		}
		
		/// <summary>
		/// Handle the WndProc so as to allow the ability to select, copy, paste,
		/// and cut, but denying the backspace key.
		/// </summary>
		/// <param name="m">The message for the window procedure to process</param>
		protected override void WndProc(ref Message m)
		{
			// If this is a key-down message
			if (m.Msg == 0x100) {
				// Get the key and convert it to a character.
				int key = (int)m.WParam;
				// Only a key-down (0x100) whose code is 8 and that matches none of the listed keys
				// is dropped; every other message reaches base.WndProc.
				char character = (char)key;
				// If the key pressed was CTRL-C, C, CTRL-V, V, CTRL-X, X or Delete,
				if (character == Chars.CTRL_C ||
				character == 'C' || character == 'c' ||
				character == Chars.CTRL_V ||
				character == 'V' || character == 'v' ||
				character == Chars.CTRL_X ||
				character == 'X' || character == 'x' ||
				key == (int)Keys.Delete) {
					// Just fall through to defaults.
				} else if (key == 8) {
					// Don't allow the character.
					return;
				}
			}
			// Call the base class WndProc for any messages which were not ignored.
			base.WndProc(ref m);
		}
		
		private string ExpandPrompt()
		{
			// For example, Prompt "Speed" with Units "km/h" and ShowUnits on gives "Speed (km/h):
			// "; with ShowUnits off it gives "Speed: ".
			string result = Prompt;
			if (ShowUnits)
				result += " (" + Units + "): ";
			else
				result += ": ";
			return result;
		}
		private string ExpandUnits()
		{
			// Gives "(km/h)" for Units "km/h", or "" when ShowUnits is off.
			return ShowUnits ? "(" + Units + ")" : "";
		}

		private void nxIntBox_MarginChanged(object sender, EventArgs e)
		{
			UpdateLabels();
		}
		
		private void nxIntBox_Move(object sender, EventArgs e)
		{
			UpdateLabels();
		}
		
		private void nxIntBox_ParentChanged(object sender, EventArgs e)
		{
			// Labels still sitting in the old parent are taken out and forgotten, so UpdateLabels
			// builds new ones in the new parent.
			if (fPromptLabel != null && fPromptLabel.Parent != this.Parent) {
				if (fPromptLabel.Parent != null)
					fPromptLabel.Parent.Controls.Remove(fPromptLabel);
				fPromptLabel = null;
			}
			if (fUnitsLabel != null && fUnitsLabel.Parent != this.Parent) {
				if (fUnitsLabel.Parent != null)
					fUnitsLabel.Parent.Controls.Remove(fUnitsLabel);
				fUnitsLabel = null;
			}
			UpdateLabels();
		}
		
		private void nxIntBox_Resize(object sender, EventArgs e)
		{
			UpdateLabels();
		}
		private void UpdateLabels()
		{
			// Labels can only be placed in a parent container; without one nothing is created or
			// moved.
			if (this.Parent == null)
				return;
			//
			// Update the prompt label
			if (fPromptLabel == null) {
				fPromptLabel = new Label();
				Parent.Controls.Add(fPromptLabel);
			}
			// Update the position
			switch (fPosition) {
				case LabelPos.Left:
					fPromptLabel.Top = Top + 3;
					// The label's right edge ends Margin.Left pixels left of the box; for example,
					// Left 120, label Width 80 and Margin.Left 3 give 37.
					fPromptLabel.Left = Left - fPromptLabel.Width - Margin.Left;
					fPromptLabel.TextAlign =  ContentAlignment.MiddleRight;
					break;
				case LabelPos.Top:
					// The label is placed above the box, using Margin.Left as the vertical gap and
					// the label height from before the line that sets it.
					fPromptLabel.Top = Top - fPromptLabel.Height - Margin.Left;
					fPromptLabel.Left = Left + Margin.Right;
					fPromptLabel.TextAlign = ContentAlignment.MiddleLeft;
					break;
				default:
					break;
			}
			// Matching the box height lets the middle alignment line the text up with the box.
			fPromptLabel.Height = Height;
			// Update the text
			fPromptLabel.Text = ExpandPrompt();
			//
			// Update the Status text
			if (fUnitsLabel == null) {
				fUnitsLabel = new Label();
				Parent.Controls.Add(fUnitsLabel);
			}
			// Update the position
			fUnitsLabel.Top = Top + 3;
			fUnitsLabel.TextAlign =  ContentAlignment.MiddleRight;
			// The units label starts Margin.Right pixels past the box's right edge.
			fUnitsLabel.Left = Left + Width + Margin.Right;
			fUnitsLabel.Height = Height;
			// Update the text
			fUnitsLabel.Text = ExpandUnits();
		}
		/// <summary>
		/// Only layout handlers are wired here; the key and validating events are reached by the
		/// helper through the interface.
		/// </summary>
		private void InitializeComponent()
		{
			this.ParentChanged += nxIntBox_ParentChanged;
			this.Move += nxIntBox_Move;
			this.Resize += nxIntBox_Resize;
			this.MarginChanged += nxIntBox_MarginChanged;
		}
		#endregion
		#region Explicit InxValidating<int> Implementation
		/// <summary>
		/// Each interface event forwards to the control's own event, so handlers added through
		/// InxValidating&lt;int&gt; fire as ordinary TextBox events.
		/// </summary>
		event KeyPressEventHandler InxValidating<int>.KeyPress
		{
			add { this.KeyPress += value; }
			remove { this.KeyPress -= value; }
		}
		event System.Windows.Forms.KeyEventHandler InxValidating<int>.KeyUp
		{
			add { this.KeyUp += value; }
			remove { this.KeyUp -= value; }
		}
		event System.EventHandler InxValidating<int>.Leave
		{
			add { this.Leave += value; }
			remove { this.Leave -= value; }
		}
		event System.ComponentModel.CancelEventHandler InxValidating<int>.Validating
		{
			add { this.Validating += value; }
			remove { this.Validating -= value; }
		}
		#endregion
		
	}}
