/*
 * Builds the shared list of canister volumes offered for selection. Each VolumeOption takes the
 * enum's display name and its value. Only Canister450mL through Custom are listed. Error and every
 * member declared after Custom are left out.
 */
using System.Collections.ObjectModel;

using Belrador.Common.Enums;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.VolumeCollection
{
    public static class VolumeOptionCollection
    {
        /// <summary>
        /// Takes the label from GetDisplayName, so the text shown for a volume matches its enum's
        /// display name.
        /// </summary>
        private static VolumeOption GetVolumeOption(VolumeTypes volume) => new VolumeOption(volume.GetDisplayName(), volume);

        private static ObservableCollection<VolumeOption> GetVolumeOptions()
        {
            return new ObservableCollection<VolumeOption>()
            {
                GetVolumeOption(VolumeTypes.Canister450mL),
                GetVolumeOption(VolumeTypes.Canister600mL),
                GetVolumeOption(VolumeTypes.Canister1L),
                GetVolumeOption(VolumeTypes.Canister1_4L),
                GetVolumeOption(VolumeTypes.Canister2_7L),
                GetVolumeOption(VolumeTypes.Canister3_2L),
                GetVolumeOption(VolumeTypes.Canister6L),
                GetVolumeOption(VolumeTypes.Canister15L),
                GetVolumeOption(VolumeTypes.Custom),
            };
        }

        public static ObservableCollection<VolumeOption> VolumeOptions = GetVolumeOptions();
    }
}
