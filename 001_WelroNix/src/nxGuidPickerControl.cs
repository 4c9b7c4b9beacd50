/*
 * Drop-down editor for a Guid: a text box holding its string form and a button that fills it with
 * a new Guid. Value parses the text on each read, and the whole control turns tomato-coloured
 * while the text is not a valid Guid. Enter and Escape close the drop-down through
 * ProcessDialogKey.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace WelroNix
{
    /// <summary>
    /// nxGuidPickerControl type
    /// </summary>
    /// <seealso cref="WelroNix.nxBasePickerControl" />
    /// <seealso cref="WelroNix.InxGuidPickerProperties" />
    [ToolboxItem(true)]
    public class nxGuidPickerControl : nxBasePickerControl, InxGuidPickerProperties
    {
        #region Members

        private Button button1;
        private TextBox textBox1;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="nxGuidPickerControl"/> class.
        /// </summary>
        public nxGuidPickerControl() { InitializeComponent(); DoInitPickerControl(); }

        /// <summary>
        /// Initializes a new instance of the <see cref="nxGuidPickerControl"/> class.
        /// </summary>
        /// <param name="Owner">The owner.</param>
        /// <param name="ExtraControls">The extra controls.</param>
        public nxGuidPickerControl(Control Owner, Control[] ExtraControls) : this() { DoInitBaseControl(Owner, ExtraControls); this.BringToFront(); this.Refresh(); }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [Category("WelroNix")]
        public Guid Value {
            // Text that is not a Guid, empty text included, reads as Guid.Empty rather than
            // throwing.
            get { try { return new System.Guid(textBox1.Text); } catch { return new System.Guid(); } }
            set { textBox1.Text = value.ToString(); } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the text to a newly generated Guid.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) { textBox1.Text = System.Guid.NewGuid().ToString(); }

        /// <summary>
        /// The anchors let the box stretch and keep the button at the right edge when the width
        /// changes.
        /// </summary>
        private void DoInitPickerControl()
        {
            ClientSize = new System.Drawing.Size(304, 24);
            textBox1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            button1.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.textBox1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBox1.BorderStyle = BorderStyle.FixedSingle;
            this.textBox1.Name = "textBox1";
            this.textBox1.Location = new System.Drawing.Point(8, 4);
            this.textBox1.Size = new System.Drawing.Size(272, 16);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            this.textBox1.TextChanged += textBox1_TextChanged;
            this.button1.AutoSize = true;
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.button1.ForeColor = System.Drawing.Color.Navy;
            this.button1.Name = "button1";
            this.button1.Location = new System.Drawing.Point(280, 3);
            this.button1.Size = new System.Drawing.Size(20, 21);
            this.button1.TabIndex = 1;
            this.button1.TabStop = false;
            this.button1.Text = "You";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += button1_Click;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(304, 24);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.DockPadding.All = 0;
            this.DockPadding.Bottom = 0;
            this.DockPadding.Left = 0;
            this.DockPadding.Right = 0;
            this.DockPadding.Top = 0;
            this.Name = "nxGuidPickerControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Enter raises this control's ValueChanged and closes the drop-down; Escape closes it
        /// without. On either close the picker takes the Guid the drop-down holds.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Escape)
            {
                // OK records an Enter, Cancel an Escape.
                DialogResult = keyData == Keys.Enter ? DialogResult.OK : DialogResult.Cancel;
                if (keyData == Keys.Enter) DoValueChanged();
                DoClose();
                // Returning true keeps the key from reaching the base handler.
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The constructor serves only as a validity check; the colour set is the control's own
            // BackColor, not the box's.
            try { new Guid(textBox1.Text); BackColor = System.Drawing.SystemColors.Window; }
            catch { BackColor = System.Drawing.Color.Tomato; }
        }

        #endregion Methods
    }
}
