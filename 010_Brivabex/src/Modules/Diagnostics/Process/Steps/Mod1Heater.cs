/*
 * Checks the Mod1 heater, which this code reads and drives through the Trap1 temperature zone.
 * Start stores the Trap1 temperature. Each Tick sets the valves and, while Trap1 is below 75,
 * heats toward that setpoint with the heater maximum limited to 127; at 75 it sets the setpoint to
 * 30 and stops the timer. GenerateResults reports Passed if Trap1 then reads more than 20 above
 * the stored start.
 */
namespace Brivabex.Modules.Diagnostics.Process.Steps
{
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.Diagnostics.Process.Parameters;
    using Brivabex.Modules.Diagnostics.Process.Steps.Base;

    using Events = Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
    using Enums = Brivabex.Infrastructure.Enums;
    using Infrastructure = Brivabex.Modules.Diagnostics.Infrastructure.Enums;
    using IMS = Belrador.IMS;

    internal sealed class Mod1Heater : DiagnosticsStepBase<Events.HeaterResultEvent, Events.HeaterResultEventArgs>
    {
        #region Fields
        private double _Final;
        private double? _Initial;
        private double _Setpoint = 75;
        #endregion

        public Mod1Heater(CoreBase core, ProcessParameters parameters)
        : base(core, parameters, "Mod1Heater")
        {
            _Final = 0;
        }

        #region Methods
        protected override void GenerateResults()
        {
            _Final = Instrument.Instrument7200.TemperatureZones.Trap1.Value;

            Infrastructure.StatusTypes status = Infrastructure.StatusTypes.Failed;

            // The comparison is strict: from a start of 26, a final 47 passes and a final 46
            // fails.
            if (_Final > _Initial + 20)
                status = Infrastructure.StatusTypes.Passed;

            // The placeholders are out of argument order: {0} is the status, {1} the initial
            // reading and {2} the final one.
            string description = string.Format("Mod1 Status I: {1}C F: {2}C. Status: {0}",
                status.ToString(),
                _Initial.Value.ToString("N0"),
                _Final.ToString("N0"));

            Events.HeaterResultEventArgs result = new Events.HeaterResultEventArgs(status, Modules.Automated.Infrastructure.Enums.HeaterTypes.Mod1, description);

            AddResult(result);
        }

        protected override bool Finish()
        {
            return base.Finish();
        }

        protected override bool Start()
        {
            _Initial = Instrument.Instrument7200.TemperatureZones.Trap1.Value;
            return true;
        }

        protected override void Tick()
        {
            // Trap1 is not heated on a tick where the valves do not report the wanted positions.
            if (SetValvesAndGetSuccess(IMS.Enums.EightPortValvePositions.Pos2, Enums.TrapValvePositions.M1M2, Enums.LoopValvePositions.Inline) == false)
                return;

            if (Instrument.Instrument7200.TemperatureZones.Trap1.Value < _Setpoint)
            {
                // The heater maximum here is 127, where the other heater steps use 255.
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(127);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(_Setpoint);
                SetStatus(string.Format("Heating Mod 1 {0}({1})", Instrument.Instrument7200.TemperatureZones.Trap1.Value.ToString("N0"), _Setpoint));
            }
            else
            {
                // The setpoint falls to 30 as the loop ends, so Trap1 is not held at 75
                // afterwards.
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(30);
                StopTimer();
            }
        }
        #endregion
    }
}
