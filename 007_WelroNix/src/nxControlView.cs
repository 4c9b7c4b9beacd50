/*
 * Serves as the base for lightweight views that paint into a rectangle of an owning control
 * instead of being controls themselves. Captured mirrors its value onto the owner's mouse capture,
 * and Clone gives a shallow copy.
 */
using System.Drawing;
using System.Windows.Forms;
using Controls = System.Windows.Forms;

namespace WelroNix
{
	public abstract class nxControlView : InxControlView
	{
		private bool FCaptured;
		private Rectangle FClientRectangle;
		private Control FOwner;

		public bool Captured
		{
			get
			{
				return this.FCaptured;
			}
			set
			{
				// Owner.Capture is touched only on a real change, and only when an owner is set; a
				// view without an owner just records the flag.
				if (this.FCaptured != value)
				{
					this.FCaptured = value;
					if (this.FCaptured == true)
					{
						if (this.Owner != null)
						{
							this.Owner.Capture = true;
						}
					}
					else
					{
						if (this.Owner != null)
						{
							this.Owner.Capture = false;
						}
					}
				}
			}
		}

		public Rectangle ClientRectangle
		{
			get
			{
				return this.FClientRectangle;
			}
			set
			{
				this.FClientRectangle = value;
			}
		}

		public Control Owner
		{
			get
			{
				return this.FOwner;
			}
			set
			{
				this.FOwner = value;
			}
		}

		public object Clone()
		{
			// MemberwiseClone is shallow: the copy shares the same Owner reference and starts with
			// the same rectangle and capture flag.
			return this.MemberwiseClone();
		}

		public abstract void OnPaint(PaintEventArgs e, Color backColor, Color foreColor, object value);
	}
}
