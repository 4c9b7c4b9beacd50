/*
 * Defines a toolbar button as a class with no declared base, holding ImageIndex, Text and Width,
 * with a public Changed delegate and a protected OnChanged notifier. Every accessor and OnChanged
 * passes the button as self to a numbered handler. The class body holds only the backing fields
 * and their initial values.
 */
using System;
using System.ComponentModel;


namespace WelroNix {
	/// <summary>
	/// ToolBar Button Class
	/// </summary>
	public partial class nxToolButton {
		/// <summary>
		/// Changed is a public delegate field, not an event. Any holder can invoke it directly, and
		/// assigning it with = replaces every earlier subscriber instead of adding one.
		/// </summary>
		public EventHandler Changed;
        /// <summary>
        /// The initial -1 matches [DefaultValue(-1)] on ImageIndex. The designer compares a
        /// property's value with that attribute to decide whether to serialize it, so the two must
        /// change together.
        /// </summary>
        private int FImageIndex = -1;
		[DefaultValue(-1)]
		public int ImageIndex {

		    get { 
                    try {
			            return ((nxToolButton.ImageIndexGetter)(object)WelroNix.Module.Invoke.Invoke(1797)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxToolButton.ImageIndexSetter)(object)WelroNix.Module.Invoke.Invoke(1798)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// FText has no initializer, so it starts null, and Text carries no DefaultValue attribute.
		/// </summary>
		private string FText;
		public string Text {

		    get { 
                    try {
			            return ((nxToolButton.TextGetter)(object)WelroNix.Module.Invoke.Invoke(1799)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxToolButton.TextSetter)(object)WelroNix.Module.Invoke.Invoke(1800)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

        /// <summary>
        /// The initial 0 matches [DefaultValue(0)] on Width, the same pairing as ImageIndex.
        /// </summary>
        private int FWidth = 0;
		[DefaultValue(0)]
		public int Width {

		    get { 
                    try {
			            return ((nxToolButton.WidthGetter)(object)WelroNix.Module.Invoke.Invoke(1801)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxToolButton.WidthSetter)(object)WelroNix.Module.Invoke.Invoke(1802)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

        /// <summary>
        /// OnChanged is protected, so only this class and its subclasses can raise the
        /// notification.
        /// </summary>
        protected void OnChanged() {
            try{
                ((nxToolButton.ChangedHandler)(object)WelroNix.Module.Invoke.Invoke(1803)).Invoke(this);
            } catch {
                throw;
            }
        }

		private delegate void ChangedHandler(nxToolButton self);
		private delegate int ImageIndexGetter(nxToolButton self);
		private delegate string TextGetter(nxToolButton self);
		private delegate int WidthGetter(nxToolButton self);
		private delegate void ImageIndexSetter(nxToolButton self, int value);
		private delegate void TextSetter(nxToolButton self, string value);
		private delegate void WidthSetter(nxToolButton self, int value);
	}
}
