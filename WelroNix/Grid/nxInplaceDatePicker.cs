using System;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The in-place editor of nxDateColumn: a date picker over the cell.
    /// </summary>
    public class nxInplaceDatePicker : DateTimePicker, InxInplaceEdit
    {
        private bool fInplaceEdit = false;

        public nxInplaceDatePicker()
        {
            Format = DateTimePickerFormat.Short;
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
        /// A date is one line.
        /// </summary>
        public bool Multiline
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// The picked date. A cell without a date (null, or no DateTime) starts at today; an int
        /// counts days from today, as nxDateColumn shows it.
        /// </summary>
        public object EditValue
        {
            get { return Value; }
            set
            {
                if (value is DateTime)
                    Value = (DateTime)value;
                else if (value is int)
                    Value = DateTime.Now.AddDays((int)value);
                else
                    Value = DateTime.Today;
            }
        }

        /// <summary>
        /// The picker holds its date already; nothing is left to take over.
        /// </summary>
        public void AssignEditing()
        {
        }

        /// <summary>
        /// A date picker has no caret to move or text to select.
        /// </summary>
        public void MoveToLast()
        {
        }

        public void SelectAll()
        {
        }

        /// <summary>
        /// A typed key only opens the editor; the date is then picked in it.
        /// </summary>
        public void StartEdit(char key)
        {
        }
    }
}
