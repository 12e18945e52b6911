/*
 * Checks the pressure fill gas valve by opening it for five seconds and looking for a rise in
 * system pressure. The first Tick on which the valves reach their positions stores the system
 * pressure as the start. Ticks while Elapsed is under 5 seconds keep the valve open, and the first
 * later tick closes it and stops the timer. GenerateResults passes the step if the final system
 * pressure exceeds the start by more than 0.1 psia.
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

    internal sealed class PressureFillGasValve : DiagnosticsStepBase<Events.ValveResultEvent, Events.ValveResultEventArgs>
    {
        #region Fields
        private double _FinalPressure;
        /// <summary>
        /// Nullable so that Tick can tell it has not been read yet; there is no Start override to
        /// set it.
        /// </summary>
        private double? _InitialPressure;
        #endregion

        public PressureFillGasValve(CoreBase core, ProcessParameters parameters)
        : base(core, parameters, "PressureFillGasValve")
        {
            _FinalPressure = 0;
        }

        #region Methods
        protected override void GenerateResults()
        {
            // Example: from a start of 14.70 psia, a final reading of 14.85 passes and a final
            // reading of 14.75 fails.
            _FinalPressure = PressureSensors.System.Value;

            Infrastructure.StatusTypes status = Infrastructure.StatusTypes.Failed;

            // Comparing against the nullable lifts the result, so if no initial reading was taken
            // the comparison is false and the check fails.
            if (_FinalPressure > _InitialPressure + 0.1)
                status = Infrastructure.StatusTypes.Passed;

            string description = string.Format("PressureFillGasValve Status I: {1}psia F: {2}psia. Status: {0}",
                status.ToString(),
                _InitialPressure.HasValue ? _InitialPressure.Value.ToString("N2") : "--",
                _FinalPressure.ToString("N2"));

            Events.ValveResultEventArgs result = new Events.ValveResultEventArgs(status, Enums.ValveTypes.PressureFillGasValve, description);

            AddResult(result);
        }

        protected override bool Finish()
        {
            return base.Finish();
        }

        protected override void Tick()
        {
            // This step uses eight-port position Pos1, unlike the Pos2 used by the heater and flow
            // steps.
            if (SetValvesAndGetSuccess(IMS.Enums.EightPortValvePositions.Pos1, Enums.TrapValvePositions.M1M2, Enums.LoopValvePositions.Inline) == false)
                return;

            if (_InitialPressure.HasValue == false)
                _InitialPressure = PressureSensors.System.Value;

            // Elapsed is read on each tick. The valve stays open on every tick before the 5 second
            // mark and is closed on the first tick after it.
            if (Elapsed.TotalSeconds < 5)
            {
                Valves.PressureFillGasValve = true;
                SetStatus(string.Format("System Stablizing {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), 5));
            }
            else
            {
                Valves.PressureFillGasValve = false;
                StopTimer();
            }
        }
        #endregion
    }
}
