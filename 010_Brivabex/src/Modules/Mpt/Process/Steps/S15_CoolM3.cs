/*
 * Cools the M3 focuser to Trap3FocusingTemperature and then holds it for
 * Trap3StabilizationDuration minutes, or skips cooling when that temperature is above 30. While
 * IsFocuserCooling reports true the tick returns early. The hold compares Elapsed directly, and no
 * separate timer starts when cooling ends. A 15-minute timeout turns off all cryo, and Finish
 * zeroes the cryo trap 2 heater limit.
 */
using Belrador.SL2.Interfaces;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S15_CoolM3 : MptStepBase
    {
        public S15_CoolM3(CoreBase core, MptParameters parameters) : base(core, parameters, "15")
        {
            TimeOutMinutes = 15;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            Valves.TurnOffAllValves();
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax((byte)0);
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (Method.Trap3FocusingTemperature > 30)
            {
                SetStatus("Skipping M3 Cooling");
                StopTimer();
                return;
            }

            ControlHeater1(Method.Trap1DesorbTemperature);
            ControlHeater2(Method.Trap2M1M2Temperature);

            if (IsFocuserCooling(Method.Trap3FocusingTemperature))
                return;

            if (Elapsed.TotalMinutes <= Method.Trap3StabilizationDuration)
            {
                // The cryo trap 3 heater limit is zeroed on every tick of the hold.
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax((byte)0);
                SetStatus("M3 Cool Delay");
            }
            else
                StopTimer();
        }
    }
}
