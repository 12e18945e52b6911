/*
 * Checks that with no FTDI device attached every port lookup returns 0, while the 7016D search
 * still yields four results, all with port 0.
 */
using System.Linq;
using Belrador.Ftdi;
using Belrador.Ftdi.Legacy;
using Xunit;

namespace Brivabex.Tests.SL2
{
    public class FtdiTests
    {
        [Fact]
        public void NoConnectedDeviceGivesPortZero()
        {
            Assert.Equal(0, BelradorFtdi.GetPortFor("E7650", FtdiChannel.B));

            var finder = new FtdiDeviceFinder();
            Assert.Equal(0, finder.FindUnicardDevice("7016D", 7).Comport);
            Assert.All(finder.Find7016DComports("7016D", 7), result => Assert.Equal(0, result.Comport));
            Assert.Equal(4, finder.Find7016DComports("7016D", 7).Count());
        }
    }
}
