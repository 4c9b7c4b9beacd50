/*
 * Registers MainBody with Module.Invoke under 63 when Program is first touched; the body sets up
 * visual styles, then runs Form1.
 */
using System;
using System.Windows.Forms;
namespace nxControls
{
    // The body of Main, which Program reaches through Module.Invoke.
    static partial class Program
    {
        static Program()
        {
            Module.Invoke.Register(63, new MainInvoker(MainBody));
        }

        private static void MainBody()
        {
            Application.EnableVisualStyles();
            // This has to run before the first window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks on the message loop until Form1 closes.
            Application.Run(new Form1());
        }
    }
}
