/*
 * Checks a board 4 controller without hardware. On an absent hub the board gets port 0, never
 * communicates and publishes no DataProcessedEvent. Calibration values saved to a folder are
 * loaded by the next board built on that folder. Each board is disposed before the assertions, or
 * before the next board is built.
 */
using System.Threading;
using Belrador.Ftdi;
using Belrador.SLX.Events;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.SL2
{
    public class UnicardControllerTests
    {
        [Fact]
        public void BoardOnAnAbsentHubStartsWithoutAPort()
        {
            using (var dir = new TestDirectory())
            {
                var eventAggregator = new EventAggregator();
                int processed = 0;
                // Interlocked is used because the event may be raised off the test thread.
                eventAggregator.GetEvent<DataProcessedEvent>().Subscribe(e => Interlocked.Increment(ref processed));
                byte comport = BelradorFtdi.GetPortFor("E7200 LN2 RV2", FtdiChannel.A);

                var board = new BoardFour(eventAggregator, dir.Path + "/", comport);
                // A started board would read at once and then every 400 ms: a short wait for reads that
                // must not happen.
                Thread.Sleep(1000);
                board.Dispose();

                // Checked after Dispose, so the counter can no longer change.
                Assert.Equal(0, board.Comport);
                Assert.False(board.IsCommunicating);
                Assert.Equal(0, processed);
            }
        }

        [Fact]
        public void CalibrationIsSavedAndLoadedBack()
        {
            using (var dir = new TestDirectory())
            {
                var folder = dir.Path + "/";
                var saved = new BoardFour(new EventAggregator(), folder, 0);
                saved.GetPressureSensor("System").Gain.SetValue(1000);
                saved.GetPressureSensor("System").Zero.SetValue(25);
                saved.GetTemperatureZone("Trap").Gain.SetValue(1010);
                saved.GetTemperatureZone("Trap").Zero.SetValue(-3);
                // SaveCalibrationData writes to the folder the map uses, and the second board is
                // built over that same folder.
                saved.SaveCalibrationData();
                saved.Dispose();

                var loaded = new BoardFour(new EventAggregator(), folder, 0);
                Assert.Equal(1000, loaded.GetPressureSensor("System").Gain.Value);
                Assert.Equal(25, loaded.GetPressureSensor("System").Zero.Value);
                Assert.Equal(1010, loaded.GetTemperatureZone("Trap").Gain.Value);
                Assert.Equal(-3, loaded.GetTemperatureZone("Trap").Zero.Value);
                // Reservoir was never set, yet it reads 1200 after loading.
                Assert.Equal(1200, loaded.GetAnalogIn("Reservoir").Gain.Value);
                loaded.Dispose();
            }
        }
    }
}
