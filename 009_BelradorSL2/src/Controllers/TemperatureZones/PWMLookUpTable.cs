/*
 * Turns an 8-bit power level into an on/off pulse stream. Powers 1–255 fall into ten tiers, and
 * each tier has a ten-slot pattern with one to ten true slots. Each GetNextPulse call returns the
 * next slot of the current pattern. The constructor builds both power-keyed maps once.
 * DoesIndexNeedToReset then restarts a pattern after ten slots, after power 0, or when the tier
 * changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    sealed class PWMLookUpTable
    {
        /// <summary>
        /// Inclusive upper power for each tier; PopulateTables moves to the next tier once the
        /// power exceeds the current break.
        /// </summary>
        static readonly byte[] _TierBreaks = new byte[] { 26, 51, 77, 102, 128, 153, 179, 204, 230, 255 };
        static readonly bool[] _Pulse10 = new bool[] { true, false, false, false, false, false, false, false, false, false };
        static readonly bool[] _Pulse20 = new bool[] { true, false, false, false, false, true, false, false, false, false };
        static readonly bool[] _Pulse30 = new bool[] { true, false, false, true, false, false, true, false, false, false };
        static readonly bool[] _Pulse40 = new bool[] { true, false, true, false, false, true, false, true, false, false };
        static readonly bool[] _Pulse50 = new bool[] { true, false, true, false, true, false, true, false, true, false };
        static readonly bool[] _Pulse60 = new bool[] { true, true , false, true, false, true, false, true, false, true };
        static readonly bool[] _Pulse70 = new bool[] { true, true , false, true, true, false, true, true, true, false };
        static readonly bool[] _Pulse80 = new bool[] { true, true , false, true, true, true, true, false, true, true };
        static readonly bool[] _Pulse90 = new bool[] { true, true , true, true, true, false, true, true, true, true };
        static readonly bool[] _Pulse100 = new bool[] { true, true , true, true, true, true, true, true, true, true };

        /// <summary>
        /// Indexed by tier level, so tier 0 uses _Pulse10 and tier 9 uses _Pulse100; every power in
        /// a tier shares the same static array.
        /// </summary>
        static readonly bool[][] _PulseTablesByTierLevel = new bool[][] { _Pulse10, _Pulse20, _Pulse30, _Pulse40, _Pulse50, _Pulse60, _Pulse70, _Pulse80, _Pulse90, _Pulse100 };

        readonly ReadOnlyDictionary<byte, bool[]> _PWMTableByPower;
        readonly Dictionary<byte, int> _TierLevelByPower = new Dictionary<byte, int>();

        byte _CurrentPower;
        internal int Index { get; private set; }

        internal PWMLookUpTable()
        {
            _PWMTableByPower = PopulateTables();
        }

        internal bool GetNextPulse(byte power)
        {
            // The reset check runs first because it compares the new power with the previous
            // _CurrentPower before that value is overwritten.
            if (DoesIndexNeedToReset(power)) {
                ResetIndex();
            }
            _CurrentPower = power;
            // Power 0 has no table entry, so it returns off here without a lookup and leaves Index
            // unchanged.
            if (_CurrentPower == 0) {
                return false;
            }
            else {
                // Example: power 40 is tier 1, so ten calls yield
                // true,false,false,false,false,true,false,false,false,false; the eleventh call
                // sees Index 10 and restarts.
                return _PWMTableByPower[power][Index++];
            }
        }

        bool DoesIndexNeedToReset(byte power)
        {
            if (Index > 9) {
                return true;
            }
            else if (_CurrentPower == power) {
                return false;
            }

            // Coming up from 0 restarts the pattern at its first slot, which is true in every
            // pattern.
            if (_CurrentPower == 0) {
                return true;
            }
            else if (power == 0) {
                return false;
            }
            else {
                // A change within one tier keeps the position, so 30 to 50 (both tier 1) continues
                // mid-pattern, while 50 to 52 (tier 1 to tier 2) restarts.
                var curTierLevel = _TierLevelByPower[_CurrentPower];
                var newTierLevel = _TierLevelByPower[power];

                if (curTierLevel == newTierLevel) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Called from the constructor; besides returning the pattern map, it fills
        /// _TierLevelByPower, which the field initializer has already created.
        /// </summary>
        ReadOnlyDictionary<byte, bool[]> PopulateTables()
        {
            var pwmTableByPower = new Dictionary<byte, bool[]>();

            int tierLevel = 0;
            byte tierBreak = _TierBreaks[tierLevel];

            // The byte loop stops below 255 because i++ at 255 would wrap to 0 and never end, so
            // 255 is added after the loop. Trace: 1–26 are tier 0; 27 exceeds 26 and moves to tier
            // 1 with break 51; 231–255 are tier 9.
            for (byte i = 1; i < 255; i++) {
                if (i > tierBreak) {
                    tierBreak = _TierBreaks[++tierLevel];
                }
                _TierLevelByPower.Add(i, tierLevel);
                pwmTableByPower.Add(i, _PulseTablesByTierLevel[tierLevel]);
            }
            _TierLevelByPower.Add(255, tierLevel);
            pwmTableByPower.Add(255, _PulseTablesByTierLevel[tierLevel]);
            return new ReadOnlyDictionary<byte, bool[]>(pwmTableByPower);
        }

        void ResetIndex()
        {
            Index = 0;
        }
    }
}
