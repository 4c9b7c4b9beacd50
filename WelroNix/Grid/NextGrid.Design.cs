namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The members of NextGrid that its type editors, designer and the views beside the report
    /// view read: the slides, the collections the editors open, the caption colour and the image
    /// lists written to and read from XML.
    /// </summary>
    public partial class NextGrid : ISupportInitialize
    {
        private bool fAddDefaultColumns = false;
        private bool fAutoGenerateColumns = false;
        private Color fCaptionColor = Color.Empty;
        private nxGridRow fDefaultRow = new nxGridRow();
        private nxSlides fSlides;

        /// <summary>
        /// Set when a view is added to a grid without columns: the grid then gets one text
        /// column.
        /// </summary>
        [DefaultValue(false)]
        public bool AddDefaultColumns
        {
            get { return fAddDefaultColumns; }
            set
            {
                fAddDefaultColumns = value;
                if (value && fColumns.Count == 0)
                    fColumns.Add(new nxTextColumn("Column1"));
            }
        }

        /// <summary>
        /// With it set, a row added with more values than there are columns adds text columns for
        /// the values left over.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoGenerateColumns
        {
            get { return fAutoGenerateColumns; }
            set { fAutoGenerateColumns = value; }
        }

        /// <summary>
        /// The row whose settings the rows added from now on take (its Height).
        /// </summary>
        [Browsable(false)]
        public nxGridRow DefaultRow
        {
            get { return fDefaultRow; }
        }

        /// <summary>
        /// Whether the grid fills its parent.
        /// </summary>
        [DefaultValue(false)]
        public bool DockInParent
        {
            get { return Dock == DockStyle.Fill; }
            set { Dock = value ? DockStyle.Fill : DockStyle.None; }
        }

        /// <summary>
        /// The colour of the lines between cells, as GridLinesColor.
        /// </summary>
        [Browsable(false)]
        public Color GridColor
        {
            get { return GridLinesColor; }
            set { GridLinesColor = value; }
        }

        /// <summary>
        /// The selected cell first, then the cells marked selected.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.List<nxGridCell> SelectedCells
        {
            get
            {
                System.Collections.Generic.List<nxGridCell> result = new System.Collections.Generic.List<nxGridCell>();
                nxGridCell current = fData[fData.SelectedColumn, fData.SelectedRow];
                if (current != null)
                    result.Add(current);
                for (int index = 0; index < fData.NodeCount; index++)
                    foreach (nxGridCell cell in fData[index].Cells)
                        if (cell.Selected && cell != current)
                            result.Add(cell);
                return result;
            }
        }

        /// <summary>
        /// The columns and the cell values as XML; setting it replaces both.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Xml
        {
            get
            {
                StringWriter text = new StringWriter();
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("NextGrid");
                    writer.WriteStartElement("Columns");
                    foreach (nxUserColumn column in fColumns)
                    {
                        writer.WriteStartElement("Column");
                        writer.WriteAttributeString("Type", column.GetType().FullName);
                        column.WriteXmlAsAttribute(writer);
                        // The element part goes in an element of its own: both parts write
                        // attributes (the header's settings under the column's own names).
                        writer.WriteStartElement("Header");
                        column.WriteXmlAsElement(writer);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("Rows");
                    // Every row in tree order, each child after its parent, noting its depth.
                    for (int index = 0; index < fData.NodeCount; index++)
                    {
                        nxGridRow row = fData[index];
                        writer.WriteStartElement("Row");
                        if (row.Level > 1)
                            writer.WriteAttributeString("Level", (row.Level - 1).ToString());
                        foreach (nxGridCell cell in row.Cells)
                        {
                            // A value that is not text notes its type, to be read back as such; an
                            // array of numbers is written as its numbers joined by ';', a colour as
                            // its name or ARGB numbers.
                            writer.WriteStartElement("Cell");
                            if (cell.Value != null && !(cell.Value is string))
                                writer.WriteAttributeString("Type", cell.Value.GetType().FullName);
                            string cellText;
                            if (cell.Value is double[])
                                cellText = string.Join(";", Array.ConvertAll((double[])cell.Value, number => number.ToString("R", System.Globalization.CultureInfo.InvariantCulture)));
                            else if (cell.Value is Color)
                                cellText = TypeDescriptor.GetConverter(cell.Value).ConvertToInvariantString(cell.Value);
                            else
                                cellText = Convert.ToString(cell.Value, System.Globalization.CultureInfo.InvariantCulture);
                            writer.WriteString(cellText);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                return text.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    fRows.Clear();
                    fColumns.Clear();
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(value);
                    System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
                    foreach (XmlElement element in document.DocumentElement.SelectNodes("Columns/Column"))
                    {
                        nxUserColumn column = (nxUserColumn)Activator.CreateInstance(typeof(NextGrid).Assembly.GetType(element.GetAttribute("Type"), true));
                        using (XmlReader reader = new XmlNodeReader(element))
                        {
                            reader.MoveToContent();
                            column.ReadXmlAsAttribute(reader);
                        }
                        // The column keeps the position it read until it is placed; its element
                        // part (header, items, image list) is read in the grid.
                        positions.Add(column.Position);
                        fColumns.Add(column);
                        foreach (XmlElement part in element.SelectNodes("Header"))
                        {
                            using (XmlReader reader = new XmlNodeReader(part))
                            {
                                reader.MoveToContent();
                                column.ReadXmlAsElement(reader);
                            }
                        }
                    }
                    for (int position = 0; position < positions.Count; position++)
                        if (positions.IndexOf(position) >= 0)
                            fColumns[positions.IndexOf(position)].Position = position;
                    foreach (XmlElement element in document.DocumentElement.SelectNodes("Rows/Row"))
                    {
                        XmlNodeList cells = element.SelectNodes("Cell");
                        object[] values = new object[cells.Count];
                        for (int i = 0; i < values.Length; i++)
                        {
                            string type = ((XmlElement)cells[i]).GetAttribute("Type");
                            values[i] = CellValueFromText(i, cells[i].InnerText, type.Length > 0 ? typeof(object).Assembly.GetType(type) ?? typeof(Color).Assembly.GetType(type) : null);
                        }
                        // A child row goes under the last row read one level up.
                        int level;
                        int.TryParse(element.GetAttribute("Level"), out level);
                        nxGridRow parent = fData;
                        while (level-- > 0)
                            parent = (nxGridRow)parent.Children[parent.ChildCount - 1];
                        if (parent == fData)
                            fRows.Add(values);
                        else
                            parent.AddChild(new nxGridRow(values));
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// The value text stands for in column index: converted to type (the type the value had,
        /// when the framework's core library or System.Drawing holds it; an array of numbers is
        /// split at ';'), or else to the column's value type, when that type reads text; otherwise
        /// the text itself.
        /// </summary>
        private object CellValueFromText(int index, string text, Type type)
        {
            if (type == typeof(double[]))
                return Array.ConvertAll(text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), number => double.Parse(number, System.Globalization.CultureInfo.InvariantCulture));
            if (text.Length == 0)
                return null;
            if (type == null && (!fColumns.Exists(index) || fColumns[index].ValueType == typeof(object)))
                return text;
            TypeConverter converter = TypeDescriptor.GetConverter(type ?? fColumns[index].ValueType);
            try
            {
                return converter.CanConvertFrom(typeof(string)) ? converter.ConvertFromInvariantString(text) : text;
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e.InnerException is FormatException)
            {
                return text;
            }
        }

        /// <summary>
        /// Widens the last visible column so that the columns fill the grid's width.
        /// </summary>
        public void AdjustColumns()
        {
            int free = ClientSize.Width - 2 * fBorderWidth - (VertScrollBar.Visible ? VertScrollBar.Width : 0) - ContentWidth();
            for (int i = fColumns.Count - 1; i >= 0; i--)
            {
                if (fColumns[i].Visible)
                {
                    if (free > 0)
                        fColumns[i].Width = fColumns[i].Width + free;
                    break;
                }
            }
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>
        /// The grid's top-level rows seen as the nodes of a tree: the same rows as Rows.
        /// </summary>
        [Browsable(false)]
        public nxGridRows Nodes
        {
            get { return fRows; }
        }

        /// <summary>
        /// Designer code sets the grid up between BeginInit and EndInit: the grid is laid out and
        /// painted once, at EndInit.
        /// </summary>
        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>
        /// Takes every handler off CustomDrawCell, so the cells are drawn by their views alone.
        /// </summary>
        public void ClearCustomDrawing()
        {
            CustomDrawCell = null;
            Invalidate();
        }

        /// <summary>
        /// Paints the grid again at once.
        /// </summary>
        public void Redraw()
        {
            Invalidate();
            Update();
        }

        /// <summary>
        /// Removes the row at index.
        /// </summary>
        public void RemoveAt(int index)
        {
            fRows.RemoveAt(index);
        }

        /// <summary>
        /// Brings the grid back in line with its views after they were edited: a grid whose view
        /// was removed shows its first view, or a new report view.
        /// </summary>
        public void ResetClass()
        {
            if (fActiveView == null || !fViews.Contains(fActiveView))
            {
                fActiveView = null;
                View = fViews.Count > 0 ? fViews[0] : new nxReportGridView();
            }
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>
        /// Colour of the header and footer bands of the list, icon and slide views; empty leaves
        /// them in the colour scheme's header colour.
        /// </summary>
        public Color CaptionColor
        {
            get { return fCaptionColor; }
            set { fCaptionColor = value; Invalidate(); }
        }

        /// <summary>
        /// What the cells editor edits: the grid's data.
        /// </summary>
        [Editor(typeof(nxCellsUITypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DesignerCells
        {
            get { return fData; }
        }

        [Editor(typeof(nxColumnsUITypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DesignerColumns
        {
            get { return fColumns; }
        }

        [Editor(typeof(nxSlidesUITypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DesignerSlides
        {
            get { return Slides; }
        }

        [Editor(typeof(nxViewsUITypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DesignerViews
        {
            get { return fViews; }
        }

        /// <summary>
        /// The slides the slide view shows, one for each row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public nxSlides Slides
        {
            get
            {
                if (fSlides == null)
                    fSlides = new nxSlides(this);
                return fSlides;
            }
        }

        /// <summary>
        /// Reads the image list element the reader is on (as WriteImageList writes it) into list,
        /// making the list when it is null; an element that shares the grid's list makes list the
        /// grid's ImageList.
        /// </summary>
        public void ReadImageList(XmlReader reader, ref ImageList list)
        {
            if (reader.GetAttribute("Shared") == bool.TrueString)
            {
                list = fImageList;
                reader.Skip();
                return;
            }
            if (list == null)
                list = new ImageList();
            list.Images.Clear();
            int width, height;
            if (int.TryParse(reader.GetAttribute("ImageWidth"), out width) && int.TryParse(reader.GetAttribute("ImageHeight"), out height))
                list.ImageSize = new Size(width, height);
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            int depth = reader.Depth;
            reader.Read();
            while (reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Image")
                {
                    byte[] bytes = Convert.FromBase64String(reader.ReadElementContentAsString());
                    using (MemoryStream stream = new MemoryStream(bytes))
                        list.Images.Add(new Bitmap(stream));
                }
                else
                    reader.Read();
            }
            if (reader.NodeType == XmlNodeType.EndElement)
                reader.Read();
        }

        /// <summary>
        /// Writes list as an element called name: its image size and each image as PNG in base64.
        /// With shared set, or when list is the grid's own ImageList, only that is noted.
        /// </summary>
        public void WriteImageList(XmlWriter writer, string name, ImageList list, bool shared)
        {
            writer.WriteStartElement(name);
            if (shared || (list != null && list == fImageList))
                writer.WriteAttributeString("Shared", bool.TrueString);
            else if (list != null)
            {
                writer.WriteAttributeString("ImageWidth", list.ImageSize.Width.ToString());
                writer.WriteAttributeString("ImageHeight", list.ImageSize.Height.ToString());
                foreach (Image image in list.Images)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        writer.WriteElementString("Image", Convert.ToBase64String(stream.ToArray()));
                    }
                }
            }
            writer.WriteEndElement();
        }
    }
}
