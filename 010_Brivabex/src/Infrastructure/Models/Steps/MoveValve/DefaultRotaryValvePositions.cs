/*
 * A step that returns the rotary valves to defaults. Start resets the MFC settings and posts a
 * status, then each Tick requests stream select Two, trap M1M2 and loop Inline.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;

namespace Brivabex.Infrastructure.Models.Steps.MoveValve
{
    internal sealed class DefaultRotaryValvePositions : StepBase<ParametersBase>
    {
        #region Constructors

        public DefaultRotaryValvePositions(CoreBase core, ParametersBase parameters, string currentEvent)
            : base(core, parameters, currentEvent)
        {
            DisableHeaterSafetyTripCheck = true;
        }

        #endregion Constructors

        #region Step Overrides

        protected override bool Start()
        {
            Instrument.VoltageSensors.ResetMFCSettings();
            SetStatus("Setting Rotary Valves to the Default Position");
            return true;
        }

        protected override void Tick()
        {
            // Tick returns early until the valves report success, so the request is repeated on
            // each tick and StopTimer runs only once the valves are in place.
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            StopTimer();
        }

        #endregion Step Overrides

    }
}
