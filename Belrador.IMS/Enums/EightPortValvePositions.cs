namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Positions of the 7200 stream select valve. The value is the position number (twelve
    /// positions), so an int cast to this enum names that position; the other names are what the
    /// methods call the same position.
    /// </summary>
    public enum EightPortValvePositions
    {
        Unknown = 0,

        Position1 = 1,
        One = Position1,
        Pos1 = Position1,
        Port1 = Position1,
        Bottle1 = Position1,

        Position2 = 2,
        Position_2 = Position2,
        Two = Position2,
        Pos2 = Position2,
        Port2 = Position2,
        In = Position2,
        Sample = Position2,
        Trap = Position2,
        H2Purge = Position2,
        UtilityValveFlush = Position2,
        Reservoir = Position2,
        M1M3 = Position2,
        TrapToM1 = Position2,
        InjectPosition = Position2,
        Atmospheric = Position2,
        P2_4_6_8 = Position2,
        Bottle2 = Position2,

        Position3 = 3,
        Three = Position3,
        IntStandard = Position3,
        IntStandardFlush = Position3,
        M2M3 = Position3,
        P3_8 = Position3,

        Position4 = 4,
        Four = Position4,
        CalStandard = Position4,
        M1M4 = Position4,
        M2S5 = Position4,
        M1S2L1 = Position4,
        J1 = Position4,

        // Inlets one to four sit on positions 5 to 8.
        Position5 = 5,
        Position_5 = Position5,
        Five = Position5,
        Port5 = Position5,
        Sample2 = Position5,
        STREAM_SELECT_POSITION_1 = Position5,
        M1 = Position5,
        CalibrationGas = Position5,
        UtilityValveSampleFlush = Position5,
        UtilityValveHold = Position5,
        F1ReturnBlock = Position5,

        Position6 = 6,
        Port6 = Position6,
        Sample3 = Position6,
        STREAM_SELECT_POSITION_2 = Position6,

        Port7 = 7,
        Sample4 = Port7,

        Port8 = 8,
        Sample5 = Port8,

        StandbyPositionNine = 9,
        M1M2SuspendPosition = StandbyPositionNine,

        Position10 = 10,
        Port10 = Position10,
        M1Sample = Position10,
        M1Trap = Position10,
        PumpEvac = Position10,
        BypassTrapARinse = Position10,

        Eleven = 11,
        S = Eleven,

        Position12 = 12,
        Twelve = Position12,
        S12 = Position12,
        M1S2L2 = Position12,
        Off = Position12,
        O = Position12,

        // Half way between positions 2 and 3.
        TwoDotFive = 13
    }
}
