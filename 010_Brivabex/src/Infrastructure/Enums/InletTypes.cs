/*
 * Collects the enumerations shared across the application: instrument models, inlet and extension
 * types, GC ready and split options, valve positions, trays, process types and views. Several
 * enums set explicit integer values, so those numbers matter wherever values are stored or cast.
 * Reordering members changes numbers only where values are implicit.
 */
namespace Brivabex.Infrastructure.Enums
{
    /// <summary>
    /// Error is -1, outside the non-negative values that name 7200 variants, so default(E7200Types)
    /// is IsNot7200 rather than Error.
    /// </summary>
    public enum E7200Types
    {
        Error = -1,

        IsNot7200 = 0,
        Is7200 = 1,
        Is7200WithLoop = 2,
        Is7200Cts = 3,
        Is7200CtsC2 = 4,
        Is7200CtsLN2 = 5
    }

    public enum E7650Types
    {
        Error = -1,

        E7650 = 0,
        Millionaire = 1,
        E7650LX = 2
    }

    public enum ExtensionTypes
    {
        NONE = 0,
        CTD3 = 1,
        MPT3 = 2,
        MIL3 = 3,
        LP13 = 4,
        CTS = 5,
        CTSC2 = 6,
        CTSLN2 = 7,
        V3CTD = 8,
        V3MPT = 9,
        V3MIL = 10,
        V3LP1 = 11,
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly, as are
    /// ThermalZoneTypes, TrapTypes and UnicardTypes.
    /// </summary>
    enum GCReadyTypes
    {
        None,
        A,
        B,
    }

    public enum GCReadyWaitOption
    {
        Step14,
        Step2,
        NoWait,
        Step2NoTimeOut
    }

    public enum GCSplitOption
    {
        Split,
        Splitless
    }

    public enum InletPositionTypes
    {
        Empty,
        One,
        Two,
        Three,
        Four
    }

    public enum InletTypes
    {
        Error = -1,
        SingleCan = 0,
        E7016CA2 = 1,
        E7016D = 2,
        E7032 = 3,
        /// <summary>
        /// E7032D is 6 although it is listed before E7650 (4) and E7410 (5). A new member must not
        /// reuse 6.
        /// </summary>
        E7032D = 6,
        E7650 = 4,
        E7410 = 5
    }

    public enum LeakCheckModes
    {
        LeakCheck,
        Flush
    }

    public enum LoopValvePositions
    {
        Unknown,
        Inline,
        Off,
        Flush
    }

    public enum ProcessType
    {
        BakeOut,
        CtsLeakCheck,
        Diagnostics,
        FlowRateExtendedVolume,
        FlowRate,
        FlowRateByDAC,
        IdleSetpoints,
        Inj,
        LeakCheck,

        MorningSystem,
        Safety,
        Sequence,
        SixLTray,
        ValveCalibration
    }

    public enum PulseEvacMode
    {
        Off,
        Mode1,
        Mode2
    }

    public enum RotaryValveTypes
    {
        Off,
        Stream,
        Trap,
        Loop
    }

    enum ThermalZoneTypes
    {
        None,
        M1BulkHead,
        M2BulkHead,
        CryoTrap3,
        FrontRotary,
        BackRotary,
        GCTransferLine,
        SampleTransferLine
    }

    public enum TowerConfigurationTypes
    {
        Error = -1,
        CA_2 = 0,
        D = 1
    }

    enum TrapTypes
    {
        None,
        Trap1,
        Trap2
    }

    public enum TrapValvePositions
    {
        Unknown,
        M1M2,
        Off,
        M2M3
    }

    /// <summary>
    /// Values skip 2 to 7 and 13, so casting one of those integers yields an unnamed TrayTypes
    /// value.
    /// </summary>
    public enum TrayTypes
    {
        S = 0,
        T = 1,
        A = 8,
        B = 9,
        C = 10,
        D = 11,
        F = 12,
        O = 14,
        P = 15,
        None = 16
    }

    /// <summary>
    /// No member has value 0, so default(UnicardTypes) is not a named member.
    /// </summary>
    enum UnicardTypes
    {
        Four = 4,
        Five = 5,
        Six = 6
    }

    public enum ValveTypes
    {
        ResIsoValve = 0,
        PumpIsoValve = 1,
        InjectGas = 2,
        Unused4v4 = 3,
        EvacControlValve = 4,
        PressureFillGasValve = 5,
        C2McctsFan = 6,
        MasterCryoValve = 7,
        GCSplitValve = 8,
        EvacReservoir = 9,
        Unused6v3 = 10,
        Unused6v4 = 11
    }

    /// <summary>
    /// Only the first two members set values. Configuration follows as 2 and each later member
    /// counts up by one, so inserting a member shifts every value after it.
    /// </summary>
    public enum Views
    {
        Sequence = 0,
        Display = 1,
        Configuration,
        Override,
        Temperatures,
        ValveCalibration,
        Unical7200,
        Unical7650,
        UnicalTowers, 
        MethodLP1View,
        MethodMIL,
        MethodTemperatures,
        MethodFlowsVolume,
        MethodEvents,
        MethodOptions,

        LeakCheck,
        FlowRate,

        Diagnostics,
        Diagnostics7200,
        Diagnostics7650,
        DiagnosticsTowers,
        Diagnostics7410,
        Diagnostics7032D,
    }
}
