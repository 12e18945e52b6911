namespace Belrador.Instruments.AutoSamplers.E7650.Enums {

    /// <summary>
    /// Disabled means no oven is fitted, so routing skips the oven detours.
    /// </summary>
    public enum OvenTypes {
        Disabled,
        Standard,
        Mixing,

        /// <summary>
        /// No oven fitted: the same as Disabled (the fixed positions drop the oven tray for it).
        /// </summary>
        None = Disabled,
    }
}
