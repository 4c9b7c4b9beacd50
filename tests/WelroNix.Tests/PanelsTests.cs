using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WelroNix.NextCollection;
using Xunit;

namespace WelroNix.Tests
{
    public class PanelsTests
    {
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// A left click at p, handed to the control's window procedure as the two mouse messages.
        /// </summary>
        static void Click(Control control, Point p)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            IntPtr lParam = (IntPtr)((p.Y << 16) | p.X);
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, WM_LBUTTONDOWN, (IntPtr)1, lParam) });
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, WM_LBUTTONUP, IntPtr.Zero, lParam) });
        }

        [Fact]
        public void PanelCollectionSwitchesItsSelectedPanel()
        {
            using (nxPanelCollection collection = new nxPanelCollection())
            {
                IntPtr handle = collection.Handle;
                nxPanel first = new nxPanel();
                nxPanel second = new nxPanel();
                collection.Controls.Add(first);
                collection.Controls.Add(second);
                Assert.Same(first, collection.SelectedPanel);
                int changes = 0;
                collection.SelectedIndexChanged += delegate { changes++; };

                collection.SelectedIndex = 1;

                Assert.Same(second, collection.SelectedPanel);
                Assert.Equal(1, collection.SelectedIndex);
                Assert.True(second.Visible);
                Assert.False(first.Visible);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void FlipPanelFlipsWhenItsButtonIsClicked()
        {
            using (nxFlipPanel panel = new nxFlipPanel())
            {
                panel.Size = new Size(200, 100);
                Point button = new Point(panel.ButtonRectangle.X + 4, 4);

                Click(panel, button);
                Assert.False(panel.Expanded);
                Assert.Equal(panel.HeaderHeight, panel.Height);
                Assert.False(panel.FlipContent.Visible);

                Click(panel, button);
                Assert.True(panel.Expanded);
                Assert.Equal(100, panel.Height);
                Assert.True(panel.FlipContent.Visible);
            }
        }

        [Fact]
        public void CollapseButtonCollapsesItsLinkedControl()
        {
            using (Panel target = new Panel())
            using (nxCollapseButton button = new nxCollapseButton())
            {
                target.Size = new Size(200, 100);
                button.Linkedto = target;
                int collapsed = 0;
                button.Collapsed += delegate { collapsed++; };

                Click(button.Controls[0], new Point(2, 2));

                Assert.Equal(new Size(200, button.CollapsedHeight), target.Size);
                Assert.Equal(1, collapsed);
            }
        }

        [Fact]
        public void LinkLabelRaisesItsClick()
        {
            using (nxLinkLabel label = new nxLinkLabel())
            {
                label.Image = new Bitmap(16, 16);
                int clicks = 0;
                label.Click += delegate { clicks++; };

                Click(label, new Point(30, 10));

                Assert.Equal(1, clicks);
            }
        }
    }
}
