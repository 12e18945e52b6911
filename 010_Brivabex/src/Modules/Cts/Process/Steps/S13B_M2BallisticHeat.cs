/*
 * Heats M2 ballistically by commanding a 140 setpoint at full heater output until M2 reads 120,
 * then switches to cooling toward 35, while M1 is held at 25 throughout. The step ends once M2 has
 * reached 120 and then dropped to 40 or below. Finish restores the QA/QC M2 setpoint to the
 * method's M1-M2 temperature and turns all valves off; a timeout finishes and reports pressures
 * and valve voltages.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S13B_M2BallisticHeat : CtsStepBase
    {
        /// <summary>
        /// The controller is given 140, but the switch to cooling happens at 120, before that
        /// setpoint is reached.
        /// </summary>
        private const double M2_BALLISTIC_SETPOINT = 140;
        private const double M2_BALLISTIC_TARGET = 120;
        private const double M2_COOLDOWN_TARGET = 35;

        /// <summary>
        /// Starts false and is only ever set to true, so once M2 reaches 120 the step stays in
        /// cooling.
        /// </summary>
        private bool _M2Cooling;
        public S13B_M2BallisticHeat(CoreBase core, CtsParameters parameters) : base(core, parameters, "13B") => GroupId = "13";

        protected override bool Finish()
        {
            RecordEndOfStepData();
            QAQCModel.ZoneTemperature.M2Setpoint = (int)Method.Trap2M1M2Temperature;
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            // Heater commands are also issued at Start, so heating begins before the first tick.
            ControlTrap1();
            ControlTrap2();
            return base.Start();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            Finish();
            var voltagesString = $"SSV: {VoltageSensors.Stream.Value} TV: {VoltageSensors.Trap.Value} LV: {VoltageSensors.Loop.Value}";
            SetError($"S13B) M2 Ballistic Heat Timed Out. End Sys: {PressureSensors.System.Value.ToString("N2")}. End Res:{PressureSensors.Reservoir.Value.ToString("N2")}. {voltagesString}", true);
        }

        private void ControlTrap1()
        {
            ControlHeater1(25, 25, 2, 2);
        }

        private void ControlTrap2()
        {
            if (_M2Cooling) {
                SetStatusByTemperature("S13B) Cooling M2", Instrument.Instrument7200.TemperatureZones.Trap2.Value, M2_COOLDOWN_TARGET);
                ControlHeater2(M2_COOLDOWN_TARGET, 25, 2, 2);
            }
            else {
                SetStatusByTemperature("S13B) Heating M2", Instrument.Instrument7200.TemperatureZones.Trap2.Value, M2_BALLISTIC_TARGET);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(M2_BALLISTIC_SETPOINT);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            }
        }

        protected override void Tick()
        {
            // The latch is checked before the heaters are driven, so the tick that first reads 120
            // already commands cooling.
            if (_M2Cooling == false && Instrument.Instrument7200.TemperatureZones.Trap2.Value >= M2_BALLISTIC_TARGET) _M2Cooling = true;
            ControlTrap1();
            ControlTrap2();

            if (_M2Cooling == false && Instrument.Instrument7200.TemperatureZones.Trap2.Value < M2_BALLISTIC_TARGET) return;
            // Cooling targets 35, but the step ends at 40 or below. For example, a reading of 41
            // keeps waiting, while 39 stops the timer.
            if (_M2Cooling && Instrument.Instrument7200.TemperatureZones.Trap2.Value > 40) return;
            StopTimer();
        }
    }
}
