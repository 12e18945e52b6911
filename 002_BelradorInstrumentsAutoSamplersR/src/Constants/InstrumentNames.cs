/*
 * Model name strings for the rotary inlets; E7016CA2 holds "E7016", not its own name.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Constants
{
    public static class InstrumentNames
    {
        public const string E7016CA2 = "E7016";
        public const string E7016D = "7016D";
        public const string E7032 = "7032";
        public const string E7032D = "7032D";
    }
}
