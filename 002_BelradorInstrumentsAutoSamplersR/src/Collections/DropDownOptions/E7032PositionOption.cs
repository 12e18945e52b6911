/*
 * Holds a display text and a 32-port position for dropdown use. Both are read-only fields set only
 * in a constructor, so an instance never changes after creation.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions
{
    public class E7032PositionOption
    {
        #region Fields

        private readonly string _DisplayName;
        private readonly E7032Positions _E7032PositionValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the literal "Default" for the text. This differs from the "-- Select --" that
        /// GetDisplayName returns for Unknown.
        /// </summary>
        public E7032PositionOption()
        {
            _DisplayName = "Default";
            _E7032PositionValue = E7032Positions.Unknown;
        }

        /// <summary>
        /// Derives the text through the GetDisplayName extension in E7032PositionsConverter, e.g.
        /// TwoFive becomes "2-5" and Unknown becomes "-- Select --".
        /// </summary>
        public E7032PositionOption(E7032Positions e7032PositionValue)
        {
            _DisplayName = e7032PositionValue.GetDisplayName();
            _E7032PositionValue = e7032PositionValue;
        }

        public E7032PositionOption(string displayName, E7032Positions e7032PositionValue)
        {
            _DisplayName = displayName;
            _E7032PositionValue = e7032PositionValue;
        }

        #endregion

        #region Public Properties

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public E7032Positions E7032PositionValue
        {
            get { return _E7032PositionValue; }
        }

        #endregion
    }
}
