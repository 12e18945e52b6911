/*
 * Builds a lookup table of allowed temperature ranges, keyed first by instrument type and then by
 * heater zone, and answers range queries against it. GetDictionary runs once through the static
 * field initializer. It visits every E7200Types value and every TempZones value, and adds a
 * Range<double> only for the combinations its switch names. ContainsKeys checks both levels of the
 * table, and GetRange returns the stored range. When the pair is absent, GetRange returns a
 * zero-width range built from (0, 0). No method here modifies the table after it is built.
 */
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Functions.Mathematics;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Temperatures
{
    public static class TemperatureValidationHelper
    {
        #region Fields

        /// <summary>
        /// Filled by GetDictionary when the class is first initialized, so the table is complete
        /// before ContainsKeys or GetRange can run. If building it threw, the class would fail to
        /// initialize and every later call into it would fail too.
        /// </summary>
        private static Dictionary<E7200Types, Dictionary<TempZones, Range<double>>> _TempetureValues = GetDictionary();

        #endregion Fields

        #region Enums

        /// <summary>
        /// Error, the zero and default value, never appears in the switch below. C2TrapHtr has a
        /// case that adds nothing. Neither zone ever gets a range, so GetRange returns (0, 0) for
        /// them under every type.
        /// </summary>
        public enum TempZones
        {
            Error,
            M1,
            M1Bulkhead,
            M2,
            M2Bulkhead,
            M3,
            RotaryValvePlate,
            SampleLineHtr,
            GCTransferLineHtr,
            C2TrapHtr,
            Gripper,
            TransferLine,
            Oven,
            MixingOven,
            LoopBlock,
            LineToJunction,
            TransferLineTo7200
        }

        #endregion Enums

        #region Methods

        /// <summary>
        /// Produces a two-level map of type to zone to range. The outer loop is over types and the
        /// inner loop over zones, with one switch per zone deciding the range for the current type.
        /// In every entry the first constructor argument is lower than the second. A type whose
        /// branches match no zone at all ends up with no outer key.
        /// </summary>
        private static Dictionary<E7200Types, Dictionary<TempZones, Range<double>>> GetDictionary()
        {
            var toReturn = new Dictionary<E7200Types, Dictionary<TempZones, Range<double>>>();

            // Enum.GetValues yields every declared member, so any E7200Types value not tested in
            // the branches below simply collects no zones and is dropped at the Count check.
            foreach (E7200Types type in System.Enum.GetValues(typeof(E7200Types)))
            {
                // A fresh inner dictionary per type, combined with each zone being visited once,
                // means Add never meets a duplicate key and cannot throw here.
                var item = new Dictionary<TempZones, Range<double>>();

                foreach (TempZones zone in System.Enum.GetValues(typeof(TempZones)))
                {
                    // There is no default case, so any zone not listed (currently Error) adds no
                    // entry.
                    switch (zone)
                    {
                        case TempZones.M1:
                            // Is7200 and Is7200WithLoop are tested together in every case, so they
                            // always receive identical ranges.
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(-180, 230));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                // Example: for Is7200Cts the M1 entry is (30, 210), whereas the
                                // plain and loop types allow down to -180.
                                item.Add(zone, new Range<double>(30, 210));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                // The LN2 variant permits sub-zero M1 values down to -40, unlike
                                // the other Cts variants, which start at 30.
                                item.Add(zone, new Range<double>(-40, 200));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 200));
                            }
                            break;

                        case TempZones.M1Bulkhead:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 150));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 150));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            break;

                        // M2 follows the same type split as M1, but with slightly different upper
                        // values, for example 240 for Is7200Cts against 210 on M1.
                        case TempZones.M2:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(-180, 230));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 240));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(-40, 210));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 210));
                            }
                            break;

                        case TempZones.M2Bulkhead:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 200));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 200));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            break;

                        // M3 is only added for Is7200 and Is7200WithLoop. Its range lies entirely
                        // at or below zero, (-190, 0). Every Cts variant gets no M3 entry.
                        case TempZones.M3:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(-190, 0));
                            }
                            break;

                        // RotaryValvePlate has the same range, (30, 170), for all five types
                        // tested.
                        case TempZones.RotaryValvePlate:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 170));
                            }
                            break;

                        // The sample line heater starts at 0 for most types. The LN2 variant
                        // instead gets (30, 150), with both a higher floor and a higher ceiling.
                        case TempZones.SampleLineHtr:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(0, 130));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(0, 130));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(30, 150));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(0, 130));
                            }
                            break;

                        // The GC transfer line heater has the same 0 to 140 span for the plain,
                        // loop and C2 types. Is7200Cts extends to 160, and the LN2 variant starts
                        // at 30.
                        case TempZones.GCTransferLineHtr:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(0, 140));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(0, 160));
                            }
                            else if (type == E7200Types.Is7200CtsLN2)
                            {
                                item.Add(zone, new Range<double>(30, 140));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(0, 140));
                            }
                            break;

                        // Deliberately adds nothing for any type, so GetRange(anyType, C2TrapHtr)
                        // always yields the (0, 0) fallback.
                        case TempZones.C2TrapHtr:
                            break;

                        // From Gripper through TransferLineTo7200 there is no Is7200CtsLN2 branch,
                        // so the LN2 type has no entries for these zones. GetRange returns (0, 0)
                        // for them.
                        case TempZones.Gripper:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            break;

                        // TransferLine mirrors the GC transfer line heater for the types it
                        // covers: 0 to 140, except Is7200Cts at 0 to 160.
                        case TempZones.TransferLine:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(0, 140));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(0, 160));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(0, 140));
                            }
                            break;

                        case TempZones.Oven:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 190));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 190));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 190));
                            }
                            break;

                        // The mixing oven has the narrowest upper limit of the heated zones, 100,
                        // for every type it covers.
                        case TempZones.MixingOven:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 100));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 100));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 100));
                            }
                            break;

                        // LoopBlock is given a range even for Is7200Cts and Is7200CtsC2, not only
                        // for the loop type.
                        case TempZones.LoopBlock:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            break;

                        case TempZones.LineToJunction:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(30, 165));
                            }
                            break;

                        case TempZones.TransferLineTo7200:
                            if (type == E7200Types.Is7200 || type == E7200Types.Is7200WithLoop)
                            {
                                // The literal 00 is simply zero. These values match TransferLine
                                // for the same types.
                                item.Add(zone, new Range<double>(00, 140));
                            }
                            else if (type == E7200Types.Is7200Cts)
                            {
                                item.Add(zone, new Range<double>(00, 160));
                            }
                            else if (type == E7200Types.Is7200CtsC2)
                            {
                                item.Add(zone, new Range<double>(00, 140));
                            }
                            break;
                    }
                }

                // Types that collected no zones are left out, so ContainsKeys fails at the first
                // level for them instead of finding an empty inner map.
                if (item.Count > 0) toReturn.Add(type, item);
            }

            return toReturn;
        }

        /// <summary>
        /// Reports whether a range is stored for this exact type and zone pair. The &amp;&amp;
        /// short-circuits, so the inner dictionary is only indexed once the type key is known to
        /// exist. Without that, the indexer would throw KeyNotFoundException for a type with no
        /// entries.
        /// </summary>
        public static bool ContainsKeys(E7200Types typeKey, TempZones zoneKey)
        {
            return _TempetureValues.Keys.Contains(typeKey) && _TempetureValues[typeKey].Keys.Contains(zoneKey);
        }

        /// <summary>
        /// Returns the stored range for the pair, or a new Range&lt;double&gt;(0, 0) when there is
        /// none. Example: GetRange(Is7200Cts, M2) gives (30, 240), while GetRange(Is7200CtsLN2,
        /// Gripper) finds no entry and gives (0, 0). No stored entry is (0, 0), so callers can
        /// treat that result as "no range defined", or call ContainsKeys first.
        /// </summary>
        public static Range<double> GetRange(E7200Types type, TempZones zone)
        {
            // Checking first keeps the double index below from throwing on a missing type or zone.
            if (ContainsKeys(type, zone))
                return _TempetureValues[type][zone];
            else
                return new Range<double>(0, 0);
        }

        #endregion Methods
    }
}
