using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace WelroNix
{
	[ToolboxBitmap(typeof(TextBox), "wfc.ico")]
	public partial class nxEditBox : TextBox
	{
		public enum LabelPos
		{
			Left = 0,
			Top = 1
		}
		#region Private consts
		private const char CTRL_C = (char)3;
		private const char CTRL_H = (char)8;
		private const char CTRL_V = (char)22;
		private const char CTRL_X = (char)24;
		#endregion
		#region Private vars
		private bool fDrawPrompt = true;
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
		public nxEditBox() : base()
		{
			// Initialize the components.
			InitializeComponent();
			// Set the text box to accept the tab character.
			this.AcceptsTab = true;
			// EmptyValue is set before AllowEmpty and Text, because the Text choice below compares
			// against it.
			EmptyValue = "";
			AllowEmpty = true;
			if (AllowEmpty)
				Text = "";
			else
				Text = EmptyValue;

			#region ToolTip
			UpdateToolTip();
			// Set up the delays for the ToolTip.
			fRangeTip.AutomaticDelay = 2000;
			fRangeTip.InitialDelay = 1000;
			fRangeTip.ReshowDelay = 500;
			#endregion
		}
		#endregion

		#region Events
		[Description("Event fired when a value is being Validating"),
		Category("WelroNix")]
		public event nxValidatingMsgHandler ValidatingMsg;
		#endregion

		#region Properties
		[Category("WelroNix")]
		public string AllowedChars { get; set; }
		[Category("WelroNix")]
		public bool AllowEmpty { get; set; }
		[Category("WelroNix")]
		public string EmptyValue { get; set; }
		[Category("WelroNix"), Browsable(false)]
		public bool isEmpty {
			// Compares the result of GetValue with EmptyValue, while Value compares Text itself,
			// so the two tests can disagree.
			get { return GetValue(Text) == EmptyValue; }
		}
		[Browsable(false), Category("WelroNix")]
		public bool isValid {
			get {
				// Valid when the box holds the empty marker, when no character filter is set, or
				// when GetValue of the text returns something.
				return Text == EmptyValue ||
					string.IsNullOrEmpty(AllowedChars) ||
					GetValue(Text).Length > 0;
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
			// Gives the text set, whether or not the prompt label exists yet.
			get { return fPrompt; }
			set {
				fPrompt = value;
				UpdateLabels();
			}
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
			// Never empty, because the setter turns "" into "-".
			get { return fUnits; }
			set {
				if (value == "")
					fUnits = "-";
				else
					fUnits = value;
				UpdateLabels();
			}
		}
		[Category("WelroNix")]
		public string Value {
			get {
				// The empty marker is reported to callers as "", and the setter below maps "" back
				// to the marker.
				if (Text == EmptyValue)
					return "";
				return Text;
			}
			set {
				if (value == "")
					Text = EmptyValue;
				else
					Text = value;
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
		#region Protected helper methods
		
		protected override void Dispose(bool disposing)
		{
			// Labels are removed from their parent before they are disposed. A form that disposes
			// its controls clears their Parent first, without ParentChanged.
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
			Rectangle borders = ClientRectangle;
			borders.Width--;
			borders.Height--;
			using (Pen pen = new Pen(this.BackColor)) {
				g.DrawRectangle(pen, borders);
			}
		}
		protected virtual void OnValidatingMsg(nxValidatingMsgArgs e)
		{
			if (ValidatingMsg != null) {
				ValidatingMsg(this, e);
			}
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
				// WParam of a key-down message is a virtual-key code, so the letter checks match
				// key codes, and the key-code value 8 is the Backspace key.
				char character = (char)key;
				// If the key pressed was CTRL-C, C, CTRL-V, V, CTRL-X, X or Delete,
				if (character == CTRL_C ||
				character == 'C' || character == 'c' ||
				character == CTRL_V ||
				character == 'V' || character == 'v' ||
				character == CTRL_X ||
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
		
		/// <summary>
		/// The text when each of its characters is allowed (or no filter is set), otherwise "".
		/// </summary>
		protected string GetValue(string text)
		{
			if (string.IsNullOrEmpty(AllowedChars) || text == null)
				return text ?? "";
			foreach (char c in text) {
				if (AllowedChars.IndexOf(c) < 0)
					return "";
			}
			return text;
		}

		private void EditBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters (below space) always pass, so Ctrl shortcuts and Enter are never
			// filtered out here; an empty AllowedChars lets every character through.
			if (!string.IsNullOrEmpty(AllowedChars) && e.KeyChar >= ' ' /* not control char */ && AllowedChars.IndexOf(e.KeyChar) < 0) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Handle the Leave event
		/// </summary>
		private void EditBox_Leave(object sender, EventArgs e)
		{
		}
		
		private void EditBox_MarginChanged(object sender, EventArgs e)
		{
			UpdateLabels();
		}
		
		private void EditBox_Move(object sender, EventArgs e)
		{
			UpdateLabels();
		}
		
		private void EditBox_ParentChanged(object sender, EventArgs e)
		{
			// Labels were added to the old parent's controls, so they are taken off it when the
			// box is detached; a new parent then gets fresh labels from UpdateLabels.
			if (this.Parent == null && fPromptLabel != null) {
				if (fPromptLabel.Parent != null)
					fPromptLabel.Parent.Controls.Remove(fPromptLabel);
				fPromptLabel = null;
			}
			if (this.Parent == null && fUnitsLabel != null) {
				if (fUnitsLabel.Parent != null)
					fUnitsLabel.Parent.Controls.Remove(fUnitsLabel);
				fUnitsLabel = null;
			}
			UpdateLabels();
		}
		
		private void EditBox_Resize(object sender, EventArgs e)
		{
			UpdateLabels();
		}

		private void EditBox_Validating(object sender, CancelEventArgs e)
		{
			// The empty marker skips the ValidatingMsg check; with AllowEmpty the marker is
			// replaced by "".
			if (this.Text == EmptyValue) {
				if (AllowEmpty)
					this.Text = "";
				return;
			}
			nxValidatingMsgArgs mmo = new nxValidatingMsgArgs(null);
			OnValidatingMsg(mmo);
			// A message from any handler blocks focus from leaving; a null or empty one means the
			// value was accepted.
			if (!string.IsNullOrEmpty(mmo.Message)) {
				MessageBox.Show(mmo.Message, "EditBox Error",
				                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}

		private string ExpandPrompt()
		{
			string result = Prompt;
			if (ShowUnits)
				result += " (" + Units + "): ";
			else
				result += ": ";
			return result;
		}
		private string ExpandUnits()
		{
			return ShowUnits ? "(" + Units + ")" : "";
		}
		private string Range()
		{
			string valueString = Text == EmptyValue ? "" : Text;
			nxValidatingMsgArgs mmo = new nxValidatingMsgArgs(null);

			OnValidatingMsg(mmo);
			// Example: Text "12" and the message "0..100" give "Value: 12\n0..100".
			return string.Format("Value: {0}\n{1}", valueString, mmo.Message);
		}
		
		private void UpdateLabels()
		{
			// This check is necessary so that the error information is correctly
			// updated.
			if (Text == EmptyValue) {
				// Runs on every move, resize, margin or parent change, not only when the prompt or
				// units change.
				if (AllowEmpty)
					this.Text = "";
			}
			if (this.Parent == null)
				return;
			//
			// Update the Left label
			if (fPromptLabel == null) {
				fPromptLabel = new Label();
				Parent.Controls.Add(fPromptLabel);
			}
			// Update the position
			switch (fPosition) {
				case LabelPos.Left:
					fPromptLabel.Top = Top + 3;
					// The label's right edge sits Margin.Left to the left of the box; this uses
					// the label's current Width and does not measure the text.
					fPromptLabel.Left = Left - fPromptLabel.Width - Margin.Left;
					fPromptLabel.TextAlign =  ContentAlignment.MiddleRight;
					break;
				case LabelPos.Top:
					// The vertical gap uses Margin.Left and the horizontal offset uses
					// Margin.Right.
					fPromptLabel.Top = Top - fPromptLabel.Height - Margin.Left;
					fPromptLabel.Left = Left + Margin.Right;
					fPromptLabel.TextAlign = ContentAlignment.MiddleLeft;
					break;
				default:
					break;
			}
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
			// Example: Left 100, Width 80 and Margin.Right 3 put the units label at x = 183.
			fUnitsLabel.Left = Left + Width + Margin.Right;
			fUnitsLabel.Height = Height;
			// Update the text
			fUnitsLabel.Text = ExpandUnits();
		}

		private void UpdateToolTip()
		{
			fRangeTip.SetToolTip(this, Range());
			if (fPromptLabel != null)
				fRangeTip.SetToolTip(fPromptLabel, Range());
		}
		
		#endregion
		private void InitializeComponent()
		{
			this.KeyPress += EditBox_KeyPress;
			this.ParentChanged += EditBox_ParentChanged;
			this.Move += EditBox_Move;
			this.Resize += EditBox_Resize;
			this.MarginChanged += EditBox_MarginChanged;
			this.Validating += EditBox_Validating;
			this.Leave += EditBox_Leave;
		}
	}
}
