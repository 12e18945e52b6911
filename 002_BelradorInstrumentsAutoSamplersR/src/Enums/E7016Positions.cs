/*
 * Positions and rotation steps for the E7016. Positions One to Sixteen take values 1 to 16.
 */
using System.ComponentModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public enum E7016Positions
    {
        Unknown = 0,
        /// <summary>
        /// Shares 0 with Unknown, so a 0 equals both, and ToString may give either name.
        /// </summary>
        Zero = 0,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Eleven,
        Twelve,
        Thirteen,
        Fourteen,
        Fifteen,
        Sixteen,
        /// <summary>
        /// Numbering continues at 17; the rotation steps run from 17 (full) to 24 (1/128th).
        /// </summary>
        FullRotation,
        HalfRotation,
        QuarterRotation,
        EighthRotation,
        SixteethRotation,
        ThirtySecondthRotation,
        SixtyFourthRotation,
        [Description("1/128th Rotation")]
        OneTwentyEightRotation,
    }
}
