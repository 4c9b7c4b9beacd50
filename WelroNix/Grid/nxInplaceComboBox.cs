using System;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The in-place editor of nxComboBoxColumn: a combo box over the cell that offers the
    /// column's items and takes any typed text too.
    /// </summary>
    public class nxInplaceComboBox : ComboBox, InxInplaceEdit
    {
        private bool fInplaceEdit = false;

        public nxInplaceComboBox()
        {
            Visible = false;
        }

        /// <summary>
        /// Showing and hiding follow the editing flag, as with nxTextBox.
        /// </summary>
        public bool InplaceEdit
        {
            get { return fInplaceEdit; }
            set
            {
                if (fInplaceEdit != value)
                {
                    fInplaceEdit = value;
                    Visible = fInplaceEdit;
                    if (fInplaceEdit)
                    {
                        BringToFront();
                        Focus();
                    }
                    else
                    {
                        DroppedDown = false;
                        SendToBack();
                    }
                }
            }
        }

        /// <summary>
        /// A combo box edits one line.
        /// </summary>
        public bool Multiline
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// The chosen item, or the typed text when it is none of the items.
        /// </summary>
        public object EditValue
        {
            get { return SelectedIndex >= 0 ? SelectedItem : Text; }
            set
            {
                int index = value == null ? -1 : Items.IndexOf(value);
                SelectedIndex = index;
                if (index < 0)
                    Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Text typed to match an item selects that item.
        /// </summary>
        public void AssignEditing()
        {
            int index = FindStringExact(Text);
            if (index >= 0 && index != SelectedIndex)
                SelectedIndex = index;
        }

        public void MoveToLast()
        {
            SelectionStart = Text.Length;
        }

        /// <summary>
        /// A letter or digit replaces the text; other keys only move the caret to the end.
        /// </summary>
        public void StartEdit(char key)
        {
            if (Char.IsLetterOrDigit(key))
                Text = key.ToString();
            MoveToLast();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys move through the items instead of the grid's cells while editing.
            return InplaceEdit || base.IsInputKey(keyData);
        }
    }
}
