/*
 * Defines a user column configured by Button, CycleImages and an ImageList, whose cell data is
 * supplied through the OnCellData event and DoCellData. Every property accessor, the event's add
 * and remove accessors, and each override hand the column as self to a numbered handler. The class
 * body itself keeps only fields and constructors. Virtual is overridden as a get-only property
 * hidden from the property grid. GetColumnValue, CreateView and the XML read and write pairs
 * replace the nxUserColumn versions without calling them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// Icon Column Class
	/// </summary>
	[Description("Icon Column")]
	public partial class nxIconColumn : nxUserColumn, InxIconColumn {
		private ImageList FImageList;
		/// <summary>
		/// This constructor calls the nxUserColumn constructor explicitly, then sets the inherited
		/// FDefaultValue to 0. A new icon column therefore starts with 0 there, whatever the base
		/// assigned.
		/// </summary>
		public nxIconColumn()
			: base() {
			FDefaultValue = 0;
		}

		/// <summary>
		/// Runs the parameterless constructor first, so FDefaultValue is already 0 when the header
		/// text is stored.
		/// </summary>
		public nxIconColumn(string headerText)
			: this() {
			Header.Text = headerText;
		}

		/// <summary>
		/// FButton starts false, matching [DefaultValue(false)] on Button. The Windows Forms
		/// designer compares a property's value with that attribute to decide whether to serialize
		/// it and whether Reset applies, so the two must change together.
		/// </summary>
		private bool FButton = false;
		[DefaultValue(false)]
		public bool Button {

		    get { 
                    try {
			            return ((nxIconColumn.ButtonGetter)(object)WelroNix.Module.Invoke.Invoke(1732)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxIconColumn.ButtonSetter)(object)WelroNix.Module.Invoke.Invoke(1733)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// The same pairing applies here: the false initializer and the DefaultValue attribute on
		/// CycleImages must agree.
		/// </summary>
		private bool FCycleImages = false;
		[DefaultValue(false)]
		public bool CycleImages {

		    get { 
                    try {
			            return ((nxIconColumn.CycleImagesGetter)(object)WelroNix.Module.Invoke.Invoke(1734)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxIconColumn.CycleImagesSetter)(object)WelroNix.Module.Invoke.Invoke(1735)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// Both accessors of ImageList are forwarded, and a null assignment reaches the setter's
		/// handler unchanged.
		/// </summary>
		public ImageList ImageList {

		    get { 
                    try {
			            return ((nxIconColumn.ImageListGetter)(object)WelroNix.Module.Invoke.Invoke(1736)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }

            set { 
                    try { 
                        ((nxIconColumn.ImageListSetter)(object)WelroNix.Module.Invoke.Invoke(1737)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// [Browsable(false)] keeps Virtual out of the property grid. With only a getter
		/// overridden, the value cannot be changed through this class.
		/// </summary>
		[Browsable(false)]
		public override bool Virtual {

		    get { 
                    try {
			            return ((nxIconColumn.VirtualGetter)(object)WelroNix.Module.Invoke.Invoke(1738)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// Handlers of this type return object. When several are combined, invoking the combined
		/// delegate yields only the last handler's return value, so one subscriber is the
		/// predictable case.
		/// </summary>
		public delegate object nxCellDataEvent(object sender, InxCell cell);
		[Category("WelroNix")]
		public event nxCellDataEvent OnCellData {
		    add { 
                    try { 
                        ((nxIconColumn.CellDataAdder)(object)WelroNix.Module.Invoke.Invoke(1739)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }

            remove { 
                    try { 
                        ((nxIconColumn.CellDataRemover)(object)WelroNix.Module.Invoke.Invoke(1740)).Invoke(this, value); 
                    } catch {
                        throw;
                    }
                }
        }

        /// <summary>
        /// FOnCellData is private and has the event's delegate type, so outside code can reach it
        /// only through the OnCellData accessors.
        /// </summary>
        private nxCellDataEvent FOnCellData;
		/// <summary>
		/// DoCellData is the public way to get a cell's data. It returns object, so callers cast
		/// the result themselves.
		/// </summary>
		public object DoCellData(InxCell cell) {
            try {
                return((nxIconColumn.DoCellDataHandler)(object)WelroNix.Module.Invoke.Invoke(1741)).Invoke(this, cell);
            } catch {
                throw;
            }
        }

		public override InxColumnView CreateView() {
            try {
                return((nxIconColumn.CreateViewHandler)(object)WelroNix.Module.Invoke.Invoke(1742)).Invoke(this);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// GetColumnValue receives the whole cell, the same parameter type the OnCellData delegate
		/// takes, rather than a stored value.
		/// </summary>
		public override object GetColumnValue(InxCell cell) {
            try {
                return((nxIconColumn.ColumnValueGetter)(object)WelroNix.Module.Invoke.Invoke(1743)).Invoke(this, cell);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsAttribute(XmlReader reader) {
            try {
                ((nxIconColumn.ReadXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1744)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsElement(XmlReader reader) {
            try {
                ((nxIconColumn.ReadXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1745)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsAttribute(XmlWriter writer) {
            try {
                ((nxIconColumn.WriteXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1746)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsElement(XmlWriter writer) {
            try {
                ((nxIconColumn.WriteXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1747)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Only each delegate's signature matters, not the order in which the delegates are
		/// declared.
		/// </summary>
		private delegate InxColumnView CreateViewHandler(nxIconColumn self);
		private delegate object DoCellDataHandler(nxIconColumn self, InxCell cell);
		private delegate object ColumnValueGetter(nxIconColumn self, InxCell cell);
		private delegate void ReadXmlAsAttributeHandler(nxIconColumn self, XmlReader reader);
		private delegate void ReadXmlAsElementHandler(nxIconColumn self, XmlReader reader);
		private delegate void WriteXmlAsAttributeHandler(nxIconColumn self, XmlWriter writer);
		private delegate void WriteXmlAsElementHandler(nxIconColumn self, XmlWriter writer);
		private delegate void CellDataAdder(nxIconColumn self, nxCellDataEvent value);
		private delegate bool ButtonGetter(nxIconColumn self);
		private delegate bool CycleImagesGetter(nxIconColumn self);
		private delegate ImageList ImageListGetter(nxIconColumn self);
		private delegate bool VirtualGetter(nxIconColumn self);
		private delegate void CellDataRemover(nxIconColumn self, nxCellDataEvent value);
		private delegate void ButtonSetter(nxIconColumn self, bool value);
		private delegate void CycleImagesSetter(nxIconColumn self, bool value);
		private delegate void ImageListSetter(nxIconColumn self, ImageList value);
	}
}
