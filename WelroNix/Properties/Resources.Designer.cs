namespace WelroNix.Properties {
    /// <summary>
    /// Strongly typed access to the library's resources. The images are kept as their file bytes
    /// and made into a bitmap or icon on each read.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelroNix.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap _1423329532_trash {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1423329532_trash")));
            }
        }

        internal static global::System.Drawing.Bitmap _1428430603_add {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1428430603_add")));
            }
        }

        internal static global::System.Drawing.Bitmap _1433452937_cabinet {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1433452937_cabinet")));
            }
        }

        internal static global::System.Drawing.Bitmap _1434586528_save {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1434586528_save")));
            }
        }

        internal static global::System.Drawing.Bitmap _1434586543_attachments_00 {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1434586543_attachments_00")));
            }
        }

        internal static global::System.Drawing.Bitmap _1434586705_stop {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1434586705_stop")));
            }
        }

        internal static global::System.Drawing.Bitmap _1435573302_up4 {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1435573302_up4")));
            }
        }

        internal static global::System.Drawing.Bitmap _1435573315_actions_down {
            get {
                return ((global::System.Drawing.Bitmap)(GetImage("_1435573315_actions_down")));
            }
        }

        internal static global::System.Drawing.Icon favicon {
            get {
                return new global::System.Drawing.Icon(new global::System.IO.MemoryStream((byte[])(ResourceManager.GetObject("favicon", resourceCulture))));
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Value.
        /// </summary>
        internal static string UITips {
            get {
                return ResourceManager.GetString("UITips", resourceCulture);
            }
        }

        private static global::System.Drawing.Image GetImage(string name) {
            return global::System.Drawing.Image.FromStream(new global::System.IO.MemoryStream((byte[])(ResourceManager.GetObject(name, resourceCulture))));
        }
    }
}
