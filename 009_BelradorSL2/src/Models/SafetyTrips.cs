using Belrador.SL2.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models {
    /// <summary>
    /// Named collection of safety trip sources; a source appears at most once, and tripped status
    /// is the OR of all sources.
    /// </summary>
    internal sealed class SafetyTrips : ISafetyTrips, System.IDisposable {

        internal SafetyTrips(string name) {
            Name = name;
        }

        /// <summary>Gets all the safety trip info instances.</summary>
        public IEnumerable<ISafetyTripInfo> AllSafetyTripInfo => _SafetyTripListeners;

        /// <summary>Gets true if any of the safety trips are tripped.</summary>
        public bool IsAnySafetyTripped => _SafetyTripListeners.Any(q => q.IsSafetyTripped);

        /// <summary>Gets the Name for these safety trips, e.g., 'Heater' or 'CleanRoom'.</summary>
        public string Name { get; }

        /// <summary>Gets all the safety trips info instances by <paramref name="boardNumber"/>.</summary>
        /// <param name="boardNumber"></param>
        public IEnumerable<ISafetyTripInfo> GetAllSafetyTripInfoByBoardNumber(byte boardNumber) {
            // Where never returns null, so the null checks never apply; the result is a copied
            // list, unaffected by later additions.
            return _SafetyTripListeners
                 .Where(q => q.BoardNumber == boardNumber)
                 ?.ToList()
                 ?.AsEnumerable()
                 ?? new List<ISafetyTripInfo>().AsEnumerable();
        }

        /// <summary>Gets a safety trip info instance by <paramref name="boardNumber"/> and the <paramref name="heaterName"/>.</summary>
        /// <param name="boardNumber"></param>
        /// <param name="heaterName"></param>
        public ISafetyTripInfo GetSafetyTripInfoByBoardNumberAndHeaterName(byte boardNumber, string heaterName) {
            // A blank name returns null rather than searching; no match also returns null.
            if (string.IsNullOrWhiteSpace(heaterName)) return null;
            return _SafetyTripListeners
                .FirstOrDefault(q => q.BoardNumber == boardNumber && q.Name == heaterName);
        }

        internal void AddListeners(IEnumerable<ISafetyTripInfo> safetyTripListeners) {
            // An empty or null set throws, while duplicates already held are skipped quietly.
            if (safetyTripListeners == null || !safetyTripListeners.Any()) throw new System.ArgumentException("safety trip listeners cannot be null or empty", nameof(safetyTripListeners));
            foreach (var item in safetyTripListeners) {
                // Duplicates are found through Contains, i.e. by the listener's equality.
                if (!_SafetyTripListeners.Contains(item)) _SafetyTripListeners.Add(item);
            }
        }

        internal void AddListeners(ISafetyTrips safetyTrips) {
            if (safetyTrips == null) throw new System.ArgumentNullException(nameof(safetyTrips));
            // Merges another collection's sources by reference, skipping those already held.
            foreach (var item in safetyTrips.AllSafetyTripInfo) {
                if (!_SafetyTripListeners.Contains(item)) _SafetyTripListeners.Add(item);
            }
        }

        readonly List<ISafetyTripInfo> _SafetyTripListeners = new List<ISafetyTripInfo>();

        #region [  IDisposable Support  ]

        bool disposedValue = false; // To detect redundant calls

        void Dispose(bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    // Only the list is cleared; the listeners themselves stay undisposed.
                    _SafetyTripListeners.Clear();
                }
                disposedValue = true;
            }
        }

        public void Dispose() {
            Dispose(true);
        }

        #endregion

    }
}
