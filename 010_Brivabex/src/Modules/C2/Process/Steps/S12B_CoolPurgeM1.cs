namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;
    using System;

    /// <summary>
    /// Do cool step and flow.
    /// </summary>
    internal sealed class S12B_CoolPurgeM1 : C2StepBase
    {
        /// <summary>
        /// The current operation of this step.
        /// </summary>
        private CurrentOperation _CurrentOperation;

        /// <summary>
        /// Used to store date time for stabilizing.
        /// </summary>
        private DateTime _DT;

        /// <summary>
        /// Starting MFC DAC.
        /// </summary>
        private byte _StartingPVDac;

        /// <summary>
        /// The flow rate at which this concentrator will run. In cc/min.
        /// </summary>
        private double _TargetFlowRate;

        /// <summary>
        /// The total volume of sample to cool and purge in cc.
        /// </summary>
        private double _TargetVolume;

        /// <summary>
        /// Initializes a new instance of the <see cref="S12B_CoolPurgeM1" /> class.
        /// </summary>
        /// <param name="core">The core</param>
        /// <param name="parameters">The parameters.</param>
        public S12B_CoolPurgeM1(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "12B") => this.GroupId = "12";

        #region Methods

        /// <summary>
        /// Finishes this step.
        /// </summary>
        /// <returns></returns>
        protected override bool Finish()
        {
            // Flow is shut down here as well as in FlowEnding, so a step that finishes by any path
            // leaves the proportional valve at zero and the reservoir evacuation closed.
            this.RecordEndOfStepData();
            this.Valves.ProportionalValveDAC = 0;
            this.StopFlow();
            this.Valves.CtsEvacReservoir = false;
            this.Valves.M1DesorbIn = true;
            return base.Finish();
        }

        /// <summary>
        /// Called when [time out].
        /// </summary>
        protected override void OnTimeOut()
        {
            // Flow is stopped and the step finished before the error is raised, so the error text
            // captures pressures and voltages read after the flow has been shut off.
            base.OnTimeOut();
            this.FlowEnding();
            this.Finish();
            string mfc = string.Format("SSV: {0} TV: {1} LV: {2}", this.VoltageSensors.Stream.Value, this.VoltageSensors.Trap.Value, this.VoltageSensors.Loop.Value);
            this.SetError(string.Format("Cool Purge Timed Out. End Sys.: {0} Psia. End Res.:{1}. {2} Psia", this.PressureSensors.System.Value.ToString("N2"), this.PressureSensors.Reservoir.Value.ToString("N2"), mfc));
        }

        /// <summary>
        /// Starts this step.
        /// </summary>
        /// <returns></returns>
        protected override bool Start()
        {
            // The volume is read once at start, so a method change during the step does not alter
            // the target already handed to the flow controller.
            this._TargetVolume = this.Method.M1CoolPurgeVolume;
            return base.Start();
        }

        /// <summary>
        /// Does work on a new thread.
        /// </summary>
        protected override void Tick()
        {
            // This valve and the valve positions are reasserted on every tick, so a transient
            // change is corrected on the next tick.
            this.Valves.M1DesorbIn = true;

            // Nothing below runs until the valves report their positions, so heaters, sampling and
            // the state machine all wait for the valve move.
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }


            // Controlling Heaters
            this.ControlHeater1(this.Method.Trap1TrappingTemperature);
            // Both traps are held at their trapping temperatures throughout the purge, including
            // while the reservoir is still being evacuated.
            this.ControlHeater2(this.Method.Trap2TrappingTemperature);
            this.ControlC2Trap(this.Method.C2TrappingTemperature);
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);

            // update sample flow of reservoir.

            this.FlowController.TakeReservoirPressureSamples(this.PressureSensors.Reservoir.Value);

            // One operation is advanced per tick, and each case returns, so a state change takes
            // effect on the following tick.
            switch (this._CurrentOperation)
            {
                // When evacuation is needed, this state stays put until IsEvacuatingReservoir
                // reports it is done; only then does the stabilizing clock start.
                case CurrentOperation.Nothing:

                    // If we need to evacuate the reservoir then evacuate the reservoir.
                    if (this.IsEvacuatingReservoirNecessary())
                    {
                        if (this.IsEvacuatingReservoir(false))
                        {
                            return;
                        }
                    }

                    // The evacuation valve is closed explicitly so the reservoir is sealed before
                    // the six second stabilizing wait begins.
                    this.Valves.CtsEvacReservoir = false;
                    this._DT = DateTime.Now;
                    this._CurrentOperation = CurrentOperation.Stablizing;
                    return;

                case CurrentOperation.Stablizing:

                    // The wait is measured from the moment the reservoir was sealed, for example
                    // sealed at 10:00:00 and flow starts at the first tick after 10:00:06.
                    if (DateTime.Now.Subtract(this._DT).TotalSeconds < 6)
                    {
                        this.SetStatus("Stabilizing");
                        return;
                    }

                    this._CurrentOperation = CurrentOperation.FlowStarting;
                    return;

                case CurrentOperation.FlowStarting:


                    // Cool purge always runs at a fixed 20 cc/min, unlike the M1 to M2 transfer,
                    // which takes its rate from the method.
                    this._TargetFlowRate = 20;
                    // The configured starting DAC is always used here and is not refined by a
                    // value kept from an earlier run.
                    this._StartingPVDac = this.Parameters.Configuration.M1M2FlowPVStartingDAC;

                    // Flow valves are opened before the controller begins integrating volume, so
                    // the volume counted starts with flow already present.
                    this.StartFlow();
                    this.SetStatus("Flow starting");

                    this.FlowController.StartFlowing(
                        this._TargetFlowRate,
                        this._TargetVolume,
                        this._StartingPVDac,
                        0,
                        reservoirPressure: this.PressureSensors.Reservoir.Value,
                        systemPressure: this.PressureSensors.System.Value,
                        minflowrate: 10);

                    // The controller is started only once; all later ticks go to Flowing, which
                    // only reads the volume and the DAC.
                    this._CurrentOperation = CurrentOperation.Flowing;
                    return;

                case CurrentOperation.Flowing:

                    // The purge continues until the accumulated volume reaches the method target;
                    // with a zero target it ends on the first Flowing tick.
                    if (this.FlowController.Volume < this._TargetVolume)
                    {
                        // The DAC is recomputed on every tick so the proportional valve follows
                        // the flow controller's regulation.
                        this.Valves.ProportionalValveDAC = this.FlowController.GetProportionalValveDAC();
                        this.SetStatus(string.Format("Cool Purge M1 {0}", this.FlowController.VolumeStatus));
                        return;
                    }

                    this._CurrentOperation = CurrentOperation.FlowEnding;
                    return;

                case CurrentOperation.FlowEnding:

                    this.SetStatus("Cool Purge M1 Finished");

                    // Flow is stopped one tick before the timer stops, so the Finishing state only
                    // leads to StopTimer below.
                    this.FlowEnding();

                    this._CurrentOperation = CurrentOperation.Finishing;
                    return;

                case CurrentOperation.Finishing:

                    break;
            }

            // Reached only from Finishing, because every other state returns first.
            this.StopTimer();
        }

        /// <summary>
        /// Stops the controller, clears its accumulated volume and closes the valve, so the next
        /// step starts its volume count from zero.
        /// </summary>
        private void FlowEnding()
        {

            this.FlowController.StopFlowing();
            this.FlowController.Clear();
            this.Valves.ProportionalValveDAC = 0;
            this.StopFlow();
        }

        /// <summary>
        /// Determines whether evacuating the reservoir necessary (based upon current pressure and method settings).
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is evacuating reservoir necessary]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEvacuatingReservoirNecessary()
        {
            // Evacuation is skipped only when both conditions hold, for example 100 cc at 9 psia
            // skips it, while 101 cc or 9.1 psia evacuates.
            if (this._TargetVolume <= 100 && this.PressureSensors.Reservoir.Value <= 9)
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Current Operation.
        /// </summary>
        private enum CurrentOperation
        {
            /// <summary>
            /// Nothing.
            /// </summary>
            Nothing,

            /// <summary>
            /// Preflusing.
            /// </summary>
            Preflush,

            /// <summary>
            /// Stabilizing.
            /// </summary>
            Stablizing,

            /// <summary>
            /// Flow starting.
            /// </summary>
            FlowStarting,

            /// <summary>
            /// Flowing.
            /// </summary>
            Flowing,

            /// <summary>
            /// Flow ending.
            /// </summary>
            FlowEnding,

            /// <summary>
            /// Finishing.
            /// </summary>
            Finishing,
        }
    }
}
