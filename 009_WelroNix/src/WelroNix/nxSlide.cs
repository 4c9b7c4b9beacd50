/*
 * Holds a slide's height and the list of controls placed on it, and converts that list to and from
 * a flat XML string. ToXml writes one SlideControl element per nxBaseSlideControl under a
 * SlideControls root. FromXml reads every SlideControl element back, either as plain records or,
 * when noControls is false, as nxEditSlideControl items wrapping new controls made by
 * CreateSlideControl. The Xml property joins the two, and Find maps a live control back to the
 * wrapper that owns it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Linq;

namespace WelroNix
{
    public partial class nxSlide : nxCollectionItem<nxSlide, InxGridControl>, IComponent
    {
        /// <summary>
        /// Both assignments to SlideControls, here and in the Xml setter, store a list, so it is
        /// never null.
        /// </summary>
        public nxSlide()
        {
            SlidesHeight = 50;
            SlideControls = new List<InxSlideControl>();

        }

       

        #region Public Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public List<InxSlideControl> SlideControls
        {
            get
            {
                return fControls;
            }
            private set
            {
                fControls = value;
            }
        }
        public int SlidesHeight
        {
            get
            {
                return fSlidesHeight;
            }
            set
            {
                if (fSlidesHeight != value)
                {
                    fSlidesHeight = value;

                }
            }
        }
        /// <summary>
        /// The slides view that shows the slide.
        /// </summary>
        [DefaultValue(null)]
        public nxSlidesGridView View { get; set; }

        /// <summary>
        /// Assigning the getter's string back gives items with the same type, column, text, bounds
        /// and colors. They come back as plain nxBaseSlideControl records, since the setter uses
        /// FromXml's default noControls = true, and a null Text returns as an empty string.
        /// </summary>
        public string Xml
        {
            get
            {
                return ToXml(SlideControls);
                
            }
            set
            {
                SlideControls = FromXml(value);
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Null or empty input returns an empty list. SlideControl elements are matched at any
        /// depth and the root name is not checked. An unparsable SlideControlType leaves the enum's
        /// default value, and a missing number reads as 0, so a malformed element still yields an
        /// item; XML that is not well formed throws from reader.Read.
        /// </summary>
        public static List<InxSlideControl> FromXml(string value, bool noControls = true)
        {
            List<InxSlideControl> slideControls = new List<InxSlideControl>();
            if (string.IsNullOrEmpty(value))
                return slideControls;

            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(new StringReader(value), settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element || reader.Name != "SlideControl")
                        continue;

                    nxSlideControlTypes slideControlType;
                    Enum.TryParse(reader.GetAttribute("SlideControlType"), out slideControlType);
                    int columnIndex = ReadInt(reader, "ColumnIndex");

                    nxBaseSlideControl item = noControls
                        ? new nxBaseSlideControl(slideControlType, columnIndex)
                        : new nxEditSlideControl(CreateSlideControl(slideControlType), slideControlType, columnIndex);
                    item.Text = reader.GetAttribute("Text");
                    item.Location = new Point(ReadInt(reader, "X"), ReadInt(reader, "Y"));
                    item.Size = new Size(ReadInt(reader, "Width"), ReadInt(reader, "Height"));
                    // Colors are stored as 32-bit ARGB integers. A missing attribute gives
                    // FromArgb(0), whose alpha is 0, so the color is fully transparent.
                    item.ForeColor = Color.FromArgb(ReadInt(reader, "ForeColor"));
                    item.BackColor = Color.FromArgb(ReadInt(reader, "BackColor"));
                    slideControls.Add(item);
                }
            }
            return slideControls;
        }

        /// <summary>
        /// A null list writes only the empty root. Numbers use the invariant culture, matching
        /// ReadInt. Example: a CheckBox for column 2 at (10, 5), 20 by 20, with black text writes
        /// SlideControlType="CheckBox" ColumnIndex="2" X="10" Y="5" Width="20" Height="20"
        /// ForeColor="-16777216".
        /// </summary>
        public static string ToXml(List<InxSlideControl> slideControls)
        {
            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("SlideControls");
                if (slideControls != null)
                {
                    foreach (nxBaseSlideControl item in slideControls.OfType<nxBaseSlideControl>())
                    {
                        writer.WriteStartElement("SlideControl");
                        writer.WriteAttributeString("SlideControlType", item.SlideControlType.ToString());
                        writer.WriteAttributeString("ColumnIndex", item.ColumnIndex.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("Text", item.Text ?? "");
                        writer.WriteAttributeString("X", item.Location.X.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("Y", item.Location.Y.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("Width", item.Size.Width.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("Height", item.Size.Height.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("ForeColor", item.ForeColor.ToArgb().ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("BackColor", item.BackColor.ToArgb().ToString(CultureInfo.InvariantCulture));
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            return builder.ToString();
        }

        /// <summary>
        /// TryParse leaves result at 0 on failure, including a missing attribute where GetAttribute
        /// returns null, so no exception leaves here.
        /// </summary>
        private static int ReadInt(XmlReader reader, string name)
        {
            int result;
            int.TryParse(reader.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// A ComboBox type gets only a Panel with a 3D border, without the inner ComboBox the
        /// editor adds; every type other than CheckBox and ComboBox gets a Label.
        /// </summary>
        private static Control CreateSlideControl(nxSlideControlTypes slideControlType)
        {
            switch (slideControlType)
            {
                case nxSlideControlTypes.CheckBox:
                    return new CheckBox();
                case nxSlideControlTypes.ComboBox:
                    return new Panel { BorderStyle = BorderStyle.Fixed3D };
                default:
                    return new Label();
            }
        }

        #endregion Methods

        /// <summary>
        /// Compares by reference and returns the first wrapper around exactly this control, or
        /// null. Plain nxBaseSlideControl records, such as those the Xml setter creates, never
        /// match.
        /// </summary>
        public nxEditSlideControl Find(Control SlideControl)
        {
            foreach (var slideControl in SlideControls)
            {
                nxEditSlideControl editSlideControl = slideControl as nxEditSlideControl;
                if (editSlideControl != null && editSlideControl.SlideControl == SlideControl)
                    return editSlideControl;
            }
            return null;
        }

        #region Fields
        private List<InxSlideControl> fControls;
        private int fSlidesHeight;

        #endregion
    }

}
