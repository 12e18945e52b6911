/*
 * Maps inlet numbers 1 to 4 onto eight-port valve positions, shifted by one, so inlet 1 selects
 * Sample2 and inlet 4 selects Sample5.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Infrastructure.Converters
{
    static class EightPortValveConvertors
    {
        public static EightPortValvePositions ConvertInletToPosition
            (InletTypes inlet)
        {
            // Converts the enum to its underlying number; only the numbers 1 to 4 map to a
            // position.
            return InternalConvert(Convert.ToInt32(inlet));
        }

        public static EightPortValvePositions ConvertInletToPosition
            (int inlet)
        {
            return InternalConvert(inlet);
        }

        private static EightPortValvePositions InternalConvert
            (int inlet)
        {
            if (inlet == 1) return EightPortValvePositions.Sample2;
            if (inlet == 2) return EightPortValvePositions.Sample3;
            if (inlet == 3) return EightPortValvePositions.Sample4;
            if (inlet == 4) return EightPortValvePositions.Sample5;
            // Any other number, including 0, throws NotImplementedException.
            throw new NotImplementedException("Invalid Inlet");
        }
    }
}
