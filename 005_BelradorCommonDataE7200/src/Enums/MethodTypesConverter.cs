/*
 * Converts between method extension strings, MethodTypes values and integer codes. FromString
 * parses an extension regardless of case, ToInt32 gives a method's integer code, and
 * GetExtensionsString maps a method back to its extension. For each of the seven file-backed
 * methods, FromString(m.GetExtensionsString()) returns m. Unmatched input falls back to NONE, 0 or
 * "NONE".
 */
using System;

namespace Belrador.Common.Data.E7200.Enums
{
    public static class MethodTypesConverter
    {
        public static MethodTypes FromString(string value)
        {
            // Null, empty or whitespace-only input returns NONE here, before ToUpper, which would
            // throw on null.
            if (String.IsNullOrWhiteSpace(value))
            {
                return MethodTypes.NONE;
            }

            // For example, "mpt3" becomes "MPT3" and yields MPT.
            switch (value.ToUpper())
            {
                case "MPT3":
                    return MethodTypes.MPT;
                case "CTD3":
                    return MethodTypes.CTD;
                case "LP13":
                    return MethodTypes.LP1;
                case "MIL3":
                    return MethodTypes.MIL;
                case "CTS":
                    return MethodTypes.CTS;
                case "CTSC2":
                    return MethodTypes.CTSC2;
                case "CTSLN2":
                    return MethodTypes.CTSLN2;
                default:
                    return MethodTypes.NONE;
            }
        }

        public static Int32 ToInt32(MethodTypes methodType)
        {
            switch(methodType)
            {
                case MethodTypes.CTD:
                    return 1;
                case MethodTypes.MPT:
                    return 2;
                case MethodTypes.MIL:
                    return 3;
                case MethodTypes.LP1:
                    return 4;       
                case MethodTypes.CTS:
                    return 5;
                case MethodTypes.CTSC2:
                    return 6;
                case MethodTypes.CTSLN2:
                    return 7;
                // NONE and MSD both land here, so MSD gives 0 rather than its enum value 8.
                default:
                    return 0;
            }
        }

        public static String GetExtensionsString(this MethodTypes methodType)
        {
            switch(methodType)
            {
                case MethodTypes.CTD:
                    return "CTD3";
                case MethodTypes.MPT:
                    return "MPT3";
                case MethodTypes.LP1:
                    return "LP13";
                case MethodTypes.MIL:
                    return "MIL3";
                case MethodTypes.CTS:
                    return "CTS";
                case MethodTypes.CTSC2:
                    return "CTSC2";
                case MethodTypes.CTSLN2:
                    return "CTSLN2";
                // MSD has no extension of its own, so it returns "NONE", which FromString maps
                // back to NONE.
                default:
                    return "NONE";
            }
        }
    }
}
