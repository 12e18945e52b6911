/*
 * Provides the shared base for C2 process steps by adding two temperature regulators, one for the
 * C2 trap zone and one for the CryoTrap3 zone, on top of the generic line step. Both regulators
 * run the same logic against a different zone and fan. Each call rewrites the setpoint and
 * compares the current reading to a band around it. It then either switches the fan off, caps the
 * heater at 0 and possibly runs the fan, or restores the heater limit. Inside the band the heater
 * limit is not touched, so the limit set by an earlier call carries into later calls that land in
 * the band.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Modules.Methods.Models.C2;
using System;
using System.Diagnostics;

namespace Brivabex.Modules.C2.Process.Steps
{
    abstract class C2StepBase : CtsLineStepBase<C2Parameters, C2MethodModel>
    {
        internal C2StepBase(CoreBase core, C2Parameters parameters, string id)
            : base(core, parameters, id)
        {
        }
        /// <summary>
        /// With the defaults the band runs from setpoint - 3 to setpoint - 1, so it lies just below
        /// the setpoint. For setpoint -30 the band is -33 to -31. A positive max_offset would move
        /// the upper edge above the setpoint.
        /// </summary>
        protected void ControlC2Trap(double setpoint, byte heatermax = 25, int min_offset = 3, int max_offset = -1)
        {
            Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(setpoint);

            Double runtime_min = setpoint - min_offset;
            Double runtime_max = setpoint + max_offset;

            if ((Instrument.Instrument7200.TemperatureZones.C2Trap.Value >= runtime_min) && (Instrument.Instrument7200.TemperatureZones.C2Trap.Value <= runtime_max))
            {
                // Inside the band only the fan is switched off, and the heater limit stays at
                // whatever an earlier call left it (0 or heatermax).
                Valves.C2Fan = false;
            }
            else if (runtime_max < Instrument.Instrument7200.TemperatureZones.C2Trap.Value)
            {
                // Above the band the heater is capped at 0, so the zone gets no heating until a
                // later call finds it below the band again.
                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(setpoint);

                Double temp_difference = Instrument.Instrument7200.TemperatureZones.C2Trap.Value - runtime_max;
                // The fan runs only when the reading is more than 1 degree over the band. With
                // runtime_max -31, a reading of -29.5 gives 1.5 and turns the fan on, while -30.5
                // gives 0.5 and leaves it off.
                if (temp_difference > 1)
                    Valves.C2Fan = true;
                else
                    Valves.C2Fan = false;
            }
            else if (runtime_min > Instrument.Instrument7200.TemperatureZones.C2Trap.Value)
            {
                Valves.C2Fan = false;

                // Below the band the heater is allowed up to heatermax again and the fan is held
                // off.
                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(heatermax);
                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(setpoint);
            }
            else
            {
                // Any numeric reading matches one of the three comparisons above, so this branch
                // is reached only when the reading is NaN.
                Debug.WriteLine("Unhandled");
            }
        }
        /// <summary>
        /// Uses the same band logic as ControlC2Trap, applied to the CryoTrap3 zone and the
        /// C2McctsFan output. The worked numbers there hold here too.
        /// </summary>
        protected void ControlC2Column(double setpoint, byte heatermax = 25, int min_offset = 3, int max_offset = -1)
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);

            Double runtime_min = setpoint - min_offset;
            Double runtime_max = setpoint + max_offset;

            if ((Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value >= runtime_min) && (Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value <= runtime_max))
            {
                Valves.C2McctsFan = false;
            }
            else if (runtime_max < Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value)
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);

                Double temp_difference = Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value - runtime_max;
                if (temp_difference > 1)
                    Valves.C2McctsFan = true;
                else
                    Valves.C2McctsFan = false;
            }
            else if (runtime_min > Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value)
            {
                Valves.C2McctsFan = false;

                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(heatermax);
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);
            }
            else
            {
                Debug.WriteLine("Unhandled");
            }
        }
    }
}
