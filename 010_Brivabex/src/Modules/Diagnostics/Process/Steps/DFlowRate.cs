/*
 * Checks reservoir-to-system flow by passing a set volume through the proportional valve and
 * comparing the measured total with the target. Each Tick sets the valves, feeds the reservoir
 * pressure to a FlowController and then advances the state kept in _CurrentOperation. The states
 * evacuate the reservoir to its cutoff, wait six seconds, start the controller, drive the valve
 * DAC until the target volume is reached, close the valve and stop the timer. GenerateResults
 * passes the step when TotalVolume is within 1 of the target, and Finish stops the flow and zeroes
 * the DAC.
 */
namespace Brivabex.Modules.Diagnostics.Process.Steps
{
    using System;
    using Belrador.Common.Extensions;
    using Belrador.Common.Functions.Mathematics;
    using Belrador.Common.Modules.FlowControl;
    using Brivabex.Infrastructure.Extensions;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.Diagnostics.Process.Parameters;
    using Brivabex.Modules.Diagnostics.Process.Steps.Base;

    using CommonEnums = Belrador.Common.Enums;
    using Events = Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
    using Enums = Brivabex.Infrastructure.Enums;
    using Infrastructure = Brivabex.Modules.Diagnostics.Infrastructure.Enums;
    using IMS = Belrador.IMS;
    using Range = Belrador.Common.Functions.Mathematics.Range;

    internal sealed class DFlowRate : DiagnosticsStepBase<Events.ValveResultEvent, Events.ValveResultEventArgs>
    {
        #region Fields
        /// <summary>
        /// Starts at Nothing, the enum's first member, as the field default. Each Tick runs only
        /// the branch for the current state.
        /// </summary>
        private CurrentOperation _CurrentOperation;
        /// <summary>
        /// Time at which the reservoir reached its cutoff; the Stablizing wait is measured from
        /// here.
        /// </summary>
        private DateTime _DT;
        private FlowController _FlowController;
        private byte _StartingPVDac;
        private double _TargetFlowRate;
        private double _TargetVolume;
        #endregion

        #region Constructors
        internal DFlowRate(CoreBase core, ProcessParameters parameters, double flowrate, double volume)
        : base(core, parameters, "DFlowRate")
        {
            // When the configuration's E7200 value is Is7200CtsC2, the controller uses the
            // configured reservoir volume. Otherwise it is fixed at the 1600 ml volume type.
            if (this.Parameters.Configuration.E7200Value.Is7200CtsC2())
                _FlowController = new FlowController(EventAggregator, this.Parameters.Configuration.ReservoirVolumeType.GetTrueVolumeML());
            else
                _FlowController = new FlowController(EventAggregator, CommonEnums.VolumeTypes.V1600ml.GetTrueVolumeML());

            _StartingPVDac = 0;
            TimeOutMinutes = 60;
            _TargetFlowRate = flowrate;
            _TargetVolume = volume;
        }
        #endregion

        #region Properties
        private FlowController FlowController
        {
            get { return _FlowController; }
        }
        #endregion

        #region Methods
        protected override void GenerateResults()
        {
            Infrastructure.StatusTypes status = Infrastructure.StatusTypes.Failed;

            // With the target volume of 120 passed by DiagnosticsProcess, the range runs from 119
            // to 121. A total of 120.8 passes and a total of 121.5 fails.
            Range range = new Range(_TargetVolume - 1.0d, _TargetVolume + 1.0d);

            if (range.ContainsValue(FlowController.TotalVolume, true) == true)
                status = Infrastructure.StatusTypes.Passed;

            string description = FlowController.VolumeStatus;

            Events.ValveResultEventArgs result = new Events.ValveResultEventArgs(status, Enums.ValveTypes.ResIsoValve, description);

            AddResult(result);
        }

        protected override bool Finish()
        {
            // Finish stops the flow and zeroes the DAC on every call. This also covers a run that
            // ends with Volume exactly at the target, where FlowEnding skips StopFlowing.
            FlowController.StopFlowing();

            Valves.ProportionalValveDAC = 0;

            return base.Finish();
        }

