/*
 * A TextBox that can serve as an in-place editor. EditValue maps to Text, and the InplaceEdit flag
 * decides the border and tab stop that AssignEditing applies. StartEdit starts an edit from a
 * single typed character. The explicit interface members forward to the same-named Control
 * members, so code holding only InxInplaceEdit works on the real control. Return is claimed as an
 * input key so that it reaches OnKeyDown.
 */
using WelroNix.NorsaLia;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WelroNix 
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp")]
    [ToolboxItem(true)]
    public class nxTextBox : TextBox, InxInplaceEdit
    {
        private bool fInplaceEdit = false;
        /// <summary>
        /// The border AssignEditing restores when the box is not in in-place mode.
        /// </summary>
        private BorderStyle fOldBorderStyle = BorderStyle.Fixed3D;

        public nxTextBox()
        {

        }

        [Browsable(false)]
        public virtual object EditValue
        {
            get
            {
                return Text;
            }
            // Convert.ToString turns null into an empty string and formats other values, e.g. 12
            // becomes "12". The getter always returns the string Text, not the object that was
            // set.
            set
            {
                Text = Convert.ToString(value); 
            }
        }    

        [Browsable(false)]
        public bool InplaceEdit
        {
            get
            {
                return fInplaceEdit;
            }
            set
            {
                fInplaceEdit = value;
            }
        }    

        /// <summary>
        /// Makes the box editable and selects all of its text. In in-place mode it has no border
        /// and is skipped by Tab; otherwise it gets fOldBorderStyle and a tab stop.
        /// </summary>
        public virtual void AssignEditing()
        {
            ReadOnly = false;
            BorderStyle = fInplaceEdit ? BorderStyle.None : fOldBorderStyle;
            TabStop = !fInplaceEdit;
            SelectAll();
        }

        public void MoveToLast()
        {
            // Puts the caret after the last character, e.g. text "abc" gives position 3.
            SelectionStart = Text.Length;
        }

        /// <summary>
        /// Replaces any existing text with the typed key and puts the caret after it, so key '7'
        /// leaves text "7" with the caret at 1.
        /// </summary>
        public void StartEdit(char key)
        {
            Focus();
            Text = key.ToString();
            MoveToLast();
        }

        /// <summary>
        /// Only Return is claimed as an input key, with modifiers masked off, so it reaches
        /// OnKeyDown instead of being taken as a dialog key. Every other key returns the base answer.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Example: Shift+Return masks to Return and is claimed as well.
            switch ((keyData)&(~Keys.Modifiers))
            {
                case Keys.Return:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // When NxKey.Enter equals the key code, base.OnKeyDown is skipped, so KeyDown handlers
            // are not raised for that key.
            if (NxKey.Enter.Equals(e.KeyCode))
            {
               e.Handled = false; 
               return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The interface events subscribe directly to the control's own KeyDown, KeyPress and
        /// TextChanged, so both routes reach the same handlers.
        /// </summary>
        event KeyEventHandler InxInplaceEdit.KeyDown
        {
            add { base.KeyDown  += value; }
            remove { base.KeyDown -= value; }
        }

        event KeyPressEventHandler InxInplaceEdit.KeyPress
        {
            add { base.KeyPress  += value; }
            remove { base.KeyPress -= value; }
        }

        event EventHandler InxInplaceEdit.TextChanged
        {
            add { base.TextChanged  += value; }
            remove { base.TextChanged -= value; }
        }

        /// <summary>
        /// Write-only through the interface; callers can place the editor but cannot read its
        /// bounds this way.
        /// </summary>
        Rectangle InxInplaceEdit.Bounds
        {
            set { base.Bounds = value;}
        }

        Rectangle InxInplaceEdit.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        Size InxInplaceEdit.ClientSize
        {
            get
            {
                return base.ClientSize;
            }
            set
            {
                base.ClientSize = value;
            }
        }

        int InxInplaceEdit.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        Control InxInplaceEdit.Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        bool InxInplaceEdit.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        int InxInplaceEdit.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        bool InxInplaceEdit.Focus()
        {
            return base.Focus();
        }

        void InxInplaceEdit.SelectAll()
        {
            base.SelectAll();
        }

        void InxInplaceEdit.SetBounds(int x, int y, int width, int height)
        {
            base.SetBounds(x, y, width, height);
        }
    }
}
