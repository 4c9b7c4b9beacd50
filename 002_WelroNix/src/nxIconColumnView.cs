/*
 * Defines the view for an icon column. It exposes read-only CycleImages, IconRectangle, ImageList
 * and IsButton, and handles keyboard, mouse, sizing and paint calls. Each member passes the view
 * as self to a numbered handler and returns that handler's result. As an InxColumnInteractive and
 * InxInteractive implementer it receives key down, press and up, and mouse down, move and up.
 * GetBestSize and OnPaintContent override nxColumnView to supply sizing and drawing.
 */
using System.Windows.Forms;
using System.Drawing;


namespace WelroNix {
	/// <summary>
	/// Icon column view
	/// </summary>
	public partial class nxIconColumnView : nxColumnView, InxColumnInteractive, InxInteractive {
	    /// <summary>
	    /// All four properties in this view are get-only, so the view offers no way to set them
	    /// directly.
	    /// </summary>
	    public bool CycleImages {

		    get { 
                    try {
			            return ((nxIconColumnView.CycleImagesGetter)(object)WelroNix.Module.Invoke.Invoke(1748)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

	    /// <summary>
	    /// Rectangle is a struct, so each read returns a copy, and changing the returned value does
	    /// not alter anything the view holds.
	    /// </summary>
	    public Rectangle IconRectangle {

		    get { 
                    try {
			            return ((nxIconColumnView.IconRectangleGetter)(object)WelroNix.Module.Invoke.Invoke(1749)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

	    public ImageList ImageList {

		    get { 
                    try {
			            return ((nxIconColumnView.ImageListGetter)(object)WelroNix.Module.Invoke.Invoke(1750)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

	    public bool IsButton {

		    get { 
                    try {
			            return ((nxIconColumnView.IsButtonGetter)(object)WelroNix.Module.Invoke.Invoke(1751)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// Get best size to hold all column content
		/// </summary>
		/// <param name="graphics">graphics object for formatting</param>
		public override Size GetBestSize(Graphics graphics) {
            // This override makes no base call of its own, so nxColumnView's sizing is kept only
            // if the handler invokes it. The Size result is returned by value.
            try {
                return((nxIconColumnView.BestSizeGetter)(object)WelroNix.Module.Invoke.Invoke(1752)).Invoke(this, graphics);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnKeyDown and OnMouseMove are declared virtual here, and OnKeyUp, OnMouseDown and
		/// OnMouseUp override nxColumnView. OnKeyPress is neither, so it is the one input method a
		/// subclass cannot override.
		/// </summary>
		public virtual void OnKeyDown(KeyEventArgs e) {
            try {
                ((nxIconColumnView.KeyDownHandler)(object)WelroNix.Module.Invoke.Invoke(1753)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnKeyPress is public and non-virtual, so a call through any reference type always runs
		/// this version.
		/// </summary>
		public void OnKeyPress(KeyPressEventArgs e) {
            try {
                ((nxIconColumnView.KeyPressHandler)(object)WelroNix.Module.Invoke.Invoke(1754)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnKeyUp(KeyEventArgs e) {
            try {
                ((nxIconColumnView.KeyUpHandler)(object)WelroNix.Module.Invoke.Invoke(1755)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseDown(MouseEventArgs e) {
            try {
                ((nxIconColumnView.MouseDownHandler)(object)WelroNix.Module.Invoke.Invoke(1756)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public virtual void OnMouseMove(MouseEventArgs e) {
            try {
                ((nxIconColumnView.MouseMoveHandler)(object)WelroNix.Module.Invoke.Invoke(1757)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		public override void OnMouseUp(MouseEventArgs e) {
            try {
                ((nxIconColumnView.MouseUpHandler)(object)WelroNix.Module.Invoke.Invoke(1758)).Invoke(this, e);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// OnPaintContent is protected, so it is reached through the base class. foreColor is a
		/// Color struct and reaches the handler as a copy.
		/// </summary>
		protected override void OnPaintContent(PaintEventArgs e, Color foreColor) {
            try {
                ((nxIconColumnView.PaintContentHandler)(object)WelroNix.Module.Invoke.Invoke(1759)).Invoke(this, e, foreColor);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// PaintContentHandler must keep PaintEventArgs before Color, and BestSizeGetter must
		/// return Size, to match the calls above.
		/// </summary>
		private delegate Size BestSizeGetter(nxIconColumnView self, Graphics graphics);
		private delegate void KeyDownHandler(nxIconColumnView self, KeyEventArgs e);
		private delegate void KeyPressHandler(nxIconColumnView self, KeyPressEventArgs e);
		private delegate void KeyUpHandler(nxIconColumnView self, KeyEventArgs e);
		private delegate void MouseDownHandler(nxIconColumnView self, MouseEventArgs e);
		private delegate void MouseMoveHandler(nxIconColumnView self, MouseEventArgs e);
		private delegate void MouseUpHandler(nxIconColumnView self, MouseEventArgs e);
		private delegate void PaintContentHandler(nxIconColumnView self, PaintEventArgs e, Color foreColor);
		private delegate bool CycleImagesGetter(nxIconColumnView self);
		private delegate Rectangle IconRectangleGetter(nxIconColumnView self);
		private delegate ImageList ImageListGetter(nxIconColumnView self);
		private delegate bool IsButtonGetter(nxIconColumnView self);
	}
}
