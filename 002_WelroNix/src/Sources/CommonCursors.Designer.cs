namespace WelroNix.Sources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class CommonCursors {
        
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute(
                "Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommonCursors() {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("WelroNix.Sources.CommonCursors", typeof(CommonCursors).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static byte[] RollCenter {
            get {
                return ((byte[])(ResourceManager.GetObject("RollCenter", resourceCulture)));
            }
        }

        internal static byte[] RollDown {
            get {
                return ((byte[])(ResourceManager.GetObject("RollDown", resourceCulture)));
            }
        }

        internal static byte[] RollUp {
            get {
                return ((byte[])(ResourceManager.GetObject("RollUp", resourceCulture)));
            }
        }
    }
}
