/*
 * Runs the idle step of the idle-setpoints process. Start publishes step and status events, clears
 * a flow controller and then defers to the base Start. Tick switches off valves, LEDs and cryo,
 * applies idle temperature setpoints to the 7200 zones, applies them to the 7650 if it is
 * communicating, passes the idle temperatures to the rotary autosamplers, and finally calls
 * StopTimer. The constructor sizes the flow controller from the configured reservoir volume on a
 * CtsC2 7200, and from the 3600 volume type otherwise.
 */
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Modules.FlowControl;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.IdleSetpoints.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.IdleSetpoints.Process.Steps
{
    internal sealed class S01_IdleSetpoints : IdleSetpointsStepBase
    {
        /// <summary>
        /// Sized once in the constructor and cleared on every Start.
        /// </summary>
        private readonly FlowController _FlowController;

        public S01_IdleSetpoints(CoreBase core, IdleParameters parameters)
            : base(core, parameters, "IdleSetpoints")
        {
            // A CtsC2 7200 uses the configured reservoir volume in mL; any other 7200 uses the
            // 3600 volume type's true volume.
            if (Parameters.Configuration.E7200Value.Is7200CtsC2())
                _FlowController = new FlowController(EventAggregator,Parameters.Configuration.ReservoirVolumeType.GetTrueVolumeML());
            else
                _FlowController =new FlowController(EventAggregator,VolumeTypes._3600.GetTrueVolumeML());
        }

        protected override bool Start()
        {
            // Publishes step "0" and an M3 status labelled "Start" before the base Start runs.
            EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("0"));
            EventAggregator?.GetEvent<M3ChangedEvent>().Publish(new M3ChangedEventArgs(0, "Start", null));
            // Clearing here keeps state from a previous run out of the new one.
            _FlowController.Clear();
            return base.Start();
        }

        protected override void Tick()
        {
            SetStatus("Idling");
            // Outputs are switched off first: the GC, LEDs, valves, the proportional valve DAC and
            // HC. Idle setpoints are applied only after that.
            Instrument.GCReady.StopGC();
            LEDs.Preconcentrating = false;
            LEDs.Pressurizing = false;
            Valves.TurnOffAllValves();
            Valves.ProportionalValveDAC = 0;
            Instrument.Instrument7200.SetHC(0);

            // Cryo is turned off and CryoTrap3 is zeroed for every 7200 variant, before the CtsC2
            // branch below sets it again.
            Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(0);

            //Setpoints
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Temperatures.IdleTrap1,127);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Temperatures.IdleTrap2,127);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.DisableSetpointAlias();
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Temperatures.IdleBackRotary,127);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Temperatures.IdleFrontRotary,127);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(Temperatures.IdleGCTransferLine,192);
            Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Temperatures.IdleSampleTransferLine,192);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Temperatures.IdleM1BulkHead,127);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Temperatures.IdleM2BulkHead,127);

            // On a CtsC2 7200 the C2 fan is turned off. C2Trap receives the IdleTrap3 temperature
            // with a heater maximum of 255, while CryoTrap3 has its heater maximum and setpoint
            // held at zero.
            if (Parameters.Configuration.E7200Value.Is7200CtsC2())
            {
                Valves.C2Fan = false;

                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
                Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(Temperatures.IdleTrap3);

                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(0);
            }

            //7650
            if (Instrument.Communication.Is7650Communicating)
            {
                Instrument.Instrument7650.Valves.TurnOffAllValves();
                // Axis run currents come from the configuration rather than fixed values.
                Instrument.Instrument7650.RobotCommands.SetXAxisRunCurrent(Configuration.RunCurrentX);
                Instrument.Instrument7650.RobotCommands.SetYAxisRunCurrent(Configuration.RunCurrentY);

                Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(Temperatures.IdleGripper,255);
                Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(Temperatures.IdleTransferLine,255);
                Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Temperatures.IdleOven,127);
                Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(Temperatures.IdleTransferLineTo7200,255);
                Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetSetpoint(Temperatures.IdleLoopBlock,127);
                Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(Temperatures.IdleLineToJunction,127);

                Instrument.Instrument7650.GCReady.StopGC();
            }

            //Rotary Autosamplers
            RotaryAutoSamplers.SetRotaryAutoSamplerIdleSetpoints(Temperatures);

            // The stream is moved to its exhaust, channel 15, only when a 7032D is present and
            // answering.
            if (RotaryAutoSamplers.Has7032D && RotaryAutoSamplers.Instrument7032D.IsCommunicating)
            {
                Instrument.RotaryAutoSamplers.Instrument7032D.SetStreamPositionAndGetSuccess(Belrador.Instruments.AutoSamplers.Rotary.Enums.E7032Positions.OneFifteen,true);
            }

            // Called after every command above has been issued.
            StopTimer();
        }
    }
}
