// Stand-in for the FTDI D2XX driver (not served by the registry). It lists the FTDI devices the
// driver sees; no FTDI device and no driver are present on these machines, so the list is empty
// and every port the program looks up resolves to 0 (the program's own no-hardware path).
using System.Collections.Generic;

namespace FtdiD2xx
{
    /// <summary>
    /// One FTDI device, or one channel of a multi-channel device, as the driver lists it.
    /// </summary>
    public sealed class FtdiDeviceInfo
    {
        public string Description { get; }
        /// <summary>The virtual COM port number, 0 when the device has none.</summary>
        public int ComPort { get; }
    }

    public static class FtdiDriver
    {
        public static IReadOnlyList<FtdiDeviceInfo> GetDevices()
        {
            return new List<FtdiDeviceInfo>();
        }
    }
}
