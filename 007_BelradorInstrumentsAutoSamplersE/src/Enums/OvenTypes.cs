namespace Belrador.Instruments.AutoSamplers.E7650.Enums {

    /// <summary>
    /// Disabled means no oven is fitted, so routing skips the oven detours.
    /// </summary>
    public enum OvenTypes {
        Disabled,
        Standard,
        Mixing,

        /// <summary>
        /// No oven fitted: the same as Disabled (the fixed positions and the sequence trays drop
        /// the oven tray for it).
        /// </summary>
        None = Disabled,
        NoOven = Disabled,

        /// <summary>
        /// The names under which the program's modules show the mixing oven settings.
        /// </summary>
        MixingOven = Mixing,
        Air = Mixing,
        T7650 = Mixing,
        Ten_ML_MIXING_RVB_OVEN = Mixing,
    }
}
