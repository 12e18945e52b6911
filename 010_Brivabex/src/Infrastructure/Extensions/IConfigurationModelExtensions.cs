/*
 * Derives facts from an IConfigurationModel: which inlet types sit in its four inlet slots,
 * whether a loop valve is present, and how many positions each tray type offers. Inlet questions
 * read InletOneValue to InletFourValue and pass them to the InletTypes extensions. Tray limits
 * come either from fixed numbers or, for trays A and B, from building the tray object chosen in
 * TrayA or TrayB and reading its Count. MinTrayPositions and MaxTrayPositions together give the
 * first and last position for a tray type.
 */
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Models.Trays;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.Models;
using System;

namespace Brivabex.Infrastructure.Extensions
{
    public static class IConfigurationModelExtensions
    {

        /// <summary>
        /// True when any of the four inlets is 7016D. The or-chain stops at the first match,
        /// checking inlet one first.
        /// </summary>
        internal static bool IsAnyInletA7016D(this IConfigurationModel configuration)
        {
            if (configuration.InletOneValue.Is7016D() || configuration.InletTwoValue.Is7016D() || configuration.InletThreeValue.Is7016D() || configuration.InletFourValue.Is7016D())
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Only inlets one and two are checked, so a 7032D in inlet three or four leaves the result
        /// false.
        /// </summary>
        internal static bool IsAnyInletA7032D(this IConfigurationModel configuration)
        {
            if (configuration.InletOneValue.Is7032D() || configuration.InletTwoValue.Is7032D())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks all four inlets, each through the RotaryInletTypes mapping in
        /// InletTypesExtensions.
        /// </summary>
        internal static bool IsAnyInletATower(this IConfigurationModel configuration)
        {
            if (configuration.InletOneValue.IsTower() || configuration.InletTwoValue.IsTower() || configuration.InletThreeValue.IsTower() || configuration.InletFourValue.IsTower())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks at inlet one alone, so a 7650 in any other slot is not reported.
        /// </summary>
        internal static bool IsAnyInletA7650(this IConfigurationModel configuration)
        {
            return configuration.InletOneValue.Is7650();
        }

        /// <summary>
        /// True when any of the four inlets is a tower, 7032 or 7032D per IsATowerOrAny7032.
        /// IsInletATowerOr7032 asks the same question of one chosen slot.
        /// </summary>
        internal static bool IsAnyInletATowerOrAny7032(this IConfigurationModel configuration)
        {
            if (configuration.InletOneValue.IsATowerOrAny7032() ||
                configuration.InletTwoValue.IsATowerOrAny7032() ||
                configuration.InletThreeValue.IsATowerOrAny7032() ||
                configuration.InletFourValue.IsATowerOrAny7032())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when E7200Value equals E7200Types.Is7200. Every other E7200Types
        /// value counts as having a loop valve.
        /// </summary>
        internal static bool HasLoopValve(this IConfigurationModel configuration)
        {
            if (configuration.E7200Value.Equals(E7200Types.Is7200))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like IsAnyInletA7650, this reads inlet one only.
        /// </summary>
        internal static bool IsAnyInletA7410(this IConfigurationModel configuration)
        {
            return configuration.InletOneValue.Is7410();
        }

        /// <summary>
        /// Maps an inlet position to that slot's inlet type. Empty gives InletTypes.Error, and any
        /// position outside One to Four and Empty falls back to inlet one rather than throwing.
        /// </summary>
        internal static InletTypes GetInletType(this IConfigurationModel configuration, InletPositionTypes inletPosition)
        {
            switch (inletPosition)
            {
                case InletPositionTypes.One:
                    return configuration.InletOneValue;
                case InletPositionTypes.Two:
                    return configuration.InletTwoValue;
                case InletPositionTypes.Three:
                    return configuration.InletThreeValue;
                case InletPositionTypes.Four:
                    return configuration.InletFourValue;
                case InletPositionTypes.Empty:
                    // An empty position has no inlet, so Error is returned as its type, and
                    // callers testing it with Is7650 or Is7410 get false.
                    return InletTypes.Error;
                default:
                    return configuration.InletOneValue;
            }
        }

        /// <summary>
        /// Method goes through the inlet positions to see if associated
        /// inlet type is a Tower or 7032 type.
        /// Defaults to false if no position matches.
        /// </summary>
        internal static bool IsInletATowerOr7032(this IConfigurationModel configuration, InletPositionTypes inletPosition)
        {
            // Empty and unknown positions break out of the switch and reach the false return
            // below. Unlike GetInletType, unknown positions are not treated as inlet one.
            switch (inletPosition)
            {
                case InletPositionTypes.Empty:
                    break;
                case InletPositionTypes.One:
                    return configuration.InletOneValue.IsATowerOrAny7032();
                case InletPositionTypes.Two:
                    return configuration.InletTwoValue.IsATowerOrAny7032();
                case InletPositionTypes.Three:
                    return configuration.InletThreeValue.IsATowerOrAny7032();
                case InletPositionTypes.Four:
                    return configuration.InletFourValue.IsATowerOrAny7032();
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks for six liter spherical tray to see if enabled
        /// If enabled returns true
        /// else returns false
        /// </summary>
        internal static bool IsSixLTrayEnabled(this IConfigurationModel configuration)
        {
            // Only tray A is looked at, so HS_LT900_006 in tray B does not count.
            if (configuration.TrayA.Equals(TrayOptions.HS_LT900_006))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives the last usable position for a tray type. S, T, C, D, F and O are fixed counts,
        /// while A and B depend on the configured tray and may throw NotImplementedException for an
        /// unhandled tray option. None, and any other type such as P, give 0.
        /// </summary>
        internal static int MaxTrayPositions(this IConfigurationModel configuration, TrayTypes trayType)
        {
            switch (trayType)
            {
                case TrayTypes.S:
                    return 1;
                case TrayTypes.T:
                    return 16;
                case TrayTypes.A:
                    // Builds the tray chosen in TrayA to count its positions, so each call
                    // constructs a new tray object.
                    return configuration.GetLastTrayAPosition();
                case TrayTypes.B:
                    return configuration.GetLastTrayBPosition();
                case TrayTypes.C:
                    return 9;
                case TrayTypes.D:
                    return 9;
                case TrayTypes.F:
                    return 5;
                case TrayTypes.O:
                    return 6;
                case TrayTypes.None:
                    // None has no positions, and the default below covers P and any other type not
                    // listed.
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gives the first usable position for a tray type, and together with MaxTrayPositions it
        /// bounds the valid positions. Example: F yields 3 here and 5 there, so positions run from
        /// 3 to 5. S yields 0 to 1, and None and P give 0 to 0.
        /// </summary>
        internal static int MinTrayPositions(this IConfigurationModel configuration, TrayTypes trayTypes)
        {
            switch (trayTypes)
            {
                case TrayTypes.S:
                    return 0;
                case TrayTypes.T:
                    return 1;
                case TrayTypes.A:
                    return 1;
                case TrayTypes.B:
                    return 1;
                case TrayTypes.C:
                    return 1;
                case TrayTypes.D:
                    return 1;
                case TrayTypes.F:
                    // F is the only type whose range starts above 1.
                    return 3;
                case TrayTypes.O:
                    return 1;
                case TrayTypes.None:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Constructs the tray object for the option in TrayA and returns its Count as the last
        /// position. Any TrayOptions member without a case throws NotImplementedException, which
        /// also escapes through MaxTrayPositions for tray A.
        /// </summary>
        internal static int GetLastTrayAPosition(this IConfigurationModel configuration)
        {
            TrayBase tray;
            // Each case creates the tray subclass named after the option. The switch only picks
            // the class, and the position count comes from that class.
            switch (configuration.TrayA)
            {
                case TrayOptions.None:
                    // None is not mapped to a tray subclass, so a plain TrayBase is built from the
                    // option itself at point (0, 0) and its Count is returned as usual.
                    tray = new TrayBase(configuration.TrayA, new Point(0, 0));
                    break;
                case TrayOptions.HS_LT115_086:
                    tray = new HS_LT115_086();
                    break;
                case TrayOptions.HS_LT119_086:
                    tray = new HS_LT119_086();
                    break;
                case TrayOptions.HS_LT158_053:
                    tray = new HS_LT158_053();
                    break;
                case TrayOptions.HS_LT197_040:
                    tray = new HS_LT197_040();
                    break;
                case TrayOptions.HS_LT248_024:
                    tray = new HS_LT248_024();
                    break;
                case TrayOptions.HS_LT280_018:
                    tray = new HS_LT280_018();
                    break;
                case TrayOptions.HS_LT280_018_400:
                    tray = new HS_LT280_018_400();
                    break;
                case TrayOptions.HS_LT301_018:
                    tray = new HS_LT301_018();
                    break;
                case TrayOptions.HS_LT384_010:
                    tray = new HS_LT384_010();
                    break;
                case TrayOptions.HS_LT407_010:
                    tray = new HS_LT407_010();
                    break;
                case TrayOptions.HS_LT900_006:
                    tray = new HS_LT900_006();
                    break;
                case TrayOptions.HS_LTTB_016:
                    tray = new HS_LTTB_016();
                    break;
                case TrayOptions.HS_LTTB_020:
                    tray = new HS_LTTB_020();
                    break;
                case TrayOptions.HS_ST115_050:
                    tray = new HS_ST115_050();
                    break;
                case TrayOptions.HS_ST119_050:
                    tray = new HS_ST119_050();
                    break;
                case TrayOptions.HS_ST158_032:
                    tray = new HS_ST158_032();
                    break;
                case TrayOptions.HS_ST197_024:
                    tray = new HS_ST197_024();
                    break;
                case TrayOptions.HS_ST248_015:
                    tray = new HS_ST248_015();
                    break;
                case TrayOptions.HS_ST280_011:
                    tray = new HS_ST280_011();
                    break;
                case TrayOptions.HS_ST301_011:
                    tray = new HS_ST301_011();
                    break;
                case TrayOptions.HS_ST384_006:
                    tray = new HS_ST384_006();
                    break;
                case TrayOptions.HS_ST407_006:
                    tray = new HS_ST407_006();
                    break;
                case TrayOptions.HS_ELT384_012:
                    tray = new HS_ELT384_012();
                    break;
                case TrayOptions.HS_ELT403_012:
                    tray = new HS_ELT403_012();
                    break;
                case TrayOptions.HS_ELT282_021:
                    tray = new HS_ELT282_021();
                    break;
                case TrayOptions.FixedCPositions:
                    tray = new FixedCPositions();
                    break;
                case TrayOptions.FixedDPositions:
                    tray = new FixedDPositions();
                    break;
                case TrayOptions.FixedOvenPositions:
                    tray = new FixedOvenPositions();
                    break;
                case TrayOptions.FixedPositions:
                    tray = new FixedPositions();
                    break;
                default:
                    // Any TrayOptions member without a case, such as one added to the enum, throws
                    // here. GetLastTrayBPosition keeps the same list and needs the same case.
                    throw new NotImplementedException();
            }

            // The constructed tray's Count is taken as the highest position number, so with
            // MinTrayPositions giving 1, tray A positions run from 1 to Count.
            return tray.Count;
        }

        /// <summary>
        /// Identical to GetLastTrayAPosition but reads TrayB, so the two case lists must be kept in
        /// step.
        /// </summary>
        internal static int GetLastTrayBPosition(this IConfigurationModel configuration)
        {
            TrayBase tray;
            switch (configuration.TrayB)
            {
                case TrayOptions.None:
                    tray = new TrayBase(configuration.TrayB, new Point(0, 0));
                    break;
                case TrayOptions.HS_LT115_086:
                    tray = new HS_LT115_086();
                    break;
                case TrayOptions.HS_LT119_086:
                    tray = new HS_LT119_086();
                    break;
                case TrayOptions.HS_LT158_053:
                    tray = new HS_LT158_053();
                    break;
                case TrayOptions.HS_LT197_040:
                    tray = new HS_LT197_040();
                    break;
                case TrayOptions.HS_LT248_024:
                    tray = new HS_LT248_024();
                    break;
                case TrayOptions.HS_LT280_018:
                    tray = new HS_LT280_018();
                    break;
                case TrayOptions.HS_LT280_018_400:
                    tray = new HS_LT280_018_400();
                    break;
                case TrayOptions.HS_LT301_018:
                    tray = new HS_LT301_018();
                    break;
                case TrayOptions.HS_LT384_010:
                    tray = new HS_LT384_010();
                    break;
                case TrayOptions.HS_LT407_010:
                    tray = new HS_LT407_010();
                    break;
                case TrayOptions.HS_LT900_006:
                    tray = new HS_LT900_006();
                    break;
                case TrayOptions.HS_LTTB_016:
                    tray = new HS_LTTB_016();
                    break;
                case TrayOptions.HS_LTTB_020:
                    tray = new HS_LTTB_020();
                    break;
                case TrayOptions.HS_ST115_050:
                    tray = new HS_ST115_050();
                    break;
                case TrayOptions.HS_ST119_050:
                    tray = new HS_ST119_050();
                    break;
                case TrayOptions.HS_ST158_032:
                    tray = new HS_ST158_032();
                    break;
                case TrayOptions.HS_ST197_024:
                    tray = new HS_ST197_024();
                    break;
                case TrayOptions.HS_ST248_015:
                    tray = new HS_ST248_015();
                    break;
                case TrayOptions.HS_ST280_011:
                    tray = new HS_ST280_011();
                    break;
                case TrayOptions.HS_ST301_011:
                    tray = new HS_ST301_011();
                    break;
                case TrayOptions.HS_ST384_006:
                    tray = new HS_ST384_006();
                    break;
                case TrayOptions.HS_ST407_006:
                    tray = new HS_ST407_006();
                    break;
                case TrayOptions.HS_ELT384_012:
                    tray = new HS_ELT384_012();
                    break;
                case TrayOptions.HS_ELT403_012:
                    tray = new HS_ELT403_012();
                    break;
                case TrayOptions.HS_ELT282_021:
                    tray = new HS_ELT282_021();
                    break;
                case TrayOptions.FixedCPositions:
                    tray = new FixedCPositions();
                    break;
                case TrayOptions.FixedDPositions:
                    tray = new FixedDPositions();
                    break;
                case TrayOptions.FixedOvenPositions:
                    tray = new FixedOvenPositions();
                    break;
                case TrayOptions.FixedPositions:
                    tray = new FixedPositions();
                    break;
                default:
                    // Unhandled tray options throw here, and MaxTrayPositions passes the exception
                    // on for tray B.
                    throw new NotImplementedException();
            }

            // Returns the tray's Count, the last position for tray B.
            return tray.Count;
        }
    }
}
