/*
 * Computes standard-atmosphere pressure from altitude. The geometric altitude is turned into
 * geopotential height, the layer temperature is taken from that height, and the layer containing
 * it selects a power-law or exponential formula anchored at that layer's base pressure. The psia
 * entry point converts feet to meters, runs the pascal calculation and converts kilopascals to
 * psi. The work is done in float and widened to double only at the end.
 */
using Belrador.Common.Functions.Scientific;
using System;

namespace Belrador.Common.Functions.Scientific
{
    public static class AtmosphericPressure
    {
        const float EARTH_RADIUS_KM = 6356.766f;

        ///<Summary>
        /// Get the standard atmospheric pressure at a given elevation in meters.
        /// Only valid until 86km.
        ///</Summary>
        public static float GetStandardPressureInPascals(float altitudeMeters)
        {
            float altKm = altitudeMeters / 1000;
            float H = GetGeopotential(altKm);
            // A geopotential height above 84.85 km throws from GetStandardTemperature here, before
            // any pressure layer is chosen.
            float T = GetStandardTemperature(H);

            // At sea level H is 0, T is 288.15 and the ratio is 1, so the result is exactly 101325
            // Pa.
            if (H <= 11)
                return 101325 * Convert.ToSingle(Math.Pow(Convert.ToDouble((288.15f / T)), Convert.ToDouble(-5.255877f)));
            else if (H <= 20)
                return 22632.06f * Convert.ToSingle(Math.Exp(Convert.ToDouble(-0.1577f * (H - 11))));
            else if (H <= 32)
                return 5474.889f * Convert.ToSingle(Math.Pow(Convert.ToDouble((216.65f / T)), Convert.ToDouble(34.16319f)));
            else if (H <= 47)
                return 868.0187f * Convert.ToSingle(Math.Pow(Convert.ToDouble((228.65f / T)), Convert.ToDouble(12.2011f)));
            else if (H <= 51)
                return 110.9063f * Convert.ToSingle(Math.Exp(Convert.ToDouble(-0.1262f * (H - 47))));
            else if (H <= 71)
                return 66.93887f * Convert.ToSingle(Math.Pow(Convert.ToDouble((270.65f / T)), Convert.ToDouble(-12.2011f)));
            else if (H <= 84.85)
                return 3.95642f * Convert.ToSingle(Math.Pow(Convert.ToDouble((214.65f / T)), Convert.ToDouble(-17.0816f)));
            else
                throw new Exception("Altitude must be less than 86 km.");
        }

        ///<Summary>
        /// Get the standard atmospheric pressure at a given elevation in feet.
        ///</Summary>
        public static double GetStandardPressureInPsia(double altitudeFeet)
        {
            float alt = Convert.ToSingle(altitudeFeet);
            float altM = Convert.ToSingle(LengthConverter.ConvertToMetersFromFeet(alt));
            double pressPa = Convert.ToDouble(GetStandardPressureInPascals(altM));
            double pressKPa = pressPa / 1000;
            double pressPSI = PressureConverter.ConvertToPsiFromKiloPascal(pressKPa);
            // At 0 ft this gives 101325 Pa, then 101.325 kPa, then about 14.696 psi.
            return pressPSI;
        }

        private static float GetGeopotential(float altitudeKm)
        {
            // Returns geopotential height in km; a geometric altitude of 86 km gives about 84.85,
            // the top of the tables.
            return (EARTH_RADIUS_KM * altitudeKm) / (EARTH_RADIUS_KM + altitudeKm);
        }

        private static float GetStandardTemperature(float geopotHeight)
        {
            // Adjacent layers meet at their boundaries: at H 11 both give 216.65 K, at 32 both
            // give 228.65, at 47 both give 270.65, and at 71 both give 214.65.
            if (geopotHeight <= 11)
                return 288.15f - (6.5f * geopotHeight);
            else if (geopotHeight <= 20)
                return 216.65f;
            else if (geopotHeight <= 32)
                return 196.65f + geopotHeight;
            else if (geopotHeight <= 47)
                return 228.65f + (2.8f * (geopotHeight - 32));
            else if (geopotHeight <= 51)
                return 270.65f;
            else if (geopotHeight <= 71)
                return 270.65f - (2.8f * (geopotHeight - 51));
            else if (geopotHeight <= 84.85)
                return 214.65f - (2 * (geopotHeight - 71));
            else
                throw new Exception("geopotential height must be less than 84.85 km.");
        }
    }
}
