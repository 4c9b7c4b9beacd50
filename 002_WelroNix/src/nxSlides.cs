using System.Windows.Forms;
using System.Drawing.Design;

namespace WelroNix
{
    /// <summary>
    /// Slides owned by an animated grid control; each slide is wrapped in an nxCollectionItem.
    /// </summary>
    public class nxSlides : nxCollection<nxSlide, InxGridControl>
    {
        #region Constructor

        public nxSlides(InxGridControl Owner)
            : base(Owner)
        {
        }

        #endregion Constructor

        /// <summary>
        /// The slide at index.
        /// </summary>
        new public nxSlide this[int index]
        {
            get { return (nxSlide)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// The index of the last slide, -1 when there is none.
        /// </summary>
        public int LastIndex
        {
            get { return Count - 1; }
        }

        /// <summary>
        /// Replaces the slides with those of a file written by ToXml.
        /// </summary>
        public void LoadXml(string fileName)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.XmlResolver = null;
            document.Load(fileName);
            Clear();
            foreach (System.Xml.XmlElement element in document.DocumentElement.SelectNodes("Slide"))
            {
                nxSlide slide = new nxSlide();
                int height;
                if (int.TryParse(element.GetAttribute("SlidesHeight"), out height))
                    slide.SlidesHeight = height;
                slide.Xml = element.InnerXml;
                Add(slide);
            }
        }

        /// <summary>
        /// Writes the slides to a file: for each its height and its controls, as its Xml holds them.
        /// </summary>
        public void ToXml(string fileName)
        {
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(fileName, new System.Xml.XmlWriterSettings() { Indent = true }))
            {
                writer.WriteStartElement("Slides");
                for (int i = 0; i < Count; i++)
                {
                    writer.WriteStartElement("Slide");
                    writer.WriteAttributeString("SlidesHeight", this[i].SlidesHeight.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    writer.WriteRaw(this[i].Xml);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
