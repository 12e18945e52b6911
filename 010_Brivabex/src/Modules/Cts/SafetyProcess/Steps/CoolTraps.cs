/*
 * Safety step that cools both traps and ends once the system is safe. Start resets the MFC
 * settings. Each Tick sets the Trap1 and Trap2 setpoints to 0. While system pressure is high, any
 * trap above 80 gets its CryoTrap heater max raised to 255. Once pressure drops below 16, or every
 * trap and bulkhead is under its limit, both heater maxima go back to 0 and StopTimer ends the
 * step. Finish zeroes the heater maxima again.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.SafetyProcess.Steps
{
    internal sealed class CoolTraps : StepBase<ParametersBase>
    {
        public CoolTraps(CoreBase core, ParametersBase parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
            // The timeout is turned off, so Tick decides when the step is done by calling
            // StopTimer.
            IsTimeOutEnabled = false;
        }

        /// <summary>
        /// Zeroes both CryoTrap heater maxima before the base Finish, so a 255 set during Tick is
        /// not left in place when the step ends.
        /// </summary>
        protected override bool Finish()
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
            return base.Finish();
        }

        protected override bool Start()
        {
            Instrument.VoltageSensors.ResetMFCSettings();
            return true;
        }

        protected override void Tick()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(0);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(0);

            // Low pressure wins over temperature. For example, a pressure of 15 with Trap1 at 120
            // still zeroes both heater maxima and stops the step here.
            if( Instrument.PressureSensors.System.Value < 16)
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                StopTimer();
            }
            else
            {
                //Min Temp(C)
                if (Instrument.Instrument7200.TemperatureZones.Trap1.Value > 80 && Instrument.PressureSensors.System.Value > 16)
                    Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);

                // Repeats the pressure test with a strict greater-than. At a pressure of exactly
                // 16 the outer branch is taken, but no heater max is raised to 255.
                if (Instrument.Instrument7200.TemperatureZones.Trap2.Value > 80 && Instrument.PressureSensors.System.Value > 16)
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);

                //Min Temp(C)
                if (Instrument.Instrument7200.TemperatureZones.Trap1.Value > 80)
                    SetStatus("Warning Safety Mode not active. Cooling down Trap1 < 80");
                else if (Instrument.Instrument7200.TemperatureZones.Trap2.Value > 80)
                    SetStatus("Warning Safety Mode not active. Cooling down Trap2 < 80");
                else if (Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value > 60)
                    SetStatus("Warning Safety Mode not active. Cooling down M1BulkHead < 60");
                else if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value > 60)
                    SetStatus("Warning Safety Mode not active. Cooling down M2BulkHead < 60");

                else
                {
                    // Reached only when Trap1 and Trap2 are at or below 80 and both bulkheads are
                    // at or below 60. The else-if chain above reports only the first zone that is
                    // still too warm. For example, Trap1 at 85 with M1BulkHead at 70 shows only
                    // the Trap1 message.
                    Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                    StopTimer();
                }
            }
        }
    }
}
