/*
 * Wraps Collection<T> so that every change runs under a private lock, and the first change
 * registers that lock with WPF so bindings can read the collection while other threads write to
 * it. Collection<T> sends Add, Insert, Remove, RemoveAt, Clear and the indexer setter through the
 * four overrides here, so all of those are covered. Reads such as Count, the indexer getter and
 * enumeration are not locked.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.Collections
{
    public class SyncBindingCollection<T> : Collection<T>
    {
        /// <summary>
        /// Set once, on the first change, so that later calls skip the dispatcher round trip.
        /// </summary>
        private bool _CollectionSynchronizationEnabled;
        /// <summary>
        /// This object is handed to WPF as the synchronization lock, so bound views and this
        /// collection's writers block each other.
        /// </summary>
        private readonly object _Lock = new object();

        protected override void ClearItems()
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.ClearItems();
            }
        }

        protected override void InsertItem(int index, T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.RemoveItem(index);
            }
        }

        protected override void SetItem(int index, T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.SetItem(index, item);
            }
        }

        private void EnableCollectionSynchronizationIfNeeded()
        {
            if (_CollectionSynchronizationEnabled) return;

            _CollectionSynchronizationEnabled = true;
            // WPF needs EnableCollectionSynchronization to run on the UI thread, so the call goes
            // through the application dispatcher, and Invoke blocks the caller until it finishes.
            // Because the flag is set before the call, a call that throws is not tried again.
            DesignModeHelper.RunWpf(() => Application.Current.Dispatcher.Invoke(() => BindingOperations.EnableCollectionSynchronization(this, _Lock)));
        }
    }
}
