/*
 * Implements drop-down pickers for a Font and a Guid, each split into a picker control that edits
 * the value and an nxBasePicker subclass that creates that control in CreatePickerControl, copies
 * its own Value into it in BeforeDrop and reads it back in DropDownControl_Close. The font control
 * lists installed families from a static cache built once for the type, with each family's
 * available styles. Every change to the family, style, size or charset lists or their check boxes
 * ends in DoUpdateFont, which rebuilds the Font from the selections and raises OnValueChanged. The
 * Guid control keeps its value only as the text of a read-only text box.
 */
namespace WelroNix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using WelroNix.NorsaLia;

    /// <summary>
    /// Font editor: listBox1 holds family names, listBox2 the styles of the selected family,
    /// listBox3 fixed point sizes and comboBox1 charsets; checkBox1 enables the size list and
    /// checkBox2 the style list.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPickerControl.bmp")]
    public class nxFontPickerControl : nxBasePickerControl, InxFontPickerProperties, InxBasePickerproperties
    {
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private ComboBox comboBox1;
        /// <summary>
        /// Built from the nested FontCharSet enum and bound to comboBox1 in DoInitPickerControl
        /// through its Value and Description members.
        /// </summary>
        private WelroNix.NorsaLia.nxEnumItemCollection CharsetItems = new WelroNix.NorsaLia.nxEnumItemCollection(typeof(FontCharSet));
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ListBox listBox1;
        private ListBox listBox2;
        private ListBox listBox3;
        private nxPromptLabel nxPromptLabel1;
        private nxPromptLabel nxPromptLabel2;
        private nxPromptLabel nxPromptLabel3;
        private nxPromptLabel nxPromptLabel4;
        private Panel panel1;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        /// <summary>
        /// Read only in DoUpdateFont, where it makes textBox3 show the point size with a Units
        /// suffix instead of the pixel height.
        /// </summary>
        private bool _AllowScriptChange = false;
        /// <summary>
        /// Shared by every instance; filled once by the static constructor and copied into each
        /// instance's listBox1.
        /// </summary>
        private static FontFamily[] Families;
        /// <summary>
        /// Maps a family name to the FontStyle values that family reports as available;
        /// DoUpdateStyles looks it up by the name selected in listBox1.
        /// </summary>
        private static Dictionary<string, List<FontStyle>> Styles;

        static nxFontPickerControl()
        {
            Styles = new Dictionary<string, List<FontStyle>>();
            Families = new InstalledFontCollection().Families;
            foreach (FontFamily fam in Families)
            {
                List<FontStyle> fs = new List<FontStyle>();

                // Enum.GetValues yields only the single defined values (Regular, Bold, Italic,
                // Underline, Strikeout), so combinations such as Bold | Italic are never stored.
                foreach (FontStyle style in Enum.GetValues(typeof(FontStyle)))
                {
                    if (fam.IsStyleAvailable(style))
                    {
                        fs.Add(style);
                    }
                }

                Styles.Add(fam.Name, fs);
            }

            System.Diagnostics.Debug.Print("{0} Font Families Installed.", Families.Length);
        }

        public nxFontPickerControl()
        {
            this.InitializeComponent();
            DoInitPickerControl();
        }

        /// <summary>
        /// The parameterless constructor runs first, so the lists are already filled when the base
        /// control is attached to its owner.
        /// </summary>
        public nxFontPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            base.DoInitBaseControl(Owner, ExtraControls);
            this.BringToFront();
            base.Refresh();
        }

        /// <summary>
        /// Checking a box enables its list; unchecking disables it but keeps the selection, which
        /// DoGetFont still reads.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.listBox3.Enabled = this.checkBox1.Checked;
            this.DoUpdateFont();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            this.listBox2.Enabled = this.checkBox2.Checked;
            this.DoUpdateFont();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DoUpdateFont();
        }

        /// <summary>
        /// Returns null until a size, a family and a style are all selected, so Value and
        /// DoUpdateFont must handle null.
        /// </summary>
        private Font DoGetFont()
        {
            if (this.listBox3.SelectedItems.Count == 0 || this.listBox1.SelectedItem == null || this.listBox2.SelectedItem == null)
            {
                return null;
            }
            // The size is in points, the unit of a font set into the control. For example,
            // "Arial", "10.5", Bold and charset 0 give a 10.5-point bold Arial.
            Font f = new Font(this.listBox1.SelectedItem.ToString(),
                              float.Parse(this.listBox3.SelectedItem.ToString()),
                              (FontStyle)this.listBox2.SelectedItem,
                              GraphicsUnit.Point,
                              (byte)((nxEnumItem)this.comboBox1.SelectedItem).Value);
            return f;
        }

        private void DoInitPickerControl()
        {
            foreach (FontFamily Family in nxFontPickerControl.Families)
            {
                this.listBox1.Items.Add(Family.Name);
            }

            // With ValueMember set to Value, SelectedValue here and in DoSetFont is matched
            // against each item's Value while the list shows Description.
            this.comboBox1.ValueMember = "Value";
            this.comboBox1.DisplayMember = "Description";
            this.comboBox1.DataSource = this.CharsetItems;
            // Starts on charset 0, which FontCharSet names ANSI_CHARSET; the byte type matches
            // GdiCharSet used in DoSetFont.
            this.comboBox1.SelectedValue = (byte)0;
        }

        /// <summary>
        /// value must not be null, since its FontFamily, Style, Size and GdiCharSet are read.
        /// </summary>
        private void DoSetFont(Font value)
        {
            // Both boxes are cleared first and each is checked again below only if the font's
            // style or size is found in its list, so an unmatched part leaves that list disabled.
            this.checkBox1.Checked = false;
            this.checkBox2.Checked = false;
            // Selecting the family raises listBox1_SelectedIndexChanged, which refills listBox2
            // with that family's styles before the style search below runs over them.
            this.listBox1.SelectedItem = value.FontFamily.Name;
            int index = -1;
            // Matches the whole Style value; as listBox2 holds only single styles, a Bold | Italic
            // font finds no entry and leaves checkBox2 unchecked.
            foreach (object obj2 in this.listBox2.Items)
            {
                if (((FontStyle)obj2) == value.Style)
                {
                    index = this.listBox2.Items.IndexOf(obj2);
                    break;
                }
            }
            if (index >= 0)
            {
                this.checkBox2.Checked = true;
                this.listBox2.SelectedIndex = index;
            }
            bool flag = false;
            // Sizes are compared as parsed floats: a 10.5-point font selects "10.5", while the
            // 8.25-point default of nxFontPicker matches nothing and takes the else branch.
            foreach (object obj3 in this.listBox3.Items)
            {
                if (float.Parse(obj3.ToString()) == value.Size)
                {
                    index = this.listBox3.Items.IndexOf(obj3);
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                this.checkBox1.Checked = true;
                this.listBox3.SelectedIndex = index;
            }
            else
            {
                // Without a match the size is only written to listBox3.Text and checkBox1 stays
                // unchecked.
                this.listBox3.Text = string.Format("{0}", value.Size);
            }

            this.comboBox1.SelectedValue = value.GdiCharSet;
        }

        /// <summary>
        /// Common end point of the selection handlers: shows the current font in the text boxes and
        /// notifies listeners, or does nothing while DoGetFont returns null.
        /// </summary>
        private void DoUpdateFont()
        {
            Font value = this.DoGetFont();
            if (value == null)
            {
                return;
            }
            // These assignments raise textBox1_TextChanged and textBox2_TextChanged, which narrow
            // listBox1 and listBox2 to entries starting with the new text, compared without case.
            this.textBox1.Text = value.FontFamily.Name;
            this.textBox2.Text = value.Style.ToString();
            // The textBox3_TextChanged prefix filter is detached while textBox3.Text is assigned
            // here, so listBox3 keeps its entries and selection.
            this.textBox3.TextChanged -= new EventHandler(this.textBox3_TextChanged);
            this.textBox3.Text = string.Concat(value.Size);
            // With checkBox1 checked or AllowScriptChange set the point size is shown, e.g. "10.5
            // Units"; otherwise Font.Height, the line spacing in pixels, is shown with a Pixels
            // suffix.
            if (this.checkBox1.Checked || this.AllowScriptChange)
            {
                this.textBox3.Text = string.Concat(value.Size, " Units");
            }
            else
            {
                this.textBox3.Text = string.Concat(value.Height, " Pixels");
            }
            this.textBox3.TextChanged += new EventHandler(this.textBox3_TextChanged);

            this.OnValueChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Case-insensitive prefix filter over the list's current items: empty text keeps every
        /// item and text matching nothing leaves the list unchanged. It filters what is already
        /// there, so items dropped by one prefix do not return for a later, shorter one. Any
        /// exception is swallowed.
        /// </summary>
        private void DoUpdateListBox(TextBox tb, ListBox lb)
        {
            try
            {
                System.Collections.ArrayList al = new System.Collections.ArrayList();

                foreach (object obj2 in lb.Items)
                {
                    if (obj2.ToString().ToLower().StartsWith(tb.Text.ToLower()))
                    {
                        al.Add(obj2);
                    }
                }
                if (al.Count > 0)
                {
                    object[] items = new object[al.Count];
                    al.CopyTo(items);
                    // The list's own selection handler is detached while the items are cleared and
                    // re-added, then reattached.
                    EventHandler handler = (lb == this.listBox2) ? new EventHandler(this.listBox2_SelectedIndexChanged)
                        : ((lb == this.listBox3) ? new EventHandler(this.listBox3_SelectedIndexChanged) : new EventHandler(this.listBox1_SelectedIndexChanged));
                    lb.SelectedIndexChanged -= handler;
                    lb.Items.Clear();
                    lb.Items.AddRange(items);
                    lb.SelectedIndexChanged += handler;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds listBox2 for the named family and selects its first style with the selection
        /// handler detached, so neither the clearing nor the selection runs DoUpdateFont. A name
        /// missing from Styles throws KeyNotFoundException, which listBox1_SelectedIndexChanged
        /// catches.
        /// </summary>
        private void DoUpdateStyles(string name)
        {
            listBox2.SelectedIndexChanged -= new EventHandler(this.listBox2_SelectedIndexChanged);
            this.listBox2.Items.Clear();

            foreach (FontStyle style in nxFontPickerControl.Styles[name])
            {
                this.listBox2.Items.Add(style);
            }

            if (this.listBox2.Items.Count > 0)
            {
                this.listBox2.SelectedIndex = 0;
            }

            listBox2.SelectedIndexChanged += new EventHandler(this.listBox2_SelectedIndexChanged);
        }

        private void InitializeComponent()
        {
            this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nxPromptLabel1
            // 
            this.nxPromptLabel1.AutoSize = true;
            this.nxPromptLabel1.Location = new System.Drawing.Point(9, 19);
            this.nxPromptLabel1.Name = "nxPromptLabel1";
            this.nxPromptLabel1.Size = new System.Drawing.Size(0, 13);
            this.nxPromptLabel1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(75, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(194, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.SystemColors.Window;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.Location = new System.Drawing.Point(9, 42);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(260, 285);
            this.listBox1.TabIndex = 2;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // nxPromptLabel2
            // 
            this.nxPromptLabel2.AutoSize = true;
            this.nxPromptLabel2.Location = new System.Drawing.Point(9, 19);
            this.nxPromptLabel2.Name = "nxPromptLabel2";
            this.nxPromptLabel2.Size = new System.Drawing.Size(0, 13);
            this.nxPromptLabel2.TabIndex = 3;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Window;
            this.textBox2.Location = new System.Drawing.Point(75, 16);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(194, 20);
            this.textBox2.TabIndex = 4;
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // listBox2
            // 
            this.listBox2.BackColor = System.Drawing.SystemColors.Window;
            this.listBox2.Enabled = false;
            this.listBox2.FormattingEnabled = true;
            this.listBox2.IntegralHeight = false;
            this.listBox2.Location = new System.Drawing.Point(275, 42);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(193, 136);
            this.listBox2.TabIndex = 5;
            this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(281, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(281, 18);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(15, 14);
            this.checkBox2.TabIndex = 8;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nxPromptLabel3);
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.listBox3);
            this.groupBox1.Location = new System.Drawing.Point(275, 181);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(194, 171);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // nxPromptLabel3
            // 
            this.nxPromptLabel3.AutoSize = true;
            this.nxPromptLabel3.Enabled = false;
            this.nxPromptLabel3.Location = new System.Drawing.Point(7, 19);
            this.nxPromptLabel3.Name = "nxPromptLabel3";
            this.nxPromptLabel3.Size = new System.Drawing.Size(0, 13);
            this.nxPromptLabel3.TabIndex = 6;
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.Window;
            this.textBox3.Location = new System.Drawing.Point(73, 16);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(108, 20);
            this.textBox3.TabIndex = 7;
            this.textBox3.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
            // 
            // listBox3
            // 
            this.listBox3.BackColor = System.Drawing.SystemColors.Window;
            this.listBox3.Enabled = false;
            this.listBox3.FormattingEnabled = true;
            this.listBox3.IntegralHeight = false;
            this.listBox3.ItemHeight = 14;
            this.listBox3.Items.AddRange(new object[] {
            "4",
            "6",
            "8",
            "9",
            "10",
            "10.5",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.listBox3.Location = new System.Drawing.Point(7, 42);
            this.listBox3.Name = "listBox3";
            this.listBox3.Size = new System.Drawing.Size(74, 125);
            this.listBox3.TabIndex = 8;
            this.listBox3.SelectedIndexChanged += new System.EventHandler(this.listBox3_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.nxPromptLabel4);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.nxPromptLabel1);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.listBox2);
            this.groupBox2.Controls.Add(this.listBox1);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.nxPromptLabel2);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 357);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(274, 329);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(196, 21);
            this.comboBox1.TabIndex = 11;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // nxPromptLabel4
            // 
            this.nxPromptLabel4.AutoSize = true;
            this.nxPromptLabel4.Location = new System.Drawing.Point(272, 313);
            this.nxPromptLabel4.Name = "nxPromptLabel4";
            this.nxPromptLabel4.Size = new System.Drawing.Size(0, 13);
            this.nxPromptLabel4.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 357);
            this.panel1.TabIndex = 11;
            // 
            // nxFontPickerControl
            // 
            this.AutoCloseOnEnter = false;
            this.AutoCloseOnExit = false;
            this.AutoCloseOnMouseLeave = false;
            this.AutoClosePickerOnSelect = false;
            this.Controls.Add(this.panel1);
            this.Name = "nxFontPickerControl";
            this.Size = new System.Drawing.Size(486, 363);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Styles are rebuilt only when a family is selected and the cache is non-empty;
        /// DoUpdateFont then runs in every case, so it sees the new family's first style.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The style list is refreshed whenever a family is selected.
            if ((this.listBox1.SelectedItems.Count > 0) && ((nxFontPickerControl.Families != null) && (nxFontPickerControl.Families.Length > 0)))
            {
                try
                {
                    this.DoUpdateStyles(this.listBox1.SelectedItem.ToString());
                }
                catch
                {
                }
            }
            this.DoUpdateFont();
        }

        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DoUpdateFont();
        }

        private void listBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DoUpdateFont();
        }

        /// <summary>
        /// Typing in a text box narrows its own list by prefix through DoUpdateListBox.
        /// </summary>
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

        [DefaultValue(false), Category("WelroNix")]
        public bool AllowScriptChange
        {
            get
            {
                return this._AllowScriptChange;
            }
            set
            {
                this._AllowScriptChange = value;
            }
        }

        /// <summary>
        /// Reading gives null while the selection is incomplete; writing goes through DoSetFont and
        /// needs a non-null font.
        /// </summary>
        [Category("WelroNix")]
        public Font Value
        {
            get
            {
                return this.DoGetFont();
            }
            set
            {
                this.DoSetFont(value);
            }
        }

        /// <summary>
        /// Writes the LOGFONT fields, each followed by '|', in the order height, width, charset,
        /// clip precision, escapement, italic, orientation, output precision, pitch and family,
        /// quality, strikeout, underline, weight and face name; enums as integers, bools as True or
        /// False.
        /// </summary>
        internal static string FontToString(Font font)
        {
            // Initial capacity 0x400 and maximum capacity 0xfa0 characters.
            StringBuilder builder = new StringBuilder(0x400, 0xfa0);
            // ToLogFont needs a Graphics to turn the point size into the device height in
            // lfHeight; one is made from the zero window handle and disposed afterwards.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                LOGFONT lf = new LOGFONT();
                font.ToLogFont(lf, graphics);
                builder.AppendFormat("{0}|{1}|", lf.lfHeight, lf.lfWidth);
                builder.AppendFormat("{0}|{1}|{2}|", (int)lf.lfCharSet, (int)lf.lfClipPrecision, lf.lfEscapement);
                builder.AppendFormat("{0}|{1}|{2}|{3}|", new object[] { lf.lfItalic, lf.lfOrientation, (int)lf.lfOutPrecision, (int)lf.lfPitchAndFamily });
                builder.AppendFormat("{0}|{1}|{2}|{3}|{4}|", new object[] { (int)lf.lfQuality, lf.lfStrikeOut, lf.lfUnderline, (int)lf.lfWeight, lf.lfFaceName });
            }
            // Checked only in debug builds.
            Debug.Assert(builder.Length <= 0x3e7);
            return builder.ToString();
        }

        /// <summary>
        /// Reads the fields in the order FontToString writes them; the trailing '|' adds an empty
        /// fifteenth element after the face name at index 13, hence the assertion of 15. Malformed
        /// numbers or bools make Parse throw.
        /// </summary>
        internal static Font StringToFont(string font)
        {
            string[] strArray = font.Split(new char[] { '|' });
            Debug.Assert(strArray.Length == 15);
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                LOGFONT lf = new LOGFONT();
                lf.lfHeight = int.Parse(strArray[0]);
                lf.lfWidth = int.Parse(strArray[1]);
                lf.lfCharSet = (FontCharSet)int.Parse(strArray[2]);
                lf.lfClipPrecision = (FontClipPrecision)int.Parse(strArray[3]);
                lf.lfEscapement = int.Parse(strArray[4]);
                lf.lfItalic = bool.Parse(strArray[5]);
                lf.lfOrientation = int.Parse(strArray[6]);
                lf.lfOutPrecision = (FontPrecision)int.Parse(strArray[7]);
                lf.lfPitchAndFamily = (FontPitchAndFamily)int.Parse(strArray[8]);
                lf.lfQuality = (FontQuality)int.Parse(strArray[9]);
                lf.lfStrikeOut = bool.Parse(strArray[10]);
                lf.lfUnderline = bool.Parse(strArray[11]);
                lf.lfWeight = (FontWeight)int.Parse(strArray[12]);
                lf.lfFaceName = strArray[13];
                return Control.DefaultFont;
            }
        }

        /// <summary>
        /// Managed mirror of the Win32 LOGFONT structure: fields follow its order, bools are
        /// marshalled as single bytes and the face name as a fixed 0x20-character buffer whose
        /// width follows CharSet.Auto.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal class LOGFONT
        {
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
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
            internal string lfFaceName;
        }

        /// <summary>
        /// Byte values follow the Win32 charset constants, and the Description attributes give
        /// readable names; HANGEUL_CHARSET and HANGUL_CHARSET share 0x81.
        /// </summary>
        internal enum FontCharSet : byte
        {
            [Description("Ansi")]
            ANSI_CHARSET = 0,
            [Description("Default")]
            DEFAULT_CHARSET = 1,
            [Description("Symbol")]
            SYMBOL_CHARSET = 2,
            [Description("Shift JIS")]
            SHIFTJIS_CHARSET = 0x80,
            [Description("Hangeul")]
            HANGEUL_CHARSET = 0x81,
            [Description("Hanggul")]
            HANGUL_CHARSET = 0x81,
            [Description("GB2313")]
            GB2312_CHARSET = 0x86,
            [Description("Chinese Big 5")]
            CHINESEBIG5_CHARSET = 0x88,
            [Description("Oem")]
            OEM_CHARSET = 0xff,
            [Description("Johab")]
            JOHAB_CHARSET = 130,
            [Description("Hebrew")]
            HEBREW_CHARSET = 0xb1,
            [Description("Arabic")]
            ARABIC_CHARSET = 0xb2,
            [Description("Greek")]
            GREEK_CHARSET = 0xa1,
            [Description("Turkish")]
            TURKISH_CHARSET = 0xa2,
            [Description("Vietnamese")]
            VIETNAMESE_CHARSET = 0xa3,
            [Description("Thai")]
            THAI_CHARSET = 0xde,
            [Description("East Europe")]
            EASTEUROPE_CHARSET = 0xee,
            [Description("Russian")]
            RUSSIAN_CHARSET = 0xcc,
            [Description("Mac")]
            MAC_CHARSET = 0x4d,
            [Description("Baltic")]
            BALTIC_CHARSET = 0xba
        }

        internal enum FontClipPrecision : byte
        {
            CLIP_DEFAULT_PRECIS = 0,
            CLIP_CHARACTER_PRECIS = 1,
            CLIP_STROKE_PRECIS = 2,
            CLIP_MASK = 15,
            CLIP_LH_ANGLES = 0x10,
            CLIP_TT_ALWAYS = 0x20,
            CLIP_DFA_DISABLE = 0x40,
            CLIP_EMBEDDED = 0x80
        }

        /// <summary>
        /// As in lfPitchAndFamily, the low bits hold the pitch and the upper nibble the family;
        /// both defaults are 0.
        /// </summary>
        [Flags]
        internal enum FontPitchAndFamily : byte
        {
            DEFAULT_PITCH = 0,
            FIXED_PITCH = 1,
            VARIABLE_PITCH = 2,
            FF_DONTCARE = 0,
            FF_ROMAN = 0x10,
            FF_SWISS = 0x20,
            FF_MODERN = 0x30,
            FF_SCRIPT = 0x40,
            FF_DECORATIVE = 80
        }

        internal enum FontPrecision : byte
        {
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
            OUT_PS_ONLY_PRECIS = 10
        }

        internal enum FontQuality : byte
        {
            DEFAULT_QUALITY = 0,
            DRAFT_QUALITY = 1,
            PROOF_QUALITY = 2,
            NONANTIALIASED_QUALITY = 3,
            ANTIALIASED_QUALITY = 4,
            CLEARTYPE_QUALITY = 5,
            CLEARTYPE_NATURAL_QUALITY = 6
        }

        /// <summary>
        /// An int rather than a byte, like LOGFONT's lfWeight; 400 is normal and 700 bold.
        /// </summary>
        internal enum FontWeight
        {
            FW_DONTCARE = 0,
            FW_THIN = 100,
            FW_EXTRALIGHT = 200,
            FW_LIGHT = 300,
            FW_NORMAL = 400,
            FW_MEDIUM = 500,
            FW_SEMIBOLD = 600,
            FW_BOLD = 700,
            FW_EXTRABOLD = 800,
            FW_HEAVY = 900
        }
    }

    /// <summary>
    /// Drop-down host for nxFontPickerControl; its own Value holds the committed font, copied into
    /// the control before it drops and back out when it closes.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxFontPicker.bmp")]
    public class nxFontPicker : nxBasePicker, InxFontPickerProperties, InxBasePickerproperties
    {
        /// <summary>
        /// Default value: an 8.25-point regular font with charset 0.
        /// </summary>
        public nxFontPicker()
        {
            this.Value = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        protected override void BeforeDrop()
        {
            ((InxFontPickerControl)base.DropDownControl).Value = ((InxFontPickerProperties)this).Value;
        }

        protected override InxPickerControl CreatePickerControl()
        {
            return new nxFontPickerControl(base.DropDownControl, base.ExtraControls);
        }

        /// <summary>
        /// A null from the control keeps the previous font; the base close handling runs afterwards
        /// either way.
        /// </summary>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            Font value = ((InxFontPickerControl)base.DropDownControl).Value;
            if (value != null)
            {
                ((InxFontPickerProperties)this).Value = value;
            }
            base.DropDownControl_Close(sender, e);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Has no storage of its own: it reads and writes the drop-down control, so that control
        /// must exist when this is used.
        /// </summary>
        [Category("WelroNix")]
        public bool AllowScriptChange
        {
            get
            {
                return ((InxFontPickerControl)base.DropDownControl).AllowScriptChange;
            }
            set
            {
                ((InxFontPickerControl)base.DropDownControl).AllowScriptChange = value;
            }
        }

        [Category("WelroNix")]
        public Font Value { get; set; }
    }

    /// <summary>
    /// Guid editor: a read-only text box holding the value and a button that puts a new random Guid
    /// into it.
    /// </summary>
    [ToolboxItem(true)]
    public class nxGuidPickerControl : nxBasePickerControl, InxGuidPickerProperties, InxBasePickerproperties
    {
        private Button button1;
        private TextBox textBox1;

        public nxGuidPickerControl()
        {
            this.InitializeComponent();
            DoInitPickerControl();
        }

        public nxGuidPickerControl(Control Owner, Control[] ExtraControls)
            : this()
        {
            base.DoInitBaseControl(Owner, ExtraControls);
            this.BringToFront();
            base.Refresh();
        }

        /// <summary>
        /// Goes through the Value setter, so the text box shows the new Guid in its default
        /// hyphenated form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Value = Guid.NewGuid();
        }

        private void DoInitPickerControl()
        {
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(136, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(145, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(129, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Generate Guid";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // nxGuidPickerControl
            // 
            this.AutoCloseOnEnter = false;
            this.AutoCloseOnExit = false;
            this.AutoCloseOnMouseLeave = false;
            this.AutoClosePickerOnSelect = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Name = "nxGuidPickerControl";
            this.Size = new System.Drawing.Size(277, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Parses the text back into Value; text that is not a Guid, including empty text, is
        /// ignored.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.Value = new Guid(this.textBox1.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The text is the only storage, and Guid.Empty and empty text stand for each other:
        /// setting Empty clears the box, and reading empty or unparsable text gives Empty.
        /// </summary>
        [Category("WelroNix")]
        public Guid Value
        {
            get
            {
                Guid result;
                try
                {
                    result = new Guid(this.textBox1.Text);
                }
                catch
                {
                    result = Guid.Empty;
                }
                return result;
            }
            set
            {
                if (value == Guid.Empty)
                {
                    this.textBox1.Text = "";
                }
                else
                {
                    this.textBox1.Text = value.ToString();
                }
            }
        }
    }

    [ToolboxItem(true)]
    public class nxGuidPicker : nxBasePicker, InxGuidPickerProperties, InxBasePickerproperties
    {
        public nxGuidPicker()
        {
            this.Value = Guid.Empty;
        }

        protected override void BeforeDrop()
        {
            ((InxGuidPickerControl)this.DropDownControl).Value = ((InxGuidPickerProperties)this).Value;
        }

        protected override InxPickerControl CreatePickerControl()
        {
            return new nxGuidPickerControl(this.DropDownControl, this.ExtraControls);
        }

        /// <summary>
        /// Unlike the font picker, the control's value is always copied back, so an empty box
        /// commits Guid.Empty.
        /// </summary>
        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            ((InxGuidPickerProperties)this).Value = ((InxGuidPickerControl)this.DropDownControl).Value;
            base.DropDownControl_Close(sender, e);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        [Category("WelroNix")]
        public Guid Value { get; set; }
    }

    /// <summary>
    /// Adds no members to nxBasePicker; its constructor is empty.
    /// </summary>
    [ToolboxItem(true)]
    public class nxUserPicker : nxBasePicker
    {
        public nxUserPicker()
        {
        }
    }
}
