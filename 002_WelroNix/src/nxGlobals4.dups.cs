/*
 * Declares the handler type for can-indicate-focus events and the set of date ranges a date filter
 * can be given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace WelroNix
{

    public delegate void nxCanIndicateFocusEvent(object sender, nxCanIndicateFocusEventArgs e);

    public enum nxDateFilterOptions
    {
        Today,
        Yesterday,
        ThisWeek,
        ThisMonth,
        UserDefined
    }
}
