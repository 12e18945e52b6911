/*
 * Answers yes-or-no questions about an E7650Types value: whether the E7650LX option is chosen, and
 * whether a value is E7650LX or Millionaire. The last two are extension methods, while
 * GetIs7650LXOptionSelected first passes the value through CheckIsValid7650Type.
 */
using System;

namespace Brivabex.Infrastructure.Enums
{
    public static class E7650Type
    {  
        public static bool GetIs7650LXOptionSelected(E7650Types E7650Value)
        {
            bool optionSelected = false;

            // Error fails validation and falls through to false, so the result matches Is7650LX
            // for every value.
            bool IsValidItem = CheckIsValid7650Type(E7650Value);
            if (IsValidItem)
            {
                if (E7650Value.Equals(E7650Types.E7650LX))
                {
                    optionSelected = true;
                }
            }
            return optionSelected;
        }

        /// <summary>
        /// Validate provided type
        /// </summary>
        private static bool CheckIsValid7650Type(E7650Types E7650Value)
        {
            bool returnBool = true;

            if (E7650Value.Equals(null) || E7650Value.Equals(E7650Types.Error))
            {
                returnBool = false;
            }

            return returnBool;
        }

        public static  bool Is7650LX(this E7650Types type)
        {
            return (type == E7650Types.E7650LX);
        }

        public static bool IsMillionaire(this E7650Types type)
        {
            return (type == E7650Types.Millionaire);
        }
    }
}
