/*
 * Converts 32-port positions, whose member names combine a bank (One or Two) with a 16-port
 * position. A 32-port position is built from a 16-port position plus the three-way valve state,
 * where false selects bank One and true selects bank Two. GetThreeWayValveState and
 * GetE7016PositionFromE7032Position split a position back into those two parts. String parsing
 * matches member names exactly, and GetDisplayName gives the "bank-port" text that
 * E7032PositionOption shows.
 */
using System;

namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public static class E7032PositionsConverter
    {
        #region Public Methods

        /// <summary>
        ///     Converts a string to an E7032Position, the string must match the Enuum name.
        ///     i.e. OneOne, OneTwo, TwoFive. etc. Is case sensitive
        /// </summary>
        /// <param name="position">the postion to test for</param>
        /// <returns>the position</returns>
        public static E7032Positions GetE7032PositionFromString(string position)
        {
            // Has no logic of its own; the private GetPositionFromString does the matching.
            E7032Positions returnPosition = GetPositionFromString(position);
            return returnPosition;
        }

        /// <summary>
        ///     Converts an e7016 position and the status of the 3-way valve to an e7032 position.
        /// </summary>
        /// <param name="e7016Position">the target 16-port position</param>
        /// <param name="threeWayValve">the status of the 3-way valve</param>
        /// <returns>the 32-port position</returns>
        public static E7032Positions GetE7032PositionFromE7016PositionAndThreeWayValveState(
            E7016Positions e7016Position,
            bool threeWayValve)
        {
            // Unknown, or any value with no case, returns Unknown whatever the valve state.
            // Example: Five with the valve true gives TwoFive, and with it false gives OneFive.
            switch (e7016Position)
            {
                case E7016Positions.One:
                    return threeWayValve ? E7032Positions.TwoOne : E7032Positions.OneOne;
                case E7016Positions.Two:
                    return threeWayValve ? E7032Positions.TwoTwo : E7032Positions.OneTwo;
                case E7016Positions.Three:
                    return threeWayValve ? E7032Positions.TwoThree : E7032Positions.OneThree;
                case E7016Positions.Four:
                    return threeWayValve ? E7032Positions.TwoFour : E7032Positions.OneFour;
                case E7016Positions.Five:
                    return threeWayValve ? E7032Positions.TwoFive : E7032Positions.OneFive;
                case E7016Positions.Six:
                    return threeWayValve ? E7032Positions.TwoSix : E7032Positions.OneSix;
                case E7016Positions.Seven:
                    return threeWayValve ? E7032Positions.TwoSeven : E7032Positions.OneSeven;
                case E7016Positions.Eight:
                    return threeWayValve ? E7032Positions.TwoEight : E7032Positions.OneEight;
                case E7016Positions.Nine:
                    return threeWayValve ? E7032Positions.TwoNine : E7032Positions.OneNine;
                case E7016Positions.Ten:
                    return threeWayValve ? E7032Positions.TwoTen : E7032Positions.OneTen;
                case E7016Positions.Eleven:
                    return threeWayValve ? E7032Positions.TwoEleven : E7032Positions.OneEleven;
                case E7016Positions.Twelve:
                    return threeWayValve ? E7032Positions.TwoTwelve : E7032Positions.OneTwelve;
                case E7016Positions.Thirteen:
                    return threeWayValve ? E7032Positions.TwoThirteen : E7032Positions.OneThirteen;
                case E7016Positions.Fourteen:
                    return threeWayValve ? E7032Positions.TwoFourteen : E7032Positions.OneFourteen;
                case E7016Positions.Fifteen:
                    return threeWayValve ? E7032Positions.TwoFifteen : E7032Positions.OneFifteen;
                case E7016Positions.Sixteen:
                    return threeWayValve ? E7032Positions.TwoSixteen : E7032Positions.OneSixteen;
                default:
                    return E7032Positions.Unknown;
            }
        }

        /// <summary>
        /// Returns null for Unknown and for any value whose name starts with neither "ONE" nor
        /// "TWO".
        /// </summary>
        public static bool? GetThreeWayValveState(E7032Positions position)
        {
            if (position == E7032Positions.Unknown)
                return null;

            // Upper-casing makes the prefix test ignore case. Example: TwoThree becomes
            // "TWOTHREE", which starts with "TWO", so the method returns true. An undefined
            // numeric value formats as digits and falls through to null.
            string stringPosition = position.ToString().ToUpper();

            if (stringPosition.StartsWith("ONE"))
                return false;
            else if (stringPosition.StartsWith("TWO"))
                return true;
            else
                return null;
        }

        /// <summary>
        ///     Converts a 32-port position to the equivelent 16-port position
        /// </summary>
        /// <param name="position">the 32-port position to convert</param>
        /// <returns>the equivelent 16-port position</returns>
        public static E7016Positions GetE7016PositionFromE7032Position(this E7032Positions position)
        {
            // Unknown is handled first so it never reaches the remainder arithmetic below.
            if (position == E7032Positions.Unknown)
                return E7016Positions.Unknown;

            // Works on the underlying number rather than the name. The result is correct only when
            // position k of either bank has a value that leaves remainder k mod 16, and when
            // E7016Positions One to Sixteen have values 1 to 16.
            int primaryInt = (int)position;

            // A remainder of 0 is treated as 16. Example: 21 % 16 = 5 gives Five, while 32 % 16 =
            // 0 becomes 16, giving Sixteen.
            int secondaryInt = primaryInt % 16;
            if (secondaryInt == 0)
            {
                secondaryInt = 16;
            }

            // A plain cast with no range check, unlike the switch-based conversions in
            // E7016PositionsConverter.
            E7016Positions returnPosition = (E7016Positions)secondaryInt;

            return returnPosition;
        }

        /// <summary>
        ///     Converts a string to an E7032Position, the string must match the Enuum name.
        ///     i.e. OneOne, OneTwo, TwoFive. etc. Is case sensitive
        /// </summary>
        /// <param name="position">the postion to test for</param>
        /// <returns>the position</returns>
        private static E7032Positions GetPositionFromString(string position)
        {
            // Scans the member names and compares them exactly and case-sensitively. Null or
            // unmatched text returns Unknown. A numeric string such as "5" matches no name and
            // also returns Unknown. Enum.Parse is called only with a name already found in the
            // list.
            E7032Positions returnPosition = E7032Positions.Unknown;

            string[] positionNames = Enum.GetNames(typeof(E7032Positions));

            foreach (string positionName in positionNames)
            {
                if (positionName == position)
                {
                    return (E7032Positions)Enum.Parse(typeof(E7032Positions), positionName);
                }
            }

            return returnPosition;
        }

        /// <summary>
        /// Unknown shows "-- Select --", with spaces, which differs from the "--Select--"
        /// placeholder in the 16-port option list. The format is bank, hyphen, port, e.g. TwoFive
        /// gives "2-5".
        /// </summary>
        public static string GetDisplayName(this E7032Positions positionType)
        {
            if (positionType.Equals(E7032Positions.Unknown))
                return "-- Select --";

            switch (positionType)
            {
                case E7032Positions.OneOne:
                    return "1-1";
                case E7032Positions.OneTwo:
                    return "1-2";
                case E7032Positions.OneThree:
                    return "1-3";
                case E7032Positions.OneFour:
                    return "1-4";
                case E7032Positions.OneFive:
                    return "1-5";
                case E7032Positions.OneSix:
                    return "1-6";
                case E7032Positions.OneSeven:
                    return "1-7";
                case E7032Positions.OneEight:
                    return "1-8";
                case E7032Positions.OneNine:
                    return "1-9";
                case E7032Positions.OneTen:
                    return "1-10";
                case E7032Positions.OneEleven:
                    return "1-11";
                case E7032Positions.OneTwelve:
                    return "1-12";
                case E7032Positions.OneThirteen:
                    return "1-13";
                case E7032Positions.OneFourteen:
                    return "1-14";
                case E7032Positions.OneFifteen:
                    return "1-15";
                case E7032Positions.OneSixteen:
                    return "1-16";
                case E7032Positions.TwoOne:
                    return "2-1";
                case E7032Positions.TwoTwo:
                    return "2-2";
                case E7032Positions.TwoThree:
                    return "2-3";
                case E7032Positions.TwoFour:
                    return "2-4";
                case E7032Positions.TwoFive:
                    return "2-5";
                case E7032Positions.TwoSix:
                    return "2-6";
                case E7032Positions.TwoSeven:
                    return "2-7";
                case E7032Positions.TwoEight:
                    return "2-8";
                case E7032Positions.TwoNine:
                    return "2-9";
                case E7032Positions.TwoTen:
                    return "2-10";
                case E7032Positions.TwoEleven:
                    return "2-11";
                case E7032Positions.TwoTwelve:
                    return "2-12";
                case E7032Positions.TwoThirteen:
                    return "2-13";
                case E7032Positions.TwoFourteen:
                    return "2-14";
                case E7032Positions.TwoFifteen:
                    return "2-15";
                case E7032Positions.TwoSixteen:
                    return "2-16";
            }

            // Any member not listed above is shown by its enum member name.
            return positionType.ToString();
        }
    }
}
#endregion
