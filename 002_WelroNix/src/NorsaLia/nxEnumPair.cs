/*
 * Wraps a display name, a value and an optional description so that one object can serve as a
 * combo box item. The generic getter reads the selected item's value, and the generic setter
 * selects the first item whose value prints the same as the value it is given. The non-generic
 * getter and ToString return whatever a delegate fetched from Module.Invoke by a numeric key
 * returns.
 */
namespace WelroNix.NorsaLia {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class nxEnumPair
    {
        //----------------------------------------------------------------------------------------
        // Helper functions for mapping enumerated types to combo box items
        //----------------------------------------------------------------------------------------
        public static nxEnumPair EnumPairGetter(ComboBox cb)
        {
            try{

            // The delegate is fetched by its key, cast to EnumPairGetterHandler and called with
            // the combo box, so the result depends only on that delegate.
            return ((EnumPairGetterHandler)(object)Module.Invoke.Invoke(1324))(cb);
            }
            catch{
            // A bare throw rethrows the same exception with its stack trace intact.
            throw;
            }
        }

        /// <summary>
        /// Description defaults to an empty string, so an item can be built from a name and a value
        /// alone.
        /// </summary>
        public nxEnumPair(string Name, object Value, string Description = "")
        {
            this.Name = Name;
            this.Value = Value;
            this.Description = Description;
        }

        public override string ToString()
        {
             try{

            // The instance itself is passed as the handler's first argument.
            return ((ToStringHandler)(object)Module.Invoke.Invoke(1325))(this);
            }
            catch{
            throw;
            }
        }

        public static T EnumPairGetter<T>(ComboBox cb, T defval)
        {
            if (cb.SelectedItem != null) 
            {
                // Throws if the selected item is not an nxEnumPair, or if its Value cannot be cast
                // to T.
                return (T)((nxEnumPair)cb.SelectedItem).Value;
            }
            // Reached only when nothing is selected.
            return defval;
        }

        public static void EnumPairSetter<T>(ComboBox cb, T value)
        {
            foreach (nxEnumPair e in cb.Items)
            {
                // The match compares ToString output rather than the values themselves. A null
                // value throws, and so does any item whose Value cannot be cast to T.
                if (((T)e.Value).ToString().Equals(value.ToString()))
                {
                    cb.SelectedItem = e;
                    // The first match wins, and if nothing matches the current selection stays as
                    // it is.
                    break;
                }
            }

        }
        //----------------------------------------------------------------------------------------

        public string Name;
        public object Value;
        public string Description;
        
        #pragma warning disable 1591
        private delegate string ToStringHandler(nxEnumPair p0);

        private delegate nxEnumPair EnumPairGetterHandler(ComboBox cb);
        #pragma warning restore 1591
    }
}
