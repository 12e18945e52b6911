namespace Belrador.IMS.Enums
{
    /// <summary>
    /// Positions of a two-way (loop or trap) valve: the upper end (Inline on the 7200, Load on the
    /// 7032D), Off in the middle and the lower end (Flush on the 7200, Inject on the 7032D).
    /// </summary>
    public enum TwoWayValvePositions
    {
        Unknown = 0,
        Off = 1,
        Inline = 2,
        Load = Inline,
        Flush = 3,
        Inject = Flush
    }
}
