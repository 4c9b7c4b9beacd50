/*
 * Holds nxCollectionItem<T, U> objects and keeps each item's Collection back-reference in step
 * with its membership. Every insert, replace, remove and clear runs through the overridden
 * Collection hooks, which call a virtual On* method before and after the base list changes. Each
 * On* method raises its matching event with EventArgs.Empty, so handlers get the collection but
 * not the index or the items involved. Owner is fixed by the constructor, while ContainerControl
 * is either assigned directly or taken from the designer host when Site is set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Linq;

namespace WelroNix
{
    public class nxCollection<T, U> : Collection<nxCollectionItem<T, U>>
    {
        #region Events

        /// <summary>
        /// Each event and its Complete partner fire around the same change, the first before the
        /// list is altered and the second after it.
        /// </summary>
        public event CollectionEventDelegate OnClearEvent;

        public event CollectionEventDelegate OnClearCompleteEvent;

        public event CollectionEventDelegate OnInsertEvent;

        public event CollectionEventDelegate OnInsertCompleteEvent;

        public event CollectionEventDelegate OnRemoveEvent;

        public event CollectionEventDelegate OnRemoveCompleteEvent;

        public event CollectionEventDelegate OnSetEvent;

        public event CollectionEventDelegate OnSetCompleteEvent;

        public event CollectionEventDelegate OnValidateEvent;

        #endregion Events

        #region Declarations

        private U FOwner;

        private ContainerControl FContainerControl;

        public delegate void CollectionEventDelegate(object sender, EventArgs e);

        #endregion Declarations

        #region Constructor

        public nxCollection()
            : base()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves Owner at default(U), because its setter is private
        /// and only this constructor assigns it.
        /// </summary>
        public nxCollection(U Owner)
            : this()
        {
            this.Owner = Owner;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Assigning through this indexer goes through the base indexer and so through SetItem,
        /// which unlinks the old item and fires the set events.
        /// </summary>
        new public nxCollectionItem<T, U> this[Int32 index]
        {
            get
            {
                return (base[index]);
            }

            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Reports Count to the designer. Assigning a value has no effect, so the count changes
        /// only as items are added or removed.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content),
            Browsable(true)]
        public int ItemCount
        {
            get
            {
                return (this.Count);
            }

            set { }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// OnInsert fires while the item is not yet in the list. The item points back here before
        /// the base insert, so it is already linked when it lands at index. A null item fails on
        /// the Collection assignment, after OnInsert has fired.
        /// </summary>
        protected override void InsertItem(Int32 index, nxCollectionItem<T, U> newItem)
        {
            OnInsert(index, newItem);
            newItem.Collection = this;
            base.InsertItem(index, newItem);
            OnInsertComplete(index, newItem);
        }

        /// <summary>
        /// The old item is read first, so an index out of range throws before any event fires.
        /// Replacing A with B at index 0 sets A.Collection to null and B.Collection to this
        /// collection.
        /// </summary>
        protected override void SetItem(Int32 index, nxCollectionItem<T, U> newItem)
        {
            nxCollectionItem<T, U> oldValue = Items[index];
            OnSet(index, oldValue, newItem);
            oldValue.Collection = null;
            newItem.Collection = this;
            base.SetItem(index, newItem);
            OnSetComplete(index, oldValue, newItem);
        }

        /// <summary>
        /// The item is unlinked before the base removal, so OnRemoveComplete receives an item whose
        /// Collection is already null.
        /// </summary>
        protected override void RemoveItem(Int32 index)
        {
            nxCollectionItem<T, U> oldvalue = Items[index];
            OnRemove(index, oldvalue);
            oldvalue.Collection = null;
            base.RemoveItem(index);
            OnRemoveComplete(index, oldvalue);
        }

        /// <summary>
        /// Unlike RemoveItem, this leaves the Collection reference of every cleared item unchanged.
        /// </summary>
        protected override void ClearItems()
        {
            OnClear();
            base.ClearItems();
            OnClearComplete();
        }

        public U Owner
        {
            get { return this.FOwner; }
            private set { this.FOwner = value; }
        }

        #endregion Methods

        #region Events

        protected virtual void OnClear()
        {
            if (OnClearEvent != null)
                OnClearEvent(this, EventArgs.Empty);
        }

        protected virtual void OnClearComplete()
        {
            if (OnClearCompleteEvent != null)
                OnClearCompleteEvent(this, EventArgs.Empty);
        }

        protected virtual void OnInsert(Int32 index, object value)
        {
            if (OnInsertEvent != null)
                OnInsertEvent(this, EventArgs.Empty);
        }

        protected virtual void OnInsertComplete(Int32 index, object value)
        {
            if (OnInsertCompleteEvent != null)
                OnInsertCompleteEvent(this, EventArgs.Empty);
        }

        protected virtual void OnRemove(Int32 index, object value)
        {
            if (OnRemoveEvent != null)
                OnRemoveEvent(this, EventArgs.Empty);
        }

        protected virtual void OnRemoveComplete(Int32 index, object value)
        {
            if (OnRemoveCompleteEvent != null)
                OnRemoveCompleteEvent(this, EventArgs.Empty);
        }

        protected virtual void OnSet(Int32 index, object oldValue, object newValue)
        {
            if (OnSetEvent != null)
                OnSetEvent(this, EventArgs.Empty);
        }

        protected virtual void OnSetComplete(Int32 index, object oldValue, object newValue)
        {
            if (OnSetCompleteEvent != null)
                OnSetCompleteEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null value throws ArgumentNullException before OnValidateEvent can fire.
        /// </summary>
        protected virtual void OnValidate(object value)
        {
            if (value == null)
                throw new ArgumentNullException();
            if (OnValidateEvent != null)
                OnValidateEvent(this, EventArgs.Empty);
        }

        #endregion Events

        public ContainerControl ContainerControl
        {
            get { return this.FContainerControl; }
            set { this.FContainerControl = value; }
        }
        private ISite FSite = null;
        public ISite Site
        {
            get
            {
                return (FSite);
            }
            // The site is stored before the lookup. A null site leaves ContainerControl unchanged,
            // and so does a root component that is not a ContainerControl. A site with no
            // IDesignerHost makes the RootComponent read throw, but the site has already been
            // stored.
            set
            {
                FSite = value;
                if (value == null)
                    return;
                IDesignerHost service = (value.GetService(typeof(IDesignerHost)) as IDesignerHost);
                IComponent rootComponent = service.RootComponent;
                if ((rootComponent is ContainerControl))
                    this.ContainerControl = (rootComponent as ContainerControl);
            }
        }
    }
}
