/*
 * Builds a demo window with the library's panels, link label, buttons and a grid on the left and a
 * property grid docked at the right. After everything is added, SelectOnClick hooks a mouse-down
 * handler on each demo control and on every control inside it, so pressing anywhere within one
 * puts that control into the property grid. The link label steps the panel collection through its
 * panels in a loop. The collapse and ellipse buttons are linked before their target controls get
 * their final place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelroNix.NextCollection;

namespace WelroNix.Example
{
    /// <summary>
    /// The panels and buttons of the library with plain settings, a grid, and a property grid that
    /// shows the control last clicked.
    /// </summary>
    public class ExampleForm : Form
    {
        private nxPanelCollection panelCollection;
        private PropertyGrid propertyGrid;

        public ExampleForm()
        {
            Text = "WelroNix panels";
            ClientSize = new Size(900, 440);

            propertyGrid = new PropertyGrid();
            propertyGrid.Dock = DockStyle.Right;
            propertyGrid.Width = 300;
            // Docked right at 300 pixels; the other controls use fixed bounds that stay left of it
            // in the 900-pixel client area, the widest reaching 290 + 290 = 580.
            Controls.Add(propertyGrid);

            panelCollection = new nxPanelCollection();
            panelCollection.Bounds = new Rectangle(12, 12, 260, 100);
            Controls.Add(panelCollection);
            // Each panel holds a label from NewLabel, so pressing its text also selects the
            // collection, because SelectOnClick walks into children.
            panelCollection.Controls.Add(NewPanel("panel1", "First panel", Color.Honeydew));
            panelCollection.Controls.Add(NewPanel("panel2", "Second panel", Color.AliceBlue));

            nxLinkLabel linkLabel = new nxLinkLabel();
            linkLabel.Text = "Next panel";
            linkLabel.Image = SystemIcons.Information.ToBitmap();
            linkLabel.HotStyle.Color = Color.Red;
            linkLabel.Bounds = new Rectangle(12, 118, 160, 20);
            linkLabel.Click += new EventHandler(linkLabel_Click);
            Controls.Add(linkLabel);

            nxFlipPanel flipPanel = new nxFlipPanel();
            flipPanel.HeaderText = "Flip panel";
            flipPanel.Bounds = new Rectangle(12, 146, 260, 110);
            flipPanel.FlipContent.Controls.Add(NewLabel("Click the button on the right of the header."));
            Controls.Add(flipPanel);

            nxHeaderPanel headerPanel = new nxHeaderPanel();
            headerPanel.HeaderText = "Header panel";
            headerPanel.DividerLine = true;
            headerPanel.FlipContent.Controls.Add(NewLabel("The button at the top right collapses this panel."));
            Controls.Add(headerPanel);

            // The collapse button follows its linked control from the control's next move on.
            nxCollapseButton collapseButton = new nxCollapseButton();
            Controls.Add(collapseButton);
            collapseButton.Alignment = ContentAlignment.TopRight;
            collapseButton.CollapsedHeight = headerPanel.HeaderHeight;
            collapseButton.Linkedto = headerPanel;
            collapseButton.BringToFront();
            // The bounds come only after Linkedto is set, the order the comment above relies on.
            headerPanel.Bounds = new Rectangle(12, 266, 260, 110);

            nxMessagePanel messagePanel = new nxMessagePanel();
            // Caption sets the height to the caption's, so the bounds come after it.
            messagePanel.Caption = "Message panel";
            messagePanel.Text = "A line of text beside the glyph.";
            messagePanel.Bounds = new Rectangle(290, 12, 290, 48);
            messagePanel.Separator = true;
            Controls.Add(messagePanel);

            nxDivider divider = new nxDivider();
            divider.Bounds = new Rectangle(290, 70, 290, 10);
            Controls.Add(divider);

            TextBox textBox = new TextBox();
            textBox.Width = 200;
            Controls.Add(textBox);
            nxEllipseButton ellipseButton = new nxEllipseButton();
            Controls.Add(ellipseButton);
            ellipseButton.Linkedto = textBox;
            // Placed only after the link, the same order as the header panel; the text box is not
            // in the list below, so pressing it does not change the property grid.
            textBox.Location = new Point(290, 90);

            // The grid's Designer... properties open its cells, columns, slides and views editors
            // from the "..." buttons of the property grid.
            NextGrid grid = new NextGrid();
            grid.Name = "grid";
            grid.Bounds = new Rectangle(290, 124, 290, 250);
            grid.Columns.Add(new nxTextColumn("Name"));
            grid.Columns.Add(new nxTextColumn("City"));
            grid.Rows.Add("Anna", "Lyon");
            grid.Rows.Add("Piet", "Utrecht");
            Controls.Add(grid);

            // Runs after all children were added, because SelectOnClick hooks only the controls
            // present when it is called; a control added later inside any of these would not
            // select its parent.
            foreach (Control control in new Control[] { panelCollection, linkLabel, flipPanel, headerPanel, collapseButton, messagePanel, divider, ellipseButton, grid })
                SelectOnClick(control, control);
            // Shows the panel collection before anything is pressed.
            propertyGrid.SelectedObject = panelCollection;
        }

        private static nxPanel NewPanel(string name, string text, Color backColor)
        {
            nxPanel panel = new nxPanel();
            panel.Name = name;
            panel.BackColor = backColor;
            panel.Controls.Add(NewLabel(text));
            return panel;
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            // Every label sits at 8,8 in its parent and is 240 by 40, which fits inside the
            // 260-wide containers.
            label.Location = new Point(8, 8);
            label.Size = new Size(240, 40);
            return label;
        }

        /// <summary>
        /// A click on the control or on any control inside it shows the control in the grid.
        /// </summary>
        private void SelectOnClick(Control clicked, Control shown)
        {
            // The handler captures shown rather than clicked, so a press on a nested label selects
            // the outer demo control; a press with any mouse button does this.
            clicked.MouseDown += delegate { propertyGrid.SelectedObject = shown; };
            foreach (Control child in clicked.Controls)
                SelectOnClick(child, shown);
        }

        private void linkLabel_Click(object sender, EventArgs e)
        {
            // Moves on one panel and wraps: with two panels, index 1 becomes (1 + 1) % 2 = 0, back
            // to the first.
            panelCollection.SelectedIndex = (panelCollection.SelectedIndex + 1) % panelCollection.Panels.Count;
        }
    }
}
