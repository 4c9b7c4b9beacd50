using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace WelroNix
{
    /// <summary>
    /// Writes an object's settings as attributes of the current element, each one only when it
    /// differs from its default, so that VariantPropReader leaves the default in place.
    /// </summary>
    public class VariantPropWriter
    {
        public delegate void WriteHandler<T>(VariantPropWriter sender, XmlWriter writer, string name, T value);

        private readonly XmlWriter FWriter;

        public VariantPropWriter(XmlWriter writer)
        {
            FWriter = writer;
        }

        /// <summary>
        /// Writes a text setting unless it is null or empty.
        /// </summary>
        public void Optional(string name, string value, WriteHandler<string> handler)
        {
            if (!string.IsNullOrEmpty(value))
                handler(this, FWriter, name, value);
        }

        /// <summary>
        /// Writes a setting unless it equals defaultValue.
        /// </summary>
        public void Optional<T>(string name, T value, T defaultValue, WriteHandler<T> handler)
        {
            if (!object.Equals(value, defaultValue))
                handler(this, FWriter, name, value);
        }

        public void WriteAttributeString(XmlWriter writer, string name, string value)
        {
            writer.WriteAttributeString(name, value);
        }

        public void WriteAttributeString(XmlWriter writer, string name, int value)
        {
            writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        public void WriteAttributeString(XmlWriter writer, string name, bool value)
        {
            writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        public void WriteColor(XmlWriter writer, string name, Color value)
        {
            writer.WriteAttributeString(name, XmlConvert.ToString(value.ToArgb()));
        }

        public void WriteEnum(XmlWriter writer, string name, Enum value)
        {
            writer.WriteAttributeString(name, value.ToString());
        }

        public void WriteFont(XmlWriter writer, string name, Font value)
        {
            writer.WriteAttributeString(name, TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(value));
        }

        /// <summary>
        /// Writes any value as its invariant text; VariantPropReader.ReadVariant reads it back.
        /// </summary>
        public void WriteVariant(XmlWriter writer, string name, object value)
        {
            writer.WriteAttributeString(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
