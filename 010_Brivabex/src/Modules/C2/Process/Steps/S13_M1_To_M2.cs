namespace Brivabex.Modules.C2.Process.Steps
{
    using Belrador.Common.Data.E7200.Enums;
    using Belrador.IMS.Enums;
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;
    using System;

    /// <summary>
    /// Operation to transfer the sample from the first stage to the second stage (m1-m2).
    /// </summary>
    internal sealed class S13_M1_To_M2 : C2StepBase
    {
        /// <summary>
        /// Desorb end volume.
        /// </summary>
        private const double DESORB_STAGE_1_END_VOLUME_CC = 15.0;

        /// <summary>
        /// The current operation of this step.
        /// </summary>
        private CurrentOperation _CurrentOperation;

        /// <summary>
        /// Used to store date time for stabilizing.
        /// </summary>
        private DateTime _DT;

        /// <summary>
        /// Starting dac value.
        /// </summary>
        private byte _StartingPVDAC;

        /// <summary>
        /// The flow rate at which this concentrator will run. In cc/min.
        /// </summary>
        private double _TargetFlowRate;

        /// <summary>
        /// The total volume of sample to flow through the pre-conc trap in cc.
        /// </summary>
        private double _TargetVolume;

        /// <summary>
        /// Initializes a new instance of the <see cref="S13_M1_To_M2" /> class.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="parameters">The parameters.</param>
        public S13_M1_To_M2(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "13")
        {
        }

        /// <summary>
        /// Finishes this step.
        /// </summary>
        /// <returns></returns>
        protected override bool Finish()
        {
            // All valves are turned off on finish, including the desorb path held open during the
            // transfer.
            this.RecordEndOfStepData();
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        /// <summary>
        /// Calls when time out.
        /// </summary>
        protected override void OnTimeOut()
        {
            // Flow is stopped and recorded before finishing, so a timed out transfer still stores
            // its flow data and leaves the valve at zero.
            base.OnTimeOut();
            this.FlowEnding();
            this.Finish();
            string str = $"SSV: {this.VoltageSensors.Stream.Value} TV: {this.VoltageSensors.Trap.Value} LV: {this.VoltageSensors.Loop.Value}";
            this.SetError($"M1M2 Timed Out. End Sys: {this.PressureSensors.System.Value.ToString("N2")} Psia. End Res:{this.PressureSensors.Reservoir.Value.ToString("N2")}. {str}");
        }

        /// <summary>
        /// Starts this step.
        /// </summary>
        /// <returns></returns>
        protected override bool Start()
        {
            // Rate and volume are read once at start and stay fixed for the whole transfer.
            this._TargetFlowRate = this.Method.M1M2TrappingFlowRate;
            this._TargetVolume = this.Method.M1M2Volume;

            // A stored DAC of zero means none is set, so the configured value is used instead; any
            // other value is used as the starting point.
            if (this.Parameters.M1M2PVStartingDAC == 0)
            {
                this._StartingPVDAC = this.Parameters.Configuration.M1M2FlowPVStartingDAC;
            }
            else
            {
                this._StartingPVDAC = this.Parameters.M1M2PVStartingDAC;
            }

            return base.Start();
        }

        /// <summary>
        /// Does work on a new thread.
        /// </summary>
        protected override void Tick()
        {
            // The valves and desorb inlet are reasserted every tick; the step waits until the
            // valves are in position.
            this.Valves.M1DesorbIn = true;

            if (!this.SetValvesAndGetSuccess(EightPortValvePositions.Position5, TrapValvePositions.M1M2, LoopValvePositions.Inline))
            {
                return;
            }


            // Controlling Heaters
            this.ControlTrap1();
            // Trap 2 is held at its M1M2 temperature to receive the sample as trap 1 desorbs.
            this.ControlHeater2(this.Method.Trap2M1M2Temperature);
            this.ControlC2Trap(this.Method.C2TrappingTemperature);
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);

            // bulk head
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(127);
            // The bulkhead heater is limited to half output during the transfer, while the rotary
            // blocks are given full output.
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1DesorbTemperature);

            // back and front rotorary valve blocks.
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM1M2Temperature);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM1M2Temperature);

            // No flow or evacuation starts until the M1 bulkhead is within 10 degrees of its
            // desorb setpoint.
            if (this.Method.BulkHead1DesorbTemperature - 10 > this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value)
            {
                this.SetStatus("Waiting for M1 Bulkhead");
                return;
            }

            // Reservoir pressure is sampled on every tick once the bulkhead is warm, including
            // during evacuation and stabilizing.
            this.FlowController.TakeReservoirPressureSamples(this.PressureSensors.Reservoir.Value);

            switch (this._CurrentOperation)
            {
                case CurrentOperation.Nothing:

                    // If we need to evacuate the reservoir then evacuate the reservoir.
                    if (this.IsEvacuatingReservoirNecessary())
                    {
                        // The state machine stays in Nothing until evacuation finishes, and the
                        // stabilizing clock starts only after that.
                        if (this.IsEvacuatingReservoir(false))
                        {
                            return;
                        }
                    }

                    this.Valves.CtsEvacReservoir = false;
                    this._DT = DateTime.Now;
                    this._CurrentOperation = CurrentOperation.Stablizing;
                    return;

                case CurrentOperation.Stablizing:

                    // Flow starts at the first tick six seconds after the reservoir was sealed.
                    if (DateTime.Now.Subtract(this._DT).TotalSeconds < 6)
                    {
                        this.SetStatus("Stabilizing");
                        return;
                    }

                    this._CurrentOperation = CurrentOperation.FlowStarting;
                    return;

                case CurrentOperation.FlowStarting:
                    this.Valves.M1DesorbIn = true;

                    this.StartFlow();
                    this.SetStatus("Flow starting");

                    // These positional arguments follow the same order as the named ones in the
                    // cool purge: reservoir pressure, system pressure, then a maximum sample flow
                    // of 10.
                    this.FlowController.StartFlowing(
                        this._TargetFlowRate,
                        this._TargetVolume,
                        this._StartingPVDAC,
                        0,
                        this.PressureSensors.Reservoir.Value,
                        this.PressureSensors.System.Value,
                        10);

                    this._CurrentOperation = CurrentOperation.Flowing;
                    return;

                case CurrentOperation.Flowing:

                    // The transfer ends once the accumulated volume reaches the method target.
                    if (this.FlowController.Volume < this._TargetVolume)
                    {
                        this.Valves.ProportionalValveDAC = this.FlowController.GetProportionalValveDAC();

                        this.SetStatus(string.Format("M1 M2 Transfer {0}", this.FlowController.VolumeStatus));
                        return;
                    }

                    this._CurrentOperation = CurrentOperation.FlowEnding;
                    return;

                case CurrentOperation.FlowEnding:
                    // The final DAC is saved before the flow ends, so a later step can start near
                    // the setting that held the target rate.
                    this.Parameters.M1M2PVEndingDAC = this.Valves.ProportionalValveDAC;

                    this.SetStatus("M1 M2 Transfer Finished");

                    // The desorb inlet is closed here, and flow is stopped and recorded on this
                    // path as on timeout.
                    this.FlowEnding();
                    this.Valves.M1DesorbIn = false;
                    this._CurrentOperation = CurrentOperation.Finishing;
                    return;

                case CurrentOperation.Finishing:
                    break;
            }

            // slowly ramp down second trap
            this.ControlHeater2(this.Method.Trap2M1M2Temperature - 10, 10, -3, 1);

            // bulk head to M2 preheat temperature
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1M2PreheatTemperature);

            this.StopTimer();
        }

        private void FlowEnding()
        {
            this.FlowController.StopFlowing();

            // Flow data is recorded after the controller stops and before Clear, while its volume
            // and rate are still available.
            this.RecordFlowRateData(FlowTypes.M1M2);

            this.FlowController.Clear();

            this.Valves.ProportionalValveDAC = 0;
            this.StopFlow();
        }

        /// <summary>
        /// Controls the trap1.
        /// </summary>
        private void ControlTrap1()
        {
            this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);

            // Trap 1 is heated in two stages, keyed to the volume already moved.
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);

            // Up to 15 cc the trap is held at the mid ramp temperature, and above 15 cc it goes to
            // full desorb temperature; after Clear the volume reads zero again.
            if (this.FlowController.Volume > DESORB_STAGE_1_END_VOLUME_CC)
            {
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Method.Trap1DesorbTemperature);
            }
            else
            {
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Method.M1MidRampTemperature);
            }
        }

        /// <summary>
        /// Determines whether evacuating the reservoir necessary (based upon current pressure and method settings).
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is evacuating reservoir necessary]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEvacuatingReservoirNecessary()
        {
            // small volumes and low pressure
            if (this._TargetVolume <= 100 && this.PressureSensors.Reservoir.Value <= 9)
            {
                // Evacuation is skipped only for a target of at most 100 cc with the reservoir at
                // or below 9 psia.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Current Procedure.
        /// </summary>
        private enum CurrentOperation
        {
            /// <summary>
            /// Nothing.
            /// </summary>
            Nothing,

            /// <summary>
            /// Pre-flushing.
            /// </summary>
            Preflush,

            /// <summary>
            /// Stabilizing.
            /// </summary>
            Stablizing,

            /// <summary>
            /// At starting flow point.
            /// </summary>
            FlowStarting,

            /// <summary>
            /// Flowing.
            /// </summary>
            Flowing,

            /// <summary>
            /// Flow ended.
            /// </summary>
            FlowEnding,

            /// <summary>
            /// Finishing.
            /// </summary>
            Finishing
        }
    }
}
