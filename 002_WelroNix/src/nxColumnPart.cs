using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

namespace WelroNix
{
	/// <summary>
	/// This object represents a common ColumnHeader or ColumnFooter object.
	/// </summary>
	[TypeConverter(typeof(ColumnPartTypeConverter))]
	public class nxColumnPart:  IXmlSerializable
	{
		private Image  fGlyph = null ;
		private bool	fMultiLine = false;
		private System.Drawing.ContentAlignment fAlignment = System.Drawing.ContentAlignment.MiddleLeft;
		private System.Drawing.Color fBackColor  = System.Drawing.SystemColors.ButtonFace ;
		private DisplayMode fDisplayMode = DisplayMode.TextOnly;
		private nxUserColumn FColumn = null;
		private string fText = "";
		private System.Drawing.Color fTransparentColor = Color.Transparent;

		/// <summary>
		/// Initialize an instance of nxColumnPart class.
		/// </summary>

		public nxColumnPart()
		{
		}


		/// <summary>
		/// Notify container about change in the object.
		/// </summary>
		/// <param name="ColumnArea">The property of the nxColumn that was changed.</param>
		protected void Change( nxColumnArea ColumnArea)
		{
			// A part not yet attached to a column changes silently.
			if ( Column  == null )
				return;
			// Every setter reports the change so the owning column can repaint or relayout.
			Column.OnColumnPartChanged( new ColumnPartEventArgs( this , ColumnArea) );
		}


		/// <summary>
		/// Gets or set text and/or image positioning.
		/// </summary>
		/// <value>An Int value, indicating how text and image are positioned within the item.</value>
		[DefaultValue( System.Drawing.ContentAlignment.MiddleLeft )]
		[Description("Specify Text and Glyph alignment.")]
		public System.Drawing.ContentAlignment Alignment
		{
			get { return fAlignment; }
			set { fAlignment =  value; Change(nxColumnArea.Header);	}
		}

		/// <summary>
		/// Gets or sets the background color of the header.
		/// </summary>
		/// <returns>A Color. The default is <see cref="System.Drawing.SystemColors.ButtonFace"/>.</returns>
		[Description("Specify background color.")]
		public System.Drawing.Color BackColor 
		{
			get { return fBackColor; }
			set { fBackColor = value; Change(nxColumnArea.Header); }
		}

		internal nxUserColumn Column
		{
			get { return FColumn; }
			set { FColumn = value; }
		}

		/// <summary>
		/// Returns or sets display mode.
		/// </summary>
		/// <value>A DisplayMode.</value>
		[DefaultValue( DisplayMode.TextOnly )]
		public DisplayMode DisplayMode
		{
			get { return fDisplayMode; }
			set { fDisplayMode = value; Change(nxColumnArea.Header); }
		}




		/// <summary>
		/// Gets or sets glyph that Header displays.
		/// </summary>
		/// <value>An Image that represent the glyph.</value>
		public Image Glyph
		{
			get { return fGlyph; }
			set { fGlyph = value;  Change(nxColumnArea.Header);	}
		}

		/// <summary>
		/// Gets or sets whether text wrapping occurs when a string exceeds the header width
		/// </summary>
		/// <value> <b>true</b> if text would be broken when it exceeds header width; otherwise, <b>false. </b></value>
		[DefaultValue( false )]
		public bool MultiLine
		{
			get { return fMultiLine; }
			set { fMultiLine = value; Change(nxColumnArea.Header); }
		}

		/// <summary>
		/// Gets or sets transparent color of the image.
		/// </summary>
		/// <value>A Color that represent the transparent color of the image.</value>
		/// <remarks>
		/// In the icon image, any pixels drawn in Color. Transparent are rendered transparent.
		/// </remarks>
		public System.Drawing.Color TransparentColor 
		{
			get { return fTransparentColor; }
			set { fTransparentColor = value; Change(nxColumnArea.Header); }
		}

		/// <summary>
		/// Gets or sets text on the image.
		/// </summary>
		/// <value>A string that represent the text on the image.</value>
		[DefaultValue( "" )]
		[Editor(typeof( MultilineStringEditor ), typeof( System.Drawing.Design.UITypeEditor))]
		public string Text 
		{
			get { return fText; }
			set { fText = value ; Change(nxColumnArea.Header);	}
		}

		private int fImageIndex = -1;

