/*
 * Models one slide as a collection item that holds a list of slide controls, and converts that
 * list to and from an XML string. The Xml property joins the two: reading it calls ToXml on
 * SlideControls, and assigning it replaces the whole list with what FromXml parses. Each entry is
 * an nxEditSlideControl, which wraps a WinForms Control and forwards colour, position, size and
 * text to it. nxBaseSlideControl keeps those values in its own fields and holds the column index
 * and control kind for both classes. Find maps a Control back to its wrapper by reference.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

#endregion

namespace WelroNix
{
  /// <summary>
  /// Base collection item and Description for that
  /// </summary>
  public class nxSlide : nxCollectionItem<nxSlide, InxGridControl>, IComponent, IDisposable
  {
    // FIELDS -------------------------------------------------------------------------------
    List<InxSlideControl> fSlideControls;
    int fSlidesHeight;

    // CONSTRUCTORS ------------------------------------------------------------------------
    public nxSlide()
    {
      // A new slide starts 50 high, which the editor uses to place generated controls at y = 38
      // (50 - 12).
      SlidesHeight = 50;
      SlideControls = new List<InxSlideControl>();
    }

    #region Properties (3)

    /// <summary>
    /// Hidden from designer serialization and from browsing; the list is exposed as text through
    /// the Xml property instead.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public List<InxSlideControl> SlideControls
    {
      get { return this.fSlideControls; }
      // Only the constructor and the Xml setter replace the list; other code adds and removes
      // items on the existing instance.
      private set { this.fSlideControls = value; }
    }

    public int SlidesHeight
    {
      get
      {
        return this.fSlidesHeight;
      }
      set
      {
        this.fSlidesHeight = value;
      }
    }
    public string Xml
    {
      get { return ToXml(SlideControls); }
      // Passing true means Slides elements never create entries; only SlideControl elements do, so
      // the parsed list holds wrappers of kind Controls.
      set { SlideControls = FromXml(value, true); }
    }
    #endregion Properties

    #region Methods (3)

    // Public Static Methods (2) 

    /// <summary>
    /// Deserializes a string of XML into the current object.
    /// </summary>
    public static List<InxSlideControl> FromXml(string value, bool noControls = true)
    {
      List<InxSlideControl> slideControls = new List<InxSlideControl>();
      using (TextReader textReader = new StringReader(value))
      {
        XmlTextReader xmlReader = new XmlTextReader(textReader);
        // With no resolver set, the reader resolves no external references such as DTDs or
        // entities.
        xmlReader.XmlResolver = null;
        // Whitespace-only nodes are not returned by Read, so the loop only sees markup and
        // content.
        xmlReader.WhitespaceHandling = WhitespaceHandling.None;
        while (true)
        {
          if (!xmlReader.Read())
          {
            break;
          }
          // A Slides element names a type that is looked up in the assembly defining
          // nxBaseSlideControl; it yields an entry only when noControls is false and the type is a
          // Control.
          if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "Slides")
          {
            Type type = typeof(nxBaseSlideControl).Assembly.GetType(xmlReader.GetAttribute("Type"));
            if (noControls == false && type != null && typeof(Control).IsAssignableFrom(type))
            {
              // The instance is created through its parameterless constructor, so it is fully
              // initialized.
              Control c = (Control)Activator.CreateInstance(type);
              // ColumnIndex is the list length before the add, so entries are numbered 0, 1, 2 in
              // document order.
              slideControls.Add(new nxEditSlideControl(c, nxSlideControlTypes.Slide, slideControls.Count));
            }
          }
          else
          {
            if ((xmlReader.NodeType == XmlNodeType.Element &&
              (xmlReader.Name == "SlideControl")))
            {
              // Type.GetType receives the assembly-qualified name that ToXml writes, so the type
              // can come from any loadable assembly; an unknown name yields null and the element
              // is skipped.
              Type controlType = Type.GetType(xmlReader.GetAttribute("Type"));
              if (controlType != null && typeof(Control).IsAssignableFrom(controlType) &&
                typeof(IXmlSerializable).IsAssignableFrom(controlType))
              {
                // The new control reads its own state from the reader while it is positioned on
                // the SlideControl element; the loop then continues from wherever ReadXml leaves
                // it.
                Control control = (Control)Activator.CreateInstance(controlType);
                ((IXmlSerializable)control).ReadXml(xmlReader);
                nxEditSlideControl nsc = new nxEditSlideControl(control, nxSlideControlTypes.Controls, slideControls.Count);
                slideControls.Add(nsc);
              }
            }
          }
        }
      }
      return slideControls;
    }

    /// <summary>
    /// Serializes the XML.
    /// </summary>
    public static string ToXml(List<InxSlideControl> slideControls)
    {
      // Output shape: a Slides root, then for each entry an nxEditSlideControl element wrapping a
      // SlideControl element, whose Type is the control's assembly-qualified name and whose
      // content the control writes itself. An empty list gives just the root.
      StringWriter stringWriter = new StringWriter();
      using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
      {
        xmlTextWriter.WriteStartElement("Slides");
        xmlTextWriter.WriteAttributeString("Type", "CalvaLor.nxBaseSlideForm");
        // Every item must be an nxEditSlideControl and its control must implement
        // IXmlSerializable, or the casts throw InvalidCastException.
        foreach (nxEditSlideControl SlideControl in slideControls)
        {
          xmlTextWriter.WriteStartElement("nxEditSlideControl");
          xmlTextWriter.WriteAttributeString("Type", typeof(nxBaseSlideControl).AssemblyQualifiedName);
          xmlTextWriter.WriteStartElement("SlideControl");
          xmlTextWriter.WriteAttributeString("Type", SlideControl.SlideControl.GetType().AssemblyQualifiedName);
          ((IXmlSerializable)SlideControl.SlideControl).WriteXml(xmlTextWriter);
          xmlTextWriter.WriteEndElement();
          xmlTextWriter.WriteEndElement();
        }
        xmlTextWriter.WriteEndElement();
      }
      // Read after the using block, so disposing the XmlTextWriter has already flushed everything
      // into stringWriter.
      return stringWriter.ToString();
    }
    // Public Methods (1) 

    public nxEditSlideControl Find(Control SlideControl)
    {
      // Compares controls by reference and returns the first wrapper that holds that exact
      // instance, or null; entries that are not nxEditSlideControl are skipped.
      foreach (InxSlideControl control in SlideControls)
      {
        nxEditSlideControl SlideControlForm = control as nxEditSlideControl;
        if (SlideControlForm != null && SlideControlForm.SlideControl == SlideControl)
        {
          return SlideControlForm;
        }
      }
      return null;
    }

    #endregion Methods
  }

  #region [ Slide - NG_nxBaseSlideControl.cs ] 

  /// <summary>
  /// Plain value holder. The "WelroNix" category is what the editor's property filter shows.
  /// </summary>
  public class nxBaseSlideControl : InxSlideControl
  {
    private Color fBackColor;
    private int fColumnIndex;
    private Color fForeColor;
    private Point fLocation;
    private Size fSize;
    private nxSlideControlTypes fSlideControlType;
    private string fText;

    /// <summary>
    /// Only the column index and the control kind are set here; colours, location, size and text
    /// start at their default values.
    /// </summary>
    public nxBaseSlideControl(nxSlideControlTypes SlideControlType, int ColumnIndex)
    {
      this.SlideControlType = SlideControlType;
      this.ColumnIndex = ColumnIndex;
    }

    #region Properties (7)

    /// <summary>
    /// In this class the virtual properties only store values; nxEditSlideControl overrides them to
    /// read and write the wrapped control.
    /// </summary>
    [Category("WelroNix")]
    public virtual Color BackColor
    {
      get { return this.fBackColor; }
      set { this.fBackColor = value; }
    }

    [Category("WelroNix")]
    public int ColumnIndex
    {
      get { return this.fColumnIndex; }
      set { this.fColumnIndex = value; }
    }

    [Category("WelroNix")]
    public virtual Color ForeColor
    {
      get { return this.fForeColor; }
      set { this.fForeColor = value; }
    }

    [Category("WelroNix")]
    public virtual Point Location
    {
      get { return this.fLocation; }
      set { this.fLocation = value; }
    }

    [Category("WelroNix")]
    public virtual Size Size
    {
      get { return this.fSize; }
      set { this.fSize = value; }
    }

    [Category("WelroNix")]
    public nxSlideControlTypes SlideControlType
    {
      get { return this.fSlideControlType; }
      // The kind is fixed at construction; nothing outside the class can change it.
      private set { this.fSlideControlType = value; }
    }

    [Category("WelroNix")]
    public virtual string Text
    {
      get { return this.fText; }
      set { this.fText = value; }
    }

    #endregion Properties
  }


  /// <summary>
  /// Lets a property grid edit a WinForms control through the WelroNix-category properties: colour,
  /// location, size and text go straight to the control, while ColumnIndex and SlideControlType
  /// stay in the base fields.
  /// </summary>
  public class nxEditSlideControl : nxBaseSlideControl
  {
    // FIELDS -------------------------------------------------------------------------------
    private Control FSlideControl;

    // CONSTRUCTORS -------------------------------------------------------------------------
    public nxEditSlideControl(Control SlideControl, nxSlideControlTypes SlideControlType, int ColumnIndex)
      : base(SlideControlType, ColumnIndex)
    {
      // The base constructor touches no overridden property, so the forwarding properties are only
      // used after this line; they all need the control to be non-null.
      this.SlideControl = SlideControl;
    }
    #region Properties (6)

    [Category("WelroNix")]
    public override Color BackColor
    {
      get { return this.SlideControl.BackColor; }
      set { this.SlideControl.BackColor = value; }
    }

    [Category("WelroNix")]
    public override Color ForeColor
    {
      get { return this.SlideControl.ForeColor; }
      set { this.SlideControl.ForeColor = value; }
    }

    [Category("WelroNix")]
    public override Point Location
    {
      get { return this.SlideControl.Location; }
      set { this.SlideControl.Location = value; }
    }

    [Category("WelroNix")]
    public override Size Size
    {
      get { return this.SlideControl.Size; }
      set { this.SlideControl.Size = value; }
    }

    /// <summary>
    /// Hidden from browsing and serialization; the grid edits the control through the forwarded
    /// properties instead.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("WelroNix")]
    public Control SlideControl
    {
      get { return this.FSlideControl; }
      private set { this.FSlideControl = value; }
    }

    [Category("WelroNix")]
    public override string Text
    {
      get { return this.SlideControl.Text; }
      set { this.SlideControl.Text = value; }
    }

    #endregion Properties
  }

  #endregion [ Slide - NG_nxBaseSlideControl.cs ]
}
