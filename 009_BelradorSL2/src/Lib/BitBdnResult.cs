/*
 * Carries the heater power picked by BitBdn.Generate, plus VT readings and intermediate figures
 * when the formula branch ran.
 */
namespace Belrador.SL2.Lib
{
    sealed class BitBdnResult
    {
        internal BitBdnResult( byte heaterPower, double vt1, double vt2 )
        {
            IgnoreVT = false;
            HeaterPower = heaterPower;
            VT1 = vt1;
            VT2 = vt2;
        }

        /// <summary>
        /// Passthrough and valve results use this constructor: IgnoreVT is true and VT1 and VT2
        /// stay 0.
        /// </summary>
        internal BitBdnResult( byte heaterPower )
        {
            IgnoreVT = true;
            HeaterPower = heaterPower;
        }

        internal byte HeaterPower { get; }
        internal double VT1 { get; }
        internal double VT2 { get; }
        internal bool IgnoreVT { get; }

        /// <summary>
        /// Set only by the formula branch's initializer; other results leave all six at 0.
        /// </summary>
        internal double tDiff { get; set; }
        internal double multiplier { get; set; }
        internal double priorActual { get; set; }
        internal double bitBdnActual { get; set; }
        internal double bitBdnSetpoint { get; set; }
        internal double powerAsDouble { get; set; }
    }
}
