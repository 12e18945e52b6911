/*
 * Post-injection delay step. Tick holds idle temperature setpoints and the Position2/M1M2/Inline
 * valves, then waits until PostInjectDelayDuration minutes have passed since
 * SequenceItem.InjectTime, which S18 stamps. With a focuser bake configured, it then waits the
 * focuser bake delay and runs the focuser bake, both measured from that same InjectTime. Finish
 * closes the 7650 loop valve, sets transfer-line setpoints and leaves the valves either all off or
 * in the focuser-bake state.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S21_Delay : MptStepBase
    {
        public S21_Delay(Brivabex.Models.Core.Base.CoreBase core, MptParameters parameters) : base(core, parameters, "21")
        {
            // The timeout is the delay plus ten minutes, extended in Tick by the focuser bake
            // phases when enabled. There is no floor here. For example, a 15
            // minute delay gives 25.
            TimeOutMinutes = Method.PostInjectDelayDuration + 10.0;
        }

        /// <summary>
        /// Both start at 0; while FocuserBakeOutDuration is 0, the focuser bake phases and the
        /// timeout extension are skipped.
        /// </summary>
        public double FocuserBakeOutDelayDuration { get; set; }
        public double FocuserBakeOutDuration { get; set; }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            if (Instrument.Instrument7650.IsCommunicating)
                Instrument.Instrument7650.Valves.LoopValve = false;

            SetStatus("Finished");

            Valves.TurnOffAllValves();
            SetTransferLineSetpoints();

            // In the cryo-free setup the CryoTrap2 heater cap is zeroed at the end, whatever the
            // threshold check in Tick left it at.
            if (Method.IsDowCryoFree)
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

            // This branch checks only IsFocuserBakeOutEnabled and not the duration, so with a zero
            // FocuserBakeOutDuration the inject gas and GC split valves are still opened here.
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.ResIsoValve = false;
                Valves.PumpIsoValve = false;
                Valves.InjectGas = true;
                Valves.TurnOffValves(UnicardTypes.Five);
                Valves.GCSplitValve = true;
                Valves.EvacReservoir = false;
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            return base.Finish();
        }

        protected override void Tick()
        {
            // For example, delay 15, focuser delay 2 and bake 10 give a timeout of 15 + 2 + 10 +
            // 10 = 37 minutes.
            if (IsFocuserBakeForLastRunEnabled())
                TimeOutMinutes = Method.PostInjectDelayDuration + FocuserBakeOutDelayDuration + FocuserBakeOutDuration + 10.0;

            Valves.MasterCryoValve = false;

            if (!SetValvesAndGetSuccess(
                  Belrador.IMS.Enums.EightPortValvePositions.Position2,
                  TrapValvePositions.M1M2,
                  LoopValvePositions.Inline))
                return;

            SetIdleTemperatureSetpoints();

            // With focuser bake enabled the GC split valve is left as it is; otherwise it follows
            // the method's post-injection flag.
            if (!Method.IsFocuserBakeOutEnabled)
            {
                Valves.GCSplitValve = Method.IsPostInjectionDelayGCSplitValveEnabled;
            }

            if (Method.IsDowCryoFree)
            {
                // The threshold uses Trap2's reading. With a Trap1 trapping temperature of -50,
                // the CryoTrap2 heater cap is 0 once Trap2 reads -45 or warmer, and 255 below
                // that.
                if ((Method.Trap1TrappingTemperature + 5) <= Instrument.Instrument7200.TemperatureZones.Trap2.Value)
                {
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                }
                else
                {
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
            }

            // Without an InjectTime there is nothing to measure the delay from, so the timer is
            // stopped at once.
            if (!Parameters.SequenceItem.InjectTime.HasValue)
            {
                StopTimer();
                return;
            }

            IsEvacuatingReservoir(false);

            DateTime InjectTime = DateTime.Now;
            // The delay counts from injection, not from this step's start, so time already spent
            // since injection is included; with a 15 minute delay and 12 minutes gone, only 3
            // remain.
            if (InjectTime.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes < Method.PostInjectDelayDuration)
            {
                SetStatusByMinutes("Post Injection Delay", DateTime.Now.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes, Method.PostInjectDelayDuration);
                return;
            }

            // Both focuser phases use cumulative minutes since injection. With delay 15, focuser
            // delay 2 and bake 10, minutes 15 to 17 are the bake delay and 17 to 27 the bake,
            // after which the focuser bake valves go off.
            if (IsFocuserBakeForLastRunEnabled())
            {
                InjectTime = DateTime.Now;
                double TotalMinutes = InjectTime.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes;

                if(WaitFocuserBakeDelay(TotalMinutes))
                    return;

                if (FocuserBake(TotalMinutes))
                    return;

                Valves.SetFocuserBake(false);
            }

            StopTimer();
        }

        /// <summary>
        /// Keeps the focuser bake valves on while the total stays below delay plus focuser delay
        /// plus bake; on reaching it, switches them off and returns false.
        /// </summary>
        private bool FocuserBake(double totalminutes)
        {
            double DelayPlusBakeDuration = Method.PostInjectDelayDuration + FocuserBakeOutDelayDuration + FocuserBakeOutDuration;
            if (DelayPlusBakeDuration > totalminutes)
            {
                Valves.SetFocuserBake(true);
                SetStatusByMinutes("Focuser Bake", totalminutes, DelayPlusBakeDuration);
                return true;
            }
            Valves.SetFocuserBake(false);
            return false;
        }

        private bool IsFocuserBakeForLastRunEnabled()
        {
            if (Method.IsFocuserBakeOutEnabled && FocuserBakeOutDuration > 0)
                return true;
            else
                return false;
        }

        private void SetIdleTemperatureSetpoints()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(TemperaturesModel.IdleTrap1);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(TemperaturesModel.IdleTrap2);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM1BulkHead);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM2BulkHead);

            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(TemperaturesModel.IdleBackRotary);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(TemperaturesModel.IdleFrontRotary);
            Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleSampleTransferLine);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleGCTransferLine);
        }

        private void SetTransferLineSetpoints()
        {
            // For a 7650 sample, each zone gets its method setpoint only when its wait flag is
            // set. The oven heater cap is 127 for Standard and Mixing ovens and 0 for any other
            // type. For other samples, only the 7200 sample transfer line is set.
            if (GetIs7650Sample())
            {
                if (Method.IsWaitForOvenEnabled)
                {
                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Method.OvenTemperature);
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
                Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(Method.SampleTransferLineTemperature);
            }
        }

        /// <summary>
        /// Returns true while the cumulative minutes since injection are below the post-inject
        /// delay plus the focuser bake delay, and shows that window in the status.
        /// </summary>
        private bool WaitFocuserBakeDelay(double totalminutes)
        {
            double DelayPlusBakeDuration = Method.PostInjectDelayDuration + FocuserBakeOutDelayDuration;
            if (DelayPlusBakeDuration > totalminutes)
            {
                SetStatusByMinutes("Focuser Bake Delay", totalminutes, DelayPlusBakeDuration);
                return true;
            }
            return false;
        }
    }
}
