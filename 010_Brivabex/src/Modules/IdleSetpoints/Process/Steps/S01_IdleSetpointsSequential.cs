using System;

using Belrador.Common.Data.E7200.Models;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Modules.FlowControl;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.IdleSetpoints.Process.Parameters;

namespace Brivabex.Modules.IdleSetpoints.Process.Steps; 
/// <summary>
/// Idle step that shuts off valves, indicator lights and cryo, then raises heated zones one per
/// tick in a fixed order, stopping only once every checked zone is at or above its idle
/// temperature.
/// </summary>
internal sealed class S01_IdleSetpointsSequential : IdleSetpointsStepBase
{
    #region FIELDS

    /// <summary> Flow Controller Object </summary>
    private readonly FlowController _FlowController;

    #endregion

    #region CONSTRUCTORS

    public S01_IdleSetpointsSequential(CoreBase core, IdleParameters parameters) : base(core, parameters, "IdleSetpoints")
    {
        // Only a C2 build sizes the flow controller from the configured reservoir; every other
        // build uses the 3600 volume type's true volume in mL.
        _FlowController = this.Parameters.Configuration.E7200Value.Is7200CtsC2() ? new FlowController(EventAggregator, this.Parameters.Configuration.ReservoirVolumeType.GetTrueVolumeML()) : new FlowController(EventAggregator, VolumeTypes._3600.GetTrueVolumeML());            
    } // END CONSTRUCTORS

    #endregion

    /// <summary>
    /// Zeroes the display timer and the M3 flow reading and clears the flow controller before the
    /// base start runs, so the step begins with no flow state left over.
    /// </summary>
    protected override bool Start()
    {
        // Reset display timer
        EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("0")); 
        // Send event to zero flow
        EventAggregator?.GetEvent<M3ChangedEvent>().Publish(new M3ChangedEventArgs(0, "Start", null));

        _FlowController.Clear();

        var result = base.Start();

