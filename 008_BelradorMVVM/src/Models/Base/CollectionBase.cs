using System;
using Belrador.MVVM.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using Belrador.Logging;
using System.Collections.Generic;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Observable collection that ignores null and duplicate items and re-raises the
    /// PropertyChanged events of its items as CollectionItemPropertyChanged.
    /// </summary>
    [Serializable]
    public abstract class CollectionBase<T> : SyncBindingObservableCollection<T> where T : new()
    {
        private const String ERROR_LOG_PATH = @"C:\ZennoNor\Data\ErrorLogs\CollectionBaseErrorLog.txt";

        #region Constructors
        public CollectionBase()
            : base()
        {
            // Item handlers are attached and detached from change notifications, so they follow
            // Add, Remove and Replace alike.
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(CollectionBase_CollectionChanged);
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Notifies that an item in the collection has changed.
        /// </summary>
        public event PropertyChangedEventHandler CollectionItemPropertyChanged;

        /// <summary>
        /// Adds an item to the list and adds handle for property changed events.
        /// </summary>
        /// <param name="item">The item to add to the list.</param>
        public new void Add(T item)
        {
            // Null items are dropped silently.
            if (item == null)
                return;

            try
            {
                // Items already present, by T's equality, are not added again; with
                // CollectionItemBase that means the same Guid.
                if (!Contains(item))
                    base.Add(item);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so callers cannot tell whether the add
                // failed.
                ExceptionLogger.WriteToFile(String.Format("Add: Collection Item Type is {0}", typeof(T).Name), e, ERROR_LOG_PATH, true, false);
            }
        }

        /// <summary>
        /// Clear the collection and remove event handlers.
        /// </summary>
        public new void Clear()
        {
            // Handlers have to be detached before the clear, because a reset notification carries
            // no OldItems for the changed handler to unhook.
            UnsubscribeItemEvents();

            try
            {
                base.Clear();
            }
            catch (Exception e)
            {
                ExceptionLogger.WriteToFile(String.Format("Clear: Collection Item Type is {0}", typeof(T).Name), e, ERROR_LOG_PATH, true, false);
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Common event handler for all collection changed events
        /// </summary>
        /// <param name="sender">The collection object</param>
        /// <param name="e">Collection change arguments</param>
        private void CollectionBase_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                // This cast throws when T does not implement INotifyPropertyChanged.
                foreach (INotifyPropertyChanged item in e.OldItems)
                    item.PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
            }

            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                    item.PropertyChanged += new PropertyChangedEventHandler(Item_PropertyChanged);
            }
        }
        /// <summary>
        /// Common event handler for all collection item's property changed events
        /// </summary>
        /// <param name="sender">The collection item object whose property changed</param>
        /// <param name="e">Property changed arguments</param>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCollectionItemPropertyChanged(sender, e);
        }
        #endregion EventHandlers

        #region EventRaiser
        /// <summary>
        /// Raises the Collection Item Property Changed event
        /// </summary>
        /// <param name="sender">The collection item object whose property changed</param>
        /// <param name="e">Property changed arguments</param>
        private void RaiseCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CollectionItemPropertyChanged != null)
                CollectionItemPropertyChanged(sender, e);
        }
        #endregion EventRaiser

        #region PrivateMethods
        /// <summary>
        /// Unsubscribes all events for this list.
        /// </summary>
        private void UnsubscribeItemEvents()
        {
            // Iterates over a snapshot taken under the list lock, so a concurrent change cannot
            // break the enumeration.
            List<T> list = this.ToList();
            foreach (T item in list)
            {
                INotifyPropertyChanged incCollectionItem = (INotifyPropertyChanged)item;
                incCollectionItem.PropertyChanged -= new PropertyChangedEventHandler(Item_PropertyChanged);
            }
        }
        #endregion PrivateMethods

        #region IDisposable methods
        ~CollectionBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;
            if (disposing)
            {
                // The changed handler is detached first; Clear then unhooks the item handlers
                // directly.
                CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionBase_CollectionChanged);
                Clear();
            }

            _Disposed = true;
        }

        private bool _Disposed;
        #endregion
    }
}
