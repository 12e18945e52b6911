/*
 * Checks the M2 bulkhead heater by heating its zone and measuring the rise. Start records the zone
 * temperature. Each Tick sets the valves and, while the zone is below 75, drives the heater at a
 * 255 maximum toward that setpoint; at 75 it drops the setpoint to 30 and stops the timer.
 * GenerateResults reads the zone again and passes only if the rise over the recorded start is more
 * than 20.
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

    internal sealed class M2BulkHead : DiagnosticsStepBase<Events.HeaterResultEvent, Events.HeaterResultEventArgs>
    {
        #region Fields
        private double _Final;
        private double? _Initial;
        /// <summary>
        /// Temperature the zone must reach before Tick ends the heating loop.
        /// </summary>
        private double _Setpoint = 75;
        #endregion

        public M2BulkHead(CoreBase core, ProcessParameters parameters)
        : base(core, parameters, "M2BulkHead")
        {
            _Final = 0;
        }

        #region Methods
        protected override void GenerateResults()
        {
            _Final = Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value;

            Infrastructure.StatusTypes status = Infrastructure.StatusTypes.Failed;

            // The comparison is strict: from a start of 28, a final 49 passes and a final 48
            // fails.
            if (_Final > _Initial + 20)
                status = Infrastructure.StatusTypes.Passed;

            // The placeholders are out of argument order: {0} is the status, {1} the initial
            // reading and {2} the final one.
            string description = string.Format("ProcessParameters Status I: {1}C F: {2}C. Status: {0}",
                status.ToString(),
                _Initial.Value.ToString("N0"),
                _Final.ToString("N0"));

            Events.HeaterResultEventArgs result = new Events.HeaterResultEventArgs(status, Modules.Automated.Infrastructure.Enums.HeaterTypes.M2BulkHead, description);

            AddResult(result);
        }

        protected override bool Finish()
        {
            return base.Finish();
        }

        protected override bool Start()
        {
            _Initial = Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value;
            return true;
        }

        protected override void Tick()
        {
            // On a tick where the valves do not report the wanted positions, the heater is left
            // untouched.
            if (SetValvesAndGetSuccess(IMS.Enums.EightPortValvePositions.Pos2, Enums.TrapValvePositions.M1M2, Enums.LoopValvePositions.Inline) == false)
                return;

            if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value < _Setpoint)
            {
                Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
                Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(_Setpoint);
                SetStatus(string.Format("Heating M2BulkHead {0}({1})", Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value.ToString("N0"), _Setpoint));
            }
            else
            {
                // Lowering the setpoint to 30 before stopping leaves the zone no longer driven
                // toward 75.
                Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(30);
                StopTimer();
            }
        }
        #endregion
    }
}
