using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace WelroNix
{
	/// <summary>
	/// Represent an object that is displayed as a frame while dragging columns.
	/// </summary>
	[ToolboxItem(false )]
	public class nxColumnDragBox : nxFlyoutControl 
	{
		private InxColumn FColumn = null;

		private InxColumnStylePaint _StylePaint = null;

		/// <summary>
		/// Gets or sets InxColumnStylePaint used to paint the object.
		/// </summary>
		/// <value>An InxColumnStylePaint.</value>
		public InxColumnStylePaint StylePaint 
		{
			get 
			{
				// The paint style is resolved once and cached; later changes to the grid or column
				// style are not picked up until the property is set again.
				if (_StylePaint == null) 
				{
					if ( Column != null ) 
					{
						// A grid style is preferred unless it is the classic one, in which case
						// the column's own style is used.
						if (( Column.Grid != null) && (Column.Grid.StylePaint != null) && !(Column.Grid.StylePaint is nxClassicStylePaint)) 
						{
							_StylePaint = Column.Grid.StylePaint;
						} 
						else 
						{
							_StylePaint = Column.StylePaint;
						}
					}
						 
					if (_StylePaint == null) 
					{
						// If neither grid nor column supplies a style, a default keyed on the menu
						// highlight colour is used, so this getter never returns null.
						_StylePaint = nxDefaultStylePaint.GetDefaultStylePaint( KnownColor.MenuHighlight );
					}
				}
				return _StylePaint;
			}
			set 
			{
				_StylePaint = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Set the location of the Column Dragging Box object.
		/// </summary>
		/// <param name="Point">A Position, indicating the (X,Y) coordinates of the new location of the object.</param>
		public void MoveToPointer( Point  Point )
		{
			Size size = Size;
			// The box is drawn two pixels shorter than the control.
			size.Height-=2;
			// The box sits to the left of the pointer and is centred on it vertically, nudged
			// three pixels down.
			Rectangle elran = new Rectangle( Point.X - size.Width , Point.Y - ( size.Height / 2 ) +3, size.Width , size.Height );
			// Near the left edge the box flips to start just left of the pointer so it is not
			// pushed off screen.
			if (elran.X < 2)
				elran.X = Point.X -2;
			Location = elran.Location;
		}

		/// <summary>
		/// Move the object to be pointed by the specified column..
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			// A DragBoxMove handler takes over positioning entirely; without one the box follows
			// the pointer itself.
			if ( DragBoxMove != null )
				DragBoxMove( this , e , MousePosition ) ;
			else 
			{
				Point pw = Location;
				// Mouse coordinates are relative to this box, so they are offset by its location
				// before conversion to grid client coordinates.
				MoveToPointer(Column.Grid.PointToClient( new Point( pw.X + e.X , pw.Y + e.Y)));
				if (Visible == false) 
				{
					Visible = true;
					BringToFront();
				}
			}
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			// A drop is reported only while the box is shown, so a release before it ever appeared
			// does nothing.
			if ( DragBoxDrop  != null && Visible == true )
			{
				DragBoxDrop( this , e , MousePosition );
			}
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">The event data.</param>
		/// <remarks>
		/// The method determine whether to call CreateGraphics and dispose of the created System.Drawing.Graphics object, 
		/// or to handle the Paint and use the System.Windows.Forms.PaintEventArgs.Graphics provided by the call. 
		/// You should override OnPaint when you want to handle drawing, but maintain the existing functionality of the base class.
		/// </remarks>
		protected override void OnPaint( PaintEventArgs e )
		{
			// Column and its grid must be set before the box is painted.
			e.Graphics.Clear( Column.Grid.BackColor );

			StylePaint.DrawColumnDragBox(e.Graphics,this, Column , 0 , 1 , null , 3 , true ,  new Rectangle( Point.Empty , Size ) );
		}

		/// <summary>
		/// Shows the object if it is not already visible.
		/// </summary>
		public void ShowDragBox() 
		{
			if (!Visible) 
			{
				Size size = Size;
				size.Height-=2;
				// The box is first shown far off screen so it does not flash at a stale spot
				// before the first move places it.
				Rectangle elran = new Rectangle(-1000 , -1000, size.Width , size.Height );
				Location = elran.Location;

				Show();
			}
		}

		/// <summary>
		/// Gets or sets the nxColumn associated with the object.
		/// </summary>
		/// <value>A nxColumn.</value>
		public InxColumn Column 
		{
			get 
			{
				return FColumn;
			}
			set 
			{
				FColumn = value;
			}
		}

		/// <summary>
		/// Occurs when user finishes dragging (releases the mouse pointer)
		/// </summary>
		/// <value>A DragBoxDropEvent.</value>

		public event DragBoxDropEvent  DragBoxDrop;

		/// <summary>
		/// Occurs when user moves the object.
		/// </summary>
		/// <value>A DragBoxDropEvent.</value>

		public event DragBoxDropEvent  DragBoxMove;

		/// <summary>
		/// Raises the DragBoxDrop event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains event data.</param>
		protected virtual void OnDragBoxDrop(MouseEventArgs  e,Point location) 
		{
			if ( DragBoxDrop  != null )
				DragBoxDrop( this , e , Location );
		}

		/// <summary>
		/// Raises the DragBoxMove event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains event data.</param>
		protected virtual void OnDragBoxMove(MouseEventArgs  e,Point location) 
		{
			if ( DragBoxMove  != null )
				DragBoxMove( this , e , Location );
		}

		private static bool fActived = false;
		private static nxDragArrow fDownArrow = null;
		private static nxDragArrow fUpArrow = null;
		private bool fTracking = false;
		private nxRowGridView fView = null;

		/// <summary>
		/// True while a column of some grid is being dragged by its header.
		/// </summary>
		public static bool Actived
		{
			get { return fActived; }
			set { fActived = value; }
		}

		/// <summary>
		/// A drag in progress can be cancelled.
		/// </summary>
		public bool CanCancel
		{
			get { return fTracking; }
		}

		/// <summary>
		/// The box is still shown after its drag has ended and can be put away.
		/// </summary>
		public bool CanReset
		{
			get { return Visible && !fTracking; }
		}

		/// <summary>
		/// The box is shown and follows the mouse.
		/// </summary>
		public bool DragState
		{
			get { return fTracking && Visible; }
		}

		/// <summary>
		/// Starts dragging column of view from location (screen coordinates): the box takes
		/// the size of the column's header, follows the mouse and reports its moves and the drop
		/// to the view. Returns false when a drag is already running.
		/// </summary>
		public bool BeginTracking(nxRowGridView view, InxColumn column, Point location, bool show)
		{
			if (fTracking || (view == null) || (column == null))
				return false;
			fView = view;
			Column = column;
			Size = new Size(Math.Max(8, column.Width), Math.Max(8, view.HeaderHeight + 2));
			DragBoxMove += new DragBoxDropEvent(view.DragBoxMoved);
			DragBoxDrop += new DragBoxDropEvent(view.DragBoxDropped);
			fTracking = true;
			if (show)
			{
				ShowDragBox();
				MoveToPointer(location);
			}
			Capture = true;
			return true;
		}

		/// <summary>
		/// Stops following the mouse and hides the box and the drop arrows.
		/// </summary>
		public void EndTracking()
		{
			if (fView != null)
			{
				DragBoxMove -= new DragBoxDropEvent(fView.DragBoxMoved);
				DragBoxDrop -= new DragBoxDropEvent(fView.DragBoxDropped);
			}
			fTracking = false;
			Capture = false;
			Hide();
			if (fDownArrow != null) fDownArrow.Hide();
			if (fUpArrow != null) fUpArrow.Hide();
		}

		/// <summary>
		/// Ends the drag without moving the column; the view puts the box away as after a drop.
		/// </summary>
		public void Cancel()
		{
			nxRowGridView view = fView;
			EndTracking();
			Actived = false;
			if (view != null)
				view.DragBoxCancelled(this);
		}

		/// <summary>
		/// The box holds the mouse while it is dragged, so a right press cancels the drag here
		/// (Mono names every button held, the left one too).
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Right) != 0)
				Cancel();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Shows where a dragged column would be dropped: an arrow pointing down over top and one
		/// pointing up under the lower of bottom and bottom2 (screen coordinates).
		/// </summary>
		public static void DrawDragArrow(Point top, Point bottom, Point bottom2)
		{
			if (fDownArrow == null)
			{
				fDownArrow = new nxDragArrow();
				fDownArrow.Kind = nxArrowKind.Down;
				fUpArrow = new nxDragArrow();
				fUpArrow.Kind = nxArrowKind.Up;
			}
			fDownArrow.Location = new Point(top.X - fDownArrow.Width / 2, top.Y - fDownArrow.Height);
			fUpArrow.Location = new Point(bottom.X - fUpArrow.Width / 2, Math.Max(bottom.Y, bottom2.Y));
			fDownArrow.Show();
			fUpArrow.Show();
		}

		/// <summary>
		/// Paints a header face with caption, as the dragged column's header looks.
		/// </summary>
		public static void PaintBackground(Graphics g, Rectangle rc, Font font, string caption)
		{
			ControlPaint.DrawButton(g, rc, ButtonState.Normal);
			TextRenderer.DrawText(g, caption, font, Rectangle.Inflate(rc, -2, 0), SystemColors.ControlText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}




	}
}
