using System.Windows.Forms;
using System.Drawing;

namespace WelroNix
{
	public class nxCheckBoxColumnView : nxColumnView , InxColumnInteractive , InxInteractive 
	{

		private const int CheckBox = 10;
		private const int ThemedCheckBox = 13;

		/// <summary>
		/// Gets the CheckBoxRectangle of the associated column.
		/// </summary>
		/// <value>A Rectangle that represents the CheckBoxRectangle of the column.</value>
		public System.Drawing.Rectangle CheckBoxRectangle 
		{
			get 
			{
				// The box is centred horizontally; for a 60 pixel column and a 13 pixel themed box
				// the indent is (60-13)/2 = 23.
				int indent = (int)( (Column.Width - CheckBoxSize )/2);
				return new Rectangle( ClientRectangle.X + indent, ClientRectangle.Y + 3 , CheckBoxSize , CheckBoxSize );
			}
		}

		/// <summary>
		/// Gets the size of the check box.
		/// </summary>
		/// <value>An Integer that represents the Size of the check box.</value>
		private int CheckBoxSize 
		{
			get 
			{
				// Themed and classic check boxes differ in size, so layout and hit testing must
				// both go through this property to stay in step with drawing.
				if (NativeMethods.IsAppThemed())
					return ThemedCheckBox;
				else
					return CheckBox;
			}
		}

		/// <summary>
		/// Returns the best size for the associated column
		/// </summary>
		/// <param name="g">A Graphics device.</param>
		/// <returns>A Size object that represent the best size for the associated column.</returns>
		public override Size GetBestSize( Graphics  g )
		{
			// Only the height matters here; a width of zero leaves the column width to other
			// sizing rules.
			return new Size( 0 , CheckBoxSize );
		}

		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public virtual void OnKeyDown( KeyEventArgs  e )
		{
		}

		/// <summary>
		/// Raises the KeyPress event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public virtual void OnKeyPress( KeyPressEventArgs e )
		{
		}

		/// <summary>
		/// Raises the KeyUp event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public override void OnKeyUp(KeyEventArgs e)
		{
			// Only a bare space bar toggles; Alt, Ctrl or Shift with space fall through so other
			// handlers can use them.
			if (Column.AllowEdit && Column.Grid != null && e.KeyCode == Keys.Space && (!e.Alt && !e.Control && !e.Shift)) 
			{
				Grid.BeginUpdate();
				// The cast assumes the cell always holds a bool; a null or non-bool value throws
				// here.
				SelectedCell.Value = (bool)SelectedCell.Value ? false : true;
				Grid.EndUpdate();
				Grid.Invalidate();
				// Marking the key handled keeps the grid from also acting on the space bar.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public override void OnMouseDown(MouseEventArgs e)
		{
		}

		/// <summary>
		/// Raises the MouseMove event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public virtual void OnMouseMove( MouseEventArgs e)
		{
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public override void OnMouseUp( MouseEventArgs  e )
		{
			// Only a release inside the box toggles, so clicks elsewhere in the cell just select
			// it.
			if (Column.AllowEdit && Column.Grid != null && CheckBoxRectangle.Contains( e.X , e.Y ) ) {
				Grid.BeginUpdate();
				SelectedCell.Value = (bool)SelectedCell.Value ? false : true;
				Grid.EndUpdate();
				Grid.Invalidate();
			} 
		}

		/// <summary>
		/// Draws the Checkbox on the given graphics
		/// </summary>
		protected void DrawCheckBox(System.Drawing.Graphics g, bool Checked, bool hot, bool pressed) 
		{
			if (NativeMethods.IsAppThemed())
				DrawThemedCheckBox(g, Checked, hot, pressed);	// This is more elegant approach
			else
				DrawSimpleCheckBox(g,Checked, hot, pressed);
		}

		/// <summary>
		/// The selected cell of the grid, which a click or the space bar toggles.
		/// </summary>
		protected nxGridCell SelectedCell
		{
			get { return Grid.Data[Grid.SelectedColumn, Grid.SelectedRow]; }
		}

		/// <summary>
		/// Draws the box with the visual style of the system.
		/// </summary>
		protected void DrawThemedCheckBox(Graphics g, bool Checked, bool hot, bool pressed)
		{
			System.Windows.Forms.VisualStyles.CheckBoxState state = Checked
				? (pressed ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedPressed : hot ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedHot : System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal)
				: (pressed ? System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedPressed : hot ? System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedHot : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
			CheckBoxRenderer.DrawCheckBox(g, CheckBoxRectangle.Location, state);
		}

		/// <summary>
		/// Draws a classic flat box.
		/// </summary>
		protected void DrawSimpleCheckBox(Graphics g, bool Checked, bool hot, bool pressed)
		{
			ButtonState state = ButtonState.Flat;
			if (Checked) state |= ButtonState.Checked;
			if (pressed) state |= ButtonState.Pushed;
			ControlPaint.DrawCheckBox(g, CheckBoxRectangle, state);
		}

		/// <summary>
		/// Callback from Next column.
		/// </summary>
		/// <param name="e">A PaintEventArgs.</param>
		/// <param name="foreColor">A Color.</param>
		protected override void OnPaintContent( PaintEventArgs e , Color foreColor )
		{
			// Hot and pressed states are never passed here, so the box is always painted in its
			// normal state.
			DrawCheckBox( e.Graphics ,  Value is bool && (bool)Value , false , false );
		}
	}
}
