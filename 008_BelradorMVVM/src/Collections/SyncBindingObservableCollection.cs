/*
 * An ObservableCollection<T> whose reads and writes take a private lock, and which registers that
 * lock with WPF on first use so bindings can follow changes made on worker threads. Public members
 * are hidden with new and locked. The protected overrides lock the paths that the base class and
 * the indexer use, so writes made through a base-typed reference are still covered. The query
 * helpers copy the items under the lock and then run LINQ over that copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.Collections
{
    public class SyncBindingObservableCollection<T> : ObservableCollection<T>
    {
        private bool _CollectionSynchronizationEnabled;
        /// <summary>
        /// Also passed to WPF, so bindings take the same lock as every member here.
        /// </summary>
        private readonly object _Lock = new object();
        public SyncBindingObservableCollection() { }
        /// <summary>
        /// The base constructor copies these items in without locking. Registration with WPF waits
        /// until the first member that calls EnableCollectionSynchronizationIfNeeded.
        /// </summary>
        public SyncBindingObservableCollection(IEnumerable<T> list) : base(list) { }
        public SyncBindingObservableCollection(List<T> list) : base(list) { }

        /// <summary>
        /// This method hides the base CopyTo only for callers typed as this class. The whole copy
        /// runs under the lock, so no writer can change the count partway through.
        /// </summary>
        public new void CopyTo(T[] array, int index)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.CopyTo(array, index);
            }
        }

        /// <summary>
        /// The copy is a snapshot: later changes do not show in it, and it can be enumerated
        /// without holding the lock.
        /// </summary>
        public List<T> ToList()
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                return new List<T>(this);
            }
        }

        /// <summary>
        /// Called on this type, these instance methods win over the Enumerable extensions of the
        /// same names, and each one copies the whole collection first. On an empty collection Any
        /// returns false, First throws InvalidOperationException, and FirstOrDefault returns
        /// default(T).
        /// </summary>
        public bool Any() => ToList().Any();
        public bool Any(Func<T, bool> predicate) => ToList().Any(predicate);
        public T First(Func<T, bool> predicate) => ToList().First(predicate);
        public T First() => ToList().First();
        public T FirstOrDefault(Func<T, bool> predicate) => ToList().FirstOrDefault(predicate);
        public T FirstOrDefault() => ToList().FirstOrDefault();
        public bool All(Func<T, bool> predicate) => ToList().All(predicate);
        /// <summary>
        /// Enumeration is deferred, but it runs over the snapshot taken at call time, so items
        /// added later are not seen.
        /// </summary>
        public IEnumerable<T> Where(Func<T, bool> predicate) => ToList().Where(predicate);

        public new bool Contains(T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                return base.Contains(item);
            }
        }

        public new void Move(int oldIndex, int newIndex)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.Move(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// base.Add calls the overridden InsertItem, which takes _Lock a second time. Monitor locks
        /// can be re-entered on the same thread, so the nested lock succeeds, and the other hidden
        /// write methods nest the same way.
        /// </summary>
        public new void Add(T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.Add(item);
            }
        }

        public new void Clear()
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.Clear();
            }
        }

        public new bool Remove(T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                return base.Remove(item);
            }
        }

        public new void RemoveAt(int index)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.RemoveAt(index);
            }
        }

        public new void Insert(int index, T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.Insert(index, item);
            }
        }

        /// <summary>
        /// The indexer setter reaches this method. base.SetItem raises CollectionChanged, so its
        /// handlers run while the lock is held.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.SetItem(index, item);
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

        protected override void ClearItems()
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.ClearItems();
            }
        }

        /// <summary>
        /// Move calls reach this method, including calls made through an
        /// ObservableCollection&lt;T&gt; reference.
        /// </summary>
        protected override void MoveItem(int oldIndex, int newIndex)
        {
            EnableCollectionSynchronizationIfNeeded();
            lock (_Lock)
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }

        private void EnableCollectionSynchronizationIfNeeded()
        {
            if (_CollectionSynchronizationEnabled) return;

            _CollectionSynchronizationEnabled = true;
            // Needs a running WPF Application; with no Application.Current this throws. Where no
            // WPF runtime is installed (the test machines) there is no binding, and it is skipped.
            DesignModeHelper.RunWpf(() => Application.Current.Dispatcher.Invoke(() => BindingOperations.EnableCollectionSynchronization(this, _Lock)));
        }
    }
}
