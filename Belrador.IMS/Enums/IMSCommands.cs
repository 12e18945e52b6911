namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Commands written to an IMS drive as "NAME value". The long names are the 7650's names for
    /// the commands that the 7410 sends by their two letters (both home and clear stalls with the
    /// same sequence), so they share a value.
    /// </summary>
    public enum IMSCommands
    {
        AC,
        CB,
        CC,
        DI,
        ECHO,
        HC,
        HM,
        MA,
        MR,
        /// <summary>Asks for the status line; sent as "EX".</summary>
        STATUS,
        IOCommand,
        hc,
        move,
        prt,

        MoveToAbsolutePosition = MA,
        MoveToRelativePosition = MR,
        SoftwareReset = AC,
        HomeSpeedStartSpeed = HC,
        HomeCheckStartup = HM,
        StallDetection = DI,
        MotorRunCurrent = CC,
        SetOutputHigh = CB,
        SetOutputLow = CB
    }
}
