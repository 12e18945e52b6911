/*
 * Builds the shared list of length units offered for selection. Each option pairs an enum value
 * with the label from GetDisplayName. Only Foot and Meter are listed, so None can never be chosen
 * from it.
 */
using System.Collections.ObjectModel;

using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.LengthUnitOfMeasure
{
    public sealed class LengthUnitOfMeasureOption : OptionModelBase<Enums.LengthUnitOfMeasure>
    {
        public LengthUnitOfMeasureOption()
        {
        }

        public LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure unitOfMeasure) : base(unitOfMeasure.GetDisplayName(), unitOfMeasure)
        {
        }
    }

    public static class LengthUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<LengthUnitOfMeasureOption> GetLengthUnitOfMeasureOptions()
        {
            return new ObservableCollection<LengthUnitOfMeasureOption>()
            {
                new LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure.Foot),
                new LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure.Meter),
            };
        }

        /// <summary>
        /// Filled once by the static initializer, so every caller reads and changes this same list
        /// instance.
        /// </summary>
        public static ObservableCollection<LengthUnitOfMeasureOption> LengthUnitOfMeasureOptions = GetLengthUnitOfMeasureOptions();
    }
}
