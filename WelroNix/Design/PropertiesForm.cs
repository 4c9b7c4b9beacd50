using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// A window with the properties of the object a cdPropertiesProvider describes. Type is the
    /// caption, cdPropertyList the line above the properties; the grid set as Grid is painted again
    /// after each change.
    /// </summary>
    public class PropertiesForm : Form
    {
        private Label fListLabel;
        private PropertyGrid fProperties;
        private NextGrid fGrid;

        public PropertiesForm(cdPropertiesProvider provider)
        {
            ClientSize = new Size(320, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            fProperties = new PropertyGrid();
            fProperties.Dock = DockStyle.Fill;
            fProperties.SelectedObject = provider;
            fProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyValueChanged);
            fListLabel = new Label();
            fListLabel.Dock = DockStyle.Top;
            fListLabel.Height = 20;
            Controls.Add(fProperties);
            Controls.Add(fListLabel);
        }

        public string cdPropertyList
        {
            get { return fListLabel.Text; }
            set { fListLabel.Text = value; }
        }

        public NextGrid Grid
        {
            get { return fGrid; }
            set { fGrid = value; }
        }

        public string Type
        {
            get { return Text; }
            set { Text = value; }
        }

        private void OnPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (fGrid != null)
                fGrid.Invalidate();
        }
    }
}
