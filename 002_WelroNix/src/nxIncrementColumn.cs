/*
 * Defines a text column whose Description attribute says it shows the row number. ColumnStyle,
 * IsPaintInsert and Virtual are get-only overrides. Value retrieval, display text, view creation
 * and the XML attribute and element read and write pairs are also overridden. Each one passes the
 * column as self to a numbered handler, and none calls its nxTextColumn counterpart.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// Increment Column
	/// </summary>
	[Description("Column showing row number")]
	public partial class nxIncrementColumn : nxTextColumn {
		/// <summary>
		/// The parameterless constructor is empty, so construction rests on nxTextColumn's
		/// parameterless constructor.
		/// </summary>
		public nxIncrementColumn() {
		}

		/// <summary>
		/// This constructor does not chain to this(). The base parameterless constructor still runs
		/// implicitly, and because the parameterless constructor here is empty, the outcome is the
		/// same apart from the header text.
		/// </summary>
		public nxIncrementColumn(string header) {
			Header.Text = header;
		}

		public override nxColumnStyle ColumnStyle {

		    get { 
                    try {
			            return ((nxIncrementColumn.ColumnStyleGetter)(object)WelroNix.Module.Invoke.Invoke(1760)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// IsPaintInsert is get-only, so this column type fixes the value instead of letting
		/// callers set it.
		/// </summary>
		public override bool IsPaintInsert {

		    get { 
                    try {
			            return ((nxIncrementColumn.IsPaintInsertGetter)(object)WelroNix.Module.Invoke.Invoke(1761)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		/// <summary>
		/// Virtual is hidden from the property grid and has no setter override, the same
		/// arrangement the icon column uses.
		/// </summary>
		[Browsable(false)]
		public override bool Virtual {

		    get { 
                    try {
			            return ((nxIncrementColumn.VirtualGetter)(object)WelroNix.Module.Invoke.Invoke(1762)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		public override InxColumnView CreateView() {
            try {
                return((nxIncrementColumn.CreateViewHandler)(object)WelroNix.Module.Invoke.Invoke(1763)).Invoke(this);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// GetColumnValue receives the cell rather than a stored value and returns object.
		/// </summary>
		public override object GetColumnValue(InxCell cell) {
            try {
                return((nxIncrementColumn.ColumnValueGetter)(object)WelroNix.Module.Invoke.Invoke(1764)).Invoke(this, cell);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// GetDisplayText receives value exactly as given, including null, and formatting is left
		/// to the handler.
		/// </summary>
		public override string GetDisplayText(object value) {
            try {
                return((nxIncrementColumn.DisplayTextGetter)(object)WelroNix.Module.Invoke.Invoke(1765)).Invoke(this, value);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsAttribute(XmlReader reader) {
            try {
                ((nxIncrementColumn.ReadXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1766)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsElement(XmlReader reader) {
            try {
                ((nxIncrementColumn.ReadXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1767)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsAttribute(XmlWriter writer) {
            try {
                ((nxIncrementColumn.WriteXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1768)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsElement(XmlWriter writer) {
            try {
                ((nxIncrementColumn.WriteXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1769)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// The delegates mirror each overridden member's parameters after self; the return types
		/// must stay InxColumnView, object, string and bool as listed.
		/// </summary>
		private delegate InxColumnView CreateViewHandler(nxIncrementColumn self);
		private delegate object ColumnValueGetter(nxIncrementColumn self, InxCell cell);
		private delegate string DisplayTextGetter(nxIncrementColumn self, object value);
		private delegate void ReadXmlAsAttributeHandler(nxIncrementColumn self, XmlReader reader);
		private delegate void ReadXmlAsElementHandler(nxIncrementColumn self, XmlReader reader);
		private delegate void WriteXmlAsAttributeHandler(nxIncrementColumn self, XmlWriter writer);
		private delegate void WriteXmlAsElementHandler(nxIncrementColumn self, XmlWriter writer);
		private delegate nxColumnStyle ColumnStyleGetter(nxIncrementColumn self);
		private delegate bool IsPaintInsertGetter(nxIncrementColumn self);
		private delegate bool VirtualGetter(nxIncrementColumn self);
	}
}
