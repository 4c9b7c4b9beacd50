using System;
using System.ComponentModel;
using System.Xml;

using Resources = WelroNix.Properties.Resources;

namespace WelroNix
{
    /// <summary>
    /// SideEdit helper column base
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class nxSideEditColumn : nxNumberColumn
    {
        /// <summary>
        /// The field default of 32 differs from the [DefaultValue(40)] on TextWidth, so the
        /// designer treats the starting width as a changed value.
        /// </summary>
        bool	FShowText = true;
        int		FTextWidth = 32;
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public nxSideEditColumn ( )
          : base ( )
        {}
        
        /// <summary>
        /// The column as an element on screen: Paint makes a change to it and then repaints it.
        /// </summary>
        protected nxSideEditColumn VisualElement
        {
            get { return this; }
        }

        internal void Paint ( System.Windows.Forms.MethodInvoker change )
        {
            change ();
            Refresh ();
        }

        /// <summary>
        /// Show/hide text beside the trackbar
        /// </summary>
        [Description ( "Show/Hide percent beside track bar" )]
        [DefaultValue ( true )]
        public bool ShowText
        {
            get { return FShowText; }
            // The field is changed inside VisualElement.Paint, so the change and the repaint
            // happen together.
            set { VisualElement.Paint ( delegate {
            	if (FShowText != value )
                {
                    FShowText = value;
                }});}
        }

        /// <summary>
        /// Width of the text area
        /// </summary>
        [DefaultValue ( 40 )]
        public int TextWidth
        {
            get { return FTextWidth; }
            set { VisualElement.Paint ( delegate {if ( FTextWidth != value )
                {
                    FTextWidth = value;
                }});}
        }
        
        /// <summary>
        /// Read xml as attribute
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            // Base attributes are read first to keep the same order the writers use.
            base.ReadXmlAsAttribute ( reader);
            FShowText = Convert.ToBoolean ( reader.GetAttribute ( "ShowText") );
            FTextWidth = Convert.ToInt32 ( reader.GetAttribute ( "TextWidth") );
        }
        
        /// <summary>
        /// Read as Xml as element
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement ( reader);
            // These two elements must follow the number column's elements, in this order.
            FShowText = reader.ReadElementContentAsBoolean ();
            FTextWidth = reader.ReadElementContentAsInt ();
        }
        
        /// <summary>
        /// Write Xml as attribute
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute ( writer);
            // Written after the base attributes, in the order the readers expect.
            writer.WriteAttributeString ( "ShowText", FShowText.ToString ());
            writer.WriteAttributeString ( "TextWidth", FTextWidth.ToString ());
        }
        
        /// <summary>
        /// Write Xml as element
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement ( writer);
            writer.WriteElementString ( "ShowText", XmlConvert.ToString (FShowText));
            writer.WriteElementString ( "TextWidth", FTextWidth.ToString ());
        }
    }
}
