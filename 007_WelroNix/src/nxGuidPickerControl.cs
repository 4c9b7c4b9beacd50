/*
 * Builds a drop-down panel that holds a GUID as text. Value parses the text box and writes a GUID
 * back to it, and the Create button fills in a newly generated GUID. Text that does not parse
 * reads back as Guid.Empty instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix {
	[ToolboxItem(true)]
	public class nxGuidPickerControl : nxBasePickerControl, InxGuidPickerProperties, InxBasePickerproperties {

		#region Constructor.
		// This is the default constructor
		public nxGuidPickerControl() {
			// Initialize all the components
			InitializeComponent();
			// Initialize the Picker Control
			DoInitPickerControl();
		}

		// This is the constructor that actually gets called
		public nxGuidPickerControl(Control Owner, Control[] ExtraControls) : this() {
			// Initialize the Base Member Variables
			DoInitBaseControl(Owner, ExtraControls);
			// Now show the control
			BringToFront();
			Refresh();
		}
		#endregion

		#region Public Properties
		[System.ComponentModel.Category("WelroNix")]
		public Guid Value {
			get {
				try {
					// Trim drops surrounding spaces. The Guid constructor accepts both the braced
					// and the plain hyphenated forms.
					return new Guid(this.textBox1.Text.Trim());
				}
				catch
				{
					return new Guid();
				}
			}
			set {
				// ToString writes the hyphenated form without braces, unlike the braced default
				// text. Both forms parse in the getter.
				this.textBox1.Text = value.ToString();
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Assigning Value rewrites the text box with the new GUID.
		/// </summary>
		private void button1_Click(object sender, EventArgs e) {

			// Create the new Guid
			Value = Guid.NewGuid();
		}

		private void textBox1_TextChanged(object sender, EventArgs e) {
		}
		#endregion

		#region Picker Control Methods
		private void DoInitPickerControl() {
			// Init the control with some values
			this.textBox1.Text = new Guid().ToString();
		}
		#endregion


		#region Windows Generated Code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;

		#region InitializeComponent

		/// <summary>
		/// Method used by the designer
		/// </summary>
		private void InitializeComponent() {
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AllowDrop = true;
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			// 
			// textBox1
			// 
			this.textBox1.AllowDrop = true;
			this.textBox1.Location = new System.Drawing.Point(1, 2);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(223, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "{00000000-0000-0000-0000-000000000000}";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// button1
			// 
			this.button1.AllowDrop = true;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(227, 1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(76, 22);
			this.button1.TabIndex = 0;
			this.button1.Text = "&Create";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// nxGuidPickerControl
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Name = "nxGuidPickerControl";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
