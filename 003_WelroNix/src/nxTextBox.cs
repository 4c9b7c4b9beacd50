/*
 * A TextBox that can serve as an in-place editor. It implements InxInplaceEdit explicitly by
 * forwarding each member to the TextBox's own event, property or method. It also adds an
 * InplaceEdit mode that hides the border, an EditValue that reads and writes the text, and
 * StartEdit to begin an edit from a typed key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(nxTextBox), "Resources.Icons.nxTextBox.bmp")]
    public class nxTextBox : TextBox, InxInplaceEdit
	{
		/// <summary>
		/// The explicit members below are reached only through an InxInplaceEdit reference. Each
		/// catch only rethrows with throw;, so exceptions reach the caller with their stack
		/// unchanged.
		/// </summary>
		event KeyEventHandler InxInplaceEdit.KeyDown {
			add {
				try {
					
                    this.KeyDown += value;
				} catch {
					throw;
				}
			}
			remove {
				try {
					this.KeyDown -= value;
				} catch {
					throw;
				}
			}
		}
		event KeyPressEventHandler InxInplaceEdit.KeyPress {
			add {
				try {
					
                    this.KeyPress += value;
				} catch {
					throw;
				}
			}
			remove {
				try {
					this.KeyPress -= value;
				} catch {
					throw;
				}
			}
		}
		event EventHandler InxInplaceEdit.TextChanged {
			add {
				try {
					
                    this.TextChanged += value;
				} catch {
					throw;
				}
			}
			remove {
				try {
					this.TextChanged -= value;
				} catch {
					throw;
				}
			}
		}
		Rectangle InxInplaceEdit.ClientRectangle {
			get {
				try {
					return this.ClientRectangle;
				} catch {
					throw;
				}
			}
		}
		Size InxInplaceEdit.ClientSize {
			get {
				try {
					return this.ClientSize;
				} catch {
					throw;
				}
			}
			set {
				try {
					
                    this.ClientSize = value;
				} catch {
					throw;
				}
			}
		}
		int InxInplaceEdit.Height {
			get {
				try {
					return this.Height;
				} catch {
					throw;
				}
			}
			set {
				try {
					
                    this.Height = value;
				} catch {
					throw;
				}
			}
		}
		Control InxInplaceEdit.Parent {
			get {
				try {
					return this.Parent;
				} catch {
					throw;
				}
			}
			set {
				try {
					
                    this.Parent = value;
				} catch {
					throw;
				}
			}
		}
		bool InxInplaceEdit.Visible {
			get {
				try {
					return this.Visible;
				} catch {
					throw;
				}
			}
			set {
				try {
					
                    this.Visible = value;
				} catch {
					throw;
				}
			}
		}
		int InxInplaceEdit.Width {
			get {
				try {
					return this.Width;
				} catch {
					throw;
				}
			}
			set {
				try {
					
                    this.Width = value;
				} catch {
					throw;
				}
			}
		}
		bool InxInplaceEdit.Focus() {
			try {
				return this.Focus();
			} catch {
				throw;
			}
		}
		void InxInplaceEdit.SelectAll() {
			try {
				
                this.SelectAll();
			} catch {
				throw;
			}
		}
		void InxInplaceEdit.SetBounds(int f, int g, int h, int i) {
			try {
				
                this.SetBounds(f, g, h, i);
			} catch {
				throw;
			}
		}

		/// <summary>
		/// The interface exposes Bounds as write-only; reading goes through the class's own Bounds.
		/// </summary>
		Rectangle InxInplaceEdit.Bounds {
			set {
				try {
					
                    this.Bounds = value;
				} catch {
					throw;
				}
			}
		}
        bool fInplaceEdit = false;
        /// <summary>
        /// Holds the border style saved when in-place mode is switched on and restored when it is
        /// switched off. Fixed3D is used if the mode is switched off without ever having been on.
        /// </summary>
        BorderStyle fOldBorderStyle = BorderStyle.Fixed3D;

        public nxTextBox()
        {
        }

        [Browsable(false)]        
        public virtual object EditValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Null becomes an empty string; anything else goes through ToString and is
                // trimmed. Setting 42 or " 42 " both read back as the string "42".
                Text = value == null ? string.Empty : value.ToString().Trim();
            }
        }

        [Browsable(false)]
        public bool InplaceEdit
        {
            get { return fInplaceEdit; }
            set 
            {
                fInplaceEdit = value;
                if (value)
                {
                    BorderStyle bn = BorderStyle.None;
                    fOldBorderStyle = BorderStyle;
                    SetStyle(ControlStyles.FixedWidth,false);
                    BorderStyle = bn;
                    MinimumSize = new Size(69,21);
                    
                }
                else
                {
                    BorderStyle = fOldBorderStyle;
                }
            }
        }

        public virtual void AssignEditing()
        {
        }

        public void MoveToLast()
        {
            // Puts the caret after the last character with nothing selected.
            Select(TextLength, 0);
        }

        public void StartEdit(char key)
        {
            // Replaces any existing text with the typed key, so StartEdit('7') leaves Text "7"
            // with the caret at position 1.
            Text = key.ToString();
            MoveToLast();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

    }
}
