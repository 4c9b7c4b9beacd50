using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace WelroNix
{
    /// <summary>
    /// Reads an object's settings back from the XML that VariantPropWriter wrote: each setting is
    /// an attribute of the current element, and Do hands the reader, standing on that attribute,
    /// to the code that stores the value.
    /// </summary>
    public class VariantPropReader
    {
        public delegate void ReadHandler(VariantPropReader sender, XmlReader reader);

        private readonly object FOwner;

        public VariantPropReader(object owner)
        {
            FOwner = owner;
        }

        /// <summary>
        /// The object whose settings are read.
        /// </summary>
        public object Owner
        {
            get { return FOwner; }
        }

        /// <summary>
        /// Calls handler when the current element has the attribute name, or is itself an element
        /// called name (a nested part such as Header); a missing setting keeps its current value.
        /// </summary>
        public void Do(XmlReader reader, string name, ReadHandler handler)
        {
            if (reader.NodeType == XmlNodeType.Element && reader.MoveToAttribute(name))
            {
                handler(this, reader);
                reader.MoveToElement();
            }
            else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == name)
            {
                handler(this, reader);
            }
        }

        public string ReadString(XmlReader reader)
        {
            return reader.Value;
        }

        /// <summary>
        /// A value VariantPropWriter.WriteVariant wrote, in the type of like (the value it
        /// replaces); a string when like is null. A type that reads no text (an array) was written
        /// as its type name only: like is kept. Text that is no value of like's type is read as a
        /// date, as a date column holds a date where it started with a day offset.
        /// </summary>
        public object ReadVariant(XmlReader reader, object like)
        {
            if (like == null)
                return reader.Value;
            TypeConverter converter = TypeDescriptor.GetConverter(like.GetType());
            if (!converter.CanConvertFrom(typeof(string)))
                return like;
            if (!converter.IsValid(reader.Value))
                converter = TypeDescriptor.GetConverter(typeof(DateTime));
            return converter.ConvertFromInvariantString(reader.Value);
        }

        public int ReadInteger(XmlReader reader)
        {
            return XmlConvert.ToInt32(reader.Value);
        }

        public bool ReadBoolean(XmlReader reader)
        {
            return XmlConvert.ToBoolean(reader.Value.ToLowerInvariant());
        }

        /// <summary>
        /// Colours are written as their ARGB value.
        /// </summary>
        public Color ReadColor(XmlReader reader)
        {
            return Color.FromArgb(XmlConvert.ToInt32(reader.Value));
        }

        public Font ReadFont(XmlReader reader)
        {
            return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(reader.Value);
        }

        public ContentAlignment ReadContentAlignment(XmlReader reader)
        {
            return ReadEnum<ContentAlignment>(reader);
        }

        public nxColumnFormatType ReadColumnFormatType(XmlReader reader)
        {
            return ReadEnum<nxColumnFormatType>(reader);
        }

        public nxDrawingOptions ReadDrawingOptions(XmlReader reader)
        {
            return ReadEnum<nxDrawingOptions>(reader);
        }

        public nxSortKind ReadSortKind(XmlReader reader)
        {
            return ReadEnum<nxSortKind>(reader);
        }

        public nxWrapKind ReadWrapKind(XmlReader reader)
        {
            return ReadEnum<nxWrapKind>(reader);
        }

        /// <summary>
        /// Takes the value's name or its number.
        /// </summary>
        private static T ReadEnum<T>(XmlReader reader)
        {
            return (T)Enum.Parse(typeof(T), reader.Value);
        }
    }
}
