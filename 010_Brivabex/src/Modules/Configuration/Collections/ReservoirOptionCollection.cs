/*
 * Exposes one shared list of three reservoir volume options, each labelled with its enum display
 * name. The list is built once, by a static field initializer.
 */
using Belrador.Common.Collections.VolumeCollection;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// Reservoir Volume option collection
    /// </summary>

    public static class ReservoirOptionCollection
    {
        private static VolumeOption GetReservoirOption(VolumeTypes volume)
        {
            return new VolumeOption(volume.GetDisplayName(), volume);
        }

        private static ObservableCollection<VolumeOption> GetReservoirOptions()
        {
            return new ObservableCollection<VolumeOption>()
            {
                GetReservoirOption(VolumeTypes.Volume1_0),
                GetReservoirOption(VolumeTypes.Volume3_0),
                GetReservoirOption(VolumeTypes.Volume6_0)
            };
        }

        /// <summary>
        /// This is a public, writable static field, so any change made to the collection is seen by
        /// every caller that binds to it.
        /// </summary>
        public static ObservableCollection<VolumeOption> ReservoirOptions = GetReservoirOptions();
    }
}
