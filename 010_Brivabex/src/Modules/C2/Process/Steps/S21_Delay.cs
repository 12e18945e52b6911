/*
 * Waits out the post-injection delay, holding the traps and column at the method's trapping
 * temperatures until PostInjectDelayDuration minutes after the sample's InjectTime. During the
 * delay it backflushes M1 and M2 while either trap reads above 100. Each Tick re-applies these
 * settings. Finish then closes the 7650 loop valve when that instrument communicates, closes all
 * valves, turns off the fans, and applies the transfer line and idle setpoints.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Models;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;
    using System;


    internal sealed class S21_Delay : C2StepBase
    {
        public S21_Delay(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "21")
        {
            // The timeout is five minutes past the delay with a floor of five, though the delay
            // itself is counted from InjectTime and not from this step's start.
            TimeOutMinutes = Method.PostInjectDelayDuration + 5;
            if (TimeOutMinutes < 5) TimeOutMinutes = 5;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            if (Instrument.Instrument7650.IsCommunicating)
                Instrument.Instrument7650.Valves.LoopValve = false;

            Valves.TurnOffAllValves();

            TurnOffAllFans();
            // Order matters here. SetIdleTemperatureSetpoints runs second, so for a non-7650
            // sample the 7200 sample transfer line ends at its idle value rather than the method
            // value set just before.
            SetTransferLineSetpoints();
            SetIdleTemperatureSetpoints();
            
            return base.Finish();
        }

        protected override void Tick()
        {
            //  the 2 position valve is to the M1M2 Position
            //  the 8 Port is to position 10
            //  the Trap Select is in the MctsTrapPosition

            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            // Without an inject time there is nothing to count the delay from, so the step ends on
            // this tick. S17A_Inject fills InjectTime with the current time when it is missing.
            if (!Parameters.SequenceItem.InjectTime.HasValue)
            {
                StopTimer();

                return;
            }
   
            // The GC split valve is only ever opened here; when the extended option is off, its
            // state is not changed until Finish closes all valves.
            if (Method.IsExtendedGCSplitValveEnabled)
                Valves.GCSplitValve = true;

            IsEvacuatingReservoir(true);

            //  these temperatures are setup in the Waiting and Serial C2 Steps
            ControlHeater1(Method.Trap1TrappingTemperature);
            ControlHeater2(Method.Trap2TrappingTemperature);
            ControlC2Trap(Method.C2TrappingTemperature);
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            // leave the fans on for the post inject delay.
            if (DateTime.Now.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes < Method.PostInjectDelayDuration)
            {
                // The enclosing check counts the delay from InjectTime, not from this step's
                // start. With an 8 minute delay and a step that begins 5 minutes after injection,
                // the delay branch runs for about 3 more minutes. Within that branch the backflush
                // valves are re-evaluated each tick: they are open while trap 1 or trap 2 reads
                // above 100 and closed once both read 100 or less.
                if (Instrument.Instrument7200.TemperatureZones.Trap1.Value > 100 || Instrument.Instrument7200.TemperatureZones.Trap2.Value > 100)
                    StartM1BakeOut();
                else
                    StopM1BakeOut();

                SetStatusByMinutes("Post Injection Delay", DateTime.Now.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes, Method.PostInjectDelayDuration);
            }
            else
            {
                // This branch is reached on the first tick if the delay has already passed by the
                // time this step starts.
                TurnOffAllFans();
                StopTimer();
            }
        }

        /// <summary>
        /// Sends the idle values from the temperatures model to nine 7200 zones; heater limits are
        /// not changed here.
        /// </summary>
        private void SetIdleTemperatureSetpoints()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(TemperaturesModel.IdleTrap1);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(TemperaturesModel.IdleTrap2);
            Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(TemperaturesModel.IdleTrap3);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM1BulkHead);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM2BulkHead);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(TemperaturesModel.IdleBackRotary);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(TemperaturesModel.IdleFrontRotary);
            Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleSampleTransferLine);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleGCTransferLine);
        }

        /// <summary>
        /// For a 7650 sample, each 7650 zone whose wait flag is enabled in the method gets its
        /// method setpoint, and zones with the flag off are not touched. Otherwise only the 7200
        /// sample transfer line is set.
        /// </summary>
        private void SetTransferLineSetpoints()
        {
            if (GetIs7650Sample())
            {
                if (Method.IsWaitForOvenEnabled) 
                {

                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Method.OvenTemperature);
                    // The standard and mixing ovens get heater max 127, and every other oven type
                    // gets 0.
                    if (Parameters.Configuration.OvenType == Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Standard)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(127);
                    else if (Parameters.Configuration.OvenType == Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Mixing)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(127);
                    else
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(0);
                }

                if (Method.IsWaitForTransferLineEnabled)
                    Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(Method.TransferLineTemperature);

                if (Method.IsWaitForGripperEnabled)
                    Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(Method.GripperTemperature);

                if (Method.IsWaitForTransferLineTo7200Enabled)
                    Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(Method.TransferLineTo7200Temperature);

                if (Method.IsWaitJunctionBlockEnabled)
                    Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(Method.JunctionBlockTemperature);
            }
            else
            {
                // non 7650 configurations
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature);
            }
        }

        /// <summary>
        /// Unlike in S20A_BakeOut, this backflush leaves the pump isolation valve alone, and
        /// StopM1BakeOut closes only the three valves opened here.
        /// </summary>
        private void StartM1BakeOut()
        {
            // backflush M2 and M1. 
            Valves.M1BakeOut = true;
            Valves.M1DesorbIn = true;      
            Valves.M2DesorbIn = true;
        }

        private void StopM1BakeOut()
        {
            // don't backflush M2 and M1.
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;
        }
    }
}
