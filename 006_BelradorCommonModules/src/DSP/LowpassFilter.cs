/*
 * Computes lowpass coefficients for the BiQuad base from its sample rate, cutoff and Q, using a
 * tangent prewarp k and one shared normalizer.
 */
using Belrador.Common.Modules.DSP.Base;
using System;

namespace Belrador.Common.Modules.DSP
{
    public class LowpassFilter : BiQuad
    {
        #region Constructors

        public LowpassFilter(int sampleRate, double frequency) : base(sampleRate, frequency)
        {
        }

        #endregion Constructors

        #region Methods

        protected override void CalculateBiQuadCoefficients()
        {
            // Example: Frequency at a quarter of SampleRate gives k = 1, so norm = 1/(2 + 1/Q).
            double k = Math.Tan(Math.PI * Frequency / SampleRate);
            double norm = 1 / (1 + k / Q + k * k);

            A0 = k * k * norm;
            A1 = 2 * A0;
            A2 = A0;

            B1 = 2 * (k * k - 1) * norm;
            B2 = (1 - k / Q + k * k) * norm;
        }

        #endregion Methods
    }
}
