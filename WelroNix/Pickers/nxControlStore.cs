using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// Named values kept with a control, for as long as the control lives.
    /// </summary>
    public static class nxControlStore
    {
        private static readonly ConditionalWeakTable<Control, Dictionary<string, object>> stores = new ConditionalWeakTable<Control, Dictionary<string, object>>();

        /// <summary>
        /// Keeps value under name with the control, replacing what was kept there.
        /// </summary>
        public static void Store(this Control control, string name, object value)
        {
            stores.GetOrCreateValue(control)[name] = value;
        }

        /// <summary>
        /// The value kept under name with the control, or the type's default when none is.
        /// </summary>
        public static T Stored<T>(this Control control, string name)
        {
            object value;
            return stores.GetOrCreateValue(control).TryGetValue(name, out value) ? (T)value : default(T);
        }
    }
}
