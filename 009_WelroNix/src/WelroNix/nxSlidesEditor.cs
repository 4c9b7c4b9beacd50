/*
 * A designer form for editing the slides of the NextGrid being designed, taken from the grid at
 * construction into fSlides. SlidesGrid shows one row per slide with the slide in the row Tag, and
 * comboBox1 holds the slide indices as ints. fSelectedSlide, -1 when nothing is chosen, is the
 * index the handlers share: selecting a row, adding or clearing slides sets it. RenderSlides then
 * draws a preview of that slide in panel1 and puts the stored slide in the upper property grid.
 * DoSelectControl shows a slide control's wrapper in the right-hand grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelroNix;
using System.IO;
using System.ComponentModel;

namespace WelroNix
{
  public class nxSlidesEditor : Form
  {
    #region Fields

    private CheckBox fCheckBox;
    private IDesignerHost fDesignerHost;
    private NextGrid fGrid;
    private string fGridname;
    private nxSlides fSlides;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton AddNxSlideItemBtn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripDropDownButton AddNxOther;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton UpButton;
    private System.Windows.Forms.ToolStripButton DownButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

    private System.Windows.Forms.ToolStripButton DelColumnBtn;
    private System.Windows.Forms.ToolStripButton ClrColumnBtn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private WelroNix.nxTreeColumn nxTreeColumn1;
    private WelroNix.nxCheckBoxColumn nxCheckBoxColumn1;
    private WelroNix.nxTextColumn nxTextColumn1;
    private WelroNix.nxReportGridView nxReportGridView1;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem addControlMenuItem;

    private IContainer components = null;
    private System.Windows.Forms.ToolStripMenuItem remControlMenuItem;
    private WelroNix.NextGrid SlidesGrid;
    private WelroNix.nxTextColumn nameColumn;
    private WelroNix.nxReportGridView nxReportGridView2;
    private WelroNix.nxTextColumn typeColumn;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private nxPropertyEditor pgrSlideProperties;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabSlides;
    private System.Windows.Forms.TabPage tabSlide;
    private System.Windows.Forms.Panel panel1;
    private nxFocusIndicator nxFocusIndicator1;
    private WelroNix.nxSlide nxSlide2;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.PropertyGrid pgrSlideControlProperties;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.ToolStripButton saveSlideBtn;
    private System.Windows.Forms.ToolStripButton loadSlideBtn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    /// <summary>
    /// Index into fSlides of the slide being edited. InitEditor disables the slide panes while it
    /// is -1, and RenderSlides then shows no slide.
    /// </summary>
    private int fSelectedSlide = -1;

    #endregion Fields

    #region Constructors and Destructors

    /// <summary>
    /// context.Instance must be the NextGrid being edited; the cast throws otherwise.
    /// </summary>
    public nxSlidesEditor(IDesignerHost designerHost, ITypeDescriptorContext context)
    {
      InitializeComponent();

      fDesignerHost = designerHost;
      fGrid = (NextGrid)context.Instance;
      fSlides = fGrid.Slides;
      fGridname = fGrid.Name;
      fSelectedSlide = -1;
      FillNxOther();

      // Add "Quick Mode" checkbox.
      fCheckBox = new CheckBox();
      fCheckBox.Text = "Quick Mode";
      fCheckBox.Checked = false;
      fCheckBox.Enabled = false;
      fCheckBox.BackColor = Color.Transparent;
      fCheckBox.CheckedChanged += new EventHandler(ModeButton_Click);
      toolStrip1.Items.Add(new ToolStripControlHost(fCheckBox));
      toolStrip1.Items.Add(new ToolStripSeparator());
      // The Tag must be set before LoadResourceBitmap, which looks for the icon by the Name of the
      // Type in the item's Tag and throws if the Tag is not a Type.
      AddNxSlideItemBtn.Tag = typeof(nxSlide);
      LoadResourceBitmap(typeof(NextGrid).Assembly, AddNxSlideItemBtn);

      UpdateStatusBar();
    }

    #endregion Constructors and Destructors

    #region Public Properties

    public IDesignerHost DesignerHost
    {
      get
      {
        return fDesignerHost;
      }
      set
      {
        if (value != null)
        {
          fDesignerHost = value;
        }
      }
    }

    public nxSlides Slides
    {
      get
      {
        return fSlides;
      }
    }

    #endregion Public Properties

    #region Methods
    /// <summary>
    /// Adds the slide to the collection first, then the row. GetName reads RowCount - 1, so it must
    /// run after Rows.Add: with two rows already present the new row has index 2 and is named
    /// Slide2. Tab index 0 is the Slides tab, which holds SlidesGrid.
    /// </summary>
    protected void AddSlide(nxSlide Slide)
    {
      fSlides.Add(Slide);
      int num = this.SlidesGrid.Rows.Add();
      SlidesGrid[nameColumn.Index, num].Value = GetName(Slide);
      SlidesGrid[typeColumn.Index, num].Value = Slide.GetType();
      // The view's Rows are the grid's rows: the row just added takes the slide.
      nxReportGridView2.Rows[num].Tag = Slide;
      UpdateRow(Slide, num);
      SlidesGrid.SelectCell(nameColumn.Index, num, Keys.None);
      tabControl1.SelectedIndex = 0;
    
    }

    
    /// <summary>
    /// Builds the control for a checkbox or combo box column at (hor, ver). It adds the live
    /// control to the slide's Controls and its wrapper to SlideControls, and returns the control's
    /// width so a caller can step hor along. Any other column type adds nothing and returns 0. The
    /// object initializers set properties through the wrapper's overrides, so they land on the new
    /// control.
    /// </summary>
    private int AddCellControl(nxSlide slide, int hor, int ver, nxUserColumn column)
    {
      if (column is nxCheckBoxColumn)
      {

        nxEditSlideControl fEditSlideControl = new nxEditSlideControl(new CheckBox(), nxSlideControlTypes.CheckBox, fGrid.Columns.IndexOf(column))
        {
          ForeColor = column.ForeColor,
          BackColor = column.BackColor,
          Location = new Point(hor, ver),
          Size = new Size(20, 20)

        };
        ((CheckBox)fEditSlideControl.SlideControl).Text = column.Name;
        slide.Controls.Add(fEditSlideControl.SlideControl);
        slide.SlideControls.Add(fEditSlideControl as InxSlideControl);
        return fEditSlideControl.SlideControl.Width;


      }
      else if (column is nxComboBoxColumn)
      {
        nxEditSlideControl fEditSlideControl = new nxEditSlideControl(new Panel(), nxSlideControlTypes.ComboBox, fGrid.Columns.IndexOf(column))
        {
          ForeColor = column.ForeColor,
          BackColor = column.BackColor,
          Size = new Size(80, 24),
          Location = new Point(hor, ver),
        };
        ((Panel)fEditSlideControl.SlideControl).BorderStyle = BorderStyle.Fixed3D;
        ComboBox fComboBox = new ComboBox()
        {
          ForeColor = column.ForeColor,
          BackColor = column.BackColor,
          Dock = DockStyle.Fill,
          DisplayMember = nameof(nxComboBoxColumn.Items),
        };
        foreach (object option in ((nxComboBoxColumn)column).Items) fComboBox.Items.Add(option);
        ((Panel)fEditSlideControl.SlideControl).Controls.Add(fComboBox);
        // Throws if the column has no items. The handler is attached after this line, so the
        // initial selection does not reach comboBox1_SelectedIndexChanged.
        fComboBox.SelectedIndex = 0;
        slide.Controls.Add(fEditSlideControl.SlideControl);
        slide.SlideControls.Add(fEditSlideControl);
        fComboBox.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
        return fEditSlideControl.SlideControl.Width;
      }
      return 0;
    }

    /// <summary>
    /// Adds an auto-sized caption label with the column's name and returns its width. The wrapper
    /// gets the label's own Location and Size, so its forwarding setters find them equal and write
    /// nothing.
    /// </summary>
    private int AddLabelControl(nxSlide slide, int hor, int ver, nxUserColumn column)
    {
      Label cellControl = new Label()
      {
        Text = column.Name,
        ForeColor = column.ForeColor,
        BackColor = column.BackColor,
        TextAlign = ContentAlignment.MiddleCenter,
        FlatStyle = FlatStyle.Flat,
        AutoSize = true,
        Location = new Point(hor, ver),
      };
      slide.Controls.Add(cellControl);
      nxEditSlideControl fEditSlideControl = new nxEditSlideControl(cellControl, nxSlideControlTypes.sctLabel, fGrid.Columns.IndexOf(column))
      {
        Location = cellControl.Location,
        Size = cellControl.Size
      };
      slide.SlideControls.Add(fEditSlideControl);
      return cellControl.Width;


    }

    private void AddNxSlideColumnBtn_Click(object sender, EventArgs e)
    {
      AddSlide(new nxSlide());

      // The new slide is last, so its index is Count - 1. The combo box items are the slide
      // indices, rebuilt from the slides; its Format handler shows each as "Slide: n".
      fSelectedSlide = fSlides.Count - 1;
      comboBox1.Items.Clear();
      comboBox1.Items.AddRange(Enumerable.Range(0, fSlides.Count).Cast<object>().ToArray());
      comboBox1.SelectedIndex = fSelectedSlide;
      Invalidate(true);
      InitEditor();
    }

    private void ClrColumnBtn_Click(object sender, EventArgs e)
    {
      if (fSlides == null)
      {
        return;
      }

      // The list is cleared but one empty slide is added back, so the collection never ends up
      // empty here. The SlidesGrid rows and the combo box items are rebuilt from the slides, as
      // loading does.
      DialogResult dr = MessageBox.Show("ClearColumns?", "", MessageBoxButtons.OKCancel);
      if (dr == DialogResult.OK)
      {
        fSlides.Clear();
        fSlides.Add(new nxSlide());

        fSelectedSlide = fSlides.Count - 1;
        ListSlides();
        comboBox1.SelectedIndex = fSelectedSlide;
      }
    }

    /// <summary>
    /// Rebuilds the SlidesGrid rows, named by position with their slide in the Tag, and the combo
    /// box items, the indices 0 to Count-1, from the slides.
    /// </summary>
    private void ListSlides()
    {
      this.SlidesGrid.Rows.Clear();
      for (int i = 0; i < fSlides.Count; i++)
      {
        this.SlidesGrid.Rows.Add();
        this.SlidesGrid.Rows[i].Cells[nameColumn.Index].Value = "Slide" + i;
        this.SlidesGrid.Rows[i].Cells[typeColumn.Index].Value = fSlides[i].GetType();
        this.SlidesGrid.Rows[i].Tag = fSlides[i];
        UpdateRow(fSlides[i], i);
      }
      comboBox1.Items.Clear();
      comboBox1.Items.AddRange(Enumerable.Range(0, fSlides.Count).Cast<object>().ToArray());
    }

    /// <summary>
    /// Only the shown text changes. Item 3 reads "Slide: 3" while SelectedItem is still the int 3.
    /// </summary>
    private void comboBox1_Format(object sender, ListControlConvertEventArgs e)
    {
      e.Value = string.Format("Slide: {0}", e.Value);
    }

    /// <summary>
    /// Acts only when the sender's grandparent has an int Tag, which it takes as the slide index.
    /// For a combo box from AddCellControl, the parent is its Panel and the grandparent is the
    /// slide. For comboBox1 the parent is this form, which has no Parent, so nothing happens.
    /// </summary>
    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      var control = ((sender as Control)?.Parent)?.Parent;
      if (control != null && control.Tag is int)
      {
        fSelectedSlide = (int)control.Tag;
        RenderSlides();
      }
    }

    private string ControlName(Control control)
    {
      return control.GetType().Name;
    }

    /// <summary>
    /// Empties the collection and both row lists and sets the selection to none. Unlike
    /// ClrColumnBtn_Click, it asks for no confirmation and adds no slide back.
    /// </summary>
    private void DelSlideBtn_Click(object sender, EventArgs e)
    {
      fSlides.Clear();
      SlidesGrid.Rows.Clear();
      nxReportGridView2.Rows.Clear();
      UpdateStatusBar();
      fSelectedSlide = -1;

    }


    /// <summary>
    /// Toggles the selection. Clicking the control whose wrapper is already shown, or a control
    /// with no wrapper on its slide, clears the grid; any other control has its wrapper shown.
    /// </summary>
    private void DoSelectControl(object sender)
    {
      Control control = sender as Control;
      nxSlide slide = control == null ? null : nxSlide.FromControl(control.Parent);
      nxEditSlideControl slideControl = slide == null ? null : slide.Find(control);
      if (slideControl != null && pgrSlideControlProperties.SelectedObject != slideControl)
      {
        pgrSlideControlProperties.SelectedObject = slideControl;
      }
      else
      {
        pgrSlideControlProperties.SelectedObject = null;
      }
    }


    /// <summary>
    /// Does nothing without a current row or on the last row. CurrentRow stays put until the final
    /// assignment moves CurrentCell down, so every Index read before that names the original row.
    /// Only the rows' Tags and names swap; fSlides keeps its order.
    /// </summary>
    private void DownButton_Click(object sender, EventArgs e)
    {
      if (SlidesGrid.CurrentRow == null)
      {
        return;
      }
      if ((SlidesGrid.CurrentRow.Index + 1) != SlidesGrid.Rows.Count)
      {
        SlidesGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        object value = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index].Tag;
        SlidesGrid.Rows[SlidesGrid.CurrentRow.Index].Tag = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index + 1].Tag;
        SlidesGrid.Rows[SlidesGrid.CurrentRow.Index + 1].Tag = value;
        value = SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index].Value;
        SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index].Value = SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index + 1].Value;
        SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index + 1].Value = value;
        UpdateRow((nxSlide)SlidesGrid.CurrentRow.Tag, SlidesGrid.CurrentRow.Index);
        UpdateRow((nxSlide)SlidesGrid.Rows[SlidesGrid.CurrentRow.Index + 1].Tag, SlidesGrid.CurrentRow.Index + 1);
        SlidesGrid.CurrentCell = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index + 1].Cells[0];
        UpdateStatusBar();
      }
    }

  

    /// <summary>
    /// Lists each exported, non-abstract subclass of nxSlide in the grid's assembly, leaving out
    /// nxSlide itself. Each becomes a menu item whose Tag is its Type, which LoadResourceBitmap
    /// needs to find the icon.
    /// </summary>
    private void FillNxOther()
    {
      AddNxOther.DropDown.Items.Clear();
      foreach (Type type in typeof(NextGrid).Assembly.GetExportedTypes())
      {
        if (
          !type.IsAbstract && type != typeof(nxSlides) && type != typeof(nxSlide) && type.IsSubclassOf(typeof(nxSlide)))
        {
          ToolStripItem item = new ToolStripMenuItem { Text = type.Name, Tag = type };
          LoadResourceBitmap(type.Assembly, item);
          AddNxOther.DropDown.Items.Add(item);
        }
      }
    }

    /// <summary>
    /// Takes the last manifest resource whose name ends with the tagged type's name plus ".bmp";
    /// for nxSlide, that is any name ending in "nxSlide.bmp". The color of pixel (1, 1) becomes
    /// transparent. If nothing matches, the item keeps its current image.
    /// </summary>
    private static void LoadResourceBitmap(Assembly asm, ToolStripItem tsi)
    {
      Bitmap bitmap = null;
      string[] tagged = null;

      tagged = asm.GetManifestResourceNames();

      Stream stream = null;

      for (int i = 0; i < tagged.Length; i++)
      {
        if (tagged[i].EndsWith((tsi.Tag as Type).Name + ".bmp"))
        {
          stream = asm.GetManifestResourceStream(tagged[i].Substring(0, tagged[i].IndexOf(".bmp") + 4));
        }
      }

      if (stream != null)
      {
        bitmap = (Bitmap)Image.FromStream(stream);
        if (!bitmap.Size.IsEmpty)
        {
#pragma warning disable 618,612
          bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
#pragma warning restore 618,612
        }

        tsi.Image = bitmap;
      }
    }

    private string GetName(nxSlide Slide)
    {
      string result = "";
      if (Slide is nxSlide)
      {
        result = "Slide" + (SlidesGrid.RowCount - 1);
      }
      return result;
    }

    /// <summary>
    /// One chained assignment enables the slide property pane, the Slide tab, comboBox1 and panel1
    /// together, and only while a slide is selected.
    /// </summary>
    private void InitEditor()
    {
      splitContainer1.Enabled = tabSlide.Enabled = comboBox1.Enabled = this.panel1.Enabled = fSelectedSlide != -1;
      if (!splitContainer1.Enabled)
      {
        pgrSlideProperties.SelectedObject = null;
      }

    }


    /// <summary>
    /// Selects the last slide and appends its index to comboBox1. SelectedIndex lines up with that
    /// index only if comboBox1 already holds one item for each earlier slide.
    /// </summary>
    private void InitEditor(nxSlide slide)
    {
      fSelectedSlide = fSlides.LastIndex;
      comboBox1.Items.Add(fSelectedSlide);
      comboBox1.SelectedIndex = fSelectedSlide;
      InitEditor();
      Invalidate(true);

    }

    /// <summary>
    /// Cancelling leaves everything as it was. After a load, the rows and combo items are rebuilt,
    /// and tab index 1, the Slide tab with the preview, is shown.
    /// </summary>
    private void loadSlidesBtn_Click(object sender, EventArgs e)
    {

      var result = openFileDialog1.ShowDialog();
      if (result == DialogResult.OK)
        fSlides.LoadXml(openFileDialog1.FileName);
      else
        return;

      ListSlides();
      // SelectedIndex 0 throws if the file held no slides.
      comboBox1.SelectedIndex = 0;

      tabControl1.SelectedIndex = 1;
      Invalidate(true);

    }

    private void ModeButton_Click(object sender, EventArgs e)
    {
     
    }

    private void nxCheckBoxColumn1_CellValueChanged(object sender, nxCellEventArgs e)
    {
   
    }
   

    private void nxSlidesEditor_FormClosed(object sender, FormClosedEventArgs e)
    {

    }


    /// <summary>
    /// Lists the slides the grid already holds, the first one chosen.
    /// </summary>
    private void nxSlidesEditor_Shown(object sender, EventArgs e)
    {
      if (fSlides == null)
        return;
      ListSlides();
      if (fSlides.Count > 0)
        comboBox1.SelectedIndex = 0;
    }

    private void panel1_Paint(object sender, PaintEventArgs e)
    {
      
    }

    private void pgrSlideControlProperties_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
    {

    }

    /// <summary>
    /// Does nothing while fSlides is empty. Old previews are removed from the end backwards, so
    /// RemoveAt does not shift controls still to be visited. fSelectedSlide must be -1 or a valid
    /// index: -1 leaves no preview and an empty upper grid, and a larger value makes the indexer
    /// throw.
    /// </summary>
    private void RenderSlides()
    {
      if (fSlides.Count>0 )
      {
        for (int i = panel1.Controls.Count - 1; i >= 0; i--)
        {
          if (panel1.Controls[i] is nxSlide)
            panel1.Controls.RemoveAt(i);
        }
          
        nxSlide2 = null;
        pgrSlideProperties.SelectedObject = null;
        pgrSlideControlProperties.SelectedObject = null;
       int  fSlideIndex = fSelectedSlide;
        nxSlide Slide = fSlideIndex >= 0 ? fSlides[fSlideIndex] : default(nxSlide);

        if (Slide != null)
        {
          nxSlide nxSlide3 = new nxSlide();
          nxSlide3.Text = comboBox1.Text;
          nxSlide3.BackColor = Slide.BackColor;
          nxSlide3.SlidesIndex = fSelectedSlide;
          nxSlide3.SlidesHeight = Slide.SlidesHeight;
          // With 40-pixel row headers and columns 25 and 50 wide, the preview is 115 wide; with a
          // SlidesHeight of 50 it is 50 high.
          nxSlide3.Size = new Size(SlidesGrid.RowHeadersWidth + (SlidesGrid.Columns.Cast<nxUserColumn>().Sum(x => x.Width)), Slide.SlidesHeight);
          new Label
          {
            AutoSize = true,
            Text = Slide.SlidesHeight.ToString(),
            BackColor = Color.Red,
            Location = new Point(0, 0),
            Parent = nxSlide3
          };

          panel1.Controls.Add(nxSlide3);
          // Brought to the front so it sits above statusStrip1, which panel1 also holds.
          nxSlide3.BringToFront();
          nxSlide2 = nxSlide3;
        }
        // The grid gets the stored slide, not the preview, so edits change the slide in fSlides,
        // and the next render copies them into a new preview.
        pgrSlideProperties.SelectedObject = Slide;
      }  
     
    }

    private void  saveSlidesBtn_Click(object sender, EventArgs e)
    {
      var result = saveFileDialog1.ShowDialog();
      if (result == DialogResult.OK)
        fSlides.ToXml(saveFileDialog1.FileName);
     
    }

    private void slideControl_Click(object sender, EventArgs e)
    {
      DoSelectControl(sender);
    }

    /// <summary>
    /// The current row's position is taken as the index into fSlides. comboBox1 is refilled with 0
    /// to Count-1 before SelectedIndex is set, so that index exists.
    /// </summary>
    private void SlidesGrid_SelectionChanged(object sender, nxCellEventArgs e)
    {
      if (SlidesGrid.CurrentRow == null)
      {
        return;
      }
      fSelectedSlide = SlidesGrid.CurrentRow.Index;
      comboBox1.Items.Clear();
      comboBox1.Items.AddRange(Enumerable.Range(0, fSlides.Count).Cast<object>().ToArray());
      comboBox1.SelectedIndex = fSelectedSlide;
      RenderSlides();
    }
    private void tabControl1_KeyDown(object sender, KeyEventArgs e)
    {

    }

    private void tabControl1_KeyUp(object sender, KeyEventArgs e)
    {

    }

    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Mirrors DownButton_Click: it does nothing on the first row, swaps Tags and names with the
    /// row above, and moves the current cell up with the slide.
    /// </summary>
    private void UpButton_Click(object sender, EventArgs e)
    {
      if (SlidesGrid.CurrentRow == null)
      {
        return;
      }
      if (SlidesGrid.CurrentRow.Index != 0)
      {
        SlidesGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        object value = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index].Tag;
        SlidesGrid.Rows[SlidesGrid.CurrentRow.Index].Tag = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index - 1].Tag;
        SlidesGrid.Rows[SlidesGrid.CurrentRow.Index - 1].Tag = value;
        value = SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index].Value;
        SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index].Value = SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index - 1].Value;
        SlidesGrid[nameColumn.Index, SlidesGrid.CurrentRow.Index - 1].Value = value;
        UpdateRow((nxSlide)SlidesGrid.CurrentRow.Tag, SlidesGrid.CurrentRow.Index);
        UpdateRow((nxSlide)SlidesGrid.Rows[SlidesGrid.CurrentRow.Index - 1].Tag, SlidesGrid.CurrentRow.Index - 1);
        SlidesGrid.CurrentCell = SlidesGrid.Rows[SlidesGrid.CurrentRow.Index - 1].Cells[0];
        UpdateStatusBar();
      }
    }
    /// <summary>
    /// Fills each column of nxReportGridView2 from the slide's public property named like the
    /// column without spaces. For example, a column "Slides Height" shows SlidesHeight, which is 50
    /// for a new slide, and a null value becomes "". A column named like typeColumn, or one with no
    /// matching property, is left as it is.
    /// </summary>
    private void UpdateRow(nxSlide Slide, int rowIndex)
    {

      foreach (nxUserColumn column in nxReportGridView2.Columns)
      {
        PropertyInfo propertyInfo = Slide.GetType().GetProperty(column.Name.Replace(" ", ""));
        if (propertyInfo != null && column.Name != typeColumn.Name)
        {
          object value = propertyInfo.GetValue(Slide, null);
          nxReportGridView2[column.Index, rowIndex].Value = value == null ? "" : value.ToString();
        }
      }
    }

    private void UpdateSelectedObject()
    {   
    }

    /// <summary>
    /// Shows LastIndex + 1 as the count, for example "Slides: 3".
    /// </summary>
    private void UpdateStatusBar()
    {
      toolStripStatusLabel1.Text = String.Format("Slides: {0}", fSlides.LastIndex + 1);
    }
    #endregion Methods
    #region Overrides

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #endregion Overrides

    #region Windows Form Designer generated code

    /// <summary>
    /// Tab index 0, Slides, holds SlidesGrid, whose default view nxReportGridView2 carries
    /// typeColumn. Tab index 1, Slide, holds panel1 for the preview and pgrSlideControlProperties.
    /// The button "Clear slide area" runs DelSlideBtn_Click, "Clear slides list" runs
    /// ClrColumnBtn_Click, and "Add NxSlideitem" runs AddNxSlideColumnBtn_Click.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(nxSlidesEditor));
      System.Windows.Forms.Label label1;
      System.Windows.Forms.Label label2;
      System.Windows.Forms.Label label3;
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.AddNxSlideItemBtn = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.AddNxOther = new System.Windows.Forms.ToolStripDropDownButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.UpButton = new System.Windows.Forms.ToolStripButton();
      this.DownButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.DelColumnBtn = new System.Windows.Forms.ToolStripButton();
      this.ClrColumnBtn = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.loadSlideBtn = new System.Windows.Forms.ToolStripButton();
      this.saveSlideBtn = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.SlidesGrid = new WelroNix.NextGrid();
      this.nameColumn = new WelroNix.nxTextColumn();
      this.nxTreeColumn1 = new WelroNix.nxTreeColumn();
      this.nxCheckBoxColumn1 = new WelroNix.nxCheckBoxColumn();
      this.nxTextColumn1 = new WelroNix.nxTextColumn();
      this.nxReportGridView1 = new WelroNix.nxReportGridView();
      this.nxReportGridView2 = new WelroNix.nxReportGridView();
      this.typeColumn = new WelroNix.nxTextColumn();
      this.nxSlide2 = new WelroNix.nxSlide();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabSlides = new System.Windows.Forms.TabPage();
      this.tabSlide = new System.Windows.Forms.TabPage();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.panel1 = new System.Windows.Forms.Panel();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.pgrSlideProperties = new WelroNix.nxPropertyEditor();
      this.pgrSlideControlProperties = new System.Windows.Forms.PropertyGrid();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.addControlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.remControlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.nxFocusIndicator1 = new WelroNix.nxFocusIndicator(this.components);
      label1 = new System.Windows.Forms.Label();
      label2 = new System.Windows.Forms.Label();
      label3 = new System.Windows.Forms.Label();
      this.toolStrip1.SuspendLayout();
      this.nxReportGridView1.SuspendLayout();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabSlides.SuspendLayout();
      this.tabSlide.SuspendLayout();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      label1.Location = new System.Drawing.Point(0, 0);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(100, 23);
      label1.TabIndex = 0;
      // 
      // label2
      // 
      label2.Location = new System.Drawing.Point(0, 0);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(100, 23);
      label2.TabIndex = 0;
      // 
      // label3
      // 
      label3.Location = new System.Drawing.Point(0, 0);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(100, 23);
      label3.TabIndex = 2;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.Filter = "\"All Files(*.*)|*.*\"";
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.Filter = "\"All Files(*.*)|*.*\"";
      this.saveFileDialog1.Title = "Save XML file as";
      // 
      // toolStrip1
      // 
      this.toolStrip1.ImageScalingSize = new System.Drawing.Size(16, 16);
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddNxSlideItemBtn,
            this.toolStripSeparator1,
            this.AddNxOther,
            this.toolStripSeparator2,
            this.UpButton,
            this.DownButton,
            this.toolStripSeparator3,
            this.DelColumnBtn,
            this.ClrColumnBtn,
            this.toolStripSeparator4,
            this.loadSlideBtn,
            this.saveSlideBtn,
            this.toolStripSeparator5});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(2236, 25);
      this.toolStrip1.TabIndex = 2;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // AddNxSlideItemBtn
      // 
      this.AddNxSlideItemBtn.Image = WelroNix.Properties.Resources._1428430603_add;
      this.AddNxSlideItemBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.AddNxSlideItemBtn.Name = "AddNxSlideItemBtn";
      this.AddNxSlideItemBtn.Size = new System.Drawing.Size(119, 22);
      this.AddNxSlideItemBtn.Text = "Add NxSlideitem";
      this.AddNxSlideItemBtn.Click += new System.EventHandler(this.AddNxSlideColumnBtn_Click);
      // 
      // AddNxOther
      // 
      this.AddNxOther.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.AddNxOther.Image = WelroNix.Properties.Resources._1433452937_cabinet;
      this.AddNxOther.ImageTransparentColor = System.Drawing.Color.White;
      this.AddNxOther.Name = "AddNxOther";
      this.AddNxOther.Size = new System.Drawing.Size(29, 22);
      this.AddNxOther.Text = "Add other column type";
      // 
      // UpButton
      // 
      this.UpButton.Image = WelroNix.Properties.Resources._1435573302_up4;
      this.UpButton.Name = "UpButton";
      this.UpButton.Size = new System.Drawing.Size(51, 22);
      this.UpButton.Text = "Up";
      this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
      // 
      // DownButton
      // 
      this.DownButton.Image = WelroNix.Properties.Resources._1435573315_actions_down;
      this.DownButton.Name = "DownButton";
      this.DownButton.Size = new System.Drawing.Size(61, 22);
      this.DownButton.Text = "Down";
      this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
      // 
      // DelColumnBtn
      // 
      this.DelColumnBtn.Image = WelroNix.Properties.Resources._1434586705_stop;
      this.DelColumnBtn.Name = "DelColumnBtn";
      this.DelColumnBtn.Size = new System.Drawing.Size(108, 22);
      this.DelColumnBtn.Text = "Clear slide area";
      this.DelColumnBtn.Click += new System.EventHandler(this.DelSlideBtn_Click);
      // 
      // ClrColumnBtn
      // 
      this.ClrColumnBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.ClrColumnBtn.Image = WelroNix.Properties.Resources._1423329532_trash;
      this.ClrColumnBtn.Name = "ClrColumnBtn";
      this.ClrColumnBtn.Size = new System.Drawing.Size(98, 22);
      this.ClrColumnBtn.Text = "Clear slides list";
      this.ClrColumnBtn.Click += new System.EventHandler(this.ClrColumnBtn_Click);
      // 
      // loadSlideBtn
      // 
      this.loadSlideBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.loadSlideBtn.Image = WelroNix.Properties.Resources._1434586543_attachments_00;
      this.loadSlideBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.loadSlideBtn.Name = "loadSlideBtn";
      this.loadSlideBtn.Size = new System.Drawing.Size(106, 22);
      this.loadSlideBtn.Text = "Load 2 XML Slide";
      this.loadSlideBtn.Click += new System.EventHandler(this.loadSlidesBtn_Click);
      // 
      // saveSlideBtn
      // 
      this.saveSlideBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.saveSlideBtn.Image = WelroNix.Properties.Resources._1434586528_save;
      this.saveSlideBtn.ImageTransparentColor = System.Drawing.Color.White;
      this.saveSlideBtn.Name = "saveSlideBtn";
      this.saveSlideBtn.Size = new System.Drawing.Size(94, 22);
      this.saveSlideBtn.Text = "Save 2 XML ";
      this.saveSlideBtn.Click += new System.EventHandler(this.saveSlidesBtn_Click);
      // 
      // SlidesGrid
      // 
      this.SlidesGrid.BackColor = System.Drawing.Color.White;
      this.SlidesGrid.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nameColumn});
      this.SlidesGrid.DefaultView = this.nxReportGridView2;
      this.SlidesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SlidesGrid.HeaderFont = new System.Drawing.Font("Calibri", 10F);
      this.SlidesGrid.HeaderVerticalAlignment = WelroNix.nx3dVerticalAlignment.Center;
      this.SlidesGrid.HotTracking = true;
      this.SlidesGrid.Location = new System.Drawing.Point(3, 3);
      this.SlidesGrid.Name = "SlidesGrid";
      this.SlidesGrid.OptionsView.ShowCheckBoxes = false;
      this.SlidesGrid.OptionsView.ShowReport = false;
      this.SlidesGrid.OptionsView.ShowTree = false;
      this.SlidesGrid.Rows.DefaultSize = 22;
      this.SlidesGrid.Size = new System.Drawing.Size(2218, 563);
      this.SlidesGrid.TabIndex = 1;
      this.SlidesGrid.SelectionChanged += new WelroNix.nxCellEvent(this.SlidesGrid_SelectionChanged);
      // 
      // nameColumn
      // 
      this.nameColumn.Width = 25;
      // 
      // nxTreeColumn1
      // 
      this.nxTreeColumn1.AllRows = true;
      this.nxTreeColumn1.FormatMask = "";
      this.nxTreeColumn1.Mode = WelroNix.nxTextBoxMode.String;
      this.nxTreeColumn1.Name = "Type";
      this.nxTreeColumn1.ShowCheckBox = false;
      this.nxTreeColumn1.Width = 22;
      // 
      // nxCheckBoxColumn1
      // 
      this.nxCheckBoxColumn1.FormatMask = "";
      this.nxCheckBoxColumn1.Name = "Enable";
      this.nxCheckBoxColumn1.Width = 22;
      this.nxCheckBoxColumn1.ValueChecked = "True";
      this.nxCheckBoxColumn1.ValueUnchecked = "False";
      this.nxCheckBoxColumn1.CellValueChanged += new WelroNix.CellChangedEvent(this.nxCheckBoxColumn1_CellValueChanged);
      // 
      // nxTextColumn1
      // 
      this.nxTextColumn1.FormatMask = "";
      this.nxTextColumn1.Mode = WelroNix.nxTextBoxMode.String;
      this.nxTextColumn1.Name = "Value";
      this.nxTextColumn1.Width = 22;
      // 
      // nxReportGridView1
      // 
      this.nxReportGridView1.GridControl = this.SlidesGrid;
      this.nxReportGridView1.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.nxTextColumn1});
      this.nxReportGridView1.DefaultRowSize = 22;
      this.nxReportGridView1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
      this.nxReportGridView1.GridControl = null;
      this.nxReportGridView1.HeaderFont = new System.Drawing.Font("Arial Black", 9F);
      this.nxReportGridView1.HeaderForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(161)))), ((int)(((byte)(96)))));
      this.nxReportGridView1.HeaderHeight = 0;
      // 
      // nxReportGridView2
      // 
      this.nxReportGridView2.Columns.AddRange(new WelroNix.nxUserColumn[] {
            this.typeColumn});
      this.nxReportGridView2.DefaultRowSize = 25;
      this.nxReportGridView2.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
      this.nxReportGridView2.GridControl = null;
      this.nxReportGridView2.HeaderFont = new System.Drawing.Font("Calibri", 10F);
      this.nxReportGridView2.NameColumn = this.nameColumn;
      // 
      // typeColumn
      // 
      this.typeColumn.MinWidth = 50;
      this.typeColumn.Name = "Type";
      this.typeColumn.ReadOnly = true;
      this.typeColumn.Width = 50;
      // 
      // nxSlide2
      // 
      this.nxSlide2.Location = new System.Drawing.Point(52, 69);
      this.nxSlide2.Name = "nxSlide2";
      this.nxSlide2.SlidesHeight = 50;
      this.nxSlide2.SlidesIndex = -1;
      this.nxSlide2.TabIndex = 0;
      this.nxSlide2.Text = "SlidesItem";
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(3, 3);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.pgrSlideProperties);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
      this.splitContainer1.Size = new System.Drawing.Size(2218, 563);
      this.splitContainer1.SplitterDistance = 266;
      this.splitContainer1.TabIndex = 3;
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabSlides);
      this.tabControl1.Controls.Add(this.tabSlide);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(0, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(2218, 293);
      this.tabControl1.TabIndex = 2;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
      this.tabControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyUp);
      // 
      // tabSlides
      // 
      this.tabSlides.Controls.Add(this.SlidesGrid);
      this.tabSlides.Location = new System.Drawing.Point(4, 22);
      this.tabSlides.Name = "tabSlides";
      this.tabSlides.Padding = new System.Windows.Forms.Padding(3);
      this.tabSlides.Size = new System.Drawing.Size(2210, 569);
      this.tabSlides.TabIndex = 0;
      this.tabSlides.Text = "Slides";
      this.tabSlides.UseVisualStyleBackColor = true;
      // 
      // tabSlide
      // 
      this.tabSlide.Controls.Add(this.splitContainer2);
      this.tabSlide.Location = new System.Drawing.Point(4, 22);
      this.tabSlide.Name = "tabSlide";
      this.tabSlide.Padding = new System.Windows.Forms.Padding(3);
      this.tabSlide.Size = new System.Drawing.Size(1924, 267);
      this.tabSlide.TabIndex = 1;
      this.tabSlide.Text = "Slide";
      this.tabSlide.UseVisualStyleBackColor = true;
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(3, 3);
      this.splitContainer2.Name = "splitContainer2";
      // 
      // splitContainer2.Panel1
      // 
      this.splitContainer2.Panel1.Controls.Add(this.panel1);
      // 
      // splitContainer2.Panel2
      // 
      this.splitContainer2.Panel2.Controls.Add(this.pgrSlideControlProperties);
      this.splitContainer2.Size = new System.Drawing.Size(2210, 563);
      this.splitContainer2.SplitterDistance = 1528;
      this.splitContainer2.TabIndex = 3;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.Indigo;
      this.panel1.Controls.Add(this.statusStrip1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1528, 563);
      this.panel1.TabIndex = 2;
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Left;
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
      this.statusStrip1.Location = new System.Drawing.Point(0, 0);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(182, 563);
      this.statusStrip1.TabIndex = 2;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(13, 25);
      this.toolStripStatusLabel1.Text = "..";
      // 
      // pgrSlideProperties
      // 
      this.pgrSlideProperties.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgrSlideProperties.Location = new System.Drawing.Point(0, 0);
      this.pgrSlideProperties.Name = "pgrSlideProperties";
      this.pgrSlideProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
      this.pgrSlideProperties.Size = new System.Drawing.Size(2218, 266);
      this.pgrSlideProperties.TabIndex = 2;
      // 
      // pgrSlideControlProperties
      // 
      this.pgrSlideControlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pgrSlideControlProperties.Location = new System.Drawing.Point(0, 0);
      this.pgrSlideControlProperties.Name = "pgrSlideControlProperties";
      this.pgrSlideControlProperties.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
      this.pgrSlideControlProperties.Size = new System.Drawing.Size(678, 563);
      this.pgrSlideControlProperties.TabIndex = 1;
      this.pgrSlideControlProperties.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.pgrSlideControlProperties_SelectedGridItemChanged);
      // 
      // comboBox1
      // 
      this.comboBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.comboBox1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBox1_Format);
      this.comboBox1.Location = new System.Drawing.Point(2112, 0);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(121, 21);
      this.comboBox1.TabIndex = 2;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addControlMenuItem,
            this.remControlMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip2";
      this.contextMenuStrip1.Size = new System.Drawing.Size(147, 48);
      // 
      // addControlMenuItem
      // 
      this.addControlMenuItem.Name = "addControlMenuItem";
      this.addControlMenuItem.Size = new System.Drawing.Size(146, 22);
      this.addControlMenuItem.Text = "Add control";
      // 
      // remControlMenuItem
      // 
      this.remControlMenuItem.Name = "remControlMenuItem";
      this.remControlMenuItem.Size = new System.Drawing.Size(146, 22);
      this.remControlMenuItem.Text = "Remove control";
      // 
      // contextMenuStrip2
      // 
      this.contextMenuStrip2.Name = "contextMenuStrip3";
      this.contextMenuStrip2.Size = new System.Drawing.Size(61, 4);
      // 
      // nxFocusIndicator1
      // 
      this.nxFocusIndicator1.Location = System.Drawing.Point.Empty;
      this.nxFocusIndicator1.Size = new System.Drawing.Size(0, 0);
      this.nxFocusIndicator1.Visible = false;
      // 
      // nxSlidesEditor
      // 
      this.ClientSize = new System.Drawing.Size(2236, 612);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.comboBox1);
      this.Controls.Add(this.toolStrip1);
      this.Name = "nxSlidesEditor";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Slides editor";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.nxSlidesEditor_FormClosed);
      this.Shown += new System.EventHandler(this.nxSlidesEditor_Shown);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.nxReportGridView1.ResumeLayout(false);
      this.nxReportGridView1.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabSlides.ResumeLayout(false);
      this.tabSlide.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      this.splitContainer2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion Windows Form Designer generated code
  }

  
}
