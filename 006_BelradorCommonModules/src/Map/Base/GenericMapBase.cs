/*
 * Keeps a two-way map between keys and items for derived classes, which add entries only through
 * AddMapItem. Lookups by key, by item and by item type read the two dictionaries, enumeration
 * yields the items, and Dispose empties both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Map.Base
{
    public abstract class GenericMapBase<TKey, TMapItem> : IEnumerable<TMapItem>, IDisposable
    {
        #region - Dictionary / Properties -
        protected Dictionary<TKey, TMapItem> Dictionary { get; } = new Dictionary<TKey, TMapItem>();
        protected Dictionary<TMapItem, TKey> ReverseLookUpDictionary { get; } = new Dictionary<TMapItem, TKey>();
        #endregion

        public GenericMapBase() { }

        public IEnumerable<TKey> Keys => Dictionary?.Keys.AsEnumerable() ?? new List<TKey>().AsEnumerable();

        /// <summary>
        /// Throws ArgumentException when the item was never added; an item stored under several
        /// keys returns the first key it was added with.
        /// </summary>
        public TKey ReverseLookUp(TMapItem value)
        {
            if (ReverseLookUpDictionary.ContainsKey(value))
            {
                return ReverseLookUpDictionary[value];
            }
            else throw new ArgumentException($"Value '{value.ToString()}' was not found in the reverse look" +
                                                    " up dictionary, does the map have this value?");
        }

        public IEnumerable<TMapItem> Values => Dictionary?.Values.AsEnumerable() ?? new List<TMapItem>().AsEnumerable();

        /// <summary>
        /// Missing keys throw InvalidOperationException here, while the cast uses as, so an item
        /// that is not a T returns null.
        /// </summary>
        public T GetMapItem<T>(TKey key) where T : class
        {
            if (ContainsKey(key))
            {
                return this[key] as T;
            }
            else throw new InvalidOperationException($"The key {key?.ToString()} does not exist in this map or is not yet mapped");
        }

        /// <summary>
        /// Returns the first item of type T in the dictionary's value order; with two items of the
        /// same type, which one comes back depends on that order.
        /// </summary>
        public T GetMapItem<T>() where T : class
        {
            if (Values.Any(q => q is T))
            {
                return Values.First(q => q is T) as T;
            }
            else throw new InvalidOperationException($"The type {typeof(T).Name} does not exist in this map or is not yet mapped");
        }

        public TMapItem this[TKey key]
        {
            get
            {
                if (Dictionary.ContainsKey(key))
                {
                    return Dictionary[key];
                }
                else throw new ArgumentException($"Key '{key.ToString()}' was not found in the look up dictionary, does the map have this key?");
            }
        }

        public bool ContainsKey(TKey key)
        {
            return Dictionary.ContainsKey(key);
        }

        #region - GetEnumerator -
        public IEnumerator<TMapItem> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Duplicate keys throw, but a duplicate item is allowed: after adding (A, x) then (B, x),
        /// both keys map to x and ReverseLookUp(x) still gives A.
        /// </summary>
        protected virtual void AddMapItem(TKey key, TMapItem value)
        {
            if (ContainsKey(key))
            {
                throw new ArgumentException($"The key {key.ToString()} is already mapped");
            }
            Dictionary.Add(key, value);

            if (!ReverseLookUpDictionary.ContainsKey(value)) ReverseLookUpDictionary.Add(value, key);
        }

        #region - IDisposable Members -
        private bool disposedValue = false;

        /// <summary>
        /// Only clears the dictionaries; there is no finalizer, and the flag makes a second Dispose
        /// do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Dictionary?.Clear();
                    ReverseLookUpDictionary?.Clear();
                }
                disposedValue = true;
            }
        }

        public void Dispose() => Dispose(true);
        #endregion
    }
}
