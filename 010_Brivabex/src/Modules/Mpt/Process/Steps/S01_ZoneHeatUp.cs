/*
 * Brings the instrument to temperature before a run. Start clears the valves, lights the
 * preconcentrating LED and, when a heated sample with volume is not yet in the oven and the 7650
 * is communicating, moves it to the oven, starts mixing and stamps the preheat start. Each Tick
 * then reapplies valve positions and zone setpoints and holds while the reservoir evacuates. It
 * then waits on the 7200 zones in a fixed order and, for 7650 samples, also waits out the preheat
 * and any enabled 7650 zones. StopTimer is reached only when no wait remains.
 */
using System;
using System.Diagnostics;
using Belrador.Instruments.AutoSamplers.E7650;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.IMS;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Belrador.SL2.Models.Base;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S01_ZoneHeatUp : MptStepBase
    {
        /// <summary>
        /// Marks when the sample reached the oven. It stays null until a successful move in Start,
        /// is set only once, and nothing in this class clears it. Tick measures the preheat wait
        /// from it.
        /// </summary>
        private DateTime? _PreheatStartTime;

        public S01_ZoneHeatUp(CoreBase core, MptParameters parameters)
            : base(core, parameters, "1")
        {
        }

        #region Finishing/Starting

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            // The base start result is kept and returned at the end. The one exception is a
            // throwing oven move, which makes Start return false instead.
            var IsStarting = base.Start();
            LEDs.Preconcentrating = true;
            Valves.TurnOffAllValves();            
            // The move is tried only when all four conditions hold: the item has sample volume,
            // the method heats samples, the sample is not already marked in the oven, and the 7650
            // is communicating. IsSampleInOven lives in the shared parameters, so a sample already
            // marked as moved is not moved again.
            if ((SequenceItem.SampleVolume > 0) & Method.IsSampleHeated & !Parameters.IsSampleInOven & Instrument.Communication.Is7650Communicating)
            {
                SetStatus("Moving Sample to Oven");
                try
                {
                    // If MoveToOven returns false, nothing is marked and the oven is not started.
                    // Start still returns the base result.
                    if (Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName))
                    {
                        Parameters.IsSampleInOven = true;
                        Instrument.Instrument7650.MixingOven.Start(Method.MixingOvenPercentage);
                        // A failed move leaves this unset, so a later Tick skips the preheat
                        // wait.
                        if (!_PreheatStartTime.HasValue) _PreheatStartTime = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    SetError(ex.Message, true);
                    return false;
                }
            }
            return IsStarting;
        }
        #endregion

        protected override void Tick()
        {            
            Valves.MasterCryoValve = false;

            // Valve positions are reapplied on each tick. Until they report success the tick does
            // nothing else, so setpoints and waits are not evaluated.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1M3, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            Set7200ZoneSetpoints();
            Set7650ZoneSetpoints(Method);
            SetRotaryAutoSamplerMethodSetpoints(Method);
            // While the reservoir is evacuating, no zone status is shown and the step cannot
            // finish.
            if (IsEvacuatingReservoir(false)) return;
            // The 7200 zones are checked in a fixed order, and only the first zone still heating
            // (IsHeating with -10) gets its status shown. Later zones are not looked at until the
            // earlier ones are done, and the 7650 part runs only once all five are done.
            if (Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.GetStatus("M1 Bulkhead"));
            }
            else if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.GetStatus("M2 Bulkhead"));
            }
            else if (Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.GetStatus("Back Rotary"));
            }
            else if (Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.GetStatus("Front Rotary"));
            }
            else if (Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.GetStatus("GC Transfer Line"));
            }
            else
            {
                // For 7650 samples each wait below returns early, so at most one status is set per
                // tick. The waits are satisfied in this order: preheat, transfer line, Aux 1, loop
                // block, transfer line to 7200, Aux 2, gripper. Each zone wait is skipped when its
                // method flag is off.
                if (GetIs7650Sample())
                {
                    if (Method.IsSampleHeated && _PreheatStartTime.HasValue)
                    {
                        // _PreheatStartTime is set in Start. If the method heats the sample but
                        // the move never happened, the preheat wait is skipped.
                        if (DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes < Method.OvenPreheatDuration)
                        {
                            // Example: with OvenPreheatDuration 5 and 3.2 minutes since the stamp,
                            // the status shows 3.2 of 5 and the tick returns. At 5.0 minutes the
                            // comparison fails and the zone checks follow.
                            SetStatusByMinutes("Preheating Sample", DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes, Method.OvenPreheatDuration);
                            return;
                        }
                    }
                    if (Method.IsWaitForTransferLineEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.GetStatus("Transfer Line"));
                            return;
                        }
                    }

                    if (Method.TCAux1IsEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Aux1.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux1.Controller.GetStatus("Aux 1"));
                            return;
                        }
                    }

                    if (Method.IsWaitForLoopValveBlockEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Loop.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Loop.Controller.GetStatus("Loop Block"));
                            return;
                        }
                    }

                    if (Method.IsWaitForTransferLineTo7200Enabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.GetStatus("Transfer Line to 7200"));
                            return;
                        }
                    }

                    if (Method.TCAux2IsEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Aux2.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux2.Controller.GetStatus("Aux 2"));
                            return;
                        }
                    }

                    if (Method.IsWaitForGripperEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Gripper.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Gripper.Controller.GetStatus("Gripper"));
                            return;
                        }
                    }
                }

                // Reached when no wait applies. This includes every non-7650 sample once the 7200
                // zones are ready.
                StopTimer();
            }
        }

        #region Local Helper Methods
        /// <summary>
        /// Trap 1 and Trap 2 only get their heater limit raised to 255 here, with no setpoint. The
        /// bulkheads and both rotary blocks get 255 plus method temperatures, with the front and
        /// back rotary sharing one value. The GC and sample transfer lines are limited to 192. The
        /// cool-down step later lowers Trap 1's limit to 25 in its Start.
        /// </summary>
        private void Set7200ZoneSetpoints()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetHeaterMax(192);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(Method.GCTransferLineTemperature);            
            // The sample transfer line is configured only when the sequence item has sample
            // volume; otherwise it is left as it was.
            if (SequenceItem.SampleVolume > 0)
            {
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetHeaterMax(192);
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature);
            }
        }
        #endregion
    }
}
