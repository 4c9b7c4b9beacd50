/*
 * Bundles a text colour, a decoration choice and a case transform. nxLinkLabel reads Color and
 * TextDecoration when painting, and calls TransformString on its Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
namespace WelroNix.NextCollection
{
	[TypeConverter(typeof(nxPaintStyleConverter))]
	public class nxPaintStyle
	{
		private Color _Color;
		private nxTextDecoration _TextDecoration = nxTextDecoration.Inherit;
		private nxTextTransform _TextTransform = nxTextTransform.None;

		public Color Color
		{
			get { return _Color; }
			set { _Color = value; }
		}

		[DefaultValue(nxTextDecoration.Inherit)]
		public nxTextDecoration TextDecoration
		{
			get { return _TextDecoration; }
			set { _TextDecoration = value; }
		}

		[DefaultValue(nxTextTransform.None)]
		public nxTextTransform TextTransform
		{
			get { return _TextTransform; }
			set { _TextTransform = value; }
		}

		public string TransformString(string s)
		{
			switch (_TextTransform)
			{
				case nxTextTransform.Capitalize:
					return TextUtility.ToCapwords(s);
				case nxTextTransform.Lowercase:
					// Lowercase and Uppercase use the current culture and throw on a null string;
					// any other transform returns s unchanged, null included.
					return s.ToLower();
				case nxTextTransform.Uppercase:
					return s.ToUpper();
				default:
					return s;
			}
		}
	}
}
