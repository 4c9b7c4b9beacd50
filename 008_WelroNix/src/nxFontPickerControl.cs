/*
 * Implements drop-down pickers for a Font and a Guid. The font and GUID pickers each create their
 * editor control in CreatePickerControl, and on closing copy the editor's value back when IsDirty
 * is set. The font editor builds its font from a family list, a style list, a size list and a
 * charset combo, storing it in the base class Value, while DoSetFont pushes a font into those
 * selectors and lets their handlers rebuild it. Installed families and their available styles are
 * read once into static caches shared by all instances. The GUID editor shows a braced GUID in a
 * text box and can generate a fresh one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;





using WelroNix.NorsaLia;
using System.Drawing.Drawing2D;

namespace WelroNix
{
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPickerControl.bmp"), ToolboxItem(true)]
	public class nxFontPickerControl : nxBasePickerControl

		, InxFontPickerProperties, InxBasePickerproperties
	{
		/// <summary>
		/// Families and Styles are static and filled once, so every instance shares one scan of
		/// installed fonts; Styles maps each family name to the FontStyle values it supports.
		/// isUpdating is raised while code sets a selection, so the check box handlers skip their
		/// resets and listBox1 skips its style rebuild while it is set.
		/// </summary>
		WelroNix.NorsaLia.nxEnumItemCollection CharsetItems = new nxEnumItemCollection(typeof(FontCharSet)); private static FontFamily[] Families ; private static Dictionary<string,List<FontStyle>> Styles = new Dictionary<string,List<FontStyle>>(); private CheckBox checkBox1; private CheckBox checkBox2; private ComboBox comboBox1; private GroupBox groupBox1; private GroupBox groupBox2; private ListBox listBox1; private ListBox listBox2; private ListBox listBox3; private nxPromptLabel nxPromptLabel1; private nxPromptLabel nxPromptLabel2; private nxPromptLabel nxPromptLabel3; private nxPromptLabel nxPromptLabel4; private Panel panel1; private TextBox textBox1; private TextBox textBox2; private TextBox textBox3; bool isUpdating;
		/// <summary>
		/// Enum.GetValues yields Regular, Bold, Italic, Underline and Strikeout, and each is kept
		/// only if the family reports it available; a family offering only Bold and Italic gets a
		/// list of those two.
		/// </summary>
		static nxFontPickerControl()
		{
			Families = new InstalledFontCollection().Families;
			List<FontStyle> StyleList;
			foreach (FontFamily Family in Families)
			{
				StyleList = new List<FontStyle>();
				foreach (FontStyle Style in Enum.GetValues(typeof(FontStyle)))
				{
					if (Family.IsStyleAvailable(Style))
					{
						StyleList.Add(Style);
					}
				}
				Styles.Add(Family.Name, StyleList);
			}

			System.Diagnostics.Debug.Print("{0} Font Families Installed.", Families.Length);
		}
		public nxFontPickerControl()
		{
			this.InitializeComponent();
			DoInitPickerControl();
		}
		public nxFontPickerControl(Control Owner, Control[] ExtraControls)
			:this()
		{
			this.DoInitBaseControl(Owner, ExtraControls);
			this.BringToFront();
			this.Refresh();
		}
		
		[Category("WelroNix"), DefaultValue(false)]
		public bool AllowScriptChange
		{
			get;
			set;
		}
		
		[Category("WelroNix")]
		public Font Value
		{
			get
			{
				return this.DoGetFont();
			}
			set
			{
				this.DoSetFont(value); this.BringToFront();
			}
		}
		/// <summary>
		/// FontToString and StringToFont are inverses through FontConverter, so a Font saved as
		/// text can be rebuilt.
		/// </summary>
		internal static string FontToString(Font font)
		{
			FontConverter FConverter = new FontConverter();
			return FConverter.ConvertToString(font);
		}
		internal static Font StringToFont(string font)
		{
			FontConverter FConverter = new FontConverter();
			return (Font)FConverter.ConvertFromString(font);
		}
		/// <summary>
		/// The Style check box gates the charset combo; unchecking it by hand resets the combo to
		/// its first item.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			this.comboBox1.Enabled = this.checkBox1.Checked;
			if (!this.checkBox1.Checked && !this.isUpdating)
			{
				this.comboBox1.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// The Size check box gates the size text box; unchecking it by hand writes 8.25 there,
		/// which runs textBox3_TextChanged and its prefix search on listBox3.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			this.textBox3.Enabled = this.checkBox2.Checked;
			if (!this.checkBox2.Checked && !this.isUpdating)
			{
				this.textBox3.Text = "8.25";
			}
		}
		/// <summary>
		/// Mirrors the combo's selection into CharsetItems, using 0 when nothing is selected.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBox1.SelectedIndex >= 0)
			{
				this.CharsetItems.SelectedEnumObject = (FontCharSet)this.comboBox1.SelectedItem;
			}
			 else
			{
				this.CharsetItems.SelectedEnumObject = 0;
			}
		}
		/// <summary>
		/// The current font is kept in the base class Value; a value that is not a Font reads as
		/// null.
		/// </summary>
		private Font DoGetFont()
		{
			return base.Value as Font;
		}
		/// <summary>
		/// Fills listBox1 with every cached family name, listBox2 with every FontStyle until a
		/// family narrows it, listBox3 with fixed sizes, and the charset combo from CharsetItems,
		/// disabled until Style is checked.
		/// </summary>
		private void DoInitPickerControl()
		{
			this.panel1.Dock = DockStyle.Fill;
			List<object> StyleList = new List<object>();
			foreach (FontStyle Style1 in Enum.GetValues(typeof(FontStyle)))
			{
				StyleList.Add(Style1);
			}
			foreach (FontFamily Family in Families)
			{
				listBox1.Items.Add(Family.Name);
			}
			listBox2.Items.AddRange(StyleList.ToArray());
			// Sizes are stored as whole-number text so DoSetFont can match them by string and
			// DoUpdateFont can parse them back.
			foreach (int Size in new int[]
			{
				1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 36, 42, 52, 54, 60, 66, 72, 80, 88, 96
			})
			{
				listBox3.Items.Add(Size.ToString("0"));
			}
			this.comboBox1.Items.Clear();
			this.CharsetItems = new nxEnumItemCollection(typeof(FontCharSet));
			this.comboBox1.Items.AddRange(this.CharsetItems.Items);
			this.comboBox1.Enabled = false;
			// ANSI is selected under isUpdating as the starting charset.
			this.isUpdating = true;
			try
			{
				this.comboBox1.SelectedItem = FontCharSet.ANSI_CHARSET;
			}
			 
			finally
			{
				this.isUpdating = false;
			}
		}
		/// <summary>
		/// Each selection set here fires its list's handler, so base.Value is rebuilt through
		/// DoUpdateFont as the lists change.
		/// </summary>
		private void DoSetFont(Font value)
		{
			FontCharSet charSet;
			string str;
			// A charset not offered by CharsetItems falls back to DEFAULT_CHARSET.
			if (!this.CharsetItems.Contains(value.GdiCharSet))
			{
				charSet = FontCharSet.DEFAULT_CHARSET;
			}
			 
			else
			{
				charSet = (FontCharSet)((byte)value.GdiCharSet);
			}
			 
			// The family name is chosen when it is a key of nxFontPickerEditor.FontList; otherwise
			// the font's own Name is tried.
			if (!nxFontPickerEditor.FontList.ContainsKey(value.FontFamily.Name))
			{
				str = value.Name;
			}
			 
			else
			{
				str = value.FontFamily.Name;
			}
			 
			this.listBox1.SelectedItem = str;
			this.listBox2.SelectedItem = value.Style;
			// Size is matched by rounded text: 8.25 points becomes "8", so the 8 entry is
			// selected.
			this.listBox3.SelectedItem = value.SizeInPoints.ToString("0");
			this.isUpdating = true;
			try
			{
				this.comboBox1.SelectedItem = charSet;
			}
			 
			finally
			{
				this.isUpdating = false;
			}
			// DoUpdateFont sets this flag to true; it ends false only when base.Value, as rebuilt
			// by the selection handlers, equals the font passed in.
			this.AllowScriptChange = !value.Equals(this.DoGetFont());
		}
		/// <summary>
		/// Builds a Font from the three selections and the charset combo and stores it in
		/// base.Value; returns without change until a family, a style and a size are all selected.
		/// </summary>
		private void DoUpdateFont()
		{
			if ((this.listBox1.SelectedIndex == -1) || (this.listBox2.SelectedIndex == -1) || (this.listBox3.SelectedIndex == -1))
			{
				return;
			}
			 
			// Regular is zero, so the OR yields just the listed style: Bold selected gives Bold.
			// With Style unchecked the font stays Regular whatever listBox2 shows.
			FontStyle Style = FontStyle.Regular;
			if (this.checkBox1.Checked)
			{
				Style = (FontStyle)((int)Style | (int)((FontStyle)this.listBox2.SelectedItem));
			}
			 
			// Size text such as "12" is parsed back to 12 points, and the charset enum is cast to
			// the byte Font takes as its GDI charset.
			base.Value = new Font(this.listBox1.SelectedItem.ToString(), float.Parse(this.listBox3.SelectedItem.ToString()), Style, GraphicsUnit.Point, (byte)((FontCharSet)this.comboBox1.SelectedItem));
			this.AllowScriptChange = true;
		}
		/// <summary>
		/// FindString matches the first item whose text starts with the typed text, ignoring case,
		/// so the lowercased boxes still match; typing "ar" selects the first family beginning with
		/// Ar, and no match gives -1, clearing the selection.
		/// </summary>
		private void DoUpdateListBox(TextBox tb, ListBox lb)
		{
			string searchText = tb.Text;
			lb.SelectedIndex = lb.FindString(searchText);
		}
		/// <summary>
		/// Rebuilds listBox2 with only the styles the family supports, read from the static cache;
		/// listBox2 is sorted, so items appear alphabetically rather than in the order added.
		/// </summary>
		private void DoUpdateStyles(string name)
		{
			bool HasRegular = false;
			bool HasBold = false;
			bool HasItalic = false;
			bool HasUnderline = false;
			bool HasStrikethrough = false;
			foreach (FontStyle Style in Styles[name])
			{
				switch (Style)
				{
				
				case FontStyle.Underline:
					HasUnderline = true;
					break;
				
				case FontStyle.Strikeout:
					HasStrikethrough = true;
					break;
				
				case FontStyle.Bold:
					HasBold = true;
					break;
				
				case FontStyle.Regular:
					HasRegular = true;
					break;
				
				case FontStyle.Italic:
					HasItalic = true;
					break;
				}
			}
			listBox2.Items.Clear();
			if (HasRegular)
			{
				listBox2.Items.Add(FontStyle.Regular);
			}
			 
			if (HasBold)
			{
				listBox2.Items.Add(FontStyle.Bold);
			}
			 
			if (HasItalic)
			{
				listBox2.Items.Add(FontStyle.Italic);
			}
			 
			if (HasUnderline)
			{
				listBox2.Items.Add(FontStyle.Underline);
			}
			 
			if (HasStrikethrough)
			{
				listBox2.Items.Add(FontStyle.Strikeout);
			}
			 
		}
		/// <summary>
		/// Controls added to both groupBox2 and panel1 end up in panel1, since a control has one
		/// parent and the later Add moves it; DoInitPickerControl then docks panel1 to fill.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox1 = new TextBox(); this.textBox2 = new TextBox(); this.listBox2 = new ListBox(); this.listBox3 = new ListBox(); this.textBox3 = new TextBox(); this.groupBox1 = new GroupBox(); this.groupBox2 = new GroupBox(); this.panel1 = new Panel(); this.comboBox1 = new ComboBox(); this.checkBox2 = new CheckBox(); this.checkBox1 = new CheckBox(); this.listBox1 = new ListBox(); this.nxPromptLabel1 = new nxPromptLabel(); this.nxPromptLabel2 = new nxPromptLabel(); this.nxPromptLabel3 = new nxPromptLabel(); this.nxPromptLabel4 = new nxPromptLabel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.textBox1.AutoSize = false;
			this.textBox1.CharacterCasing = CharacterCasing.Lower;
			this.textBox1.Location = new Point(7, 30);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(129, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
			this.textBox2.AutoSize = false;
			this.textBox2.CharacterCasing = CharacterCasing.Lower;
			this.textBox2.Location = new Point(148, 30);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new Size(100, 21);
			this.textBox2.TabIndex = 3;
			this.textBox2.TextChanged += new EventHandler(this.textBox2_TextChanged);
			this.listBox2.ItemHeight = 15;
			this.listBox2.Location = new Point(148, 58);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new Size(100, 94);
			this.listBox2.Sorted = true;
			this.listBox2.TabIndex = 4;
			this.listBox2.SelectedIndexChanged += new EventHandler(this.listBox2_SelectedIndexChanged);
			this.listBox3.ItemHeight = 15;
			this.listBox3.Location = new Point(255, 58);
			this.listBox3.Name = "listBox3";
			this.listBox3.Size = new Size(57, 94);
			this.listBox3.TabIndex = 5;
			this.listBox3.SelectedIndexChanged += new EventHandler(this.listBox3_SelectedIndexChanged);
			this.textBox3.AutoSize = false;
			this.textBox3.CausesValidation = false;
			this.textBox3.CharacterCasing = CharacterCasing.Lower;
			this.textBox3.Location = new Point(257, 30);
			this.textBox3.MaxLength = 4;
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new Size(58, 21);
			this.textBox3.TabIndex = 6;
			this.textBox3.TextChanged += new EventHandler(this.textBox3_TextChanged);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.FlatStyle = FlatStyle.System;
			this.groupBox1.Location = new Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(319, 191);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox2.Controls.Add(this.listBox3);
			this.groupBox2.Controls.Add(this.listBox2);
			this.groupBox2.Controls.Add(this.textBox3);
			this.groupBox2.Controls.Add(this.textBox2);
			this.groupBox2.Controls.Add(this.textBox1);
			this.groupBox2.Controls.Add(this.nxPromptLabel1);
			this.groupBox2.Controls.Add(this.nxPromptLabel2);
			this.groupBox2.Controls.Add(this.nxPromptLabel3);
			this.groupBox2.Controls.Add(this.nxPromptLabel4);
			this.groupBox2.Location = new Point(8, 11);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(320, 174);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.panel1.Controls.Add(this.nxPromptLabel1);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.listBox1);
			this.panel1.Controls.Add(this.nxPromptLabel2);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.listBox2);
			this.panel1.Controls.Add(this.listBox3);
			this.panel1.Controls.Add(this.textBox3);
			this.panel1.Controls.Add(this.nxPromptLabel3);
			this.panel1.Controls.Add(this.nxPromptLabel4);
			this.panel1.Location = new Point(824, 112);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(319, 191);
			this.panel1.TabIndex = 11;
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.FlatStyle = FlatStyle.System;
			this.comboBox1.Location = new Point(224, 161);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size(91, 23);
			this.comboBox1.TabIndex = 10;
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
			this.checkBox2.Location = new Point(257, 128);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(51, 27);
			this.checkBox2.TabIndex = 7;
			this.checkBox2.Text = "Size";
			this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
			this.checkBox1.FlatStyle = FlatStyle.System;
			this.checkBox1.Location = new Point(148, 128);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(103, 27);
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "Style";
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			this.listBox1.ItemHeight = 15;
			this.listBox1.Location = new Point(7, 58);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new Size(129, 94);
			this.listBox1.Sorted = true;
			this.listBox1.TabIndex = 9;
			this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
			this.nxPromptLabel1.Location = new Point(7, 10);
			this.nxPromptLabel1.Name = "nxPromptLabel1";
			this.nxPromptLabel1.NegativePrompt = "";
			this.nxPromptLabel1.PhoneAttributes.Format = "";
			this.nxPromptLabel1.PhoneAttributes.InitText = "- -";
			this.nxPromptLabel1.Prompt = "";
			this.nxPromptLabel1.Size = new Size(120, 15);
			this.nxPromptLabel1.TabIndex = 7;
			this.nxPromptLabel1.Text = "Font";
			this.nxPromptLabel2.Location = new Point(149, 10);
			this.nxPromptLabel2.Name = "nxPromptLabel2";
			this.nxPromptLabel2.NegativePrompt = "";
			this.nxPromptLabel2.PhoneAttributes.Format = "";
			this.nxPromptLabel2.PhoneAttributes.InitText = "- -";
			this.nxPromptLabel2.Prompt = "";
			this.nxPromptLabel2.Size = new Size(100, 15);
			this.nxPromptLabel2.TabIndex = 8;
			this.nxPromptLabel2.Text = "Style";
			this.nxPromptLabel3.Location = new Point(257, 11);
			this.nxPromptLabel3.Name = "nxPromptLabel3";
			this.nxPromptLabel3.NegativePrompt = "";
			this.nxPromptLabel3.PhoneAttributes.Format = "";
			this.nxPromptLabel3.PhoneAttributes.InitText = "- -";
			this.nxPromptLabel3.Prompt = "";
			this.nxPromptLabel3.Size = new Size(58, 15);
			this.nxPromptLabel3.TabIndex = 9;
			this.nxPromptLabel3.Text = "Size";
			this.nxPromptLabel4.Location = new Point(152, 166);
			this.nxPromptLabel4.Name = "nxPromptLabel4";
			this.nxPromptLabel4.NegativePrompt = "";
			this.nxPromptLabel4.PhoneAttributes.Format = "";
			this.nxPromptLabel4.PhoneAttributes.InitText = "- -";
			this.nxPromptLabel4.Prompt = "";
			this.nxPromptLabel4.Size = new Size(69, 15);
			this.nxPromptLabel4.TabIndex = 11;
			this.nxPromptLabel4.Text = "CharSet";
			base.AutoScaleDimensions = new SizeF(7f, 15f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(319, 191);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBox1);
			this.Name = "nxFontControl";
			base.ResizeRedraw = true;
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// A user's family pick first narrows listBox2 to that family's styles, then rebuilds the
		/// font.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listBox1.SelectedIndex >= 0)
			{
				if (!this.isUpdating)
				{
					this.DoUpdateStyles(this.listBox1.SelectedItem.ToString());
				}
				 
				this.DoUpdateFont();
			}
			 
		}
		/// <summary>
		/// Picking a style or size ticks the matching check box, which enables its companion
		/// control, before the font is rebuilt.
		/// </summary>
		private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listBox2.SelectedIndex >= 0)
			{
				this.checkBox1.Checked = true;
				this.DoUpdateFont();
			}
			 
		}
		private void listBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listBox3.SelectedIndex >= 0)
			{
				this.checkBox2.Checked = true;
				this.DoUpdateFont();
			}
			 
		}
		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			this.DoUpdateListBox(this.textBox1, this.listBox1);
		}
		private void textBox2_TextChanged(object sender, EventArgs e)
		{
			this.DoUpdateListBox(this.textBox2, this.listBox2);
		}
		private void textBox3_TextChanged(object sender, EventArgs e)
		{
			this.DoUpdateListBox(this.textBox3, this.listBox3);
		}
		/// <summary>
		/// Sequential layout in the field order of the Win32 LOGFONT structure; the three flags
		/// marshal as single bytes and the face name as a fixed 32-character buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal class LOGFONT
		{
			internal int lfHeight; internal int lfWidth; internal int lfEscapement; internal int lfOrientation; internal FontWeight lfWeight;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfItalic;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfUnderline;
			[MarshalAs(UnmanagedType.U1)]
			internal bool lfStrikeOut; internal FontCharSet lfCharSet; internal FontPrecision lfOutPrecision; internal FontClipPrecision lfClipPrecision; internal FontQuality lfQuality; internal FontPitchAndFamily lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			internal string lfFaceName;
		}
		/// <summary>
		/// Byte-sized so a value casts straight to and from Font.GdiCharSet; HANGEUL_CHARSET and
		/// HANGUL_CHARSET share 129.
		/// </summary>
		internal enum FontCharSet : byte
		{
			[Description("Ansi")]
			ANSI_CHARSET = 0, [Description("Default")]
			DEFAULT_CHARSET = 1, [Description("Symbol")]
			SYMBOL_CHARSET = 2, [Description("Shift JIS")]
			SHIFTJIS_CHARSET = 128, [Description("Hangeul")]
			HANGEUL_CHARSET = 129, [Description("Hanggul")]
			HANGUL_CHARSET = 129, [Description("GB2313")]
			GB2312_CHARSET = 134, [Description("Chinese Big 5")]
			CHINESEBIG5_CHARSET = 136, [Description("Oem")]
			OEM_CHARSET = 255, [Description("Johab")]
			JOHAB_CHARSET = 130, [Description("Hebrew")]
			HEBREW_CHARSET = 177, [Description("Arabic")]
			ARABIC_CHARSET = 178, [Description("Greek")]
			GREEK_CHARSET = 161, [Description("Turkish")]
			TURKISH_CHARSET = 162, [Description("Vietnamese")]
			VIETNAMESE_CHARSET = 163, [Description("Thai")]
			THAI_CHARSET = 222, [Description("East Europe")]
			EASTEUROPE_CHARSET = 238, [Description("Russian")]
			RUSSIAN_CHARSET = 204, [Description("Mac")]
			MAC_CHARSET = 77, [Description("Baltic")]
			BALTIC_CHARSET = 186
		}
		internal enum FontClipPrecision : byte
		{
			CLIP_DEFAULT_PRECIS = 0, CLIP_CHARACTER_PRECIS = 1, CLIP_STROKE_PRECIS = 2, CLIP_MASK = 15, CLIP_LH_ANGLES = 16, CLIP_TT_ALWAYS = 32, CLIP_DFA_DISABLE = 64, CLIP_EMBEDDED = 128
		}
		/// <summary>
		/// Combines a pitch in the low bits with a family in the high bits, so FIXED_PITCH |
		/// FF_MODERN is 49.
		/// </summary>
		[Flags]
		internal enum FontPitchAndFamily : byte
		{
			DEFAULT_PITCH = 0, FIXED_PITCH = 1, VARIABLE_PITCH = 2, FF_DONTCARE = 0, FF_ROMAN = 16, FF_SWISS = 32, FF_MODERN = 48, FF_SCRIPT = 64, FF_DECORATIVE = 80
		}
		internal enum FontPrecision : byte
		{
			OUT_DEFAULT_PRECIS = 0, OUT_STRING_PRECIS = 1, OUT_CHARACTER_PRECIS = 2, OUT_STROKE_PRECIS = 3, OUT_TT_PRECIS = 4, OUT_DEVICE_PRECIS = 5, OUT_RASTER_PRECIS = 6, OUT_TT_ONLY_PRECIS = 7, OUT_OUTLINE_PRECIS = 8, OUT_SCREEN_OUTLINE_PRECIS = 9, OUT_PS_ONLY_PRECIS = 10
		}
		internal enum FontQuality : byte
		{
			DEFAULT_QUALITY = 0, DRAFT_QUALITY = 1, PROOF_QUALITY = 2, NONANTIALIASED_QUALITY = 3, ANTIALIASED_QUALITY = 4, CLEARTYPE_QUALITY = 5, CLEARTYPE_NATURAL_QUALITY = 6
		}
		internal enum FontWeight
		{
			FW_DONTCARE = 0, FW_THIN = 100, FW_EXTRALIGHT = 200, FW_LIGHT = 300, FW_NORMAL = 400, FW_MEDIUM = 500, FW_SEMIBOLD = 600, FW_BOLD = 700, FW_EXTRABOLD = 800, FW_HEAVY = 900
		}
	}
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPicker.bmp"), ToolboxItem(true)]
	public class nxFontPicker : nxBasePicker
		, InxFontPickerProperties, InxBasePickerproperties
	{
		/// <summary>
		/// Starts with an 8.25-point Microsoft Sans Serif Regular font whose charset byte 0 is
		/// ANSI_CHARSET in FontCharSet.
		/// </summary>
		public nxFontPicker()
		{
			this.Value = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		}
		
		/// <summary>
		/// Reads and writes straight through to the drop-down control, so the flag has one home.
		/// </summary>
		[Category("WelroNix")]
		public bool AllowScriptChange
		{
			get
			{
				return ((nxFontPickerControl)this.PickerControl).AllowScriptChange;
			}
			set
			{
				((nxFontPickerControl)this.PickerControl).AllowScriptChange = value;
			}
		}
		
		[Category("WelroNix")]
		public Font Value
		{
			get
			{
				return this.DoGetValue();
			}
			set
			{
				this.DoSetValue(value); this.BringToFront();
			}
		}
		public override void Refresh()
		{
			base.Refresh();
			this.PickerControl.Refresh();
		}
		protected override InxPickerControl CreatePickerControl()
		{
			return (InxPickerControl)new nxFontPickerControl();
		}
		/// <summary>
		/// Cleared before each drop so the flag reflects only this drop; any font rebuilt from the
		/// lists sets it back to true.
		/// </summary>
		protected override void BeforeDrop()
		{
			((nxFontPickerControl)this.PickerControl).AllowScriptChange = false;
			base.BeforeDrop();
		}
		/// <summary>
		/// Copies the editor's font back only when IsDirty, then clears the flag so a later close
		/// without edits changes nothing.
		/// </summary>
		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			base.DropDownControl_Close(sender, e);
			if (this.IsDirty)
			{
				this.Value = ((nxFontPickerControl)this.PickerControl).Value;
				this.IsDirty = false;
			}
			 
		}
	}
	[ToolboxItem(true)]
	public class nxGuidPickerControl : nxBasePickerControl

		, InxGuidPickerProperties, InxBasePickerproperties
	{
		private Button button1; private TextBox textBox1;
		public nxGuidPickerControl()
		{
			this.InitializeComponent();
			DoInitPickerControl();
		}
		public nxGuidPickerControl(Control Owner, Control[] ExtraControls)
			:this()
		{
			this.DoInitBaseControl(Owner, ExtraControls);
			this.BringToFront();
			this.Refresh();
		}
		
		/// <summary>
		/// An empty box and Guid.Empty map onto each other; other values show in braced "B" form,
		/// and text that does not parse reads as Guid.Empty.
		/// </summary>
		[Category("WelroNix")]
		public Guid Value
		{
			get
			{
				if (string.IsNullOrEmpty(this.textBox1.Text))
				{
					return Guid.Empty;
				}
				// Text that is not yet a valid GUID reads as Guid.Empty.
				try
				{
					return new Guid(this.textBox1.Text);
				}
				catch (FormatException)
				{
					return Guid.Empty;
				}
			}
			set
			{
				if (value == Guid.Empty)
				{
					this.textBox1.Text = "";
				}
				 
				else
				{
					this.textBox1.Text = value.ToString("B");
				}
				 
			}
		}
		private void button1_Click(object sender, EventArgs e)
		{
			this.textBox1.Text = Guid.NewGuid().ToString("B", null);
		}
		private void DoInitPickerControl()
		{
			this.Padding = new Padding(5);
			this.textBox1.Dock = DockStyle.Fill;
			this.button1.Dock = DockStyle.Right;
			this.button1.FlatStyle = FlatStyle.System;
			this.button1.BackColor = Color.White;
		}
		private void InitializeComponent()
		{
			this.textBox1 = new TextBox(); this.button1 = new Button();
			this.SuspendLayout();
			this.textBox1.CharacterCasing = CharacterCasing.Upper;
			this.textBox1.Location = new Point(5, 5);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(264, 34);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextAlign = HorizontalAlignment.Center;
			this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
			this.button1.FlatAppearance.BorderSize = 1;
			this.button1.FlatStyle = FlatStyle.Flat;
			this.button1.Location = new Point(169, 5);
			this.button1.Name = "button1";
			this.button1.Size = new Size(100, 34);
			this.button1.TabIndex = 1;
			this.button1.Text = "Generate";
			this.button1.Click += new EventHandler(this.button1_Click);
			this.AutoScaleDimensions = new SizeF(6f, 14f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.SteelBlue;
			this.ClientSize = new Size(274, 44);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Name = "nxGuidPickerControl";
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Every edit, typed or generated, reports a value change through the base class.
		/// </summary>
		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			this.OnValueChanged();
		}
	}
	[ToolboxItem(true)]
	public class nxGuidPicker : nxBasePicker
		, InxGuidPickerProperties, InxBasePickerproperties
	{
		public nxGuidPicker()
		{
			this.Value = Guid.Empty;
		}
		
		/// <summary>
		/// Text must be empty or a format the Guid constructor accepts, or this getter throws
		/// FormatException.
		/// </summary>
		[Category("WelroNix")]
		public Guid Value
		{
			get
			{
				if (string.IsNullOrEmpty(this.Text))
				{
					return Guid.Empty;
				}
				return new Guid(this.Text);
			}
			set
			{
				if (value == Guid.Empty)
				{
					this.Text = "";
				}
				 
				else
				{
					this.Text = value.ToString("B");
				}
				 
			}
		}
		/// <summary>
		/// Copies the editor's value, round-tripped through its string form, into this picker when
		/// the drop-down edited it.
		/// </summary>
		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			base.DropDownControl_Close(sender, e);
			if (this.IsDirty)
			{
				this.Value = new Guid(((nxGuidPickerControl)this.PickerControl).Value.ToString());
				this.IsDirty = false;
			}
			 
		}
		public override void Refresh()
		{
			base.Refresh();
			this.PickerControl.Refresh();
		}
		/// <summary>
		/// Seeds the drop-down with the current value so editing starts from it.
		/// </summary>
		protected override void BeforeDrop()
		{
			((nxGuidPickerControl)this.PickerControl).Value = this.Value;
			base.BeforeDrop();
		}
		protected override InxPickerControl CreatePickerControl()
		{
			return (InxPickerControl)new nxGuidPickerControl();
		}
	}
	[ToolboxItem(true)]
	public class nxUserPicker : nxBasePicker
	{
		public nxUserPicker()
		{
		}
	}
}
