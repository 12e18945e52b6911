/*
 * Cools traps M1 and M2 to their trapping temperatures with the master cryo valve open, then
 * optionally bakes M3 for a set time before ending. Each tick reapplies valves and heater control,
 * then waits for three things in order: each trap to come within 5 of its setpoint, a 10-second
 * equilibration, and the bake time. Finish stamps Step3End. For a 7650 on inlet one with sample
 * volume, Finish also turns the 7650 loop valve on after the other valves are off.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.IMS.Enums;
using System;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S03_CoolM1M2 : CtdStepBase
    {
        public S03_CoolM1M2(CoreBase core, CtdParameters parameters) : base(core, parameters, "3")
        {
            TimeOutMinutes = 15;
        }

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

            Parameters.SequenceItem.Step3End = DateTime.Now;
            if (Configuration.InletOneValue.Is7650() && SequenceItem.Inlet == InletPositionTypes.One && SequenceItem.SampleVolume > 0) Instrument.Instrument7650.Valves.LoopValve = true;
            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            if (Method.Trap3Step3BakeOutDuration > 0)
            {
                Valves.InjectGas = true;
                Valves.GCSplitValve = true;
            }

            // In Dow cryo-free mode the CryoTrap2 heater maximum is raised on every pass and set
            // back to 0 just before the step ends, and the Trap 1 wait is skipped.
            if (Method.IsDowCryoFree) Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);

            if (!Method.IsDowCryoFree)
            {

                // Trap 1 must read below its setpoint plus 5. With a setpoint of -30, a reading of
                // -20 keeps waiting and -26 moves on.
                if (Method.Trap1TrappingTemperature + 5 <= Instrument.Instrument7200.TemperatureZones.Trap1.Value)
                {
                    SetStatusByTemperature("Cooling Trap 1", Instrument.Instrument7200.TemperatureZones.Trap1.Value, Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint);   // Cool M1
                    return;
                }

            }

            if (Method.Trap2TrappingTemperature + 5 <= Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                SetStatusByTemperature("Cooling Trap 2", Instrument.Instrument7200.TemperatureZones.Trap2.Value, Instrument.Instrument7200.TemperatureZones.Trap2.Setpoint); // Cool M2
                return;
            }

            // Elapsed counts from the step start, so the 10 seconds and the bake time overlap the
            // cooling. A cooldown longer than 10 seconds therefore skips equilibration entirely.
            if (Elapsed.TotalSeconds < 10)
            {
                SetStatusBySeconds("Cooling equilibration", Elapsed.TotalSeconds, 10);
                return;
            }

            if (Method.Trap3Step3BakeOutDuration > 0)
            {
                if (Elapsed.TotalMinutes < Method.Trap3Step3BakeOutDuration)
                {
                    SetStatusByMinutes("M3 Bake (Step 3)", Elapsed.TotalMinutes, Method.Trap3Step3BakeOutDuration);
                    return;
                }
                Valves.InjectGas = false;
                Valves.GCSplitValve = false;
            }
            if (Method.IsDowCryoFree) Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

            StopTimer();
        }
    }
}
