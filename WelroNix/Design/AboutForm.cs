/*
 * Builds a fixed, centred dialog entirely in code. The caption and a label show the name and
 * version of the assembly holding NextGrid, and an OK button closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// The grid smart tag's Show Version dialog: the library's name and version, and an OK button.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            AssemblyName name = typeof(NextGrid).Assembly.GetName();
            Text = "About " + name.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 96);

            Label label = new Label();
            label.Name = "versionLabel";
            label.Text = name.Name + " " + name.Version;
            label.Bounds = new Rectangle(12, 16, 256, 20);
            Controls.Add(label);

            Button button = new Button();
            button.Text = "OK";
            // Setting DialogResult makes a click close the modal dialog, and AcceptButton lets
            // Enter do the same.
            button.DialogResult = DialogResult.OK;
            // The right edge, 193 + 75 = 268, lines up with the label's 12 + 256, leaving a
            // 12-pixel margin in the 280-wide client area.
            button.Bounds = new Rectangle(193, 60, 75, 24);
            Controls.Add(button);
            AcceptButton = button;
        }
    }
}
