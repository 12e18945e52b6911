/*
 * Translates a 16-port position between four forms: the rotary E7016Positions enum, the shared IMS
 * CommonValvePosition, an int, and a decimal string. Each mapping is an explicit switch, so
 * results never depend on the enum's underlying numbers. Unknown is the fallback for any input
 * that matches no case. The pairs ConvertToCommonValvePosition/GetE7016Position and
 * ConvertToString/GetE7016PositionFromString round-trip every named member.
 * GetE7016PositionFromObject picks the int or string path from the runtime type of its argument.
 */
using Belrador.IMS.Enums;
using System;

namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public static class E7016PositionsConverter
    {
        /// <summary>
        /// Unknown maps to HomePosition, not to CommonValvePosition.Unknown. The default case,
        /// CommonValvePosition.Unknown, is reached only by an E7016Positions value outside its
        /// named members, such as a value cast from an arbitrary int.
        /// </summary>
        public static CommonValvePosition ConvertToCommonValvePosition(E7016Positions e7016Position)
        {
            switch (e7016Position)
            {
                case E7016Positions.Unknown:
                    return CommonValvePosition.HomePosition;
                case E7016Positions.One:
                    return CommonValvePosition.One;
                case E7016Positions.Two:
                    return CommonValvePosition.Two;
                case E7016Positions.Three:
                    return CommonValvePosition.Three;
                case E7016Positions.Four:
                    return CommonValvePosition.Four;
                case E7016Positions.Five:
                    return CommonValvePosition.Five;
                case E7016Positions.Six:
                    return CommonValvePosition.Six;
                case E7016Positions.Seven:
                    return CommonValvePosition.Seven;
                case E7016Positions.Eight:
                    return CommonValvePosition.Eight;
                case E7016Positions.Nine:
                    return CommonValvePosition.Nine;
                case E7016Positions.Ten:
                    return CommonValvePosition.Ten;
                case E7016Positions.Eleven:
                    return CommonValvePosition.Eleven;
                case E7016Positions.Twelve:
                    return CommonValvePosition.Twelve;
                case E7016Positions.Thirteen:
                    return CommonValvePosition.Thirteen;
                case E7016Positions.Fourteen:
                    return CommonValvePosition.Fourteen;
                case E7016Positions.Fifteen:
                    return CommonValvePosition.Fifteen;
                case E7016Positions.Sixteen:
                    return CommonValvePosition.Sixteen;
                default:
                    return CommonValvePosition.Unknown;
            }
        }

        /// <summary>
        /// Produces the digits that GetE7016PositionFromString accepts, so "0" to "16" round-trip.
        /// An out-of-range enum value gives "Unknown", which parses back to Unknown through that
        /// method's default case.
        /// </summary>
        public static string ConvertToString(E7016Positions e7016Position)
        {
            switch (e7016Position)
            {
                case E7016Positions.Unknown:
                    return "0";
                case E7016Positions.One:
                    return "1";
                case E7016Positions.Two:
                    return "2";
                case E7016Positions.Three:
                    return "3";
                case E7016Positions.Four:
                    return "4";
                case E7016Positions.Five:
                    return "5";
                case E7016Positions.Six:
                    return "6";
                case E7016Positions.Seven:
                    return "7";
                case E7016Positions.Eight:
                    return "8";
                case E7016Positions.Nine:
                    return "9";
                case E7016Positions.Ten:
                    return "10";
                case E7016Positions.Eleven:
                    return "11";
                case E7016Positions.Twelve:
                    return "12";
                case E7016Positions.Thirteen:
                    return "13";
                case E7016Positions.Fourteen:
                    return "14";
                case E7016Positions.Fifteen:
                    return "15";
                case E7016Positions.Sixteen:
                    return "16";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Many-to-one: both CommonValvePosition.Unknown and HomePosition become Unknown. This
        /// makes ConvertToCommonValvePosition(Unknown) = HomePosition come back as Unknown. Any
        /// other CommonValvePosition member not listed also yields Unknown.
        /// </summary>
        public static E7016Positions GetE7016Position(CommonValvePosition position)
        {
            switch (position)
            {
                case CommonValvePosition.Unknown:
                    return E7016Positions.Unknown;
                case CommonValvePosition.HomePosition:
                    return E7016Positions.Unknown;
                case CommonValvePosition.One:
                    return E7016Positions.One;
                case CommonValvePosition.Two:
                    return E7016Positions.Two;
                case CommonValvePosition.Three:
                    return E7016Positions.Three;
                case CommonValvePosition.Four:
                    return E7016Positions.Four;
                case CommonValvePosition.Five:
                    return E7016Positions.Five;
                case CommonValvePosition.Six:
                    return E7016Positions.Six;
                case CommonValvePosition.Seven:
                    return E7016Positions.Seven;
                case CommonValvePosition.Eight:
                    return E7016Positions.Eight;
                case CommonValvePosition.Nine:
                    return E7016Positions.Nine;
                case CommonValvePosition.Ten:
                    return E7016Positions.Ten;
                case CommonValvePosition.Eleven:
                    return E7016Positions.Eleven;
                case CommonValvePosition.Twelve:
                    return E7016Positions.Twelve;
                case CommonValvePosition.Thirteen:
                    return E7016Positions.Thirteen;
                case CommonValvePosition.Fourteen:
                    return E7016Positions.Fourteen;
                case CommonValvePosition.Fifteen:
                    return E7016Positions.Fifteen;
                case CommonValvePosition.Sixteen:
                    return E7016Positions.Sixteen;
                default:
                    return E7016Positions.Unknown;
            }
        }

        /// <summary>
        /// Only 0 to 16 are recognized. Negative numbers and anything above 16 give Unknown, e.g.
        /// 17 → Unknown, and so does 0.
        /// </summary>
        public static E7016Positions GetE7016PositionFromInt(int positionAsInt)
        {
            switch (positionAsInt)
            {
                case 0:
                    return E7016Positions.Unknown;
                case 1:
                    return E7016Positions.One;
                case 2:
                    return E7016Positions.Two;
                case 3:
                    return E7016Positions.Three;
                case 4:
                    return E7016Positions.Four;
                case 5:
                    return E7016Positions.Five;
                case 6:
                    return E7016Positions.Six;
                case 7:
                    return E7016Positions.Seven;
                case 8:
                    return E7016Positions.Eight;
                case 9:
                    return E7016Positions.Nine;
                case 10:
                    return E7016Positions.Ten;
                case 11:
                    return E7016Positions.Eleven;
                case 12:
                    return E7016Positions.Twelve;
                case 13:
                    return E7016Positions.Thirteen;
                case 14:
                    return E7016Positions.Fourteen;
                case 15:
                    return E7016Positions.Fifteen;
                case 16:
                    return E7016Positions.Sixteen;
                default:
                    return E7016Positions.Unknown;
            }
        }

        /// <summary>
        /// Checks run in order: null, then an exact E7016Positions, then a boxed int, then a
        /// string, then anything else formatted with ToString. Only a boxed int takes the int path;
        /// a boxed byte 5 goes through ToString to "5" and still yields Five. An enum of another
        /// type formats as its member name, e.g. "Five", which matches no digit case and gives
        /// Unknown.
        /// </summary>
        public static E7016Positions GetE7016PositionFromObject(object positionAsObject)
        {
            if (positionAsObject == null)
            {
                return E7016Positions.Unknown;
            }
            else if (positionAsObject is E7016Positions)
            {
                return (E7016Positions)positionAsObject;
            }
            else if (positionAsObject is int)
            {
                return GetE7016PositionFromInt((int)positionAsObject);
            }
            else if (positionAsObject is string)
            {
                return GetE7016PositionFromString((string)positionAsObject);
            }
            else
                return GetE7016PositionFromString(positionAsObject.ToString());
        }

        /// <summary>
        /// Trim strips surrounding whitespace, so " 7 " gives Seven. Matching is exact ordinal
        /// text, so "07", "+7" or "seven" give Unknown. A null argument throws at Trim;
        /// GetE7016PositionFromObject screens out null before calling here.
        /// </summary>
        public static E7016Positions GetE7016PositionFromString(string position)
        {
            switch (position.Trim())
            {
                case "0":
                    return E7016Positions.Unknown;
                case "1":
                    return E7016Positions.One;
                case "2":
                    return E7016Positions.Two;
                case "3":
                    return E7016Positions.Three;
                case "4":
                    return E7016Positions.Four;
                case "5":
                    return E7016Positions.Five;
                case "6":
                    return E7016Positions.Six;
                case "7":
                    return E7016Positions.Seven;
                case "8":
                    return E7016Positions.Eight;
                case "9":
                    return E7016Positions.Nine;
                case "10":
                    return E7016Positions.Ten;
                case "11":
                    return E7016Positions.Eleven;
                case "12":
                    return E7016Positions.Twelve;
                case "13":
                    return E7016Positions.Thirteen;
                case "14":
                    return E7016Positions.Fourteen;
                case "15":
                    return E7016Positions.Fifteen;
                case "16":
                    return E7016Positions.Sixteen;
                default:
                    return E7016Positions.Unknown;
            }
        }
    }
}
