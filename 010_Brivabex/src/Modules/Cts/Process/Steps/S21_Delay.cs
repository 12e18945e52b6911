/*
 * Holds the CTS after injection for PostInjectDelayDuration minutes, measured from the sequence
 * item's InjectTime, then returns the hardware to idle. Each Tick sets the valve path, keeps both
 * traps at their trapping temperatures and opens the M1 bake-out valves while either trap reads
 * above 100. Once the delay has passed, Tick sets both cryo trap heater limits to zero and stops
 * the timer. Finish closes the 7650 loop valve and all valves, then sends transfer-line and idle
 * setpoints.
 */
using Belrador.IMS;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S21_Delay : CtsStepBase
    {
        #region Constructor

        public S21_Delay(CoreBase core, CtsParameters parameters)
      : base(core, parameters, "21")
        {
            // The timeout is five minutes over the delay and never below five: a delay of 2 gives
            // 7, and a delay of -4 gives 1, which becomes 5.
            TimeOutMinutes = Method.PostInjectDelayDuration + 5;
            if (TimeOutMinutes < 5)
                TimeOutMinutes = 5;
        }


        #endregion



        #region Method Overrides

        protected override bool Finish()
        {
            RecordEndOfStepData();

            // The cast is used to check IsCommunicating before touching the 7650 loop valve.
            if (((MultiUnicardController)Instrument.Instrument7650).IsCommunicating)
                Instrument.Instrument7650.Valves.LoopValve = false;

            // There is no GCSplitOption branch here; TurnOffAllValves is called in every case.
            this.Valves.TurnOffAllValves();

            // The transfer-line setpoints are sent before the idle ones, so for the 7200
            // SampleTransferLine the idle value is the last setpoint sent.
            SetTransferLineSetpoints();

            SetIdleTemperatureSetpoints();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(
             EightPortValvePositions.Port10,
             TrapValvePositions.M1M2,
             LoopValvePositions.Inline))
                return;

            // Without an InjectTime there is no delay to measure, so the step ends as soon as the
            // valves are in place.
            if (!Parameters.SequenceItem.InjectTime.HasValue)
            {
                StopTimer();
                return;
            }

            if (this.Method.IsExtendedGCSplitValveEnabled)
                Valves.GCSplitValve = true;

            IsEvacuatingReservoir(true);

            ControlHeater1(
                Method.Trap1TrappingTemperature,
                25, 3, -1);


            ControlHeater2(
                Method.Trap2TrappingTemperature,
                25, 3, -1);


            // Example: with PostInjectDelayDuration 4, a tick 3.2 minutes after injection keeps
            // delaying, and a tick at 4.0 takes the else branch and stops.
            DateTime now = DateTime.Now;
            if (now.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes < Method.PostInjectDelayDuration)
            {
                // Trap readings are taken through IComponentValue<double>. The test runs on every
                // tick, so the bake-out valves open or close as either trap crosses 100.
                if (((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.Trap1).Value > 100 ||
                    ((IComponentValue<double>)Instrument.Instrument7200.TemperatureZones.Trap2).Value > 100)
                    StartM1BakeOut();
                else
                    StopM1BakeOut();

                // DateTime.Now is read again here, so the minutes shown can be slightly later than
                // the value tested above.
                SetStatusByMinutes(
                "Post Injection Delay",
                DateTime.Now.Subtract(Parameters.SequenceItem.InjectTime.Value).TotalMinutes,
               Method.PostInjectDelayDuration);
            }
            else
            {
                Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax((byte)0);
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax((byte)0);

                StopTimer();
            }
        }

        #endregion

        #region Private Methods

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
            // For a 7650 sample, each 7650 zone gets its method setpoint only when its wait flag
            // is set. Otherwise only the 7200 SampleTransferLine gets a setpoint.
            if (GetIs7650Sample())
            {
                if (Method.IsWaitForOvenEnabled)
                {
                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Method.OvenTemperature);

                    // The standard and mixing ovens are both limited to 127; any other oven type
                    // gets 0, so its heater stays off.
                    if (Parameters.Configuration.OvenType == OvenTypes.Standard)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax((byte)127);
                    else if (Parameters.Configuration.OvenType == OvenTypes.Mixing)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax((byte)127);
                    else
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax((byte)0);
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
        /// These local versions set only the three bake-out valves and leave CtsEvacControlValve
        /// alone.
        /// </summary>
        private void StartM1BakeOut()
        {
            Valves.M1BakeOut = true;
            Valves.M1DesorbIn = true;
            Valves.M2DesorbIn = true;
        }

        private void StopM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;
        }

        #endregion
    }
}
