/*
 * Runs the helium trapping step, flowing the method's flush volume through the trap under
 * FlowController. Start stores the target and moves to the flush position. Each Tick reasserts
 * valves and trap heaters and samples reservoir pressure, then advances at most one stage:
 * optional reservoir evacuation, a 6 second settle, flow start, metered flow up to the target, and
 * flow end. Reaching Finishing lets the default case stop the timer. A timeout ends any flow
 * before finishing with an error.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S11_HeliumTrap : CtdStepBase
    {
        System.Diagnostics.Stopwatch stp_stabilize = new System.Diagnostics.Stopwatch();
        #region Private Variables

        #region Enums
        private enum CurrentOperation
        {
            Nothing,
            Preflush,
            Stablizing,
            FlowStarting,
            Flowing,
            FlowEnding,
            Finishing
        }
        #endregion
        
        /// <summary>
        /// Starts at Nothing and advances one stage per Tick. Finishing is handled by the default
        /// case.
        /// </summary>
        CurrentOperation _CurrentOperation;
        /// <summary>
        /// Set when evacuation ends and read by the 6 second settle.
        /// </summary>
        DateTime _DT;
        byte _StartingPVDac;
        double _TargetFlowRate;
        double _TargetVolume;

        #endregion

        #region Constructors
        public S11_HeliumTrap(Models.Core.Base.CoreBase core, Modules.Ctd.Process.Parameters.CtdParameters parameters)
            : base(core, parameters, "11")
        {
            // The timeout scales as one minute per 50 of flush volume, with a floor of 7. For
            // example, 500 gives 10 and 200 gives 7.
            if (Method.FlushVolume > 0) TimeOutMinutes = Method.FlushVolume / 50;
            if (TimeOutMinutes < 7) TimeOutMinutes = 7;
        }
        #endregion

        #region Step Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.TurnOffAllValvesExceptFocuserBakeOut();
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // Flow is ended and flush flow data recorded before Finish shuts the valves. The error
            // reports final pressures to two decimals and the three valve voltages.
            base.OnTimeOut();
            FlowEnding();
            Finish();

            string volts = string.Format("SSV: {0} TV: {1} LV: {2}", VoltageSensors.Stream.Value, VoltageSensors.Trap.Value, VoltageSensors.Loop.Value);
            SetError(string.Format("Flush Timed Out. End Sys: {0}. End Res:{1}. {2}", PressureSensors.System.Value.ToString("N2"), PressureSensors.Reservoir.Value.ToString("N2"), volts), true);
        }

        protected override bool Start()
        {
            // The target is taken from the method before the zero check. A zero volume skips
            // positioning, and Tick then stops at once.
            _TargetVolume = Method.FlushVolume;
            if (Method.FlushVolume == 0) return base.Start();

            bool set = GotoFlushPosition();
            if (set)
                return base.Start();

            base.Start();
            return set;
        }
        #endregion

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (Method.FlushVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetFlushPosition()) return;

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 2, 2);
            // Reservoir pressure is sampled on every tick, whatever the stage.
            FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);

            switch (_CurrentOperation)
            {
                case CurrentOperation.Nothing:
                    // Evacuation is skipped when the target is at most 100 and the reservoir reads
                    // at most 8. For example, a target of 50 at 6 skips it.
                    if (IsEvacuatingReservoirNecessary())
                        if (IsEvacuatingReservoir()) return;

                    Valves.EvacReservoir = false;
                    _DT = DateTime.Now;
                    _CurrentOperation = CurrentOperation.Stablizing;
                    break;

                case CurrentOperation.Stablizing:
                    if (DateTime.Now.Subtract(_DT).TotalSeconds < 6)
                    {
                        SetStatus("Stabilizing");
                        break;
                    }
                    _CurrentOperation = CurrentOperation.FlowStarting;
                    break;

                case CurrentOperation.FlowStarting:
                    // Volumes under 40 use a fixed rate of 20, and rates under 40 take the
                    // low-flow starting DAC. A volume of 30 gives rate 20 and the low-flow DAC;
                    // 200 with a method rate of 60 gives the high-flow DAC.
                    if (_TargetVolume < 40)
                        _TargetFlowRate = 20;
                    else
                        _TargetFlowRate = Method.FlushTrappingFlowRate;

                    if (_TargetFlowRate < 40)
                        _StartingPVDac = Parameters.Configuration.LowFlowPVStartingDAC;
                    else
                        _StartingPVDac = Parameters.Configuration.HighFlowPVStartingDAC;

                    // No pressure compensation is used here, so the controller starts with a
                    // compensated volume of 0.
                    double PresCompVol = 0;



                    
                    StartFlow();
                    SetStatus("Flow starting");
                    FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, PresCompVol, PressureSensors.Reservoir.Value, PressureSensors.System.Value);
                    _CurrentOperation = CurrentOperation.Flowing;
                    break;

                case CurrentOperation.Flowing:
                    // There is no pulse re-evac in this step; flow continues until the
                    // controller's Volume reaches the target.
                    if (FlowController.Volume < _TargetVolume)
                    {
                        Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();
                        SetStatus(string.Format("Sweep/Purge Gas Flowing {0}", FlowController.VolumeStatus));
                    }
                    else
                    {
                        _CurrentOperation = CurrentOperation.FlowEnding;
                    }
                    break;

                case CurrentOperation.FlowEnding:
                    SetStatus("Sweep/Purge Gas Finished Flowing");
                    // Stops flow, records flush flow data and clears the controller. On the next
                    // tick, Finishing falls to default and stops the timer.
                    FlowEnding();

                    _CurrentOperation = CurrentOperation.Finishing;
                    break;

                default:
                    StopTimer();
                    break;
            }
        }

        #region Private Methods

        private bool DefaultFlushPosition()
        {
            // Both cases trap through M1M2; the loop is inline only on a 7200 with loop.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.H2Purge, TrapValvePositions.M1M2, LoopValvePositions.Inline);
            }
            else
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.H2Purge, TrapValvePositions.M1M2, LoopValvePositions.Off);
            }
        }

        private void FlowEnding()
        {
            FlowController.StopFlowing();
            RecordFlowRateData(FlowTypes.Flush);
            FlowController.Clear();
            Valves.ProportionalValveDAC = 0;
            StopFlow();
        }

        private bool IsEvacuatingReservoirNecessary()
        {
            if ((_TargetVolume <= 100) && (PressureSensors.Reservoir.Value <= 8))
            {
                return false;
            }
            return true;
        }

        private bool SetFlushPosition()
        {
            // With a flush volume and a 7650 or 7410 sample, the calibration gas port is used with
            // trap M1M2 and loop inline. Otherwise the purge-port default applies.
            if (Method.FlushVolume > 0)
            {
                if (GetIs7650Sample())
                {
                    return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.M1M2, LoopValvePositions.Inline);
                }
                else if (GetIs7410Sample())
                {
                    return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.M1M2, LoopValvePositions.Inline);
                }
                else
                {
                    return DefaultFlushPosition();
                }
            }
            return DefaultFlushPosition();
        }
        #endregion
    }
}
