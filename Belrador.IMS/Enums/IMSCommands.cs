namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Commands written to an IMS drive as "NAME value". The long names are the 7650's names for
    /// the commands that the 7410 sends by their two letters, so they share a value: both clear
    /// stalls, home, set the run current and switch the gripper lift output (the 7410 with CB 1
    /// and CB 0) in the same way.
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
