/*
 * Describes container volume presets. It gives each preset a label for display and a volume in
 * millilitres. Each preset has two volumes: a masked figure that matches the label, and a true
 * working volume. The public Masked and True methods both go through GetMilliliters, which picks
 * one of the two private lookup tables. Any new preset has to be added to the display switch and
 * to both tables.
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class VolumeTypesExtensions
    {
        /// <summary>
        /// Labels are not unique: Canister1_4L and Canister1_4LREV2 both show "1.4 Liter", even
        /// though their true volumes differ.
        /// </summary>
        public static string GetDisplayName(this VolumeTypes volume)
        {
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return "100 mL";

                case VolumeTypes.Canister450mL:
                    return "450 mL";
                case VolumeTypes.Canister600mL:
                    return "600 mL";
                case VolumeTypes.Canister1L:
                    return "1 Liter";
                case VolumeTypes.Canister1_4L:
                    return "1.4 Liter";
                case VolumeTypes.Canister2_7L:
                    return "2.7 Liter";
                case VolumeTypes.Canister3_2L:
                    return "3.2 Liter";
                case VolumeTypes.Canister6L:
                    return "6 Liter";
                case VolumeTypes.Canister15L:
                    return "15 Liter";
                case VolumeTypes.Custom:
                    return "Custom";
                case VolumeTypes.Canister1_4LREV2:
                    return "1.4 Liter";
                case VolumeTypes.Volume1_0:
                    return "1.0 Liter";
                case VolumeTypes.Volume3_0:
                    return "3.0 Liter";
                case VolumeTypes.Volume6_0:
                    return "6.0 Liter";
                case VolumeTypes.FourL:
                    return "4 Liter";
                case VolumeTypes.V1600ml:
                    return "1600 mL";
                case VolumeTypes._3600:
                    return "3600 mL";
                // Undefined values give "Error" rather than "None", unlike the unit extensions.
                default:
                    return "Error";
            }
        }

        /// <summary>
        /// Only the Custom preset counts as custom. Custom has no case in either volume table, so
        /// both of its volumes come back as 0, and the caller has to supply the real volume.
        /// </summary>
        public static bool IsCustom(this VolumeTypes volume)
        {
            if (volume == VolumeTypes.Custom)
                return true;

            return false;
        }
        /// <summary>
        /// Gives the nominal volume that matches the label. For example, Canister3_2L gives 3200.
        /// </summary>
        public static double GetMaskedVolumeML(this VolumeTypes volume)
        {
            return volume.GetMilliliters(true);
        }
        /// <summary>
        /// Gives the working volume, which differs from the masked one for two presets. For
        /// example, Canister3_2L gives 3000 here, not 3200.
        /// </summary>
        public static double GetTrueVolumeML(this VolumeTypes volume)
        {
            return volume.GetMilliliters(false);
        }

        /// <summary>
        /// A nominal millilitre figure for each preset, matching its label. The return type is
        /// double, but every entry is a whole number.
        /// </summary>
        private static double GetMaskedVolumeMLInternal(this VolumeTypes volume)
        {
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return 100;
                case VolumeTypes.Canister450mL:
                    return 450;
                case VolumeTypes.Canister600mL:
                    return 600;
                case VolumeTypes.Canister1L:
                    return 1000;
                // The masked value is 1400, but the true table gives 1290 for this preset.
                case VolumeTypes.Canister1_4L:
                    return 1400;
                case VolumeTypes.Canister2_7L:
                    return 2700;
                case VolumeTypes.Canister3_2L:
                    return 3200;
                case VolumeTypes.Canister6L:
                    return 6000;
                case VolumeTypes.Canister15L:
                    return 15000;  //15L = 15,000 mL
                case VolumeTypes.Canister1_4LREV2:
                    return 1400;
                case VolumeTypes.Volume1_0:
                    return 1000;
                case VolumeTypes.Volume3_0:
                    return 3000;
                case VolumeTypes.Volume6_0:
                    return 6000;
                case VolumeTypes.FourL:
                    return 4000;
                case VolumeTypes.V1600ml:
                    return 1600;
                case VolumeTypes._3600:
                    return 3600;
                // Custom and any undefined value give 0, so a caller dividing by a volume must
                // check for zero first.
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Chooses between the two tables, so the public masked and true methods differ only in
        /// this flag.
        /// </summary>
        private static double GetMilliliters(this VolumeTypes volume, bool isMasked)
        {
            if (isMasked)
                return volume.GetMaskedVolumeMLInternal();
            else
                return volume.GetTrueVolumeMLInternal();
        }
        /// <summary>
        /// Working volumes in millilitres. Only Canister1_4L (1290) and Canister3_2L (3000) differ
        /// from the masked table. Every other preset gives the same value in both tables.
        /// </summary>
        private static double GetTrueVolumeMLInternal(this VolumeTypes volume)
        {
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return 100;
                case VolumeTypes.Canister450mL:
                    return 450;
                case VolumeTypes.Canister600mL:
                    return 600;
                case VolumeTypes.Canister1L:
                    return 1000;
                // This is where Canister1_4L and Canister1_4LREV2 part ways: 1290 here, against
                // 1400 for REV2.
                case VolumeTypes.Canister1_4L:
                    return 1290;
                case VolumeTypes.Canister2_7L:
                    return 2700;
                case VolumeTypes.Canister3_2L:
                    return 3000;
                case VolumeTypes.Canister6L:
                    return 6000;
                case VolumeTypes.Canister15L:
                    return 15000;  //15L = 15,000 mL
                case VolumeTypes.Canister1_4LREV2:
                    return 1400;
                case VolumeTypes.Volume1_0:
                    return 1000;
                case VolumeTypes.Volume3_0:
                    return 3000;
                case VolumeTypes.Volume6_0:
                    return 6000;
                case VolumeTypes.FourL:
                    return 4000;
                case VolumeTypes.V1600ml:
                    return 1600;
                case VolumeTypes._3600:
                    return 3600;
                // As in the masked table, Custom and undefined values give 0.
                default:
                    return 0;
            }
        }
    }
}
