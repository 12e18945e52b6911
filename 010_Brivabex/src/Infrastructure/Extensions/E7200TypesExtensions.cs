/*
 * Maps each E7200Types value to what the rest of the program needs from it: a label for the views,
 * several capability flags, an exact-match test per variant and a default MethodTypes. Every
 * method is a plain switch or equality test on the enum and keeps no state, so they can be called
 * anywhere and in any order. A value that a switch does not list falls to that switch's fallback:
 * "--Select--", false, or the caller's own default method.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Infrastructure.Extensions
{
    public static class E7200TypesExtensions
    {
        /// <summary>
        /// Returns the string that the views use to label the unit type.
        /// </summary>
        /// <param name="e7200Type"></param>
        /// <returns></returns>
        public static string GetDisplayName(this E7200Types e7200Type)
        {
            // Error, IsNot7200 and any value outside the listed members (such as an integer cast
            // to the enum) all give the same "--Select--" placeholder, so the label alone cannot
            // tell a missing type from a non-7200 one.
            switch (e7200Type)
            {
                case E7200Types.Error:
                    return "--Select--";
                case E7200Types.IsNot7200:
                    return "--Select--";
                case E7200Types.Is7200:
                    return "7200 w/o Loop";
                case E7200Types.Is7200WithLoop:
                    return "7200 w/ Loop";
                case E7200Types.Is7200Cts:
                    return "7200 CTS";
                case E7200Types.Is7200CtsC2:
                    return "7200 CTS C2";
                case E7200Types.Is7200CtsLN2:
                    return "7200 CTS LN2";

            }

            return "--Select--";
        }

        public static bool CanUse7032And7410(this E7200Types type)
        {
            // True only for the two non-CTS variants, Is7200 and Is7200WithLoop; the three CTS
            // variants, Error, IsNot7200 and any unlisted value give false.
            switch (type)
            {
                case E7200Types.Is7200:
                case E7200Types.Is7200WithLoop:
                    return true;
                case E7200Types.Is7200Cts:
                case E7200Types.Is7200CtsC2:
                case E7200Types.Is7200CtsLN2:
                    return false;
                default:
                    return false;
            }
        }

    

        /// <summary>
        /// Uses CTS Valve instead of Collumn valve in diags and wherever else its used.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool UsesCtsValves(this E7200Types type)
        {
            // For each of the five 7200 variants this gives the opposite of CanUse7032And7410;
            // Error, IsNot7200 and unlisted values give false in both.
            switch (type)
            {
                case E7200Types.IsNot7200:
                case E7200Types.Is7200:
                case E7200Types.Is7200WithLoop:
                    return false;
                case E7200Types.Is7200Cts:
                case E7200Types.Is7200CtsC2:
                case E7200Types.Is7200CtsLN2:
                    return true;
                default:
                    return false;
            }
        }

        public static bool HasCryoTrap3(this E7200Types type)
        {
            // Plain Is7200Cts is the only 7200 variant that gives false here; its C2 and LN2 forms
            // give true. Error and IsNot7200 reach default and give false.
            switch (type)
            {
                case E7200Types.Is7200:
                    return true;
                case E7200Types.Is7200WithLoop:
                    return true;
                case E7200Types.Is7200Cts:
                    return false;
                case E7200Types.Is7200CtsC2:
                    return true;
                case E7200Types.Is7200CtsLN2:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Each of these five tests matches one member exactly, so Is7200 is false for
        /// Is7200WithLoop and for the CTS variants; CanUse7032And7410 or UsesCtsValves test a whole
        /// group.
        /// </summary>
        public static bool Is7200(this E7200Types type)
        {
            return type == E7200Types.Is7200;
        }
        public static bool Is7200Cts(this E7200Types type)
        {
            return type == E7200Types.Is7200Cts;
        }
        public static bool Is7200CtsC2(this E7200Types type)
        {
            return type == E7200Types.Is7200CtsC2;
        }
        public static bool Is7200CtsLN2(this E7200Types type)
        {
            return type == E7200Types.Is7200CtsLN2;
        }
        public static bool Is7200WithLoop(this E7200Types type)
        {
            return type== E7200Types.Is7200WithLoop;
        }

        /// <summary>
        /// The default method of the variant; a variant with none of its own gives otherwise.
        /// </summary>
        public static MethodTypes GetDefaultMethod(this E7200Types e7200Type, MethodTypes otherwise)
        {
            // Plain Is7200, IsNot7200 and Error have no case, so they return otherwise unchanged:
            // Is7200 with otherwise set to CTD gives CTD, while Is7200Cts gives CTS whatever
            // otherwise is.
            switch (e7200Type)
            {
                case E7200Types.Is7200WithLoop:
                    return MethodTypes.CTD;
                case E7200Types.Is7200Cts:
                    return MethodTypes.CTS;
                case E7200Types.Is7200CtsC2:
                    return MethodTypes.CTSC2;
                case E7200Types.Is7200CtsLN2:
                    return MethodTypes.CTSLN2;
                default:
                    return otherwise;
            }
        }

        /// <summary>
        /// Treats every value except Error as valid, IsNot7200 included.
        /// </summary>
        private static bool CheckIsValid7200Type(E7200Types e7200Type)
        {
            return e7200Type != E7200Types.Error;
        }
    }
}
