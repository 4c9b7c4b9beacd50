/*
 * Represents an item that can sit on a designer surface as a component. It holds a back-reference
 * to its owning nxCollection<T, U>, which only code inside the assembly can set. It keeps whatever
 * ISite it is given and raises Disposed when Dispose is called.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace WelroNix
{
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class nxCollectionItem<T, U>
		: IComponent, IDisposable

	{
		/// <summary>
		/// disposed backs the Disposed event and is swapped atomically by its accessors; collection
		/// is the owner reached through Collection.
		/// </summary>
		EventHandler disposed; private nxCollection<T, U> collection;
		
		[Browsable(false)]
		public nxCollection<T, U> Collection
		{
			get
			{
				return this.collection;
			}
			internal set
			{
				this.collection = value;
			}
		}
		
		public event EventHandler Disposed
		{
			add
			{
				// Adds the handler without a lock: read the current delegate list, build a
				// combined list, and swap it in only if no other thread changed the field
				// meanwhile; otherwise retry with the value CompareExchange returned.
				EventHandler EHandler1 = this.disposed;
				EventHandler EHandler2;
				do
				{
					EHandler2 = EHandler1;
					EventHandler EHandler3 = (EventHandler)Delegate.Combine(EHandler2, value);
					EHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.disposed, EHandler3, EHandler2);
				}
				 while (EHandler1 != EHandler2);
			}
			 
			remove
			{
				EventHandler EHandler1 = this.disposed;
				EventHandler EHandler2;
				do
				{
					EHandler2 = EHandler1;
					EventHandler EHandler3 = (EventHandler)Delegate.Remove(EHandler2, value);
					EHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.disposed, EHandler3, EHandler2);
				}
				 while (EHandler1 != EHandler2);
			}
			 
		} private System.ComponentModel.ISite site;
		
		[Browsable(false)]
		public ISite Site
		{
			get
			{
				return this.site;
			}
			set
			{
				this.site = value;
			}
		}
		
		/// <summary>
		/// Only raises Disposed; Collection and Site keep their values.
		/// </summary>
		public void Dispose()
		{
			if (this.disposed != null)
			{
				this.disposed(this, EventArgs.Empty);
			}
			 
		}
	}
}
