/*
 * Flows a measured FlushVolume of sweep/purge gas through the traps while heaters 1 and 2 hold
 * their temperatures. Tick advances _CurrentOperation at most one state per call: Nothing
 * evacuates the reservoir when needed, Stablizing waits 6 s, and FlowStarting picks a flow rate
 * and starting proportional valve DAC and starts the FlowController. Flowing feeds the
 * controller's DAC to the valve until the measured volume reaches the target, FlowEnding stops and
 * records the flow, and Finishing calls StopTimer. A zero FlushVolume skips valves and flow and
 * stops at once. On timeout the flow is ended the same way, the step finishes, and an error
 * reports the final readings.
 */
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.SL2.Interfaces;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;
using System.Diagnostics;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S11_HeliumTrap : MptStepBase
    {
        /// <summary>
        /// Volume offset passed to FlowController.StartFlowing; it is readonly and set to 0.0 in
        /// the constructor.
        /// </summary>
        private readonly double _TotalVolumeOffset;
        private readonly Stopwatch stp_stabilize = new Stopwatch();
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Moment the Stablizing state began; the 6 s wait is measured from it with DateTime.Now.
        /// </summary>
        private DateTime _DT;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;

        public S11_HeliumTrap(CoreBase core, MptParameters parameters) : base(core, parameters, "11")
        {
            // Timeout scales at 50 volume units per minute: FlushVolume 500 gives 10 minutes,
            // while 200 gives 4 and is raised to the 7-minute floor below.
            if (Method.FlushVolume > 0.0)
                TimeOutMinutes = Method.FlushVolume / 50.0;

            if (TimeOutMinutes < 7.0)
                TimeOutMinutes = 7.0;

            _TotalVolumeOffset = 0.0;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // The flow is stopped and recorded, then Finish records end-of-step data and closes
            // the valves, and only then is the error raised, so the reported pressures and
            // voltages are read after that shutdown.
            base.OnTimeOut();

            FlowEnding();

            Finish();

            string vsensors = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"Flush Timed Out. Ending System Psia: {PressureSensors.System.Value.ToString("N2")}. Ending Reservoir Psia:{PressureSensors.Reservoir.Value.ToString("N2")}. {vsensors}", true);
        }

        protected override bool Start()
        {
            bool success = base.Start();

            // _TargetVolume is copied before the zero check, so it is set even when no flow will
            // run.
            _TargetVolume = Method.FlushVolume;

            if (Method.FlushVolume == 0.0)
                return success;

            return GotoFlushPosition() && success;
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            // With no flush volume the step ends on the first tick without moving valves or
            // heating.
            if (Method.FlushVolume == 0.0)
            {
                StopTimer();
            }
            else
            {
                if (!SetFlushPosition())
                    return;

                ControlHeater1(Method.Trap1TrappingTemperature);
                ControlHeater2(Method.Trap2M1M2Temperature);
                // Reservoir pressure is sampled into the flow controller on every tick, in every
                // state, including before flow starts.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        // While evacuation is needed and still in progress, the state stays
                        // Nothing. Once it is not needed or has finished, EvacReservoir is closed
                        // and stabilization begins.
                        if (IsEvacuatingReservoirNecessary())
                            if (IsEvacuatingReservoir())
                                return;

                        Valves.EvacReservoir = false;

                        _DT = DateTime.Now;
                        _CurrentOperation = CurrentOperation.Stablizing;
                        break;

                    case CurrentOperation.Stablizing:
                        if (DateTime.Now.Subtract(_DT).TotalSeconds < 6.0)
                        {
                            SetStatus("Stabilizing");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowStarting;
                        }
                        break;

                    case CurrentOperation.FlowStarting:
                        // Target volumes under 40 force a rate of 20, and otherwise the method's
                        // rate is used. The DAC follows the rate: volume 30 gives rate 20 and the
                        // low-flow DAC, while volume 100 with a method rate of 60 gives the
                        // high-flow DAC.
                        if (_TargetVolume < 40.0)
                            _TargetFlowRate = 20.0;
                        else
                            _TargetFlowRate = Method.FlushTrappingFlowRate;

                        if (_TargetFlowRate < 40.0)
                            _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                        else
                            _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                        StartFlow();
                        SetStatus("Flow starting");

                        FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, _TotalVolumeOffset, PressureSensors.Reservoir.Value, PressureSensors.System.Value);

                        _CurrentOperation = CurrentOperation.Flowing;
                        break;

                    case CurrentOperation.Flowing:
                        // While the measured volume is below target, each tick sets the
                        // proportional valve from the controller. Reaching the target switches to
                        // FlowEnding, which runs on the next tick.
                        if (FlowController.Volume < _TargetVolume)
                        {
                            Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                            SetStatus($"Sweep/Purge Gas Flowing {FlowController.VolumeStatus}");
                        }
                        else
                        {
                            _CurrentOperation = CurrentOperation.FlowEnding;
                        }
                        break;

                    case CurrentOperation.FlowEnding:
                        SetStatus("Sweep/Purge Gas Finished Flowing");

                        FlowEnding();

                        _CurrentOperation = CurrentOperation.Finishing;
                        break;

                    case CurrentOperation.Finishing:
                        StopTimer();
                        break;
                }
            }
        }

        /// <summary>
        /// Shared by the FlowEnding state and OnTimeOut. Flow rate data is recorded after
        /// StopFlowing and before Clear, and the valve DAC is zeroed before StopFlow.
        /// </summary>
        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.Flush);
            FlowController.Clear();

            Valves.ProportionalValveDAC = 0;

            StopFlow();
        }

        /// <summary>
        /// Evacuation is skipped only when the target volume is at most 100 and reservoir pressure
        /// is at most 8. Volume 100 at 7.5 skips it, and volume 150 evacuates at any pressure.
        /// </summary>
        private bool IsEvacuatingReservoirNecessary()
        {
            if (_TargetVolume <= 100.0 && PressureSensors.Reservoir.Value <= 8.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the preflush step, the with-loop case puts the loop valve Inline. A 7650 or 7410
        /// sample only changes the eight-port valve to Position_5 in that configuration, and other
        /// configurations fall through to DefaultFlushPosition.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0.0)
            {
                if (GetIs7650Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.M2M3, LoopValvePositions.Inline);
                    }
                    else
                    {
                        return DefaultFlushPosition();
                    }
                }
                else if (GetIs7410Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.M2M3, LoopValvePositions.Inline);
                    }
                    else
                    {
                        return DefaultFlushPosition();
                    }
                }
            }

            return DefaultFlushPosition();
        }

        /// <summary>
        /// The trap valve is M2M3 in both configurations; only Is7200WithLoop puts the loop valve
        /// Inline.
        /// </summary>
        private bool DefaultFlushPosition()
        {
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.M2M3, LoopValvePositions.Inline);
            }
            else
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.M2M3, LoopValvePositions.Off);
            }
        }

        private enum CurrentOperation
        {
            Nothing = 0,
            Preflush = 1,
            Stablizing = 2,
            FlowStarting = 3,
            Flowing = 4,
            FlowEnding = 5,
            Finishing = 6
        }
    }
}
