using System.Collections.Generic;
using System.Linq;
using FtdiD2xx;

namespace Belrador.Ftdi
{
    /// <summary>
    /// Finds the COM ports of the instruments' FTDI hubs. The driver lists each channel of a
    /// four-channel hub as its own device, described by the hub description followed by the
    /// channel letter, for example "E7650 A".
    /// </summary>
    public static class BelradorFtdi
    {
        /// <summary>
        /// Returns the COM port of the channel of the hub with this description, or 0 when no such
        /// device is connected.
        /// </summary>
        public static byte GetPortFor(string description, FtdiChannel channel)
        {
            string deviceDescription = channel == FtdiChannel.None ? description : $"{description} {"ABCD"[channel - FtdiChannel.A]}";

            var device = FtdiDriver.GetDevices().FirstOrDefault(d => d.Description == deviceDescription);
            if (device == null || device.ComPort < 0 || device.ComPort > byte.MaxValue)
                return 0;

            return (byte)device.ComPort;
        }

        public static List<string> GetDeviceDescriptions()
        {
            return FtdiDriver.GetDevices().Select(d => d.Description).ToList();
        }
    }
}
