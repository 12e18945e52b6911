using System.Collections.Generic;
using Belrador.Ftdi.Legacy.Utils;

namespace Belrador.Ftdi.Legacy
{
    /// <summary>
    /// Finds the ports of the rotary autosamplers' boards. Each board's hub is described by the
    /// instrument name and the board number, for example "7016D 7".
    /// </summary>
    public class FtdiDeviceFinder
    {
        public sealed class FtdiResult
        {
            public FtdiResult(Ports portSearched, byte comport)
            {
                PortSearched = portSearched;
                Comport = comport;
            }

            public Ports PortSearched { get; }
            /// <summary>0 when the device was not found.</summary>
            public byte Comport { get; }
        }

        /// <summary>
        /// A Unicard board sits on the first port of its hub.
        /// </summary>
        public FtdiResult FindUnicardDevice(string instrumentName, byte boardNumber)
        {
            return Find(instrumentName, boardNumber, Ports.Port1);
        }

        public IEnumerable<FtdiResult> Find7016DComports(string instrumentName, byte boardNumber)
        {
            var results = new List<FtdiResult>();
            foreach (Ports port in new[] { Ports.Port1, Ports.Port2, Ports.Port3, Ports.Port4 })
                results.Add(Find(instrumentName, boardNumber, port));

            return results;
        }

        static FtdiResult Find(string instrumentName, byte boardNumber, Ports port)
        {
            return new FtdiResult(port, BelradorFtdi.GetPortFor($"{instrumentName} {boardNumber}", FtdiChannel.A + (int)port));
        }
    }
}
