/*
 * Exposes the mixing oven DAC through an IComponentSetValue<byte> member.
 */
using Belrador.SL2.Models.Base;

namespace Brivabex.Models.Instruments.E7650
{
    internal interface IMixingOven
    {
        IComponentSetValue<byte> MixingOvenDAC { get; }
    }
}
