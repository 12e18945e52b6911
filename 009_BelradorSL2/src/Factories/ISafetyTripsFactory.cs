/*
 * Merges several ISafetyTrips into one: a new SafetyTrips with the given name calls AddListeners
 * once for each source, in enumeration order. A null or empty collection throws ArgumentException
 * before anything is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;

namespace Belrador.SL2.Factories
{
    public static class ISafetyTripsFactory
    {
        public static ISafetyTrips AggregateSafetyTrips(string name, IEnumerable<ISafetyTrips> safetyTrips)
        {
            if (safetyTrips == null || !safetyTrips.Any())
                throw new ArgumentException("safety trips collection cannot be null or empty", "safetyTrips");

            var temp = new SafetyTrips(name);

            foreach (var trips in safetyTrips)
            {
                temp.AddListeners(trips);
            }

            return temp;
        }
    }
}
