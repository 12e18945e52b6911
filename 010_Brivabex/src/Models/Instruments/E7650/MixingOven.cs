/*
 * Resolves the mixing oven's analog output again each time the property is read.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Brivabex.Models.Instruments.E7650
{
    internal class MixingOven : IMixingOven
    {
		private readonly IUnicardComponents _UnicardComponents;

		internal MixingOven(IUnicardComponents components)
		{
			_UnicardComponents = components;
		}

		public IComponentSetValue<byte> MixingOvenDAC => _UnicardComponents.GetAnalogOut("MixingOvenDAC");
	}
}