        protected override bool Skip()
        {
            SetStatus("Skipping");

            return true;
        }
        
        protected override bool Start()
        {
            return true;
        }

        protected override void Tick()
        {
            try
            {
                if (SetValvesAndGetSuccess(IMS.Enums.EightPortValvePositions.Pos2, Enums.TrapValvePositions.M1M2, Enums.LoopValvePositions.Inline) == false)
                    return;

                // Pressure samples are taken on every tick that gets past the valve check, in all
                // states, before the state branch runs.
                FlowController.TakeReservoirPressureSamples(PressureSensors.Reservoir.Value);
                switch (_CurrentOperation)
                {
                    case CurrentOperation.Nothing:
                        {
                            // The evac valve stays open while the reservoir is above
                            // ReservoirCutoff. The first tick at or below the cutoff closes the
                            // valve and starts the settle clock.
                            if (PressureSensors.Reservoir.Value > Configuration.ReservoirCutoff)
                            {
                                SetStatus("Evacuating Reservoir");
                                Valves.EvacReservoir = true;
                            }
                            else
                            {
                                _DT = DateTime.Now;
                                Valves.EvacReservoir = false;
                                _CurrentOperation = CurrentOperation.Stablizing;
                            }

                            break;
                        }
                    case CurrentOperation.Stablizing:
                        {
                            var secondsRemaining = (DateTime.Now.Subtract(_DT));

                            // Once six seconds have passed since _DT, the state moves on; that
                            // tick does nothing else.
                            if (secondsRemaining.TotalSeconds < 6)
                            {
                                SetStatus("Stabilizing");
                            }
                            else
                            {
                                _CurrentOperation = CurrentOperation.FlowStarting;
                            }

                            break;
                        }
                    case CurrentOperation.FlowStarting:
                        {
                            SetStatus("Flow starting");

                            // Called exactly once, because the next state is set in the same tick.
                            // It receives the target rate and volume, a starting DAC of 0, the
                            // current reservoir and system pressures, and the constants 0.0 and
                            // 10.0 as they stand.
                            FlowController.StartFlowing(_TargetFlowRate, _TargetVolume, _StartingPVDac, 0.0d, PressureSensors.Reservoir.Value, PressureSensors.System.Value, 10.0d);
                            _CurrentOperation = CurrentOperation.Flowing;
                            break;
                        }
                    case CurrentOperation.Flowing:
                        {
                            // Each tick below the target asks the controller for a new valve DAC.
                            // Once Volume reaches the target, the step moves to FlowEnding without
                            // writing the DAC again.
                            if (FlowController.Volume < _TargetVolume)
                            {
                                Valves.ProportionalValveDAC = FlowController.GetProportionalValveDAC();

                                SetStatus(string.Format("Flowing {0}", FlowController.VolumeStatus));
                            }
                            else
                            {
                                _CurrentOperation = CurrentOperation.FlowEnding;
                            }

                            break;
                        }
                    case CurrentOperation.FlowEnding:
                        {
                            // StopFlowing runs here only when Volume is strictly above the target.
                            // The DAC is closed either way, and Finishing follows on the next
                            // tick.
                            if (FlowController.Volume > _TargetVolume)
                            {
                                SetStatus("Finished Flowing");
                                FlowController.StopFlowing();
                            }

                            Valves.ProportionalValveDAC = 0;
                            _CurrentOperation = CurrentOperation.Finishing;

                            break;
                        }
                    case CurrentOperation.Finishing:
                        {
                            // Stopping the timer ends the tick loop. Results are then evaluated
                            // from FlowController.TotalVolume, the volume that flowed.
                            base.StopTimer();
                            break;
                        }
                }

            }
            catch (Exception ex)
            {
                // An exception on any tick is passed to SetError with its message, and
                // _CurrentOperation is left as it was.
                SetError(ex.Message, true);
            }
        }
        #endregion

        #region Nested
        enum CurrentOperation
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
    }
}
