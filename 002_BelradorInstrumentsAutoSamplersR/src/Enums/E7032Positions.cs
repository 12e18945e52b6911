/*
 * Unknown is 0, OneN is N and TwoN is 16 + N, so TwoThree is 19. This matches the index of each
 * entry in the labelled position list.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public enum E7032Positions
    {
        Unknown = 0,
        OneOne,
        OneTwo,
        OneThree,
        OneFour,
        OneFive,
        OneSix,
        OneSeven,
        OneEight,
        OneNine,
        OneTen,
        OneEleven,
        OneTwelve,
        OneThirteen,
        OneFourteen,
        OneFifteen,
        OneSixteen,
        /// <summary>
        /// The second bank starts at 17.
        /// </summary>
        TwoOne,
        TwoTwo,
        TwoThree,
        TwoFour,
        TwoFive,
        TwoSix,
        TwoSeven,
        TwoEight,
        TwoNine,
        TwoTen,
        TwoEleven,
        TwoTwelve,
        TwoThirteen,
        TwoFourteen,
        TwoFifteen,
        TwoSixteen,
    }
}
