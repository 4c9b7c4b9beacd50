/*
 * Lays a partly transparent Form over a given control, one pixel larger than it on every side in
 * screen coordinates. Every constructor except the parameterless one chains to the five-argument
 * one. That constructor stores the caption, text, opacity byte and color, and calls Execute only
 * when a parent is passed. Execute records the parent and sizes and shows the window through
 * UpdateOverlayBounds, which keeps a Resize handler on the parent so the cover re-fits. It then
 * sets Owner to the parent's top-level form, and a later MouseCaptureChanged makes the window a
 * native child of that owner.
 */
#region ================== Namespaces

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

#endregion

namespace WelroNix.NextCollection
{
    [DesignTimeVisible(false)]
    public class nxMessageOverlayWindow : System.Windows.Forms.Form, System.IDisposable
    {
        #region Instance variables

        Bitmap fBackBuffer;

        Font fFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);

        string fCaption;

        Bitmap fGlyph;

        Color fOverlayColor = System.Drawing.SystemColors.Control;

        /// <summary>
        /// Mapped onto Opacity as value/255, so this default 64 gives about 0.25 and 255 a fully
        /// opaque window.
        /// </summary>
        byte fOverlayTransparency = 64;

        /// <summary>
        /// The covered control, assigned only by Execute; PanelSize needs it set.
        /// </summary>
        Control fParent;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Win32 Interop
        /// <summary>
        /// Win32 SetParent; the previous parent handle it returns is not used here.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "SetParent")]
        protected static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        #endregion
        #region Instance code

        public nxMessageOverlayWindow()
        {
            InitializeComponent();
            this.ForeColor = Color.White;
        }

        /// <summary>
        /// Constructors without a parent only store settings; none of them positions or shows the
        /// window.
        /// </summary>
        public nxMessageOverlayWindow(string text)
            : this(null, "Message:", text, 192, System.Drawing.SystemColors.Control)
        { }

        public nxMessageOverlayWindow(string caption, string text)
            : this(null, caption, text, 64, System.Drawing.SystemColors.Control)
        { }

        public nxMessageOverlayWindow(string text, byte transparency, System.Drawing.Color color)
            : this(null, "Message:", text, transparency, color)
        {
            fOverlayColor = color;
            fOverlayTransparency = transparency;
            Text = text;
        }

        public nxMessageOverlayWindow(string caption, string text, byte transparency, System.Drawing.Color color)
            : this(null, caption, text, transparency, color)
        { }

        /// <summary>
        /// Resolves to the (Control, string, byte, Color) overload, with the constant 64 converting
        /// to byte, so the text gets the caption "Message:".
        /// </summary>
        public nxMessageOverlayWindow(Control parent, string text)
            : this(parent, text, 64, System.Drawing.SystemColors.Control)
        {

        }

        public nxMessageOverlayWindow(Control parent, string caption, string text)
            : this(parent, caption, text, 64, System.Drawing.SystemColors.Control)
        {

        }

        public nxMessageOverlayWindow(Control parent, string text, byte transparency, System.Drawing.Color color)
            : this(parent, "Message:", text, transparency, color)
        {

        }

        /// <summary>
        /// this() runs InitializeComponent before the fields are set, and assigning Text goes
        /// through the override, which refreshes. With a parent, the overlay is shown during
        /// construction.
        /// </summary>
        public nxMessageOverlayWindow(Control parent, string caption, string text, byte transparency, System.Drawing.Color color)
            : this()
        {
            fOverlayTransparency = transparency;
            fOverlayColor = color;
            fCaption = caption;
            Text = text;
            fCaption = caption;

            if (parent != null)
            {
                Execute(parent);
            }
        }

