/*
 * Wraps VolumeUnitOfMeasure enum values as menu options named by the GetDisplayName extension, and
 * publishes one shared list of cubic centimeter, milliliters and liters, in that order.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using VolumeUnitOfMeasureValues = Belrador.Common.Enums.VolumeUnitOfMeasure;

namespace Belrador.Common.Collections.VolumeUnitOfMeasure
{
    public sealed class VolumeUnitOfMeasureOption : OptionModelBase<VolumeUnitOfMeasureValues>
    {
        public VolumeUnitOfMeasureOption()
        {
        }

        public VolumeUnitOfMeasureOption(VolumeUnitOfMeasureValues volumeUnitOfMeasure) 
            : base(volumeUnitOfMeasure.GetDisplayName(), volumeUnitOfMeasure)
        {
        }
    }

    public static class VolumeUnitOfMeasureOptionCollection
    {
        /// <summary>
        /// Builds a fresh collection; its only caller is the field initializer below.
        /// </summary>
        private static ObservableCollection<VolumeUnitOfMeasureOption> GetVolumeUnitOfMeasureOptions()
        {
            return new ObservableCollection<VolumeUnitOfMeasureOption>
                {
                    new VolumeUnitOfMeasureOption(VolumeUnitOfMeasureValues.CubicCentimeter),
                    new VolumeUnitOfMeasureOption(VolumeUnitOfMeasureValues.Milliliters),
                    new VolumeUnitOfMeasureOption(VolumeUnitOfMeasureValues.Liters)
                };
        }

        /// <summary>
        /// Initialized once with the type, and every caller receives the same mutable instance, so
        /// items added or removed show up in every binding that uses it.
        /// </summary>
        public static ObservableCollection<VolumeUnitOfMeasureOption> VolumeUnitOfMeasureOptions = GetVolumeUnitOfMeasureOptions();
    }
}
