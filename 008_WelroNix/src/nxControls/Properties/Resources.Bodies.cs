/*
 * The static constructors of Resources and Settings register delegates with Module.Invoke under 64
 * to 69. Resources registers the resource manager getter, the culture getter and setter, and two
 * bitmap lookups; Settings registers its default instance. Each bitmap lookup goes through
 * GetResourceManager, which builds one manager on first need and keeps it in resourceMan.
 */
namespace nxControls.Properties {
    
    // The bodies that Resources and Settings reach through Module.Invoke: the resources are read
    // from nxControls.Properties.Resources.resources, built from Resources.resx.
    public partial class Resources {
        
        static Resources() {
            global::Module.Invoke.Register(64, new ResourceManagerGetter(GetResourceManager));
            global::Module.Invoke.Register(65, new CultureGetter(() => resourceCulture));
            global::Module.Invoke.Register(66, new CultureSetter(value => resourceCulture = value));
            // Each call asks the manager again. A null resourceCulture makes GetObject use the
            // current UI culture. The cast throws if the entry is not a Bitmap.
            global::Module.Invoke.Register(67, new Corsica3Getter(() => (global::System.Drawing.Bitmap)GetResourceManager().GetObject("corsica_3", resourceCulture)));
            global::Module.Invoke.Register(68, new Corsica4Getter(() => (global::System.Drawing.Bitmap)GetResourceManager().GetObject("corsica_4", resourceCulture)));
        }
        
        private static global::System.Resources.ResourceManager GetResourceManager() {
            // Only the first call builds the manager. A missing resource name shows up later as an
            // exception from GetObject, not here.
            if (object.ReferenceEquals(resourceMan, null)) {
                resourceMan = new global::System.Resources.ResourceManager("nxControls.Properties.Resources", typeof(Resources).Assembly);
            }
            return resourceMan;
        }
    }
    
    internal sealed partial class Settings {
        
        static Settings() {
            global::Module.Invoke.Register(69, new DefaultGetter(() => defaultInstance));
        }
    }
}
