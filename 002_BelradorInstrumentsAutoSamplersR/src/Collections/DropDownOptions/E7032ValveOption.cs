/*
 * Pairs each rotary valve position with a dropdown label and builds the list of choices:
 * "--Select--" for Unknown, then One and Two. E7032ValveOption holds both parts in read-only
 * fields set once by a constructor, so an option never changes after creation. Since Unknown is 0,
 * One is 1 and Two is 2, each list index equals its enum value.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

using System.Collections.ObjectModel;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions
{
    public class E7032ValveOption
    {
        private readonly E7032ValvePositions _E7032ValveValue;

        private readonly string _DisplayName;

        /// <summary>
        /// Used when no arguments are given: the label is "Default" with Unknown, which differs
        /// from the "--Select--" label the placeholder carries in the list.
        /// </summary>
        public E7032ValveOption()
        {
            _DisplayName = "Default";
            _E7032ValveValue = E7032ValvePositions.Unknown;
        }

        public E7032ValveOption(
                string displayName,
                E7032ValvePositions e7032ValveValue)
        {
            _DisplayName = displayName;
            _E7032ValveValue = e7032ValveValue;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public E7032ValvePositions E7032ValveValue
        {
            get { return _E7032ValveValue; }
        }
    }

    public class E7032ValveOptionCollection
    {
        /// <summary>
        /// Filled once on first use and shared by every binding to it.
        /// </summary>
        public static ObservableCollection<E7032ValveOption> E7032ValveOptions = GetE7032ValveOptionCollection();

        /// <summary>
        /// Each call builds three new option objects in a new collection, with the placeholder
        /// first.
        /// </summary>
        public static ObservableCollection<E7032ValveOption> GetE7032ValveOptionCollection()
        {
            return new ObservableCollection<E7032ValveOption>()
            {
                GetUnknownOption(),
                GetOneOption(),
                GetTwoOption(),
            };
        }

        #region 1-X

        private static E7032ValveOption GetOneOption()
        {
            return new E7032ValveOption(
                                   "One",
                                   E7032ValvePositions.One);
        }

        #endregion 1-X

        #region 2-X

        private static E7032ValveOption GetTwoOption()
        {
            return new E7032ValveOption(
                                   "Two",
                                   E7032ValvePositions.Two);
        }

        private static E7032ValveOption GetUnknownOption()
        {
            return new E7032ValveOption(
                                    "--Select--",
                                    E7032ValvePositions.Unknown);
        }

        #endregion 2-X
    }
}
