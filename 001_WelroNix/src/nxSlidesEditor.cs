/*
 * Runs a design-time dialog that edits the Slides collection of the NextGrid passed in through the
 * type descriptor context. The first tab lists slides in SlidesGrid, where each row's Tag holds
 * its nxSlide, and toolbar buttons add, reorder, delete, clear, save and load them. The second tab
 * edits the slide held in nxSlide2 on panel1, with nxFocusIndicator1 framing the clicked control
 * and two property grids showing the slide and that control. Selecting a row loads its slide into
 * the editor through InitEditor, and save and load both end by rendering the slides to bitmap
 * files. nxFilterDropControl is a small picker with a filter box.
 */
#region Using directives

using WelroNix;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace WelroNix
{
  public partial class nxSlidesEditor : Form
  {
    // fieldvariables
    CheckBox fCheckBox;
    /// <summary>
    /// Host handed in by the designer; here it only decides whether the checkbox is disposed when
    /// the form closes.
    /// </summary>
    IDesignerHost fDesignerHost;
    NextGrid fGrid;
    string fGridname;
    /// <summary>
    /// The collection object returned by the grid's Slides property; slides added or removed here
    /// go through that object.
    /// </summary>
    nxSlides fSlides;
    /// <summary>
    /// Row index of the slide being edited; -1 means no row has been chosen.
    /// </summary>
    int fSelectedSlide = -1;

    ToolStrip toolStrip1;
    ToolStripButton AddNxSlideItemBtn;
    ToolStripSeparator toolStripSeparator1;
    ToolStripDropDownButton AddNxOther;
    ToolStripSeparator toolStripSeparator2;
    ToolStripButton UpButton;
    ToolStripButton DownButton;
    ToolStripSeparator toolStripSeparator3;
    ToolStripButton DelColumnBtn;
    ToolStripButton ClrColumnBtn;
    ToolStripSeparator toolStripSeparator4;
    nxTreeColumn nxTreeColumn1;
    nxCheckBoxColumn nxCheckBoxColumn1;
    nxTextColumn nxTextColumn1;
    nxReportGridView nxReportGridView1;
    StatusStrip statusStrip1;
    ToolStripStatusLabel toolStripStatusLabel1;
    ContextMenuStrip contextMenuStrip1;
    ToolStripMenuItem addControlMenuItem;
    ToolStripMenuItem remControlMenuItem;
    NextGrid SlidesGrid;
    nxTextColumn nameColumn;
    nxReportGridView nxReportGridView2;
    nxTextColumn typeColumn;
    SplitContainer splitContainer1;
    nxPropertyEditor pgrSlideProperties;
    TabControl tabControl1;
    TabPage tabSlides;
    TabPage tabSlide;
    Panel panel1;
    nxFocusIndicator nxFocusIndicator1;
    /// <summary>
    /// The slide currently loaded in the editing tab; InitEditor sets it, and painting, selection
    /// and save code read it.
    /// </summary>
    nxSlide nxSlide2;
    ContextMenuStrip contextMenuStrip2;
    SplitContainer splitContainer2;
    PropertyGrid pgrSlideControlProperties;
    ComboBox comboBox1;
    ToolStripButton saveSlideBtn;
    ToolStripButton loadSlideBtn;
    ToolStripSeparator toolStripSeparator5;
    SaveFileDialog saveFileDialog1;
    OpenFileDialog openFileDialog1;
    IContainer components = null;

    #region Constructors (1)

    static nxSlidesEditor()
    {

    }

    public nxSlidesEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
      : base()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this.fDesignerHost = designerHost;
      // The context's Instance must be a NextGrid, or the cast throws InvalidCastException.
      this.fGrid = (NextGrid)context.Instance;
      this.fSlides = fGrid.Slides;
      this.fGridname = fGrid.Name;
      this.fSelectedSlide = -1;
      FillNxOther();
      fCheckBox = new CheckBox();
      fCheckBox.Text = "Quick Mode";
      fCheckBox.Checked = false;
      // Starts disabled and unchecked; when it changes, ModeButton_Click copies its state to the
      // current slide's QuickMode.
      fCheckBox.Enabled = false;
      fCheckBox.BackColor = Color.Transparent;
      fCheckBox.CheckedChanged += new EventHandler(this.ModeButton_Click);
      // add checkbox
      toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
      toolStrip1.Items.Add(new ToolStripSeparator());

      // The Tag must be set first, because LoadResourceBitmap reads the type from it to build the
      // icon's resource name.
      AddNxSlideItemBtn.Tag = typeof(nxSlide);
      LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxSlideItemBtn);
      UpdateStatusBar();
    }

    #endregion Constructors

    #region Properties (2)

    public IDesignerHost DesignerHost
    {
      get { return this.fDesignerHost; }
      set { this.fDesignerHost = value; }

    }

    public nxSlides Slides
    {
      get { return this.fSlides; }
    }

    #endregion Properties

    #region Methods (37)

    // Protected Methods (2) 

    protected void AddSlide(nxSlide Slide)
    {
      // The row first gets the caller's Slide through UpdateRow; further down, its Tag is replaced
      // by the copy that receives the generated controls.
      SlidesGrid.Rows.Add();
      UpdateRow(Slide, SlidesGrid.Rows.Count - 1);

      nxSlide slide = (nxSlide)Slide.Copy();
      // Controls go in one line at y = SlidesHeight - 12: each enabled field is placed at the
      // current x, and x then jumps to a fixed next slot. With Title and Club set on a 50-high
      // slide, Title lands at (50, 38), x becomes 165, and Club lands at (165, 38), after which x
      // becomes 375.
      int hor = 50;
      int ver = slide.SlidesHeight - 12;
      if (slide.Nameart == true)
      {
        
        int index = slide.Columns["Title"].Index;
        AddLabelControl(slide, hor, ver, slide.Columns[index]);
        hor = 165;
      }
      if (slide.Birthdayart == true)
      {
        
        int index = slide.Columns["Birthday"].Index;
        AddCellControl(slide, hor, ver, slide.Columns[index]);
        hor = 270;
      }
      if (slide.Clubart == true)
      {
        int index = slide.Columns["Club"].Index;
        AddCellControl(slide, hor, ver, slide.Columns[index]);
        hor = 375;
      }
      if (slide.Countryart == true)
      {
        int index = slide.Columns["Country"].Index;
        AddCellControl(slide, hor, ver, slide.Columns[index]);
        hor = 480;
      }
      if (slide.Agegroupart == true)
      {
        int index = slide.Columns["Agegroup"].Index;
        AddCellControl(slide, hor, ver, slide.Columns[index]);
        hor = 585;
      }
      if (slide.Activeart == true)
      {
        int index = slide.Columns["Active"].Index;
        AddCheckBoxControl(slide, hor, ver, slide.Columns[index]);
        hor = 690;
      }

      if (slide.Languageart == true)
      {
        int index = slide.Columns["Language"].Index;
        AddLanguageControl(slide, hor, ver, slide.Columns[index]);
        hor = 580;
      }

      // Both branches do the same: the row takes the copy's height and Tag, and the copy, not the
      // passed-in Slide, is added to Slides.
      if (Slide.SlidesHeight == 0)
            {
                SlidesGrid.Rows[SlidesGrid.Rows.Count - 1].Height = slide.SlidesHeight;
                SlidesGrid.Rows[SlidesGrid.Rows.Count - 1].Tag = slide;
                Slides.Add(slide);
            }
            else
            {
                SlidesGrid.Rows[SlidesGrid.Rows.Count - 1].Height = slide.SlidesHeight;
                SlidesGrid.Rows[SlidesGrid.Rows.Count - 1].Tag = slide;
                Slides.Add(slide);
            }
    }

    // Private Methods (35) 

    private int AddCellControl(nxSlide slide, int hor, int ver, nxUserColumn column)
    {
      Control control = null;
      nxColumn column2 = column;
      // The column must be non-null; otherwise control stays null and reading its Location in the
      // return statement throws NullReferenceException.
      if (!(column2 == null))
      {
        control = new WelroNix.nxTextDropControl(Slides, column, slide)
        {
          Tag = slide,
          Size = new Size(50, 50),
          Location = new Point(hor, ver)          
        };
        // Created with kind TextBox and index 0; the index is then set to the wrapper's position
        // in the slide's list, for example 2 when two controls were already there.
        nxEditSlideControl editSlideControl = new nxEditSlideControl(control, nxSlideControlTypes.TextBox, 0);
        slide.SlideControls.Add(editSlideControl);
        editSlideControl.ColumnIndex = slide.SlideControls.Count - 1;
      }
      // Returns the x it was given; AddSlide does not use the result.
      return ((WelroNix.nxTextDropControl)control).Location.X;
    }

    /// <summary>
    /// Works like AddCellControl, but the control is 100 wide instead of 50 and the wrapper's kind
    /// is Label.
    /// </summary>
    private int AddLabelControl(nxSlide slide, int hor, int ver, nxUserColumn column)
    {
      Control control = null;
      nxColumn column2 = column;
      if (!(column2 == null))
      {
        control = new WelroNix.nxTextDropControl(Slides, column, slide)
        {
          Tag = slide,
          Size = new Size(100, 50),
          Location = new Point(hor, ver)
        };
        nxEditSlideControl editSlideControl = new nxEditSlideControl(control, nxSlideControlTypes.Label, 0);
        slide.SlideControls.Add(editSlideControl);
        editSlideControl.ColumnIndex = slide.SlideControls.Count - 1;
      }
      return ((WelroNix.nxTextDropControl)control).Location.X;
    } 

    /// <summary>
    /// Shared by the toolbar button and every drop-down item from FillNxOther; whichever item
    /// raised it, a new empty nxSlide is added, because the sender's Tag is not read.
    /// </summary>
    private void AddNxSlideColumnBtn_Click(object sender, EventArgs e)
    {
      AddSlide(new nxSlide());
    }

    private void ClrColumnBtn_Click(object sender, EventArgs e)
    {
      // On the list tab, clearing removes all rows and all slides; on the editing tab it only
      // strips the controls of one slide.
      if (tabControl1.SelectedIndex == 0)
      {
        SlidesGrid.Rows.Clear();
        Slides.Clear();
      }
      else
      {
        InxSlideControl[] editSlideControls;
        nxEditSlideControl control;
        // When no row has been chosen, row 0 is used, and it must exist.
        if (fSelectedSlide == -1)
          fSelectedSlide = 0;
        // The row first takes the slide shown in the property editor, if it shows one, so the
        // controls are removed from that object.
        if (pgrSlideProperties.SelectedObject is nxSlide)
          SlidesGrid.Rows[fSelectedSlide].Tag = pgrSlideProperties.SelectedObject as nxSlide;

        nxSlide slide = SlidesGrid.Rows[fSelectedSlide].Tag as nxSlide;
        if (slide == null)
          return;
        // Walks from the end, so each removal leaves the indexes still to visit unchanged.
        for (int i = slide.SlideControls.Count - 1; i >= 0; i--)
        {
          editSlideControls = slide.SlideControls.ToArray();
          control = (nxEditSlideControl)editSlideControls[i];
          slide.SlideControls.Remove(control);
        }
        // Clearing panel1 also removes the focus indicator if it sat there, so the indicator is
        // shrunk to nothing and put back on the panel.
        panel1.Controls.Clear();
        this.nxFocusIndicator1.SetBounds(0, 0, 0, 0);
        fSelectedSlide = -1;
        this.nxFocusIndicator1.Parent = panel1;
      }
    }

    /// <summary>
    /// Builds the first free name made of a prefix plus a number, checked against Slides: with
    /// Slide1 and Slide2 taken it returns Slide3. Only nxSlide and nxTextDropControl get names;
    /// anything else gets an empty string.
    /// </summary>
    private string ControlName(Control control)
    {
      string str;
      int num = 0;
      bool flag = false;
      if (control is nxSlide)
      {
        str = "Slide";        
      }
      else if (control is nxTextDropControl)
      {
        str = "TextDropControl";
      }
      else
      {
        return "";
      }

      while (!flag)
      {
        num++;
        flag = this.Slides[str + num] == null;
      }
      return (str + num);
    }

    private void comboBox1_Format(object sender, ListControlConvertEventArgs e)
    {
      // Shows slides by their Name; other items keep their default text.
      nxSlide item = e.ListItem as nxSlide;
      if (item != null)
      {
        e.Value = item.Name;
      }
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only one grid is updated: the slide grid when it shows something, otherwise the control
      // grid.
      if (pgrSlideProperties.SelectedObject != null)
        pgrSlideProperties.SelectedObject = comboBox1.SelectedItem;
      else
      if (pgrSlideControlProperties.SelectedObject != null)
        pgrSlideControlProperties.SelectedObject = comboBox1.SelectedItem;
    }

    private void DelSlideBtn_Click(object sender, EventArgs e)
    {
      // The slide is removed from the collection before its row is removed; a row whose Tag is not
      // an nxSlide is still removed.
      if (SlidesGrid.SelectedRows.Count != 0)
      {
        nxSlide removed = SlidesGrid.SelectedRows[0].Tag as nxSlide;
        if (removed != null)
          Slides.Remove(removed);
        SlidesGrid.Rows.RemoveAt(SlidesGrid.SelectedRows[0].Index);
        UpdateSelectedObject();
      }
    }

    private void DoSelectControl(object sender)
    {
      // A null or non-Control sender skips straight to UpdateSelectedObject; the tab change calls
      // this with null.
      Control current = sender as Control;
      if (current != null)
      {
        // The indicator moves into the clicked control's parent, so bounds taken from the
        // control's Location and size line up in the same coordinates.
        this.nxFocusIndicator1.Parent = current.Parent;
        // Only controls that nxSlide2 wraps are framed, and Find matches them by reference.
        nxEditSlideControl control2 = nxSlide2.Find(current);
        if (control2 != null)
        {
          this.nxFocusIndicator1.SetBounds(control2.SlideControl.Location.X, control2.SlideControl.Location.Y, control2.SlideControl.Width, control2.SlideControl.Height);
          this.Refresh();
          if (pgrSlideControlProperties.SelectedObject != null && pgrSlideControlProperties.ToolbarVisible == false)
            pgrSlideControlProperties.SelectedObject = comboBox1.SelectedItem;
          // When the control grid shows nothing, comboBox1 is refilled with every control of
          // nxSlide2 and the grid gets the clicked control.
          if (pgrSlideControlProperties.SelectedObject == null)
          {
            comboBox1.Items.Clear();
            for (int i = 0; i < nxSlide2.SlideControls.Count; i++)
            {
               comboBox1.Items.Add(((nxEditSlideControl)nxSlide2.SlideControls[i]).SlideControl);
            }
            pgrSlideControlProperties.SelectedObject = control2.SlideControl;
          }
          comboBox1.SelectedItem = control2.SlideControl;
        }

      }
      UpdateSelectedObject();
    }

    private void DownButton_Click(object sender, EventArgs e)
    {
      // Skips the last row, which has nothing below it to swap with.
      if ((SlidesGrid.SelectedRows.Count != 0) && (SlidesGrid.SelectedRows[0].Index < (SlidesGrid.Rows.Count - 1)))
      {
        int index = SlidesGrid.SelectedRows[0].Index;
        SwapRows(index, index + 1);
        SlidesGrid.Rows[index].Selected = false;
        SlidesGrid.Rows[index + 1].Selected = true;
        UpdateSelectedObject();
      }
    }

    void FillNxOther()
    {
      this.AddNxOther.DropDownItems.Clear();
      // Offers every exported type of this assembly marked with nxSlideItemAttribute, inherited
      // markings included, and stores the type in Tag for the icon lookup.
      Assembly asm = Assembly.GetExecutingAssembly();
      ToolStripMenuItem mi = null;
      foreach (Type type in asm.GetExportedTypes())
      {
        if (!type.IsDefined(typeof(nxSlideItemAttribute), true))
          continue;

        mi = new ToolStripMenuItem(type.Name, null, new EventHandler(AddNxSlideColumnBtn_Click));
        mi.Tag = type;
        LoadResourceBitmap(asm, mi);
        this.AddNxOther.DropDownItems.Add(mi);
      }
      // ClubControl
      asm = Assembly.Load("Alnorel.WelroNix.Controls");
      // Assembly.Load throws when the assembly cannot be found, and GetType with true throws when
      // the type is missing, so a failure here propagates out of the constructor. The Club item
      // gets no icon.
      if (asm != null)
      {
        mi = new ToolStripMenuItem(@"Club", null, new EventHandler(AddNxSlideColumnBtn_Click));
        mi.Tag = asm.GetType("WelroNix.ClubControl", true);
        this.AddNxOther.DropDownItems.Add(mi);       
      }
    }

    /// <summary>
    /// Load bitmap from Typename_16.bmp resource,
    /// and asign to Image property
    /// </summary>
    static void LoadResourceBitmap(Assembly asm, ToolStripItem tsi)
    {
      // The Tag must hold a Type; types that are not Controls get no image.
      Type type = (Type)tsi.Tag;
      if (typeof(Control).IsAssignableFrom(type) == false)
        return;
      // The resource name is the assembly's simple name followed by .Images.SlideItems., the type
      // name and _16.bmp; for nxSlide the tail is .Images.SlideItems.nxSlide_16.bmp.
      Bitmap bmp = new Bitmap(asm.GetManifestResourceStream(
                              asm.GetName().Name + ".Images.SlideItems." +
                              type.Name + "_16.bmp"));
      // The colour of the top-left pixel becomes transparent across the whole icon.
      bmp.MakeTransparent(bmp.GetPixel(0, 0));
      tsi.Image = bmp;
    }

    /// <summary>
    /// Uses the same numbering rule as ControlName, always with the prefix Slide whatever the
    /// argument: it returns the first SlideN with no match in Slides.
    /// </summary>
    string GetName(nxSlide Slide)
    {
      string nameType = null;
      int i = 0;
      bool exist = false;
      do
      {
          nameType = "Slide";
        i++;
        exist = Slides[nameType + i] == null;
      }
      while (exist == false);
      return nameType + i;
    }

    /// <summary>
    /// Resets the editor to a new blank slide and an empty panel.
    /// </summary>
    void InitEditor()
    {
      // delete panel
      this.panel1.Controls.Clear();
      // create SlideEditor
      nxSlide slide = new nxSlide();
      InitEditor(slide);
    }

    /// <summary>
    /// Makes slide the current slide, titles the form with the grid's name, switches to the list
    /// tab and shows the slide in the slide property grid.
    /// </summary>
    void InitEditor(nxSlide slide)
    {
      // slide
      nxSlide2 = slide;

      this.Text = "nxSlide Editor - " + fGridname;
      this.tabControl1.SelectedIndex = 0;
      // show properties
      this.pgrSlideProperties.SelectedObject = slide;
    }

    private void loadSlidesBtn_Click(object sender, EventArgs e)
    {
      this.openFileDialog1.Filter = @"nxSlide Editor Files (*.sle)|*.sle";
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        document.Load(openFileDialog1.FileName);
        // The document's first node is handed to the collection, which reads the slides from it;
        // every slide is then rendered again to its bitmap.
        Slides.FromXmlNode(document.FirstChild, Slides);
        RenderSlides();
      }
    }

    private void ModeButton_Click(object sender, EventArgs e)
    {
      // Writes straight to the current slide; InitEditor does not read the checkbox again when the
      // slide changes.
      this.nxSlide2.QuickMode = this.fCheckBox.Checked;
    }

    private void nxCheckBoxColumn1_CellValueChanged(object sender, nxCellEventArgs e)
    {
      // With no row selected in the type column's grid, the first selected cell is set back to
      // false, so at least one selected cell must exist.
      if (typeColumn.OwnerGrid.SelectedRows.Count == 0)
      {
         this.typeColumn.OwnerGrid.SelectedCells[0].Value = false;
        return;
      }
    }

    private void nxSlidesEditor_FormClosed(object sender, FormClosedEventArgs e)
    {
      // The checkbox is only disposed when the dialog was given a designer host.
      if (fDesignerHost != null)
        fCheckBox.Dispose();
    }

    private void nxSlidesEditor_Shown(object sender, EventArgs e)
    {
      // Once the form is visible, the panel takes the current slide's width and height and the
      // slide is shown in the property grid.
      panel1.Width = this.nxSlide2.Width;
      panel1.Height = this.nxSlide2.Height;

      pgrSlideProperties.SelectedObject = this.nxSlide2;
    }

    private void panel1_Paint(object sender, PaintEventArgs e)
    {
      Control panel = (Control)sender;
      // Three cases, checked in this order: Transparent paints the panel's own background and
      // ignores any back image, a back image is drawn greyed at the top left, and otherwise the
      // back colour is filled and framed with a 2-pixel blue border.
      if (nxSlide2.BackColor == Color.Transparent)
      {
        PaintEventArgs pte = new PaintEventArgs(e.Graphics, panel.ClientRectangle);

        InvokePaintBackground(panel, pte);
        return;
      }
      if (nxSlide2.BackImage != null)
      {
        ControlPaint.DrawImageDisabled(e.Graphics, nxSlide2.BackImage, 0, 0, panel.BackColor);
        return;
      }
      e.Graphics.FillRectangle(new SolidBrush(nxSlide2.BackColor), panel.ClientRectangle);
      e.Graphics.DrawRectangle(new Pen(Brushes.Blue, 2), panel.ClientRectangle);
    }

    private void pgrSlideControlProperties_SelectedGridItemChanged(object sender,
      SelectedGridItemChangedEventArgs e)
    {
      // The indicator's parent follows whichever grid has a selection: the selected control, else
      // the current slide, else the panel.
      if (this.pgrSlideControlProperties.SelectedObject != null)
      {
        this.nxFocusIndicator1.Parent = (Control)this.pgrSlideControlProperties.SelectedObject;
      }
      else if (this.pgrSlideProperties.SelectedObject != null)
      {
        this.nxFocusIndicator1.Parent = (Control)this.nxSlide2;
      }
      else
      {
        this.nxFocusIndicator1.Parent = this.panel1;
      }
    }

    void RenderSlides()
    {
      // Starts from a blank editor slide and ends with another, so the editor shows no slide
      // afterwards.
      this.InitEditor();
      IContainer components = new Container();
      for (int i = 0; i < Slides.Count; i++)
      {
        // Works on a copy of each slide; a null copy stops the loop and skips the final reset.
        nxSlide slide = (nxSlide)Slides[i].Copy();
        if (slide == null)
        {
          return;
        }
        for (int j = 0; j < slide.SlideControls.Count; j++)
        {
          nxEditSlideControl SlideControl = (nxEditSlideControl)slide.SlideControls[j];
          // Each control goes into a temporary container, gets the click handler and is placed on
          // nxSlide2 while the snapshot is taken.
          components.Add(SlideControl.SlideControl);
          SlideControl.SlideControl.Click += new EventHandler(this.slideControl_Click);
          nxSlide2.Controls.Add(SlideControl.SlideControl);
        }
        if (slide.BackImage != null)
          ControlPaint.DrawImageDisabled(panel1.CreateGraphics(), slide.BackImage, 0, 0, panel1.BackColor);
        // For a slide named Slide1 the path is the base directory, then Slides, then Slide1.bmp;
        // the Slides folder must exist for Save to succeed.
        string path = AppDomain.CurrentDomain.BaseDirectory + @"\Slides\" + slide.Name + @".bmp";
        Bitmap bitmap = new Bitmap(800, 600);
        this.panel1.DrawToBitmap(bitmap, this.panel1.ClientRectangle);
        bitmap.Save(path);
        bitmap.Dispose();
        for (int j = 0; j < slide.SlideControls.Count; j++)
        {
          nxEditSlideControl SlideControl = (nxEditSlideControl)slide.SlideControls[j];
          slide.SlideControls.Remove(SlideControl);
          SlideControl.SlideControl.Click -= new EventHandler(this.slideControl_Click);
        }
        // Disposing the container also disposes every control added to it above.
        components.Dispose();
        panel1.Controls.Clear();
      }
      this.InitEditor();
    }

    private void saveSlidesBtn_Click(object sender, EventArgs e)
    {
      this.saveFileDialog1.Filter = @"nxSlide Editor Files (*.sle)|*.sle";
      // Both branches do the same: a confirmed dialog exports to the chosen file, a cancelled one
      // exports to the current slide's name plus .sle relative to the working directory, and
      // rendering follows either way.
      if (Slides.Count > 0)
      {
        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
          Slides.ExportToXML(saveFileDialog1.FileName);
        else
          Slides.ExportToXML(nxSlide2.Name + @".sle");
        RenderSlides();
      }
      else
      {
        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
          Slides.ExportToXML(saveFileDialog1.FileName);
        else
          Slides.ExportToXML(nxSlide2.Name + @".sle");
        RenderSlides();

      }
      
    }

    /// <summary>
    /// Click event handler for preview control
    /// </summary>
    private void slideControl_Click(object sender, EventArgs e)
    {
      // pgrSlideControlProperties
      pgrSlideControlProperties.SelectedObject = sender;
      // The control grid is set before this call, because DoSelectControl reads that selection to
      // decide whether to refill comboBox1.
      DoSelectControl(sender);
    }

    private void SlidesGrid_SelectionChanged(object sender, nxCellEventArgs e)
    {
      if (((NextGrid)sender).SelectedRows.Count == 0)
      {
        return;
      }
      nxSlide tag = ((NextGrid)sender).SelectedRows[0].Tag as nxSlide;
      if (tag != null)
      {
        // Records the row for ClrColumnBtn_Click, then loads its slide and paints the panel
        // directly, using the same three cases as panel1_Paint; the transparent case also calls
        // InvokePaint, which raises the panel's Paint event.
        fSelectedSlide = ((NextGrid)sender).SelectedRows[0].Index;
        InitEditor(tag);
        if (nxSlide2.BackColor == Color.Transparent)
        {
          PaintEventArgs pte = new PaintEventArgs(panel1.CreateGraphics(), panel1.ClientRectangle);

          InvokePaintBackground(panel1, pte);
          InvokePaint(panel1, pte);
        }
        else
          if (nxSlide2.BackImage != null)
            {
              ControlPaint.DrawImageDisabled(panel1.CreateGraphics(), nxSlide2.BackImage, 0, 0, panel1.BackColor);
            }
          else
          {
            panel1.CreateGraphics().FillRectangle(new SolidBrush(nxSlide2.BackColor), panel1.ClientRectangle);
            panel1.CreateGraphics().DrawRectangle(new Pen(Brushes.Blue, 2), panel1.ClientRectangle);
          }

      }

    }

    private void tabControl1_KeyDown(object sender, KeyEventArgs e)
    {
      // On the editing tab, Left shows the current slide in the slide property grid and marks the
      // key as handled.
      if (tabControl1.SelectedIndex == 1)
      {
        if (e.KeyData == Keys.Left)
        {
          pgrSlideProperties.SelectedObject = nxSlide2;
          e.Handled = true;
        }
      }
    }

    private void tabControl1_KeyUp(object sender, KeyEventArgs e)
    {

    }

    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (tabControl1.SelectedIndex == 1)
      {
        toolStripStatusLabel1.Text = "Portrait - no controls | Controls - Select all, cut, copy, paste";
        pgrSlideProperties.SelectedObject = this.nxSlide2;
        DoSelectControl(null);
        // Only properties in the "WelroNix" category are listed, which matches the Category
        // attributes on the slide control classes.
        pgrSlideControlProperties.BrowsableAttributes = new AttributeCollection(new Attribute[] { new CategoryAttribute("WelroNix") });
      }
      // Runs last, so on the editing tab its text replaces the text set above.
      UpdateStatusBar();
    }

    private void UpButton_Click(object sender, EventArgs e)
    {
      if ((SlidesGrid.SelectedRows.Count != 0) && (SlidesGrid.SelectedRows[0].Index > 0))
      {
        // The selected row swaps its slide with the row above and the selection follows it.
        int index = SlidesGrid.SelectedRows[0].Index;
        SwapRows(index, index - 1);
        SlidesGrid.Rows[index].Selected = false;
        SlidesGrid.Rows[index - 1].Selected = true;
        UpdateSelectedObject();
      }
    }

    private void SwapRows(int first, int second)
    {
      // Only Tag and Height move between the two rows; cell values and the order of the Slides
      // collection stay as they are.
      object tag = SlidesGrid.Rows[first].Tag;
      var height = SlidesGrid.Rows[first].Height;
      SlidesGrid.Rows[first].Tag = SlidesGrid.Rows[second].Tag;
      SlidesGrid.Rows[first].Height = SlidesGrid.Rows[second].Height;
      SlidesGrid.Rows[second].Tag = tag;
      SlidesGrid.Rows[second].Height = height;
    }

    void UpdateRow(nxSlide Slide, int rowIndex)
    {
      nxSlide tag = SlidesGrid.Rows[rowIndex].Tag as nxSlide;
      if (tag != null)
      {
        tag = Slide;
      }
      // Whatever the row held before, its Tag ends as Slide.
      SlidesGrid.Rows[rowIndex].Tag = Slide;
    }

    private void UpdateSelectedObject()
    {
      nxSlide tag = pgrSlideProperties.SelectedObject as nxSlide;
      if (tag != null)
      {
        if (SlidesGrid.Rows.Count > 0)
          if (SlidesGrid.SelectedRows.Count > 0)
            tag = (nxSlide)SlidesGrid.SelectedRows[0].Tag;
      }
    }


    void UpdateStatusBar()
    {
      if (tabControl1.SelectedIndex == 0)
        toolStripStatusLabel1.Text = "To Right and Down - to add control for Editing";
      else
        toolStripStatusLabel1.Text = "Click on control - For edit properties";
    }

    #endregion Methods
  }

  /// <summary>
  /// Picker control with a filter text box
  /// </summary>
  public class nxFilterDropControl : nxBasePickerControl
  {

    TextBox FilterTextBox;

    /// <summary>
    /// Builds a fixed 180 by 200 layout: a Filter label at (8, 8) and a 160-wide text box below it
    /// at (8, 24). Setting Parent to this adds each child to the control.
    /// </summary>
    public nxFilterDropControl(Control Owner)
    {
      Label CText = new Label();
      CText.Text = "Filter:";
      CText.Parent = this;
      CText.SetBounds(8, 8, 125, 12);
      FilterTextBox = new TextBox();
      FilterTextBox.Parent = this;
      FilterTextBox.SetBounds(8, 24, 160, 19);
      this.Width = 180;
      this.Height = 200;
    }

  }
}
