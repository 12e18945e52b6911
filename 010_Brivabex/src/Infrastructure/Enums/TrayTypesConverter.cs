/*
 * Converts between tray letter strings and TrayTypes. The nine listed letters round-trip through
 * FromString and ToString, while None maps to and from an empty string.
 */
using System;

namespace Brivabex.Infrastructure.Enums
{
    public static class TrayTypesConverter
    {
        public static TrayTypes FromString(string value)
        {
            if(string.IsNullOrEmpty(value))
            {
                return TrayTypes.None;
            }

            // Matching is exact and case-sensitive: "a", " A" or "AB" all fall through to None, as
            // do null and empty input above.
            switch(value)
            {
                case "A":
                    return TrayTypes.A;
                case "B":
                    return TrayTypes.B;
                case "C":
                    return TrayTypes.C;
                case "D":
                    return TrayTypes.D;
                case "F":
                    return TrayTypes.F;
                case "O":
                    return TrayTypes.O;
                case "S":
                    return TrayTypes.S;
                case "T":
                    return TrayTypes.T;
                case "P":
                    return TrayTypes.P;
            }

            return TrayTypes.None;
        }

        public static string ToString(TrayTypes trayType)
        {
            if (trayType.Equals(TrayTypes.None))
            {
                return string.Empty;
            }
            // Uses the enum's own member name, so TrayTypes.T gives "T", which FromString maps
            // back to T.
            return trayType.ToString();
        }
    }
}
