/*
 * Bounded first-in first-out queue over a ConcurrentQueue: Enqueue appends, then dequeues the
 * oldest items until Count is back at Size, so once full each new item displaces the oldest. Clear
 * and the trimming loop share one lock, while Count, TryPeek and enumeration read the inner queue
 * directly. Enqueue is virtual so derived classes can act on the contents after each trim.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Collections
{
    public class FixedConcurrentQueue<T> : IReadOnlyCollection<T>
    {
        readonly ConcurrentQueue<T> _Que;

        /// <summary>
        /// Serializes Clear against the trim loop in Enqueue; the append itself happens outside
        /// this lock.
        /// </summary>
        readonly object _SyncObject = new object();

        /// <summary>
        /// Size is not checked here; with a Size of 0 or less, every Enqueue removes what it just
        /// added, so the queue stays empty.
        /// </summary>
        public FixedConcurrentQueue(int size)
        {
            Size = size;
            _Que = new ConcurrentQueue<T>();
        }

        public int Size { get; }

        public FixedConcurrentQueue(FixedConcurrentQueue<T> collection)
        {
            if (collection == null)
                throw new System.ArgumentNullException("Collection");
            if (collection.Count == 0)
                throw new System.ArgumentOutOfRangeException("Collection is empty.");

            // Capacity becomes the source's current item count, not its Size: a source with Size
            // 10 holding 3 items yields a copy with Size 3 that is already full.
            Size = collection.Count;
            _Que = new ConcurrentQueue<T>(collection);
        }

        /// <summary>
        /// Attempts to return an object from the beginning of the ConcurrentQueue(Of T) without removing it.
        /// </summary>
        /// <returns>true if an object was returned successfully; otherwise, false.</returns>
        public bool TryPeek(out T result)
        {
            return _Que.TryPeek(out result);
        }

        public FixedConcurrentQueue(FixedConcurrentQueue<T> collection, int size)
        {
            Size = size;

            if (collection == null)
                throw new System.ArgumentNullException("Collection");
            if (size < 1)
                throw new System.ArgumentOutOfRangeException("Size must be greater than 1.");
            if (collection.Count > Size)
                throw new System.ArgumentOutOfRangeException("Collection Size is larger than the size parameter.");

            _Que = new ConcurrentQueue<T>(collection);
        }

        public int Count
        {
            get { return _Que.Count; }
        }

        public bool IsEmpty
        {
            get { return _Que.Count == 0; }
        }

        public bool IsFull
        {
            // Uses >= so a queue holding exactly Size items counts as full.
            get { return _Que.Count >= Size; }
        }

        public void Clear()
        {
            if (IsEmpty)
                return;

            lock (_SyncObject)
            {
                while (_Que.Count > 0)
                {
                    _Que.TryDequeue(out _);
                }
            }
        }

        public virtual void Enqueue(T value)
        {
            // Example with Size 3 holding a, b, c: adding d makes Count 4, and the loop dequeues
            // a, leaving b, c, d.
            _Que.Enqueue(value);

            lock (_SyncObject)
            {
                while (_Que.Count > Size)
                {
                    _Que.TryDequeue(out _);
                }
            }
        }

        #region IReadOnlyCollection<T>

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // ConcurrentQueue enumerates a snapshot, so items added or trimmed during a foreach
            // are not seen by it.
            return _Que.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Que.GetEnumerator();
        }
        #endregion
    }
}
