using System.Collections.Generic;
using System.Reflection;
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position;
using Belrador.SL2.Controllers;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Brivabex.Models.Instruments.E7200.Multi;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.SL2
{
    public class UnicardFrameTests
    {
        /// <summary>
        /// A frame from board 4: GC ready 1 set; zone 1 at 0x8000; analog in 1 and pressure
        /// sensor 1 at 16000; voltage sensor 1 at 32000; everything else 0.
        /// </summary>
        static byte[] Frame()
        {
            var frame = new byte[32];
            frame[0] = 4;
            frame[1] = 0x40;
            frame[8] = 0x00; frame[9] = 0x80;
            frame[10] = 0x80; frame[11] = 0x3E;
            frame[24] = 0x00; frame[25] = 0x7D;
            frame[28] = 0x80; frame[29] = 0x3E;
            return frame;
        }

        static Unicard Build(EventAggregator eventAggregator, string folder)
        {
            return new Unicard(eventAggregator, new BoardFourMap(folder + "/"), 4);
        }

        /// <summary>The frame a board's controller sends after the board's own frame.</summary>
        static byte[] Answer(UnicardController board, byte[] input)
        {
            var process = (ProcessUnicard)typeof(UnicardController).GetField("_ProcessUnicard", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
            process.Process(input, true);
            return process.GetOutput();
        }

        [Fact]
        public void InputFrameGivesCalibratedReadingsAndPublishesThem()
        {
            using (var dir = new TestDirectory())
            {
                var eventAggregator = new EventAggregator();
                var published = new Dictionary<string, object>();
                eventAggregator.GetEvent<ThermoCoupleEvent>().Subscribe(e => published[e.PropertyName] = e.Value);
                eventAggregator.GetEvent<PressureSensorEvent>().Subscribe(e => published[e.PropertyName] = e.Value);
                eventAggregator.GetEvent<VoltageSensorEvent>().Subscribe(e => published[e.PropertyName] = e.Value);
                eventAggregator.GetEvent<AnalogInEvent>().Subscribe(e => published[e.PropertyName] = e.Value);
                eventAggregator.GetEvent<GCInEvent>().Subscribe(e => published[e.PropertyName + e.BoardNumber] = e.Value);
                var unicard = Build(eventAggregator, dir.Path);

                new ProcessUnicard(unicard).Process(Frame(), true);

                // Default calibration: gain 1200, zero 180. Zone 1: 5000 * 32768 / 65535 mV,
                // less 1543, times 1.2, less 180, in tenths: 96.8, rounded to 97. A zone reading
                // 0 falls below the correction table: -200.
                Assert.Equal(97, unicard.GetTemperatureZone("Trap").Value);
                Assert.Equal(-200, unicard.TemperatureZone2.Value);
                // 16000 / 16 * 1.2 - 180 = 1020; the pressure sensor scales that by 50 / 4096.
                Assert.Equal(1020, unicard.GetAnalogIn("Reservoir").Value);
                Assert.Equal(12.4512, unicard.GetPressureSensor("System").Value);
                Assert.Equal(2220, unicard.GetVoltageSensor("Loop").Value);
                Assert.True(unicard.GetGCIn("IsGCReady").Value);
                Assert.False(unicard.GCIn2);
                Assert.NotNull(unicard.LastProcess);

                Assert.Equal(97d, published["Trap"]);
                Assert.Equal(12.4512, published["System"]);
                Assert.Equal(2220d, published["Loop"]);
                Assert.Equal(1020d, published["Reservoir"]);
                Assert.Equal(true, published["IsGCReady4"]);
                Assert.Equal(5, published.Count);
            }
        }

        [Fact]
        public void SetOutputsComeOutAtTheirBytes()
        {
            using (var dir = new TestDirectory())
            {
                var eventAggregator = new EventAggregator();
                byte? heaterPower = null;
                eventAggregator.GetEvent<HeaterPowerEvent>().Subscribe(e => heaterPower = e.Value);
                var unicard = Build(eventAggregator, dir.Path);
                var process = new ProcessUnicard(unicard);

                unicard.GetSolenoid("PurgeValve").SetValue(true);
                unicard.GetAnalogOut("Proportional").SetValue((byte)13);
                unicard.GetAnalogOut("Flow").SetValue((byte)200);
                unicard.GetTemperatureZone("Trap").Controller.SetSetpoint(150, 200);
                // Heaters stay off until a frame has come in; the next frame carries them.
                process.Process(Frame(), true);
                Assert.Equal(0, process.GetOutput()[13]);
                process.Process(Frame(), true);

                var output = process.GetOutput();
                Assert.Equal(4, output[0]);
                Assert.Equal(12, output[1]);
                Assert.Equal(0, output[2]);
                Assert.Equal(200, output[3]);
                // Solenoid 1 is bit 7; bits 0 to 3 stay set.
                Assert.Equal(0x8F, output[7]);
                // Zone 1 (byte 13) reads 97 against 150: full power, held to its maximum of 200.
                // The other zones have a maximum of 0.
                Assert.Equal(new byte[] { 0, 0, 0, 200 }, output[10..14]);
                Assert.Equal((byte?)200, heaterPower);
                Assert.Equal(255, output[14]);
                Assert.Equal(13, output[15]);
            }
        }

        [Fact]
        public void BoardSettingsShapeTheFrames()
        {
            using (var dir = new TestDirectory())
            {
                var unicard = Build(new EventAggregator(), dir.Path);
                var process = new ProcessUnicard(unicard);
                unicard.IsSolenoidsInversed = true;
                unicard.GCReadyContactType = ContactType.NormallyClosed;
                unicard.MultiPositionValve = 3;
                unicard.GCOut1 = true;
                unicard.LinkActive = true;

                process.Process(Frame(), true);
                var output = process.GetOutput();
                // The link bit goes out on one frame only.
                Assert.Equal(4 + 64, output[0]);
                // Inversed solenoids that are off drive their bits high.
                Assert.Equal(0xFF, output[7]);
                // Position 3 is 63 in the valve table; GC out 1 (active low) takes bit 0.
                Assert.Equal(62, output[8]);
                // A normally closed contact reads the raw bits inverted.
                Assert.False(unicard.GCIn1);
                Assert.True(unicard.GCIn2);

                process.Process(Frame(), true);
                Assert.Equal(4, process.GetOutput()[0]);
            }
        }
    
        [Fact]
        public void GCStartOfTheProgramsBoardFourWithoutAValveComesOutInByteEight()
        {
            using (new TestDirectory())
            {
                var eventAggregator = new EventAggregator();
                var board = new Unicard4(eventAggregator, 0, new ConfigurationSub(eventAggregator));

                // The GC lines, bits 0 and 1, are active low.
                Assert.Equal(0x03, Answer(board, Frame())[8]);
                board.GetGCOut("GCStartA").SetValue(true);
                Assert.Equal(0x02, Answer(board, Frame())[8]);
                board.GetGCOut("GCStartA").SetValue(false);
                Assert.Equal(0x03, Answer(board, Frame())[8]);
                board.Dispose();
            }
        }

        [Fact]
        public void ValveOneOfA7032ComesOutInByteNine()
        {
            using (var dir = new TestDirectory())
            {
                var eventAggregator = new EventAggregator();
                var folder = dir.Path + "/";
                var instrument = new Instrument7032(new Instrument7032Parameters(eventAggregator, folder, folder, "7032", 7, 0,
                    new E7032PositionViewModel(eventAggregator), folder));
                var frame = Frame();
                frame[0] = 7;

                // Valve one is bit 0, valve two bit 1; both off at the start.
                Assert.Equal(0xFC, Answer(instrument, frame)[9]);
                instrument.SetLoadPosition();
                Assert.Equal(0xFD, Answer(instrument, frame)[9]);
                instrument.SetInjectPosition();
                Assert.Equal(0xFE, Answer(instrument, frame)[9]);
                instrument.Dispose();
            }
        }
}
}
