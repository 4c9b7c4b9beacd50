/*
 * Base button for picker side buttons. It keeps an nxButtonState that its mouse overrides update.
 * It exposes Click, MouseDown, Parent, Visible, Width and SetBounds through explicit InxSideButton
 * members that forward to Control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix
{
	[ToolboxItem(false)]
	public class nxUserSideButton : Control, InxSideButton
	{

		/// <summary>
		/// The State setter only stores the value and does not repaint; subclasses read it in
		/// OnPaint.
		/// </summary>
		private nxButtonState FState;
		// Methods
		public nxUserSideButton()
		{
		}

		// Properties
		public nxButtonState State
		{
			get
			{
				return this.FState;
			}
			set
			{
				this.FState = value;
			}
		}

		// Events
		event EventHandler InxSideButton.Click
		{
			add
			{
				base.Click += value;
			}

			remove
			{
				base.Click -= value;
			}
		}

		event MouseEventHandler InxSideButton.MouseDown
		{
			add
			{
				base.MouseDown += value;
			}

			remove
			{
				base.MouseDown -= value;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// State becomes Pushed before base raises MouseDown, so handlers already see the new
			// state.
			this.State = nxButtonState.Pushed;
			base.OnMouseDown(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Base is not called here, so subscribers to MouseLeave are not notified.
			this.State = nxButtonState.Inactive;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Base is not called here either, so MouseUp subscribers are not notified.
			this.State = nxButtonState.Normal;
		}

		Control InxSideButton.Parent
		{
			get
			{
				return base.Parent;
			}
			set
			{
				base.Parent = value;
			}
		}

		bool InxSideButton.Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}

		int InxSideButton.Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		void InxSideButton.SetBounds(int x, int y, int width, int height)
		{
			base.SetBounds(x, y, width, height);
		}
	}
}
