/*
 * A TextBox that implements InxInplaceEdit by forwarding the interface's events, size and position
 * members, focus and selection calls to the TextBox base, so it can act as an in-place editor.
 * Turning on InplaceEdit removes the border and saves the old style; turning it off restores that
 * style. StartEdit replaces the text with the typed key and puts the caret after it. Escape is
 * taken as an input key and marked handled, so the box consumes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelroNix
{
	/// <summary>
	/// Summary description for nxTextBox.
	/// </summary>
	[ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp"), ToolboxItem(true)]
	public class nxTextBox : TextBox, InxInplaceEdit
	{
		private bool fInplaceEdit = false;
		/// <summary>
		/// The border style saved when in-place editing starts; it is restored when editing ends.
		/// </summary>
		private BorderStyle fOldBorderStyle = BorderStyle.Fixed3D;
		
		/// <summary>
		/// The explicit interface events pass add and remove through to the TextBox's own events,
		/// so interface subscribers get the ordinary notifications.
		/// </summary>
		event KeyEventHandler InxInplaceEdit.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}
		event KeyPressEventHandler InxInplaceEdit.KeyPress
		{
			add { base.KeyPress += value; }
			remove { base.KeyPress -= value; }
		}
		event EventHandler InxInplaceEdit.TextChanged
		{
			add { base.TextChanged += value; }
			remove { base.TextChanged -= value; }
		}
		Rectangle InxInplaceEdit.Bounds
		{set{base.Bounds = value;}}
		Rectangle InxInplaceEdit.ClientRectangle
		{get{return base.ClientRectangle;}}
		Size InxInplaceEdit.ClientSize
		{get{return base.ClientSize;}
			set{base.ClientSize = value;}}
		int InxInplaceEdit.Height
		{get{return base.Height;}
			set{base.Height=value;}}
		Control InxInplaceEdit.Parent
		{get{
			 return base.Parent;}
			set { 
				  base.Parent = value;}}
		bool InxInplaceEdit.Visible
		{get { return base.Visible; }
			set { base.Visible = value; }}
		int InxInplaceEdit.Width
		{get { return base.Width; }
			set { base.Width = value; }
		}
		bool InxInplaceEdit.Focus()
		{
			return base.Focus();
		}
		void InxInplaceEdit.SelectAll()
		{
			try
			{
				base.SelectAll();
			}
			catch
			{
				throw;
			}
		}

		void InxInplaceEdit.SetBounds(int x, int y, int w, int h)
		{
			try
			{
				base.SetBounds(x,y,w,h);
			}
			catch
			{
				throw;
			}
		}


		[Browsable(false)]
		public virtual object EditValue
		{
			get { return Text; }
			// The cast means a value that is not a string throws InvalidCastException.
			set { Text = (string)value; }
		}
		[Browsable(false)]
		public bool InplaceEdit
		{
			get { return fInplaceEdit; }
			set
			{
				// Changes are acted on only when the value differs. Without this check, setting
				// true twice would save None over the real border style.
				if (fInplaceEdit != value)
				{
					fInplaceEdit = value;
					if (value)
					{
						fOldBorderStyle = BorderStyle;
						BorderStyle = BorderStyle.None;
					}
					else BorderStyle = fOldBorderStyle;
				}
			}
		}
		public virtual void AssignEditing()
		{
		}
		public void MoveToLast()
		{
			try
			{
				// Putting SelectionStart at the text length moves the caret after the last
				// character; for "ab" it becomes 2.
				SelectionStart = Text.Length;
			}
			catch
			{
				throw;
			}
		}

		public void StartEdit(char key)
		{
			nxTextBox local = this;
			// Adding "" turns the char into a one-character string, so '7' becomes "7" and
			// replaces any earlier text.
			local.Text = key + "";
			local.MoveToLast();
		}
		protected override bool IsInputKey(Keys keyData)
		{
			// Returning true makes Escape reach OnKeyDown as an ordinary key instead of being
			// processed as a dialog key by the form.
			if (keyData == Keys.Escape)
				return true;
			return base.IsInputKey (keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				e.Handled = true;
			base.OnKeyDown (e);
		}
	}
}
