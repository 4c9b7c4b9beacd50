/*
 * Defines the view for a toolbar column. It keeps private hot and pressed nxToolButton references
 * and has protected helpers that map a point to a button and a button to its rectangle, width and
 * content size. It paints the whole content and single buttons and handles keyboard and mouse
 * input, including mouse leave. By implementing InxToolbar it can be passed into the button
 * collection built by nxToolbarColumn's constructor. Every member, including the Reset override,
 * passes the view as self to a numbered handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace WelroNix {
	/// <summary>
	/// ToolBar column view
	/// </summary>
	public partial class nxToolbarColumnView : nxColumnView, InxColumnInteractive, InxInteractive, InxToolbar {
	    public nxToolbarColumnView() {
		    // FHotButton starts null, so no button is hot at construction. FPressedButton is not
		    // set here and keeps the default null.
		    FHotButton = null;
	    }

	    /// <summary>
	    /// ToolBarColumn gives get-only access to the owning column, typed as the concrete
	    /// nxToolbarColumn.
	    /// </summary>
	    public nxToolbarColumn ToolBarColumn {

		    get { 
                    try {
			            return ((nxToolbarColumnView.ToolBarColumnGetter)(object)WelroNix.Module.Invoke.Invoke(1782)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// InvalidateButton takes a single button and is public, unlike the geometry helpers
		/// further down, which are protected.
		/// </summary>
		public void InvalidateButton(nxToolButton button) {
            try {
                ((nxToolbarColumnView.InvalidateButtonHandler)(object)WelroNix.Module.Invoke.Invoke(1783)).Invoke(this, button);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnKeyDown, OnKeyPress and OnMouseMove are virtual here, and OnMouseDown, OnMouseLeave
		/// and OnMouseUp override the base, so a subclass can replace all six input methods.
		/// </summary>
		public virtual void OnKeyDown(KeyEventArgs e) {
            try {
                ((nxToolbarColumnView.KeyDownHandler)(object)WelroNix.Module.Invoke.Invoke(1784)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public virtual void OnKeyPress(KeyPressEventArgs e) {
            try {
                ((nxToolbarColumnView.KeyPressHandler)(object)WelroNix.Module.Invoke.Invoke(1785)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseDown(MouseEventArgs e) {
            try {
                ((nxToolbarColumnView.MouseDownHandler)(object)WelroNix.Module.Invoke.Invoke(1786)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseLeave(EventArgs e) {
            try {
                ((nxToolbarColumnView.MouseLeaveHandler)(object)WelroNix.Module.Invoke.Invoke(1787)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public virtual void OnMouseMove(MouseEventArgs e) {
            try {
                ((nxToolbarColumnView.MouseMoveHandler)(object)WelroNix.Module.Invoke.Invoke(1788)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseUp(MouseEventArgs e) {
            try {
                ((nxToolbarColumnView.MouseUpHandler)(object)WelroNix.Module.Invoke.Invoke(1789)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Reset overrides nxColumnView, takes no arguments and does not call the base version
		/// itself.
		/// </summary>
		public override void Reset() {
            try {
                ((nxToolbarColumnView.ResetHandler)(object)WelroNix.Module.Invoke.Invoke(1790)).Invoke(this);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// The result is a class reference, so callers should allow for null.
		/// </summary>
		protected nxToolButton GetButtonAtPos(Point Location) {
            try {
                return((nxToolbarColumnView.ButtonAtPosGetter)(object)WelroNix.Module.Invoke.Invoke(1791)).Invoke(this, Location);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// GetButtonContentSize, GetButtonRectangle and GetButtonWidth each take one button. Their
		/// Size, Rectangle and int results come back by value.
		/// </summary>
		protected Size GetButtonContentSize(nxToolButton button) {
            try {
                return((nxToolbarColumnView.ButtonContentSizeGetter)(object)WelroNix.Module.Invoke.Invoke(1792)).Invoke(this, button);
            } catch {
                throw;
            }
        }

		protected Rectangle GetButtonRectangle(nxToolButton button) {
            try {
                return((nxToolbarColumnView.ButtonRectangleGetter)(object)WelroNix.Module.Invoke.Invoke(1793)).Invoke(this, button);
            } catch {
                throw;
            }
        }

		protected int GetButtonWidth(nxToolButton button) {
            try {
                return((nxToolbarColumnView.ButtonWidthGetter)(object)WelroNix.Module.Invoke.Invoke(1794)).Invoke(this, button);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnPaintButton is protected virtual, so subclasses can change how a single button is
		/// painted. Its rectangle r and colour are passed as struct copies.
		/// </summary>
		protected virtual void OnPaintButton(PaintEventArgs e, Rectangle r, nxToolButton button, Color foreColor) {
            try {
                ((nxToolbarColumnView.PaintButtonHandler)(object)WelroNix.Module.Invoke.Invoke(1795)).Invoke(this, e, r, button, foreColor);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnPaintContent takes the same arguments as OnPaintButton minus the rectangle and the
		/// button.
		/// </summary>
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
            try {
                ((nxToolbarColumnView.PaintContentHandler)(object)WelroNix.Module.Invoke.Invoke(1796)).Invoke(this, e, foreColor);
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Both button fields are private, so only this class's members, and handlers given the
        /// view as self, work with them.
        /// </summary>
        private nxToolButton FHotButton;
	    private nxToolButton FPressedButton;

		/// <summary>
		/// The delegates must match the wrappers above exactly, for example PaintButtonHandler's
		/// PaintEventArgs, Rectangle, nxToolButton, Color order after self.
		/// </summary>
		private delegate nxToolButton ButtonAtPosGetter(nxToolbarColumnView self, Point Location);
		private delegate Size ButtonContentSizeGetter(nxToolbarColumnView self, nxToolButton button);
		private delegate Rectangle ButtonRectangleGetter(nxToolbarColumnView self, nxToolButton button);
		private delegate int ButtonWidthGetter(nxToolbarColumnView self, nxToolButton button);
		private delegate void InvalidateButtonHandler(nxToolbarColumnView self, nxToolButton button);
		private delegate void KeyDownHandler(nxToolbarColumnView self, KeyEventArgs e);
		private delegate void KeyPressHandler(nxToolbarColumnView self, KeyPressEventArgs e);
		private delegate void MouseDownHandler(nxToolbarColumnView self, MouseEventArgs e);
		private delegate void MouseLeaveHandler(nxToolbarColumnView self, EventArgs e);
		private delegate void MouseMoveHandler(nxToolbarColumnView self, MouseEventArgs e);
		private delegate void MouseUpHandler(nxToolbarColumnView self, MouseEventArgs e);
		private delegate void PaintButtonHandler(nxToolbarColumnView self, PaintEventArgs e, Rectangle r, nxToolButton button, Color foreColor);
		private delegate void PaintContentHandler(nxToolbarColumnView self, PaintEventArgs e, Color foreColor);
		private delegate void ResetHandler(nxToolbarColumnView self);
		private delegate nxToolbarColumn ToolBarColumnGetter(nxToolbarColumnView self);
	}
}
