/*
 * Lets an item of an nxCollection act as a designer component. It holds a back link to its owning
 * collection, which only this assembly can set, and a design site, and it raises Disposed when
 * disposed. Disposed handlers are added and removed without a lock.
 */
using System;
using System.ComponentModel;

namespace WelroNix {

	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	public class nxCollectionItem<T, U> : IComponent {

		#region Public Properties.

		[System.ComponentModel.Browsable(false)]
		public nxCollection<T, U> Collection {
			get {
				return collection;
			}
			internal set {
				collection = value;
			}
		}

		// Implements IComponent
		public event EventHandler Disposed {
			[System.Diagnostics.DebuggerNonUserCode()]
			add {
				System.EventHandler oldHandler = this.disposedHandler;
				System.EventHandler assumedHandler;
				// The handler list is updated without a lock. Each pass combines onto the list it
				// read, then swaps the result in only if the field still holds that list. If
				// another thread changed the field in between, the loop retries with the newer
				// value.
				do {
					assumedHandler = oldHandler;
					System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Combine(assumedHandler, value)));
					oldHandler = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, newHandler,
					assumedHandler);
				}
				while ((oldHandler != assumedHandler));
			}
			[System.Diagnostics.DebuggerNonUserCode()]
			remove {
				System.EventHandler oldHandler = this.disposedHandler;
				System.EventHandler assumedHandler;
				do {
					assumedHandler = oldHandler;
					System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Remove(assumedHandler, value)));
					oldHandler = System.Threading.Interlocked.CompareExchange(ref this.disposedHandler, newHandler,
					assumedHandler);
				}
				while ((oldHandler != assumedHandler));
			}
		}

		// Implements IComponent
		[Browsable(false)]
		public System.ComponentModel.ISite Site {
			get {
				return this.site;
			}
			set {
				this.site = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Dispose only raises Disposed. The handlers, site and collection stay set, so a second
		/// call raises the event again.
		/// </summary>
		public void Dispose() {
			if(!(this.disposedHandler == null)) {
				this.disposedHandler(this, System.EventArgs.Empty);
			}
		}
		#endregion

		#region Private Member Variables.
		private EventHandler disposedHandler;
		private nxCollection<T, U> collection;
		private System.ComponentModel.ISite site;
		#endregion
	}
}
