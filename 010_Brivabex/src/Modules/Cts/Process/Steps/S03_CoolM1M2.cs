/*
 * Cools trap 1 back toward its trapping temperature. Each tick sets the stream, trap and loop
 * valves and drives both trap heaters to trapping setpoints. The step completes once trap 1 reads
 * below its trapping temperature plus 5. Finish records step data, turns valves off, stamps
 * Step3End and, for a 7650 sample, turns the 7650 loop valve on.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;
using System;


namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S03_CoolM1M2 : CtsStepBase
    {
        private EightPortValvePositions _sv;

        #region PUBLIC CONSTRUCTOR
        public S03_CoolM1M2(CoreBase core, CtsParameters parameters) : base(core, parameters, "3")
        {
            //Prevent double times outs
            IsTimeOutEnabled = false;
        }
        #endregion

        #region PRIVATE METHODS
        protected override bool Start()
        {
            // Stream position chosen once per Start and reused by every tick.
            _sv = GetStreamSelectTwoOrTwoDotFive();
            return base.Start();
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            Parameters.SequenceItem.Step3End = DateTime.Now;
            if (GetIs7650Sample())
            {
                // Set after TurnOffAllValves, so the 7650 loop valve is left on when this step
                // ends.
                Instrument.Instrument7650.Valves.LoopValve = true;
            }
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline))
            { return; }

            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            // Example: trapping temperature 10 keeps the step cooling while trap 1 reads 15 or
            // more. It completes on the first tick reading 14.9.
            if ((Method.Trap1TrappingTemperature + 5) <= Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                SetStatusByTemperature("Cooling Trap 1", Instrument.Instrument7200.TemperatureZones.Trap1.Value, Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint);
            }
            else
            {
                StopTimer();
            }
        }
        #endregion
    }
}
