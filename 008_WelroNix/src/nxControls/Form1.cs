/*
 * Builds a showcase window for the WelroNix controls. The designer method creates and lays out the
 * controls. The Load handler then pairs nx controls with small wrapper objects shown in
 * PropertyGrids, so editing a grid row sets the live control. Each nested wrapper holds one
 * control, fixed in its constructor, and forwards a chosen subset of that control's properties,
 * with attributes that drive how the grid shows them. Event handlers either report a picker's
 * value in a message box or hand one picker's new value to the next. So a font change sets the
 * date, the date's time of day sets the time picker, and so on down the chain.
 */
namespace nxControls
{
    using WelroNix;
    using nxControls.Telnovan;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private nxPromptLabel nxPromptLabel1;
        private TextBox textBox1;
        private PropertyGrid propertyGrid1;
        private Button button3;
        private Button button2;
        private Button button1;
        private nxFocusIndicator nxFocusIndicator1;
        private PropertyGrid propertyGrid2;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private TextBox textBox2;
        private GroupBox groupBox2;
        private TextBox textBox3;
        private TabPage tabPage3;
        private PropertyGrid propertyGrid3;
        private GroupBox groupBox3;
        private TextBox textBox4;
        private nxTabControl nxTabControl1;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private PictureBox pictureBox2;
        private Button button5;
        private Button button4;
        private Button button6;
        private Button button7;
        private PictureBox pictureBox3;
        private TabPage tabPage6;
        private GroupBox groupBox4;
        private TextBox textBox5;
        private PropertyGrid propertyGrid4;
        private nxDatePickerControl nxDatePickerControl1;
        private nxDatePicker nxDatePicker1;
        private nxPromptLabel nxPromptLabel2;
        private TabPage tabPage7;
        private GroupBox groupBox5;
        private TextBox textBox6;
        private PropertyGrid propertyGrid5;
        private nxPromptLabel nxPromptLabel3;
        private nxFontPickerControl nxFontPickerControl1;
        private nxFontPicker nxFontPicker1;
        private TabPage tabPage8;
        private GroupBox groupBox6;
        private TextBox textBox7;
        private PropertyGrid propertyGrid6;
        private nxPromptLabel nxPromptLabel4;
        private nxTimePicker nxTimePicker1;
        private nxTimePickerControl nxTimePickerControl1;
        private nxTextBox nxTextBox1;
        private nxPromptLabel nxPromptLabel5;
        private nxPromptLabel nxPromptLabel6;
        private nxTextBox nxTextBox2;
        private nxPromptLabel nxPromptLabel7;
        private nxTextBox nxTextBox3;
        private TabPage tabPage9;
        private GroupBox groupBox7;
        private TextBox textBox8;
        private PropertyGrid propertyGrid7;
        private nxPromptLabel nxPromptLabel8;
        private nxListBoxPicker nxListBoxPicker1;
        private nxPromptLabel nxPromptLabel9;
        private nxTextBox nxTextBox4;
        private nxListBoxPickerControl nxListBoxPickerControl1;
        private TabPage tabPage10;
        private nxGuidPicker nxGuidPicker1;
        private nxPromptLabel nxPromptLabel10;
        private nxTextBox nxTextBox5;
        private nxPromptLabel nxPromptLabel11;
        private GroupBox groupBox8;
        private TextBox textBox9;
        private PropertyGrid propertyGrid8;
        private nxGuidPickerControl nxGuidPickerControl1;
        private TabPage tabPage11;
        private nxIntBox nxIntBox1;
        private nxFloatBox nxFloatBox1;
        private nxEditBox nxEditBox1;
        private GroupBox groupBox9;
        private TextBox textBox10;
        private PropertyGrid propertyGrid9;
        private nxTimeBox nxTimeBox1;
        private TextBox textBox11;
        private nxPromptLabel nxPromptLabel12;
        private SplitContainer splitContainer1;
        private nxPromptLabel nxPromptLabel13;
        private nxTextBox nxTextBox6;
        private GroupBox groupBox10;
        private GroupBox groupBox11;
        private SplitContainer splitContainer2;
        private GroupBox groupBox13;
        private GroupBox groupBox12;
        private nxPromptLabel nxPromptLabel14;
        private nxTextBox nxTextBox7;
        private SplitContainer splitContainer3;
        private GroupBox groupBox15;
        private GroupBox groupBox14;
        private nxPromptLabel nxPromptLabel15;
        private nxTextBox nxTextBox8;
        private SplitContainer splitContainer4;
        private GroupBox groupBox16;
        private GroupBox groupBox17;
        private SplitContainer splitContainer5;
        private GroupBox groupBox18;
        private GroupBox groupBox19;
        private nxPromptLabel nxPromptLabel16;
        private nxTextBox nxTextBox9;
        private nxPromptLabel nxPromptLabel17;
        private nxTextBox nxTextBox10;
        private TabPage tabPage12;
        private PropertyGrid propertyGrid10;
        private GroupBox groupBox22;
        private TextBox textBox12;
        private SplitContainer splitContainer6;
        private GroupBox groupBox20;
        private nxPromptLabel nxPromptLabel18;
        private nxTextBox nxTextBox11;
        private nxPromptLabel nxPromptLabel19;
        private GroupBox groupBox21;
        private nxPromptLabel nxPromptLabel20;
        private nxTextBox nxTextBox12;
        private nxFilePickerControl nxFilePickerControl1;
        private nxFilePicker nxFilePicker1;
        private TabPage tabPage13;
        private GroupBox groupBox23;
        private TextBox textBox13;
        private PropertyGrid propertyGrid11;
        private Button button8;
        private Button button9;
        private Button button10;
        private PictureBox pictureBox4;
        private IContainer components = null;

        public Form1()
        {
            // InitializeComponent runs first so that the designer's controls exist and the Load
            // handler is hooked before the next call runs.
            this.InitializeComponent();
            this.InitializeShowcasePages();
        }

