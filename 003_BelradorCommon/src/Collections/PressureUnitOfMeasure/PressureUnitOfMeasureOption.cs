/*
 * Builds the shared list of pressure units offered for selection. Each option pairs an enum value
 * with its display name, and None is left out. List order is not enum order: Millibar comes before
 * KPa here, while the enum puts KPa first. A list position therefore cannot be turned into an enum
 * value by arithmetic.
 */
using System.Collections.ObjectModel;

using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.PressureUnitOfMeasure
{
    public sealed class PressureUnitOfMeasureOption : OptionModelBase<Enums.PressureUnitOfMeasure>
    {
        public PressureUnitOfMeasureOption()
        {
        }

        public PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure unitOfMeasure) : base(unitOfMeasure.GetDisplayName(), unitOfMeasure)
        {
        }
    }

    public static class PressureUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<PressureUnitOfMeasureOption> GetPressureUnitOfMeasureOptions()
        {
            return new ObservableCollection<PressureUnitOfMeasureOption>()
            {
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Psi),
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.InHg),
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.MmHg),
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Millibar),
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.KPa),
                new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Torr),
            };
        }

        /// <summary>
        /// Filled once by the static initializer, so every caller reads and changes this same list
        /// instance.
        /// </summary>
        public static ObservableCollection<PressureUnitOfMeasureOption> PressureUnitOfMeasureOptions = GetPressureUnitOfMeasureOptions();
    }
}
