using System;

namespace Belrador.Common.Functions.Scientific
{
    /// <summary>
    /// Every conversion goes through psi, so converting between two other units takes two calls.
    /// </summary>
    public static class PressureConverter
    {
        /// <summary>
        /// Nominal sea-level absolute pressure in psi; FlowRateTracker uses the same value as its
        /// default atmosphere.
        /// </summary>
        public const double SEA_LEVEL_PSIA = 14.7;

        /// <summary>
        /// Converts PSI to KiloPascals.
        /// </summary>
        public static double ConvertToKiloPascalFromPsi(double psi)
        {
            // For example, 14.7 psi gives about 101.35 kPa.
            return psi * 6.89475728;
        }

        /// <summary>
        /// Converts PSI to InchHg.
        /// </summary>
        public static double ConvertToInchHgFromPsi(double psi)
        {
            return psi * 2.0360206576;
        }

        /// <summary>
        /// Converts PSI to Millibar.
        /// </summary>
        public static double ConvertToMillibarFromPsi(double psi)
        {
            return psi * 68.9475728;
        }

        /// <summary>
        /// Converts PSI to MillimeterHg.
        /// </summary>
        public static double ConvertToMillimeterHgFromPsi(double psi)
        {
            return psi * 51.714924102;
        }

        /// <summary>
        /// Converts InchHg to PSI.
        /// </summary>
        public static double ConvertToPsiFromInchHg(double inHg)
        {
            return inHg / 2.0360206576;
        }

        /// <summary>
        /// Converts KiloPascal to PSI.
        /// </summary>
        public static double ConvertToPsiFromKiloPascal(double kPa)
        {
            return kPa / 6.89475728;
        }

        /// <summary>
        /// Converts Millibar to PSI.
        /// </summary>
        public static double ConvertToPsiFromMillibar(double mbar)
        {
            return mbar / 68.9475728;
        }

        /// <summary>
        /// Converts MillimeterHg to PSI.
        /// </summary>
        public static double ConvertToPsiFromMillimeterHg(double mmHg)
        {
            return mmHg / 51.714924102;
        }

        /// <summary>
        /// Converts Torr to PSI.
        /// </summary>
        public static double ConvertToPsiFromTorr(double torr)
        {
            // The Torr factor differs slightly from the mmHg factor, so the two units give
            // slightly different results for the same pressure.
            return torr / 51.71493186;
        }

        /// <summary>
        /// Converts PSI to Torr.
        /// </summary>
        public static double ConvertToTorrFromPsi(double psi)
        {
            return psi * 51.71493186;
        }

        /// <summary>
        /// Converts absolute pressure to gauge.
        /// </summary>
        public static double ConvertToGaugeFromAbsoute(double absolutePressure, double atmosphericPressure)
        {
            // Both arguments must be in the same unit; 20 psia at 14.7 psia atmosphere gives 5.3
            // psig.
            return absolutePressure - atmosphericPressure;
        }

        /// <summary>
        /// Converts a gauge pressure to absolute.
        /// </summary>
        public static double ConvertToAbsoluteFromGauge(double gaugePressure, double atmosphericPressure)
        {
            // Inverse of the gauge conversion; the units must match.
            return atmosphericPressure + gaugePressure;
        }

        ///<Summary>
        /// Rounds the pressure display based on the unit of measurement.
        ///</Summary>
        public static string RoundDisplayValue(double pressure, Enums.PressureUnitOfMeasure unitOfMeasure)
        {
            // The digit count depends on the magnitude, so negative gauge readings are formatted
            // the same way as positive ones.
            double press = Math.Abs(pressure);

            switch (unitOfMeasure)
            {
                case Enums.PressureUnitOfMeasure.Psi:
                    // Psi and inHg show one decimal above 1 and two at 1 or below, so small
                    // readings keep precision. For example, 0.5 gives "0.50".
                    if (press > 1)
                        return pressure.ToString("N1");
                    else
                        return pressure.ToString("N2");

                case Enums.PressureUnitOfMeasure.InHg:
                    if (press > 1)
                        return pressure.ToString("N1");
                    else
                        return pressure.ToString("N2");

                // MmHg, kPa, mbar and Torr show whole numbers from 10 upward and one decimal below
                // 10.
                case Enums.PressureUnitOfMeasure.MmHg:
                    if (press >= 10)
                        return pressure.ToString("N0");
                    else
                        return pressure.ToString("N1");

                case Enums.PressureUnitOfMeasure.KPa:
                    if (press >= 10)
                        return pressure.ToString("N0");
                    else
                        return pressure.ToString("N1");

                case Enums.PressureUnitOfMeasure.Millibar:
                    if (press >= 10)
                        return pressure.ToString("N0");
                    else
                        return pressure.ToString("N1");

                case Enums.PressureUnitOfMeasure.Torr:
                    if (press >= 10)
                        return pressure.ToString("N0");
                    else
                        return pressure.ToString("N1");
            }

            // A unit not listed above falls back to the default unrounded text.
            return pressure.ToString();
        }
    }
}
