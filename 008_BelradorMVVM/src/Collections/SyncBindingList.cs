/*
 * A List<T> whose changing and lookup members each take a private lock and, on first use, register
 * that same lock with WPF binding. Each wrapper follows the same order: make sure synchronization
 * is enabled, then run the base List<T> operation inside the lock. The LINQ-style helpers copy the
 * list under the lock and query the copy, so their predicates run without holding it. The lock
 * object and a one-shot flag are the only state this class adds to the base list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.MVVM.Utils.DesignMode;

namespace Belrador.MVVM.Collections
{
    public class SyncBindingList<T> : List<T>
    {
        public SyncBindingList()
            : base()
        {
        }

        public new void Add(T item)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                base.Add(item);
            }
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                base.AddRange(collection);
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

        public new void InsertRange(int index, IEnumerable<T> collection)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                base.InsertRange(index, collection);
            }
        }

        public new void RemoveRange(int index, int count)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                base.RemoveRange(index, count);
            }
        }

        public new int RemoveAll(Predicate<T> match)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                return base.RemoveAll(match);
            }
        }

        public new void CopyTo(T[] array, int index)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                base.CopyTo(array, index);
            }
        }

        /// <summary>
        /// The copy is built while the lock is held, so it is a consistent snapshot that callers
        /// can enumerate while other threads keep changing this list; as an instance method it is
        /// chosen over the LINQ ToList extension.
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
        /// Each helper here queries a fresh snapshot from ToList, so First() on an empty list
        /// throws as LINQ does, and Where filters the copy lazily, meaning later changes to this
        /// list never show up in its results.
        /// </summary>
        public bool Any() => ToList().Any();
        public bool Any(Func<T, bool> predicate) => ToList().Any(predicate);
        public T First(Func<T, bool> predicate) => ToList().First(predicate);
        public T First() => ToList().First();
        public T FirstOrDefault(Func<T, bool> predicate) => ToList().FirstOrDefault(predicate);
        public T FirstOrDefault() => ToList().FirstOrDefault();
        public bool All(Func<T, bool> predicate) => ToList().All(predicate);
        public IEnumerable<T> Where(Func<T, bool> predicate) => ToList().Where(predicate);

        public new bool Contains(T item)
        {
            EnableCollectionSynchronizationIfNeeded();

            lock (_Lock)
            {
                return base.Contains(item);
            }
        }

        private void EnableCollectionSynchronizationIfNeeded()
        {
            if (_CollectionSynchronizationEnabled)
                return;

            // The flag is set before the dispatcher call, so registration is attempted at most
            // once per instance, even if that call throws.
            _CollectionSynchronizationEnabled = true;

            // Dispatcher.Invoke runs the registration synchronously on the application's UI
            // thread; after it, WPF takes _Lock whenever binding code reads this collection, the
            // same lock the wrappers use.
            DesignModeHelper.RunWpf(() => System.Windows.Application.Current.Dispatcher.Invoke(() => System.Windows.Data.BindingOperations.EnableCollectionSynchronization(this, _Lock)));
        }

        /// <summary>
        /// Besides WPF's collection synchronization, only this class locks on this object.
        /// </summary>
        private readonly object _Lock = new object();
        private bool _CollectionSynchronizationEnabled;
    }
}
