using Belrador.Common.Directories;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.DisabledRotary;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position;
using Belrador.SL2.Models.Base;
using Prism.Events;
using Xunit;

namespace Brivabex.Tests.AutoSamplers
{
    public class RotaryAutoSamplersTests
    {
        sealed class RotaryPaths : PathsBase
        {
            public override string ApplicationData => Combine(Data, "7200\\");
        }

        /// <summary>
        /// A 7032 on inlet one and 7016D towers on inlets two and three, every port 0 (no hub
        /// found), as the program starts them.
        /// </summary>
        static RotaryAutoSamplers Start(EventAggregator eventAggregator)
        {
            var configuration = new InletConfiguration
            {
                InletOne = new ConfigurationItem(RotaryInletTypes.E7032, false, 0, 0),
                InletTwo = new ConfigurationItem(RotaryInletTypes.E7016D, false, 0, 0),
                InletThree = new ConfigurationItem(RotaryInletTypes.E7016D, false, 0, 0),
            };
            var samplers = new RotaryAutoSamplers(eventAggregator, configuration, new RotaryPaths());
            samplers.Start();
            return samplers;
        }

        [Fact]
        public void EachInletGetsItsInstrumentAndPositionsAndTheTowerReadsItsPositionFromTheEncoder()
        {
            using (new TestDirectory())
            {
                var samplers = Start(new EventAggregator());

                // The 7032 takes inlet two's place: slot 2 answers with the 7032, the board of
                // inlet two stays disabled, and an unknown slot gives a disabled instrument.
                var inlet1 = Assert.IsType<Instrument7032>(samplers.Inlet1);
                Assert.IsType<InstrumentDisabledRotary>(samplers.Inlet2);
                Assert.Same(inlet1, samplers[TowerSelect.Tower2]);
                Assert.IsType<InstrumentDisabledRotary>(samplers["x"]);
                Assert.IsType<E7032PositionViewModel>(inlet1.PositionViewModel);
                var tower = Assert.IsType<Instrument7016D>(samplers[3]);
                Assert.IsType<E7016DPositionViewModel>(tower.PositionViewModel);
                Assert.Equal(16, System.Linq.Enumerable.Count(tower.RotaryPositions.Positions));
                Assert.Equal(0, tower.Comport);
                Assert.Equal(0, tower.IMSComport);

                // The 7032 writes the requested port to its board's multi-position valve.
                Assert.True(inlet1.GotoPosition(E7016Positions.Five));
                Assert.Equal(5, inlet1.MultiPositionValves.MultiPositionValve1);
                Assert.Equal(5, inlet1.Position);

                // The tower's encoder reads 1155 * 0.0012207 = 1.41 V: port 5.
                ((IComponentSetValue<double>)tower.GetVoltageSensor("EncoderVoltage")).SetValue(1155);
                Assert.Equal(1.41, tower.Voltage);
                Assert.Equal(5, tower.Position);
                samplers.ShutDown();
            }
        }

        [Fact]
        public void TowerMoveWithoutADriveGoesNowhereAndARotationStepIsNoPort()
        {
            using (new TestDirectory())
            {
                var samplers = Start(new EventAggregator());
                var tower = (Instrument7016D)samplers.Inlet3;

                // Port 0: the move is sent to a drive that is not there and nothing answers, so
                // the encoder still reads no port.
                Assert.True(tower.GotoPosition(E7016Positions.Twelve));
                Assert.Equal(0, tower.Position);
                Assert.False(tower.GotoPosition(E7016Positions.FullRotation));
                Assert.False(tower.IsCommunicating);
                samplers.ShutDown();
            }
        }

        [Fact]
        public void ThirtyTwoPortPositionSelectsTheBankThenTheStreamPort()
        {
            using (new TestDirectory())
            {
                // Without a 7032D on inlet one the samplers hand out their own 7032D on port 0.
                var samplers = Start(new EventAggregator());
                var instrument = samplers.Instrument7032D;

                Assert.False(instrument.SetStreamPositionAndGetSuccess(E7032Positions.TwoFive));
                Assert.True(instrument.Valves.ThreeWayValve);
                Assert.False(instrument.SetStreamPositionAndGetSuccess(E7032Positions.OneSixteen));
                Assert.False(instrument.Valves.ThreeWayValve);
                Assert.False(instrument.SetStreamPositionAndGetSuccess(E7032Positions.TwoSixteen, ignoreThreeWayValve: true));
                Assert.False(instrument.Valves.ThreeWayValve);
                Assert.Equal(E7016Positions.Sixteen, E7032Positions.TwoSixteen.GetE7016PositionFromE7032Position());
                samplers.ShutDown();
            }
        }
    }
}
