/*
 * A TextBox that a host can use as an in-place editor through InxInplaceEdit, whose members it
 * implements explicitly by forwarding to the inherited TextBox events, properties and methods.
 * InplaceEdit drops the border while editing and puts the earlier style back afterwards. EditValue
 * carries the text as an object, and StartEdit begins editing from a typed key with the caret at
 * the end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp")]
    [ToolboxItem(true)]
    public class nxTextBox : System.Windows.Forms.TextBox, InxInplaceEdit
    {
        #region Private Members
        private bool fInplaceEdit = false;
        /// <summary>
        /// Holds the style to restore when InplaceEdit goes false; the setter only reaches that
        /// branch after a true has stored the style here, so this initial value is never restored.
        /// </summary>
        private System.Windows.Forms.BorderStyle fOldBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        #endregion

        #region Public Constructor
        public nxTextBox()
        {
        }
        #endregion

        #region Public object EditValue
        [Browsable(false)]
        public virtual object EditValue
        {
            get { return Text; }
            // Convert.ToString gives an empty string for null, so EditValue = null clears the
            // text.
            set { Text = Convert.ToString(value); }
        }
        #endregion
        #region Public bool InplaceEdit
        [Browsable(false)]
        public bool InplaceEdit
        {
            get { return fInplaceEdit; }
            set
            {
                // Without this return a second true would store None as the style to restore, and
                // the border would never come back.
                if (fInplaceEdit == value)
                    return;
                fInplaceEdit = value;
                if (fInplaceEdit)
                {
                    fOldBorderStyle = BorderStyle;
                    BorderStyle = System.Windows.Forms.BorderStyle.None;
                }
                else
                    BorderStyle = fOldBorderStyle;
            }
        }
        #endregion

        #region public virtual void AssignEditing
        public virtual void AssignEditing()
        {
        }
        #endregion
        #region public void MoveToLast
        public void MoveToLast()
        {
            SelectionStart = TextLength;
            SelectionLength = 0;
        }
        #endregion
        #region public void StartEdit
        public void StartEdit(char key)
        {
            // The key that started editing replaces the whole text: pressing 7 on a box holding
            // 123 leaves 7 with the caret after it, so later keys append.
            Text = key.ToString();
            MoveToLast();
        }
        #endregion

        #region protected override bool IsInputKey
        protected override bool IsInputKey(Keys keyData)
        {
            return base.IsInputKey(keyData);
        }
        #endregion
        #region protected override void OnKeyDown
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        #endregion

        #region InxInplaceEdit implementation
        /// <summary>
        /// These accessors add to the TextBox's own events, so handlers given through the interface
        /// share one list with handlers attached directly.
        /// </summary>
        event KeyEventHandler InxInplaceEdit.KeyDown
        {
            add { KeyDown += value; }
            remove { KeyDown -= value; }
        }
        event KeyPressEventHandler InxInplaceEdit.KeyPress
        {
            add { KeyPress += value; }
            remove { KeyPress -= value; }
        }
        event EventHandler InxInplaceEdit.TextChanged
        {
            add { TextChanged += value; }
            remove { TextChanged -= value; }
        }
        /// <summary>
        /// Write-only through the interface; a host reads the size back through ClientRectangle,
        /// ClientSize, Width and Height.
        /// </summary>
        Rectangle InxInplaceEdit.Bounds
        {
            set { Bounds = value; }
        }
        Rectangle InxInplaceEdit.ClientRectangle
        {
            get { return ClientRectangle; }
        }
        Size InxInplaceEdit.ClientSize
        {
            get { return ClientSize; }
            set { ClientSize = value; }
        }
        int InxInplaceEdit.Height
        {
            get { return Height; }
            set { Height = value; }
        }
        Control InxInplaceEdit.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }
        bool InxInplaceEdit.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }
        int InxInplaceEdit.Width
        {
            get { return Width; }
            set { Width = value; }
        }
        bool InxInplaceEdit.Focus()
        {
            return Focus();
        }
        void InxInplaceEdit.SelectAll()
        {
            SelectAll();
        }
        void InxInplaceEdit.SetBounds(int x, int y, int width, int height)
        {
            SetBounds(x, y, width, height);
        }
        #endregion
    }
}
