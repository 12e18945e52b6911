using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Sequence.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Methods.Models.C2;
using Brivabex.Modules.Method.Models.Ctd;
using Brivabex.Modules.Methods.ViewModels.Ctd;
using Brivabex.Modules.Methods.Models.Cts;
using Brivabex.Modules.Method.Models.Mpt;
using Brivabex.Modules.Methods.ViewModels.Mpt;
using Brivabex.Tests.Data;
using Xunit;

namespace Brivabex.Tests.Program.Runs
{
    /// <summary>
    /// SEQUENCE "RUN" starts the sub-process of the queued row's run type. A run takes minutes of
    /// heat-ups and waits, so each test follows it through its first steps and stops it.
    /// </summary>
    public class SequenceRunTests
    {
        /// <summary>
        /// The run stores its header, the configuration's continue-on-error point and every
        /// parameter of the method file; its first step heats the zones (the M1 bulkhead heater,
        /// board 4 zone 2, off at idle, is driven while the zone reads 25 °C) and ends when they
        /// read their setpoints, storing its zone temperatures; STOP cancels the row.
        /// </summary>
        static void RowRunsItsFirstStepUntilStopped(E7200Types type, string extension, MethodTypes runType, Type methodModel)
        {
            using (var bench = new SequenceBench(type))
            {
                var row = bench.Queue(extension, r => r.Name = "Air");
                Assert.Equal(0, bench.Send(4, SequenceBench.Frame(4, 25, 25, 25, 25))[12]);
                bench.Press(TopNavButtonType.Sequence, "RUN");
                Assert.True(bench.WaitForStep("1 Running"), string.Join(", ", bench.Errors));

                var header = bench.WaitForHeader();
                Assert.Equal((long)runType, header.RunTypeId);
                Assert.Equal(row.MethodName, header.MethodName);
                Assert.Equal("Air", header.SampleName);
                Assert.Equal(methodModel.GetProperties().Length, header.Methods.Count);
                Assert.Equal(XDocument.Load(row.MethodName).Descendants("GCTransferLineTemperature").Single().Value,
                    header.Methods.Single(m => m.MethodParameter.Value == "GCTransferLineTemperature").Value);
                Assert.Equal("False", header.OtherDataPoints.Single().Value);

                Assert.True(SpinWait.SpinUntil(() => bench.Send(4, SequenceBench.Frame(4, 25, 25, 25, 25))[12] > 0, Waits.UpperBound));
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    bench.SendAtSetpoints(4);
                    bench.SendAtSetpoints(5);
                    return bench.Steps.Contains("1 Complete");
                }, Waits.UpperBound), string.Join(", ", bench.Statuses));
                Assert.True(SpinWait.SpinUntil(() => SequenceBench.Read(db => db.ZoneTemperatures.Any(z => z.HeaderId == header.HeaderId && z.Step == "1")), Waits.UpperBound));