		/// <summary>
		/// Gets or sets the index, in the grid's image list, of the image the part shows; -1 for
		/// none.
		/// </summary>
		[DefaultValue( -1 )]
		public int ImageIndex
		{
			get { return fImageIndex; }
			set { fImageIndex = value; Change(nxColumnArea.Header); }
		}

		private Font fFont = null;
		private System.Drawing.Color fForeColor = System.Drawing.SystemColors.ControlText;
		private nxWrapKind fWrapKind = nxWrapKind.WordWrap;

		/// <summary>
		/// Gets or sets the font of the text; null uses the column's font.
		/// </summary>
		[DefaultValue( null )]
		public Font Font
		{
			get { return fFont; }
			set { fFont = value; Change(nxColumnArea.Header); }
		}

		/// <summary>
		/// Gets or sets the colour of the text.
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get { return fForeColor; }
			set { fForeColor = value; Change(nxColumnArea.Header); }
		}

		/// <summary>
		/// Gets or sets how a text too long for the part is cut or wrapped.
		/// </summary>
		[DefaultValue( nxWrapKind.WordWrap )]
		public nxWrapKind WrapKind
		{
			get { return fWrapKind; }
			set { fWrapKind = value; Change(nxColumnArea.Header); }
		}

		/// <summary>
		/// Reads the part's settings that nxUserColumn.WriteXmlAsElement writes as attributes of the
		/// current element; a missing one keeps its value.
		/// </summary>
		public virtual void ReadXmlAsElement(XmlReader reader)
		{
			VariantPropReader read = new VariantPropReader(this);
			read.Do(reader, "Text", delegate(VariantPropReader sender, XmlReader reader1) { Text = sender.ReadString(reader1); });
			read.Do(reader, "BackColor", delegate(VariantPropReader sender, XmlReader reader1) { BackColor = sender.ReadColor(reader1); });
			read.Do(reader, "Font", delegate(VariantPropReader sender, XmlReader reader1) { Font = sender.ReadFont(reader1); });
			read.Do(reader, "ForeColor", delegate(VariantPropReader sender, XmlReader reader1) { ForeColor = sender.ReadColor(reader1); });
			read.Do(reader, "WrapKind", delegate(VariantPropReader sender, XmlReader reader1) { WrapKind = sender.ReadWrapKind(reader1); });
		}

		/// <summary>
		/// Returns null
		/// </summary>
		/// <returns>Always returns null.</returns>
		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads XML, generated by WriteXml method.
		/// </summary>
		/// <param name="reader">A XmlReader stream from which the object is constructed.</param>
		public virtual void ReadXml(XmlReader reader)
		{
		}

		/// <summary>
		/// Converts the ColumnPart object to XML representation.
		/// </summary>
		/// <param name="writer">A XmlWriter stream to which the object is serialized.</param>
		public virtual void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("DisplayMode",XmlConvert.ToString((int)DisplayMode));
			writer.WriteElementString("Alignment" , XmlConvert.ToString( (int)Alignment) );
			// Optional values are written only when they differ from their defaults, so a reader
			// must supply defaults for absent elements.
			if ( Glyph != null )
				WriteHelper.WriteImage( writer , "Glyph" , Glyph );
			if ( MultiLine == true )
				writer.WriteElementString("MultiLine" , XmlConvert.ToString( MultiLine ));
			if ( BackColor != SystemColors.ButtonFace )
			{
				writer.WriteStartElement("BackColor");
				// Colours are stored as four 0-255 components, which keeps alpha and avoids name
				// lookup.
				writer.WriteAttributeString("A" , XmlConvert.ToString((int)BackColor.A ));
				writer.WriteAttributeString("R" , XmlConvert.ToString((int)BackColor.R ));
				writer.WriteAttributeString("G" , XmlConvert.ToString((int)BackColor.G ));
				writer.WriteAttributeString("B" , XmlConvert.ToString((int)BackColor.B ));
				writer.WriteEndElement();
			}

			if ( TransparentColor != Color.Transparent  )
			{
				writer.WriteStartElement("TransparentColor");
				writer.WriteAttributeString("A" , XmlConvert.ToString((int)TransparentColor.A ));
				writer.WriteAttributeString("R" , XmlConvert.ToString((int)TransparentColor.R ));
				writer.WriteAttributeString("G" , XmlConvert.ToString((int)TransparentColor.G ));
				writer.WriteAttributeString("B" , XmlConvert.ToString((int)TransparentColor.B ));
				writer.WriteEndElement();
			}
		}
	}
}
