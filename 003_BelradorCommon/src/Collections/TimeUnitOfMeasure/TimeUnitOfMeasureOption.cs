/*
 * Builds the shared list of time units offered for selection. Each option is labelled by
 * GetDisplayName, and None is left out. Minute, Hour and Day follow enum order, so position 0
 * holds value 1 (Minute) and position 2 holds value 3 (Day).
 */
using System.Collections.ObjectModel;

using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.TimeUnitOfMeasure
{
    public sealed class TimeUnitOfMeasureOption : OptionModelBase<Enums.TimeUnitOfMeasure>
    {
        public TimeUnitOfMeasureOption()
        {
        }

        public TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure timeUnitOfMeasure) : base(timeUnitOfMeasure.GetDisplayName(), timeUnitOfMeasure)
        {
        }
    }

    public static class TimeUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<TimeUnitOfMeasureOption> GetTimeUnitOfMeasureOptions()
        {
            return new ObservableCollection<TimeUnitOfMeasureOption>()
            {
                new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Minute),
                new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Hour),
                new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Day),
            };
        }

        /// <summary>
        /// Filled once by the static initializer, so every caller reads and changes this same list
        /// instance.
        /// </summary>
        public static ObservableCollection<TimeUnitOfMeasureOption> TimeUnitOfMeasureOptions = GetTimeUnitOfMeasureOptions();
    }
}
