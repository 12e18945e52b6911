/*
 * Transfer step from trap M2 to M3. With the master cryo valve open and the valves at
 * Position2/M2M3/Off, it caps the CryoTrap1 and CryoTrap2 heaters at 0 and holds Trap2 at the
 * method's desorb temperature. It also keeps the GC split valve open for Trap2DesorbDuration
 * minutes, then caps the CryoTrap3 heater at 0 and stops the timer.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S17_M2_To_M3 : MptStepBase
    {
        public S17_M2_To_M3(Brivabex.Models.Core.Base.CoreBase core, MptParameters parameters)
            : base(core, parameters, "17")
        {
            // The timeout is the desorb duration plus five minutes, rounded to two places and
            // never under five. For example, 3.456 gives 8.46, while a duration of -2 gives 3 and
            // is raised to 5.
            TimeOutMinutes = Math.Round(Method.Trap2DesorbDuration + 5.0, 2);
            if (TimeOutMinutes < 5.0) TimeOutMinutes = 5.0;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            // With the extended GC split option, the GC split valve is left open and the evac
            // reservoir closed instead of turning off card six. Cards five and four are turned off
            // either way.
            if (Method.IsExtendedGCSplitValveEnabled)
            {
                Valves.GCSplitValve   = true;
                Valves.EvacReservoir  = false;
            }
            else
            {
                Valves.TurnOffValves(UnicardTypes.Six);
            }

            Valves.TurnOffValves(UnicardTypes.Five);
            Valves.TurnOffValves(UnicardTypes.Four);

            return base.Finish();
        }

        protected override bool Start()
        {
            // Resets the M3 temperature range held in Parameters, then records the current
            // CryoTrap3 reading as warmest and 50 as coldest, before the base start runs.
            Parameters.ResetM3TempatureDefaults();
            Parameters.SetM3WarmestTemperature(Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value);
            Parameters.SetM3ColdestTemperature(50);
            return base.Start();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;
            if (!SetValvesAndGetSuccess(
                Belrador.IMS.Enums.EightPortValvePositions.Position2,
                TrapValvePositions.M2M3,
                LoopValvePositions.Off))
                return;

            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
            IsFocuserCooling(Method.Trap3TrappingTemperature);

            // Only the Trap2 heater cap differs between the branches: 191 for the cryo-free setup
            // and 255 otherwise.
            if (Method.IsDowCryoFree)
            {
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(191);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);
            }
            else
            {
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);
            }

            Valves.GCSplitValve = true;

            if (Elapsed.TotalMinutes < Method.Trap2DesorbDuration)
            {
                SetStatusByMinutes("M2 to M3 Transfer", Elapsed.TotalMinutes, Method.Trap2DesorbDuration);
            }
            else
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
                StopTimer();
            }
        }
    }
}
