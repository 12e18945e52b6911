namespace Belrador.Ftdi.Legacy.Utils
{
    /// <summary>
    /// The ports of a legacy four-port hub, Port1 to Port4 being its channels A to D.
    /// </summary>
    public enum Ports
    {
        Port1,
        Port2,
        Port3,
        Port4
    }
}
