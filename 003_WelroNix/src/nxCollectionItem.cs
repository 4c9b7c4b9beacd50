/*
 * Component item for an nxCollection: it keeps its ISite and its owning collection in plain
 * fields, and Dispose releases nothing itself but raises the Disposed event to its subscribers.
 */
using System;
using System.ComponentModel;

namespace WelroNix
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class nxCollectionItem<T, U> : IComponent
    {
        private EventHandler Disposed_;
        private nxCollection<T, U> Collection_;
        private ISite Site_;

        [Browsable(false)]
        public nxCollection<T, U> Collection
        {
            get { return Collection_; }
            // Only code inside the assembly can reassign the owning collection.
            internal set { Collection_ = value; }
        }

        public event EventHandler Disposed
        {
            add { Disposed_ += value; }
            remove { Disposed_ -= value; }
        }

        public void Dispose()
        {
            if (Disposed_ != null)
            {
                Disposed_(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public ISite Site
        {
            get { return Site_; }
            set { Site_ = value; }
        }
    }
}
