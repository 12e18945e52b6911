/*
 * Moves the valves to connect the current item's inlet for a leak check. Start picks the
 * stream-select position for the item's inlet and sets the tower position, failing the step if the
 * tower position cannot be set. Each Tick retries the valve settings until they succeed, turns the
 * 7650 loop valve on for that inlet, then stops the timer. Tower inlets are first held until five
 * seconds have elapsed.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.LeakCheck.Process.Parameters;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal class S01_LeakCheckMoveValve : LeakCheckStepBase
    {
        #region Fields

        private EightPortValvePositions _StreamSelectPosition;

        #endregion Fields

        #region Constructor

        public S01_LeakCheckMoveValve(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "LC1")
        {
            // With the timeout off, the step keeps ticking for as long as the valves take to
            // report success.
            IsTimeOutEnabled = false;
        }

        #endregion Constructor

        #region Methods

        protected override bool Start()
        {
            _StreamSelectPosition = GetNinePortValvePosition(LeakCheckItem.Inlet);

            if (SetTowerPosition())
                return base.Start();

            return false;
        }

        protected override void Tick()
        {
            // Nothing else happens in a tick until all three valves report success.
            if (!SetValvesAndGetSuccess(_StreamSelectPosition, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            if (IsInlet7650())
            {
                Instrument.Instrument7650.Valves.LoopValve = true;
            }


            // Tower inlets show a "Waiting n" status, counting the seconds so far, until Elapsed
            // reaches 5 s. Other inlets finish on the first successful tick.
            if (IsInletTower() && Elapsed.TotalSeconds < 5)
            {
                SetStatus($"Waiting {Elapsed.TotalSeconds:N0}");
            }
            else
            {
                SetStatus($"Inlet: {LeakCheckItem.Inlet.ToString()} Position: {LeakCheckItem.Position.ToString()}");
                StopTimer();
            }
        }

        private bool IsInlet7650()
        {
            return LeakCheckItem.Inlet == 7650;
        }

        #endregion Methods
    }
}
