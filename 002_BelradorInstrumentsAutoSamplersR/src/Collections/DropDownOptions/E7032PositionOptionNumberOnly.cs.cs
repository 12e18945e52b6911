/*
 * Builds a list of the 32 E7032 positions from 1-1 through 2-16 in enum order, with no placeholder
 * and no display strings passed in. With Unknown left out, each entry's index is its enum value
 * minus one: TwoThree (19) sits at index 18. It holds the same element type as the labelled list,
 * so either list can feed the same kind of control.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using System.Collections.ObjectModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions
{
    public static class E7032PositionOptionNumberOnlyCollection
    {
        /// <summary>
        /// Created once at first use of the class and shared; the builder below returns a fresh
        /// copy on each call.
        /// </summary>
        public static ObservableCollection<E7032PositionOption> E7032PositionOptions = GetE7032PositionOptions();

        /// <summary>
        /// Each entry uses the single-argument constructor, so any label shown comes from that
        /// constructor and not from anything set here.
        /// </summary>
        public static ObservableCollection<E7032PositionOption> GetE7032PositionOptions()
        {
            return new ObservableCollection<E7032PositionOption>()
            {
                new E7032PositionOption(E7032Positions.OneOne),
                new E7032PositionOption(E7032Positions.OneTwo),
                new E7032PositionOption(E7032Positions.OneThree),
                new E7032PositionOption(E7032Positions.OneFour),
                new E7032PositionOption(E7032Positions.OneFive),
                new E7032PositionOption(E7032Positions.OneSix),
                new E7032PositionOption(E7032Positions.OneSeven),
                new E7032PositionOption(E7032Positions.OneEight),
                new E7032PositionOption(E7032Positions.OneNine),
                new E7032PositionOption(E7032Positions.OneTen),
                new E7032PositionOption(E7032Positions.OneEleven),
                new E7032PositionOption(E7032Positions.OneTwelve),
                new E7032PositionOption(E7032Positions.OneThirteen),
                new E7032PositionOption(E7032Positions.OneFourteen),
                new E7032PositionOption(E7032Positions.OneFifteen),
                new E7032PositionOption(E7032Positions.OneSixteen),
                new E7032PositionOption(E7032Positions.TwoOne),
                new E7032PositionOption(E7032Positions.TwoTwo),
                new E7032PositionOption(E7032Positions.TwoThree),
                new E7032PositionOption(E7032Positions.TwoFour),
                new E7032PositionOption(E7032Positions.TwoFive),
                new E7032PositionOption(E7032Positions.TwoSix),
                new E7032PositionOption(E7032Positions.TwoSeven),
                new E7032PositionOption(E7032Positions.TwoEight),
                new E7032PositionOption(E7032Positions.TwoNine),
                new E7032PositionOption(E7032Positions.TwoTen),
                new E7032PositionOption(E7032Positions.TwoEleven),
                new E7032PositionOption(E7032Positions.TwoTwelve),
                new E7032PositionOption(E7032Positions.TwoThirteen),
                new E7032PositionOption(E7032Positions.TwoFourteen),
                new E7032PositionOption(E7032Positions.TwoFifteen),
                new E7032PositionOption(E7032Positions.TwoSixteen),
            };
        }
    }
}
