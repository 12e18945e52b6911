/*
 * Preheats trap 2 with the trap and loop valves Off. Each tick zeroes both cryo trap heater
 * limits, runs trap 2 at heater limit 255 toward Trap2PreheatTemperature, calls IsFocuserCooling
 * with the trap 3 trapping temperature and sets the M2 bulkhead to its desorb setpoint. The step
 * stops once trap 2 reads within 10 below its preheat temperature; for example, a preheat of 200
 * needs a reading of at least 190.
 */
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S16_PreHeat_M2 : MptStepBase
    {
        public S16_PreHeat_M2(CoreBase core, MptParameters parameters) : base(core, parameters, "16")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            // Until the valves report their positions, nothing is heated or timed on this tick.
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position_2, TrapValvePositions.Off, LoopValvePositions.Off))
                return;

            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax((byte)0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax((byte)0);

            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2PreheatTemperature);

            // The return value is ignored, so the step does not wait on the focuser.
            IsFocuserCooling(Method.Trap3TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2DesorbTemperature);

            if (Method.Trap2PreheatTemperature - 10.0 > Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                SetStatus("Waiting for Preheat M2");
            }
            else
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax((byte)0);
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax((byte)0);
                StopTimer();
            }
        }
    }
}
