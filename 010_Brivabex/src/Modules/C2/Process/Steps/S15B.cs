/*
 * Runs the C2 transfer to the focuser for a fixed time with the loop valve at Flush. The master
 * cryo valve is held true until the valves are placed and set false afterwards, and the C2 trap
 * stays at full heater output on its preheat setpoint. Completion depends only on elapsed minutes
 * against the method's transfer duration, not on any temperature.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;

    /// <summary>
    /// Transfer to focuser step.
    /// </summary>
    internal sealed class S15B : C2StepBase
    {
        #region Constructors

        public S15B(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "15B") => this.GroupId = "15";

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            this.RecordEndOfStepData();
            this.Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Flush))
            {
                this.Valves.MasterCryoValve = true;
                return;
            }

            this.Valves.MasterCryoValve = false;
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(this.Method.C2PreheatTemperature);

            // Elapsed is compared in minutes, so a duration of 2 ends the step on the first tick
            // at or after two minutes.
            if (this.Elapsed.TotalMinutes < this.Method.C2TrapTransferDuration)
            {
                this.SetStatus(string.Format("C2 Transfer to Focuser {0} ({1})", this.Elapsed.TotalMinutes.ToString("N2"), this.Method.C2TrapTransferDuration.ToString("N2")));
                return;
            }

            this.StopTimer();
        }

        #endregion Methods
    }
}
