/*
 * Gives every Inj step shared checks against the 7200 instrument: whether CryoTrap3 is still above
 * a cooling setpoint, and whether the GC and auxiliary ready flags are set. The cooling check also
 * drives the trap, so each call sends the setpoint and heater limit again.
 */
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Inj.Process.Parameters;

namespace Brivabex.Modules.Inj.Process.Steps.Base
{
    internal abstract class InjStepBase : StepBase<ProcessParameters>
    {
        internal InjStepBase(CoreBase core, ProcessParameters parameters, string name)
            : base(core, parameters, name)
        {
        }

        /// <summary>
        /// Returns true while the reading is above setpoint, after posting a status line and
        /// setting heater max 255; otherwise sets heater max 0 and returns false. Example: reading
        /// -150 with setpoint -175 shows "Focuser -150 (-175)" and returns true, while a reading of
        /// exactly -175 returns false.
        /// </summary>
        protected bool IsFocuserCooling(double setpoint)
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);

            if (((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.CryoTrap3).Value > setpoint)
            {
                SetStatus(string.Format("Focuser {0} ({1})",
                    ((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.CryoTrap3).Value.ToString("N0"), setpoint));

                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(255);
                return true;
            }
            else
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
                return false;
            }
        }

        protected bool IsGCReady()
        {
            return Instrument.Instrument7200.GCReady.IsGCReadyB;
        }

        protected bool IsAuxReady()
        {
            return Instrument.Instrument7200.GCReady.IsAuxReadyB;
        }
    }
}
