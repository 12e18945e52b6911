/*
 * Exercises how rotary and two-way valves turn encoder voltages into positions and back. The
 * eight- and sixteen-port collections are filled from their default tables, then looked up by
 * voltage and by name. A two-way valve is built from a set of voltage bands and asked for its
 * targets and positions. A one-way valve is driven through its attempt counter until the attempts
 * run out.
 */
using System;
using System.Linq;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.EightPort;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves;
using Belrador.IMS.Valves.EightPortValve;
using Belrador.IMS.Valves.TwoWayValves;
using Belrador.IMS.Valves.ValveParametersBase;
using Xunit;

namespace Brivabex.Tests.IMS
{
    public class ValveTests
    {
        [Fact]
        public void EachEncoderVoltageIsFoundBackAsItsPosition()
        {
            // Both the positions and the unknown entry are set before any lookup, because a lookup
            // that misses returns the unknown entry.
            var stream = new EightPortPositionCollection();
            stream.SetPositions(DefaultEightPortPositions.Positions);
            stream.SetUnknownPosition(DefaultEightPortPositions.UnknownPosition);
            var tower = new SixteenPortPositionCollection();
            tower.SetPositions(DefaultSixteenPortPositions.Positions);
            tower.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);

            foreach (var position in stream.Positions)
                Assert.Same(position, stream.GetPositionByEncoderVoltage(position.EncoderVoltage));
            foreach (var position in tower.Positions)
                Assert.Same(position, tower.GetPositionByEncoderVoltage(Math.Round(position.EncoderVoltage + 0.05, 2)));

            // A voltage that matches no entry gives the unknown entry rather than null.
            Assert.Same(stream.UnknownPosition, stream.GetPositionByEncoderVoltage(0.42));
            Assert.Same(tower.UnknownPosition, tower.GetPositionByEncoderVoltage(0.31));
            Assert.Equal(CommonValvePosition.Five, tower.GetPosition("5").Position);
            // A name with no entry, such as "0", also gives the unknown entry.
            Assert.Same(tower.UnknownPosition, tower.GetPosition("0"));

            // A leak check casts its position number; the display shows the number back.
            foreach (int number in Enumerable.Range(1, 12))
                Assert.Equal(number.ToString(), EightPortValvePositionsConverter.ConvertToString((EightPortValvePositions)number));
            // TwoDotFive is written as "2.5", not as its enum name.
            Assert.Equal("2.5", EightPortValvePositionsConverter.ConvertToString(EightPortValvePositions.TwoDotFive));
            Assert.Equal(EightPortValvePositions.STREAM_SELECT_POSITION_1, stream.GetPosition(EightPortValvePositions.Sample2).Position);
        }

        [Fact]
        public void TwoWayValveAimsAtItsTargetsAndReadsItsBands()
        {
            // The nine voltages rise from LowerStallVoltage at 1.29 to UpperStallVoltage at 2.07.
            // The three Target values are what GetTargetVoltage returns, and the others mark band
            // edges.
            var valve = new TwoWayEightPortValveController(new TwoWayValveParametersModel("EightPortLoop", new IMSController(), null)
            {
                UpperVoltageName = "Load",
                LowerVoltageName = "Inject",
                LowerStallVoltage = 1.29,
                TargetLower = 1.36,
                LowerFlowVoltage = 1.43,
                LowerOffVoltage = 1.55,
                TargetOff = 1.68,
                UpperOffVoltage = 1.81,
                UpperFlowVoltage = 1.93,
                TargetUpper = 2.0,
                UpperStallVoltage = 2.07
            });

            // Load takes TargetUpper because UpperVoltageName is "Load", and Inject takes
            // TargetLower. Unknown has no target and gives null.
            Assert.Equal(2.0, valve.GetTargetVoltage(TwoWayValvePositions.Load));
            Assert.Equal(1.36, valve.GetTargetVoltage(TwoWayValvePositions.Inject));
            Assert.Equal(1.68, valve.GetTargetVoltage(TwoWayValvePositions.Off));
            Assert.Null(valve.GetTargetVoltage(TwoWayValvePositions.Unknown));

            // 1.95 lies just above UpperFlowVoltage at 1.93 and counts both as Load and as Inline.
            Assert.True(valve.GetIsAtPosition(TwoWayValvePositions.Load, 1.95));
            Assert.True(valve.GetIsAtPosition(TwoWayValvePositions.Inline, 1.95));
            // Edges count as inside the band: 1.55 equals LowerOffVoltage and reads as Off, and
            // 1.29 equals LowerStallVoltage and reads as Flush.
            Assert.True(valve.GetIsAtPosition(TwoWayValvePositions.Off, 1.55));
            Assert.True(valve.GetIsAtPosition(TwoWayValvePositions.Flush, 1.29));
            // All three read as Unknown: 1.5 falls between 1.43 and 1.55, 1.87 between 1.81 and
            // 1.93, and 2.1 lies above the upper stall at 2.07.
            Assert.Equal(TwoWayValvePositions.Unknown, valve.GetPosition(1.5));
            Assert.Equal(TwoWayValvePositions.Unknown, valve.GetPosition(1.87));
            Assert.Equal(TwoWayValvePositions.Unknown, valve.GetPosition(2.1));
        }

        [Fact]
        public void MoveIsTriedUntilTheAttemptsAreUsedUp()
        {
            var parameters = ValveParametersFactory.Create(ValveControllerType.SixteenPortValveController, new IMSController(), 2, 0, 1375000, 4.97);
            var valve = ValveControllerFactory.CreateOneWayValveController(parameters);
            // Index 4 of the default table is position 5.
            var five = DefaultSixteenPortPositions.Positions[4];

            // A reading of 1.41 counts as arriving at 5, so the move succeeds at once.
            Assert.True(valve.MoveThenPollForSuccess(five, 1.41));

            // Each failed reading uses one attempt and returns false. The first failure reports
            // attempt 1 of 2, the second uses the last attempt, and a third call throws
            // TimeoutException.
            Assert.False(valve.MoveThenPollForSuccess(five, 0.5));
            Assert.Equal("SixteenPortValveController moving to 5, attempt 1 of 2", valve.CyclingMessage);
            Assert.False(valve.MoveThenPollForSuccess(five, 0.5));
            Assert.Throws<TimeoutException>(() => valve.MoveThenPollForSuccess(five, 0.5));

            // Reset restores the attempts, so the next failure returns false again instead of
            // throwing.
            valve.Reset();
            Assert.False(valve.MoveThenPollForSuccess(five, 0.5));
            // The unknown position is refused as a move target.
            Assert.Throws<ArgumentException>(() => valve.MoveThenPollForSuccess(DefaultSixteenPortPositions.UnknownPosition, 0.5));
        }
    }
}
