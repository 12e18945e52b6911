/*
 * Runs a leak test for one item as a three-stage state machine, with no valve positioning and no
 * settling wait. Start records the start data and sets stage One. Ticks then vacuum, equilibrate
 * and hold vacuum against windows measured from that StartTime, storing the system pressure as
 * each phase ends. When holding ends, end data is recorded, the status shows the inlet and
 * position, and the timer stops; Finish closes the vacuum valves.
 */
using Belrador.Common.Collections;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Models.Steps.MoveValve;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;
using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Modules.Timers;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S03_LeakCheckEvacuation : LeakCheckStepBase
    {
        private readonly FixedConcurrentQueue<double> _PressureReadings;

        public S03_LeakCheckEvacuation(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "LC3")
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
        /// StartTime is set here, before the first tick, so ticks begin directly in stage One and
        /// no stage Zero is needed.
        /// </summary>
        protected override bool Start()
        {
            CurrentOperation = Operations.One;
            RecordStartData();
            return base.Start();
        }
        protected override void Tick()
        {
            if (CurrentOperation.Equals(Operations.One))
            {
                // The first tick past the evacuate window closes the vacuum valves and records the
                // evacuation pressure. The stage then advances, and the next tick starts
                // equilibrating.
                if (IsVacuuming())
                {
                    return;
                }

                RecordEvacuationPressure();
                CurrentOperation = Operations.Two;
                return;
            }
            else if (CurrentOperation.Equals(Operations.Two))
            {
                if (IsEquilibrating())
                {
                    return;
                }

                RecordEquilibrationPressure();
                CurrentOperation = Operations.Three;
                return;
            }
            else if (CurrentOperation.Equals(Operations.Three))
            {
                if (IsHoldingVacuum())
                {
                    return;
                }

                // Only stage Three reaches this after recording end data. Any other stage value,
                // such as Zero, goes straight to the status and StopTimer without recording
                // anything.
                RecordEndData();
            }

            SetStatus(string.Format("Inlet: {0} Position: {1}", LeakCheckItem.Inlet.ToString(), LeakCheckItem.Position.ToString()));
            StopTimer();
        }

        /// <summary>
        /// Inlet 7200 reads the stream voltage sensor; other inlets read the voltage of the rotary
        /// autosampler indexed by the inlet value.
        /// </summary>
        private double GetPositionVoltage()
        {
            return LeakCheckItem.Inlet == 7200
                ? VoltageSensors.Stream.Value
                : Instrument.RotaryAutoSamplers[LeakCheckItem.Inlet].Voltage;
        }

        /// <summary>
        /// Equilibration ends at evacuate plus equilibrate seconds after StartTime. With 45 and 15,
        /// the valves have been closed since 45 s, and this returns false from 60 s on.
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
        /// Holding ends at the sum of all three durations after StartTime. With 45, 15 and 120,
        /// that is 165 s.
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
        /// The cast truncates any fractional evacuate duration. Vacuum stays on inside the window
        /// and the valves are closed on the first tick past it.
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
        /// Pressures here and in the other Record methods are rounded to two decimals; for example,
        /// 1.2345 psia is stored as 1.23.
        /// </summary>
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
        /// This must run before any Is... check, because they all read StartTime.Value.
        /// </summary>
        private void RecordStartData()
        {
            LeakCheckItem.Status = SequenceStatus.Running;
            LeakCheckItem.StartTime = DateTime.Now;
            LeakCheckItem.StartPressure = Math.Round(PressureSensors.System.Value, 2);
            LeakCheckItem.PositionVoltage = GetPositionVoltage();
        }
    }
}
