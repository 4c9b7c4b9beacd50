/*
 * Application entry point: Main is marked STAThread, the apartment Windows Forms needs for
 * clipboard, drag-and-drop and common dialogs, and runs the delegate cast from
 * Module.Invoke.Invoke.
 */
using System;
using System.Windows.Forms;
namespace nxControls
{
    static partial class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                ((Program.MainInvoker)Module.Invoke.Invoke(63))() ;
            }
            catch
            {
                throw ;
            }
        }
        private delegate void MainInvoker() ;
    }
}
