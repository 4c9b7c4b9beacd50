/*
 * Builds a drop-down panel for choosing a font from a name box with a filtered family list, a
 * read-only style box with its style list, a size box, bold and italic boxes and a script combo.
 * Installed families, and the single styles each one supports, are read once per process and
 * shared by every instance. Typing or picking in any field calls DoUpdateFont, which builds a Font
 * from the fields and sets it as the lists' sample font. Value reads back the same build, and
 * DoSetFont fills the fields from a given Font. FontToString and StringToFont convert a font to
 * and from a hex text of its LOGFONT bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WelroNix.NorsaLia;

namespace WelroNix {
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPickerControl.bmp")]
	[ToolboxItem(true)]
	public class nxFontPickerControl : nxBasePickerControl, InxFontPickerProperties, InxBasePickerproperties {

		#region Private Member Variables
		/// <summary>
		/// DoGetFont looks the selected combo entry up here to get the charset byte, and DoSetFont
		/// compares a font's GdiCharSet against these values.
		/// </summary>
		private NorsaLia.nxEnumItemCollection CharsetItems = new NorsaLia.nxEnumItemCollection(typeof(FontCharSet));
		#endregion

		#region Static Members
		static FontFamily[] Families;
		/// <summary>
		/// Keys are family names exactly as FontFamily.Name gives them, and lookups use the default
		/// case-sensitive comparer. Text typed in the name box finds styles only on an exact match.
		/// </summary>
		static Dictionary<string, List<FontStyle>> Styles = new Dictionary<string, List<FontStyle>>();

		static nxFontPickerControl() {
			InstalledFontCollection FC = new InstalledFontCollection();
			Families = FC.Families;
			// Initialize the complete table
			foreach(FontFamily F in Families) {
				List<FontStyle> Styles_ = new List<FontStyle>();
				// Only the single FontStyle values are tested: Regular, Bold, Italic, Underline
				// and Strikeout. Each family therefore lists at most five styles, and no combined
				// styles such as Bold|Italic.
				foreach(FontStyle S in Enum.GetValues(typeof(FontStyle))) {
					if(F.IsStyleAvailable(S))
						Styles_.Add(S);
				}
				// Add throws on a repeated key. An exception here, inside the static constructor,
				// leaves the type unusable for the rest of the process.
				Styles.Add(F.Name, Styles_);
			}
			Debug.Print("{0} Font Families Installed.", Families.Length);
		}
		#endregion

		#region Font helper code
		internal static string FontToString(Font font) {
			Byte[] result;
			object boxed = new LOGFONT();
			// ToHfont creates a GDI handle, and DeleteObject frees it once GetObject has copied
			// the font's attributes into the LOGFONT instance.
			IntPtr hfont = font.ToHfont();

			nxUtils.GetObject(hfont, Marshal.SizeOf(boxed), boxed);
			IntPtr hFontOld = nxUtils.DeleteObject(hfont);
			result = nxUtils.StructToBinary(boxed);
			return nxUtils.ToHex(result);
		}

		/// <summary>
		/// Reverses FontToString step by step: hex text to bytes, bytes to LOGFONT, LOGFONT to a
		/// new GDI handle, and handle to Font.
		/// </summary>
		internal static Font StringToFont(string font) {
			Byte[] input = nxUtils.FromHex(font);
			LOGFONT obj = (LOGFONT)nxUtils.BinaryToStruct(input, typeof(LOGFONT));
			IntPtr hfont = nxUtils.CreateFontIndirect(obj);
			// The temporary handle is deleted right after the Font is built from it.
			Font result = Font.FromHfont(hfont);
			IntPtr hFontOld = nxUtils.DeleteObject(hfont);
			return result;
		}
		#endregion

		#region LogFont Header and supporting Enums
		[StructLayout(LayoutKind.Sequential)]
		internal class LOGFONT {
			internal int lfHeight;
			internal int lfWidth;
			internal int lfEscapement;
			internal int lfOrientation;
			internal FontWeight lfWeight;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfItalic;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfUnderline;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfStrikeOut;
			internal FontCharSet lfCharSet;
			internal FontPrecision lfOutPrecision;
			internal FontClipPrecision lfClipPrecision;
			internal FontQuality lfQuality;
			internal FontPitchAndFamily lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			internal string lfFaceName;
		}
		internal enum FontWeight : int {
			FW_DONTCARE = 0,
			FW_THIN = 100,
			FW_EXTRALIGHT = 200,
			FW_LIGHT = 300,
			FW_NORMAL = 400,
			FW_MEDIUM = 500,
			FW_SEMIBOLD = 600,
			FW_BOLD = 700,
			FW_EXTRABOLD = 800,
			FW_HEAVY = 900,
		}

		/// <summary>
		/// The values are Win32 charset bytes.
		/// </summary>
		internal enum FontCharSet : byte {
			[Description("Ansi")]
			ANSI_CHARSET = 0,
			[Description("Default")]
			DEFAULT_CHARSET = 1,
			[Description("Symbol")]
			SYMBOL_CHARSET = 2,
			[Description("Shift JIS")]
			SHIFTJIS_CHARSET = 128,
			[Description("Hangeul")]
			HANGEUL_CHARSET = 129,
			/// <summary>
			/// HANGEUL_CHARSET and HANGUL_CHARSET name the same value, 129.
			/// </summary>
			[Description("Hanggul")]
			HANGUL_CHARSET = 129,
			[Description("GB2313")]
			GB2312_CHARSET = 134,
			[Description("Chinese Big 5")]
			CHINESEBIG5_CHARSET = 136,
			[Description("Oem")]
			OEM_CHARSET = 255,
			[Description("Johab")]
			JOHAB_CHARSET = 130,
			[Description("Hebrew")]
			HEBREW_CHARSET = 177,
			[Description("Arabic")]
			ARABIC_CHARSET = 178,
			[Description("Greek")]
			GREEK_CHARSET = 161,
			[Description("Turkish")]
			TURKISH_CHARSET = 162,
			[Description("Vietnamese")]
			VIETNAMESE_CHARSET = 163,
			[Description("Thai")]
			THAI_CHARSET = 222,
			[Description("East Europe")]
			EASTEUROPE_CHARSET = 238,
			[Description("Russian")]
			RUSSIAN_CHARSET = 204,
			[Description("Mac")]
			MAC_CHARSET = 77,
			[Description("Baltic")]
			BALTIC_CHARSET = 186,
		};

		internal enum FontPrecision : byte {
			OUT_DEFAULT_PRECIS = 0,
			OUT_STRING_PRECIS = 1,
			OUT_CHARACTER_PRECIS = 2,
			OUT_STROKE_PRECIS = 3,
			OUT_TT_PRECIS = 4,
			OUT_DEVICE_PRECIS = 5,
			OUT_RASTER_PRECIS = 6,
			OUT_TT_ONLY_PRECIS = 7,
			OUT_OUTLINE_PRECIS = 8,
			OUT_SCREEN_OUTLINE_PRECIS = 9,
			OUT_PS_ONLY_PRECIS = 10,
		};

		internal enum FontClipPrecision : byte {
			CLIP_DEFAULT_PRECIS = 0,
			CLIP_CHARACTER_PRECIS = 1,
			CLIP_STROKE_PRECIS = 2,
			/// <summary>
			/// CLIP_MASK covers the low four bits. The flags below it start at bit 4.
			/// </summary>
			CLIP_MASK = 0xf,
			CLIP_LH_ANGLES = (1 << 4),
			CLIP_TT_ALWAYS = (2 << 4),
			CLIP_DFA_DISABLE = (4 << 4),
			CLIP_EMBEDDED = (8 << 4),
		};

		internal enum FontQuality : byte {
			DEFAULT_QUALITY = 0,
			DRAFT_QUALITY = 1,
			PROOF_QUALITY = 2,
			NONANTIALIASED_QUALITY = 3,
			ANTIALIASED_QUALITY = 4,
			CLEARTYPE_QUALITY = 5,
			CLEARTYPE_NATURAL_QUALITY = 6,
		};

		[Flags]
		internal enum FontPitchAndFamily : byte {
			DEFAULT_PITCH = 0,
			FIXED_PITCH = 1,
			VARIABLE_PITCH = 2,

			FF_DONTCARE = (0 << 4),
			FF_ROMAN = (1 << 4),
			FF_SWISS = (2 << 4),
			FF_MODERN = (3 << 4),
			FF_SCRIPT = (4 << 4),
			FF_DECORATIVE = (5 << 4),
		};
		#endregion

		#region Constructor.
		// This is the default constructor
		public nxFontPickerControl() {
			// Initialize all the components
			InitializeComponent();
			// Initialize the Picker Control
			DoInitPickerControl();
		}

		// This is the constructor that actually gets called
		public nxFontPickerControl(Control Owner, Control[] ExtraControls)
			: this() {
			// Initialize the Base Member Variables
			DoInitBaseControl(Owner, ExtraControls);
			// Now show the control
			BringToFront();
			Refresh();
		}
		#endregion

		#region Public Properties
		[DefaultValue(false), Category("WelroNix")]
		public bool AllowScriptChange {
			get { 
				// Shows or hides the script combo only. DoGetFont still reads the combo's selected
				// charset while the combo is hidden.
				return this.comboBox1.Visible;
			}
			set {
				this.comboBox1.Visible = value;
			}
		}

		[Category("WelroNix")]
		public Font Value {
			get {
				// Each read builds a new Font from the current fields.
				return DoGetFont();
			}
			set {
				DoSetFont(value);
			}
		}
		#endregion

		#region Drawing Code
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
			DoUpdateFont();
		}
		#endregion

		#region Support Code
		/// <summary>
		/// The size text goes through Convert.ToDecimal with the current culture, so text that is
		/// not a number throws FormatException here. DoUpdateFont checks this first; Value does
		/// not.
		/// </summary>
		private Font DoGetFont() {
			FontStyle style = FontStyle.Regular;
			// Check for checked options
			if(this.checkBox1.Checked == true) style |= FontStyle.Bold;
			if(this.checkBox2.Checked == true) style |= FontStyle.Italic;
			// Get the font with the supplied style
			Font temp = new Font(this.textBox1.Text.Trim(), (float)(System.Convert.ToDecimal(this.textBox3.Text.Trim())), style, GraphicsUnit.Point, System.Convert.ToByte(((int)this.CharsetItems[this.comboBox1.SelectedItem]).ToString()));
			return temp;
		}

		private void DoInitPickerControl() {
			// Set the listbox item height to the font height
			this.listBox1.ItemHeight = (int)(this.listBox1.Font.SizeInPoints * (96.0F / 72.0F));
			this.listBox2.ItemHeight = (int)(this.listBox2.Font.SizeInPoints * (96.0F / 72.0F));
			// Add the scripts
			foreach(var item in this.CharsetItems.FormattedItems())
				this.comboBox1.Items.Add(item);
			// The handler is detached while the first entry is selected, so that selection does
			// not run DoUpdateFont during construction.
			this.comboBox1.SelectedIndexChanged -= comboBox1_SelectedIndexChanged;
			this.comboBox1.SelectedIndex = 0;
			this.comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
		}

		/// <summary>
		/// value must not be null. Each field assignment fires that field's own handler. The name
		/// refilters listBox2, the size runs DoUpdateFont, and each check that changes state runs
		/// DoUpdateFont again.
		/// </summary>
		private void DoSetFont(Font value) {
			// Initialize the fields
			this.textBox1.Text = value.Name;
			this.textBox2.Text = value.Style.ToString();
			// The size is written with the current culture, which matches how DoGetFont parses it
			// back; 8.25 round-trips. The loop after this picks the combo entry whose value equals
			// GdiCharSet and keeps the previous entry if none does.
			this.textBox3.Text = value.SizeInPoints.ToString();
			// Check out script
			foreach(var item in CharsetItems)
				if(item.Value == value.GdiCharSet)
					this.comboBox1.SelectedItem = item;
			this.checkBox1.Checked = (value.Bold == true);
			this.checkBox2.Checked = (value.Italic == true);
			// Update the sample
			DoUpdateFont();
			// Force the display
			Refresh();
		}

		private void DoUpdateFont() {
			decimal size;
			// No sample while the size box holds no positive number.
			if(!decimal.TryParse(this.textBox3.Text.Trim(), out size) || size <= 0)
				return;
			// Update the font used in the description
			this.listBox1.Font = DoGetFont();
			this.listBox2.Font = DoGetFont();
			// Force the display
			Refresh();
		}

		/// <summary>
		/// Refills a list from a text box by case-insensitive prefix. For example, "al" keeps a
		/// family named "Alpha Sans". An empty filter loads everything and hides the list; a filter
		/// that is not empty loads the matches and shows the list.
		/// </summary>
		private void DoUpdateListBox(TextBox tb, ListBox lb) {
			string filter = tb.Text.Trim().ToLower();
			List<FontStyle> familyStyles;
			if(filter == string.Empty) {
				// return all the data		
				lb.SelectedIndexChanged -= listBox2_SelectedIndexChanged;
				// Both handlers are detached, so that clearing and refilling the list cannot
				// re-enter a selection handler. Removing a handler that is not attached does
				// nothing.
				lb.SelectedIndexChanged -= listBox3_SelectedIndexChanged;
				// Clear
				lb.Items.Clear();
				// Enumerate		
				if(lb == this.listBox2) {
					// Family names come from the shared static array, in the order the installed
					// font collection gave them.
					foreach(FontFamily F in Families) {
						lb.Items.Add(F.Name);
					}
					lb.SelectedIndexChanged += listBox2_SelectedIndexChanged;
				}
				else {
					// Style entries are looked up by the exact name text. If the name is not an
					// installed family, no styles are listed.
					if(Styles.TryGetValue(this.textBox1.Text, out familyStyles))
						foreach(var F in familyStyles)
							this.listBox3.Items.Add(F);
					lb.SelectedIndexChanged += listBox3_SelectedIndexChanged;
				}
				// Turn off
				lb.Visible = false;
			}
			else {
				// return partial match data			
				lb.SelectedIndexChanged -= listBox2_SelectedIndexChanged;
				lb.SelectedIndexChanged -= listBox3_SelectedIndexChanged;
				// Clear
				lb.Items.Clear();
				// Enumerate		
				if(lb == this.listBox2) {
					foreach(FontFamily F in Families) {
						if(F.Name.ToLower().StartsWith(filter)) {
							lb.Items.Add(F.Name);
						}
					}
					lb.SelectedIndexChanged += listBox2_SelectedIndexChanged;
				}
				else {
					if(Styles.TryGetValue(this.textBox1.Text, out familyStyles))
						foreach(var F in familyStyles) {
							if(F.ToString().ToLower().StartsWith(filter))
								this.listBox3.Items.Add(F);
						}
					lb.SelectedIndexChanged += listBox3_SelectedIndexChanged;
				}
				// Show
				lb.Visible = true;
			}
		}

		/// <summary>
		/// Styles is read by the current name text. The indexer throws if that text is not a key,
		/// which cannot happen when the name was just taken from listBox2. Selecting index 0 fires
		/// listBox3's handler.
		/// </summary>
		private void DoUpdateStyles(string name) {
			this.listBox3.Items.Clear();
			foreach(var F in Styles[this.textBox1.Text])
				this.listBox3.Items.Add(F);
			// Select first one
			this.listBox3.SelectedIndex = 0;
		}
		#endregion

		#region Handles Check Changes
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			DoUpdateFont();
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e) {
			DoUpdateFont();
		}
		#endregion

		#region Misc Event Handlers
		/// <summary>
		/// Picks from this list go into the name box and then refilter by that name.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.listBox1.Visible == true)
				this.textBox1.Text = this.listBox1.Items[this.listBox1.SelectedIndex].ToString();
			DoUpdateListBox(this.textBox1, this.listBox1);
		}

		/// <summary>
		/// A pick fills the name box, resets the style list to that family's styles and updates the
		/// sample.
		/// </summary>
		private void listBox2_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.listBox2.Visible == true) {
				// The pick is read first: setting textBox1 refills listBox2 and clears its selection.
				string name = this.listBox2.Items[this.listBox2.SelectedIndex].ToString();
				this.textBox1.Text = name;
				DoUpdateStyles(name);
			}
			// Runs even when the list is hidden, so the sample also follows the current fields
			// after a refill.
			DoUpdateFont();
			DoUpdateListBox(this.textBox1, this.listBox2);
		}

		private void listBox3_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.listBox3.Visible == true)
				this.textBox2.Text = this.listBox3.Items[this.listBox3.SelectedIndex].ToString();
			// Writing textBox2 on the line above fires textBox2_TextChanged, which refilters
			// listBox3 by the new style text.
			DoUpdateFont();
			DoUpdateListBox(this.textBox2, this.listBox3);
		}

		private void textBox1_TextChanged(object sender, EventArgs e) {
			// Every edit of the name box refilters listBox2 and shows it, or hides it when the box
			// is empty.
			DoUpdateListBox(this.textBox1, this.listBox2);
		}

		private void textBox2_TextChanged(object sender, EventArgs e) {
			DoUpdateListBox(this.textBox2, this.listBox3);
		}

		private void textBox3_TextChanged(object sender, EventArgs e) {
			// Runs on every edit of the size box. DoUpdateFont ignores the edit until the text is
			// a positive number.
			DoUpdateFont();
		}
		#endregion

		#region Windows Generated Code
		/// <summary>
		/// textBox2 is read-only, so the style text changes only through listBox3 picks or
		/// DoSetFont.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.listBox3 = new System.Windows.Forms.ListBox();
			this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
			this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listBox3);
			this.groupBox2.Controls.Add(this.nxPromptLabel3);
			this.groupBox2.Location = new System.Drawing.Point(171, 11);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(163, 103);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "groupBox2";
			// 
			// listBox3
			// 
			this.listBox3.Location = new System.Drawing.Point(6, 64);
			this.listBox3.Name = "listBox3";
			this.listBox3.Size = new System.Drawing.Size(150, 30);
			this.listBox3.TabIndex = 1;
			this.listBox3.SelectedIndexChanged += new System.EventHandler(this.listBox3_SelectedIndexChanged);
			// 
			// nxPromptLabel3
			// 
			this.nxPromptLabel3.Cue = "&Style:";
			this.nxPromptLabel3.Description = "Type the desired font style, or select a one from the list.";
			this.nxPromptLabel3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nxPromptLabel3.Location = new System.Drawing.Point(6, 27);
			this.nxPromptLabel3.Name = "nxPromptLabel3";
			this.nxPromptLabel3.Size = new System.Drawing.Size(150, 23);
			this.nxPromptLabel3.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listBox2);
			this.groupBox1.Controls.Add(this.nxPromptLabel2);
			this.groupBox1.Controls.Add(this.nxPromptLabel1);
			this.groupBox1.Controls.Add(this.listBox1);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.textBox3);
			this.groupBox1.Controls.Add(this.textBox2);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(340, 117);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// listBox2
			// 
			this.listBox2.Location = new System.Drawing.Point(9, 64);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new System.Drawing.Size(150, 30);
			this.listBox2.TabIndex = 1;
			this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
			// 
			// nxPromptLabel2
			// 
			this.nxPromptLabel2.Cue = "Font &style:";
			this.nxPromptLabel2.Description = "Type the font name, or select a one from the list.";
			this.nxPromptLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nxPromptLabel2.Location = new System.Drawing.Point(172, 27);
			this.nxPromptLabel2.Name = "nxPromptLabel2";
			this.nxPromptLabel2.Size = new System.Drawing.Size(150, 21);
			this.nxPromptLabel2.TabIndex = 2;
			// 
			// nxPromptLabel1
			// 
			this.nxPromptLabel1.Cue = "&Font:";
			this.nxPromptLabel1.Description = "Type the font name, or select a one from the list.";
			this.nxPromptLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nxPromptLabel1.Location = new System.Drawing.Point(9, 26);
			this.nxPromptLabel1.Name = "nxPromptLabel1";
			this.nxPromptLabel1.Size = new System.Drawing.Size(150, 23);
			this.nxPromptLabel1.TabIndex = 2;
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(101, 47);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(58, 30);
			this.listBox1.TabIndex = 1;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(12, 47);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(145, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(101, 90);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(58, 20);
			this.textBox3.TabIndex = 0;
			this.textBox3.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(175, 47);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(158, 20);
			this.textBox2.TabIndex = 0;
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			// 
			// nxPromptLabel4
			// 
			this.nxPromptLabel4.Cue = "Font size:";
			this.nxPromptLabel4.Description = "Decide which features you want in this font.";
			this.nxPromptLabel4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.nxPromptLabel4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nxPromptLabel4.Location = new System.Drawing.Point(101, 75);
			this.nxPromptLabel4.Name = "nxPromptLabel4";
			this.nxPromptLabel4.Size = new System.Drawing.Size(72, 18);
			this.nxPromptLabel4.TabIndex = 4;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(15, 90);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(157, 21);
			this.comboBox1.TabIndex = 5;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(176, 73);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(93, 17);
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "Bold Typeface";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(176, 95);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(47, 17);
			this.checkBox2.TabIndex = 6;
			this.checkBox2.Text = "Italic";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.nxPromptLabel4);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(348, 120);
			this.panel1.TabIndex = 7;
			// 
			// nxFontPickerControl
			// 
			this.AllowDrop = true;
			this.AutoSize = true;
			this.Controls.Add(this.panel1);
			this.Name = "nxFontPickerControl";
			this.Size = new System.Drawing.Size(348, 120);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		private nxPromptLabel nxPromptLabel1;
		private GroupBox groupBox2;
		private nxPromptLabel nxPromptLabel3;
		private GroupBox groupBox1;
		private nxPromptLabel nxPromptLabel2;
		private ListBox listBox1;
		private TextBox textBox1;
		private TextBox textBox3;
		private TextBox textBox2;
		private ListBox listBox3;
		private ListBox listBox2;
		private nxPromptLabel nxPromptLabel4;
		private CheckBox checkBox1;
		private CheckBox checkBox2;
		private ComboBox comboBox1;
		private Panel panel1;
		private bool isUpdating;

		#endregion

	}
}
