/*
 * Defines an interactive column view that paints a spark line from a cell value and reacts to keys
 * and to mouse down, move, up and leave. The private SparkLineColumn property supplies the view's
 * column as an InxSparkLineColumm. DrawSparkLine and DrawDot are private drawing helpers, and
 * GetValueAtPos maps a point to a double for subclasses. The view also holds a ToolTip field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// SparkLine View
	/// </summary>
	public partial class nxSparkLineColumnView : nxColumnView, InxColumnInteractive, InxInteractive {
	    /// <summary>
	    /// ToolTip is a Component and implements IDisposable, so an instance stored here needs
	    /// disposing along with the view.
	    /// </summary>
	    private ToolTip FSparkLineToolTip;

	    /// <summary>
	    /// This property is private and get-only, so the typed column reference serves only this
	    /// view's own members.
	    /// </summary>
	    private InxSparkLineColumm SparkLineColumn {

		    get { 
                    // Every member in these files follows one pattern. It fetches a handler by
                    // number from WelroNix.Module.Invoke and casts it to the nested delegate type.
                    // The delegate's signature must match the registered handler exactly, or the
                    // cast throws InvalidCastException.
                    try {
			            return ((nxSparkLineColumnView.SparkLineColumnGetter)(object)WelroNix.Module.Invoke.Invoke(1712)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// OnPaintContent is protected and overrides nxColumnView. The PaintEventArgs and colour
		/// are forwarded unchanged.
		/// </summary>
		protected override void OnPaintContent(System.Windows.Forms.PaintEventArgs e, System.Drawing.Color foreColor) {
            try{
                ((nxSparkLineColumnView.PaintContentHandler)(object)WelroNix.Module.Invoke.Invoke(1713)).Invoke(this, e, foreColor);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// GetValueAtPos maps a Point to a double and is protected, so subclasses may call it but
		/// outside code cannot.
		/// </summary>
		protected double GetValueAtPos(Point location) {
            try {
                return((nxSparkLineColumnView.ValueAtPosGetter)(object)WelroNix.Module.Invoke.Invoke(1714)).Invoke(this, location);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// The parameter named Graphics has the type Graphics as well. C# allows this, and inside
		/// the method the name refers to the argument whenever it is used as a value.
		/// </summary>
		private void DrawDot(Graphics Graphics, Point point, int radius, Color color) {
            try {
                ((nxSparkLineColumnView.DrawDotHandler)(object)WelroNix.Module.Invoke.Invoke(1715)).Invoke(this, Graphics, point, radius, color);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// value is typed object, so a cell value of any type reaches the handler as received.
		/// TextColor is the colour the caller supplies.
		/// </summary>
		private void DrawSparkLine(Graphics Graphics, object value, Color TextColor) {
            try {
                ((nxSparkLineColumnView.DrawSparkLineHandler)(object)WelroNix.Module.Invoke.Invoke(1716)).Invoke(this, Graphics, value, TextColor);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnKeyDown and OnKeyPress are public and non-virtual, unlike OnMouseMove, so subclasses
		/// cannot override them.
		/// </summary>
		public void OnKeyDown(KeyEventArgs e) {
            try {
                ((nxSparkLineColumnView.KeyDownHandler)(object)WelroNix.Module.Invoke.Invoke(1717)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public void OnKeyPress(KeyPressEventArgs e) {
            try {
                ((nxSparkLineColumnView.KeyPressHandler)(object)WelroNix.Module.Invoke.Invoke(1718)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseDown(MouseEventArgs e) {
            try {
                ((nxSparkLineColumnView.MouseDownHandler)(object)WelroNix.Module.Invoke.Invoke(1719)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnMouseMove is virtual, while OnMouseDown, OnMouseUp and OnMouseLeave override the base,
		/// so a subclass can replace all four mouse methods.
		/// </summary>
		public virtual void OnMouseMove(MouseEventArgs e) {
            try {
                ((nxSparkLineColumnView.MouseMoveHandler)(object)WelroNix.Module.Invoke.Invoke(1720)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseUp(MouseEventArgs e) {
            try {
                ((nxSparkLineColumnView.MouseUpHandler)(object)WelroNix.Module.Invoke.Invoke(1721)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnMouseLeave takes a plain EventArgs, which carries no pointer position.
		/// </summary>
		public override void OnMouseLeave(EventArgs e) {
            try {
                ((nxSparkLineColumnView.MouseLeaveHandler)(object)WelroNix.Module.Invoke.Invoke(1722)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Parameter names such as Graphics and TextColor play no part in delegate compatibility;
		/// only the types and their order do.
		/// </summary>
		private delegate void DrawDotHandler(nxSparkLineColumnView self, Graphics Graphics, Point point, int radius, Color color);
		private delegate void DrawSparkLineHandler(nxSparkLineColumnView self, Graphics Graphics, object value, Color TextColor);
		private delegate double ValueAtPosGetter(nxSparkLineColumnView self, Point location);
		private delegate void KeyDownHandler(nxSparkLineColumnView self, KeyEventArgs e);
		private delegate void KeyPressHandler(nxSparkLineColumnView self, KeyPressEventArgs e);
		private delegate void MouseDownHandler(nxSparkLineColumnView self, MouseEventArgs e);
		private delegate void MouseLeaveHandler(nxSparkLineColumnView self, EventArgs e);
		private delegate void MouseMoveHandler(nxSparkLineColumnView self, MouseEventArgs e);
		private delegate void MouseUpHandler(nxSparkLineColumnView self, MouseEventArgs e);
		private delegate void PaintContentHandler(nxSparkLineColumnView self, PaintEventArgs e, Color foreColor);
		private delegate InxSparkLineColumm SparkLineColumnGetter(nxSparkLineColumnView self);
	}
}
