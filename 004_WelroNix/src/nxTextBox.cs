/*
 * Extends TextBox so that it can serve as an in-place editor through InxInplaceEdit, with an
 * optional input mask. Turning InplaceEdit on shows and focuses the box, and StartEdit seeds the
 * text from the key that began editing. While a mask is set, OnKeyPress takes over every printable
 * character and hands it to a lazily created nxMaskedProperties. The explicit interface members
 * forward to the inherited Control members, so a host working only through InxInplaceEdit drives
 * this same control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace WelroNix
{
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp"), ToolboxItem(true)]
    public class nxTextBox : TextBox, InxInplaceEdit
    {
        /// <summary>
        /// Whether the box currently acts as an in-place editor; the InplaceEdit setter also ties
        /// visibility to it.
        /// </summary>
        bool fInplaceEdit = false;
        BorderStyle fOldBorderStyle = BorderStyle.Fixed3D;

        public nxTextBox()
        {
        }

        [Browsable(false)]
        public virtual object EditValue
        {
            get
            {
                // The edit value is always the current Text, a string.
                return Text;
            }
            set
            {
                // A value that is not a string is edited as its text; null gives an empty Text.
                Text = Convert.ToString(value);
            }
        }

        [Browsable(false)]
        public bool InplaceEdit
        {
            get { return fInplaceEdit; }
            set
            {
                // Acts only on a change.
                if (fInplaceEdit != value)
                {
                    fInplaceEdit = value;
                    Visible = fInplaceEdit;

                    // Visible is read back because Control.Visible stays false while a parent is
                    // hidden. In that case the box goes to the back instead of taking focus.
                    if (fInplaceEdit && Visible)
                    {
                        BringToFront();
                        Focus();
                    }
                    else
                    {
                        SendToBack();
                    }
                }
            }
        }

        /// <summary>
        /// Hook called after each key down and at the start of editing; the base does nothing.
        /// </summary>
        public virtual void AssignEditing()
        {  }

        public void MoveToLast()
        {
            // Puts the caret after the last character, with no selection.
            SelectionStart = TextLength;
        }

        public void StartEdit(char key)
        {
            // A letter or digit replaces the whole text. For example, '5' gives Text "5" and a
            // caret at 1. Any other key keeps the existing text.
            if (Char.IsLetterOrDigit(key))
                Text = key.ToString();
            MoveToLast();
            AssignEditing();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // While in place, every key, including arrows, Tab and Enter, is treated as input for
            // the box rather than as form navigation.
            return InplaceEdit || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base runs first, so KeyDown subscribers see the key before AssignEditing does.
            base.OnKeyDown(e);
            AssignEditing();
        }

        #region Value events and mask
        /// <summary>
        /// Raised when EditValue changes.
        /// </summary>
        [Category("WelroNix")]
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Raised when the value the box stands for changes.
        /// </summary>
        [Category("WelroNix")]
        public event EventHandler ValueChanged;

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            // Raised only if handlers are attached; overrides can act before or instead of
            // raising.
            if (EditValueChanged != null)
                EditValueChanged(this, e);
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        nxMaskedProperties fMaskedProperties;

        /// <summary>
        /// The input mask: 0 (or 9, #) a digit, L (or ?) a letter, A (or a, C, &amp;) any
        /// character, n (or I) a number of any length; any other character is shown as it is.
        /// Empty: no mask.
        /// </summary>
        [Category("WelroNix"), DefaultValue("")]
        public string Mask
        {
            get { return MaskedProperties.Mask; }
            set { MaskedProperties.Mask = value; }
        }

        [Browsable(false)]
        public nxMaskedProperties MaskedProperties
        {
            // Created on first use and bound to this box, so Mask can be read or set at any time.
            get
            {
                if (fMaskedProperties == null)
                    fMaskedProperties = new nxMaskedProperties(this);
                return fMaskedProperties;
            }
        }

        [Browsable(false)]
        public bool MaskedMode
        {
            // A null or empty mask turns masking off.
            get { return !string.IsNullOrEmpty(MaskedProperties.Mask); }
        }

        /// <summary>
        /// With a mask, each typed character goes through it; control characters keep their
        /// usual meaning.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base runs first, so a KeyPress subscriber that sets Handled bypasses the mask.
            // Read-only boxes and control characters such as backspace also keep normal handling.
            base.OnKeyPress(e);
            if (e.Handled || !MaskedMode || ReadOnly || char.IsControl(e.KeyChar))
                return;
            // Marking the key handled stops TextBox from inserting the character itself, so the
            // text changes only through nxMaskedProperties.
            e.Handled = true;
            int start = SelectionStart;
            // The caret position decides between Add and TryInput.
            if (MaskedProperties.IsGrowing(start))
                MaskedProperties.Add(e.KeyChar);
            else
                MaskedProperties.TryInput(e.KeyChar);
        }
        #endregion

        #region InxInplaceEdit Members

        event KeyEventHandler InxInplaceEdit.KeyDown
        {
            // Interface subscribers attach to the control's own event, so they receive the same
            // events as direct subscribers.
            add { KeyDown +=value ; }
            remove {KeyDown -=value ;}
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


        object InxInplaceEdit.EditValue
        {
            get
            {
                return EditValue;
            }
            set
            {
                EditValue = value;
            }
        }

        Rectangle InxInplaceEdit.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        Rectangle InxInplaceEdit.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        Size InxInplaceEdit.ClientSize
        {
            get
            {
                return ClientSize;
            }
            set
            {
                ClientSize = value;
            }
        }

        int InxInplaceEdit.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        Control InxInplaceEdit.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }

        bool InxInplaceEdit.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        int InxInplaceEdit.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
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
