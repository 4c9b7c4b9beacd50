/*
 * Checks the panel controls and their linked buttons: switching the selected panel in
 * nxPanelCollection, collapsing through nxFlipPanel and nxCollapseButton, where a linked button
 * stays, and whether header, message and link text gets painted. Most controls are made without a
 * form. Click sends mouse messages straight to the window procedure, and DarkPixels renders
 * OnPaint into a bitmap to look for text. Each test disposes the controls it created.
 */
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
        /// <summary>
        /// These are the Win32 message numbers for the left button going down and coming up.
        /// </summary>
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// A left click at p, handed to the control's window procedure as the two mouse messages.
        /// </summary>
        static void Click(Control control, Point p)
        {
            // WndProc is protected, so it is called through reflection, and the control handles
            // the messages even though it is not shown.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            // Y goes in the high 16 bits and X in the low 16 bits, so (4, 4) becomes 0x00040004;
            // this packing holds for small non-negative coordinates.
            IntPtr lParam = (IntPtr)((p.Y << 16) | p.X);
            // Handle creates the window if the control has none yet. A wParam of 1 marks the left
            // button as held during the down message.
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, WM_LBUTTONDOWN, (IntPtr)1, lParam) });
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, WM_LBUTTONUP, IntPtr.Zero, lParam) });
        }

        /// <summary>
        /// The number of dark (text coloured) pixels the control's OnPaint leaves in the area.
        /// </summary>
        static int DarkPixels(Control control, Rectangle area)
        {
            // The bitmap has the control's size, so any part of the area beyond the control is not
            // counted.
            using (Bitmap shot = new Bitmap(control.Width, control.Height))
            {
                // The Graphics is disposed before any pixel is read, so the drawing is finished.
                using (Graphics g = Graphics.FromImage(shot))
                    Ui.Raise(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
                int dark = 0;
                // Bounds are clipped to the bitmap: an area 300 wide on a control 200 wide reads x
                // from area.Left up to 199.
                for (int x = area.Left; x < Math.Min(area.Right, shot.Width); x++)
                    for (int y = area.Top; y < Math.Min(area.Bottom, shot.Height); y++)
                        if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                            dark++;
                return dark;
            }
        }

        [Fact]
        public void PanelCollectionSwitchesItsSelectedPanel()
        {
            using (nxPanelCollection collection = new nxPanelCollection())
            {
                nxPanel first = new nxPanel();
                nxPanel second = new nxPanel();
                collection.Controls.Add(first);
                collection.Controls.Add(second);
                // The first panel added becomes the selected one, at index 0.
                Assert.Same(first, collection.SelectedPanel);
                Assert.Equal(0, collection.SelectedIndex);
                int changes = 0;
                collection.SelectedIndexChanged += delegate { changes++; };

                // One change of index shows the new panel, hides the old one, and raises
                // SelectedIndexChanged once.
                collection.SelectedIndex = 1;

                Assert.Same(second, collection.SelectedPanel);
                Assert.Equal(1, collection.SelectedIndex);
                Assert.True(second.Visible);
                Assert.False(first.Visible);
                Assert.Equal(1, changes);
                // The example's "Next panel" steps through every panel and back to the first.
                nxPanel third = new nxPanel();
                collection.Controls.Add(third);
                // With three panels, (1 + 1) % 3 = 2 selects the third, and then (2 + 1) % 3 = 0
                // wraps back to the first.
                collection.SelectedIndex = (collection.SelectedIndex + 1) % collection.Panels.Count;
                Assert.Same(third, collection.SelectedPanel);
                collection.SelectedIndex = (collection.SelectedIndex + 1) % collection.Panels.Count;
                Assert.Same(first, collection.SelectedPanel);
            }
        }

        [Fact]
        public void FlipPanelFlipsWhenItsButtonIsClicked()
        {
            using (nxFlipPanel panel = new nxFlipPanel())
            {
                panel.Size = new Size(200, 100);
                // Collapsed, the panel is only as tall as its header and hides its content;
                // expanding brings back the height of 100 set before.
                panel.Expanded = false;
                Assert.Equal(panel.HeaderHeight, panel.Height);
                Assert.False(panel.FlipContent.Visible);
                panel.Expanded = true;
                Assert.Equal(100, panel.Height);
                Assert.True(panel.FlipContent.Visible);
                // The point is 4 pixels into the button rectangle and 4 pixels from the top,
                // inside the header.
                Point button = new Point(panel.ButtonRectangle.X + 4, 4);

                // Each click on the button flips the state, so two clicks bring the panel back to
                // expanded at height 100.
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
            using (nxHeaderPanel target = new nxHeaderPanel())
            using (nxCollapseButton button = new nxCollapseButton())
            {
                target.Size = new Size(200, 100);
                // The link is made after the size is set, so the button works on a 200 by 100
                // target.
                button.Linkedto = target;
                int collapsed = 0;
                button.Collapsed += delegate { collapsed++; };

                // The click goes to the button's first child control, not to the button itself.
                Click(button.Controls[0], new Point(2, 2));

                // Collapsing keeps the width, sets the height to CollapsedHeight, and raises
                // Collapsed once.
                Assert.Equal(new Size(200, button.CollapsedHeight), target.Size);
                Assert.Equal(1, collapsed);

                Click(button.Controls[0], new Point(2, 2));
                // The second click restores the earlier 200 by 100.
                Assert.Equal(new Size(200, 100), target.Size);
            }
        }

        [Fact]
        public void CollapseButtonWithoutAutoStaysWherePut()
        {
            using (Panel target = new Panel())
            using (nxCollapseButton button = new nxCollapseButton())
            {
                target.Location = new Point(50, 50);
                button.Linkedto = target;
                // Auto is turned off before the button is moved, so neither the move nor the later
                // move of the target changes its place.
                button.Auto = false;

                button.Location = new Point(5, 5);
                target.Location = new Point(60, 60);

                Assert.Equal(new Point(5, 5), button.Location);
            }
        }

        [Fact]
        public void EllipseButtonFollowsOnlyItsCurrentControl()
        {
            using (TextBox a = new TextBox())
            using (TextBox b = new TextBox())
            using (nxEllipseButton button = new nxEllipseButton())
            {
                button.Linkedto = b;
                // The target's right edge is at 10 + 100 = 110, and the button sits at 113, three
                // pixels past it.
                b.Bounds = new Rectangle(10, 50, 100, 23);
                Point beside = button.Location;
                Assert.Equal(113, beside.X);
                // Once linked to a, the button stops tracking b, so moving b leaves it at the
                // point read before.
                button.Linkedto = a;

                b.Location = new Point(300, 300);

                Assert.Equal(beside, button.Location);
            }
        }

        [Fact]
        public void FlipPanelShowsItsHeaderText()
        {
            using (nxFlipPanel panel = new nxFlipPanel())
            {
                panel.Size = new Size(200, 100);
                panel.HeaderText = "Flip panel";

                // Dark pixels in the header strip, 150 wide, show that the header text was drawn.
                Assert.True(DarkPixels(panel, new Rectangle(0, 0, 150, panel.HeaderHeight)) > 0);
            }
        }

        [Fact]
        public void MessagePanelShowsItsTextBesideTheGlyph()
        {
            using (nxMessagePanel panel = new nxMessagePanel())
            {
                panel.Caption = "Message panel";
                panel.Size = new Size(300, 48);
                panel.Text = "The text of the message";
                // The caption band is taken as 8 pixels plus one line of the caption font. The
                // text is looked for below that band and right of the glyph image's width.
                int captionBox = 8 + (int)panel.CaptionFont.GetHeight();

                Assert.True(DarkPixels(panel, new Rectangle(Defaults.Images.Internet256.Width, captionBox, 300, 48 - captionBox)) > 0);
                // A panel lower than its text still paints its caption.
                panel.Height = 12;
                // At 12 pixels high, the search covers the whole height right of the glyph.
                Assert.True(DarkPixels(panel, new Rectangle(Defaults.Images.Internet256.Width, 0, 300, 12)) > 0);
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

                // The down and up at (30, 10) make exactly one Click.
                Click(label, new Point(30, 10));

                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void LinkLabelDrawsItsTextInEachState()
        {
            using (Form form = new Form())
            {
                nxLinkLabel label = new nxLinkLabel();
                label.Text = "Next panel";
                form.Controls.Add(label);
                // The form is shown so the label has a visible window and can take focus later.
                form.Show();
                // The same area, starting at x = 17 and 83 by 20 pixels, is checked in every state
                // below.
                Rectangle text = new Rectangle(17, 0, 83, 20);
                Assert.True(DarkPixels(label, text) > 0);

                label.Image = new Bitmap(16, 16);
                // With an image and a bold italic font, the text must still be drawn.
                label.Font = new Font(label.Font, FontStyle.Bold | FontStyle.Italic);
                Assert.True(DarkPixels(label, text) > 0);

                label.Font = new Font(label.Font, FontStyle.Strikeout);
                // Strikeout in the font, with FocusedStyle set to no decoration.
                label.FocusedStyle.TextDecoration = nxTextDecoration.None;
                Assert.True(DarkPixels(label, text) > 0);

                // The last state drawn is focus with the pointer over the label.
                label.Focus();
                Ui.Raise(label, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 30, 10, 0));
                Assert.True(label.Focused);
                Assert.True(DarkPixels(label, text) > 0);
            }
        }
    }
}