        /// <summary>
        /// Both Dispose entry points reach the base Dispose(), which runs the Dispose(bool)
        /// override below with true.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        void System.IDisposable.Dispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Once a parent exists, Caption also overwrites the covered control's Text; the
        /// constructors set fCaption directly and leave the parent's Text alone.
        /// </summary>
        [DefaultValueAttribute("Message:")]
        public string Caption
        {
            get { return fCaption; }
            set
            {
                fCaption = value;
                if (fParent != null)
                {
                    fParent.Text = fCaption;
                }
            }
        }

        [CategoryAttribute("Glyph")]
        [EditorAttribute(typeof(System.Drawing.Design.BitmapEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Bitmap Glyph
        {
            get { return fGlyph; }
            // InitializeOverlay resets the font, so setting Glyph replaces any MessageFont set
            // earlier.
            set { fGlyph = value; InitializeOverlay(); }
        }

        public Font MessageFont
        {
            get { return fFont; }
            set { fFont = value; Refresh(); }
        }

        [BrowsableAttribute(false)]
        public System.Drawing.Size PanelSize
        {
            get { return fParent.Size; }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [BindableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BrowsableAttribute(true)]
        [DefaultValueAttribute("[Message]")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Refresh(); }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty, so the form does not fill its background with BackColor.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// With a null parent it only sets Opacity and shows the window.
        /// </summary>
        protected void UpdateOverlayBounds(Control parent)
        {
            // The transparency given is the window's opacity: 192, the text-only default, is 0.75.
            this.Opacity = fOverlayTransparency / 255.0;

            if (parent != null)
            {
                Point first = parent.PointToScreen(new Point(0, 0));
                Point second = parent.PointToScreen(new Point(parent.Width, parent.Height));

                // One pixel of margin per side: a parent at screen (100, 200) sized 300 by 150
                // gives bounds (99, 199, 302, 152).
                this.SetBounds((int)first.X - 1, (int)first.Y - 1, (int)(second.X - first.X) + 2, (int)(second.Y - first.Y) + 2);

                // Removing before adding keeps one handler, since this method runs again on every
                // parent resize.
                parent.Resize -= new System.EventHandler(this.parent_SizeChanged);
                parent.Resize += new System.EventHandler(this.parent_SizeChanged);
            }
            
            this.Show();
        }

        #endregion
        #region Private support methods
        
        /// <summary>
        /// fParent is set before UpdateOverlayBounds because the Resize handler hooked there reads
        /// it.
        /// </summary>
        private void Execute(Control parent)
        {
            // Assign SuperParent
            fParent = parent;      
            
            // Set Bounds
            UpdateOverlayBounds(parent);

            // Re-parenting happens on MouseCaptureChanged, not when the form first appears.
            this.MouseCaptureChanged += new EventHandler(nxMessageOverlayWindow_Shown);

            // A control that is not yet on a form has no top-level control, so the overlay's
            // Owner is null in that case.
            this.Owner = parent.TopLevelControl as Form;
        }

        private void InitializeOverlay()
        {
            // Re-assign Font
            fFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
        }

        /// <summary>
        /// The owner is repainted before the overlay moves into it.
        /// </summary>
        private void nxMessageOverlayWindow_Shown(object sender, EventArgs e)
        {
            if (this.Owner == null)
            {
                return;
            }
            this.Owner.Refresh();
            // Native re-parenting makes the overlay a child window of the top-level form's handle;
            // it is skipped while there is no Owner.
            SetParent(this.Handle, this.Owner.Handle);
        }

        private void parent_SizeChanged(object sender, System.EventArgs e)
        {
            UpdateOverlayBounds(fParent);
        }

        #endregion

        #region Visual Studio
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fParent != null)
                {
                    // Unhooking stops later parent resizes from calling into this disposed window.
                    fParent.Resize -= new System.EventHandler(this.parent_SizeChanged);
                }
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // nxMessageOverlayWindow
            //
            this.BackColor = SystemColors.Control;
            this.Location = new Point(3, 4);
            this.Name = "OverlayForm";   
        }

        #endregion
        #endregion
    }
}
