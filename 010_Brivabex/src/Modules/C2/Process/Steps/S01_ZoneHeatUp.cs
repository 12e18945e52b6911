/*
 * Runs the zone-equilibration step, which drives every temperature zone toward the method's
 * setpoints and holds the step until the zones it waits on are at temperature. Start switches the
 * valves off and picks the stream-select position. For a heated 7650 sample not yet in the oven,
 * Start also moves the sample there, starts the mixing oven and notes when preheating began. Each
 * Tick then sets valves, setpoints and the four trap regulators, checks system pressure, and
 * returns early at the first zone, reservoir or preheat condition still pending, so status shows
 * one reason at a time. StopTimer is called only when a tick passes every check, and Finish
 * records end data and switches the valves off.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Modules.Methods.Models.C2;
using System;

namespace Brivabex.Modules.C2.Process.Steps
{
    sealed class S01_ZoneHeatUp : C2StepBase
    {
        /// <summary>
        /// Set only on the first successful move to the oven and never cleared in this class, so a
        /// repeated Start keeps the original time. While it is null, Tick skips the preheat wait.
        /// </summary>
        private DateTime? _PreheatStartTime;
        /// <summary>
        /// Chosen once in Start and reused by every Tick for valve positioning.
        /// </summary>
        EightPortValvePositions _sv;

        public S01_ZoneHeatUp(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "1")
        {
        }

        protected override Boolean Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            return base.Finish();
        }
        protected override Boolean Start()
        {
            LEDs.Preconcentrating = true;
            Valves.TurnOffAllValves();

            _sv = GetStreamSelectTwoOrTwoDotFive();
       
            // IsSampleInOven is checked here and set below, so the move is not repeated while that
            // flag stays true, even if Start runs again.
            if (Parameters.SequenceItem.SampleVolume > 0 && Method.IsSampleHeated && !Parameters.IsSampleInOven  && Instrument.Communication.Is7650Communicating)
            {
                SetStatus("Moving Sample to Oven");
                try
                {
                    // If the move returns false, nothing is marked and Start still falls through
                    // to base.Start. The step then runs with no preheat wait.
                    if (Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName))
                    {
                        Parameters.IsSampleInOven = true;
                        Instrument.Instrument7650.MixingOven.Start(Method.MixingOvenPercentage);

                        if (!_PreheatStartTime.HasValue)
                            _PreheatStartTime = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends Start before base.Start is called: the error is recorded
                    // and false is returned.
                    SetError(ex.Message, true);
                    return false;
                }
            }

            return base.Start();

        }
        protected override void Tick()
        {
            // Valve positioning comes first. Until it succeeds, nothing else in the tick runs,
            // including the setpoints and the pressure check.
            if (!SetValvesAndGetSuccess(_sv, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            // Setpoints are rewritten on every tick, so the method values are re-applied each
            // time.
            Set7200ZoneSetpoints();
            Set7650ZoneSetpoints(Method);
            SetRotaryAutoSamplerMethodSetpoints(Method);

            // Every regulator here uses the band from setpoint - 3 to setpoint - 1 described in
            // the base class.
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3, -1);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3, -1);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3, -1);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3, -1);
            // Checked on every tick once the valves are set. A reading above 26 psia throws out of
            // Tick: for example, 26.1 throws, while exactly 26 does not.
            if (PressureSensors.System.Value > 26)
                throw new Exception(String.Format("System Pressure is above {0} psia", 26));

            if (IsEvacuatingReservoir(false))
                return;

            // The 7200 zones are checked in a fixed order and the first one still heating sets the
            // status. A later zone's status therefore shows only after every earlier zone is done.
            if (Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.GetStatus("M1 Bulkhead"));
                return;
            }
            else if (Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.GetStatus("M2 Bulkhead"));
                return;
            }
            else if (Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.GetStatus("Back Rotary"));
                return;
            }
            else if (Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.GetStatus("Front Rotary"));
                return;
            }
            else if (Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.IsHeating(-10))
            {
                SetStatus(Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.GetStatus("GC Transfer Line"));
                return;
            }


            if (GetIs7650Sample())
            {
                if (Method.IsSampleHeated && _PreheatStartTime.HasValue)
                {
                    // Waits out OvenPreheatDuration from the moment the sample reached the oven.
                    // With 5 minutes configured and 3.2 elapsed, status reports progress from 3.2
                    // toward 5 and the tick ends here.
                    if (DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes < Method.OvenPreheatDuration)
                    {
                        SetStatusByMinutes("Preheating Sample", DateTime.Now.Subtract(_PreheatStartTime.Value).TotalMinutes, Method.OvenPreheatDuration);
                        return;
                    }
                }

                // Each optional 7650 zone is waited on only when its method flag is set, and again
                // only the first pending zone is reported.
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
            else
            {
                // Non-7650 samples wait only on the 7200 sample transfer line.
                // Set7200ZoneSetpoints sets that zone's setpoint only when the sample volume is
                // above zero and inlet one is not a 7650 inlet.
                if (Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.IsHeating(-10))
                {
                    SetStatus("Waiting for Sample Transfer Line");
                    return;
                }

            }
            // Reached only when, in the same tick, the valves are set, pressure is within the
            // limit, no reservoir evacuation is pending and every waited zone is at temperature.
            StopTimer();

        }

        /// <summary>
        /// Both rotary blocks share RotaryValveBlockTemperature, and the bulkheads take their
        /// separate trapping temperatures.
        /// </summary>
        private void Set7200ZoneSetpoints()
        {
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(Method.GCTransferLineTemperature);

            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);

            if (SequenceItem.SampleVolume > 0)
            {
                if (SequenceItem.Inlet == InletPositionTypes.One && Configuration.InletOneValue != InletTypes.E7650)
                    Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature, 192);
            }
        }
    }
}
