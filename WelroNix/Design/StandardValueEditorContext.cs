using System;
using System.ComponentModel;

namespace WelroNix
{
    /// <summary>
    /// The type descriptor context an editor is opened with outside a property grid: its Instance
    /// is the object given, its services and container those of that object's site, if it has one.
    /// </summary>
    public class StandardValueEditorContext : ITypeDescriptorContext
    {
        private object fInstance;

        public StandardValueEditorContext(object instance)
        {
            fInstance = instance;
        }

        public IContainer Container
        {
            get { return Site == null ? null : Site.Container; }
        }

        public object Instance
        {
            get { return fInstance; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return null; }
        }

        private ISite Site
        {
            get
            {
                IComponent component = fInstance as IComponent;
                return component == null ? null : component.Site;
            }
        }

        public object GetService(Type serviceType)
        {
            return Site == null ? null : Site.GetService(serviceType);
        }

        public void OnComponentChanged()
        {
        }

        public bool OnComponentChanging()
        {
            return true;
        }
    }
}
