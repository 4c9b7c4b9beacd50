/*
 * Holds how text looks in one control state: a color, a decoration and a letter-case rule.
 * TransformString applies the case rule to a string, and the attached converter lets a property
 * grid expand an nxPaintStyle value into these properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Runtime;
using System.Security.Permissions;
using System.Xml.Serialization;
 

namespace WelroNix.NextCollection
{
	public class nxPaintStyleConverter : System.ComponentModel.TypeConverter 
	{
       	public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Describes the nxPaintStyle type rather than the given value, so every instance shows
			// the same rows and only the attributes filter them.
			return TypeDescriptor.GetProperties(typeof(nxPaintStyle), attributes);
		}		
	}

	[TypeConverter(typeof(nxPaintStyleConverter))]
	public class nxPaintStyle
	{
		nxTextDecoration _TextDecoration = nxTextDecoration.Inherit;
		nxTextTransform _TextTransform = nxTextTransform.None;
		Color _Color;
	
		public Color Color
		{
			get
			{
				return _Color;
			}
			set
			{
				_Color = value;
			}
		}

		[DefaultValue(nxTextDecoration.Inherit)]
		public nxTextDecoration TextDecoration
		{
			get
			{
				return _TextDecoration;
			}
			set
			{
				_TextDecoration = value;
			}
		}

		[DefaultValue(nxTextTransform.None)]
		public nxTextTransform TextTransform
		{
			get
			{
				return _TextTransform;
			}
			set
			{
				_TextTransform = value;
			}
		}

		public string TransformString(string s)
		{
			// Lowercase and Uppercase use ToLower and ToUpper, which follow the current culture.
			// None and any other value return s unchanged. A null s throws when a case change is
			// asked for.
			switch (TextTransform)
			{
				case nxTextTransform.Lowercase:
					return s.ToLower();
				case nxTextTransform.None:
					return s;
				case nxTextTransform.Uppercase:
					return s.ToUpper();
			}
			return s;
		}
	}
}