        /// <summary>
        /// Load fires once, after the constructor and before the form is first shown, so the grids
        /// stay empty until here. Each wrapper keeps a reference to its control, not a copy of its
        /// values. The grid therefore reads the control's current state on every refresh, and each
        /// edit goes through a wrapper setter into the control.
        /// </summary>
        private void Form1_Load (object sender, EventArgs e)
        {
            nxFocusIndicatorDemoProperties properties = new nxFocusIndicatorDemoProperties(this.nxFocusIndicator1);
            this.propertyGrid1.SelectedObject = properties;
            nxPromptLabelDemoProperties properties2 = new nxPromptLabelDemoProperties(this.nxPromptLabel1);
            this.propertyGrid2.SelectedObject = properties2;
            nxTabControlDemoProperties properties3 = new nxTabControlDemoProperties(this.nxTabControl1);
            this.propertyGrid3.SelectedObject = properties3;
            nxPromptLabelDemoProperties properties4 = new nxPromptLabelDemoProperties(this.nxPromptLabel2);
            this.propertyGrid4.SelectedObject = properties4;
            nxDatePickerDemoProperties properties5 = new nxDatePickerDemoProperties(this.nxDatePicker1);
            this.propertyGrid5.SelectedObject = properties5;
            nxFontPickerDemoProperties properties6 = new nxFontPickerDemoProperties(this.nxFontPicker1);
            this.propertyGrid6.SelectedObject = properties6;
            nxListBoxPickerControl control = new nxListBoxPickerControl();
            Bitmap bitmap = new Bitmap(new MemoryStream(Extractor.GetEmbeddedResource("nxControls.Images.logoButton.bmp")));
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            control.Image = bitmap;
            control.Text = "";
            control.ImageOnly = true;
            DataTable table = new DataTable();
            table.Columns.Add("kind", typeof(string));
            table.Columns.Add("time", typeof(long));
            table.Columns.Add("level", typeof(uint));
            table.Columns.Add("icon", typeof(string));
            // Making kind the primary key means each row's kind must be distinct: a second "noon"
            // row would make Rows.Add throw a ConstraintException. The int literals are converted
            // to each column's type, for example 18 to a long for time and 0 to a uint for level.
            table.PrimaryKey = new DataColumn[] { table.Columns["kind"] };
            table.Rows.Add(new object[] { "sunset", 18, 0, "sunset" });
            table.Rows.Add(new object[] { "dawn", 4, 10, "sunrise" });
            table.Rows.Add(new object[] { "morning", 8, 20, "morning" });
            table.Rows.Add(new object[] { "noon", 12, 50, "day" });
            table.Rows.Add(new object[] { "afternoon", 16, 30, "day" });
            control.BindingSource = new BindingSource(table, "");
            control.BoundProperty = "kind";
            control.UseTextForAutoComplete = true;
            nxListBoxPickerDemoProperties properties7 = new nxListBoxPickerDemoProperties(this.nxListBoxPicker1);
            this.propertyGrid7.SelectedObject = properties7;
            nxTimePickerControl control2 = new nxTimePickerControl();
            // For each image button, the colour of the top-left pixel is taken as the background,
            // and MakeTransparent clears every pixel of that colour. The MemoryStream is left open
            // on purpose, because a GDI+ Bitmap built from a stream needs that stream for as long
            // as the bitmap lives.
            bitmap = new Bitmap(new MemoryStream(Extractor.GetEmbeddedResource("nxControls.Images.clockMini.ico")));
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            control2.Image = bitmap;
            control2.Width = 18;
            this.nxListBoxPickerControl1.Buttons.Add(control2);
            // The calendar image is read as an Icon and turned into a bitmap with ToBitmap, which
            // keeps the icon's own alpha, so it skips the transparency-key step the other two
            // buttons need.
            Icon icon = new Icon(new MemoryStream(Extractor.GetEmbeddedResource("nxControls.Images.calendarMini.ico")));
            nxDatePickerControl control3 = new nxDatePickerControl();
            control3.Image = icon.ToBitmap();
            control3.Width = 18;
            this.nxListBoxPickerControl1.Buttons.Add(control3);
            nxFontPickerControl control4 = new nxFontPickerControl();
            bitmap = new Bitmap(new MemoryStream(Extractor.GetEmbeddedResource("nxControls.Images.FontMini.png")));
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            control4.Image = bitmap;
            control4.Width = 18;
            this.nxListBoxPickerControl1.Buttons.Add(control4);
            // The tags are set by position, so indexes 0, 1 and 2 match the time, date and font
            // buttons only while the three Adds above run in this order on a collection that held
            // no buttons before them.
            this.nxListBoxPickerControl1.Buttons[0].Tag = "TimePickerControl";
            this.nxListBoxPickerControl1.Buttons[1].Tag = "DatePickerControl";
            this.nxListBoxPickerControl1.Buttons[2].Tag = "FontPickerControl";
            nxTimePickerDemoProperties properties8 = new nxTimePickerDemoProperties(this.nxTimePicker1);
            this.propertyGrid8.SelectedObject = properties8;
            nxPromptLabelDemoProperties properties9 = new nxPromptLabelDemoProperties(this.nxPromptLabel4);
            this.propertyGrid9.SelectedObject = properties9;
            nxIntBoxDemoProperties properties10 = new nxIntBoxDemoProperties(this.nxIntBox1);
            this.propertyGrid10.SelectedObject = properties10;
            nxFloatBoxDemoProperties properties11 = new nxFloatBoxDemoProperties(this.nxFloatBox1);
            this.propertyGrid11.SelectedObject = properties11;
        }

        private void nxFocusIndicator1_OnCanIndicateFocus (object sender, nxCanIndicateFocusEventArgs e)
        {
            // Every target other than nxPromptLabel1 is vetoed. For nxPromptLabel1 the flag is
            // left as the indicator passed it in, not forced to true. The designer links the
            // indicator to that same label.
            if (e.Target != this.nxPromptLabel1)
            {
                e.CanIndicateFocus = false;
            }
        }

        private void button4_Click (object sender, EventArgs e)
        {
            // Both values are read from the guid picker control on its tab: the result it last
            // closed with (None until then) and the Guid its box holds.
            MessageBox.Show("dialogResult " + this.nxGuidPickerControl1.DialogResult.ToString() + " Value " + this.nxGuidPickerControl1.Value.ToString());
        }

        private void button5_Click (object sender, EventArgs e)
        {
            // The verbatim string keeps its line breaks and leading spaces, so the value starts
            // with a newline, followed by four indented rows under a header row.
            this.nxListBoxPickerControl1.Value = @"
                kind     time level
                sunrise    5    70
                day       12    90
                sunset    19    80
                night     -1    40";
        }

        private void button6_Click (object sender, EventArgs e)
        {
            // A single word, unlike the multi-row block that button5 sets.
            this.nxListBoxPickerControl1.Value = "sunset";
        }

        private void button7_Click (object sender, EventArgs e)
        {
            // The old text is saved before the setter runs, so it can be appended afterwards. If
            // the control held "dawn", it ends with the new block followed by " dawn".
            string text = this.nxListBoxPickerControl1.Text;
            this.nxListBoxPickerControl1.Text = @"
                kind level
                sunrise 70
                day 90
                sunset 80
                night 40";
            // Text is read back after it has been set, so the old text is appended to whatever the
            // control kept from the block, not to the literal itself.
            this.nxListBoxPickerControl1.Text = this.nxListBoxPickerControl1.Text + " " + text;
        }

