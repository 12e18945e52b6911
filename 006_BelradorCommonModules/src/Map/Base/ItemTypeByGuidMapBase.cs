/*
 * Collects distinct keys, then on LockMap freezes them and gives each a Guid from GlobalGuidPool,
 * building lookups in both directions. Derived classes call AddMapItem for each key and then
 * LockMap; after locking, further adds are ignored. Before locking, Map is null and both
 * dictionaries are empty, so enumeration and lookups fail.
 */
using Belrador.Common.Modules.Navigation.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrador.Common.Modules.Map.Base
{
    public abstract class ItemTypeByGuidMapBase<TKey> : IEnumerable<TKey>
    {
        private bool _Locked;
        private Dictionary<TKey, Guid> _GuidByTKey = new Dictionary<TKey, Guid>();
        private Dictionary<Guid, TKey> _TKeyByGuid = new Dictionary<Guid, TKey>();
        private List<TKey> _Map = new List<TKey>();

        public ItemTypeByGuidMapBase() { }

        public ReadOnlyCollection<TKey> Map { get; private set; }

        public IEnumerable<Guid> Values => _GuidByTKey?.Values.AsEnumerable() ?? new List<Guid>().AsEnumerable();

        public TKey this[Guid key]
        {
            get
            {
                if (_TKeyByGuid.ContainsKey(key))
                {
                    return _TKeyByGuid[key];
                }
                else throw new ArgumentException($"Key {key.ToString()} was not found in the look up dictionary," +
                    " did you add this key to the map?");
            }
        }

        public Guid this[TKey key]
        {
            get
            {
                if (_GuidByTKey.ContainsKey(key))
                {
                    return _GuidByTKey[key];
                }
                else throw new ArgumentException($"Key {key.ToString()} was not found in the look up dictionary," +
                    " did you add this key to the map?");
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _GuidByTKey.ContainsKey(key);
        }

        public bool ContainsKey(Guid key)
        {
            return _TKeyByGuid.ContainsKey(key);
        }

        /// <summary>
        /// Throws ArgumentException if the key is unknown; otherwise returns every Guid except that
        /// key's.
        /// </summary>
        public IEnumerable<Guid> GetAllValuesExcept(TKey omitKey)
        {
            Guid GuidToOmit = this[omitKey];
            return GetAllValuesExcept(GuidToOmit);
        }

        public IEnumerable<Guid> GetValueAsIEnumerable(TKey key)
        {
            List<Guid> valuesToReturn = new List<Guid>();
            valuesToReturn.Add(this[key]);
            return valuesToReturn.AsEnumerable();
        }

        /// <summary>
        /// The Where is deferred, so the result is evaluated against the dictionary each time it is
        /// enumerated.
        /// </summary>
        public IEnumerable<Guid> GetAllValuesExcept(Guid omitValue)
        {
            return Values.Where(q => q != omitValue);
        }

        #region IEnumerator

        public IEnumerator<TKey> GetEnumerator()
        {
            return Map.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Map.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Silently ignores keys after locking and keys already present, so adding a key twice
        /// gives it only one Guid.
        /// </summary>
        protected void AddMapItem(TKey key)
        {
            if (_Locked) return;

            if (_Map.Contains(key)) return;
            _Map.Add(key);
        }

        /// <summary>
        /// An empty key list throws from SetMap before _Locked is set, so LockMap can be called
        /// again after adding keys.
        /// </summary>
        protected void LockMap()
        {
            if (_Locked) return;

            SetMap();

            SetDictionaries();

            _Locked = true;
        }

        /// <summary>
        /// The second pass reads Guids written by the first, so the passes must stay in this order;
        /// a Guid handed out twice would make the reverse Add throw.
        /// </summary>
        private void SetDictionaries()
        {
            _Map.ForEach(q => _GuidByTKey.Add(q, GlobalGuidPool.Instance.GetNextUniqueGuid()));
            _Map.ForEach(q => _TKeyByGuid.Add(_GuidByTKey[q], q));
        }

        private void SetMap()
        {
            if (!_Map.Any()) throw new Exception("ItemTypeByGuidMap cannot be empty");

            Map = _Map.AsReadOnly();
        }
    }
}
