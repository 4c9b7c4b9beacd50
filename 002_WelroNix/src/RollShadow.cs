namespace WelroNix
{
    using System.Drawing;
    using System.Windows.Forms;

	
	/// <summary>
	/// Represents an RollShadow.
	/// </summary>
	/// <example> 
	/// RollShadow rs = new RollShadow();
	/// rs.Visible = true;
	/// </example>
	internal class RollShadow : nxFlyoutControl
	{
		/// <summary>
		/// Initialize new instance of RollShadow class.
		/// </summary>
		public RollShadow() 
		{
			// The shadow starts at one pixel so nothing shows until it is sized and positioned.
			SetWindowShape();
		}

		/// <summary>
		/// Screen position of the shadow's top-left corner; it takes effect when the shadow is
		/// shown.
		/// </summary>
		public Point Position;

		/// <summary>
		/// The nine anchor points of the shadow, row by row from the top-left; index 4 is the
		/// centre.
		/// </summary>
		public Point[] RollPoints
		{
			get
			{
				Point[] points = new Point[9];
				for (int i = 0; i < 9; i++)
					points[i] = new Point((i % 3) * Width / 2, (i / 3) * Height / 2);
				return points;
			}
		}

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			if (Visible)
				Location = Position;
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Sets position of the RollShadow on the screen.
		/// </summary>
		/// <param name="Position">
		/// A Point object containing the new location of RollShadow.
		/// </param>
		public void SetPosition( Point Position )
		{
			Location = Position;
			Show();
		}

		/// <summary>
		/// Override base OnPaint method.
		/// </summary>
		/// <param name="e">An PaintEventArgs that contains event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = ClientRectangle;
			e.Graphics.DrawRectangle( Pens.Black ,rect.X , rect.Y , rect.Width - 1 , rect.Height - 1 );
			// The right and bottom edges are drawn again over the border, making them heavier to
			// look like a shadow.
			e.Graphics.DrawLine( Pens.Black , rect.Width-1, rect.Y + 1, rect.Width -1,rect.Height - 1);
			e.Graphics.DrawLine( Pens.Black , rect.X + 1 , rect.Height - 1 , rect.Width - 1, rect.Height -1 );
		}

		/// <summary>
		/// Sets the shape of the window.
		/// </summary>
		protected virtual void SetWindowShape()
		{
			Size = new Size(1,1);
		}

	}

}
