/*
 * Shared helpers for leak-check steps. They read the current LeakCheckItem and LeakCheckModel from
 * the process parameters, pick the stream-select valve position for an inlet, move a rotary tower
 * autosampler to the item's position, and open or close the vacuum valve pair. Derived steps keep
 * their progress across ticks in CurrentOperation, using the Operations values as stage numbers.
 * The inlet values 7200 and 7650 are treated specially throughout; every other inlet value is
 * handled as a tower.
 */
using Belrador.Common.Controls;
using Belrador.Common.Data;
using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Modules.Sequence;
using Belrador.Common.Modules.Timers;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Prism.Events;

using Brivabex.Modules.LeakCheck.Models;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using System;


using Brivabex.Infrastructure.Converters;
using Brivabex.Infrastructure.Models.Steps.Base;

namespace Brivabex.Modules.LeakCheck.Process.Steps
{
    internal abstract class LeakCheckStepBase : StepBase<ProcessParameters>
    {
        public LeakCheckStepBase(CoreBase core, ProcessParameters parameters, string currentEvent) : base(core, parameters, currentEvent)
        {

        }
        /// <summary>
        /// Returns false only for inlet values 7200 and 7650. Any other value, including 0 or a
        /// negative number, counts as a tower.
        /// </summary>
        protected bool IsInletTower()
        {
            if (LeakCheckItem.Inlet == 7200)
            {
                return false;
            }
            if (LeakCheckItem.Inlet == 7650)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true without moving anything when the inlet is not a tower. For a tower, the
        /// item's Position is turned into text and then into an E7016 position. Any exception from
        /// that lookup or from the move is reported through SetError and becomes false.
        /// </summary>
        protected bool SetTowerPosition()
        {
            if (IsInletTower())
            {
                try
                {
                    return
                        Instrument.RotaryAutoSamplers[LeakCheckItem.Inlet].GotoPosition(
                            Belrador.Instruments.AutoSamplers.Rotary.Enums.E7016PositionsConverter.
                              GetE7016PositionFromString(LeakCheckItem.Position.ToString()));
                }
                catch (Exception exception)
                {
                    SetError(exception.Message, true);
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// These values serve as stage numbers in the derived steps' tick state machines.
        /// S01_LeakCheck uses all six; S03_LeakCheckEvacuation uses One to Three.
        /// </summary>
        protected enum Operations
        {
            Zero = 0,
            One = 1,
            Two = 2,
            Three = 3,
            Four = 4,
            Five = 5
        }

        protected Operations CurrentOperation { get; set; }
        protected LeakCheckItem LeakCheckItem
        {
            get { return Parameters.LeakCheckItem; }
        }

        protected LeakCheckModel LeakCheckModel
        {
            get { return Parameters.LeakCheckModel; }
        }

        /// <summary>
        /// For inlet 7200 the item's Position is cast straight to the valve enum. Inlet 7650 always
        /// maps to Trap, and every other inlet is resolved by InternalGetNinePortValvePosition.
        /// </summary>
        protected EightPortValvePositions GetNinePortValvePosition(int inlet)
        {
            if (inlet == 7200)
            {
                return (EightPortValvePositions)LeakCheckItem.Position;
            }

            if (inlet == 7650)
            {
                return EightPortValvePositions.Trap;
            }

            return InternalGetNinePortValvePosition(inlet);
        }

        /// <summary>
        /// Falls back to Trap unless inlet 1 or 2 is configured as a tower or any 7032, or inlet 3
        /// as a tower. Inlet 3 does not get the 7032 check. For example, inlet 4 always yields
        /// Trap.
        /// </summary>
        protected EightPortValvePositions InternalGetNinePortValvePosition(int inlet)
        {
            var position = EightPortValvePositions.Trap;

            if (inlet == 1 && Configuration.InletOneValue.IsATowerOrAny7032())
            {
                position = EightPortValveConvertors.ConvertInletToPosition(inlet);
            }
            else if (inlet == 2 && Configuration.InletTwoValue.IsATowerOrAny7032())
            {
                position = EightPortValveConvertors.ConvertInletToPosition(inlet);
            }

            if (inlet == 3 && Configuration.InletThreeValue.IsTower())
            {
                position = EightPortValveConvertors.ConvertInletToPosition(inlet);
            }

            return position;
        }

        /// <summary>
        /// Picks the CTS or the standard evacuation and pump isolation valves from the E7200
        /// configuration. StopVacuum tests the same condition, so it closes the same pair this
        /// opened.
        /// </summary>
        protected void StartVacuum()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsEvacControlValve = true;
                Valves.CtsPumpIsoValve = true;
            }
            else
            {
                Valves.EvacControlValve = true;
                Valves.PumpIsoValve = true;
            }

        }

        protected void StopVacuum()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsEvacControlValve = false;
                Valves.CtsPumpIsoValve = false;
            }
            else
            {
                Valves.EvacControlValve = false;
                Valves.PumpIsoValve = false;
            }
        }
    }
}
