/*
 * Shared base for the valve calibration steps. It holds the state each step's Tick uses as a small
 * state machine, along with the measured voltages that each step's Finish copies into the
 * calibration view model. Every step instance gets its own voltage queue, seeded with one trap
 * voltage reading at construction, and its Stage starts at Zero, the enum's default. The pump
 * isolation helpers choose between two valve sets based on the configuration.
 */
using Belrador.Common.Collections;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Brivabex.Models.Instruments.E7200.Multi;
using System.Collections.Concurrent;

namespace Brivabex.Modules.ValveCalibration.Process.Steps.Base
{
    internal abstract class ValveStepBase : StepBase<ProcessParameters>
    {
        #region [ Fields ]

        /// <summary>
        /// Recent sensor readings for the stall searches, which compare the newest entry with the
        /// one before it; the queue is created with a size argument of 10.
        /// </summary>
        protected FixedConcurrentQueue<double> _Voltages;
        private double _Calibrate_FlowVoltage;
        private double _Calibrate_OffVoltage;
        private double _Calibrate_StallVoltage;
        private double _InitialSystemPressure;
        private Stages _Stage;

        #endregion [ Fields ]

        #region [ Constructors ]

        internal ValveStepBase(Brivabex.Models.Core.Base.CoreBase core, ProcessParameters parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
            _Voltages = new FixedConcurrentQueue<double>(10);
            // Seeds one reading so that the first sample a stall step adds already gives a pair to
            // compare; the loop steps also start from this trap reading.
            _Voltages.Enqueue(VoltageSensors.Trap.Value);
        }

        #endregion [ Constructors ]

        #region [ Properties ]

        /// <summary>
        /// Tick stages; each derived step decides what each value means and when to move between
        /// them.
        /// </summary>
        protected enum Stages
        {
            Zero,
            One,
            Two,
            Three,
            Four,
            Five
        }

        protected double FlowVoltage
        {
            get { return _Calibrate_FlowVoltage; }
            set { this.SetProperty(ref _Calibrate_FlowVoltage, value); }
        }

        protected double InitialSystemPressure
        {
            get { return _InitialSystemPressure; }
            set { _InitialSystemPressure = value; }
        }

        protected double OffVoltage
        {
            get { return _Calibrate_OffVoltage; }
            set { this.SetProperty(ref _Calibrate_OffVoltage, value); }
        }

        protected RVController RotaryValveController
        {
            get { return Instrument.Instrument7200.RotaryValveController; }
        }

        protected Stages Stage
        {
            get { return _Stage; }
            set { _Stage = value; }
        }

        protected double StallVoltage
        {
            get { return _Calibrate_StallVoltage; }
            set { this.SetProperty(ref _Calibrate_StallVoltage, value); }
        }

        protected ValvesCalibrationViewModel ValvesCalibrationViewModel
        {
            get { return this.Parameters.ValvesCalibrationViewModel; }
        }

        #endregion [ Properties ]

        #region [ Methods ]

        /// <summary>
        /// Opens whichever pump isolation valve the configured instrument uses: the Cts one when
        /// UsesCtsValves reports true, otherwise the standard one. StopPumpIsoValve closes the same
        /// choice.
        /// </summary>
        protected void StartPumpIsoValve()
        {
            if (this.Parameters.Configuration.E7200Value.UsesCtsValves())
                Valves.CtsPumpIsoValve = true;
            else
                Valves.PumpIsoValve = true;
        }

        protected void StopPumpIsoValve()
        {
            if (this.Parameters.Configuration.E7200Value.UsesCtsValves())
                Valves.CtsPumpIsoValve = false;
            else
                Valves.PumpIsoValve = false;
        }

        #endregion [ Methods ]
    }
}
