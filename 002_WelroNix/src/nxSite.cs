/*
 * A minimal ISite that attaches a component to a service provider. GetService forwards to that
 * provider, the site reports no container and DesignMode false, and Name stays null until it is
 * set.
 */
using System;
using System.ComponentModel;

namespace WelroNix
{
    public class nxSite : ISite, IServiceProvider
    {
        private IComponent FComponent;
        private IServiceProvider FProvider;
        private string FName;

        internal nxSite(IServiceProvider provider, IComponent component)
        {
            FComponent = component;
            FProvider = provider;
        }

        public IComponent Component { get { return FComponent; } }
        public IContainer Container { get { return null; } }
        public bool DesignMode { get { return false; } }
        public string Name { get { return FName; } set { FName = value; } }
        public object GetService(Type serviceType) { return FProvider.GetService(serviceType); }
    }
}