        return result;
    }

    /// <summary>
    /// Each tick repeats all the shutdown commands, then sets at most one zone setpoint and
    /// returns. A zone is checked again only after every zone ahead of it reads at or above idle,
    /// so warming is strictly sequential.
    /// </summary>
    protected override void Tick()
    {
        // Any exception from instrument calls is reported as a step error rather than thrown out
        // of the tick, and the timer is left running.
        try
        {
            // Set the status
            SetStatus("Idling");

            // Turn off the GC Ready LEDs
            this.Instrument.GCReady.StopGC();

            // Turn off indicator LED's
            this.LEDs.Preconcentrating = false;
            this.LEDs.Pressurizing = false;

            // Turn off all Valves in software and DB
            this.Valves.TurnOffAllValves();

            // Default the proportional valve setting to 0 mV
            this.Valves.ProportionalValveDAC = 0;

            // Set the HC status to Idle
            this.Instrument.Instrument7200.SetHC(0);

            // Initiate shutdown of the Cryo heaters
            this.Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();

            // Ensure Trap 3 set to 0
            this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(0);

            // Bring the temperatures back to idle, heaters first
            // 1. Turn on the Trap 1
            if (this.Instrument.Instrument7200.TemperatureZones.Trap1.Value < this.Temperatures.IdleTrap1)
            {
                // A zone counts as reached when its reading is at or above idle; only a reading
                // strictly below idle sends the setpoint again and ends this tick.
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Temperatures.IdleTrap1, 127);
                return;
            }
            // 2. Turn on the Trap 2
            if (this.Instrument.Instrument7200.TemperatureZones.Trap2.Value < this.Temperatures.IdleTrap2)
            {
                this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Temperatures.IdleTrap2, 127);
                // Trap 2 alone drops its setpoint alias after the setpoint is sent.
                this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.DisableSetpointAlias();
                return;
            }
            // 3. Turn on the Back Rotary
            if (this.Instrument.Instrument7200.TemperatureZones.BackRotary.Value < this.Temperatures.IdleBackRotary)
            {
                this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.Temperatures.IdleBackRotary, 127);
                return;
            }
            // 4. Turn on the Front Rotary
            if (this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Value < this.Temperatures.IdleFrontRotary)
            {
                this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.Temperatures.IdleFrontRotary, 127);
                return;
            }
            // 5. Turn on the GC Transfer Line
             if (this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Value < this.Temperatures.IdleGCTransferLine)
            {
                // Both 7200 transfer lines get a heater max of 192, while the traps, rotaries and
                // bulkheads get 127.
                this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(this.Temperatures.IdleGCTransferLine, 192);
                return;
            }
            // 6. Turn on the Sample Transfer Line
             if (this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Value < this.Temperatures.IdleSampleTransferLine)
            {
                this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.Temperatures.IdleSampleTransferLine, 192);
                return;
            }
            // 7. Turn on the M1 Bulkhead
             if (this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value < this.Temperatures.IdleM1BulkHead)
             {
                this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Temperatures.IdleM1BulkHead, 127);
                return;
             }
             // 8. Turn on the M2 Bulkhead
             if (this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value < this.Temperatures.IdleM2BulkHead)
             {
                this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Temperatures.IdleM2BulkHead, 127);
                return;
             }
             // 9. For the C2 only
             if (this.Parameters.Configuration.E7200Value.Is7200CtsC2())
             {
                 // Turn off the fan
                this.Valves.C2Fan = false;
                // The C2 trap's idle target is IdleTrap3. The fan is switched off on every C2
                // tick, before this check.
                if (this.Instrument.Instrument7200.TemperatureZones.C2Trap.Value < this.Temperatures.IdleTrap3)
                {
                     // Set the heater max and setpoint
                     this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
                     // No heater max is passed here because SetHeaterMax(255) has just set it.
                     this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(this.Temperatures.IdleTrap3);
                     return;
                }
                // 10. Initiate cooldown of the CTS trap.
                if (this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value < 0)
                {
                    // Set the cryo max and setpoint to 0
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
                    // This check stays true while the cryo trap reads below 0, so a C2 build stops
                    // at this branch every tick and goes no further until the reading reaches 0.
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(0);
                    return;
                }
            }
            //Update Robot Run current
            if (this.Instrument.Communication.Is7650Communicating)
            {
                // Turn off all valves
                this.Instrument.Instrument7650.Valves.TurnOffAllValves();
                // Reset current to run levels
                this.Instrument.Instrument7650.RobotCommands.SetXAxisRunCurrent(this.Configuration.RunCurrentX);
                // Run currents are sent again on every tick that reaches this block, whether or
                // not a zone still needs heating.
                this.Instrument.Instrument7650.RobotCommands.SetYAxisRunCurrent(this.Configuration.RunCurrentY);
                // Heater Zones
                // Turn on the Gripper
                if (this.Instrument.Instrument7650.TemperatureZones.Gripper.Value < this.Temperatures.IdleGripper)
                {
                    // On the 7650 the gripper, transfer line and line to 7200 take heater max 255,
                    // and the oven, loop block and junction take 127.
                    this.Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(this.Temperatures.IdleGripper, 255);
                    return;

                }
                // Turn on the Transfer Line
                if (this.Instrument.Instrument7650.TemperatureZones.TransferLine.Value < this.Temperatures.IdleTransferLine)
                {
                    this.Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTransferLine, 255);
                    return;

                }
                // Turn on the Oven
                if (this.Instrument.Instrument7650.TemperatureZones.Oven.Value < this.Temperatures.IdleOven)
                {
                    this.Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(this.Temperatures.IdleOven, 127);
                    return;

                }
                // Turn on the TransLine to 7200
                if (this.Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Value < this.Temperatures.IdleTransferLineTo7200)
                {
                    this.Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(this.Temperatures.IdleTransferLineTo7200, 255);
                    return;
                }
                // Turn on the Loop Block
                if (this.Instrument.Instrument7650.TemperatureZones.Loop.Value < this.Temperatures.IdleLoopBlock)
                {
                    this.Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetSetpoint(this.Temperatures.IdleLoopBlock, 127);
                    return;

                }
                // Turn on the Line to Jnct
                if (this.Instrument.Instrument7650.TemperatureZones.Junction.Value < this.Temperatures.IdleLineToJunction)
                {
                    this.Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(this.Temperatures.IdleLineToJunction, 127);
                    return;
                }

                // The 7650 GC-ready signal is stopped only after all six of its zones have reached
                // idle.
                this.Instrument.Instrument7650.GCReady.StopGC();
            }
            // Check for 7032s
            if (!this.Instrument.RotaryAutoSamplers.Has7032 && this.Instrument.RotaryAutoSamplers.Inlet1.IsCommunicating)
            {
                // Heaters Zones
                // Turn on the Rotary (Rotary Manifold)
                var tz = this.Instrument.RotaryAutoSamplers.Inlet1.TemperatureZones;
                // Inlet 1 is handled here only when no 7032 is fitted; with a 7032 fitted, that
                // unit uses the same Tower 1 idle targets further down.
                if (tz.RotaryValve.Value < this.Temperatures.IdleTower1Rotary)
                {
                    // Every rotary sampler zone, on any inlet or model, uses a heater max of 180.
                    tz.RotaryValve.Controller.SetSetpoint(this.Temperatures.IdleTower1Rotary, 180);
                    return;
                }
                // Turn on the Transfer Line
                if (tz.TransferLine.Value < this.Temperatures.IdleTower1TransferLine)
                {
                    tz.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTower1TransferLine, 180);
                    return;
                }
                // Turn OFF the Sample Tower ring
                tz.Sample.Controller.TurnOffHeater();
            }
            // Check for 7032 Inlet 2
            if (this.Instrument.RotaryAutoSamplers.Inlet2.IsCommunicating)
            {
                // Heaters Zones
                // Turn on the Rotary (Rotary Manifold)
                var tz = this.Instrument.RotaryAutoSamplers.Inlet2.TemperatureZones;
                // Inlets 2 and 3 have no Has7032 guard, so they are handled whenever they
                // communicate.
                if (tz.RotaryValve.Value < this.Temperatures.IdleTower2Rotary)
                {
                    tz.RotaryValve.Controller.SetSetpoint(this.Temperatures.IdleTower2Rotary, 180);
                    return;
                }
                // Turn on the Transfer Line
                if (tz.TransferLine.Value < this.Temperatures.IdleTower2TransferLine)
                {
                    tz.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTower2TransferLine, 180);
                    return;
                }
                // Turn OFF the Sample Tower ring
                tz.Sample.Controller.TurnOffHeater();
            }
            // Check for 7032 Inlet 3
            if (this.Instrument.RotaryAutoSamplers.Inlet3.IsCommunicating)
            {
                // Heaters Zones
                // Turn on the Rotary (Rotary Manifold)
                var tz = this.Instrument.RotaryAutoSamplers.Inlet3.TemperatureZones;
                if (tz.RotaryValve.Value < this.Temperatures.IdleTower3Rotary)
                {
                    tz.RotaryValve.Controller.SetSetpoint(this.Temperatures.IdleTower3Rotary, 180);
                    return;
                }
                // Turn on the Transfer Line
                if (tz.TransferLine.Value < this.Temperatures.IdleTower3TransferLine)
                {
                    tz.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTower3TransferLine, 180);
                    return;
                }
                // Turn OFF the Sample Tower ring
                tz.Sample.Controller.TurnOffHeater();
            }

            // Check for 7032
            if (this.Instrument.RotaryAutoSamplers.Has7032 && this.Instrument.RotaryAutoSamplers.Instrument7032.IsCommunicating)
            {
                // Heaters Zones
                // Turn on the Rotary (Rotary Manifold)
                var tz = this.Instrument.RotaryAutoSamplers.Instrument7032.TemperatureZones;
                // Shares the Tower 1 targets with Inlet 1 and with the 7032D.
                if (tz.RotaryValve.Value < this.Temperatures.IdleTower1Rotary)
                {
                    tz.RotaryValve.Controller.SetSetpoint(this.Temperatures.IdleTower1Rotary, 180);
                    return;
                }
                // Turn on the Transfer Line
                if (tz.TransferLine.Value < this.Temperatures.IdleTower1TransferLine)
                {
                    tz.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTower1TransferLine, 180);
                    return;
                }
                // Turn OFF the Sample Tower ring
                tz.Sample.Controller.TurnOffHeater();
            }
            // Check for 7032D
            if (this.Instrument.RotaryAutoSamplers.Has7032D && this.Instrument.RotaryAutoSamplers.Instrument7032D.IsCommunicating)
            {
                // Heaters Zones
                // Turn on the Rotary (Rotary Manifold)
                var tz = this.Instrument.RotaryAutoSamplers.Instrument7032D.TemperatureZones;
                if (tz.RotaryValve.Value < this.Temperatures.IdleTower1Rotary)
                {
                    tz.RotaryValve.Controller.SetSetpoint(this.Temperatures.IdleTower1Rotary, 180);
                    return;
                }
                // Turn on the Transfer Line
                if (tz.TransferLine.Value < this.Temperatures.IdleTower1TransferLine)
                {
                    tz.TransferLine.Controller.SetSetpoint(this.Temperatures.IdleTower1TransferLine, 180);
                    return;
                }
                // Turn OFF the Sample Tower ring
                tz.Sample.Controller.TurnOffHeater();
                // Set 2 position valve to monitor channel
                this.Instrument.RotaryAutoSamplers.Instrument7032D.SetStreamPositionAndGetSuccess(E7032Positions.OneFifteen);
            }
            
            // This point is reached only in a tick where no branch returned, meaning every
            // communicating unit's zones are at idle.
            StopTimer();
        }
        catch (Exception ex)
        {
            SetError(ex.Message);
        }
    }
}
