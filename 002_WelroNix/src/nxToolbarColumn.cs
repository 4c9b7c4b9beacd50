/*
 * Defines a user column that owns a collection of tool buttons and an ImageList. The constructor
 * builds the button collection from the column's View cast to InxToolbar. The get-only Buttons
 * property, both ImageList accessors, CreateView and the XML attribute and element read and write
 * pairs then pass the column as self to numbered handlers.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// Toolbar Column Class
	/// </summary>
	[Description("Toolbar Column")]
	public partial class nxToolbarColumn : nxUserColumn {
		public nxToolbarColumn() {
			// View is read after the nxUserColumn constructor has run. The as cast yields null
			// when View is null or is not an InxToolbar, and the collection is then built with
			// null. An nxToolbarColumnView implements InxToolbar, so a view of that type passes
			// through.
			FButtons = new nxToolButtonCollection(View as InxToolbar);
		}

		/// <summary>
		/// FButtons is assigned once in the constructor, and Buttons exposes no setter to replace
		/// it.
		/// </summary>
		private nxToolButtonCollection FButtons;
		public nxToolButtonCollection Buttons {

		    get { 
                    try {
			            return ((nxToolbarColumn.ButtonsGetter)(object)WelroNix.Module.Invoke.Invoke(1774)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		private ImageList FImageList;
		/// <summary>
		/// Both accessors of ImageList are forwarded; FImageList has no initializer, so it starts
		/// null.
		/// </summary>
		public ImageList ImageList {

		    get { 
                    try {
			            return ((nxToolbarColumn.ImageListGetter)(object)WelroNix.Module.Invoke.Invoke(1775)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxToolbarColumn.ImageListSetter)(object)WelroNix.Module.Invoke.Invoke(1776)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// CreateView returns the view through the InxColumnInteractive-free InxColumnView type, so
		/// callers needing toolbar members must cast it.
		/// </summary>
		public override InxColumnView CreateView() {
            try {
                return((nxToolbarColumn.CreateViewHandler)(object)WelroNix.Module.Invoke.Invoke(1777)).Invoke(this);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsAttribute(XmlReader reader) {
            try {
                ((nxToolbarColumn.ReadXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1778)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsElement(XmlReader reader) {
            try {
                ((nxToolbarColumn.ReadXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1779)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsAttribute(XmlWriter writer) {
            try {
                ((nxToolbarColumn.WriteXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1780)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsElement(XmlWriter writer) {
            try {
                ((nxToolbarColumn.WriteXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1781)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Each delegate takes the column as self first, then the overridden member's parameters.
		/// </summary>
		private delegate InxColumnView CreateViewHandler(nxToolbarColumn self);
		private delegate void ReadXmlAsAttributeHandler(nxToolbarColumn self, XmlReader reader);
		private delegate void ReadXmlAsElementHandler(nxToolbarColumn self, XmlReader reader);
		private delegate void WriteXmlAsAttributeHandler(nxToolbarColumn self, XmlWriter writer);
		private delegate void WriteXmlAsElementHandler(nxToolbarColumn self, XmlWriter writer);
		private delegate nxToolButtonCollection ButtonsGetter(nxToolbarColumn self);
		private delegate ImageList ImageListGetter(nxToolbarColumn self);
		private delegate void ImageListSetter(nxToolbarColumn self, ImageList value);
	}
}
