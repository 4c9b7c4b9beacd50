using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace WelroNix
{
    /// <summary>
    /// Small writers for the XML of the column parts.
    /// </summary>
    public static class WriteHelper
    {
        /// <summary>
        /// Writes an attribute unless its value is null or empty.
        /// </summary>
        public static void WriteAttributeString(XmlWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteAttributeString(name, value);
        }

        /// <summary>
        /// Writes the image as an element holding its PNG bytes in base64.
        /// </summary>
        public static void WriteImage(XmlWriter writer, string name, Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                writer.WriteStartElement(name);
                writer.WriteBase64(stream.GetBuffer(), 0, (int)stream.Length);
                writer.WriteEndElement();
            }
        }
    }
}
