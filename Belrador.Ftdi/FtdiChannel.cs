namespace Belrador.Ftdi
{
    /// <summary>
    /// A channel of a four-channel FTDI hub; None for a single-channel device.
    /// </summary>
    public enum FtdiChannel
    {
        None,
        A,
        B,
        C,
        D,
        ChannelA = A
    }
}
