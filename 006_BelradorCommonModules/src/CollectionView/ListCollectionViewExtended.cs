using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;

namespace Belrador.Common.Modules.CollectionView
{
    /// <summary>
    /// A <see cref="ListCollectionView"/> that listens to its source list through weak events
    /// so the source list does not keep the view alive.
    /// </summary>
    public class ListCollectionViewExtended : ListCollectionView, IWeakEventListener
    {
        public ListCollectionViewExtended(IList list) : base(list)
        {
            INotifyCollectionChanged notifyingList = list as INotifyCollectionChanged;

            if (notifyingList != null)
            {
                // Drops the handler attached directly to the list, so only the weak listener below
                // delivers changes. Otherwise the list would keep the view alive.
                notifyingList.CollectionChanged -= OnCollectionChanged;
                CollectionChangedEventManager.AddListener(notifyingList, this);
            }
        }

        /// <summary>
        /// Returning false tells the weak event manager that the event was not handled here.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            NotifyCollectionChangedEventArgs args = e as NotifyCollectionChangedEventArgs;

            if (args == null) return false;

            OnCollectionChanged(sender, args);
            return true;
        }
    }
}
