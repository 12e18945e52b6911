/*
 * Chooses a heater power byte for one temperature zone from its type and readings. Cryo and Pid
 * zones pass heaterMax through unchanged. Valve zones are either fully on or off. All other zone
 * types use a control formula worked in tenths of a degree and capped at heaterMax. The interface
 * overload only unpacks an IBitBdn and calls the full overload.
 */
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Lib
{
    static class BitBdn
    {
        internal static BitBdnResult Generate(TemperatureZoneTypes zoneType, IBitBdn bitbdn)
        {
            return Generate(zoneType, bitbdn.HeaterMax, bitbdn.Actual, bitbdn.Setpoint, bitbdn.VT1, bitbdn.VT2, bitbdn.C1, bitbdn.C2, bitbdn.C3);
        }

        internal static BitBdnResult Generate(TemperatureZoneTypes zoneType, byte heaterMax, double actual, double setpoint, double vt1, double vt2, double c1, double c2, double c3)
        {

            if (zoneType == TemperatureZoneTypes.Cryo)
            {
                return new BitBdnResult( heaterMax );
            }

            else if (zoneType == TemperatureZoneTypes.Pid)
            {
                return new BitBdnResult( heaterMax );
            }

            else if (zoneType == TemperatureZoneTypes.Valve)
            {
                // Only an exact double.MaxValue setpoint yields 255; every other setpoint,
                // including infinity, yields 0.
                if( setpoint == double.MaxValue )
                    return new BitBdnResult( byte.MaxValue );
                return new BitBdnResult( 0 );
            }

            else
            {
                var tDiff = 0.0;

                // multiplier used to adjust numbers to one decimal place
                const double multiplier = 10.0;

                // Readings are scaled by ten. For example, actual 20.0, setpoint 25.0, vt2 19.5,
                // c1 0, c2 1 and c3 2 give 200, 250 and 195 and tDiff 50, so power is (640 + 50 -
                // 2*5/50)/10 = 68.98.
                var priorActual = vt2 * multiplier;
                var bitBdnActual = actual * multiplier;
                var bitBdnSetpoint = setpoint * multiplier;

                // calculate the deviation from actual and setpoint
                tDiff = (bitBdnSetpoint - bitBdnActual);
                // A zero deviation would divide the c3 term by zero, so it becomes 1.0; the c2
                // term still uses the real zero difference.
                if (tDiff == 0)
                    tDiff = 1.0;

                // calculate the power level for the heater
                var powerAsDouble = (640.0 + c1 + c2 * (bitBdnSetpoint - bitBdnActual) - c3 * (bitBdnActual - priorActual) / tDiff) / multiplier;

                // limit power level to power settings in firmware
                // firmware will handle actual HW max power limitation
                var power = Bytes.LimitToByte(powerAsDouble);
                // The byte power never exceeds heaterMax, even when the formula asks for more.
                if (power > heaterMax)
                    power = heaterMax;
                // The constructor order puts actual into VT1 and the incoming vt1 into VT2,
                // shifting the readings one step. The initializer keeps the intermediate figures
                // for inspection.
                return new BitBdnResult( power, actual, vt1 )
                {
                    tDiff = tDiff,
                    multiplier = multiplier,
                    priorActual = priorActual,
                    bitBdnActual = bitBdnActual,
                    bitBdnSetpoint = bitBdnSetpoint,
                    powerAsDouble = powerAsDouble
                };
            }
        }
    }
}
