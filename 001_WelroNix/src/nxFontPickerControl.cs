/*
 * Drop-down font chooser: a family list, a size list and a style combo together define a Font,
 * shown live on a sample box and read back through Value. The installed families and each family's
 * available single styles are gathered once per process by the static constructor and shared by
 * every instance. Picks flow through listBox1_SelectedIndexChanged or
 * listBox2_SelectedIndexChanged into DoUpdateFont, which restyles the sample and raises
 * ValueChanged unless the dwn flag marks a change made from code by DoSetFont. FontToString turns
 * a Font into brace-delimited Key={value} text through a LOGFONT, which the owning picker shows,
 * and StringToFont reads such text back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// nxFontPickerControl type
    /// </summary>
    /// <seealso cref="WelroNix.nxBasePickerControl" />
    /// <seealso cref="WelroNix.InxFontPickerProperties" />
    [ToolboxBitmapAttribute(typeof(nxTextBox), "Resources.Icons.nxFontPickerControl.bmp")]
    [ToolboxItem(true)]
    public class nxFontPickerControl : nxBasePickerControl, InxFontPickerProperties, IInxPickerControl<Font>
    {
        #region Members

        /// <summary>
        /// Installed families, read once in the static constructor; the family list, the
        /// fixed-pitch filter and the prefix filter all draw from this shared array.
        /// </summary>
        private static FontFamily[] Families;
        /// <summary>
        /// Maps a family name to the single FontStyle values it supports; a later family with the
        /// same name overwrites the entry. Read by DoUpdateStyles.
        /// </summary>
        private static Dictionary<string, List<FontStyle>> Styles = new Dictionary<string, List<FontStyle>>();
        /// <summary>
        /// Checked restricts the family list to fixed-width families.
        /// </summary>
        private CheckBox checkBox1;
        /// <summary>
        /// Backs AllowScriptChange and, when toggled, switches the sample between italic and plain.
        /// </summary>
        private CheckBox checkBox2;
        /// <summary>
        /// Style list; sorted and drop-down only, so items are chosen, never typed.
        /// </summary>
        private ComboBox comboBox1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        /// <summary>
        /// Family names; its selection is the family part of Value.
        /// </summary>
        private ListBox listBox1;
        /// <summary>
        /// Sizes as text, parsed back with float.Parse when a font is built.
        /// </summary>
        private ListBox listBox2;
        /// <summary>
        /// Sample-only sizes: a pick here resizes textBox3 but never changes Value.
        /// </summary>
        private ListBox listBox3;
        private nxPromptLabel nxPromptLabel1;
        private nxPromptLabel nxPromptLabel2;
        private nxPromptLabel nxPromptLabel3;
        private nxPromptLabel nxPromptLabel4;
        private Panel panel1;
        /// <summary>
        /// Prefix filter for the family list; read-only, so only code changes its text.
        /// </summary>
        private TextBox textBox1;
        private TextBox textBox2;
        /// <summary>
        /// Sample box that shows the current selection.
        /// </summary>
        private TextBox textBox3;
        /// <summary>
        /// True while code, not the user, changes the selection; DoUpdateFont then skips
        /// ValueChanged.
        /// </summary>
        private bool dwn;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Runs once per process, before the first instance is built, so the font scan is paid for
        /// once.
        /// </summary>
        static nxFontPickerControl()
        {
            Families = new System.Drawing.Text.InstalledFontCollection().Families;
            foreach (FontFamily f in Families)
            {
                List<FontStyle> s = new List<FontStyle>();
                // Enum.GetValues yields only the named single styles (Regular, Bold, Italic,
                // Underline, Strikeout), so combined styles never appear in this map.
                foreach (FontStyle t in Enum.GetValues(typeof(FontStyle)))
                    if (f.IsStyleAvailable(t))
                        s.Add(t);
                Styles[f.Name] = s;
            }
            Debug.Print("{0} Font Families Installed.", Families.Length);
        }

        /// <summary>
        /// Initializes a new instance of the nxFontPickerControl class.
        /// </summary>
        public nxFontPickerControl()
        {
            // The controls must exist before DoInitPickerControl fills the size and family lists.
            InitializeComponent();
            DoInitPickerControl();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="nxFontPickerControl"/> class.
        /// </summary>
        /// <param name="Owner">The owner.</param>
        /// <param name="ExtraControls">The extra controls.</param>
        public nxFontPickerControl(Control Owner, Control[] ExtraControls) : this() { DoInitBaseControl(Owner, ExtraControls); this.BringToFront(); this.Refresh(); }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the user can change the font 
        /// to include other scripts (such as Cyrillic and Greek), the
        /// System.Windows.Forms.FontDialog.AllowScriptChange property
        /// is set to true.
        /// </summary>
        [Category("WelroNix")]
        [DefaultValue(false)]
        public bool AllowScriptChange
        {
            // The state lives in checkBox2, which InitializeComponent leaves checked; setting it
            // also runs checkBox2_CheckedChanged and restyles the sample.
            get { return checkBox2.Checked; }
            set { checkBox2.Checked = value; }
        }

        /// <summary>
        /// The font to set on the PickerControl.
        /// </summary>
        [Category("WelroNix")]
        public Font Value
        {
            // Builds a new Font on each read, or returns null when family, size or style is
            // unselected.
            get { return DoGetFont(); }
            // A null value is ignored by DoSetFont, leaving the selection as it was.
            set { DoSetFont(value); }
        }

        #endregion Properties

        /// <summary>
        /// Dropped down, the control takes the size its layout keeps as its picker size.
        /// </summary>
        protected override void OnBeforePopup()
        {
            // PickerSize is stored as 264 by 328 in InitializeComponent.
            this.Size = this.Stored<Size>("PickerSize");
        }

        #region Methods

        /// <summary>
        /// Writes only the fields that differ from their defaults, as space-separated Key={value}
        /// pairs; a bold Arial, for instance, yields FaceName={Arial} first and Weight={FW_BOLD}
        /// among the rest. Enum fields print by member name, or as a number when no member matches.
        /// Any failure returns an empty string.
        /// </summary>
        internal static string FontToString(Font font)
        {
            LOGFONT n = new LOGFONT();
            IntPtr l = Marshal.AllocHGlobal(Marshal.SizeOf(n));
            Marshal.StructureToPtr(n, l, false);
            try
            {
                // ToLogFont fills the managed LOGFONT through marshaling of its sequential layout.
                font.ToLogFont(n);
                StringBuilder s = new StringBuilder();
                if (!string.IsNullOrEmpty(n.lfFaceName))
                    s.Append(string.Concat("FaceName={", n.lfFaceName, "}"));
                if (n.lfHeight != 0)
                    s.Append(string.Format(" Height={{{0}}}", n.lfHeight));
                if (n.lfWidth != 0)
                    s.Append(string.Format(" Width={{{0}}}", n.lfWidth));
                if (n.lfEscapement != 0)
                    s.Append(string.Format(" Escapement={{{0}}}", n.lfEscapement));
                if (n.lfOrientation != 0)
                    s.Append(string.Format(" Orientation={{{0}}}", n.lfOrientation));
                if (n.lfItalic)
                    s.Append(string.Concat(" Italic={true}"));
                if (n.lfPitchAndFamily != FontPitchAndFamily.DEFAULT_PITCH)
                    s.Append(string.Format(" PitchAndFamily={{{0}}}", n.lfPitchAndFamily));
                if (n.lfStrikeOut)
                    s.Append(string.Concat(" StrikeOut={true}"));
                if (n.lfUnderline)
                    s.Append(string.Concat(" Underline={true}"));
                // Both 0 and FW_NORMAL count as the default and are left out, so StringToFont sees
                // no Weight and keeps 0.
                if (n.lfWeight != 0 && n.lfWeight != FontWeight.FW_NORMAL)
                    s.Append(string.Format(" Weight={{{0}}}", n.lfWeight));
                if (n.lfQuality != FontQuality.DEFAULT_QUALITY)
                    s.Append(string.Format(" Quality={{{0}}}", n.lfQuality));
                if (n.lfCharSet != FontCharSet.DEFAULT_CHARSET)
                    s.Append(string.Format(" CharSet={{{0}}}", n.lfCharSet));
                if (n.lfOutPrecision != FontPrecision.OUT_DEFAULT_PRECIS)
                    s.Append(string.Format(" OutPrecision={{{0}}}", n.lfOutPrecision));
                if (n.lfClipPrecision != FontClipPrecision.CLIP_DEFAULT_PRECIS)
                    s.Append(string.Format(" ClipPrecision={{{0}}}", n.lfClipPrecision));
                // Trim drops the leading space left when FaceName is absent.
                return s.ToString().Trim();
            }
            catch { return string.Empty; }
            finally { Marshal.FreeHGlobal(l); }
        }
        /// <summary>
        /// Reverses FontToString: splitting on both braces leaves key, value, key, value and so on,
        /// so each even index is a key and the next one its value. Example: "FaceName={Arial}
        /// Italic={true}" splits to "FaceName=", "Arial", " Italic=", "true", "".
        /// </summary>
        internal static Font StringToFont(string font)
        {
            LOGFONT n = new LOGFONT();
            IntPtr l = Marshal.AllocHGlobal(Marshal.SizeOf(n));
            Marshal.StructureToPtr(n, l, false);
            try
            {
                string[] f = font.Split('}', '{');
                for (int x = 0; x < f.Length; x += 2)
                {
                    string s = f[x].Trim(); string t = (x + 1) < f.Length ? f[x + 1].Trim() : string.Empty;
                    // A key with no value, such as the trailing empty piece, is skipped; unknown
                    // keys fall out of the switch and are ignored.
                    if (t == string.Empty) continue;
                    switch (s)
                    {
                        case "FaceName=": n.lfFaceName = t; continue;
                        case "Height=": n.lfHeight = int.Parse(t); continue;
                        case "Width=": n.lfWidth = int.Parse(t); continue;
                        case "Escapement=": n.lfEscapement = int.Parse(t); continue;
                        case "Orientation=": n.lfOrientation = int.Parse(t); continue;
                        // Only the exact lower-case text true sets a flag; anything else clears
                        // it.
                        case "Italic=": n.lfItalic = t == "true"; continue;
                        case "PitchAndFamily=": n.lfPitchAndFamily = (FontPitchAndFamily)Enum.Parse(typeof(FontPitchAndFamily), t); continue;
                        case "StrikeOut=": n.lfStrikeOut = t == "true"; continue;
                        case "Underline=": n.lfUnderline = t == "true"; continue;
                        // Enum.Parse takes a member name, a comma list of names or a plain number,
                        // which covers each form FontToString prints.
                        case "Weight=": n.lfWeight = (FontWeight)Enum.Parse(typeof(FontWeight), t); continue;
                        case "Quality=": n.lfQuality = (FontQuality)Enum.Parse(typeof(FontQuality), t); continue;
                        case "CharSet=": n.lfCharSet = (FontCharSet)Enum.Parse(typeof(FontCharSet), t); continue;
                        case "OutPrecision=": n.lfOutPrecision = (FontPrecision)Enum.Parse(typeof(FontPrecision), t); continue;
                        case "ClipPrecision=": n.lfClipPrecision = (FontClipPrecision)Enum.Parse(typeof(FontClipPrecision), t); continue;
                    }
                }
                // Fields missing from the text keep their zero defaults. A null text, a number
                // int.Parse rejects, a name Enum.Parse lacks or a failing FromLogFont all land in
                // the catch and yield an 8.25-point MS Sans Serif font instead.
                return Font.FromLogFont(n);
            }
            catch { return new Font("MS Sans Serif", 8.25f); }
            finally { Marshal.FreeHGlobal(l); }
        }
        private NorsaLia.nxEnumItemCollection CharsetItems = new NorsaLia.nxEnumItemCollection(typeof(FontCharSet));

        /// <summary>
        /// Checked: lists only families with a Regular style whose eleven W's and eleven 1's
        /// measure the same width at 10 points, which holds for fixed-width faces; the Regular
        /// check avoids building a Regular measuring font for a family without that style.
        /// Unchecked: restores the prefix-filtered list.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                listBox1.Items.Clear();
                foreach (FontFamily ff in Families)
                    if (ff.IsStyleAvailable(FontStyle.Regular))
                        using (Font f = new Font(ff, 10))
                            if (TextRenderer.MeasureText("WWWWWWWWWWW", f).Width == TextRenderer.MeasureText("11111111111", f).Width)
                                listBox1.Items.Add(ff.Name);
            }
            else DoUpdateListBox(textBox1, listBox1);
        }
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Checked adds Italic to the sample's current style; unchecked rebuilds the sample
            // font from family and size alone, dropping any style the combo had applied. Value is
            // not touched either way.
            textBox3.Font = checkBox2.Checked ? new Font(textBox3.Font, FontStyle.Italic) : new Font(textBox3.Font.FontFamily, textBox3.Font.Size);
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the sample's whole style with the combo's pick, so an italic added by
            // checkBox2 is lost unless the pick includes it.
            textBox3.Font = new Font(textBox3.Font, (FontStyle)comboBox1.SelectedItem);
        }

        /// <summary>
        /// Reads the three selections fresh on each call; the size text is parsed back, e.g. "8.25"
        /// gives 8.25f. Each call returns a new Font for the caller.
        /// </summary>
        private Font DoGetFont()
        {
            if (listBox1.SelectedIndex < 0 || listBox2.SelectedIndex < 0) return null;
            if (comboBox1.SelectedIndex < 0) return null;
            Font f = new Font(
                (string)listBox1.SelectedItem,
                float.Parse(listBox2.SelectedItem.ToString()),
                (FontStyle)comboBox1.SelectedItem
                );
            return f;
        }
        /// <summary>
        /// Fills listBox2 once with each value the standard_font_sizes enum yields, then lists
        /// every family, since the empty filter text is a prefix of every name.
        /// </summary>
        private void DoInitPickerControl()
        {
            foreach (float x in NorsaLia.nxEnum.GetEnumValues(typeof(standard_font_sizes)))
                listBox2.Items.Add(x.ToString());
            DoUpdateListBox(textBox1, listBox1);
        }
        private void DoSetFont(Font value)
        {
            if (value == null) return;
            // A font set from code is no pick: dwn keeps ValueChanged back while it is set.
            dwn = true;
            // FindStringExact gives -1 when the family is not listed, such as one filtered out by
            // prefix or by the fixed-pitch check, which clears the selection. The change runs
            // listBox1_SelectedIndexChanged and DoUpdateFont while dwn is set, so no ValueChanged
            // is raised.
            listBox1.SelectedIndex = listBox1.FindStringExact(value.FontFamily.Name);
            // A size the list does not hold (8.25) is put in among the listed sizes, in order.
            int i = listBox2.FindStringExact(value.SizeInPoints.ToString());
            if (i < 0)
            {
                // Example: with sizes 8, 9, 10 and a value of 8.25, 8 is smaller and the loop
                // moves on, 9 is not, so i stops at 1 and 8.25 goes between 8 and 9. An inserted
                // size stays in the list for later picks.
                for (i = 0; i < listBox2.Items.Count && float.Parse(listBox2.Items[i].ToString()) < value.SizeInPoints; i++) ;
                listBox2.Items.Insert(i, value.SizeInPoints.ToString());
            }
            listBox2.SelectedIndex = i;
            FontStyle f = value.Style;
            // The font's own style is selected; a combined one (Bold, Italic), which the list of
            // single styles lacks, is put in.
            if (!comboBox1.Items.Contains(f))
                comboBox1.Items.Add(f);
            // comboBox1 is sorted, so Add may place the style anywhere; selecting by item rather
            // than index copes with that.
            comboBox1.SelectedItem = f;
            dwn = false;
        }
        private void DoUpdateFont()
        {
            // All three selections are needed to build a font; partial states, such as while the
            // style combo is being rebuilt, return quietly.
            if (listBox1.SelectedIndex < 0 || listBox2.SelectedIndex < 0 || comboBox1.SelectedIndex < 0) return;
            textBox3.Font = new Font(
                (string)listBox1.SelectedItem,
                float.Parse(listBox2.SelectedItem.ToString()),
                (FontStyle)comboBox1.SelectedItem
                );
            // A family or a size picked gives another font.
            if (!dwn) DoValueChanged();
        }
        /// <summary>
        /// Case-insensitive prefix match of each family name against tb's text; empty text keeps
        /// every family. listBox3 is refilled with its fixed 14 sample sizes on every call,
        /// whatever tb and lb are.
        /// </summary>
        private void DoUpdateListBox(TextBox tb, ListBox lb)
        {
            lb.Items.Clear();
            foreach (FontFamily f in Families)
                if (f.Name.ToLower().StartsWith(tb.Text.ToLower()))
                    lb.Items.Add(f.Name);
            listBox3.Items.Clear();
            listBox3.ColumnWidth = 68;
            listBox3.Items.Add("8");
            listBox3.Items.Add("9");
            listBox3.Items.Add("10");
            listBox3.Items.Add("11");
            listBox3.Items.Add("12");
            listBox3.Items.Add("14");
            listBox3.Items.Add("16");
            listBox3.Items.Add("18");
            listBox3.Items.Add("20");
            listBox3.Items.Add("22");
            listBox3.Items.Add("24");
            listBox3.Items.Add("26");
            listBox3.Items.Add("28");
            listBox3.Items.Add("36");
        }
        private void DoUpdateStyles(string name)
        {
            // dwn holds back ValueChanged during the rebuild's own selection changes; it is
            // cleared before the closing DoUpdateFont, so that call does raise it.
            dwn = true;
            FontStyle s1, s2;
            int i = comboBox1.SelectedIndex;
            // Regular stands in for the prior style when none was selected.
            if (i < 0) s2 = FontStyle.Regular;
            else s2 = (FontStyle)comboBox1.SelectedItem;
            comboBox1.Items.Clear();
            foreach (FontStyle s in Styles[name])
            {
                comboBox1.Items.Add(s);
                // A style qualifies when all its flags lie in the prior style, and the first that
                // qualifies while nothing is selected gets the selection. Regular is 0, so (s2 &
                // Regular) == Regular holds for any prior style.
                if ((s2 & s) == s) if (i < 0 || comboBox1.SelectedIndex < 0) comboBox1.SelectedItem = s;
            }
            // A family where no style qualified falls back to its first item.
            if (comboBox1.SelectedIndex < 0) comboBox1.SelectedIndex = 0;
            dwn = false;
            DoUpdateFont();
        }
        /// <summary>
        /// Builds the layout: the family and size lists with their read-only text boxes in the
        /// Include group, the sample box and sample-size list on a panel in the Example group, and
        /// the style combo below. comboBox1 raises ValueChanged only on SelectionChangeCommitted,
        /// which fires for a user pick, so selections set by code do not raise it.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.nxPromptLabel1 = new WelroNix.nxPromptLabel();
            this.nxPromptLabel2 = new WelroNix.nxPromptLabel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.nxPromptLabel3 = new WelroNix.nxPromptLabel();
            this.nxPromptLabel4 = new WelroNix.nxPromptLabel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 24);
            this.textBox1.Size = new System.Drawing.Size(185, 23);
            this.textBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBox1.ReadOnly = true;
            this.textBox1.TextChanged += textBox1_TextChanged;
            // 
            // nxPromptLabel1
            // 
            this.nxPromptLabel1.Location = new System.Drawing.Point(8, 8);
            this.nxPromptLabel1.Size = new System.Drawing.Size(184, 16);
            this.nxPromptLabel1.Text = "Font Name";
            this.nxPromptLabel1.AutoEllipsis = false;
            this.nxPromptLabel1.AutoSize = false;
            this.nxPromptLabel1.Size = new System.Drawing.Size(75, 16);
            this.nxPromptLabel1.Prompt = "Font Name";
            this.nxPromptLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // nxPromptLabel2
            // 
            this.nxPromptLabel2.Location = new System.Drawing.Point(200, 8);
            this.nxPromptLabel2.Size = new System.Drawing.Size(57, 16);
            this.nxPromptLabel2.Text = "Font Size";
            this.nxPromptLabel2.AutoEllipsis = false;
            this.nxPromptLabel2.AutoSize = false;
            this.nxPromptLabel2.Size = new System.Drawing.Size(45, 16);
            this.nxPromptLabel2.Prompt = "Font Size";
            this.nxPromptLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(200, 24);
            this.textBox2.Size = new System.Drawing.Size(56, 23);
            this.textBox2.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBox2.ReadOnly = true;
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox2.TextChanged += textBox2_TextChanged;
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(8, 48);
            this.listBox1.Size = new System.Drawing.Size(184, 29);
            this.listBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox1.IntegralHeight = true;
            this.listBox1.SelectedIndex = -1;
            this.listBox1.SelectedItem = null;
            // One family (and, below, one size) makes the font: a second pick replaces the first.
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.listBox1.SelectedIndexChanged += listBox1_SelectedIndexChanged;
            // 
            // listBox2
            // 
            this.listBox2.Location = new System.Drawing.Point(200, 48);
            this.listBox2.Size = new System.Drawing.Size(56, 29);
            this.listBox2.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.listBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox2.IntegralHeight = true;
            this.listBox2.SelectedIndex = -1;
            this.listBox2.SelectedItem = null;
            this.listBox2.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.listBox2.SelectedIndexChanged += listBox2_SelectedIndexChanged;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(16, 24);
            this.textBox3.Size = new System.Drawing.Size(167, 23);
            this.textBox3.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBox3.ReadOnly = true;
            this.textBox3.Text = "AaBbYyZz...";
            this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // listBox3
            // 
            this.listBox3.Location = new System.Drawing.Point(16, 48);
            this.listBox3.MultiColumn = true;
            this.listBox3.Size = new System.Drawing.Size(240, 29);
            this.listBox3.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.listBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox3.ColumnWidth = 68;
            this.listBox3.IntegralHeight = false;
            this.listBox3.SelectedIndex = -1;
            this.listBox3.SelectedItem = null;
            this.listBox3.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox3.SelectedIndexChanged += listBox3_SelectedIndexChanged;
            // 
            // nxPromptLabel3
            // 
            this.nxPromptLabel3.Location = new System.Drawing.Point(8, 176);
            this.nxPromptLabel3.Size = new System.Drawing.Size(248, 16);
            this.nxPromptLabel3.Text = "Style";
            this.nxPromptLabel3.AutoEllipsis = false;
            this.nxPromptLabel3.AutoSize = false;
            this.nxPromptLabel3.Size = new System.Drawing.Size(75, 16);
            this.nxPromptLabel3.Prompt = "Style";
            this.nxPromptLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // nxPromptLabel4
            // 
            this.nxPromptLabel4.Location = new System.Drawing.Point(8, 16);
            this.nxPromptLabel4.Size = new System.Drawing.Size(92, 16);
            this.nxPromptLabel4.Text = "Sample";
            this.nxPromptLabel4.AutoEllipsis = false;
            this.nxPromptLabel4.AutoSize = false;
            this.nxPromptLabel4.Size = new System.Drawing.Size(75, 16);
            this.nxPromptLabel4.Prompt = "Sample";
            this.nxPromptLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // checkBox2
            // 
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Location = new System.Drawing.Point(160, 8);
            this.checkBox2.Size = new System.Drawing.Size(88, 17);
            this.checkBox2.Text = "Antialias text";
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.checkBox2.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox2.Checked = true;
            this.checkBox2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBox2.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.checkBox2.CheckedChanged += checkBox2_CheckedChanged;
            // 
            // checkBox1
            // 
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Location = new System.Drawing.Point(8, 8);
            this.checkBox1.Size = new System.Drawing.Size(96, 17);
            this.checkBox1.Text = "Show only fixed";
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.checkBox1.Appearance = System.Windows.Forms.Appearance.Normal;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // comboBox1
            // 
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Location = new System.Drawing.Point(192, 192);
            this.comboBox1.Size = new System.Drawing.Size(64, 24);
            this.comboBox1.AllowDrop = false;
            this.comboBox1.AutoCompleteMode = AutoCompleteMode.None;
            this.comboBox1.AutoCompleteSource = AutoCompleteSource.None;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.DropDownWidth = 100;
            this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.comboBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.comboBox1.MaxDropDownItems = 30;
            this.comboBox1.Sorted = true;
            this.comboBox1.SelectedIndex = -1;
            this.comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // A style picked gives another font.
            this.comboBox1.SelectionChangeCommitted += delegate { DoValueChanged(); };
            // 
            // panel1
            // 
            this.panel1.Store("BkColor", System.Drawing.Color.White);
            this.panel1.Location = new System.Drawing.Point(8, 80);
            this.panel1.Size = new System.Drawing.Size(248, 88);
            this.panel1.Controls.AddRange(new Control[] { this.listBox3, this.textBox3 });
            // 
            // groupBox1
            // 
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Size = new System.Drawing.Size(248, 64);
            this.groupBox1.Text = "Include";
            this.groupBox1.BackColor = SystemColors.Control;
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.groupBox1.Controls.AddRange(new Control[] { this.listBox2, this.textBox2, this.nxPromptLabel2, this.nxPromptLabel1, this.listBox1, this.textBox1 });
            // 
            // groupBox2
            // 
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Location = new System.Drawing.Point(8, 80);
            this.groupBox2.Size = new System.Drawing.Size(248, 112);
            this.groupBox2.Text = "Example";
            this.groupBox2.BackColor = SystemColors.Control;
            this.groupBox2.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.groupBox2.Controls.AddRange(new Control[] { this.panel1, this.nxPromptLabel4 });
            // 
            // nxFontPickerControl
            // 
            this.DockPadding.Top = 1;
            this.DockPadding.Bottom = 1;
            this.DockPadding.Left = 1;
            this.DockPadding.Right = 1;
            this.Store("PickerSize", new Size(264, 328));
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.AddRange(new Control[] { this.comboBox1, this.nxPromptLabel3, this.checkBox1, this.checkBox2, this.groupBox1, this.groupBox2 });
            this.ResumeLayout(false);
            this.PerformLayout();
            this.checkBox1.Visible = true;
            this.checkBox2.Visible = true;
            this.groupBox1.Visible = true;
            this.groupBox2.Visible = true;
        }

        /// <summary>
        /// Managed mirror of the Win32 LOGFONT in field order, with one-byte flags and a
        /// 32-character inline face name, as Font.ToLogFont fills it and Font.FromLogFont reads it;
        /// reordering or resizing fields breaks that marshaling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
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
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string lfFaceName;
            public LOGFONT() { }
        }
        /// <summary>
        /// Byte-sized to fit the one-byte lfCharSet field. HANGEUL_CHARSET and HANGUL_CHARSET share
        /// one value, so either name may print and both parse. FontToString omits DEFAULT_CHARSET.
        /// </summary>
        internal enum FontCharSet : byte
        {
            [Description("Ansi")]
            ANSI_CHARSET = 0,
            [Description("Chinese Big 5")]
            CHINESEBIG5_CHARSET = 0x88,
            [Description("Mac")]
            MAC_CHARSET = 0x4D,
            [Description("Russian")]
            RUSSIAN_CHARSET = 0xCC,
            [Description("Default")]
            DEFAULT_CHARSET = 0x01,
            [Description("East Europe")]
            EASTEUROPE_CHARSET = 0xEE,
            [Description("GB2313")]
            GB2312_CHARSET = 0x86,
            [Description("Greek")]
            GREEK_CHARSET = 0xA1,
            [Description("Hangeul")]
            HANGEUL_CHARSET = 0x81,
            [Description("Arabic")]
            ARABIC_CHARSET = 0xB2,
            [Description("Baltic")]
            BALTIC_CHARSET = 0xBA,
            [Description("Hebrew")]
            HEBREW_CHARSET = 0xB1,
            [Description("Shift JIS")]
            SHIFTJIS_CHARSET = 0x80,
            [Description("Johab")]
            JOHAB_CHARSET = 0x82,
            [Description("Hanggul")]
            HANGUL_CHARSET = 0x81,
            [Description("Oem")]
            OEM_CHARSET = 0xFF,
            [Description("Symbol")]
            SYMBOL_CHARSET = 0x02,
            [Description("Turkish")]
            TURKISH_CHARSET = 0xA2,
            [Description("Vietnamese")]
            VIETNAMESE_CHARSET = 0xA3,
            [Description("Thai")]
            THAI_CHARSET = 0xDE,
        }
        /// <summary>
        /// DEFAULT_QUALITY, the zero value, is the one FontToString omits; the others print by
        /// name.
        /// </summary>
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
        /// OUT_DEFAULT_PRECIS, the zero value, is omitted by FontToString.
        /// </summary>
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
        /// <summary>
        /// Not marked Flags, so a combined value prints as a number, which Enum.Parse still reads
        /// back.
        /// </summary>
        internal enum FontClipPrecision : byte
        {
            CLIP_DEFAULT_PRECIS = 0,
            CLIP_CHARACTER_PRECIS = 1,
            CLIP_STROKE_PRECIS = 2,
            CLIP_MASK = 15,
            CLIP_LH_ANGLES = 16,
            CLIP_TT_ALWAYS = 32,
            CLIP_DFA_DISABLE = 64,
            CLIP_EMBEDDED = 128
        }
        /// <summary>
        /// Marked Flags so a pitch bit and a family value combine, printing as comma-separated
        /// names. DEFAULT_PITCH and FF_DONTCARE are both 0; only a whole value of 0 counts as
        /// default in FontToString.
        /// </summary>
        [Flags]
        internal enum FontPitchAndFamily : byte
        {
            DEFAULT_PITCH = 0,
            FIXED_PITCH = 1,
            VARIABLE_PITCH = 2,
            FF_DONTCARE = 0,
            FF_ROMAN = 16,
            FF_SWISS = 32,
            FF_MODERN = 48,
            FF_SCRIPT = 64,
            FF_DECORATIVE = 80
        }
        /// <summary>
        /// int-sized to fill the four-byte lfWeight. A weight between members, e.g. 550, prints as
        /// 550 and parses back.
        /// </summary>
        internal enum FontWeight : int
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

        /// <summary>
        /// Rebuilds the style list for the newly selected family and keeps the style selected
        /// (a combined one such as Bold, Italic is put in again; Regular when none was) when the
        /// family has it, else selects its first style. With no family selected, the combo is
        /// emptied.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Taken before Clear, which drops the selection.
            object style = comboBox1.SelectedItem;
            comboBox1.Items.Clear();
            if (listBox1.SelectedIndex > -1)
            {
                FontStyle[] s = (FontStyle[])Enum.GetValues(typeof(FontStyle));
                // A FontFamily is built from the selected name for each test.
                foreach (FontStyle f in s)
                    if (new FontFamily((string)listBox1.SelectedItem).IsStyleAvailable(f))
                        comboBox1.Items.Add(f);
                // A combined prior style such as Bold, Italic is not among the single styles
                // listed, so it is put back when the family supports it.
                if (style != null && !comboBox1.Items.Contains(style) && new FontFamily((string)listBox1.SelectedItem).IsStyleAvailable((FontStyle)style))
                    comboBox1.Items.Add(style);
                // IndexOf gives -1 for a style not in the list, and Math.Max turns that into the
                // first item; with no prior style, Regular is looked for.
                comboBox1.SelectedIndex = Math.Max(0, comboBox1.Items.IndexOf(style ?? FontStyle.Regular));
            }
            else comboBox1.Text = null;
            // Returns early when no family is selected; otherwise restyles the sample and raises
            // ValueChanged unless dwn is set.
            DoUpdateFont();
        }

        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A size pick reaches Value through DoUpdateFont.
            DoUpdateFont();
        }

        private void listBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselection gives -1 and is ignored. With extended multi-select, SelectedItem is the
            // first selected size. Only the sample changes, never Value.
            if (listBox3.SelectedIndex < 0) return;
            textBox3.Font = new Font(textBox3.Font.FontFamily, float.Parse((string)listBox3.SelectedItem), textBox3.Font.Style);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The family list follows the filter text on each change.
            DoUpdateListBox(textBox1, listBox1);
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // Selects a size only when the text equals a listed item; e.g. "10" selects it, "10.0"
            // does nothing.
            if (listBox2.Items.IndexOf(textBox2.Text) > -1) listBox2.SelectedItem = textBox2.Text;
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            // Whole numbers only; text int.Parse rejects, such as the default sample text, leaves
            // the font as it was.
            try { textBox3.Font = new Font(textBox3.Font.FontFamily, int.Parse(textBox3.Text), textBox3.Font.Style); }
            catch { }
        }

        #endregion Methods
    }
}
