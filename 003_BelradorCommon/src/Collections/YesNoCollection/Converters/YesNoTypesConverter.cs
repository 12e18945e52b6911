using Belrador.Common.Collections.YesNoCollection.Enum;

namespace Belrador.Common.Collections.YesNoCollection.Converters
{
    /// <summary>
    /// Converts between YesNoTypes and bool.
    /// </summary>
    public static class YesNoTypesConverter
    {
        /// <summary>
        /// Converts a YesNoTypes into a bool. "Yes" is true
        /// </summary>
        /// <param name="yesNoValue">YesNoTypes Value</param>
        /// <returns>Bool. Yes is true, No is false.</returns>
        public static bool ToBoolean(YesNoTypes yesNoValue)
        {
            var boolean = false;
            // Only Yes maps to true; No, Error and any other value map to false.
            if (yesNoValue.Equals(YesNoTypes.Yes))
            {
                boolean = true;
            }

            return boolean;
        }

        public static YesNoTypes ToYesNoTypes(bool boolValue)
        {
            // Error is only an initial value; each branch overwrites it, so the result is always
            // Yes or No.
            var yesNo = YesNoTypes.Error;
            if (boolValue)
            {
                yesNo = YesNoTypes.Yes;
            }
            else
            {
                yesNo = YesNoTypes.No;
            }
            return yesNo;
        }
    }
}