        private void nxTimePickerControl1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("TimeSpan " + this.nxTimePickerControl1.Value.ToString());
        }

        private void nxDatePickerControl1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("DateTime " + this.nxDatePickerControl1.Value.ToString());
        }

        private void nxFontPickerControl1_ValueChanged (object sender, EventArgs e)
        {
            // The control has no text of its own: the message shows the font picked.
            MessageBox.Show("Value " + this.nxFontPickerControl1.Value);
        }

        private void nxListBoxPickerControl1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("Value " + this.nxListBoxPickerControl1.Value.ToString());
        }

        private void nxBox_ValidatingMsg (object sender, nxValidatingMsgArgs e)
        {
            // The int, float and time boxes raise this as their text is checked, at each key
            // release, with ValidatingFailed telling whether it failed: only a failure is shown.
            if (e.ValidatingFailed)
                MessageBox.Show("ErrMsg " + e.ValidatingMsg);
        }

        private void nxGuidPicker1_ValueChanged (object sender, EventArgs e)
        {
            // The guid picker's value is a Guid; the file picker takes its text, and lists a
            // name it does not hold as a new row.
            this.nxFilePicker1.Value = this.nxGuidPicker1.Value.ToString();
        }

        private void nxGuidPickerControl1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("Value " + this.nxGuidPickerControl1.Value.ToString());
        }

        private void nxListBoxPicker1_ValueChanged (object sender, EventArgs e)
        {
            // The list holds a kind, or the time the chain handed it, and no Guid: a change of the
            // list gives the guid picker a new Guid.
            this.nxGuidPicker1.Value = Guid.NewGuid();
        }

        private void nxTimePicker1_ValueChanged (object sender, EventArgs e)
        {
            // The TimeSpan is passed through unchanged as the list picker's value. A date whose
            // time of day is 14:05:12 reaches here as 14:05:12 and goes on to the list picker.
            this.nxListBoxPicker1.Value = this.nxTimePicker1.Value;
        }

        private void nxDatePicker1_ValueChanged (object sender, EventArgs e)
        {
            // The date's time of day is handed to the time picker, so a date change also drives
            // the time picker and, as far as each set raises ValueChanged, the list, guid and file
            // pickers.
            this.nxTimePicker1.Value = this.nxDatePicker1.Value.TimeOfDay;
        }

        private void nxFontPicker1_ValueChanged (object sender, EventArgs e)
        {
            // Any font change resets the date picker to the current local date and time. That set
            // is the first step of the chain that the date handler continues.
            this.nxDatePicker1.Value = DateTime.Now;
        }

        private void nxFilePickerControl1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("DialogResult: " + this.nxFilePickerControl1.DialogResult.ToString() + " \r\n Value: " + this.nxFilePickerControl1.Value.ToString() + " \r\n FileName: " + this.nxFilePickerControl1.FileName + " \r\n FilterIndex: " +  this.nxFilePickerControl1.FilterIndex.ToString());
        }

        private void nxFilePicker1_ValueChanged (object sender, EventArgs e)
        {
            MessageBox.Show("Value: " + this.nxFilePicker1.Value.ToString() + " \r\n FileName: " + this.nxFilePicker1.FileName + " \r\n FilterIndex: " + this.nxFilePicker1.FilterIndex.ToString());
        }

        private void button10_Click (object sender, EventArgs e)
        {
            // This sets the index directly, not through Value. The file picker's ValueChanged
            // handler reports whatever index the picker holds at that moment.
            this.nxFilePicker1.FilterIndex = 2;
        }

        private void button9_Click (object sender, EventArgs e)
        {
            // The file name is set directly, apart from Value. The message in
            // nxFilePicker1_ValueChanged shows both side by side.
            this.nxFilePicker1.FileName = "bb";
        }

        protected override void Dispose (bool disposing)
        {
            // components is only disposed when called through Dispose(), not from a finalizer, and
            // only if it was ever assigned. It starts as null and nothing in this class sets it.
            // base.Dispose still disposes the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, sets their properties and builds the parent tree. Layout is
        /// suspended on each container first and resumed at the end, so the many size and location
        /// sets don't trigger a layout pass each. The picture boxes get BeginInit and EndInit for
        /// the same reason. Sizes are in hex: the client area 0x264 by 0x298 is 612 by 664 pixels,
        /// and splitContainer1 starts at y 0x119, the tab control's height, and is hidden. A
        /// control has one parent, so tabPage4 and tabPage5 end up in nxTabControl1, whose Add runs
        /// after tabControl1's. Reordering those blocks moves the pages.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.tabPage8 = new TabPage();
            this.propertyGrid8 = new PropertyGrid();
            this.groupBox10 = new GroupBox();
            this.groupBox11 = new GroupBox();
            this.groupBox6 = new GroupBox();
            this.propertyGrid6 = new PropertyGrid();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.button3 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.nxFocusIndicator1 = new nxFocusIndicator();
            this.textBox1 = new TextBox();
            this.nxPromptLabel1 = new nxPromptLabel();
            this.propertyGrid1 = new PropertyGrid();
            this.tabPage2 = new TabPage();
            this.pictureBox1 = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.textBox2 = new TextBox();
            this.groupBox2 = new GroupBox();
            this.textBox3 = new TextBox();
            this.nxPromptLabel2 = new nxPromptLabel();
            this.propertyGrid2 = new PropertyGrid();
            this.tabPage3 = new TabPage();
            this.nxTabControl1 = new nxTabControl();
            this.tabPage4 = new TabPage();
            this.tabPage5 = new TabPage();
            this.pictureBox2 = new PictureBox();
            this.button5 = new Button();
            this.button4 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.pictureBox3 = new PictureBox();
            this.groupBox3 = new GroupBox();
            this.textBox4 = new TextBox();
            this.propertyGrid3 = new PropertyGrid();
            this.tabPage6 = new TabPage();
            this.groupBox4 = new GroupBox();
            this.textBox5 = new TextBox();
            this.nxDatePicker1 = new nxDatePicker();
            this.nxDatePickerControl1 = new nxDatePickerControl();
            this.propertyGrid4 = new PropertyGrid();
            this.tabPage7 = new TabPage();
            this.groupBox5 = new GroupBox();
            this.textBox6 = new TextBox();
            this.nxFontPicker1 = new nxFontPicker();
            this.nxFontPickerControl1 = new nxFontPickerControl();
            this.propertyGrid5 = new PropertyGrid();
            this.nxPromptLabel3 = new nxPromptLabel();
            this.nxTimePicker1 = new nxTimePicker();
            this.nxTimePickerControl1 = new nxTimePickerControl();
            this.nxTextBox1 = new nxTextBox();
            this.nxPromptLabel5 = new nxPromptLabel();
            this.nxPromptLabel6 = new nxPromptLabel();
            this.nxTextBox2 = new nxTextBox();
            this.nxPromptLabel7 = new nxPromptLabel();
            this.nxTextBox3 = new nxTextBox();
            this.nxPromptLabel4 = new nxPromptLabel();
            this.splitContainer1 = new SplitContainer();
            this.propertyGrid9 = new PropertyGrid();
            this.groupBox9 = new GroupBox();
            this.textBox10 = new TextBox();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.nxTabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox9.SuspendLayout();
            base.SuspendLayout();
            this.tabPage8.Location = new Point(4, 0x20);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new Padding(3);
            this.tabPage8.Size = new Size(0x25c, 0xf7);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "nxListBoxPicker";
            this.tabPage8.UseVisualStyleBackColor = true;
            this.propertyGrid8.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.propertyGrid8.BackgroundImage = (Image)resources.GetObject("propertyGrid8.BackgroundImage");
            this.propertyGrid8.BackgroundImageLayout = ImageLayout.Center;
            this.propertyGrid8.CommandsBackColor = Color.OldLace;
            this.propertyGrid8.CommandsForeColor = Color.ForestGreen;
            this.propertyGrid8.CommandsVisibleIfAvailable = true;
            this.propertyGrid8.Dock = DockStyle.Fill;
            this.propertyGrid8.HelpBackColor = Color.LightYellow;
            this.propertyGrid8.HelpForeColor = Color.MidnightBlue;
            this.propertyGrid8.HelpVisible = false;
            this.propertyGrid8.LargeButtons = true;
            this.propertyGrid8.LineColor = Color.Tan;
            this.propertyGrid8.Location = new Point(3, 3);
            this.propertyGrid8.Name = "propertyGrid8";
            this.propertyGrid8.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid8.Size = new Size(320, 0xdb);
            this.propertyGrid8.TabIndex = 0x11;
            this.propertyGrid8.ViewBackColor = Color.FloralWhite;
            this.propertyGrid8.ViewForeColor = Color.CadetBlue;
            this.groupBox10.Controls.Add(this.groupBox11);
            this.groupBox10.Dock = DockStyle.Fill;
            this.groupBox10.Location = new Point(0, 0);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Padding = new Padding(8, 3, 8, 3);
            this.groupBox10.Size = new Size(0x25c, 0x3c);
            this.groupBox10.TabIndex = 11;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "ListBoxPicker with Buttons And Auto-Search";
            this.groupBox11.Dock = DockStyle.Fill;
            this.groupBox11.Location = new Point(8, 0x16);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Padding = new Padding(8, 3, 8, 3);
            this.groupBox11.Size = new Size(0x252, 0x23);
            this.groupBox11.TabIndex = 12;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Using buttons + AutoSearch";
            this.groupBox6.Controls.Add(this.propertyGrid6);
            this.groupBox6.Dock = DockStyle.Right;
            this.groupBox6.Location = new Point(0x25f, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new Padding(8, 3, 8, 3);
            this.groupBox6.Size = new Size(0x138, 0xfd);
            this.groupBox6.TabIndex = 10;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Properties";
            this.propertyGrid6.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.propertyGrid6.BackgroundImage = (Image)resources.GetObject("propertyGrid6.BackgroundImage");
            this.propertyGrid6.BackgroundImageLayout = ImageLayout.Center;
            this.propertyGrid6.CommandsBackColor = Color.OldLace;
            this.propertyGrid6.CommandsForeColor = Color.ForestGreen;
            this.propertyGrid6.CommandsVisibleIfAvailable = true;
            this.propertyGrid6.Dock = DockStyle.Fill;
            this.propertyGrid6.HelpBackColor = Color.LightYellow;
            this.propertyGrid6.HelpForeColor = Color.MidnightBlue;
            this.propertyGrid6.HelpVisible = false;
            this.propertyGrid6.LargeButtons = true;
            this.propertyGrid6.LineColor = Color.Tan;
            this.propertyGrid6.Location = new Point(8, 0x10);
            this.propertyGrid6.Name = "propertyGrid6";
            this.propertyGrid6.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid6.Size = new Size(0x128, 0xe8);
            this.propertyGrid6.TabIndex = 0;
            this.propertyGrid6.ViewBackColor = Color.FloralWhite;
            this.propertyGrid6.ViewForeColor = Color.CadetBlue;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x264, 0x119);
            this.tabControl1.TabIndex = 6;
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.propertyGrid1);
            this.tabPage1.Location = new Point(4, 0x20);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(0x25c, 0xf7);
            this.tabPage1.TabIndex = 6;
            this.tabPage1.Text = "FocusIndicator - PromptLabel";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.button3.Location = new Point(0xc5, 0xe2);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x53, 0x17);
            this.button3.TabIndex = 10;
            this.button3.Text = "2. Focus";
            this.button3.UseVisualStyleBackColor = true;
            this.button2.Location = new Point(0x3f, 0xeb);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x80, 0x17);
            this.button2.TabIndex = 9;
            this.button2.Text = "1. Hide TextBox";
            this.button2.UseVisualStyleBackColor = true;
            this.button1.Location = new Point(0x3f, 0xc0);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x80, 0x17);
            this.button1.TabIndex = 6;
            this.button1.Text = "3. Change Font";
            this.button1.UseVisualStyleBackColor = true;
            this.nxFocusIndicator1.Linkedto = this.nxPromptLabel1;
            this.nxFocusIndicator1.OnCanIndicateFocus += new nxCanIndicateFocusEvent(this.nxFocusIndicator1_OnCanIndicateFocus);
            this.textBox1.Font = new Font("Sylfaen", 10f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.textBox1.Location = new Point(0x55, 9);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x6b, 13);
            this.textBox1.TabIndex = 8;
            this.textBox1.Text = "9876543210";
            this.nxPromptLabel1.AutoEllipsis = true;
            this.nxPromptLabel1.AutoMargin = true;
            this.nxPromptLabel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel1.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel1.Location = new Point(0x36, 0x56);
            this.nxPromptLabel1.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel1.Name = "nxPromptLabel1";
            this.nxPromptLabel1.NextNxFocusPromptLabel = null;
            this.nxPromptLabel1.Size = new Size(0x90, 0x13);
            this.nxPromptLabel1.TabIndex = 7;
            this.nxPromptLabel1.Text = "Demostration:";
            this.propertyGrid1.BackColor = SystemColors.Control;
            this.propertyGrid1.Location = new Point(0xac, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid1.Size = new Size(0xb0, 0xcf);
            this.propertyGrid1.TabIndex = 5;
            this.tabPage2.Controls.Add(this.pictureBox1);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.nxPromptLabel2);
            this.tabPage2.Controls.Add(this.propertyGrid2);
            this.tabPage2.Location = new Point(4, 0x20);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(0x25c, 0xf7);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "PromptLabel";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0xdc, 0xe8);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Location = new Point(12, 0xe9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x49, 40);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            this.textBox2.Location = new Point(9, 0x10);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(0x37, 13);
            this.textBox2.TabIndex = 0;
            this.textBox2.Text = "textBox2";
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Location = new Point(12, 0xca);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x49, 40);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            this.textBox3.Location = new Point(9, 0x10);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(0x37, 13);
            this.textBox3.TabIndex = 1;
            this.textBox3.Text = "textBox3";
            this.nxPromptLabel2.AutoMargin = true;
            this.nxPromptLabel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel2.BorderStyle = BorderStyle.FixedSingle;
            this.nxPromptLabel2.ColorFlags = 2;
            this.nxPromptLabel2.ForeColor = Color.MediumVioletRed;
            this.nxPromptLabel2.Location = new Point(0x13, 0x85);
            this.nxPromptLabel2.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel2.Name = "nxPromptLabel2";
            this.nxPromptLabel2.NextNxFocusPromptLabel = null;
            this.nxPromptLabel2.ReadOnly = true;
            this.nxPromptLabel2.Size = new Size(0xca, 0x13);
            this.nxPromptLabel2.TabIndex = 7;
            this.nxPromptLabel2.Tag = "False";
            this.nxPromptLabel2.Text = "Demostration:";
            this.nxPromptLabel2.TextRowCentered = WelroNix.TextRowCentered.Always;
            this.propertyGrid2.BackColor = SystemColors.Control;
            this.propertyGrid2.Location = new Point(0xdb, 2);
            this.propertyGrid2.Name = "propertyGrid2";
            this.propertyGrid2.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid2.Size = new Size(0xb0, 0xcf);
            this.propertyGrid2.TabIndex = 5;
            this.tabPage3.Controls.Add(this.nxTabControl1);
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.propertyGrid3);
            this.tabPage3.Location = new Point(4, 0x20);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(0x25c, 0xf7);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "TabControl";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.nxTabControl1.Controls.Add(this.tabPage4);
            this.nxTabControl1.Controls.Add(this.tabPage5);
            this.nxTabControl1.Location = new Point(3, 3);
            this.nxTabControl1.Name = "nxTabControl1";
            this.nxTabControl1.PromptLabel = this.nxPromptLabel2;
            this.nxTabControl1.SelectedIndex = 0;
            this.nxTabControl1.Size = new Size(0xd5, 0xce);
            this.nxTabControl1.TabIndex = 8;
            this.tabPage4.Location = new Point(4, 0x16);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(0xcd, 0xb4);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "tabPage1";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage5.Controls.Add(this.pictureBox2);
            this.tabPage5.Controls.Add(this.button5);
            this.tabPage5.Controls.Add(this.button4);
            this.tabPage5.Controls.Add(this.button6);
            this.tabPage5.Controls.Add(this.button7);
            this.tabPage5.Controls.Add(this.pictureBox3);
            this.tabPage5.Location = new Point(4, 0x16);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new Padding(3);
            this.tabPage5.Size = new Size(0xcd, 0xb4);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "tabPage2";
            this.tabPage5.UseVisualStyleBackColor = true;
            this.pictureBox2.Dock = DockStyle.Fill;
            this.pictureBox2.Location = new Point(3, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(0xc7, 0xae);
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            this.button5.Location = new Point(0xb9, 10);
            this.button5.Name = "button5";
            this.button5.Size = new Size(0x17, 20);
            this.button5.TabIndex = 5;
            this.button5.Text = "D";
            this.button5.UseVisualStyleBackColor = true;
            this.button4.Location = new Point(0xa2, 10);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x17, 20);
            this.button4.TabIndex = 4;
            this.button4.Text = "M";
            this.button4.UseVisualStyleBackColor = true;
            this.button6.Location = new Point(0xd0, 10);
            this.button6.Name = "button6";
            this.button6.Size = new Size(0x17, 20);
            this.button6.TabIndex = 7;
            this.button6.Text = "D";
            this.button6.UseVisualStyleBackColor = true;
            this.button7.Location = new Point(0xe7, 10);
            this.button7.Name = "button7";
            this.button7.Size = new Size(0x17, 20);
            this.button7.TabIndex = 6;
            this.button7.Text = "M";
            this.button7.UseVisualStyleBackColor = true;
            this.pictureBox3.Dock = DockStyle.Fill;
            this.pictureBox3.Location = new Point(3, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(0xc7, 0xae);
            this.pictureBox3.TabIndex = 7;
            this.pictureBox3.TabStop = false;
            this.groupBox3.Controls.Add(this.textBox4);
            this.groupBox3.Location = new Point(0xe1, 0x3d);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x59, 40);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "groupBox3=TabControl";
            this.textBox4.Location = new Point(9, 0x10);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(0x48, 13);
            this.textBox4.TabIndex = 2;
            this.textBox4.Text = "textBox4";
            this.propertyGrid3.BackColor = SystemColors.Control;
            this.propertyGrid3.Location = new Point(0x6a, 10);
            this.propertyGrid3.Name = "propertyGrid3";
            this.propertyGrid3.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid3.Size = new Size(0xb0, 0xcf);
            this.propertyGrid3.TabIndex = 5;
            this.tabPage6.Controls.Add(this.groupBox4);
            this.tabPage6.Controls.Add(this.propertyGrid4);
            this.tabPage6.Location = new Point(4, 0x20);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new Size(0x25c, 0xf7);
            this.tabPage6.TabIndex = 2;
            this.tabPage6.Text = "DatePickerControl";
            this.tabPage6.UseVisualStyleBackColor = true;
            this.groupBox4.Controls.Add(this.textBox5);
            this.groupBox4.Location = new Point(8, 0xf1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0x5b, 40);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "groupBox4=DatePicker";
            this.textBox5.Location = new Point(9, 0x10);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(0x49, 13);
            this.textBox5.TabIndex = 2;
            this.textBox5.Text = "textBox5";
            this.nxDatePicker1.Location = new Point(11, 9);
            this.nxDatePicker1.Name = "nxDatePicker1";
            this.nxDatePicker1.ParentForm = this;
            this.nxDatePicker1.Size = new Size(0x4d, 12);
            this.nxDatePicker1.TabIndex = 10;
            this.nxDatePickerControl1.Location = new Point(11, 0xd9);
            this.nxDatePickerControl1.Name = "nxDatePickerControl1";
            this.nxDatePickerControl1.ParentForm = this;
            this.nxDatePickerControl1.Size = new Size(0x4d, 12);
            this.nxDatePickerControl1.TabIndex = 8;
            this.propertyGrid4.BackColor = SystemColors.Control;
            this.propertyGrid4.Location = new Point(0x6e, 2);
            this.propertyGrid4.Name = "propertyGrid4";
            this.propertyGrid4.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid4.Size = new Size(0xb0, 0xcf);
            this.propertyGrid4.TabIndex = 5;
            this.tabPage7.Controls.Add(this.groupBox5);
            this.tabPage7.Controls.Add(this.propertyGrid5);
            this.tabPage7.Location = new Point(4, 0x20);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new Padding(3);
            this.tabPage7.Size = new Size(0x25c, 0xf7);
            this.tabPage7.TabIndex = 3;
            this.tabPage7.Text = "FontPickerControl";
            this.tabPage7.UseVisualStyleBackColor = true;
            this.groupBox5.Controls.Add(this.textBox6);
            this.groupBox5.Location = new Point(0x12, 0xe9);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(0x54, 40);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "groupBox5= FontPicker";
            this.textBox6.Location = new Point(9, 0x10);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(0x42, 13);
            this.textBox6.TabIndex = 2;
            this.textBox6.Text = "textBox6";
            this.nxFontPicker1.Location = new Point(13, 9);
            this.nxFontPicker1.Name = "nxFontPicker1";
            this.nxFontPicker1.Size = new Size(0x57, 12);
            this.nxFontPicker1.TabIndex = 11;
            this.nxFontPickerControl1.Location = new Point(12, 0xd9);
            this.nxFontPickerControl1.Name = "nxFontPickerControl1";
            this.nxFontPickerControl1.Size = new Size(0x54, 12);
            this.nxFontPickerControl1.TabIndex = 9;
            this.propertyGrid5.BackColor = SystemColors.Control;
            this.propertyGrid5.Location = new Point(0x74, 3);
            this.propertyGrid5.Name = "propertyGrid5";
            this.propertyGrid5.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid5.Size = new Size(0xb0, 0xcf);
            this.propertyGrid5.TabIndex = 5;
            this.nxPromptLabel3.AutoMargin = true;
            this.nxPromptLabel3.AutoSize = false;
            this.nxPromptLabel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel3.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel3.Location = new Point(0xc6, 0x5e);
            this.nxPromptLabel3.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel3.Margin = new Padding(0);
            this.nxPromptLabel3.Name = "nxPromptLabel3";
            this.nxPromptLabel3.NextNxFocusPromptLabel = null;
            this.nxPromptLabel3.Size = new Size(0x56, 0x18);
            this.nxPromptLabel3.TabIndex = 9;
            this.nxPromptLabel3.Text = "Hour:";
            this.nxTimePicker1.Location = new Point(0x117, 0x5f);
            this.nxTimePicker1.Name = "nxTimePicker1";
            this.nxTimePicker1.ParentForm = this;
            this.nxTimePicker1.PromptLabel = this.nxPromptLabel3;
            this.nxTimePicker1.Size = new Size(0x4d, 12);
            this.nxTimePicker1.TabIndex = 8;
            this.nxTimePickerControl1.Location = new Point(0x118, 0xa3);
            this.nxTimePickerControl1.Name = "nxTimePickerControl1";
            this.nxTimePickerControl1.ParentForm = this;
            this.nxTimePickerControl1.Size = new Size(0x4d, 12);
            this.nxTimePickerControl1.TabIndex = 6;
            this.nxTextBox1.Font = new Font("Microsoft NeoBrahmi", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nxTextBox1.Location = new Point(0xe6, 0x81);
            this.nxTextBox1.Mask = "00";
            this.nxTextBox1.Name = "nxTextBox1";
            this.nxTextBox1.Size = new Size(0x2d, 0x13);
            this.nxTextBox1.TabIndex = 10;
            this.nxTextBox1.Text = "00";
            this.nxPromptLabel5.AutoMargin = true;
            this.nxPromptLabel5.AutoSize = false;
            this.nxPromptLabel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel5.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel5.Location = new Point(0xc6, 0x43);
            this.nxPromptLabel5.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel5.Margin = new Padding(0);
            this.nxPromptLabel5.Name = "nxPromptLabel5";
            this.nxPromptLabel5.NextNxFocusPromptLabel = null;
            this.nxPromptLabel5.Size = new Size(0x56, 0x1b);
            this.nxPromptLabel5.TabIndex = 10;
            this.nxPromptLabel5.Text = "Hour:";
            this.nxPromptLabel6.AutoMargin = true;
            this.nxPromptLabel6.AutoSize = false;
            this.nxPromptLabel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel6.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel6.Location = new Point(0xc6, 0xbb);
            this.nxPromptLabel6.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel6.Margin = new Padding(0);
            this.nxPromptLabel6.Name = "nxPromptLabel6";
            this.nxPromptLabel6.NextNxFocusPromptLabel = null;
            this.nxPromptLabel6.Size = new Size(0x56, 0x11);
            this.nxPromptLabel6.TabIndex = 11;
            this.nxPromptLabel6.Text = "Int box:";
            this.nxTextBox2.Font = new Font("Microsoft NeoBrahmi", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nxTextBox2.Location = new Point(0x125, 0xa1);
            this.nxTextBox2.Mask = "00";
            this.nxTextBox2.Name = "nxTextBox2";
            this.nxTextBox2.Size = new Size(0x2d, 0x13);
            this.nxTextBox2.TabIndex = 11;
            this.nxTextBox2.Text = "00";
            this.nxPromptLabel7.AutoMargin = true;
            this.nxPromptLabel7.AutoSize = false;
            this.nxPromptLabel7.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel7.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel7.Location = new Point(0xc6, 0xc9);
            this.nxPromptLabel7.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel7.Margin = new Padding(0);
            this.nxPromptLabel7.Name = "nxPromptLabel7";
            this.nxPromptLabel7.NextNxFocusPromptLabel = null;
            this.nxPromptLabel7.Size = new Size(0x56, 0x11);
            this.nxPromptLabel7.TabIndex = 12;
            this.nxPromptLabel7.Text = "Float box:";
            this.nxTextBox3.Font = new Font("Microsoft NeoBrahmi", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nxTextBox3.Location = new Point(0xe9, 200);
            this.nxTextBox3.Mask = "n";
            this.nxTextBox3.Name = "nxTextBox3";
            this.nxTextBox3.Size = new Size(0x2d, 0x1a);
            this.nxTextBox3.TabIndex = 12;
            this.nxTextBox3.Text = "0";
            this.nxPromptLabel4.AutoMargin = true;
            this.nxPromptLabel4.AutoSize = false;
            this.nxPromptLabel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.nxPromptLabel4.Font = new Font("Microsoft Sans Serif", 8f);
            this.nxPromptLabel4.Location = new Point(0xe0, 0x43);
            this.nxPromptLabel4.LookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            this.nxPromptLabel4.Margin = new Padding(0);
            this.nxPromptLabel4.Name = "nxPromptLabel4";
            this.nxPromptLabel4.NextNxFocusPromptLabel = null;
            this.nxPromptLabel4.Size = new Size(0x27, 0x1b);
            this.nxPromptLabel4.TabIndex = 8;
            this.nxPromptLabel4.Text = "Speed:";
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0x119);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.nxEditBox1);
            this.splitContainer1.Panel1.Controls.Add(this.nxFloatBox1);
            this.splitContainer1.Panel1.Controls.Add(this.nxIntBox1);
            this.splitContainer1.Panel1.Controls.Add(this.nxTimeBox1);
            this.splitContainer1.Panel1.Controls.Add(this.nxPromptLabel12);
            this.splitContainer1.Panel1.Controls.Add(this.nxTextBox3);
            this.splitContainer1.Panel1.Controls.Add(this.nxPromptLabel7);
            this.splitContainer1.Panel1.Controls.Add(this.nxPromptLabel6);
            this.splitContainer1.Panel1.Controls.Add(this.nxTextBox1);
            this.splitContainer1.Panel1.Controls.Add(this.nxTextBox2);
            this.splitContainer1.Panel1.Controls.Add(this.nxTimePickerControl1);
            this.splitContainer1.Panel1.Controls.Add(this.nxTimePicker1);
            this.splitContainer1.Panel1.Controls.Add(this.nxPromptLabel5);
            this.splitContainer1.Panel1.Controls.Add(this.nxPromptLabel3);
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid9);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox9);
            this.splitContainer1.Size = new Size(0x264, 0x17f);
            this.splitContainer1.SplitterDistance = 0x1e6;
            this.splitContainer1.TabIndex = 14;
            this.splitContainer1.Visible = false;
            this.propertyGrid9.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.propertyGrid9.BackgroundImage = (Image)resources.GetObject("propertyGrid9.BackgroundImage");
            this.propertyGrid9.BackgroundImageLayout = ImageLayout.Center;
            this.propertyGrid9.CommandsBackColor = Color.OldLace;
            this.propertyGrid9.CommandsForeColor = Color.ForestGreen;
            this.propertyGrid9.CommandsVisibleIfAvailable = true;
            this.propertyGrid9.Dock = DockStyle.Fill;
            this.propertyGrid9.HelpBackColor = Color.LightYellow;
            this.propertyGrid9.HelpForeColor = Color.MidnightBlue;
            this.propertyGrid9.HelpVisible = false;
            this.propertyGrid9.LargeButtons = true;
            this.propertyGrid9.LineColor = Color.Tan;
            this.propertyGrid9.Location = new Point(0, 300);
            this.propertyGrid9.Name = "propertyGrid9";
            this.propertyGrid9.PropertySort = PropertySort.Alphabetical;
            this.propertyGrid9.Size = new Size(0x264, 0xb9);
            this.propertyGrid9.TabIndex = 15;
            this.propertyGrid9.ViewBackColor = Color.FloralWhite;
            this.propertyGrid9.ViewForeColor = Color.CadetBlue;
            this.groupBox9.Controls.Add(this.textBox10);
            this.groupBox9.Dock = DockStyle.Top;
            this.groupBox9.Location = new Point(0, 0);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new Size(0x264, 300);
            this.groupBox9.TabIndex = 10;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Properties";
            this.textBox10.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
            this.textBox10.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBox10.Location = new Point(9, 20);
            this.textBox10.Multiline = true;
            this.textBox10.Name = "textBox10";
            this.textBox10.ReadOnly = true;
            this.textBox10.ScrollBars = ScrollBars.Vertical;
            this.textBox10.Size = new Size(0x250, 0x118);
            this.textBox10.TabIndex = 0;
            this.textBox10.Text = resources.GetString("textBox10.Text");
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x264, 0x298);
            base.Controls.Add(this.splitContainer1);
            base.Controls.Add(this.groupBox6);
            base.Controls.Add(this.tabControl1);
            base.Name = "Form1";
            this.Text = "nxControls";
            base.Load += new EventHandler(this.Form1_Load);
            this.groupBox10.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.nxTabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Exposes a focus indicator to a PropertyGrid by forwarding each property to the wrapped
        /// control. Every grid in this form sorts alphabetically, so the Category attributes give
        /// no grouping there. DefaultValue makes the grid show a changed value in bold and lets
        /// Reset restore the default.
        /// </summary>
        public class nxFocusIndicatorDemoProperties
        {
            /// <summary>
            /// With this constructor nxControl stays null, and its setter is private, so any
            /// property read or write on such a wrapper throws NullReferenceException.
            /// </summary>
            public nxFocusIndicatorDemoProperties ()
            {
            }

            public nxFocusIndicatorDemoProperties (nxFocusIndicator control)
            {
                this.nxControl = control;
            }

            /// <summary>
            /// The grid's ColorConverter turns the string "Transparent" into the Color used for the
            /// bold-when-changed and Reset comparisons.
            /// </summary>
            [Category("Appearance"), DefaultValue(typeof(Color), "Transparent")]
            public Color BackColor
            {
                get
                {
                    return this.nxControl.BackColor;
                }
                set
                {
                    this.nxControl.BackColor = value;
                }
            }

            [Category("WelroNix"), DefaultValue(typeof(Color), "Salmon"), Description("The FocusControl Color.")]
            public Color Color
            {
                get
                {
                    return this.nxControl.Color;
                }
                set
                {
                    this.nxControl.Color = value;
                }
            }

            [Category("WelroNix"), Description("Gets or sets a value indicating whether Follow Focus."), DefaultValue(false)]
            public bool FollowFocus
            {
                get
                {
                    return this.nxControl.FollowFocus;
                }
                set
                {
                    this.nxControl.FollowFocus = value;
                }
            }

            /// <summary>
            /// The private setter means the wrapper stays bound to the one control it was built
            /// with for its whole life. The grid lists the control itself as a row.
            /// </summary>
            [Category("WelroNix")]
            public nxFocusIndicator nxControl { get; private set; }

            [DefaultValue(1), Category("WelroNix"), Description("The FocusControl Line Width.")]
            public int LineWidth
            {
                get
                {
                    return this.nxControl.LineWidth;
                }
                set
                {
                    this.nxControl.LineWidth = value;
                }
            }

            /// <summary>
            /// The property has only a getter, so the grid shows it read-only. The designer linked
            /// the indicator to nxPromptLabel1. The property is spelled LinkedTo, while the
            /// control's member is Linkedto.
            /// </summary>
            [Category("WelroNix"), Description("The Control to Follow.")]
            public Control LinkedTo
            {
                get
                {
                    return this.nxControl.Linkedto;
                }
            }

            [Description("The Spacing Between this PromptLabel and the Control to Follow."), DefaultValue(3), Category("WelroNix")]
            public int Spacing
            {
                get
                {
                    return this.nxControl.Spacing;
                }
                set
                {
                    this.nxControl.Spacing = value;
                }
            }
        }

        /// <summary>
        /// Forwards a prompt label's alignment, spacing and text to a grid. The Load handler builds
        /// several of these, one per label, each bound to its own label.
        /// </summary>
        public class nxPromptLabelDemoProperties
        {
            public nxPromptLabelDemoProperties ()
            {
            }

            /// <summary>
            /// Only this constructor makes a usable wrapper. The parameterless one leaves nxControl
            /// null.
            /// </summary>
            public nxPromptLabelDemoProperties (nxPromptLabel control)
            {
                this.nxControl = control;
            }

            [Category("WelroNix"), DefaultValue(ContentAlignment.TopLeft), Description("Alignment of the PrompLabel.")]
            public ContentAlignment Alignment
            {
                get
                {
                    return this.nxControl.Alignment;
                }
                set
                {
                    this.nxControl.Alignment = value;
                }
            }

            [DefaultValue(true), Description("Automatic Spacing Between this PromptLabel and the Control to Follow."), Category("WelroNix")]
            public bool AutoMargin
            {
                get
                {
                    return this.nxControl.AutoMargin;
                }
                set
                {
                    this.nxControl.AutoMargin = value;
                }
            }

            [Category("WelroNix")]
            public nxPromptLabel nxControl { get; private set; }

            [Description("The Spacing Between this PromptLabel and the Control to Follow."), DefaultValue(3), Category("WelroNix")]
            public int Spacing
            {
                get
                {
                    return this.nxControl.Spacing;
                }
                set
                {
                    this.nxControl.Spacing = value;
                }
            }

            /// <summary>
            /// Editing Text in the grid sets the label's text directly, the same way the designer
            /// set it.
            /// </summary>
            [Category("Appearance")]
            public string Text
            {
                get
                {
                    return this.nxControl.Text;
                }
                set
                {
                    this.nxControl.Text = value;
                }
            }
        }

        /// <summary>
        /// Exposes nothing but the tab control itself, so the grid shows a single row for it.
        /// </summary>
        public class nxTabControlDemoProperties
        {
            public nxTabControlDemoProperties ()
            {
            }

            public nxTabControlDemoProperties (nxTabControl control)
            {
                this.nxControl = control;
            }

            [Category("WelroNix")]
            public nxTabControl nxControl { get; private set; }
        }

        public class nxDatePickerDemoProperties
        {
            public nxDatePickerDemoProperties ()
            {
            }

            /// <summary>
            /// Binds the wrapper to one date picker. Only the Value row is forwarded.
            /// </summary>
            public nxDatePickerDemoProperties (nxDatePicker control)
            {
                this.nxControl = control;
            }

            [Category("WelroNix")]
            public nxDatePicker nxControl { get; private set; }

            /// <summary>
            /// Without a Category attribute, this row would sit under Misc in categorized view. In
            /// the alphabetical view the grids use, it appears among the others. Setting it goes
            /// through the date picker's own Value setter.
            /// </summary>
            public System.DateTime Value
            {
                get
                {
                    return this.nxControl.Value;
                }
                set
                {
                    this.nxControl.Value = value;
                }
            }

        }

        public class nxFontPickerDemoProperties
        {
            public nxFontPickerDemoProperties ()
            {
            }

            public nxFontPickerDemoProperties (nxFontPicker control)
            {
                this.nxControl = control;
            }

            /// <summary>
            /// Forwarded to the font picker as is, with no default, so the grid never shows this
            /// row in bold as changed.
            /// </summary>
            public bool AllowScriptChange
            {
                get
                {
                    return this.nxControl.AllowScriptChange;
                }
                set
                {
                    this.nxControl.AllowScriptChange = value;
                }
            }

            [Category("WelroNix")]
            public nxFontPicker nxControl { get; private set; }

            /// <summary>
            /// Font is a reference type, and the grid edits it with its standard font editor. The
            /// new Font object is what the picker receives.
            /// </summary>
            public Font Value
            {
                get
                {
                    return this.nxControl.Value;
                }
                set
                {
                    this.nxControl.Value = value;
                }
            }
        }

        /// <summary>
        /// Forwards the members that this wrapper reads from nxBasePicker: the dialog result and a
        /// value of any type.
        /// </summary>
        public class nxBasePickerDemoProperties
        {
            public nxBasePickerDemoProperties ()
            {
            }

            public nxBasePickerDemoProperties (nxBasePicker control)
            {
                this.nxControl = control;
            }

            /// <summary>
            /// Getter only, so the grid shows the result the picker last closed with as read-only.
            /// </summary>
            public DialogResult DialogResult
            {
                get
                {
                    return this.nxControl.DialogResult;
                }
            }

            [Category("WelroNix")]
            public nxBasePicker nxControl { get; private set; }

            /// <summary>
            /// Virtual so that a derived wrapper can narrow or check the value. Here any object is
            /// passed to the control unchanged.
            /// </summary>
            public virtual object Value
            {
                get
                {
                    return this.nxControl.Value;
                }
                set
                {
                    this.nxControl.Value = value;
                }
            }

        }
    }
}
