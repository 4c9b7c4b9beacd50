/*
 * Text box that can act as an in-place editor. Its explicit InxInplaceEdit members forward to the
 * control's own properties, methods and events. The InplaceEdit flag decides whether arrow keys
 * are kept by the box. IsInputKey and OnKeyDown both treat Right with the caret at the end of the
 * text as a special case.
 */
using System;
using System.ComponentModel; 
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp")]
    public class nxTextBox : TextBox, InxInplaceEdit
    {
        private bool fInplaceEdit = false;
        private BorderStyle fOldBorderStyle = BorderStyle.Fixed3D;

        public nxTextBox()
        {
        }

        [Browsable(false)]
        public virtual object EditValue
        {
            get { return this.Text; }
            // A null value throws from ToString; any other object is stored as its string form, so
            // 42 becomes "42".
            set { this.Text = value.ToString(); }
        }

        [Browsable(false)]
        public bool InplaceEdit
        {
            get { return fInplaceEdit; }
            set { fInplaceEdit = value; }
        }

        public virtual void AssignEditing()
        {
        }

        public void MoveToLast()
        {
            // Places the caret after the last character with nothing selected.
            Select(Text.Length, 0);
        }

        public void StartEdit(char key)
        {
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // keyData includes modifiers, so only plain arrow keys match; with InplaceEdit false
            // they return false and are left to dialog navigation. In "abc" with the caret at 2,
            // Right returns InplaceEdit; with the caret at 3 it falls through to the base check.
            if ((keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left ||
                 keyData == Keys.Right) &&
                (keyData != Keys.Right || SelectionStart < Text.Length))
            {
                return fInplaceEdit;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Left ||
                e.KeyData == Keys.Right)
            {
                // Arrow keys are already marked handled when base.OnKeyDown passes them to KeyDown
                // subscribers.
                e.Handled = true;
            }

            if (e.KeyData == Keys.Right && SelectionStart == Text.Length)
            {
                // At the end of the text, Right is handled only when editing in place.
                e.Handled = fInplaceEdit;
            }

            base.OnKeyDown(e);
        }

        event KeyEventHandler InxInplaceEdit.KeyDown
        {
            // Subscribers through the interface attach to the control's own event, so they receive
            // the same notifications as ordinary subscribers.
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }

        event KeyPressEventHandler InxInplaceEdit.KeyPress
        {
            add { base.KeyPress += value; }
            remove { base.KeyPress -= value; }
        }

        event EventHandler InxInplaceEdit.TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        Rectangle InxInplaceEdit.Bounds
        {
            set { this.Bounds = value; }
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
            get { return this.Height; }
            set { this.Height = value; }
        }

        Control InxInplaceEdit.Parent
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }

        bool InxInplaceEdit.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        int InxInplaceEdit.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        bool InxInplaceEdit.Focus()
        {
            return Focus();
        }

        void InxInplaceEdit.SelectAll()
        {
            base.SelectAll();
        }

        void InxInplaceEdit.SetBounds(int f, int g, int h, int i)
        {
            SetBounds(f, g, h, i);
        }
    }
}
