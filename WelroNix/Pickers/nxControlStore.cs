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
    }
}
