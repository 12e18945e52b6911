/*
 * Map for the 7016CA2 inlet. It adds, through IMultiPositionValves, one int item under the group
 * key "MultiPositionValve" with the name "MultiPositionValve1", read through the base's
 * SetMapItemKey.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2
{
    public sealed class Instrument7016CA2Map : RotaryMapBase, IMultiPositionValves
    {
        public Instrument7016CA2Map(string calibrationPath, string settingsPath) : base(calibrationPath, settingsPath)
        {
            //Empty
        }

        public int MultiPositionValve1 => SetMapItemKey<int>("MultiPositionValve", "MultiPositionValve1");
    }
}
