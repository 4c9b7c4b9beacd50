namespace nxControls
{
    using WelroNix;
    using System.Drawing;
    using System.Windows.Forms;

    // The part of the layout that InitializeComponent lacks: it sets up the pickers and boxes
    // that Form1 declares and Form1_Load uses but InitializeComponent never creates, and puts
    // them, with those it creates but places on no page, on the tab of their kind. Each tab holds
    // its controls at the left and the property grid that Form1_Load fills at the right.
    public partial class Form1
    {
        private void InitializeShowcasePages()
        {
            this.nxListBoxPicker1 = new nxListBoxPicker();
            this.nxListBoxPickerControl1 = new nxListBoxPickerControl();
            this.propertyGrid7 = new PropertyGrid();
            this.tabPage9 = new TabPage();
            this.tabPage10 = new TabPage();
            this.nxGuidPicker1 = new nxGuidPicker();
            this.nxGuidPickerControl1 = new nxGuidPickerControl();
            this.tabPage11 = new TabPage();
            this.nxIntBox1 = new nxIntBox();
            this.nxFloatBox1 = new nxFloatBox();
            this.nxEditBox1 = new nxEditBox();
            this.nxTimeBox1 = new nxTimeBox();
            this.propertyGrid10 = new PropertyGrid();
            this.propertyGrid11 = new PropertyGrid();
            this.guidPickerGrid = new PropertyGrid();
            this.tabControl1.SuspendLayout();
            // Form1_Load hands the wrapper of the first prompt label to propertyGrid2, of the
            // second to propertyGrid4, of the date picker to propertyGrid5 and of the font picker
            // to propertyGrid6: each grid goes to the tab of its control, in the place of the one
            // it follows there. The box below the tabs that held propertyGrid6 is then empty, and
            // the form ends below the tabs.
            this.propertyGrid2.Location = new Point(0x1a8, 0);
            this.tabPage1.Controls.Add(this.propertyGrid2);
            this.propertyGrid4.Location = new Point(0xdb, 2);
            this.tabPage2.Controls.Add(this.propertyGrid4);
            this.propertyGrid5.Location = new Point(0x6e, 2);
            // The TabControl's grid stood under the tab control; it goes beside the group box.
            this.propertyGrid3.Location = new Point(0x140, 2);
            this.tabPage6.Controls.Add(this.propertyGrid5);
            this.ShowcaseGrid(this.propertyGrid6, "propertyGrid6");
            this.propertyGrid6.Location = new Point(0x74, 3);
            this.propertyGrid6.Size = new Size(0xb0, 0xcf);
            this.tabPage7.Controls.Add(this.propertyGrid6);
            this.groupBox6.Visible = false;
            this.Load += new System.EventHandler(this.ShowcaseLoad);
            // The empty pictures that fill their pages stand behind the other controls.
            this.pictureBox1.SendToBack();
            this.pictureBox2.SendToBack();
            this.pictureBox3.SendToBack();
            // FocusIndicator - PromptLabel: the indicator frames the prompt label it is linked to.
            // It stands behind the label, which a window that cannot be transparent (Mono) would
            // otherwise hide.
            this.nxFocusIndicator1.Container = this;
            this.tabPage1.Controls.Add(this.nxPromptLabel1);
            this.tabPage1.Controls.Add(this.nxFocusIndicator1);
            // DatePickerControl: the drop-down control stands beside the grid, where it fits.
            this.ShowcaseInPlace(this.nxDatePickerControl1, new Point(0x150, 9));
            this.tabPage6.Controls.Add(this.nxDatePicker1);
            this.tabPage6.Controls.Add(this.nxDatePickerControl1);
            // FontPickerControl.
            this.ShowcaseInPlace(this.nxFontPickerControl1, new Point(0x12c, 0));
            this.tabPage7.Controls.Add(this.nxFontPicker1);
            this.tabPage7.Controls.Add(this.nxFontPickerControl1);
            // nxListBoxPicker: the picker lists the kinds of the table in Form1_Load.
            this.nxListBoxPicker1.Items.AddRange(new object[] { "sunset", "dawn", "morning", "noon", "afternoon" });
            this.nxListBoxPicker1.Location = new Point(11, 9);
            this.nxListBoxPicker1.Name = "nxListBoxPicker1";
            this.nxListBoxPicker1.Size = new Size(0x7d, 20);
            this.nxListBoxPickerControl1.Items.Clear();
            this.nxListBoxPickerControl1.Items.AddRange(new object[] { "sunset", "dawn", "morning", "noon", "afternoon" });
            this.nxListBoxPickerControl1.Location = new Point(11, 0x28);
            this.nxListBoxPickerControl1.Name = "nxListBoxPickerControl1";
            this.nxListBoxPickerControl1.Size = new Size(0xd0, 0x90);
            this.ShowcaseGrid(this.propertyGrid7, "propertyGrid7");
            this.tabPage8.Controls.Add(this.nxListBoxPicker1);
            this.tabPage8.Controls.Add(this.nxListBoxPickerControl1);
            this.tabPage8.Controls.Add(this.propertyGrid7);
            // Buttons 4 to 7 stood on the second page of the TabControl tab's tab control, which
            // cut 6 and 7 off; at their places they stand right of the list picker.
            this.tabPage8.Controls.AddRange(new Control[] { this.button4, this.button5, this.button6, this.button7 });
            // TimePicker: the picker and its label come from the hidden panel below the tabs.
            this.nxTimePicker1.Location = new Point(0x70, 9);
            this.ShowcaseInPlace(this.nxTimePickerControl1, new Point(11, 0x28));
            this.ShowcaseGrid(this.propertyGrid8, "propertyGrid8");
            this.ShowcasePage(this.tabPage9, "tabPage9", "TimePicker", 8);
            this.tabPage9.Controls.Add(this.nxPromptLabel3);
            this.tabPage9.Controls.Add(this.nxTimePicker1);
            this.tabPage9.Controls.Add(this.nxTimePickerControl1);
            this.tabPage9.Controls.Add(this.propertyGrid8);
            // GuidPicker.
            this.nxGuidPicker1.Location = new Point(11, 9);
            this.nxGuidPicker1.Name = "nxGuidPicker1";
            this.nxGuidPicker1.Size = new Size(0x110, 20);
            this.nxGuidPickerControl1.Location = new Point(11, 0x28);
            this.nxGuidPickerControl1.Name = "nxGuidPickerControl1";
            this.ShowcasePage(this.tabPage10, "tabPage10", "GuidPicker", 9);
            this.ShowcaseGrid(this.guidPickerGrid, "guidPickerGrid");
            this.guidPickerGrid.SelectedObject = new nxGuidPickerDemoProperties(this.nxGuidPicker1);
            this.tabPage10.Controls.Add(this.nxGuidPicker1);
            this.tabPage10.Controls.Add(this.nxGuidPickerControl1);
            this.tabPage10.Controls.Add(this.guidPickerGrid);
            // Edit boxes: the boxes place their own prompt and units beside them; below them the
            // masked text boxes after their prompt labels. The grids show the int and float boxes.
            this.ShowcaseBox(this.nxIntBox1, "nxIntBox1", 9);
            this.ShowcaseBox(this.nxFloatBox1, "nxFloatBox1", 0x23);
            // An empty float box does not validate, and a form does not close over it.
            this.nxFloatBox1.Value = 0;
            this.ShowcaseBox(this.nxTimeBox1, "nxTimeBox1", 0x3d);
            this.ShowcaseBox(this.nxEditBox1, "nxEditBox1", 0x57);
            this.ShowcaseMasked(this.nxPromptLabel5, this.nxTextBox1, 0x71);
            this.ShowcaseMasked(this.nxPromptLabel6, this.nxTextBox2, 0x8b);
            this.ShowcaseMasked(this.nxPromptLabel7, this.nxTextBox3, 0xa5);
            // The grids stand right of the units the boxes show after them.
            this.ShowcaseGrid(this.propertyGrid10, "propertyGrid10");
            this.ShowcaseGrid(this.propertyGrid11, "propertyGrid11");
            this.propertyGrid10.Location = new Point(0x108, 2);
            this.propertyGrid10.Width = 0xa8;
            this.propertyGrid11.Location = new Point(0x1b2, 2);
            this.propertyGrid11.Width = 0xa8;
            this.ShowcasePage(this.tabPage11, "tabPage11", "Edit boxes", 10);
            this.tabPage11.Controls.Add(this.propertyGrid10);
            this.tabPage11.Controls.Add(this.propertyGrid11);
            // FilePicker: the picker, its drop-down control in place below it, and the buttons
            // that set the picker's FileName and FilterIndex from code.
            this.nxFilePicker1 = new nxFilePicker();
            this.nxFilePickerControl1 = new nxFilePickerControl();
            this.tabPage13 = new TabPage();
            this.button9 = new Button();
            this.button10 = new Button();
            this.filePickerGrid = new PropertyGrid();
            this.nxFilePicker1.Location = new Point(11, 9);
            this.nxFilePicker1.Name = "nxFilePicker1";
            this.nxFilePicker1.Size = new Size(0x110, 20);
            this.nxFilePickerControl1.Location = new Point(11, 0x28);
            this.nxFilePickerControl1.Name = "nxFilePickerControl1";
            this.nxFilePickerControl1.Size = new Size(0x190, 0xa0);
            this.ShowcaseButton(this.button9, "button9", "FileName = bb", 11);
            this.button9.Click += new System.EventHandler(this.button9_Click);
            this.ShowcaseButton(this.button10, "button10", "FilterIndex = 2", 0x6b);
            this.button10.Click += new System.EventHandler(this.button10_Click);
            this.ShowcaseGrid(this.filePickerGrid, "filePickerGrid");
            this.filePickerGrid.SelectedObject = new nxFilePickerDemoProperties(this.nxFilePicker1);
            this.ShowcasePage(this.tabPage13, "tabPage13", "FilePicker", 11);
            this.tabPage13.Controls.Add(this.nxFilePicker1);
            this.tabPage13.Controls.Add(this.nxFilePickerControl1);
            this.tabPage13.Controls.Add(this.button9);
            this.tabPage13.Controls.Add(this.button10);
            this.tabPage13.Controls.Add(this.filePickerGrid);
            // The buttons and the pickers' handlers of Form1: the first tab's buttons work on its
            // text box; the picker controls show their picks; a font pick sets the date picker,
            // and each picker of the chain sets the next; the int, float and time boxes show a
            // failed check of their text.
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button5.Click += new System.EventHandler(this.button5_Click);
            this.button6.Click += new System.EventHandler(this.button6_Click);
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.nxTimePickerControl1.ValueChanged += new System.EventHandler(this.nxTimePickerControl1_ValueChanged);
            this.nxDatePickerControl1.ValueChanged += new System.EventHandler(this.nxDatePickerControl1_ValueChanged);
            this.nxFontPickerControl1.ValueChanged += new System.EventHandler(this.nxFontPickerControl1_ValueChanged);
            this.nxListBoxPickerControl1.ValueChanged += new System.EventHandler(this.nxListBoxPickerControl1_ValueChanged);
            this.nxGuidPickerControl1.ValueChanged += new System.EventHandler(this.nxGuidPickerControl1_ValueChanged);
            this.nxFilePickerControl1.ValueChanged += new System.EventHandler(this.nxFilePickerControl1_ValueChanged);
            this.nxFilePicker1.ValueChanged += new System.EventHandler(this.nxFilePicker1_ValueChanged);
            this.nxFontPicker1.ValueChanged += new System.EventHandler(this.nxFontPicker1_ValueChanged);
            this.nxDatePicker1.ValueChanged += new System.EventHandler(this.nxDatePicker1_ValueChanged);
            this.nxTimePicker1.ValueChanged += new System.EventHandler(this.nxTimePicker1_ValueChanged);
            this.nxListBoxPicker1.ValueChanged += new System.EventHandler(this.nxListBoxPicker1_ValueChanged);
            this.nxGuidPicker1.ValueChanged += new System.EventHandler(this.nxGuidPicker1_ValueChanged);
            this.nxIntBox1.ValidatingMsg += new nxValidatingMsgHandler(this.nxBox_ValidatingMsg);
            this.nxFloatBox1.ValidatingMsg += new nxValidatingMsgHandler(this.nxBox_ValidatingMsg);
            this.nxTimeBox1.ValidatingMsg += new nxValidatingMsgHandler(this.nxBox_ValidatingMsg);
            this.tabControl1.ResumeLayout(false);
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            this.textBox1.Visible = !this.textBox1.Visible;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            this.textBox1.Focus();
        }

        /// <summary>
        /// Each click makes the text box's font two units larger.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.textBox1.Font = new Font(this.textBox1.Font.FontFamily, this.textBox1.Font.Size + 2, this.textBox1.Font.Style, this.textBox1.Font.Unit);
        }

        /// <summary>
        /// The grids of the guid and file pickers' tabs, which Form1 does not declare.
        /// </summary>
        private PropertyGrid guidPickerGrid;
        private PropertyGrid filePickerGrid;

        /// <summary>
        /// Below the tabs there is nothing left to show: the form ends with them, once the form
        /// has scaled them to its font.
        /// </summary>
        private void ShowcaseLoad(object sender, System.EventArgs e)
        {
            this.ClientSize = new Size(this.ClientSize.Width, this.tabControl1.Bottom);
        }

        private void ShowcasePage(TabPage page, string name, string text, int tabIndex)
        {
            page.Name = name;
            page.Padding = new Padding(3);
            page.Size = new Size(0x25c, 0xf7);
            page.TabIndex = tabIndex;
            page.Text = text;
            page.UseVisualStyleBackColor = true;
            this.tabControl1.Controls.Add(page);
        }

        private void ShowcaseGrid(PropertyGrid grid, string name)
        {
            grid.Dock = DockStyle.None;
            grid.HelpVisible = false;
            grid.Location = new Point(0x1a8, 2);
            grid.Name = name;
            grid.PropertySort = PropertySort.Alphabetical;
            grid.Size = new Size(0xb0, 0xe8);
        }

        /// <summary>
        /// A drop-down control placed on a page gets the size its parts need, which its designer
        /// size (a picker's height) cuts off.
        /// </summary>
        private void ShowcaseInPlace(Control control, Point location)
        {
            Rectangle parts = Rectangle.Empty;
            foreach (Control part in control.Controls)
            {
                parts = Rectangle.Union(parts, part.Bounds);
            }
            control.Location = location;
            control.Size = new Size(parts.Right + 1, parts.Bottom + 1);
        }

        private void ShowcaseButton(Button button, string name, string text, int left)
        {
            button.Location = new Point(left, 0xd0);
            button.Name = name;
            button.Size = new Size(0x5a, 0x17);
            button.Text = text;
            button.UseVisualStyleBackColor = true;
        }

        private void ShowcaseBox(TextBox box, string name, int top)
        {
            box.Location = new Point(0x50, top);
            box.Name = name;
            box.Size = new Size(0x50, 20);
            this.tabPage11.Controls.Add(box);
        }

        private void ShowcaseMasked(nxPromptLabel label, nxTextBox box, int top)
        {
            label.Location = new Point(11, top);
            label.Size = new Size(0x56, 0x14);
            box.Location = new Point(0x64, top);
            this.tabPage11.Controls.Add(label);
            this.tabPage11.Controls.Add(box);
        }
    }
}
