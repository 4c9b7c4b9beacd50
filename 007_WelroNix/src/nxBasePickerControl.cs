/*
 * A base for drop-down pickers: a borderless popup window that is shown at a given point, holds a
 * value, and reports value changes and closing through its own events. Popup runs the
 * OnBeforePopup hook, places and shows the window, then runs OnPopup, so subclasses can size
 * themselves before they appear and react once they are visible. Hiding through InxPickerControl
 * returns the focus to the owning control given to DoInitBaseControl. Subclasses raise
 * ValueChanged with DoValueChanged and Close with DoClose, and set DialogResult and
 * ReasonOfClosing from within the assembly.
 */
namespace WelroNix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using WelroNix;
	using WelroNix.SkinEngine;


	[ToolboxItem(false)]
	public class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
	{
		/// <summary>
		/// Set with the owner through DoInitBaseControl, and null until then.
		/// </summary>
		protected Control[] FExtraControls = null;
		protected Control FOwningPicker = null;

		public nxBasePickerControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Does not call InitializeComponent, so only the owner, the extra controls and the
		/// ResizeRedraw style are set.
		/// </summary>
		public nxBasePickerControl(Control Owner, Control[] ExtraControls)
		{
			DoInitBaseControl(Owner, ExtraControls);
		}


		[Category("WelroNix")]
		public event EventHandler Close
		{
			add { OnCloseIntertal += value; }
			remove { OnCloseIntertal -= value; }
		}

		[Category("WelroNix")]
		public event EventHandler ValueChanged
		{
			add { OnValueChangedIntertal += value; }
			remove { OnValueChangedIntertal -= value; }
		}

		/// <summary>
		/// Backing delegates for Close and ValueChanged, null while no handler is attached.
		/// </summary>
		EventHandler OnCloseIntertal;
		EventHandler OnValueChangedIntertal;

		#region Properties

		DialogResult dialogResult;

		[DefaultValue(DialogResult.None)]
		[Category("WelroNix")]
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			internal set { dialogResult = value; }
		}

		[Category("WelroNix")]
		public bool IsDesignTime
		{
			get 
			{ 
				return DesignMode; 
			}
		}

		[DefaultValue(false)]
		[Category("WelroNix")]
		public bool Multiline
		{
			get
			{
				// Always false, and the setter ignores what is assigned.
				return false;
			}
			set
			{
			}
		}

		object pickerValue;

		[Category("WelroNix")]
		public virtual object Value
		{
			get { return pickerValue; }
			set { pickerValue = value; }
		}

		nxClosingReason closingReason = nxClosingReason.None;
		internal nxClosingReason ReasonOfClosing
		{
			get
			{
				return closingReason;
			}

			set
			{
				closingReason = value;
			}
		}

		bool OnTrigger = false;
		internal bool Trigger
		{
			get
			{
				return OnTrigger;
			}

			set
			{
				OnTrigger = value;
			}
		}

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				// Turn on WS_EX_TOOLWINDOW style bit
				// Turn on the WS_EX_NOACTIVATE style bit
				CreateParams cp = base.CreateParams;
				// Style is assigned rather than OR-ed, so the base child-window bits are dropped
				// and the control becomes a popup window. The extended bits keep it off the
				// taskbar and stop it taking activation when it is clicked.
				cp.Style = WS.POPUP;
				cp.ExStyle |= WS_EX.TOOLWINDOW | WS_EX.NOACTIVATE;
				return cp;
			}
		}


		protected Rectangle ScreenBounds
		{
			get
			{
				// The working area leaves out the taskbar, on the monitor that holds most of the
				// control.
				System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromControl(this);
				Rectangle screenBounds = screen.WorkingArea;
				return screenBounds;
			}
		}


		#endregion


		#region IPickerControl Interface Implemintation


		void InxPickerControl.Hide()
		{
			DoHide();	// ' Hide Pop up .
		}



		Control InxPickerControl.Parent
		{
			get
			{
				return base.Parent;
			}
			set
			{
				// Skips the assignment when this parent is already set, so the control is not
				// reparented needlessly.
				if (value != base.Parent)
				{
					base.Parent = value;
				}
			}
		}

		public void Popup(Point location)
		{
			OnBeforePopup();

			Location = location;

			this.Show();

			OnPopup();
		}


		#endregion

		#region Methods

		internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
		{
			FOwningPicker = Owner;

			//*** ' Initialize ExtraControls
			FExtraControls = ExtraControls;

			SetStyle(ControlStyles.ResizeRedraw, true);
		}


		protected void AdjustClientRect(ref RECT rcClient)
		{
		}

		protected void DoClose()
		{
			OnClose(EventArgs.Empty);
		}

		protected void DoValueChanged()
		{
			// A null delegate fails the is test, so nothing is raised while there are no handlers.
			if (OnValueChangedIntertal is EventHandler)
			{
				OnValueChangedIntertal(this, EventArgs.Empty);
			}
		}

		protected virtual void OnBeforePopup()
		{
		}

		protected void OnClose(EventArgs e)
		{
			if (OnCloseIntertal is EventHandler)
			{
				OnCloseIntertal(this, e);
			}
		}


		protected void OnNCPaint(ref Message msg, bool active)
		{
			DefWndProc(ref msg);
		}

		protected virtual void OnPopup()
		{
			//*** do nothing .
		}

		protected override void WndProc(ref Message msg)
		{
			base.WndProc(ref msg);
		}

		#endregion

		#region Private
		private void DoAttachPreviewKeyDown(Control c)
		{
			c.PreviewKeyDown += new PreviewKeyDownEventHandler(DoPreviewKeyDown);
		}

		private void DoDeAttachPreviewKeyDown(Control c)
		{
			// A new delegate for the same method and instance compares equal, so this removes the
			// handler that DoAttachPreviewKeyDown added.
			c.PreviewKeyDown -= new PreviewKeyDownEventHandler(DoPreviewKeyDown);
		}

		private void DoHide()
		{
			this.Hide();
			FOwningPicker.Focus();
		}

		private void DoPreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
		{
			if (sender is Control)
			{
				// Marks the key, arrows and Tab included, as input for the control, so it is not
				// used for dialog navigation.
				e.IsInputKey = true;
			}
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// nxBasePickerControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "nxBasePickerControl";
			this.ResumeLayout(false);
		}
		#endregion

	}




}
