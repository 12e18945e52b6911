using Belrador.Logging;
using Brivabex.Infrastructure.Converters;
using Brivabex.Infrastructure.Directories;
using System;
using System.Diagnostics;

namespace Brivabex.Infrastructure.Enums
{
    /// <summary>
    /// Maps BackFillPressurize values to screen labels, to the stored string form, and to whether a
    /// back-fill duration applies.
    /// </summary>
    public static class BackFillPressurizeConverter
    {
        /// <summary>
        /// Returns the screen label, so N2 gives "Nitrogen". An ArgumentOutOfRangeException is
        /// rethrown to the caller. Any other exception is logged and yields an empty string.
        /// </summary>
        public static string GetDisplayName
            (BackFillPressurize backFillValue)
        {
            string result = "";
            try
            {
                result = GetName(backFillValue);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Converts the specified BackFillPressurize value to a string.
        /// </summary>
        /// <param name="backFillValue">The BackFillPressurize value to convert to a string.</param>
        /// <returns>A string representation of the specified BackFillPressurize value.</returns>
        public static string ToString(BackFillPressurize backFillValue) // 20210203 Note: The naming conventions and caseing are the same as the data model which is saved as a string.
        {
            // These strings are what the data model stores, so they must match the enum member
            // names exactly. Error and None both write "None".
            switch (backFillValue)
            {
                case BackFillPressurize.N2: return "N2";
                case BackFillPressurize.InternalStandards: return "InternalStandards";
            }
            return "None";
        }

        /// <summary>
        /// Gets the BackFillPressurize value represented by a string.
        /// </summary>
        /// <param name="value">A string representation of a BackFillPressurize value.</param>
        /// <returns>A BackFillPressurize value represented by the specified string.</returns>
        public static BackFillPressurize FromString(string value) // 20210203 Note: The naming conventions and caseing are the same as the data model which is saved as a string.
        {
            // Null, empty, whitespace and any unrecognised text all read back as None, never
            // Error. The match is case-sensitive, so "n2" gives None.
            if (string.IsNullOrWhiteSpace(value))
                return BackFillPressurize.None;

            switch (value)
            {
                case "N2": return BackFillPressurize.N2;
                case "InternalStandards": return BackFillPressurize.InternalStandards;
            }
            return BackFillPressurize.None;
        }

        /// <summary>
        /// Screen labels differ from the stored names, so this stays apart from ToString. Error
        /// falls to the default branch and shows "None".
        /// </summary>
        private static string GetName
            (BackFillPressurize backFillValue)
        {
            string result = "";

            switch (backFillValue)
            {
                case BackFillPressurize.N2:
                    result = "Nitrogen";
                    break;

                case BackFillPressurize.InternalStandards:
                    result = "Int. Standard";
                    break;

                default:
                    result = "None";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Used to enable or disable BackFillDuration(model set method)
        /// </summary>
        public static bool IsBackFillDurationEnabled
            (BackFillPressurize backFillValue)
        {
            // A duration applies only to N2 and InternalStandards.
            return IsDurationEnabled(backFillValue);
        }

        /// <summary>
        /// used to enable or disable BackFillDuration (view model set method)
        /// </summary>
        public static bool IsBackFillDurationEnabled(string value)
        {
            // This is a substring match, so any text containing "N2" or "InternalStandards"
            // enables the duration. A null value throws NullReferenceException.
            if (value.Contains(nameof(BackFillPressurize.N2)) ||
                value.Contains(nameof(BackFillPressurize.InternalStandards)))
                return true;
            else
                return false;
        }

        private static bool IsDurationEnabled
            (BackFillPressurize backFillValue)
        {
            bool enabled = false;

            // Error is filtered out here, so it never reaches the switch and returns false.
            if (IsValid(backFillValue))
            {
                switch (backFillValue)
                {
                    case BackFillPressurize.Error:
                        enabled = false;
                        break;

                    case BackFillPressurize.None:
                        enabled = false;
                        break;

                    case BackFillPressurize.N2:
                        enabled = true;
                        break;

                    case BackFillPressurize.InternalStandards:
                        enabled = true;
                        break;

                    // Reached only by values outside the named members, such as an integer cast to
                    // the enum.
                    default:
                        throw new ArgumentException("IsDurationVisible: Invalid BackFillPressurization type provided");
                }
            }

            return enabled;
        }

        private static bool IsValid
            (BackFillPressurize backFillValue)
        {
            bool IsValid = true;

            if (backFillValue.Equals(BackFillPressurize.Error))
            {
                IsValid = false;
            }

            return IsValid;
        }
    }
}