                bench.Press(TopNavButtonType.View, "STOP");
                Assert.True(SpinWait.SpinUntil(() => !bench.Run.IsBusy, Waits.UpperBound));
                Assert.Equal(SequenceStatus.Canceled, row.Status);
                Assert.Null(SequenceBench.Read(db => db.Headers.Single().InjectTime));
            }
        }

        [DatabaseFact]
        public void CtsRowRunsTheCtsProcess() =>
            RowRunsItsFirstStepUntilStopped(E7200Types.Is7200Cts, "CTS", MethodTypes.CTS, typeof(CtsMethodModel));

        [DatabaseFact]
        public void CtsC2RowRunsTheC2Process() =>
            RowRunsItsFirstStepUntilStopped(E7200Types.Is7200CtsC2, "CTSC2", MethodTypes.CTSC2, typeof(C2MethodModel));

        [DatabaseFact]
        public void Ctd3RowRunsTheCtdProcess() =>
            RowRunsItsFirstStepUntilStopped(E7200Types.Is7200WithLoop, "CTD3", MethodTypes.CTD, typeof(CtdMethodModel));

        [DatabaseFact]
        public void Mpt3RowRunsTheMptProcess() =>
            RowRunsItsFirstStepUntilStopped(E7200Types.Is7200WithLoop, "MPT3", MethodTypes.MPT, typeof(MptMethodModel));

        /// <summary>
        /// A CTD row of 2 cc calibration standard and a 100 cc sample, its method without the M3
        /// bake of step 3: with the zones and traps at their setpoints and the valve encoders
        /// reading the stream valve at M1S2L2 and the loop at Flush, then Off once the loop
        /// equilibrates, step 7 traps the standard through the loop. The calibration-standard flow
        /// it stores for step 7 carries the row's cal std volume, 2, as volume and setpoint, not the
        /// sample volume; STOP then ends the run.
        /// </summary>
        [DatabaseFact]
        public void Ctd3CalStdTrappedThroughTheLoopStoresItsOwnVolume()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200WithLoop))
            {
                var row = bench.Queue("CTD3", r => { r.Inlet = InletPositionTypes.One; r.CalStdVolume = 2; r.SampleVolume = 100; });
                using (var method = new CtdMethodViewModel())
                {
                    Assert.True(method.LoadFromPath(row.MethodName), method.FileErrorMessage);
                    method.Trap3Step3BakeOutDuration = 0;
                    Assert.True(method.SaveToPath(row.MethodName), method.FileErrorMessage);
                }
                bench.Press(TopNavButtonType.Sequence, "RUN");
                var header = bench.WaitForHeader();

                foreach (var step in new[] { "3 Running", "6 Running", "7 Running", "7 Complete" })
                    Assert.True(SpinWait.SpinUntil(() =>
                    {
                        bench.SendAtSetpoints(4);
                        bench.SendAtSetpoints(5);
                        bench.SendValveVoltages(4.79, 0, bench.Statuses.Any(s => s.StartsWith("Equilibrating")) ? 1.58 : 1.15);
                        return bench.Steps.Contains(step);
                    }, Waits.UpperBound), $"{step}: {bench.Statuses.LastOrDefault()} {string.Join(", ", bench.Errors)}");

                Flow flow = null;
                Assert.True(SpinWait.SpinUntil(() => (flow = SequenceBench.Read(db => db.Flows.SingleOrDefault(f => f.HeaderId == header.HeaderId && f.Step == "7"))) != null, Waits.UpperBound));
                Assert.Equal((long)FlowTypes.CalibrationStandard, flow.FlowTypeId);
                Assert.Equal(2.0, flow.Volume);
                Assert.Equal(2.0, flow.VolumeSetpoint);

                bench.Press(TopNavButtonType.View, "STOP");
                Assert.True(SpinWait.SpinUntil(() => !bench.Run.IsBusy, Waits.UpperBound));
            }
        }

        /// <summary>
        /// A Millionaire row on a 7650 inlet (at a fixed position, so the robot is not homed first,
        /// which takes the drives seconds): the 7650 heats its zones (the gripper heater, board 16
        /// zone 1, is driven while the zone reads 25 °C) and goes on once they read their
        /// setpoints; VIEW "SKIP" skips the wait for the GC; nothing is written to the database.
        /// </summary>
        [DatabaseFact]
        public void Mil3RowRunsTheMilProcessOnThe7650()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200WithLoop, c => c.InletOneValue = InletTypes.E7650))
            {
                var row = bench.Queue("MIL3", r => r.Position = "1");
                row.Tray = TrayTypes.F;
                bench.Press(TopNavButtonType.Sequence, "RUN");
                Assert.True(bench.WaitForStep("1 Running"), string.Join(", ", bench.Errors));

                Assert.True(SpinWait.SpinUntil(() => bench.Send(16, SequenceBench.Frame(16, 25, 25, 25, 25))[13] > 0, Waits.UpperBound));
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    foreach (byte board in new byte[] { 4, 5, 16, 17 })
                        bench.SendAtSetpoints(board);
                    return bench.Steps.Contains("1 Complete");
                }, Waits.UpperBound), string.Join(", ", bench.Statuses));
                Assert.True(bench.WaitForStatus("Waiting for GC Ready"));
                bench.Press(TopNavButtonType.View, "SKIP");
                Assert.True(bench.WaitForStep("4 Running"));

                bench.Press(TopNavButtonType.View, "STOP");
                Assert.True(SpinWait.SpinUntil(() => !bench.Run.IsBusy, Waits.UpperBound));
                Assert.Equal(SequenceStatus.Canceled, row.Status);
                Assert.Equal(0, SequenceBench.Read(db => db.Headers.Count()));
            }
        }

        /// <summary>
        /// An MPT row of a 2 cc sample in vial F2 of a 7650 on inlet one (the robot reporting
        /// itself there, gripper raised, vial detected, so it never moves), its method flushing
        /// 75 cc and without the M3 bake of step 3 or the sample preflush: with the zones at their
        /// setpoints and the valve encoders reading the stream valve at position 5 and the trap at
        /// M2M3, the sample is trapped through the loop (Flush, then Off once it equilibrates).
        /// From step 10's helium preflush on, the valves count as moved only when their encoders
        /// read the position asked for, the loop reading Inline: step 11 goes on to its flush
        /// (stabilizing before the flow) on the stream valve at position 5, where the 7650's sample
        /// flushes, not the default position 2. STOP then ends the run.
        /// </summary>
        [DatabaseFact]
        public void Mpt3RowOfA7650SampleFlushesThroughPosition5InTheHeliumTrap()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200WithLoop, c => c.InletOneValue = InletTypes.E7650))
            {
                var row = bench.Queue("MPT3", r => { r.Inlet = InletPositionTypes.One; r.Position = "2"; r.SampleVolume = 2; });
                row.Tray = TrayTypes.F;
                using (var method = new MptMethodViewModel())
                {
                    Assert.True(method.LoadFromPath(row.MethodName), method.FileErrorMessage);
                    Assert.Equal(75, method.FlushVolume);
                    method.Trap3Step3BakeOutDuration = 0;
                    method.SamplePreflushDuration = 0;
                    method.FlushPreFlushDuration = 3;
                    Assert.True(method.SaveToPath(row.MethodName), method.FileErrorMessage);
                }
                bench.SendRobotStatus("P=0 MV=0", "P=3320 MV=0 I2=1 I11=1");
                bench.Press(TopNavButtonType.Sequence, "RUN");

                bool RunsUntil(string status) => SpinWait.SpinUntil(() =>
                {
                    foreach (byte board in new byte[] { 4, 5, 16, 17 })
                        bench.SendAtSetpoints(board);
                    bench.SendValveVoltages(1.88, 1.36, bench.Steps.Contains("10 Running") ? 2.00
                        : bench.Statuses.Any(s => s.StartsWith("Equilibrating")) ? 1.58 : 1.15);
                    return bench.Statuses.Any(s => s.StartsWith(status));
                }, Waits.UpperBound);

                Assert.True(RunsUntil("Preflushing with Sweep Purge Gas"), $"{bench.Statuses.LastOrDefault()} {string.Join(", ", bench.Errors)}");
                bench.CheckValvesOnEncoders();
                Assert.True(RunsUntil("Stabilizing"), $"{bench.Statuses.LastOrDefault()} {string.Join(", ", bench.Errors)}");
                Assert.Equal("11 Running", bench.Steps.Last());

                bench.CheckValvesOnEncoders(false);
                bench.Press(TopNavButtonType.View, "STOP");
                Assert.True(SpinWait.SpinUntil(() => !bench.Run.IsBusy, Waits.UpperBound));
            }
        }

        /// <summary>
        /// RUN takes the first queued row; one that fails its checks is cancelled with the code's
        /// error and ends the run before anything is stored: a row queued from ADVANCED with no
        /// method, a sample drawn through a 7410 inlet, or a 7016D on inlet two, with no position.
        /// </summary>
        [DatabaseFact]
        public void RowThatFailsItsChecksIsRefused()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200WithLoop, c => { c.InletOneValue = InletTypes.E7410; c.InletTwoValue = InletTypes.E7016D; }))
            {
                var noMethod = bench.Sequence.Collection[0];
                bench.Sequence.SelectedItems.Add(noMethod);
                bench.Press(TopNavButtonType.Sequence, "Queue");
                Assert.True(SpinWait.SpinUntil(() => noMethod.Status == SequenceStatus.Queue, Waits.UpperBound));
                var noPosition = bench.Queue("CTD3", r => { r.Inlet = InletPositionTypes.One; r.SampleVolume = 5; });
                var noPositionOnInletTwo = bench.Queue("CTD3", r => { r.Inlet = InletPositionTypes.Two; r.SampleVolume = 5; });

                bench.RunToEnd();
                Assert.Equal(ErrorDictionary.GetErrorMessage(ErrorNumber.E108), noMethod.Error);
                Assert.Equal(SequenceStatus.Canceled, noMethod.Status);
                Assert.Equal(SequenceStatus.Queue, noPosition.Status);

                bench.RunToEnd();
                Assert.Equal(TrayTypes.P, noPosition.Tray);
                Assert.Equal("Error P-1001: Position not selected", noPosition.Error);
                Assert.Equal(SequenceStatus.Canceled, noPosition.Status);

                bench.RunToEnd();
                Assert.Equal("Error P-1001: Position not selected", noPositionOnInletTwo.Error);
                Assert.Equal(SequenceStatus.Canceled, noPositionOnInletTwo.Status);
                Assert.Equal(0, SequenceBench.Read(db => db.Headers.Count()));
            }
        }

        /// <summary>
        /// Out of test mode nothing runs while the 7200 does not answer.
        /// </summary>
        [DatabaseFact]
        public void RunIsRefusedWhileThe7200IsNotCommunicating()
        {
            using (var bench = new SequenceBench(E7200Types.Is7200WithLoop, isTestMode: false))
            {
                var row = bench.Queue("CTD3");

                bench.RunToEnd();
                Assert.Contains(ErrorDictionary.GetErrorMessage(2), bench.Errors);
                Assert.Equal(SequenceStatus.Queue, row.Status);
                Assert.True(row.IsEnabled);
            }
        }
    }
}
