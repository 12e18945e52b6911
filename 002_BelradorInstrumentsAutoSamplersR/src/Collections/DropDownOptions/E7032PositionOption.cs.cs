/*
 * Builds the dropdown list of E7032 positions. It starts with a "--Select--" placeholder holding
 * Unknown, then lists positions 1-1 to 1-16 and 2-1 to 2-16, for 33 entries in all. Each private
 * factory pairs one display string with one enum member, and the public builder lists them in
 * display order. Because Unknown is 0 and the enum counts up in the same order, each entry's list
 * index equals its enum value: "Position 2-3" is index 19, and TwoThree is 19.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using System.Collections.ObjectModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions
{
    public static class E7032PositionOptionCollection
    {
        /// <summary>
        /// Built once when the class is first used and shared by every binding to it, so a change
        /// to this collection is seen by all its users.
        /// </summary>
        public static ObservableCollection<E7032PositionOption> E7032PositionOptions = GetE7032PositionOptions();

        /// <summary>
        /// Returns a new collection on each call, so a caller can edit its own copy without
        /// touching the shared field. The order of this initializer sets the dropdown order, not
        /// the order in which the factories are declared.
        /// </summary>
        public static ObservableCollection<E7032PositionOption> GetE7032PositionOptions()
        {
            return new ObservableCollection<E7032PositionOption>()
            {
                GetPositionNothingOption(),
                GetPosition1_1Option(),
                GetPosition1_2Option(),
                GetPosition1_3Option(),
                GetPosition1_4Option(),
                GetPosition1_5Option(),
                GetPosition1_6Option(),
                GetPosition1_7Option(),
                GetPosition1_8Option(),
                GetPosition1_9Option(),
                GetPosition1_10Option(),
                GetPosition1_11Option(),
                GetPosition1_12Option(),
                GetPosition1_13Option(),
                GetPosition1_14Option(),
                GetPosition1_15Option(),
                GetPosition1_16Option(),
                GetPosition2_1Option(),
                GetPosition2_2Option(),
                GetPosition2_3Option(),
                GetPosition2_4Option(),
                GetPosition2_5Option(),
                GetPosition2_6Option(),
                GetPosition2_7Option(),
                GetPosition2_8Option(),
                GetPosition2_9Option(),
                GetPosition2_10Option(),
                GetPosition2_11Option(),
                GetPosition2_12Option(),
                GetPosition2_13Option(),
                GetPosition2_14Option(),
                GetPosition2_15Option(),
                GetPosition2_16Option(),
            };
        }

        #region 1-X

        /// <summary>
        /// The factories declare 1-10 through 1-16 ahead of 1-1, which does not affect the list
        /// order. OneTen is 10, and 10 is this entry's index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_10Option()
        {
            return new E7032PositionOption(
                                   "Position 1-10",
                                   E7032Positions.OneTen);
        }

        /// <summary>
        /// OneEleven is 11, so this entry sits at index 11 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_11Option()
        {
            return new E7032PositionOption(
                                   "Position 1-11",
                                   E7032Positions.OneEleven);
        }

        /// <summary>
        /// OneTwelve is 12, so this entry sits at index 12 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_12Option()
        {
            return new E7032PositionOption(
                                   "Position 1-12",
                                   E7032Positions.OneTwelve);
        }

        /// <summary>
        /// OneThirteen is 13, so this entry sits at index 13 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_13Option()
        {
            return new E7032PositionOption(
                                   "Position 1-13",
                                   E7032Positions.OneThirteen);
        }

        /// <summary>
        /// OneFourteen is 14, so this entry sits at index 14 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_14Option()
        {
            return new E7032PositionOption(
                                   "Position 1-14",
                                   E7032Positions.OneFourteen);
        }

        /// <summary>
        /// OneFifteen is 15, so this entry sits at index 15 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_15Option()
        {
            return new E7032PositionOption(
                                   "Position 1-15",
                                   E7032Positions.OneFifteen);
        }

        /// <summary>
        /// OneSixteen is 16, the last index of the first bank; the next entry is 2-1.
        /// </summary>
        private static E7032PositionOption GetPosition1_16Option()
        {
            return new E7032PositionOption(
                                   "Position 1-16",
                                   E7032Positions.OneSixteen);
        }

        /// <summary>
        /// OneOne is 1, so this is the first entry after the placeholder.
        /// </summary>
        private static E7032PositionOption GetPosition1_1Option()
        {
            return new E7032PositionOption(
                                   "Position 1-1",
                                   E7032Positions.OneOne);
        }

        /// <summary>
        /// OneTwo is 2, so this entry sits at index 2 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_2Option()
        {
            return new E7032PositionOption(
                                   "Position 1-2",
                                   E7032Positions.OneTwo);
        }

        /// <summary>
        /// OneThree is 3, so this entry sits at index 3 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_3Option()
        {
            return new E7032PositionOption(
                                   "Position 1-3",
                                   E7032Positions.OneThree);
        }

        /// <summary>
        /// OneFour is 4, so this entry sits at index 4 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_4Option()
        {
            return new E7032PositionOption(
                                   "Position 1-4",
                                   E7032Positions.OneFour);
        }

        /// <summary>
        /// OneFive is 5, so this entry sits at index 5 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_5Option()
        {
            return new E7032PositionOption(
                                   "Position 1-5",
                                   E7032Positions.OneFive);
        }

        /// <summary>
        /// OneSix is 6, so this entry sits at index 6 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_6Option()
        {
            return new E7032PositionOption(
                                   "Position 1-6",
                                   E7032Positions.OneSix);
        }

        /// <summary>
        /// OneSeven is 7, so this entry sits at index 7 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_7Option()
        {
            return new E7032PositionOption(
                                   "Position 1-7",
                                   E7032Positions.OneSeven);
        }

        /// <summary>
        /// OneEight is 8, so this entry sits at index 8 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_8Option()
        {
            return new E7032PositionOption(
                                   "Position 1-8",
                                   E7032Positions.OneEight);
        }

        /// <summary>
        /// OneNine is 9, so this entry sits at index 9 in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition1_9Option()
        {
            return new E7032PositionOption(
                                   "Position 1-9",
                                   E7032Positions.OneNine);
        }

        #endregion 1-X

        #region 2-X

        /// <summary>
        /// Second-bank values are 16 plus the position, so TwoTen is 26, its index in the full
        /// list.
        /// </summary>
        private static E7032PositionOption GetPosition2_10Option()
        {
            return new E7032PositionOption(
                                   "Position 2-10",
                                   E7032Positions.TwoTen);
        }

        /// <summary>
        /// TwoEleven is 16 + 11 = 27, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_11Option()
        {
            return new E7032PositionOption(
                                   "Position 2-11",
                                   E7032Positions.TwoEleven);
        }

        /// <summary>
        /// TwoTwelve is 16 + 12 = 28, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_12Option()
        {
            return new E7032PositionOption(
                                   "Position 2-12",
                                   E7032Positions.TwoTwelve);
        }

        /// <summary>
        /// TwoThirteen is 16 + 13 = 29, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_13Option()
        {
            return new E7032PositionOption(
                                   "Position 2-13",
                                   E7032Positions.TwoThirteen);
        }

        /// <summary>
        /// TwoFourteen is 16 + 14 = 30, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_14Option()
        {
            return new E7032PositionOption(
                                   "Position 2-14",
                                   E7032Positions.TwoFourteen);
        }

        /// <summary>
        /// TwoFifteen is 16 + 15 = 31, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_15Option()
        {
            return new E7032PositionOption(
                                   "Position 2-15",
                                   E7032Positions.TwoFifteen);
        }

        /// <summary>
        /// TwoSixteen is 32, the highest value and the last entry in the list.
        /// </summary>
        private static E7032PositionOption GetPosition2_16Option()
        {
            return new E7032PositionOption(
                                   "Position 2-16",
                                   E7032Positions.TwoSixteen);
        }

        /// <summary>
        /// TwoOne is 16 + 1 = 17, the first entry of the second bank.
        /// </summary>
        private static E7032PositionOption GetPosition2_1Option()
        {
            return new E7032PositionOption(
                                   "Position 2-1",
                                   E7032Positions.TwoOne);
        }

        /// <summary>
        /// TwoTwo is 16 + 2 = 18, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_2Option()
        {
            return new E7032PositionOption(
                                   "Position 2-2",
                                   E7032Positions.TwoTwo);
        }

        /// <summary>
        /// TwoThree is 16 + 3 = 19, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_3Option()
        {
            return new E7032PositionOption(
                                   "Position 2-3",
                                   E7032Positions.TwoThree);
        }

        /// <summary>
        /// TwoFour is 16 + 4 = 20, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_4Option()
        {
            return new E7032PositionOption(
                                   "Position 2-4",
                                   E7032Positions.TwoFour);
        }

        /// <summary>
        /// TwoFive is 16 + 5 = 21, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_5Option()
        {
            return new E7032PositionOption(
                                   "Position 2-5",
                                   E7032Positions.TwoFive);
        }

        /// <summary>
        /// TwoSix is 16 + 6 = 22, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_6Option()
        {
            return new E7032PositionOption(
                                   "Position 2-6",
                                   E7032Positions.TwoSix);
        }

        /// <summary>
        /// TwoSeven is 16 + 7 = 23, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_7Option()
        {
            return new E7032PositionOption(
                                   "Position 2-7",
                                   E7032Positions.TwoSeven);
        }

        /// <summary>
        /// TwoEight is 16 + 8 = 24, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_8Option()
        {
            return new E7032PositionOption(
                                   "Position 2-8",
                                   E7032Positions.TwoEight);
        }

        /// <summary>
        /// TwoNine is 16 + 9 = 25, its index in the full list.
        /// </summary>
        private static E7032PositionOption GetPosition2_9Option()
        {
            return new E7032PositionOption(
                                   "Position 2-9",
                                   E7032Positions.TwoNine);
        }

        #endregion 2-X

        /// <summary>
        /// The placeholder is listed first, so it takes index 0, matching Unknown = 0. A selection
        /// that still holds it means no position has been chosen.
        /// </summary>
        private static E7032PositionOption GetPositionNothingOption()
        {
            return new E7032PositionOption(
                                    "--Select--",
                                    E7032Positions.Unknown);
        }
    }
}
