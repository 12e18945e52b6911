namespace Belrador.IMS.Enums
{
    /// <summary>
    /// The instrument an IMS drive belongs to. The 7200 drive runs its own command set (prt,
    /// move, hc); the others take the plain IMS commands.
    /// </summary>
    public enum InstrumentType
    {
        E7650,
        E7032D,
        SixteenPort,
        NX7200
    }
}
