/*
 * Heats the instrument zones to their method setpoints and waits until none is still heating.
 * Start picks the stream-select position, turns all valves off and, when the sample is heated,
 * moves a 7650 sample into the mixing oven and starts its preheat clock. Each Tick does the
 * following in order: sets the valves, checks system pressure, re-applies zone setpoints, holds
 * both traps at trapping temperature, waits for reservoir evacuation, then reports the first 7200
 * zone still heating. For a 7650 sample it then waits for the preheat time and for each 7650 zone
 * the method enables. Finish records step data and turns off the valves.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S01_ZoneHeatUp : CtsStepBase
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// Wall-clock time the oven preheat began. The null check in Start means a repeated Start
        /// after a successful move does not restart the preheat clock.
        /// </summary>
        private DateTime? _PreheatStartTime;
        /// <summary>
        /// Stream-select position chosen once in Start and passed to SetValvesAndGetSuccess on
        /// every Tick, so the target does not change during the step.
        /// </summary>
        private EightPortValvePositions _sv;
        #endregion

        #region PUBLIC CONSTRUCTOR
        public S01_ZoneHeatUp(CoreBase core, CtsParameters parameters) : base(core, parameters, "1") { }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// End-of-step data is recorded while valves are still in their step positions, then every
        /// valve is turned off before the base finishes the step.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        /// <summary>
        /// Returns false only when the oven move throws. A failed move that returns false still
        /// falls through to base.Start.
        /// </summary>
        protected override bool Start()
        {
            LEDs.Preconcentrating = true;

            _sv = GetStreamSelectTwoOrTwoDotFive();
            
            // All valves start off before any oven move; Tick positions them afterwards.
            Valves.TurnOffAllValves();

            // Because & binds tighter than &&, this reads SampleVolume > 0 && (IsSampleHeated &
            // !IsSampleInOven & Is7650Communicating). With no sample volume, nothing else is read.
            // Otherwise all three remaining flags are evaluated and must all hold for the move to
            // run.
            if (Parameters.SequenceItem.SampleVolume > 0 && Method.IsSampleHeated & !Parameters.IsSampleInOven & Instrument.Communication.Is7650Communicating)
            {
                SetStatus("Moving Sample to Oven");
                try
                {
                    // The oven flag, mixing oven and preheat clock are updated only when
                    // MoveToOven returns true. On false, the sample is left where it was and
                    // _PreheatStartTime stays as it was.
                    if (Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName))
                    {
                        // Stored on the shared parameters, so a later Start fails the
                        // !IsSampleInOven test and does not repeat the move.
                        Parameters.IsSampleInOven = true;
                        Instrument.Instrument7650.MixingOven.Start(Method.MixingOvenPercentage);
                        if (_PreheatStartTime == null)
                        {
                            _PreheatStartTime = DateTime.Now;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the robot or mixing oven call is reported through
                    // SetError, and Start returns false without reaching base.Start.
                    SetError(ex.Message, true);
                    return false;
                }
            }
            return base.Start();
        }

        /// <summary>
        /// Runs on each tick while the step is active. Every early return leaves the step running;
        /// reaching StopTimer at the bottom is the only way this method completes it.
        /// </summary>
        protected override void Tick()
        {
            // Until SetValvesAndGetSuccess returns true for the saved stream position, the M1M2
            // trap position and the inline loop, the tick returns early, so no pressure check,
            // setpoints or heat waits run.
            if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline))
            { return; }

            // System pressure strictly above 26.0 psia aborts the step by throwing. A reading of
            // exactly 26.0 passes.
            if (PressureSensors.System.Value>26.0)
            {
                throw new Exception(string.Format("System Pressure is above {0} psia", 26.0));
            }

            // Setpoints are re-applied on every tick rather than once in Start.
            Set7200ZoneSetpoints();
            Set7650ZoneSetpoints(Method);
            SetRotaryAutoSamplerMethodSetpoints(Method);

            ControlHeater1(Method.Trap1TrappingTemperature, 25); //Both TCs will start at ambient zone setpoint (25), if they are higher they must be controlling to the desorb heat sets, set them to trap heat sets before waiting
            ControlHeater2(Method.Trap2TrappingTemperature, 25); //Both TCs will start at ambient zone setpoint (25), if they are higher they must be controlling to the desorb heat sets, set them to trap heat sets before waiting


            //Evac Reservoir
            if (IsEvacuatingReservoir(false))
            { return; }

            //Check to see if 7200 Bulkheads are heating
            if (Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.IsHeating(-10))
            {
                // The 7200 zones are tested in a fixed order (M1 bulkhead, M2 bulkhead, back
                // rotary, front rotary, GC transfer line), and only the first still heating sets
                // the status. For example, with both bulkheads heating, only M1 is shown until it
                // stops.
                SetStatus(Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.GetStatus("M1 Bulkhead"));
            }
            else if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.GetStatus("M2 Bulkhead"));
            }
            //Check to see if 7200 Rotaries are heating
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
                //If using 7650, check to see if 250 TCs are heating
                if (GetIs7650Sample())
                {
                    //Check for oven preheat completion
                    if (Method.IsSampleHeated && _PreheatStartTime.HasValue)
                    {
                        // This uses the preheat start time, which is set only when the oven move
                        // succeeded in Start; if the sample was already in the oven it is null and
                        // the preheat wait is skipped.
                        if (DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes < Method.OvenPreheatDuration)
                        {
                            // Example: preheat began 3 minutes ago with OvenPreheatDuration 10, so
                            // status reports 3 against 10 and the tick returns. At 10 or more
                            // minutes the code falls through to the 7650 zone checks.
                            SetStatusByMinutes("Preheating Sample", DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes, Method.OvenPreheatDuration); return;
                        }
                    }

                    //Check for 7650 Zone
                    if (Method.IsWaitForTransferLineEnabled)
                    {
                        // Each 7650 zone is waited on only when its method flag is set. A disabled
                        // zone never blocks completion, even if it is still heating.
                        if (Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.GetStatus("Transfer Line")); return;
                        }
                    }

                    //Check for 7650 Zone
                    if (Method.TCAux1IsEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Aux1.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux1.Controller.GetStatus("Aux 1")); return;
                        }
                    }

                    //Check for 7650 Loop Valve Block
                    if (Method.IsWaitForLoopValveBlockEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Loop.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Loop.Controller.GetStatus("Loop Block")); return;
                        }
                    }

                    //Check for 7650 Zone
                    if (Method.IsWaitForTransferLineTo7200Enabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.GetStatus("Transfer Line to 7200")); return;
                        }
                    }

                    //Check for 7650 Zone
                    if (Method.TCAux2IsEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Aux2.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Aux2.Controller.GetStatus("Aux 2")); return;
                        }
                    }

                    //Check for 7650 Zone
                    if (Method.IsWaitForGripperEnabled)
                    {
                        if (Instrument.Instrument7650.TemperatureZones.Gripper.Controller.IsHeating(-10))
                        {
                            SetStatus(Instrument.Instrument7650.TemperatureZones.Gripper.Controller.GetStatus("Gripper")); return;
                        }
                    }
                }

                // Reached only when no 7200 zone is heating and, for a 7650 sample, the preheat
                // time has passed (if it applies) and no enabled 7650 zone is heating.
                StopTimer();
            }
        }

        /// <summary>
        /// Each of the five 7200 zones gets heater max 255 and its method setpoint; both rotaries
        /// share RotaryValveBlockTemperature. The sample transfer line is handled separately below.
        /// </summary>
        private void Set7200ZoneSetpoints()
        {
            //M1 Bulk Head
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);

            //Back Rotary
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            
            //GC Transfer Line
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(Method.GCTransferLineTemperature);

            //M2 Bulk Head
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);

            //Front Rotary
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            
            //Set Sample Transfer TC to its method setpoint if sampling through it.
            if (SequenceItem.SampleVolume > 0)
            {
                // The sample transfer line is set only when there is sample volume and inlet one
                // is selected with an inlet type other than the 7650. In every other case its
                // setpoint is left untouched.
                if (SequenceItem.Inlet==InletPositionTypes.One && Configuration.InletOneValue != InletTypes.E7650)
                {
                    // This zone gets heater max 192 rather than the 255 used for the other 7200
                    // zones.
                    Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetHeaterMax(192);
                    Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature);
                }
            }
        }
        #endregion
    }
}
