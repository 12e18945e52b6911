/*
 * Cools trap 1 and the C2 trap before trapping, holding the valves at the stream position captured
 * in Start with trap M1M2 and loop Inline. Each tick re-commands all four temperature zones and
 * checks the readings. The step reaches StopTimer only when both checked zones are within 5
 * degrees of their targets. Finish records end-of-step data and stamps Step3End on the sequence
 * item.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Models.Core.Base;
using System;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S03_CoolM1M2 : C2StepBase
    {
        #region Fields

        private EightPortValvePositions _sv;

        #endregion Fields

        #region Constructors

        public S03_CoolM1M2(CoreBase core, C2Parameters parameters) : base(core, parameters, "3")
        {
            // With the timeout off, the temperature checks in Tick are what reach StopTimer.
            IsTimeOutEnabled = false;
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            Parameters.SequenceItem.Step3End = DateTime.Now;
            if (GetIs7650Sample())
                Instrument.Instrument7650.Valves.LoopValve = true;
            return base.Finish();
        }

        protected override bool Start()
        {
            // Captures the stream position once at start so every tick requests the same valve
            // position.
            _sv = GetStreamSelectTwoOrTwoDotFive();
            return base.Start();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            //Continue cooling while:
            //Trap 1 temp is at least trapping temp + 5
            //C2 trap temp is at least C2 column trapping temp + 5
            if (Method.Trap1TrappingTemperature + 5.0 <= Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                // Reached while trap 1 is 5 or more degrees above target. For example, a target of
                // -50 and a reading of -40 give -45 <= -40, so cooling continues; at -46 this
                // check fails and the C2 check runs next.
                SetStatusByTemperature("Cooling Trap 1", Instrument.Instrument7200.TemperatureZones.Trap1.Value, Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint);
            }
            else if (Method.C2ColumnTrappingTemperature + 5.0 <= Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value)
            {
                // Progress here is reported from the CryoTrap3 reading and its setpoint.
                SetStatusByTemperature("Cooling C2 Trap", Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value, Instrument.Instrument7200.TemperatureZones.CryoTrap3.Setpoint);
            }
            else
            {
                StopTimer();
            }
        }

        #endregion Methods
    }
}
