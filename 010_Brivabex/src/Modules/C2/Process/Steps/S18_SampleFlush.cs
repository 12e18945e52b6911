namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Models;
    using Belrador.Instruments.AutoSamplers.E7650.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using System;

    /// <summary>
    /// Pre-flush step that fills the sample transfer line from the stream select position, and can
    /// move an autosampler sample to the oven.
    /// </summary>
    internal sealed class S18_SampleFlush : C2StepBase
    {
        public S18_SampleFlush(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "18")
        {
            // Becomes true only after a successful MoveToOven, and it switches Tick from timed
            // flushing to oven heating.
            IsSampleInOven = false;
        }

        public Boolean IsSampleInOven { get; private set; }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override bool Start()
        {
            Boolean success = base.Start();
            // A sample volume of zero means a dry run, so no autosampler move is made, and Tick
            // stops the timer on its first pass.
            if (SequenceItem.SampleVolume == 0)
            {
                //  this is a dry run.  Do not actually run step.
                return success;
            }

            //  move to the oven if the stream select has been enabled.  
            if (!Method.IsASPreFlushEnabled)
            {
                // With pre-flush disabled nothing is moved, and Tick stops on its first pass.
                return success;
            }
            else if (SequenceItem.Tray == TrayTypes.T)
            {
                // A T tray sample goes to its sample position, heated or not according to the
                // method.
                return GotoSamplePosition(Method.IsSampleHeated);
            }
            else if (SequenceItem.Tray == TrayTypes.A || SequenceItem.Tray == TrayTypes.B)
            {
                // A and B tray samples move to the oven only when the method heats the sample,
                // otherwise the step starts without moving.
                if (Method.IsSampleHeated)
                    return MoveToOven();
            }

            // This calls base.Start a second time, the first call having been made at the top of
            // the method.
            return base.Start();
        }
        protected override void Tick()
        {
         
            //  get the stream select position, idle and return if there is no actual sample.
            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
            }       //  there is no stream select so ignore it.
            else if (!Method.IsASPreFlushEnabled)
            {
                StopTimer();
            }       //  there is a stream select, do the pre-flush.      
            else
            {
                if (!SetValvesAndGetSuccess(GetStreamSelectPosition(), TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;

                //  setup the traps.
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);

                Valves.MasterCryoValve = true;

                //  fill the sample transfer line and evacuate through the pump or loop
                if (!IsSampleInOven)
                {
                    // SamplePreflushDuration is compared in seconds, not minutes.
                    if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
                    {
                        Valves.CtsEvacControlValve = true;

                        SetStatus("Flushing with Sample");
                        return;
                    }
                    else
                    {
                        Valves.CtsEvacControlValve = false;
                    }
                }
                else
                {
                    if (Method.IsSampleHeated)
                    {
                        // Once the sample is in the oven, there is no timed flush; the oven
                        // setpoint is sent and the step ends on the same tick.
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Method.OvenTemperature,200);
                    }
                }
                StopTimer();
            }
        }

        private Boolean MoveToOven()
        {
            //  move sample to the sample stream select position, start a gc, turn on all the controllers
            if (Configuration.InletOneValue == InletTypes.E7650)
            {
                // The robot is moved only for a heated sample on an E7650 inlet that is
                // communicating, and it returns true in every other case.
                if (Method.IsSampleHeated && Instrument.Communication.Is7650Communicating)
                {
                    SetStatus("Moving Sample to Oven");
                    //  move to the over
                    try
                    {
                        Instrument.Instrument7650.RobotCommands.MoveToOven(SequenceItem.PositionName);
                        IsSampleInOven = true;
                    }
                    catch (Exception e)
                    {
                        // A robot failure sets an error with the exception message and fails the
                        // start.
                        SetError(e.Message, true);
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
