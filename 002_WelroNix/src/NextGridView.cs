using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace WelroNix
{
    /// <summary>
    /// Modal editor for the grid's cells. It only has effect when the context instance is a
    /// NextGrid, and it hands back the incoming value unchanged because edits are made on the grid
    /// itself.
    /// </summary>
    public class nxCellsUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Edit the value of the property using a modal dialog box or another way
        /// </summary>
        /// <param name="context">The context in wich we are editing</param>
        /// <param name="provider">The object providing the underlying mechenism</param>
        /// <param name="value">The object currently stored as value for the property</param>
        /// <returns>The edited object that should be stored</returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // The grid comes from the context, not from value; the smart tag passes the grid
            // itself as the provider and null as the value, so a null is returned as well.
            NextGrid grid = context.Instance as NextGrid;
            if (grid != null)
            {

                // BeginInit and EndInit bracket the setup so the form can defer any work that
                // would react to each property set until all of them are in place.
                using (CustomFormDesignerForm wd = new CustomFormDesignerForm(grid, grid.DesignerCells))
                {
                    ((ISupportInitialize)wd).BeginInit();

                    wd.Filter = "Cells";
                    wd.Title = "Cells Editor";
                    wd.FilterAnyCell = false;
                    wd.FilterColumn = false;
                    wd.FilterProperties = false;
                    // Only these cell categories are shown, which keeps column and slide
                    // properties out of the cells editor.
                    wd.Categories = nxCategory.nxCellText |
                        nxCategory.nxCellImages |
                        nxCategory.nxCellAlign |
                        nxCategory.nxCellAppearance |
                        nxCategory.nxCellBehavior |
                        nxCategory.nxCellComponents |
                        nxCategory.nxCellProgress;
                    ((ISupportInitialize)wd).EndInit();
                    // Initialize runs after EndInit so it sees the complete filter, title and
                    // category setup.
                    wd.Initialize();
                    // The dialog result is not used; whatever the user changed has already been
                    // applied to the grid through the designer form.
                    DialogResult result = wd.ShowDialog();
                    return value;
                }
            }
            return value;
        }
        /// <summary>
        /// Determine which style of editing dialog should be used
        /// </summary>
        /// <param name="context">The context we have to determine the style of</param>
        /// <returns>The enumeration value indicating the style of dialog</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Do we need to paint the value or not ?
        /// </summary>
        /// <param name="context">Context for the type </param>
        /// <returns>A boolean value indicating if the UITypeEditor providees more then only a text represenation. A thing we do !</returns>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

    }
    /// <summary>
    /// Modal editor for the grid's columns, following the same flow as the cells editor, but set up
    /// without the BeginInit and EndInit bracket.
    /// </summary>
    public class nxColumnsUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Edit the value of the property using a modal dialog box or another way
        /// </summary>
        /// <param name="context">The context in wich we are editing</param>
        /// <param name="provider">The object providing the underlying mechenism</param>
        /// <param name="value">The object currently stored as value for the property</param>
        /// <returns>The edited object that should be stored</returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            NextGrid grid = context.Instance as NextGrid;

            if (grid != null)
            {

                // Get the dialog box we want to show with the designercontrol.

                using (CustomFormDesignerForm wd = new CustomFormDesignerForm(grid, grid.DesignerColumns))
                {
                    wd.Filter = "Columns";
                    wd.Title = "Columns Editor";
                    wd.FilterAnyCell = false;
                    wd.FilterColumn = false;
                    wd.FilterProperties = false;
                    // Only column categories are shown: general column settings, appearance,
                    // behavior and data.
                    wd.Categories = nxCategory.nxColumn |
                        nxCategory.nxColumnAppearance |
                        nxCategory.nxColumnBehavior |
                        nxCategory.nxColumnData;

                    wd.Initialize();
                    DialogResult result = wd.ShowDialog();
                    return value;

                }
            }
            return value;
        }
        /// <summary>
        /// Determine which style of editing dialog should be used
        /// </summary>
        /// <param name="context">The context we have to determine the style of</param>
        /// <returns>The enumeration value indicating the style of dialog</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Do we need to paint the value or not ?
        /// </summary>
        /// <param name="context">Context for the type </param>
        /// <returns>A boolean value indicating if the UITypeEditor providees more then only a text represenation. A thing we do !</returns>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
    }
    /// <summary>
    /// Modal editor for column slides. It edits grid.DesignerSlides and, like the cells editor,
    /// brackets its setup with BeginInit and EndInit.
    /// </summary>
    public class nxSlidesUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Edit the value of the property using a modal dialog box or another way
        /// </summary>
        /// <param name="context">The context in wich we are editing</param>
        /// <param name="provider">The object providing the underlying mechenism</param>
        /// <param name="value">The object currently stored as value for the property</param>
        /// <returns>The edited object that should be stored</returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            NextGrid grid = context.Instance as NextGrid;
            if (grid != null)
            {
                using (CustomFormDesignerForm wd = new CustomFormDesignerForm(grid, grid.DesignerSlides))
                {
                    ((ISupportInitialize)wd).BeginInit();

                    wd.Filter = "Column Slides";
                    wd.Title = "Column Slides Editor";
                    wd.FilterAnyCell = false;
                    wd.FilterColumn = false;
                    wd.FilterProperties = false;
                    // Limited to slide appearance, behavior and data, so ordinary column
                    // properties are kept out.
                    wd.Categories = nxCategory.nxColumnSlideAppearance |
                        nxCategory.nxColumnSlideBehavior |
                        nxCategory.nxColumnSlideData;

                    ((ISupportInitialize)wd).EndInit();
                    wd.Initialize();
                    DialogResult result = wd.ShowDialog();
                    return value;
                }
            }
            return value;
        }
        /// <summary>
        /// Determine which style of editing dialog should be used
        /// </summary>
        /// <param name="context">The context we have to determine the style of</param>
        /// <returns>The enumeration value indicating the style of dialog</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Do we need to paint the value or not ?
        /// </summary>
        /// <param name="context">Context for the type </param>
        /// <returns>A boolean value indicating if the UITypeEditor providees more then only a text represenation. A thing we do !</returns>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
    }
    /// <summary>
    /// Modal editor opened for the grid's views. It edits grid.DesignerViews under its own filter
    /// and title; nxCategory has no view categories, so it keeps the columns editor's.
    /// </summary>
    public class nxViewsUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Edit the value of the property using a modal dialog box or another way
        /// </summary>
        /// <param name="context">The context in wich we are editing</param>
        /// <param name="provider">The object providing the underlying mechenism</param>
        /// <param name="value">The object currently stored as value for the property</param>
        /// <returns>The edited object that should be stored</returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // With no grid as the context instance, nothing opens and the incoming value is
            // returned as it came.
            NextGrid grid = context.Instance as NextGrid;
            if (grid != null)
            {

                // Get the dialog box we want to show with the designercontrol.

                using (CustomFormDesignerForm wd = new CustomFormDesignerForm(grid, grid.DesignerViews))
                {
                    wd.Filter = "Views";
                    wd.Title = "Views Editor";
                    wd.FilterAnyCell = false;
                    wd.FilterColumn = false;
                    wd.FilterProperties = false;
                    wd.Categories = nxCategory.nxColumn |
                        nxCategory.nxColumnAppearance |
                        nxCategory.nxColumnBehavior |
                        nxCategory.nxColumnData;

                    wd.Initialize();
                    DialogResult result = wd.ShowDialog();
                    return value;
                }
            }
            return value;

        }
        /// <summary>
        /// Determine which style of editing dialog should be used
        /// </summary>
        /// <param name="context">The context we have to determine the style of</param>
        /// <returns>The enumeration value indicating the style of dialog</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Do we need to paint the value or not ?
        /// </summary>
        /// <param name="context">Context for the type </param>
        /// <returns>A boolean value indicating if the UITypeEditor providees more then only a text represenation. A thing we do !</returns>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

    }
    #region List Classes
    /// <summary>
    /// The Collection of Views for the NextGrid control
    /// </summary>     
    public class nxGridViews : nxCollection<nxGridView, InxGridControl>
    {
        public nxGridViews(InxGridControl Owner) :
            base(Owner)
        { }

        /// <summary>
        /// This indexer hides the base one to give typed access; the get casts to nxGridView, so an
        /// element of another type would throw InvalidCastException.
        /// </summary>
        public new nxGridView this[int index]
        {
            get { return (nxGridView)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Whether value is one of the views.
        /// </summary>
        public bool Contains(object value)
        {
            nxGridView view = value as nxGridView;
            return view != null && base.Contains(view);
        }

        /// <summary>
        /// Adds a new report view and returns its index.
        /// </summary>
        public int AddNew()
        {
            Add(new nxReportGridView());
            return Count - 1;
        }

        /// <summary>
        /// Replaces the views with those of an XML file written by SaveXmlFile.
        /// </summary>
        public void LoadXmlFile(string fileName)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(fileName);
            Clear();
            foreach (System.Xml.XmlElement element in document.DocumentElement.SelectNodes("View"))
            {
                nxGridView view = CreateView(element.GetAttribute("Type"));
                foreach (System.Xml.XmlAttribute attribute in element.Attributes)
                    if (attribute.Name != "Type")
                        SetProperty(view, attribute.Name, attribute.Value);
                Add(view);
            }
        }

        /// <summary>
        /// Writes each view's type and the values of its settable properties as an XML file.
        /// </summary>
        public void SaveXmlFile(string fileName)
        {
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(fileName, new System.Xml.XmlWriterSettings() { Indent = true }))
            {
                writer.WriteStartElement("Views");
                for (int i = 0; i < Count; i++)
                {
                    writer.WriteStartElement("View");
                    writer.WriteAttributeString("Type", this[i].GetType().FullName);
                    foreach (PropertyDescriptor property in StoredProperties(this[i]))
                        writer.WriteAttributeString(property.Name, property.Converter.ConvertToInvariantString(property.GetValue(this[i])));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Replaces the views with those of a file written by SaveBinaryFile.
        /// </summary>
        public void LoadBinaryFile(string fileName)
        {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName)))
            {
                Clear();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    nxGridView view = CreateView(reader.ReadString());
                    int properties = reader.ReadInt32();
                    for (int j = 0; j < properties; j++)
                    {
                        string name = reader.ReadString();
                        SetProperty(view, name, reader.ReadString());
                    }
                    Add(view);
                }
            }
        }

        /// <summary>
        /// Writes the same as SaveXmlFile: the count of views, then for each its type and its
        /// properties as name and value strings.
        /// </summary>
        public void SaveBinaryFile(string fileName)
        {
            using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Create(fileName)))
            {
                writer.Write(Count);
                for (int i = 0; i < Count; i++)
                {
                    writer.Write(this[i].GetType().FullName);
                    System.Collections.Generic.List<PropertyDescriptor> properties = StoredProperties(this[i]);
                    writer.Write(properties.Count);
                    foreach (PropertyDescriptor property in properties)
                    {
                        writer.Write(property.Name);
                        writer.Write(property.Converter.ConvertToInvariantString(property.GetValue(this[i])));
                    }
                }
            }
        }

        private static nxGridView CreateView(string typeName)
        {
            Type type = typeof(nxGridView).Assembly.GetType(typeName, true);
            return (nxGridView)Activator.CreateInstance(type);
        }

        private static void SetProperty(nxGridView view, string name, string value)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(view)[name];
            if ((property != null) && !property.IsReadOnly)
                property.SetValue(view, property.Converter.ConvertFromInvariantString(value));
        }

        /// <summary>
        /// The browsable properties of view that can be set and written as text.
        /// </summary>
        private static System.Collections.Generic.List<PropertyDescriptor> StoredProperties(nxGridView view)
        {
            System.Collections.Generic.List<PropertyDescriptor> result = new System.Collections.Generic.List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(view, new Attribute[] { BrowsableAttribute.Yes }))
                if (!property.IsReadOnly && property.Converter.CanConvertTo(typeof(string)) && property.Converter.CanConvertFrom(typeof(string)))
                    result.Add(property);
            return result;
        }
    }
    #endregion


}
