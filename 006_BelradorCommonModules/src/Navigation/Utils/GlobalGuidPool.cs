using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.Utils
{
    /// <summary> 
    /// This class creates a pool of Guid's for which the ViewNavigationItem's and NavButton's can use when defining themselves. This class 
    /// and Enum's of Guid's can be used interchangeably. 
    /// </summary>
    public sealed class GlobalGuidPool
    {
        /// <summary>
        /// Guids created per fill; when all are used, another 500 are added.
        /// </summary>
        private const int GUID_POOL_COUNT = 500;

        /// <summary> 
        /// Initialize the singleton. 
        /// </summary>
        static GlobalGuidPool() => Instance = new GlobalGuidPool();

        #region Fields 

        /// <summary> 
        /// Stores the Guid's and the state which tells if they've been used. 
        /// </summary>
        private readonly Dictionary<Guid, bool> _IsGuidUsedByGuid = new Dictionary<Guid, bool>();

        /// <summary> 
        /// Locks GetNextUniqueGuid. 
        /// </summary>
        private readonly object _Lock = new object();
        #endregion

        private GlobalGuidPool()
        {
            PopulateGuidPoolDictionary();
        }

        /// <summary> 
        /// GlobalGuidPool singleton. 
        /// </summary>
        public static GlobalGuidPool Instance { get; }

        /// <summary> 
        /// Return the next unused guid from the pool of guids. 
        /// </summary>
        public Guid GetNextUniqueGuid()
        {
            // The dictionary is not thread safe, so lookup and marking as used must happen under
            // one lock.
            lock (_Lock)
            {
                return GetFirstUnusedGuid();
            }
        }

        /// <summary> 
        /// Adds additional Guids to the Guid pool. 
        /// </summary>
        private void AddUniqueGuidToDictionary()
        {
            Guid guid = Guid.NewGuid();
            try
            {
                // A duplicate key throws, and the retry draws a new Guid so the pool still grows
                // by one.
                _IsGuidUsedByGuid.Add(guid, false);
            }
            catch (ArgumentException)
            {
                AddUniqueGuidToDictionary();
            }
        }

        /// <summary> 
        /// Returns the first unused Guid in the pool of Guid to be used. 
        /// </summary>
        private Guid GetFirstUnusedGuid()
        {
            try
            {
                // First throws when no unused Guid remains; the catch then refills the pool and
                // retries, so callers always get a Guid. Used Guids are never returned to the
                // pool.
                var unusedGuid = _IsGuidUsedByGuid.First(q => q.Value == false).Key;
                _IsGuidUsedByGuid[unusedGuid] = true;
                return unusedGuid;
            }
            catch
            {
                PopulateGuidPoolDictionary();
                return GetFirstUnusedGuid();
            }
        }

        /// <summary> 
        /// Populates the GuidPoolDictionary with as many Guid's as we need. We could use error handling and such to add additional Guid's to the 
        /// Dictionary to have a dynamic list, but then we would have to make the Dictionary concurrent. We also would have to manage removing Guid's 
        /// from the Dictionary. 
        /// </summary>
        private void PopulateGuidPoolDictionary()
        {
            Debug.WriteLine("Populating the Guid Pool...");

            var timer = new Stopwatch();
            timer.Start();

            for (int i = 0; i < GUID_POOL_COUNT; i++)
            {
                AddUniqueGuidToDictionary();
            }

            timer.Stop();
            Debug.WriteLine($"Populating the Guid Pool took {timer.ElapsedMilliseconds.ToString()} milliseconds");
        }
    }
}
