/*
 * Starts the example: enables visual styles, then runs ExampleForm until it is closed.
 */
using System;
using System.Windows.Forms;

namespace WelroNix.Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
