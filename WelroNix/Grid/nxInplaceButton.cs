using System;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The in-place editor of nxButtonColumn: a push button over the cell that shows the cell's
    /// value as its caption; typing a space or Enter on the cell presses it.
    /// </summary>
    public class nxInplaceButton : Button, InxInplaceEdit
    {
        private bool fInplaceEdit = false;

        public nxInplaceButton()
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
                        SendToBack();
                }
            }
        }

        /// <summary>
        /// A button caption is one line.
        /// </summary>
        public bool Multiline
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// The cell's value, shown as the caption.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        /// <summary>
        /// The caption is the value already; nothing is left to take over.
        /// </summary>
        public void AssignEditing()
        {
        }

        /// <summary>
        /// A button has no caret to move or text to select.
        /// </summary>
        public void MoveToLast()
        {
        }

        public void SelectAll()
        {
        }

        public void StartEdit(char key)
        {
            if (key == ' ' || key == '\r')
                PerformClick();
        }
    }
}
