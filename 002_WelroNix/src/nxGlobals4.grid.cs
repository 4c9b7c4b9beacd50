/*
 * Declares a toolbar's hook for repainting one button, and the handler types for cell events, cell
 * colours and cell values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace WelroNix
{

    public interface InxToolbar
    {
        void InvalidateButton(nxToolButton button);
    }

    public delegate void nxCellEvent(object sender, nxCellEventArgs e);

    public delegate void nxGetCellColorEvent(object sender, nxCellColorEventArgs e);

    /// <summary>
    /// Unlike the other two handler types, this one takes a value and returns an object.
    /// </summary>
    public delegate object nxGetCellValueEvent(object sender, nxCellEventArgs e, object value);
}
