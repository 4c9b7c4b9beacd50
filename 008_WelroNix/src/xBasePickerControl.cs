using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
	/// <summary>
	/// Must be implemented by any control to be friendly to <see cref="nxControlPicker"/>.
	/// </summary>
	internal interface InxPickerControl
	{
		/// <summary>
		/// Gets or sets the <code>Parent</code> of the control. This is need as the <code>Window.SetParent()</code> method is only called for 
		/// controls which are instances of <code>Control</code>. Thus we can not use the usual <code>Parent</code> method.
		/// </summary>
		Control Parent { get; set; }

		/// <summary>
		/// Should return <code>true</code> when the control is in design mode.
		/// </summary>
		bool IsDesignTime
		{
			get;
		}

		/// <summary>
		/// Should return the <code>Value</code> according to the controls current state. If there is no data available it should return <code>null</code>.
		/// </summary>
		object Value
		{
			get;
			set;
		}

		/// <summary>
		/// Is called by the <see cref="nxControlPicker"/> if the drop down should be hidden. This should call the inherited method.
		/// </summary>
		new void Hide();
	}

	/// <summary>
	/// Implemented by <see cref="nxBasePickerControl"/>. Provides properties available for <see cref="InxPickerControl"/>  descendants.
	/// </summary>
	internal interface InxBasePickerproperties
	{
		/// <summary>
		/// Gets or sets whether the picker control supports multi line strings.
		/// </summary>
		bool Multiline
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Base class of the controls shown in the drop down of a picker.
	/// </summary>
	[ToolboxItem(false)]
	public class nxBasePickerControl : UserControl, InxPickerControl, InxBasePickerproperties
	{
		/// <summary>
		/// Event backing fields are kept explicitly so the custom add and remove accessors can
		/// combine handlers.
		/// </summary>
		private EventHandler FClose;
		private EventHandler FValueChanged;
		private DialogResult FDialogResult;
		private object FValue;
		private nxClosingReason FReasonOfClosing;
		private bool FMultiline;
		protected Control[] FExtraControls = null;
		protected Control FOwningPicker = null;

		public nxBasePickerControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This overload does not call InitializeComponent, unlike the parameterless constructor.
		/// </summary>
		public nxBasePickerControl(Control Owner, Control[] ExtraControls)
		{
			DoInitBaseControl(Owner, ExtraControls);
		}

		[Category("WelroNix")]
		public event EventHandler Close
		{
			add
			{
				FClose += value;
			}
			remove
			{
				FClose -= value;
			}
		}

		[Category("WelroNix")]
		public event EventHandler ValueChanged
		{
			add
			{
				FValueChanged += value;
			}
			remove
			{
				FValueChanged -= value;
			}
		}

		[Category("WelroNix"), DefaultValue(System.Windows.Forms.DialogResult.None)]
		public DialogResult DialogResult
		{
			get
			{
				return FDialogResult;
			}
			// Only code in this assembly can set the result, so hosts can read it but not alter
			// it.
			internal set
			{
				FDialogResult = value;
			}
		}

		[Category("WelroNix")]
		public bool IsDesignTime
		{
			get
			{
				return DesignMode;
			}
		}

		[DefaultValue(false), Category("WelroNix")]
		public bool Multiline
		{
			get
			{
				return FMultiline;
			}
			set
			{
				FMultiline = value;
			}
		}

		[Category("WelroNix")]
		public virtual object Value
		{
			get
			{
				return FValue;
			}
			set
			{
				FValue = value;
			}
		}

		internal nxClosingReason ReasonOfClosing
		{
			get
			{
				return FReasonOfClosing;
			}
			set
			{
				FReasonOfClosing = value;
			}
		}

		/// <summary>
		/// The owner and extra controls are stored for use by derived pickers and are not
		/// validated; null is accepted.
		/// </summary>
		internal void DoInitBaseControl(Control Owner, Control[] ExtraControls)
		{
			FOwningPicker = Owner;
			FExtraControls = ExtraControls;
		}

		/// <summary>
		/// Closing only raises the Close event; hiding the drop down is left to whoever handles it.
		/// </summary>
		protected void DoClose()
		{
			OnClose(EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		protected void DoValueChanged()
		{
			if (FValueChanged != null)
			{
				FValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hook run before the drop down appears, so derived controls can size themselves; the base
		/// does nothing.
		/// </summary>
		protected virtual void OnBeforePopup()
		{
		}

		protected void OnClose(EventArgs e)
		{
			if (FClose != null)
			{
				FClose(this, e);
			}
		}

		protected virtual void OnPopup()
		{
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// nxBasePickerControl
			// 
			this.Name = "nxBasePickerControl";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Explicit implementation forwards the interface Parent to the normal Control Parent so
		/// the picker can re-parent through the interface.
		/// </summary>
		Control InxPickerControl.Parent
		{
			get
			{
				return Parent;
			}
			set
			{
				Parent = value;
			}
		}

		void InxPickerControl.Hide()
		{
			Hide();
		}
	}
}
