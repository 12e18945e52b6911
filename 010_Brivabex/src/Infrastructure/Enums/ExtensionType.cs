/*
 * Maps an ExtensionTypes value to its short code string. Each 3-suffixed member and its
 * V3-prefixed twin share one string, and CTS has its own. NONE gives an empty string, and any
 * other member throws.
 */
using System;

namespace Brivabex.Infrastructure.Enums
{
    public static class ExtensionType
    {
        public static string GetStringFromExtensionType(ExtensionTypes extensionType)
        {
            string extensionTypeString = string.Empty;
            
            // NONE fails this check and skips the switch, so the method returns string.Empty
            // rather than throwing.
            bool IsValidItem = CheckIsValidExtensionType(extensionType);
            if (IsValidItem)
            {
                // Example: V3MPT and MPT3 both reach GetMPTString and return "MPT3". A member with
                // no case here reaches the default and throws.
                switch (extensionType)
                {
                    case ExtensionTypes.CTD3:
                    case ExtensionTypes.V3CTD:
                        extensionTypeString = GetCTDString();
                        break;
                    case ExtensionTypes.MPT3:
                    case ExtensionTypes.V3MPT:
                        extensionTypeString = GetMPTString();
                        break;
                    case ExtensionTypes.MIL3:
                    case ExtensionTypes.V3MIL:
                        extensionTypeString = GetMilString();
                        break;
                    case ExtensionTypes.LP13:
                    case ExtensionTypes.V3LP1:
                        extensionTypeString = GetLP1String();
                        break;
                    case ExtensionTypes.CTS:
                        extensionTypeString = GetCTSString();
                        break;
                    default:
                        // Reached by any member that passed validation but has no case above, so
                        // callers get an exception rather than an empty string.
                        throw new Exception("Invalid extension Type, validation failed");
                }
            }
            return extensionTypeString;
        }

        private static string GetCTSString()
        {
            return "CTS";
        }

        private static bool CheckIsValidExtensionType(ExtensionTypes extensionType)
        {
            bool returnBool = true;

            if (extensionType.Equals(null) || extensionType.Equals(ExtensionTypes.NONE))
            {
                returnBool = false;
            }

            return returnBool;
        }

        private static string GetCTDString()
        {
            return "CTD3";
        }

        private static string GetMPTString()
        {
            return "MPT3";
        }

        private static string GetMilString()
        {
            return "MIL3";
        }
        private static string GetLP1String()
        {
            return "LP13";
        }
    }
}
