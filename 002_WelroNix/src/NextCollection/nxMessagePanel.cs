/*
 * Holds the settings for a message panel: caption text and font, glyph bitmap, separator flag and
 * colour, vertical spacing and the body text, each shown as a designer property grouped by
 * category. The class has no drawing code of its own, and none of the setters invalidate, so
 * changing a value does not by itself repaint the control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Font = System.Drawing.Font;
using System.Windows.Forms;
namespace WelroNix.NextCollection
{
[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxMessagePanel.bmp")]
	public class nxMessagePanel : UserControl
	{
		private string _Caption;
		private Font _CaptionFont;
		private Bitmap _Glyph;
		private bool _Separator;
		private Color _SeparatorColor = Color.Gray;
		private int _VertSpacing = 4;

		public nxMessagePanel()
		{
			// The caption font is a bold copy of Font taken at construction; later changes to Font
			// do not update it.
			_CaptionFont = new Font(this.Font, FontStyle.Bold);
            // Not opaque, so the base class paints the background; this class does not
            // override OnPaint.
            this.SetStyle(ControlStyles.Opaque, false);
			// Selectable lets the panel take focus.
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); 
		}

        [Category("Caption")]
        public string Caption
        {
            get {
                return this._Caption;
            }
            set
            {
                this._Caption = value;
            }
        }
            

		[Category("Caption")]
		public Font CaptionFont
		{
			get
			{
				return _CaptionFont;
			}
			set
			{
				_CaptionFont = value;
			}
		}

		[Category("Glyph"), Editor(typeof(System.Drawing.Design.BitmapEditor), typeof(UITypeEditor))]
		public Bitmap Glyph
		{
			get
			{
				return _Glyph;
			}
			set
			{
				// Assigns only when given a different reference; assigning the same bitmap again
				// does nothing, and neither case repaints.
				if (value != _Glyph)
				{
					_Glyph = value;
				}
			}
		}

		[Category("Separator"), DefaultValue(false)]
		public bool Separator
		{
			get
			{
				return _Separator;
			}

			set
			{
				_Separator = value;
			}
		}

		[Category("Separator")]
		public Color SeparatorColor
		{
			get
			{
				return _SeparatorColor;
			}
			set
			{
				_SeparatorColor = value;
			}
		}

		[Bindable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// The default of 4 matches the field initializer, so the designer does not serialize an
		/// unchanged value.
		/// </summary>
		[DefaultValue(4)]
		public int VertSpacing
		{
			get
			{
				return _VertSpacing;
			}
			set
			{
				_VertSpacing = value;
			}
		}
	}
}
