namespace Belrador.Common.Enums
{
    /// <summary>
    /// The order matches GCTypeOptions, so the enum value equals the list index.
    /// </summary>
    public enum GCType
    {
        Unknown,
        Agilent5890,
        Agilent,
        Shimadzu,
        Thermo,
        ThermoGCUltra,
        Varian,
        Open,
        Closed,
        /// <summary>
        /// No GC type was given; not listed in GCTypeOptions.
        /// </summary>
        Error,
    }
}
