/*
 * Brings the instrument's heated zones to their method setpoints and, for heated samples on the
 * 7650, moves the sample into the mixing oven and preheats it. Start turns the valves off. When
 * the sequence item has sample volume and the sample is not yet in the oven, Start also asks the
 * robot to move it, starts the oven and stamps the preheat start time. Each Tick reapplies valve
 * positions and every setpoint, then reports the first zone still heating. It reaches StopTimer
 * only after every 7200 zone, the preheat time and each enabled 7650 zone wait are done, and
 * Finish then records end data and shuts the valves.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Ctd.Process.Parameters;
using System;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S01_ZoneHeatUp : CtdStepBase
    {
        public S01_ZoneHeatUp(CoreBase core, CtdParameters parameters) : base(core, parameters, "1") { }

        /// <summary>
        /// End-of-step data is recorded before the valves change. When focuser bake-out is enabled
        /// its valve is left on and the rest are turned off.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled) Valves.TurnOffAllValvesExceptFocuserBakeOut(); else Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {

            LEDs.Preconcentrating = true;

            // Valves start from all-off before the robot move; Tick sets the working positions
            // later.
            Valves.TurnOffAllValves();
            // The move is skipped when the sample is already in the oven, because IsSampleInOven
            // is kept on the Parameters object and stays true across a repeat Start. If MoveToOven
            // returns false, no exception is raised, the oven is not started and the preheat time
            // stays unset.
            if (SequenceItem.SampleVolume > 0 && Method.IsSampleHeated && !Parameters.IsSampleInOven && Instrument.Communication.Is7650Communicating)
            {
                SetStatus("Moving Sample to Oven");

                try
                {
                    if (Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName))
                    {
                        Parameters.IsSampleInOven = true;
                        Instrument.Instrument7650.MixingOven.Start(Method.MixingOvenPercentage);

                        // An earlier stamp is kept, so a second successful move does not restart
                        // the preheat clock.
                        if (!_PreheatStartTime.HasValue) _PreheatStartTime = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    // the move to oven has timedout/failed
                    // don't allow the program to continue
                    Belrador.Logging.DebugLog.WriteToLog(Infrastructure.Directories.Paths.Current.Logs, ex);
                    // The error is raised and base.Start still runs before false is returned, so a
                    // failed move stops the step from carrying on with its normal start.
                    SetError(ex.Message, true);
                    base.Start();
                    return false;
                }
            }
            return base.Start();
        }

        /// <summary>
        /// This stays null unless the sample reached the oven in Start, and Tick then skips the
        /// preheat wait.
        /// </summary>
        private DateTime? _PreheatStartTime;

        protected override void Tick()
        {
            Valves.MasterCryoValve = false;
            // If the eight-port, trap and loop valves are not yet in position, this pass does
            // nothing further, so setpoints and waits begin only once the valves report success.
            if (!SetValvesAndGetSuccess( EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            // Setpoints are re-sent on every pass, not only once.
            Set7200ZoneSetpoints();
            Set7650ZoneSetpoints(Method);
            SetRotaryAutoSamplerMethodSetpoints(Method);
            // Temperatures are not checked while the reservoir is still evacuating.
            if(IsEvacuatingReservoir(false)) return;
            // The 7200 zones are checked in a fixed order and only the first one still heating is
            // shown. For example, if both bulkheads are heating, only M1 is reported until it is
            // done.
            if (Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.IsHeating(-10)) SetStatus(Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.GetStatus("M1 Bulkhead")); // Heat
            else if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.IsHeating(-10)) SetStatus(Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.GetStatus("M2 Bulkhead")); // Heat
            else if (Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.IsHeating(-10)) SetStatus(Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.GetStatus("Back Rotary")); // Heat
            else if (Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.IsHeating(-10)) SetStatus(Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.GetStatus("Front Rotary")); // Heat
            else if (Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.IsHeating(-10)) SetStatus(Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.GetStatus("GC Transfer Line")); // Heat
            else
            {
                // The oven preheat and the 7650 zone waits apply only to 7650 samples; for other
                // samples the step ends as soon as the 7200 zones are ready.
                if (GetIs7650Sample())
                {
                    if (Method.IsSampleHeated && _PreheatStartTime.HasValue)
                    {
                        // Example: with an OvenPreheatDuration of 5 and a start 3.2 minutes ago,
                        // the status shows 3.2 of 5 and the step waits. At 5.0 minutes the check
                        // falls through.
                        if (DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes < Method.OvenPreheatDuration)
                        {
                            SetStatusByMinutes("Preheating Sample", DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes, Method.OvenPreheatDuration);
                            return;
                        }
                    }

                    // Each 7650 zone below is waited on only when its method flag is set. Like the
                    // 7200 zones, they are checked one at a time in this order, and the first one
                    // still heating holds the step.
                    if (Method.IsWaitForTransferLineEnabled)
                        if (Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.GetStatus("Transfer Line")); // Heat
                            return;
                        }

                    if (Method.TCAux1IsEnabled)
                        if (Instrument.Instrument7650.TemperatureZones.Aux1.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux1.Controller.GetStatus("Aux 1")); // Heat
                            return;
                        }

                    if (Method.IsWaitForLoopValveBlockEnabled)
                        if (Instrument.Instrument7650.TemperatureZones.Loop.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Loop.Controller.GetStatus("Loop Block")); // Heat
                            return;
                        }

                    if (Method.IsWaitForTransferLineTo7200Enabled)
                        if (Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.GetStatus("Transfer Line to 7200")); // Heat
                            return;
                        }

                    if (Method.TCAux2IsEnabled)
                        if (Instrument.Instrument7650.TemperatureZones.Aux2.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux2.Controller.GetStatus("Aux 2")); // Heat
                            return;
                        }

                    if (Method.IsWaitForGripperEnabled)
                        if (Instrument.Instrument7650.TemperatureZones.Gripper.Controller.IsHeating(-10))
                        { 
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Gripper.Controller.GetStatus("Gripper")); // Heat
                            return;
                        }
                }

                StopTimer();
            }
        }

        /// <summary>
        /// Sets heater limits and setpoints. Both traps only get a heater maximum here, the two
        /// rotary blocks share one setpoint, and the two transfer lines get a lower heater maximum
        /// than the other zones.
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

            // The sample transfer line is set only when the sequence item has sample volume;
            // otherwise its settings are left as they were.
            if (SequenceItem.SampleVolume > 0)
            {
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetHeaterMax(192);
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature);
            }
        }
    }
}
