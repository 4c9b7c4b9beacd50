/*
 * Abstract base for owner-drawn views that holds the owning control, the rectangle to paint into
 * and a capture flag, and leaves all drawing to OnPaint in subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix {

	public abstract class nxControlView : InxControlView, InxView, ICloneable {
		
		#region Variables

		bool FCaptured;
		Rectangle FClientRectangle;
		Control FOwner;

		#endregion
		#region Properties

		public bool Captured {
			get { return FCaptured; }
			set { FCaptured = value; }
		}

		public Rectangle ClientRectangle {
			get { return FClientRectangle; }
			set { FClientRectangle = value; }
		}

		public Control Owner {
			get { return FOwner; }
			set { FOwner = value; }
			
		}

		#endregion

		public abstract void OnPaint( PaintEventArgs e, Color backColor, Color foreColor, object value );

		/// <summary>
		/// Shallow copy: the clone shares Owner but holds its own copies of the rectangle and the
		/// flags.
		/// </summary>
		public object Clone() {
			return MemberwiseClone();
		}

		protected nxControlView() {}
	}
}
