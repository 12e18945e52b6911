/*
 * Shared base for the Mil process steps. It binds MainStepBase to MilParameters and MilMethodModel
 * and adds two helpers. One drives the CryoTrap3 zone of Instrument7200 toward a setpoint and
 * reports whether it is still above it. The other reports whether the configuration names one of
 * the two 7200 system types.
 */
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Methods.Models.Mil;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.SL2.Models.Base;

namespace Brivabex.Modules.Mil.Process.Steps
{
    internal abstract class MilStepBase : MainStepBase<MilParameters, MilMethodModel>
    {

        internal MilStepBase(CoreBase core, MilParameters parameters, string id) :
            base(core, parameters, id)
        {
        }

        /// <summary>
        /// Writes the setpoint on every call, so it can be polled from Tick. For example, a value
        /// of 20 with setpoint -30 returns true with heater max 255, and a value of -31 returns
        /// false with heater max 0.
        /// </summary>
        protected bool IsFocuserCooling(double setpoint)
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);
            if (((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.CryoTrap3).Value > setpoint)
            {
                SetStatus($"{"Focuser"} {((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.CryoTrap3).Value:N0} ({setpoint})");
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(255);
                return true;
            }

            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
            return false;
        }

        protected bool IsCryogenSystem()
        {
            return Configuration.E7200Value == Infrastructure.Enums.E7200Types.Is7200 ||
                   Configuration.E7200Value == Infrastructure.Enums.E7200Types.Is7200WithLoop;
        }
    }
}
