/*
 * Builds the 17-entry dropdown list for picking a 16-port position. The first entry is a
 * "--Select--" placeholder bound to Unknown, and positions 1 to 16 follow in ascending order.
 * E7016PositionOption is a thin subclass of OptionModelBase that pairs a display text with an
 * E7016Positions value. The static collection class creates each entry through its own private
 * factory method and assembles them in GetE7016PositionOptions. The public static field is filled
 * once when the class is first initialized, while every call to GetE7016PositionOptions returns a
 * new collection of new option objects.
 */
using System.Collections.ObjectModel;
using Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Belrador.Instruments.AutoSamplers.Rotary.Collections.DropDownOptions
{
    public class E7016PositionOption : OptionModelBase<E7016Positions>
    {
        #region Constructors

        /// <summary>
        /// Passes nothing to the base class, so display name and value are whatever
        /// OptionModelBase's parameterless constructor leaves them as.
        /// </summary>
        public E7016PositionOption()
        {
        }

        /// <summary>
        /// Hands the display text and enum value straight to OptionModelBase; this subclass adds no
        /// state of its own.
        /// </summary>
        public E7016PositionOption(string displayName, E7016Positions value) : base(displayName, value)
        {
        }

        #endregion
    }
    
    public static class E7016PositionOptionCollection
    {
        #region Static Properties

        /// <summary>
        /// Built once at type initialization and shared by every reader. The field is public and
        /// not readonly, and ObservableCollection is mutable, so an Add, Remove or reassignment
        /// made through it is seen by everything that uses this field.
        /// </summary>
        public static ObservableCollection<E7016PositionOption> E7016PositionOptions = GetE7016PositionOptions();

        #endregion

        #region Public Methods

        /// <summary>
        /// The order of the initializer below is the order shown in the dropdown: the placeholder
        /// first, then 1 to 16. The factory methods are declared in a different order (10 to 16
        /// before 1 to 9), which has no effect on the list.
        /// </summary>
        public static ObservableCollection<E7016PositionOption> GetE7016PositionOptions()
        {
            // The collection initializer calls Add once per entry in the listed order. Each call
            // creates a fresh option, so two lists built by this method share no instances.
            return new ObservableCollection<E7016PositionOption>
            {
                GetPositionUnknownOption(),
                GetPosition1Option(),
                GetPosition2Option(),
                GetPosition3Option(),
                GetPosition4Option(),
                GetPosition5Option(),
                GetPosition6Option(),
                GetPosition7Option(),
                GetPosition8Option(),
                GetPosition9Option(),
                GetPosition10Option(),
                GetPosition11Option(),
                GetPosition12Option(),
                GetPosition13Option(),
                GetPosition14Option(),
                GetPosition15Option(),
                GetPosition16Option()
            };
        }

        private static E7016PositionOption GetPosition10Option()
        {
            return new E7016PositionOption ("Position 10",E7016Positions.Ten);
        }

        private static E7016PositionOption GetPosition11Option()
        {
            return new E7016PositionOption ("Position 11",E7016Positions.Eleven);
        }

        private static E7016PositionOption GetPosition12Option()
        {
            return new E7016PositionOption ("Position 12",E7016Positions.Twelve);
        }

        private static E7016PositionOption GetPosition13Option()
        {
            return new E7016PositionOption("Position 13",E7016Positions.Thirteen);
        }

        private static E7016PositionOption GetPosition14Option()
        {
            return new E7016PositionOption ("Position 14",E7016Positions.Fourteen);
        }

        private static E7016PositionOption GetPosition15Option()
        {
            return new E7016PositionOption("Position 15",E7016Positions.Fifteen);
        }

        private static E7016PositionOption GetPosition16Option()
        {
            return new E7016PositionOption ("Position 16", E7016Positions.Sixteen);
        }

        private static E7016PositionOption GetPosition1Option()
        {
            return new E7016PositionOption("Position 1", E7016Positions.One);
        }

        private static E7016PositionOption GetPosition2Option()
        {
            return new E7016PositionOption("Position 2", E7016Positions.Two);
        }

        private static E7016PositionOption GetPosition3Option()
        {
            return new E7016PositionOption ("Position 3", E7016Positions.Three);
        }

        private static E7016PositionOption GetPosition4Option()
        {
            return new E7016PositionOption ("Position 4", E7016Positions.Four);
        }

        private static E7016PositionOption GetPosition5Option()
        {
            return new E7016PositionOption ("Position 5", E7016Positions.Five);
        }

        private static E7016PositionOption GetPosition6Option()
        {
            return new E7016PositionOption ("Position 6", E7016Positions.Six);
        }

        private static E7016PositionOption GetPosition7Option()
        {
            return new E7016PositionOption ("Position 7", E7016Positions.Seven);
        }

        private static E7016PositionOption GetPosition8Option()
        {
            return new E7016PositionOption ("Position 8", E7016Positions.Eight);
        }

        private static E7016PositionOption GetPosition9Option()
        {
            return new E7016PositionOption ("Position 9", E7016Positions.Nine);
        }

        private static E7016PositionOption GetPositionUnknownOption()
        {
            // The placeholder carries Unknown.
            // E7016PositionsConverter.ConvertToCommonValvePosition turns Unknown into
            // HomePosition, so selecting it and sending it to a valve targets home rather than a
            // numbered port.
            return new E7016PositionOption ("--Select--", E7016Positions.Unknown);
        }

        #endregion
    }
}
