using System;

namespace Belrador.MVVM.Utils.EnumSerializer
{
    public static class EnumXmlSerializer
    {
        /// <summary>
        /// Gets the TEnum via the to upper case string of its <param name="xml"></param> 
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static TEnum ParseXml<TEnum>(string xml) where TEnum : struct
        {
            // Blank input and unknown text both give default(TEnum), usually the zero value, and
            // cannot be told apart from it.
            if (string.IsNullOrWhiteSpace(xml)) return default;
            foreach (var i in Enum.GetValues(typeof(TEnum)))
            {
                // The match is against the upper-case name and is case-sensitive. Lower-case input
                // such as "red" is not matched; "RED" is.
                if (ToXmlString<TEnum>((TEnum)i) == xml) return (TEnum)i;
            }
            return default;
        }

        /// <summary>
        /// Gets the param <param name="enumVal"></param> value as an uppercase string.
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumVal"></param>
        /// <returns></returns>
        public static string ToXmlString<TEnum>(TEnum enumVal) where TEnum : struct
        {
            // ToUpper uses the current culture, so results can differ under some cultures, such as
            // Turkish with the letter i.
            return enumVal.ToString().ToUpper();
        }
    }
}
