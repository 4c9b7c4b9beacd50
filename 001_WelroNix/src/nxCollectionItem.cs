using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WelroNix
{
    /// <summary>
    /// Implements IComponent by hand. Dispose releases nothing and only raises Disposed, so it
    /// raises the event again on each further call.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class nxCollectionItem<T, U> : IComponent
    {
        /// <summary>
        /// Gets or sets the site of the <see cref="T:System.ComponentModel.IComponent"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.ISite"/> that represents the site of the <see cref="T:System.ComponentModel.IComponent"/>.In this case, a value of null assigned through the property has no effect, and a value of null returned through the property means the <see cref="T:System.ComponentModel.IComponent"/> is not sited.
        /// </returns>
        [Browsable(false)]
        public ISite Site { get; set; }

        #region Members
        /// <summary>
        /// Null while there are no subscribers.
        /// </summary>
        private EventHandler disposedEvent;
        #endregion Members

        #region Events
        /// <summary>
        /// Occurs when the <see cref="T:System.ComponentModel.Component"/> is disposed by a call to the <see cref="M:System.ComponentModel.Component.Dispose"/> method.
        /// </summary>
        public event EventHandler Disposed
        {
            // Lock-free subscribe: if another thread swapped the delegate between the read and
            // CompareExchange, the loop retries with the newer list so that no handler is lost.
            add
            {
                EventHandler handler2;
                EventHandler disposedEvent = this.disposedEvent;
                do
                {
                    handler2 = disposedEvent;
                    EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
                    disposedEvent = Interlocked.CompareExchange<EventHandler>(ref this.disposedEvent, handler3, handler2);
                }
                while (disposedEvent != handler2);
            }
            // Uses the same retry loop for unsubscribing. Removing a handler that is not present
            // leaves the list unchanged.
            remove
            {
                EventHandler handler2;
                EventHandler disposedEvent = this.disposedEvent;
                do
                {
                    handler2 = disposedEvent;
                    EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
                    disposedEvent = Interlocked.CompareExchange<EventHandler>(ref this.disposedEvent, handler3, handler2);
                }
                while (disposedEvent != handler2);
            }
        }
        #endregion Events

        /// <summary>
        /// Gets or sets the col.
        /// </summary>
        /// <value>The col.</value>
        [Browsable(false)]
        public nxCollection<T,U> Collection { get; internal set; }
        /// <summary>
        /// Releases all resources used by the <see cref="T:System.ComponentModel.MarshalByValueComponent"/>.
        /// </summary>
        public void Dispose()
        {
            if (this.disposedEvent != null)
            {
                // Handlers run synchronously on the calling thread, with this item as the sender.
                this.disposedEvent(this, EventArgs.Empty);
            }
        }
    }
}
