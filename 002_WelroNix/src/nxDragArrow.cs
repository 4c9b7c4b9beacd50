/*
 * A small borderless control paints a filled triangle that points in a direction chosen by Kind,
 * inside a 9x9 box. Setting Kind resizes the control through SetWindowShape and invalidates it.
 * OnPaint then rebuilds the upward triangle, turns it with Graphics transforms for that Kind,
 * centres it, fills it with BaseStyle's colour and outlines it in black.
 */
namespace WelroNix
{
	using System.ComponentModel;
	using System.Windows.Forms;

	using System.Drawing;
	using System.Drawing.Drawing2D;
  
  [ToolboxItem(false)]
	public class nxDragArrow : WelroNix.nxFlyoutControl
	{
		/// <summary>
		/// These are the box sides in pixels. Sideways kinds swap them, which changes nothing while
		/// both are 9.
		/// </summary>
		public const int sizArrowHeight = 9;
		public const int sizArrowWidth = 9;
    private nxArrowKind fKind;

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				base.OnPaint(e);
				// Nothing is drawn while the control is hidden or has a zero size.
				if (Invalid)
				{

          int width;
          int height;

					using (GraphicsPath Path = new GraphicsPath())
					{
						// The base shape points upward: bottom edge across the full width, with the
						// apex at the top centre (4, 0) for a 9x9 size.
						Path.AddLines(new PointF[] { new Point(0, sizArrowHeight - 1), new Point(sizArrowWidth - 1, sizArrowHeight - 1), new Point((sizArrowWidth / 2), 0) });
						Path.CloseFigure();
            Rectangle Rectangle = DrawCommon.GetViewableRect(this);
            // Every transform uses MatrixOrder.Append, so each one acts after the ones before it,
            // and the centring at the end is applied last.
            switch (Kind)
            {
              case nxArrowKind.Up:
              {
                width = sizArrowWidth;
                height = sizArrowHeight;
                break;
              }
              case nxArrowKind.UpRight:
              {
                width = sizArrowHeight;
                height = sizArrowWidth;
                // Rotating 90 degrees moves the apex from (4,0) to (0,4), so it points right, and
                // the scale by -1 on y then mirrors the shape across the x axis.
                e.Graphics.RotateTransform(90, MatrixOrder.Append);
                e.Graphics.ScaleTransform(1, -1, MatrixOrder.Append);
                break;
              }
              case nxArrowKind.Down:
              {
                width = sizArrowWidth;
                height = sizArrowHeight;
                // Rotating 180 degrees sends the apex to (-4,0) and the base to y = -8. The (8,8)
                // shift brings it back to an apex at (4,8) over a base at y = 0, so the arrow
                // points down.
                e.Graphics.RotateTransform(180, MatrixOrder.Append);
                e.Graphics.TranslateTransform(sizArrowWidth - 1, sizArrowHeight - 1, MatrixOrder.Append);
                break;
              }
              default:
              {
                width = sizArrowHeight;
                height = sizArrowWidth;
                e.Graphics.RotateTransform(90, MatrixOrder.Append);
                // With a 9x9 client, PosInRect gives (9-9)/2 = 0, so the y shift is -9+1+0 = -8.
                e.Graphics.TranslateTransform(0, -ClientSize.Height + 1 + DrawCommon.PosInRect(width, Rectangle, VerticalAlignment.Center), MatrixOrder.Append);
                break;
              }
            }

						// For a 9x9 client both offsets are 0.
						e.Graphics.TranslateTransform((Rectangle.Width - width) / 2, DrawCommon.PosInRect(height, Rectangle, VerticalAlignment.Center), MatrixOrder.Append);
            
            using (Brush Brush = new SolidBrush(BaseStyle.Color))
						{
							e.Graphics.FillPath(Brush, Path);
						}
						using (Pen pen = new Pen(Color.Black))
						{
							e.Graphics.DrawPath(pen, Path);
						}
					}

				}
			}
			catch
			{
				throw;
			}
		}

    protected virtual void SetWindowShape()
    {
      try
      {
        try
        {
          int width;
          int height;
          switch (Kind)
          {
            case nxArrowKind.Up:
            case nxArrowKind.Down:
            {
              width = sizArrowWidth;
              height = sizArrowHeight;
              break;
            }
            default:
            {
              width = sizArrowHeight;
              height = sizArrowWidth;
              break;
            }
          }
          this.Width = width;
          this.Height = height;
          // Invalidate queues a repaint so the arrow is drawn for the new shape.
          Invalidate();
        }
        catch
        {
          throw;
        }
      }
      catch
      {
        throw;
      }
    }
    
    private WelroNix.NextCollection.nxLineStyle fBaseStyle = new WelroNix.NextCollection.nxLineStyle();

    public nxDragArrow()
    {
      // The colour is set before SetWindowShape, so the first paint already fills in red.
      fBaseStyle.Color = Color.Red;
      SetWindowShape();
    }

    /// <summary>
    /// Colour the arrow is filled with.
    /// </summary>
    public WelroNix.NextCollection.nxLineStyle BaseStyle
    {
      get
      {
        return fBaseStyle;
      }
    }

    /// <summary>
    /// True when the arrow's face is to be drawn: it is shown and has a size.
    /// </summary>
    protected bool Invalid
    {
      get
      {
        return Visible && (Width > 0) && (Height > 0);
      }
    }

    public nxArrowKind Kind
    {
      get
      {
        return fKind;
      }
      set
      {
        // SetWindowShape runs only on a real change, so assigning the current kind again neither
        // resizes nor repaints.
        if (fKind != value)
        {
          fKind = value;
          SetWindowShape();
        }
      }
    }
	}
}
