/*
 * Runs the leak test for one item as a state machine in CurrentOperation, moving at most one stage
 * per tick. Every tick first requests the stream-select, trap and loop valves. Inlets other than
 * 7200 then wait five seconds of step time. The stages record start data, vacuum, equilibrate and
 * hold vacuum, each timed from the recorded StartTime, and store the system pressure as each phase
 * ends. Stage Three breaks out of the switch rather than returning, so end data, the final status
 * and StopTimer all happen on that same tick.
 */
using Belrador.Common.Collections;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using System.Linq;
using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Modules.Timers;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal sealed class S01_LeakCheck : LeakCheckStepBase
    {
        private EightPortValvePositions _StreamSelectPosition;
        /// <summary>
        /// Constructed with size 5. IsStabilizing compares its newest entry with its oldest to
        /// judge drift.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _PressureReadings;

        /// <summary>
        /// Makes sure CurrentOperation is set to Zero only on the first tick that gets past the
        /// valve check, so later ticks keep their stage.
        /// </summary>
        private bool _IsInitialOperationSet;

        public S01_LeakCheck(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Leak")
        {
            IsTimeOutEnabled = false;

            _PressureReadings = new FixedConcurrentQueue<double>(5);
        }
        protected override bool Finish()
        {
            StopVacuum();

            return base.Finish();
        }
        /// <summary>
        /// base.Start is reached only when no tower move was needed or the move succeeded.
        /// </summary>
        protected override bool Start()
        {
            _StreamSelectPosition = GetNinePortValvePosition(LeakCheckItem.Inlet);

            if (SetTowerPosition())
            {
                return base.Start();
            }

            return false;
        }

        private double GetPositionVoltage()
        {
            return LeakCheckItem.Inlet == 7200
                ? VoltageSensors.Stream.Value
                : Instrument.RotaryAutoSamplers[LeakCheckItem.Inlet].Voltage;
        }

        /// <summary>
        /// The window ends at evacuate plus equilibrate seconds after StartTime, so it shares one
        /// clock with the vacuum phase. With 60 s evacuate and 30 s equilibrate, this returns true
        /// until 90 s after start, which is 30 s after vacuuming stopped. StartTime must already be
        /// set, or .Value throws.
        /// </summary>
        private bool IsEquilibrating()
        {
            int interval = Convert.ToInt32(LeakCheckModel.LeakCheckEvacuateDuration + LeakCheckModel.LeakCheckEqualibrateDuration);

            if (DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds < interval)
            {
                string prepend = string.Format("Inlet: {0} Position: {1}", LeakCheckItem.Inlet.ToString(), LeakCheckItem.Position.ToString());
                SetStatus(string.Format("{2} Equilibrating {0} ({1}) sec", DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds.ToString("N0"), interval, prepend));

                return true;
            }

            return false;
        }

        /// <summary>
        /// A reading is queued on every call. Stability means the newest and oldest queued readings
        /// differ by less than 0.1 psia. For example, 2.00 then 2.08 is stable and 2.00 then 2.12
        /// is not. With a single reading both ends are the same value, so it reports stable at
        /// once.
        /// </summary>
        private bool IsStabilizing()
        {
            _PressureReadings.Enqueue(PressureSensors.System.Value);

            if (Math.Abs(_PressureReadings.Last() - _PressureReadings.First()) >= .1)
            {
                SetStatus(string.Format("Initial Stabilization... Please Wait."));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Holding ends at evacuate plus equilibrate plus leak-check seconds after StartTime. With
        /// 60, 30 and 120, that is 210 s after start.
        /// </summary>
        private bool IsHoldingVacuum()
        {
            int interval = Convert.ToInt32(LeakCheckModel.LeakCheckEvacuateDuration + LeakCheckModel.LeakCheckEqualibrateDuration + LeakCheckModel.LeakCheckDuration);

            if (DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds < interval)
            {
                SetStatus(string.Format("Holding vacuum {0} ({1}) sec", DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds.ToString("N0"), interval));

                return true;
            }

            return false;
        }

        /// <summary>
        /// The cast truncates any fractional part of the evacuate duration, while the later phases
        /// convert their sums with Convert.ToInt32. The vacuum valves stay open inside the window
        /// and are closed on the first tick past it.
        /// </summary>
        private bool IsVacuuming()
        {
            int interval = (int)LeakCheckModel.LeakCheckEvacuateDuration;

            if (DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds < interval)
            {
                string prepend = string.Format("Inlet: {0} Position: {1}", LeakCheckItem.Inlet.ToString(), LeakCheckItem.Position.ToString());

                SetStatus(string.Format("{2} Vacuuming {0} ({1}) sec", DateTime.Now.Subtract(LeakCheckItem.StartTime.Value).TotalSeconds.ToString("N0"), interval, prepend));

                StartVacuum();

                return true;
            }

            StopVacuum();

            return false;
        }

        /// <summary>
        /// Pressure-based pump-down used by stage Four: it vacuums while the system reads above the
        /// given threshold and closes the valves once it is at or below it.
        /// </summary>
        private bool IsVacuuming(double psia)
        {
            if (PressureSensors.System.Value > psia)
            {
                SetStatus(string.Format("Initial Vacuum {0} ({1}) Psia", PressureSensors.System.Value.ToString("N2"), psia.ToString("N2")));

                StartVacuum();
                return true;
            }

            StopVacuum();
            return false; 
        }

        private void RecordEndData()
        {
            LeakCheckItem.EndTime = DateTime.Now;
            LeakCheckItem.EndPressure = Math.Round(PressureSensors.System.Value, 2);
            LeakCheckItem.Status = SequenceStatus.Success;
        }

        private void RecordEquilibrationPressure()
        {
            LeakCheckItem.EquilibrationPressure = Math.Round(PressureSensors.System.Value, 2);
        }

        private void RecordEvacuationPressure()
        {
            LeakCheckItem.EvacuationPressure = Math.Round(PressureSensors.System.Value, 2);
        }

        /// <summary>
        /// Sets StartTime, which every timed phase measures against, so stage Zero must run before
        /// stage One.
        /// </summary>
        private void RecordStartData()
        {
            LeakCheckItem.Status = SequenceStatus.Running;
            LeakCheckItem.StartTime = DateTime.Now;
            LeakCheckItem.StartPressure = Math.Round(PressureSensors.System.Value, 2);
            LeakCheckItem.PositionVoltage = GetPositionVoltage();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(_StreamSelectPosition, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }

            if (!_IsInitialOperationSet)
            {
                _IsInitialOperationSet = true;
                CurrentOperation = Operations.Zero;
            }

            // Inlet 7200 skips this wait. For other inlets, Elapsed must reach 5 s before any
            // stage runs, and the status meanwhile shows the seconds counted so far.
            if (LeakCheckItem.Inlet != 7200 && Elapsed.TotalSeconds < 5)
            {
                SetStatus(string.Format("Waiting {0}", Elapsed.TotalSeconds.ToString("N0")));
                return;
            }

            switch (CurrentOperation)
            {
                case Operations.Zero:
                    RecordStartData();
                    CurrentOperation = Operations.One;
                    return;
                case Operations.One:
                    if (IsVacuuming())
                    {
                        return;
                    }

                    // The evacuation pressure is taken on the first tick past the vacuum window,
                    // right after the vacuum valves were closed.
                    RecordEvacuationPressure();
                    CurrentOperation = Operations.Two;
                    
                    return;
                case Operations.Two:
                    if (IsEquilibrating())
                    {
                        return;
                    }

                    // The equilibration pressure is taken on the first tick past evacuate plus
                    // equilibrate seconds.
                    RecordEquilibrationPressure();
                    CurrentOperation = Operations.Three;
                    
                    return;
                case Operations.Three:
                    if (IsHoldingVacuum())
                    {
                        return;
                    }

                    // Marks the item Success with its end time and pressure. The break that
                    // follows leads straight to the status update and StopTimer below.
                    RecordEndData();
                    CurrentOperation = Operations.Four;
                    break;
                // Stages Four and Five run only if Tick is called again after stage Three has
                // stopped the timer.
                case Operations.Four:
                    if (IsVacuuming(2))
                    {
                        return;
                    }

                    CurrentOperation = Operations.Five;
                    return;
                case Operations.Five:
                    if (IsStabilizing())
                    {
                        return;
                    }

                    // Going back to Zero means a further tick would record new start data and run
                    // the test again.
                    CurrentOperation = Operations.Zero;
                    return;
            }

            // Only stage Three's break gets here; every other path returns inside the switch.
            SetStatus(string.Format("Inlet: {0} Position: {1}", LeakCheckItem.Inlet.ToString(), LeakCheckItem.Position.ToString()));
            StopTimer();
        }

        
    }
}
