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
    public partial class NextGrid
    {
        private Color fCaptionColor = Color.Empty;
        private nxSlides fSlides;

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
