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
				DragBoxMove( this , new DragBoxDropEventArgs( new Point( e.X ,e.Y ) , Location )) ;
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
				DragBoxDrop( this , new DragBoxDropEventArgs( new Point( e.X ,e.Y ) , Location ) );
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
				DragBoxDrop( this , new DragBoxDropEventArgs( new Point( e.X ,e.Y ) , Location ));
		}

		/// <summary>
		/// Raises the DragBoxMove event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains event data.</param>
		protected virtual void OnDragBoxMove(MouseEventArgs  e,Point location) 
		{
			if ( DragBoxMove  != null )
				DragBoxMove( this , new DragBoxDropEventArgs( new Point( e.X ,e.Y ) , Location ));
		}




	}
}
