/*
 * Defines a text-based grid column for Guid values. Each overridden member hands the column, as
 * the self argument, to a numbered handler from WelroNix.Module.Invoke and returns whatever that
 * handler gives back. The overridden members are the style, default value, in-place editor, view
 * creation, display text, and XML reading and writing. None of these overrides calls its
 * nxTextColumn counterpart, so base behaviour survives only if a handler invokes it. The
 * constructors are the only members that act directly: they make Guid.Empty the column's empty
 * value before any caption is stored.
 */
using System;
using System.ComponentModel;
using System.Xml;


namespace WelroNix {
	/// <summary>
	/// Guid Column
	/// </summary>
	[Description("Guid Column")]
	public partial class nxGuidColumn : nxTextColumn {
		/// <summary>
		/// EmptyValue is set here so that the captioned constructor, which chains through this(),
		/// starts from the same empty value.
		/// </summary>
		public nxGuidColumn() {
			EmptyValue = Guid.Empty;
		}

		/// <summary>
		/// Chaining to this() runs the EmptyValue assignment first, and only then stores the
		/// caption in Header.Text.
		/// </summary>
		public nxGuidColumn(string headerText)
			: this() {
			Header.Text = headerText;
		}

		public override nxColumnStyle ColumnStyle {

		    get { 
                    try {
			            // This override is get-only, so the column style cannot be assigned
			            // through this property on an nxGuidColumn.
			            return ((nxGuidColumn.ColumnStyleGetter)(object)WelroNix.Module.Invoke.Invoke(1723)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		public override object DefaultValue {

		    get { 
                    try {
			            // DefaultValue is also get-only and typed object, so callers receive a
			            // boxed value and must cast it themselves.
			            return ((nxGuidColumn.DefaultValueGetter)(object)WelroNix.Module.Invoke.Invoke(1724)).Invoke(this); 
                    } catch {
                        throw;
                    }
                }
        }

		public override InxInplaceEdit CreateInplaceEdit() {
            try {
                // The catch block's bare throw rethrows the same exception object with its stack
                // trace intact, so callers see a handler's failure exactly as raised; writing
                // throw ex there would reset the trace.
                return((nxGuidColumn.CreateInplaceEditHandler)(object)WelroNix.Module.Invoke.Invoke(1725)).Invoke(this);
            } catch {
                throw;
            }
        }

		public override InxColumnView CreateView() {
            try {
                return((nxGuidColumn.CreateViewHandler)(object)WelroNix.Module.Invoke.Invoke(1726)).Invoke(this);
            } catch {
                throw;
            }
        }

		public override string GetDisplayText(object value) {
            try {
                // value is passed through as received, including null or a value that is not a
                // Guid; turning it into text is left entirely to the handler.
                return((nxGuidColumn.DisplayTextGetter)(object)WelroNix.Module.Invoke.Invoke(1727)).Invoke(this, value);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// XML persistence comes in attribute and element pairs. A setting survives a round trip
		/// only when the reader and writer of the same form both handle it.
		/// </summary>
		public override void ReadXmlAsAttribute(XmlReader reader) {
            try {
                ((nxGuidColumn.ReadXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1728)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void ReadXmlAsElement(XmlReader reader) {
            try {
                ((nxGuidColumn.ReadXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1729)).Invoke(this, reader);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsAttribute(XmlWriter writer) {
            try {
                ((nxGuidColumn.WriteXmlAsAttributeHandler)(object)WelroNix.Module.Invoke.Invoke(1730)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		public override void WriteXmlAsElement(XmlWriter writer) {
            try {
                ((nxGuidColumn.WriteXmlAsElementHandler)(object)WelroNix.Module.Invoke.Invoke(1731)).Invoke(this, writer);
            } catch {
                throw;
            }
        }

		/// <summary>
		/// Each nested delegate lists self first and then the wrapper's own parameters in the same
		/// order, so reordering either side breaks the match.
		/// </summary>
		private delegate InxInplaceEdit CreateInplaceEditHandler(nxGuidColumn self);
		private delegate InxColumnView CreateViewHandler(nxGuidColumn self);
		private delegate string DisplayTextGetter(nxGuidColumn self, object value);
		private delegate void ReadXmlAsAttributeHandler(nxGuidColumn self, XmlReader reader);
		private delegate void ReadXmlAsElementHandler(nxGuidColumn self, XmlReader reader);
		private delegate void WriteXmlAsAttributeHandler(nxGuidColumn self, XmlWriter writer);
		private delegate void WriteXmlAsElementHandler(nxGuidColumn self, XmlWriter writer);
		private delegate nxColumnStyle ColumnStyleGetter(nxGuidColumn self);
		private delegate object DefaultValueGetter(nxGuidColumn self);
	}
}
